// Stands in for the CAD engine's settings reader (VectorDraw.Professional.Utilities.vdGlobals.getuservalue): values under the engine's registry key.
using Microsoft.Win32;

namespace VectorDraw.Professional.Utilities
{
	public static partial class vdGlobals
	{
		/// <summary>The registry key, under a hive, where the engine keeps its settings.</summary>
		public const string RegistryKeyPath = @"Software\CadEngine\6";

		/// <summary>The string value of the engine's key in the hive, or the default when the key or value is missing.</summary>
		public static string getuservalue(RegistryKey hive, string name, string defaultValue)
		{
			try
			{
				using (RegistryKey key = hive.OpenSubKey(RegistryKeyPath))
				{
					object v = key == null ? null : key.GetValue(name);
					return v == null ? defaultValue : v.ToString();
				}
			}
			catch (System.Exception)
			{
				return defaultValue;
			}
		}
	}
}
