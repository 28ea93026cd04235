// Stand-in for SecureBlackbox's SBPGP.TElPGPWriter (file encryption for public keys) over
// BouncyCastle's PgpEncryptedDataGenerator.
using System;
using System.IO;
using System.Linq;
using Org.BouncyCastle.Bcpg;
using Org.BouncyCastle.Bcpg.OpenPgp;
using Org.BouncyCastle.Security;
using SBPGPKeys;

namespace SBPGP
{
	public class TElPGPWriter : IDisposable
	{
		public TElPGPKeyring EncryptingKeys { get; set; }

		/// <summary>
		/// Writes source as a binary OpenPGP message (AES-256 with integrity check) that each
		/// key ring of EncryptingKeys can decrypt.
		/// </summary>
		public void EncryptFile(string sourceFile, string destinationFile)
		{
			if (EncryptingKeys == null || EncryptingKeys.PublicKeyRings.Count == 0)
				throw new InvalidOperationException("Keine Schlüssel zum Verschlüsseln angegeben.");

			var generator = new PgpEncryptedDataGenerator(SymmetricKeyAlgorithmTag.Aes256, true, new SecureRandom());
			foreach (var ring in EncryptingKeys.PublicKeyRings)
				generator.AddMethod(EncryptionKey(ring));

			using (var output = File.Create(destinationFile))
			using (var encrypted = generator.Open(output, new byte[1 << 16]))
			{
				PgpUtilities.WriteFileToLiteralData(encrypted, PgpLiteralData.Binary, new FileInfo(sourceFile));
			}
		}

		/// <summary>
		/// The key of the ring meant for encryption: GnuPG marks it (usually a subkey) with the
		/// encrypt flags in its signatures; keys without flags count by their algorithm.
		/// </summary>
		private static PgpPublicKey EncryptionKey(PgpPublicKeyRing ring)
		{
			var candidates = ring.GetPublicKeys().Where(k => k.IsEncryptionKey && !k.IsRevoked()).ToList();
			return candidates.FirstOrDefault(k => (KeyFlags(k) & (PgpKeyFlags.CanEncryptCommunications | PgpKeyFlags.CanEncryptStorage)) != 0)
				?? candidates.FirstOrDefault(k => KeyFlags(k) == 0)
				?? throw new PgpException("Der Schlüssel " + ring.GetPublicKey().KeyId.ToString("X16") + " hat keinen Schlüssel zum Verschlüsseln.");
		}

		private static int KeyFlags(PgpPublicKey key)
		{
			return key.GetSignatures()
				.Where(s => s.HasSubpackets && s.GetHashedSubPackets().HasSubpacket(SignatureSubpacketTag.KeyFlags))
				.Aggregate(0, (flags, s) => flags | s.GetHashedSubPackets().GetKeyFlags());
		}

		public void Dispose()
		{
			EncryptingKeys = null;
		}
	}
}
