// Stands in for the CAD engine's licence provider (VectorDraw.Professional.Components.MyLicFileLicenseProvider).
// As a stand-in for a licence check it grants no licence: every validation is refused.
using System;
using System.ComponentModel;

namespace VectorDraw.Professional.Components
{
	public partial class MyLicFileLicenseProvider : LicenseProvider
	{
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			if (allowExceptions)
				throw new LicenseException(type, instance, "No valid licence for " + type.FullName + " is installed.");
			return null;
		}
	}
}
