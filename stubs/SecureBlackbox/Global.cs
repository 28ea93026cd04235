// Stand-in for SecureBlackbox's SBUtils.__Global (licence key entry).

namespace SBUtils
{
	public static class __Global
	{
		/// <summary>
		/// The key as the caller gave it; the stand-in makes up none.
		/// </summary>
		public static string LicenseKey { get; private set; }

		public static void SetLicenseKey(string key)
		{
			LicenseKey = key;
		}
	}
}
