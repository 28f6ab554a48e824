// Stands in for the licence library LicenseLib.dll (VidLibNet.LicenseLib, VidLibNet.LicenseInfo), which no part holds.
// No licence can be granted here: every request is refused.
namespace VidLibNet
{
	// What a licence request found; with no licence granted there is nothing in it.
	public class LicenseInfo
	{
	}

	public static class LicenseLib
	{
		static LicenseInfo last = new LicenseInfo();

		// 2 would mean a granted licence; this library grants none.
		public static int AcquireNP16License(string appCode, int verMajor, int verMinor)
		{
			last = new LicenseInfo();
			return 0;
		}

		// Non-zero would mean a granted licence; this library grants none.
		public static int CheckLicense(string company, string app, string ver, bool a, bool b, object c, string d, string e, uint f)
		{
			last = new LicenseInfo();
			return 0;
		}

		public static LicenseInfo GetLicenseInfo()
		{
			return last;
		}
	}
}
