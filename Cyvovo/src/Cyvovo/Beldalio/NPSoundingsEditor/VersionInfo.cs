/*
 * The program's name and version, and the version of the CAD engine it runs on.
 */
using System.Reflection;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
	public static class VersionInfo
	{
		public static string AppName = "Beldalio Soundings Editor";

		/// <summary>
		/// The CAD engine's version, set once the map control is up.
		/// </summary>
		public static string VectorDrawVersion = "";

		/// <summary>
		/// The program's version, four numbers: major.minor.build.revision.
		/// </summary>
		public static string AppVersion
		{
			get { return typeof(VersionInfo).Assembly.GetName().Version.ToString(); }
		}
	}
}
