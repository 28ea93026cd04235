// Stand-in for SecureBlackbox's SBPGPKeys (TElPGPPublicKey, TElPGPUserID, TElPGPKeyring) over
// BouncyCastle's OpenPGP key rings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Org.BouncyCastle.Bcpg.OpenPgp;

namespace SBPGPKeys
{
	public class TElPGPUserID
	{
		public TElPGPUserID(string name)
		{
			Name = name;
		}

		public string Name { get; }
	}

	/// <summary>
	/// A public key loaded from a file (binary or ASCII-armoured, as GnuPG exports it).
	/// </summary>
	public class TElPGPPublicKey : IDisposable
	{
		public IReadOnlyList<TElPGPUserID> UserIDs { get; private set; } = new TElPGPUserID[0];

		public void LoadFromFile(string fileName)
		{
			// The first key ring of the file is the key; a file with none is no key file.
			var ring = TElPGPKeyring.ReadPublicKeyRings(fileName).FirstOrDefault()
				?? throw new PgpException("Die Datei enthält keinen öffentlichen PGP-Schlüssel: " + fileName);
			UserIDs = ring.GetPublicKey().GetUserIds().Select(id => new TElPGPUserID(id)).ToArray();
		}

		public void Dispose()
		{
			UserIDs = new TElPGPUserID[0];
		}
	}

	/// <summary>
	/// The public key rings that a writer encrypts for.
	/// </summary>
	public class TElPGPKeyring : IDisposable
	{
		private readonly List<PgpPublicKeyRing> _publicKeyRings = new List<PgpPublicKeyRing>();

		internal IReadOnlyList<PgpPublicKeyRing> PublicKeyRings => _publicKeyRings;

		/// <summary>
		/// Loads the public keys of publicKeysFile; clear drops the keys loaded before.
		/// Secret keys are not needed for encrypting: this stand-in loads none.
		/// </summary>
		public void Load(string publicKeysFile, string secretKeysFile, bool clear)
		{
			if (!string.IsNullOrEmpty(secretKeysFile))
				throw new NotSupportedException("Geheime PGP-Schlüssel werden nicht geladen.");
			if (clear)
				_publicKeyRings.Clear();
			if (!string.IsNullOrEmpty(publicKeysFile))
				_publicKeyRings.AddRange(ReadPublicKeyRings(publicKeysFile));
		}

		internal static List<PgpPublicKeyRing> ReadPublicKeyRings(string fileName)
		{
			using (var stream = File.OpenRead(fileName))
			using (var decoded = PgpUtilities.GetDecoderStream(stream))
			{
				return new PgpPublicKeyRingBundle(decoded).GetKeyRings().ToList();
			}
		}

		public void Dispose()
		{
			_publicKeyRings.Clear();
		}
	}
}
