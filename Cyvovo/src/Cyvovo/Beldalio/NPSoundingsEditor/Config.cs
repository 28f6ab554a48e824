/*
 * Reads and writes the soundings editor's settings in the Windows registry under one versioned key
 * path, and builds the path of an options XML file in the user's roaming application data folder.
 * Each property appends a section subkey such as Layers, Values, General or Cad to
 * EditorRegistryPath and passes a default to WindowsOperation for one value. Layer names, table
 * names and the weight are read from LocalMachine, while the user preferences are read from
 * CurrentUser. Decimal settings are written as invariant-culture text, and their getters return a
 * hard-coded default whenever conversion throws. The Diagrams settings and GetSetParam go through
 * ConfigGet and ConfigSet, which turn underscores in a key into registry subkeys.
 */
using System;
using System.Runtime.InteropServices ;
using Microsoft.Win32;
namespace Cyvovo.Beldalio.NPSoundingsEditor {

	public class Config 
	{

		#region Public Fields : 

		// <summary> Registry hash path.</summary>
        public static string EditorRegistryPath = @"Software\Cyvovo\Beldalio\SoundingsEditor\3.0";

		/// <summary> Kaupan relatiivinen kansio</summary>
		public static string EditorFolderPath = @"Cyvovo\Beldalio\SoundingsEditor\3.0"; // Relative paths

		#endregion

		#region ReadFromFile Members

		/// <summary>
		/// Returns the roaming ApplicationData folder of the current user, not the profile root, so
		/// the editor folder and options file live in the roaming part of the profile.
		/// </summary>
		public static string UserProfileDir
		{
			get{
					return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				}
			}

		public static string UserNpSoEdir
		{
			get
			{
				return System.IO.Path.Combine(UserProfileDir, Config.EditorFolderPath) ;
			}
		}

		/// <summary>
		/// Full options file path, formed as
		/// ApplicationData\Cyvovo\Beldalio\SoundingsEditor\3.0\SoundingsOptions.xml; nothing here
		/// checks that the folder or file exists.
		/// </summary>
		public static string NpSOptionsFile
		{
			get
			{
				return System.IO.Path.Combine(UserNpSoEdir, @"SoundingsOptions.xml") ;
			}
		}

		#endregion


		#region Layers properties

