/*
 * Builds the per-user file and folder paths of the editor under the roaming application data
 * folder joined with Config.EditorFolderPath. Every path except UserProfileDir is built on
 * UserSoundingsDir. Its getter creates that folder when it is missing, so reading any of these
 * properties can create a directory on disk. The files themselves are not created here.
 */
using System;
using System.IO;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    public class SoundingsDirectory
    {
        public static string UserProfileDir
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            }
        }

        public static string UserSoundingsDir
        {
            get
            {
                string directory = Path.Combine(
                    UserProfileDir, Config.EditorFolderPath);
                // Checked on every read; Directory.CreateDirectory also creates any missing parent
                // folders.
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                return directory;
            }
        }

        public static string CommonDir
        {
            get
            {
                // The trailing separator keeps this a folder path. The Common folder itself is not
                // created by this getter.
                return Path.Combine(
                    UserSoundingsDir, "Common\\");
            }
        }

        public static string CadDrawingOptionsFile
        {
            get
            {
                return Path.Combine(
                    UserSoundingsDir, "cadDrawingOptions.xml");
            }
        }
        public static string GeoImageCadDrawingOptionsFile
        {
            get
            {
                return Path.Combine(
                    UserSoundingsDir, "geoImageCadDrawingOptions.xml");
            }
        }

        public static string BaseOptionsFile
        {
            get
            {
                return Path.Combine(
                    UserSoundingsDir, "BaseOptions.xml");
            }
        }

        public static string DefaultBackImageFile
        {
            get
            {
                return Path.Combine(
                    UserSoundingsDir, "BackImage.vdcl");
            }
        }
    }
}
