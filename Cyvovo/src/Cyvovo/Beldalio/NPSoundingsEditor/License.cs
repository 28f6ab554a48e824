/*
 * Product licence wrapper that asks LicenseLib for this product's licence and formats an optional
 * beta-expiry notice.
 */
using System;
using System.Windows.Forms;
using System.Security;
using System.Drawing.Design;
using VidLibNet;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
	public class License : IDisposable
	{
		int verMinor = 0;
		string np16appcode = "NP_SOUNDINGS_EDITOR_FIN";
		int verMajor = 18;
		DateTime timeBombDate = new DateTime();

		public License()
		{
		}

		public void Dispose()
		{
		}

		public bool LicenceIsValid
		{
			get
			{
				// Only a return value of 2 counts as a valid licence.
				if(LicenseLib.AcquireNP16License(np16appcode, verMajor, verMinor) == 2)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		public bool VersionIsValid
		{
			get{return true;}
		}

		public string TimeBombString
		{
			get
			{
				// Returns the notice only when timeBombDate differs from the default DateTime;
				// otherwise it is empty.
				if(timeBombDate != new DateTime())
				{
					return " Beta  -  Expires " + timeBombDate.ToShortDateString();
				}
				else
				{
					return "";
				}
			}
		}
	}
}