		/// <summary>
		/// The layer names have getters only and are read from LocalMachine under the Layers
		/// subkey, so they are set per machine; the third argument, such as "boreholes", is the
		/// default passed for the value.
		/// </summary>
		public static string Layers_Point
		{
			get {return Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\Layers", "Point", "boreholes", RegistryHive.LocalMachine);}
		}
		public static string Layers_AreaSelectionFrame
		{
			get {return Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\Layers", "Frame", "selection", RegistryHive.LocalMachine);}
		}
		public static string Layers_AreaSelectionTemp
		{
			get {return Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\Layers", "AreaSelectionTemp", "selectiontemp", RegistryHive.LocalMachine);}
		}
		public static string Layers_BackImage
		{
			get {return Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\Layers", "BackImage", "backimage", RegistryHive.LocalMachine);}
		}
	
        #endregion

		#region Tables properties

		/// <summary>
		/// The table and column names are read from LocalMachine under the Tables subkey, and each
		/// default is the literal name, such as SO_METADATA and METATUNNUS.
		/// </summary>
		public static string Tables_MetaDataTypesTable
		{
			get {return Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\Tables", "MetaDataTypesTable", "SO_METADATA", RegistryHive.LocalMachine);}
		}
		
		public static string Tables_MetaDataTypesColumn
		{
			get {return Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\Tables", "MetaDataTypesColumn", "METATUNNUS", RegistryHive.LocalMachine);}	
		}
		
		public static string Tables_GeoSoilTypesTable
		{
			get {return Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\Tables", "GeoSoilTypesTable", "GEO_SOILNAME", RegistryHive.LocalMachine);}
		}
		
		public static string Tables_GeoSoilTypesColumn
		{
			get {return Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\Tables", "GeoSoilTypesColumn", "SOILNAME", RegistryHive.LocalMachine);}
		}
		
		public static string Tables_GeoSoilTypesDescriptionColumn
		{
			get {return Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\Tables", "GeoSoilTypesDescriptionColumn", "DESCRIPTION", RegistryHive.LocalMachine);}
		}
		
		public static string  Tables_CoordinateSystemConversionsTable
		{
			get {return Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\Tables", "CoordinateSystemConversionsTable", "SO_COORDCONVCOEFFS", RegistryHive.LocalMachine);}
		}
		
		public static string  Tables_CoordinateSystemConversionsColumn
		{
			get {return Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\Tables", "CoordinateSystemConversionsColumn", "COORDSYSTEM", RegistryHive.LocalMachine);}
		}
		#endregion

		#region Values properties

		/// <summary>
		/// Returned as raw registry text, with no numeric parsing; callers that need a number must
		/// convert "100" or whatever is stored themselves.
		/// </summary>
		public static string  Values_Weight
		{
			get
			{
				return Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\Values", "Weight", "100", RegistryHive.LocalMachine);
			}
		}

		/// <summary>
		/// Per-user flag with default true; the setter passes the bool itself, whereas the decimal
		/// settings below are written as text.
		/// </summary>
		public static bool  Values_UseDepthIncrement
		{
			get
            {
				return (bool) Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\Values", "UseDepthIncrement", true, RegistryHive.CurrentUser);
			}
			set
			{
				Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.SetRegistryValue(EditorRegistryPath + "\\Values", "UseDepthIncrement", value);
			}
		}

		/// <summary>
		/// The default is passed as the same invariant text "0.2" that the setter writes, so a
		/// missing value still goes through Convert.ToDecimal. A stored value such as "abc" throws
		/// inside the try, the empty catch swallows it, and 0.2 is returned.
		/// </summary>
		public static decimal Values_DepthIncrement
		{
			get
			{
				try
				{
					return Convert.ToDecimal(Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\Values", "DepthIncrement", 0.2M.ToString(nfi), RegistryHive.CurrentUser), nfi);
				} catch {}
				return 0.2M;
			}
			set
			{
				// ToString(nfi) always writes a dot decimal separator, such as "0.2", whatever the
				// user's culture, so the getter's invariant parse round-trips it.
				Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.SetRegistryValue(EditorRegistryPath + "\\Values", "DepthIncrement", value.ToString(nfi));
			}
		}

		/// <summary>
		/// The registry value name is WeightSoundingUseHalfTurns, which differs from the property
		/// name; renaming either side changes which stored value is seen.
		/// </summary>
		public static bool Values_UseHalfTurns
		{
			get
			{
				return (bool) Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\Values", "WeightSoundingUseHalfTurns", true, RegistryHive.CurrentUser);
			}
			set
			{
				Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.SetRegistryValue(EditorRegistryPath + "\\Values", "WeightSoundingUseHalfTurns", value);
			}
		}

		/// <summary>
		/// Same text round-trip as DepthIncrement, under the value name WeightSoundingHalfTurns,
		/// with 10 as both the text default and the fallback when parsing fails.
		/// </summary>
		public static decimal Values_HalfTurns
		{
			get
			{
				try
				{
					return Convert.ToDecimal(Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\Values", "WeightSoundingHalfTurns", 10M.ToString(nfi), RegistryHive.CurrentUser), nfi);
				} catch {}
				return 10M;
			}
			set
			{
				Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.SetRegistryValue(EditorRegistryPath + "\\Values", "WeightSoundingHalfTurns", value.ToString(nfi));
			}
		}
		/// <summary>
		/// Lives under the DataBases subkey rather than Values; the default is 0.1, and unparsable
		/// text also yields 0.1.
		/// </summary>
		public static decimal DataBases_Tolerance
		{
			get
			{
				try
				{
					return Convert.ToDecimal(Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\DataBases", "Tolerance", 0.1M.ToString(nfi), RegistryHive.CurrentUser), nfi);
				} catch {}
				return 0.1M;
			}
			set
			{
				Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.SetRegistryValue(EditorRegistryPath + "\\DataBases", "Tolerance", value.ToString(nfi));
			}
		}

		/// <summary>
		/// Per-user text with an empty default, so "" stands for no remembered user.
		/// </summary>
		public static string Values_LastUser
		{
			get {return Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\Values", "LastUser", "", RegistryHive.CurrentUser);}
			set {Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.SetRegistryValue(EditorRegistryPath + "\\Values", "LastUser", value);}
		}

		/// <summary>
		/// When the per-user value is empty, the getter falls back to a machine-wide connection
		/// preset taken from the product's FinnishValuePack keys.
		/// </summary>
		public static string Values_LastDataBase
		{
			get 
			{
				string s = Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\Values", "LastDataBase", "", RegistryHive.CurrentUser) ;
				if (s == "")
				{
					// Each read passes the previous result as its default, so the newest version
					// that holds DbConnectString wins and older ones fill the gaps. For example,
					// if only 16.20 and 17.00 hold a value, then s16_20 takes the 16.20 value,
					// s16_30 copies it, and s17_00 replaces it with the 17.00 value, which carries
					// through to s18_00.
					string s16_00 = Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(@"SOFTWARE\CyvoVo\Beldalio\16.00\FinnishValuePack", Config.Registry_ConnectionPresetKey, "", RegistryHive.LocalMachine) ;
					string s16_10 = Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(@"SOFTWARE\CyvoVo\Beldalio\16.10\FinnishValuePack", Config.Registry_ConnectionPresetKey, s16_00, RegistryHive.LocalMachine) ;
					string s16_20 = Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(@"SOFTWARE\CyvoVo\Beldalio\16.20\FinnishValuePack", Config.Registry_ConnectionPresetKey, s16_10, RegistryHive.LocalMachine) ;
					string s16_30 = Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(@"SOFTWARE\CyvoVo\Beldalio\16.30\FinnishValuePack", Config.Registry_ConnectionPresetKey, s16_20, RegistryHive.LocalMachine) ;
					string s17_00 = Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(@"SOFTWARE\CyvoVo\Beldalio\17.00\FinnishValuePack", Config.Registry_ConnectionPresetKey, s16_30, RegistryHive.LocalMachine) ;
					string s17_10 = Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(@"SOFTWARE\CyvoVo\Beldalio\17.10\FinnishValuePack", Config.Registry_ConnectionPresetKey, s17_00, RegistryHive.LocalMachine) ;
					string s17_20 = Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(@"SOFTWARE\CyvoVo\Beldalio\17.20\FinnishValuePack", Config.Registry_ConnectionPresetKey, s17_10, RegistryHive.LocalMachine) ;
					string s18_00 = Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(@"SOFTWARE\CyvoVo\Beldalio\18.00\FinnishValuePack", Config.Registry_ConnectionPresetKey, s17_20, RegistryHive.LocalMachine) ;
					// Reads the per-user value again, now with the newest preset found above as
					// the default, so a missing per-user entry yields that preset.
					s = Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\Values", "LastDataBase", s18_00, RegistryHive.CurrentUser) ;
				}
				return s;
			}
			// Writes only the per-user value; the machine-wide presets are read here but never
			// changed.
			set {Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.SetRegistryValue(EditorRegistryPath + "\\Values", "LastDataBase", value);}
		}

		/// <summary>
		/// All five General flags here are per-user bools that default to true when absent.
		/// </summary>
		public static bool General_AskOnCommit
		{
			get
			{
				return (bool) Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\General", "AskOnCommit", true, RegistryHive.CurrentUser);
			}
			set
			{
				Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.SetRegistryValue(EditorRegistryPath + "\\General", "AskOnCommit", value);
			}
		}

		public static bool General_AskOnDiscard
		{
			get
			{
				return (bool) Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\General", "AskOnDiscard", true, RegistryHive.CurrentUser);
			}
			set
			{
				Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.SetRegistryValue(EditorRegistryPath + "\\General", "AskOnDiscard", value);
			}
		}

		public static bool General_AnnounceAfterAdd
		{
			get
			{
				return (bool) Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\General", "AnnounceAfterAdd", true, RegistryHive.CurrentUser);
			}
			set
			{
				Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.SetRegistryValue(EditorRegistryPath + "\\General", "AnnounceAfterAdd", value);
			}
		}

		public static bool General_AnnounceEditMode
		{
			get
			{
				return (bool) Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\General", "AnnounceEditMode", true, RegistryHive.CurrentUser);
			}
			set
			{
				Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.SetRegistryValue(EditorRegistryPath + "\\General", "AnnounceEditMode", value);
			}
		}

		public static bool General_TutorSnrCoordinatesFromMap
		{
			get
			{
				return (bool) Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\General", "TutorSnrCoordinatesFromMap", true, RegistryHive.CurrentUser);
			}
			set
			{
				Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.SetRegistryValue(EditorRegistryPath + "\\General", "TutorSnrCoordinatesFromMap", value);
			}
		}

		/// <summary>
		/// The drawing counts are stored as invariant decimal text, not integers. The defaults are
		/// 1000, 1000, 2000 and 4000 for first, low, medium and high, and each getter returns its
		/// default when the stored text fails to parse.
		/// </summary>
		public static decimal General_DrawFirstCount
		{
			get
			{
				try
				{
					return Convert.ToDecimal(Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\General", "DrawFirstCount", 1000M.ToString(nfi), RegistryHive.CurrentUser), nfi);
				} catch {}
				return 1000M;
			}
			set
			{
				Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.SetRegistryValue(EditorRegistryPath + "\\General", "DrawFirstCount", value.ToString(nfi));
			}
		}

		public static decimal General_DrawLimitedLowCount
		{
			get
			{
				try
				{
					return Convert.ToDecimal(Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\General", "DrawLimitedLowCount", 1000M.ToString(nfi), RegistryHive.CurrentUser), nfi);
				} catch {}
				return 1000M;
			}
			set
			{
				Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.SetRegistryValue(EditorRegistryPath + "\\General", "DrawLimitedLowCount", value.ToString(nfi));
			}
		}

		public static decimal General_DrawLimitedMediumCount
		{
			get
			{
				try
				{
					return Convert.ToDecimal(Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\General", "DrawLimitedMediumCount", 2000M.ToString(nfi), RegistryHive.CurrentUser), nfi);
				} catch {}
				return 2000M;
			}
			set
			{
				Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.SetRegistryValue(EditorRegistryPath + "\\General", "DrawLimitedMediumCount", value.ToString(nfi));
			}
		}

		public static decimal General_DrawLimitedHighCount
		{
			get
			{
				try
				{
					return Convert.ToDecimal(Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\General", "DrawLimitedHighCount", 4000M.ToString(nfi), RegistryHive.CurrentUser), nfi);
				} catch {}
				return 4000M;
			}
			set
			{
				Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.SetRegistryValue(EditorRegistryPath + "\\General", "DrawLimitedHighCount", value.ToString(nfi));
			}
		}

		/// <summary>
		/// A mode number in the Transfer subkey, kept as decimal text with default 1; the getter
		/// parses it like the other decimals, so "2" reads back as 2M.
		/// </summary>
		public static decimal Transfer_ShowDuplicateErrorMode
		{
			get
			{
				try
				{
					return Convert.ToDecimal(Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\Transfer", "ShowDuplicateErrorMode", 1M.ToString(nfi), RegistryHive.CurrentUser), nfi);
				} catch {}
				return 1M;
			}
			set
			{
				Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.SetRegistryValue(EditorRegistryPath + "\\Transfer", "ShowDuplicateErrorMode", value.ToString(nfi));
			}
		}
		#endregion

		#region Cad properties
		/// <summary>
		/// The Cad flags use the Cad subkey of CurrentUser; LoadBackImages and CenterToSelectedSnr
		/// default to true, while UseProjectImages and AllowChangesToProjectImages default to
		/// false.
		/// </summary>
		public static bool Cad_LoadBackImages
		{
			get
			{
				return (bool) Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\Cad", "LoadBackImages", true, RegistryHive.CurrentUser);
			}
			set
			{
				Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.SetRegistryValue(EditorRegistryPath + "\\Cad", "LoadBackImages", value);
			}
		}

		/// <summary>
		/// The registry value name is the calling method's name, not a parameter. When get is true,
		/// value is the default passed for the read; when get is false, value is written and "" is
		/// returned.
		/// </summary>
		public static string RegGetSet(bool get, string value="")
		{
			// Frame 0 is RegGetSet itself, so frame 1 is the immediate caller. A call from a
			// property accessor therefore sees the accessor's name, such as get_Foo or set_Foo.
			System.Diagnostics.StackFrame callingFrame = new System.Diagnostics.StackTrace().GetFrame(1);
			string key = callingFrame.GetMethod().Name;
			if (get)
			{
				return Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\Cad", key, value, RegistryHive.CurrentUser) ;
			}
			else
			{
				Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.SetRegistryValue(EditorRegistryPath + "\\Cad", key, value) ;
			}
			return "" ;
		}


		/// <summary>
		/// Per-user image settings under Cad with empty defaults, so "" stands for no image
		/// selected.
		/// </summary>
		public static string Cad_DefaultBackGroundImage
		{
			get { return Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\Cad", "DefaultBackGroundImage", "", RegistryHive.CurrentUser); }
			set { Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.SetRegistryValue(EditorRegistryPath + "\\Cad", "DefaultBackGroundImage", value); }
		}		

		public static bool Cad_UseProjectImages
		{
			get
			{
				return (bool) Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\Cad", "UseProjectImages", false, RegistryHive.CurrentUser);
			}
			set
			{
				Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.SetRegistryValue(EditorRegistryPath + "\\Cad", "UseProjectImages", value);
			}
		}

		public static bool Cad_AllowChangesToProjectImages
		{
			get
			{
				return (bool) Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\Cad", "AllowChangesToProjectImages", false, RegistryHive.CurrentUser);
			}
			set
			{
				Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.SetRegistryValue(EditorRegistryPath + "\\Cad", "AllowChangesToProjectImages", value);
			}
		}

		public static bool Cad_CenterToSelectedSnr
		{
			get
			{
				return (bool) Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\Cad", "CenterToSelectedSnr", true, RegistryHive.CurrentUser);
			}
			set
			{
				Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.SetRegistryValue(EditorRegistryPath + "\\Cad", "CenterToSelectedSnr", value);
			}
		}


		/// <summary>
		/// An empty string, the default, stands for no project image directory; the path is stored
		/// as given, without validation.
		/// </summary>
		public static string Cad_ProjectImageDirectory
		{
			get
			{
				return Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\Cad", "ProjectImageDirectory", "", RegistryHive.CurrentUser);
			}
			set
			{
				Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.SetRegistryValue(EditorRegistryPath + "\\Cad", "ProjectImageDirectory", value);
			}
		}

		public static string Cad_DefaultImage
		{
			get
			{
				return Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath + "\\Cad", "DefaultImage", "", RegistryHive.CurrentUser);
			}
			set
			{
				Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.SetRegistryValue(EditorRegistryPath + "\\Cad", "DefaultImage", value);
			}
		}
		#endregion

		#region Diagrams properties

		/// <summary>
		/// Splits the key at its last underscore into a subkey path and a value name. The type
		/// argument is not used, and the result is always a boxed bool.
		/// </summary>
		private static object ConfigGet(string key, Type type, object defValue)
		{
			string path = EditorRegistryPath;
			// For example, "Diagrams_RemarkText" reads RemarkText under
			// EditorRegistryPath\Diagrams, "A_B_C" reads C under EditorRegistryPath\A\B, and a key
			// without an underscore reads from the root path.
			if (key.IndexOf('_')!=-1)
			{
				int pos = key.LastIndexOf('_');
				path += "\\" + key.Substring(0,pos).Replace('_','\\');
				key = key.Substring(pos+1,key.Length-pos-1);
			}

			// defValue is unboxed to bool, so passing any other type throws InvalidCastException
			// before the registry is read.
			bool ret = (bool) Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(path, key, (bool)defValue, Microsoft.Win32.RegistryHive.CurrentUser);

			return ret;
		}

		/// <summary>
		/// Uses the same underscore split as ConfigGet, so both resolve a given key to the same
		/// registry value. Value must be a boxed bool, or the cast throws.
		/// </summary>
		private static void ConfigSet(string key, object value)
		{
			string path = EditorRegistryPath;
			if (key.IndexOf('_')!=-1)
			{
				int pos = key.LastIndexOf('_');
				path += "\\" + key.Substring(0,pos).Replace('_','\\');
				key = key.Substring(pos+1,key.Length-pos-1);
			}
			Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.SetRegistryValue(path, key, (bool) value);
		}

		/// <summary>
		/// Resolves through ConfigGet to the RemarkText value under the Diagrams subkey, with
		/// default true.
		/// </summary>
		public static bool Diagrams_RemarkText
		{
			get { return (bool) ConfigGet("Diagrams_RemarkText", typeof(bool), true) ; }
			set { ConfigSet("Diagrams_RemarkText", value); }
		}
		#endregion

		#region Helper functions
		/// <summary>
		/// Binds one CheckBox to a bool setting. Any other control type throws InvalidCastException
		/// at the cast. With bGet true it loads the stored value into Checked, with false it saves
		/// Checked, and defValue is used only when loading.
		/// </summary>
		public static void GetSetParam(bool bGet, string key, System.Windows.Forms.Control ctrl, object defValue)
		{
			System.Windows.Forms.CheckBox cb = (System.Windows.Forms.CheckBox)ctrl;
			if (bGet)
			{
				bool value = (bool)ConfigGet(key, typeof(bool), defValue);
				cb.Checked = value;
			}
			else
			{
				bool value = cb.Checked;
				ConfigSet(key, value);
			}
		}
		#endregion

		#region Registry properties
		/// <summary>
		/// Value name that Values_LastDataBase reads from each FinnishValuePack version key.
		/// </summary>
		public static string Registry_ConnectionPresetKey
		{
			get {return  "DbConnectString";}
		}

		public static string Registry_DefaultPath
		{
			get {return  "Software\\Cyvovo\\Beldalio\\FinnishValuePack\\Soundings";}
		}

		public static string Registry_DrawingOptionsDefaultsKey
		{
			get {return "CadDefaultsFile";}
		}
		#endregion

        #region Private methods : 
		/// <summary>
		/// Parses with NumberStyles.Any and invariant culture, so "1,000.5" gives 1000.5.
		/// Unparsable text throws a plain Exception instead of returning a default.
		/// </summary>
		private static double ToDouble(string s)
		{
			double ret;
			if (!Double.TryParse(s, System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out ret))
				throw new Exception("Couldn't parse double from registry");
			return ret;
		}
        
        /// <summary>
        /// These wrappers address the root EditorRegistryPath key with no section subkey, and only
        /// the read takes a hive.
        /// </summary>
        private static string GetRegistryValue(string key, string defaultValue, RegistryHive hive)
		{
			return Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.GetRegistryValue(EditorRegistryPath, key, defaultValue, hive);
		}

		private static void SetRegistryValue(string key, string val)
		{
			Cyvovo.Beldalio.NPSoundings.Common.WindowsOperation.SetRegistryValue(EditorRegistryPath, key, val);
        }

        /// <summary>
        /// Shared by every decimal getter and setter for invariant parsing and formatting. Static
        /// field initializers run before any static member uses it, so its place at the end of the
        /// class does not matter.
        /// </summary>
        private static System.Globalization.NumberFormatInfo nfi = System.Globalization.NumberFormatInfo.InvariantInfo;
        #endregion
	}
}
