// Stands in for the CAD engine's document file handling and control-facing state (VectorDraw.Professional.vdObjects.vdDocument):
// open, save and new through the document's events, open flags, the layer lock stack, the mouse logic, and the hosting control.
using System;
using System.Collections.Generic;
using System.IO;
using VectorDraw.WinMessages;

namespace VectorDraw.Professional.vdObjects
{
	public partial class vdDocument
	{
		[Flags]
		public enum OpenFlags { None = 0, OpenFastLines = 1, LoadFonts = 2 }
		public enum LockLayerMethodEnum { Default = 0, Print = 1 }
		public enum MouseLogicEnum { Default = 0, TouchScreen = 1 }

		/// <summary>How mouse buttons drive actions, for every document.</summary>
		public static MouseLogicEnum MouseLogic = MouseLogicEnum.Default;

		public OpenFlags Openflags { get; set; }
		public Stack<LockLayerMethodEnum> LockLayerMethodStack { get; } = new Stack<LockLayerMethodEnum>();
		/// <summary>Height in pixels of exported raster and metafile images.</summary>
		public int ImageSaveSize { get; set; } = 600;
		public bool EnableAutoGripOn { get; set; } = true;
		/// <summary>The control that shows this document and receives its actions' input.</summary>
		public object ActionControl { get; set; }
		/// <summary>The layout that actions work on: the active one.</summary>
		public vdPrimaries.vdLayout ActionLayout { get { return ActiveLayOut; } }
		/// <summary>The file the document was last opened from or saved to.</summary>
		public string FileName { get; set; } = "";
		/// <summary>The window messages the hosting control passed on, the last one kept.</summary>
		public MessageManager.MSG LastMessage { get; private set; }

		public event VectorDraw.Professional.Utilities.ProgressEventHandler OnProgress;

		/// <summary>Empties the document and tells the subscribers.</summary>
		public void New()
		{
			ClearAll();
			FileName = "";
			if (OnAfterNewDocument != null) OnAfterNewDocument(this);
		}

		/// <summary>
		/// Opens a drawing file. The document reads no file format itself: the readers plugged in through
		/// OnLoadUnknownFileName do. A missing file is first offered to OnNoFileFind.
		/// </summary>
		public bool Open(string fileName)
		{
			bool success = false;
			if (!File.Exists(fileName) && OnNoFileFind != null) OnNoFileFind(this, ref fileName, ref success);
			if (!File.Exists(fileName))
			{
				RaiseGenericError("vdDocument.Open", "File not found: " + fileName);
				return false;
			}
			if (OnBeforeOpenDocument != null) OnBeforeOpenDocument(this);
			success = false;
			if (OnLoadUnknownFileName != null) OnLoadUnknownFileName(this, fileName, out success);
			if (!success)
			{
				RaiseGenericError("vdDocument.Open", "FileUnsupported File Format");
				return false;
			}
			FileName = fileName;
			if (OnAfterOpenDocument != null) OnAfterOpenDocument(this);
			return true;
		}

		/// <summary>The raster formats the document saves itself, by file extension.</summary>
		static readonly Dictionary<string, System.Drawing.Imaging.ImageFormat> ImageFormats = new Dictionary<string, System.Drawing.Imaging.ImageFormat> {
			{ ".bmp", System.Drawing.Imaging.ImageFormat.Bmp }, { ".gif", System.Drawing.Imaging.ImageFormat.Gif },
			{ ".jpg", System.Drawing.Imaging.ImageFormat.Jpeg }, { ".tif", System.Drawing.Imaging.ImageFormat.Tiff },
			{ ".png", System.Drawing.Imaging.ImageFormat.Png }, { ".ico", System.Drawing.Imaging.ImageFormat.Icon } };

		/// <summary>
		/// Saves to a drawing file: .pdf and .svg through the render format plug-ins, raster images through the screen
		/// render, other formats through the writers plugged in through OnSaveUnknownFileName. HP-GL has no writer.
		/// </summary>
		public bool SaveAs(string fileName)
		{
			bool success = false;
			System.Drawing.Imaging.ImageFormat image;
			string ext = Path.GetExtension(fileName).ToLowerInvariant();
			if (RenderFormatPlugins.ContainsKey(ext)) success = RenderToFile(fileName);
			else if (ImageFormats.TryGetValue(ext, out image)) success = SaveImage(fileName, image);
			else if (OnSaveUnknownFileName != null) OnSaveUnknownFileName(this, fileName, out success);
			if (!success)
			{
				RaiseGenericError("vdDocument.Save", "FileUnsupported File Format");
				return false;
			}
			FileName = fileName;
			return true;
		}

		/// <summary>Reads the engine's own XML formats (.vdml, .vdcl); this engine has none, so it reports and refuses.</summary>
		public bool LoadFromMemory(Stream stream, bool isCompressed)
		{
			RaiseGenericError("vdDocument.LoadFromMemory", "FileUnsupported File Format");
			return false;
		}

		/// <summary>The file dialog filter for opening drawings, as the subscribers build it.</summary>
		public string GetOpenFileFilterFormat()
		{
			string filter = "";
			if (OnGetOpenFileFilterFormat != null) OnGetOpenFileFilterFormat(ref filter);
			return filter;
		}
		/// <summary>The file dialog filter for saving drawings, as the subscribers build it.</summary>
		public string GetSaveFileFilterFormat()
		{
			string filter = "";
			if (OnGetSaveFileFilterFormat != null) OnGetSaveFileFilterFormat(ref filter);
			return filter;
		}
		/// <summary>Whether a subscriber can open files with the extension.</summary>
		public bool IsValidOpenFormat(string extension)
		{
			bool success = false;
			if (OnIsValidOpenFormat != null) OnIsValidOpenFormat(this, extension, ref success);
			return success;
		}
		/// <summary>A preview picture of a drawing file from the subscribers, or null.</summary>
		public System.Drawing.Image GetFileImagePreview(string fileName)
		{
			System.Drawing.Image img = null;
			if (OnGetFileImagePreview != null) OnGetFileImagePreview(this, fileName, out img);
			return img;
		}

		/// <summary>Lets the subscribers supply the action a layout or viewport runs its input through.</summary>
		public object RaiseInitBaseAction(object sender)
		{
			object action = null;
			if (OnInitBaseAction != null) OnInitBaseAction(sender, ref action);
			return action;
		}

		public void RaiseProgress(long percent, string job)
		{
			if (OnProgress != null) OnProgress(this, percent, job);
		}

		/// <summary>Takes a window message from the hosting control.</summary>
		public void WndProc(MessageManager.MSG msg) { LastMessage = msg; }

		/// <summary>Asks the hosting control to repaint.</summary>
		public void Redraw(bool refresh)
		{
			System.Windows.Forms.Control c = ActionControl as System.Windows.Forms.Control;
			if (c != null && c.IsHandleCreated) { c.Invalidate(); if (refresh) c.Update(); }
		}
	}
}
