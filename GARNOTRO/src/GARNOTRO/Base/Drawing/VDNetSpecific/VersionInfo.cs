/*
 * Reports the version of the assembly that holds this class as a dotted string.
 */
using System;
using System.Reflection;

namespace GARNOTRO.Base.Drawing.VDNetSpecific
{
    public class VersionInfo
    {

        public static string AppVersion
        {

            get
            {

                // GetExecutingAssembly returns the assembly of the running code, this library, not
                // the host application.
                Assembly oAssembly = Assembly.GetExecutingAssembly();
                return (oAssembly.GetName().Version.ToString());

            }

        }

    public VersionInfo()
	{
	}

    }
}
