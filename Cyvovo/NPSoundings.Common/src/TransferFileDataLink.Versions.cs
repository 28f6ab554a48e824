using System;
using System.Globalization;

namespace Cyvovo.Beldalio.NPSoundings.Common
{
    public partial class TransferFileDataLink
    {
        /// <summary>"1.0", "2.0", "2.1", ...: the version number is the enum value divided by ten.</summary>
        public static string VersionToString(InfraVersion version)
        {
            int v = (int)version;
            return (v / 10).ToString(CultureInfo.InvariantCulture) + "." + (v % 10).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>The version of "major.minor" (one digit each); FormatException for anything else.</summary>
        public static InfraVersion StringToVersion(string version)
        {
            string[] parts = (version ?? "").Trim().Split('.');
            int major, minor;
            if (parts.Length != 2 || parts[0].Length != 1 || parts[1].Length != 1
                || !int.TryParse(parts[0], NumberStyles.None, CultureInfo.InvariantCulture, out major)
                || !int.TryParse(parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out minor)
                || major * 10 + minor < (int)InfraVersion.inf10)
            {
                throw new FormatException("Invalid Infra format version: " + version);
            }
            return (InfraVersion)(major * 10 + minor);
        }

        /// <summary>The version at a list position: 0 is 1.0, 1 is 2.0, 2 is 2.1, 3 is 2.2 and so on.</summary>
        public static InfraVersion FromInt(int index)
        {
            if (index <= 0)
            {
                return InfraVersion.inf10;
            }
            if (index == 1)
            {
                return InfraVersion.inf20;
            }
            return (InfraVersion)((int)InfraVersion.inf21 + index - 2);
        }
    }
}
