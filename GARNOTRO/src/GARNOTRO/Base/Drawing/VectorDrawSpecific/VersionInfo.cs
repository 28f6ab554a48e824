/*
 * Returns the version of the assembly containing this class as dotted text, for example 1.0.0.0.
 */
using System;
using System.Reflection;

namespace GARNOTRO.Base.Drawing.VectorDrawSpecific
{
    public class VersionInfo
    {
        public static string AppVersion
        {
            get
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                return assembly.GetName().Version.ToString();
            }
        }
    }
}
