/*
 * The map's background drawing (base map): a drawing file inserted at the origin at scale 1 on the back
 * image layer, so that it keeps its own coordinates. A default file is kept in the settings and a
 * project's own file in the project image folder, named after the project.
 */
using System;
using System.IO;
using System.Windows.Forms;
using GARNOTRO.Base.Drawing;
using VidLibNet;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
	public class BackImageHandler
	{
		private MainForm mForm;
		private DataHandler dh;
		private string currentFile = "";

		public BackImageHandler(MainForm mf, DataHandler dataHandler)
		{
			mForm = mf;
			dh = dataHandler;
		}

		/// <summary>
		/// The drawing file shown as the background now, "" when none.
		/// </summary>
		public string CurrentFile
		{
			get { return currentFile; }
		}

		/// <summary>
		/// Shows the given drawing file as the background in place of the current one.
		/// </summary>
		public bool Show(string file)
		{
			Clear();
			if (String.IsNullOrEmpty(file) || !File.Exists(file))
			{
				return false;
			}
			ObjectId id = mForm.vDraw.Utility.InsertBlock(new Point3d(0, 0, 0), file, 1.0, 1.0, 0.0, Config.Layers_BackImage, null);
			if (id == null)
			{
				return false;
			}
			currentFile = file;
			mForm.vDraw.Utility.Redraw();
			return true;
		}

		/// <summary>
		/// Removes the background.
		/// </summary>
		public void Clear()
		{
			mForm.vDraw.Utility.EraseFromLayer(Config.Layers_BackImage);
			currentFile = "";
		}

		/// <summary>
		/// Shows the default background, when background loading is on.
		/// </summary>
		public void ShowDefault()
		{
			if (!Config.Cad_LoadBackImages)
			{
				Clear();
				return;
			}
			Show(Config.Cad_DefaultBackGroundImage);
		}

		/// <summary>
		/// Shows the current project's own background when project backgrounds are in use and it has one,
		/// otherwise the default background.
		/// </summary>
		public void ShowForProject()
		{
			string file = ProjectImageFile(mForm.lastProject);
			if (Config.Cad_LoadBackImages && Config.Cad_UseProjectImages && file != null)
			{
				Show(file);
				return;
			}
			ShowDefault();
		}

		public void SaveCurrentAsDefault()
		{
			Config.Cad_DefaultBackGroundImage = currentFile;
		}

		public void DeleteDefault()
		{
			Config.Cad_DefaultBackGroundImage = "";
		}

		/// <summary>
		/// Copies the current background file into the project image folder as the project's background.
		/// </summary>
		public bool SaveCurrentAsProject(string project)
		{
			string dir = Config.Cad_ProjectImageDirectory;
			if (!Config.Cad_AllowChangesToProjectImages || String.IsNullOrEmpty(project) || currentFile == "" || dir == "")
			{
				return false;
			}
			string old = ProjectImageFile(project);
			if (old != null && !String.Equals(Path.GetFullPath(old), Path.GetFullPath(currentFile), StringComparison.OrdinalIgnoreCase))
			{
				File.Delete(old);
			}
			string target = Path.Combine(dir, project + Path.GetExtension(currentFile));
			if (!String.Equals(Path.GetFullPath(target), Path.GetFullPath(currentFile), StringComparison.OrdinalIgnoreCase))
			{
				Directory.CreateDirectory(dir);
				File.Copy(currentFile, target, true);
			}
			return true;
		}

		/// <summary>
		/// Deletes the project's own background file.
		/// </summary>
		public bool DeleteProject(string project)
		{
			string file = ProjectImageFile(project);
			if (!Config.Cad_AllowChangesToProjectImages || file == null)
			{
				return false;
			}
			File.Delete(file);
			return true;
		}

		// The project's background file in the project image folder (any extension), or null.
		private string ProjectImageFile(string project)
		{
			string dir = Config.Cad_ProjectImageDirectory;
			if (String.IsNullOrEmpty(project) || dir == "" || !Directory.Exists(dir))
			{
				return null;
			}
			string[] files = Directory.GetFiles(dir, project + ".*");
			return files.Length > 0 ? files[0] : null;
		}
	}
}
