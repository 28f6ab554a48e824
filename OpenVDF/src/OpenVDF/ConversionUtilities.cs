using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using VectorDraw.Geometry;
using VectorDraw.Professional.Serialize;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace OpenVDF
{
	/// <summary>
	/// The other drawing containers: .vdi is a gzip-compressed .vdf, a metafile (.wmf/.emf) opens as an image figure,
	/// and .vdp projects are not supported. Also a small preview picture of a drawing file.
	/// </summary>
	public static class ConversionUtilities
	{
		/// <summary>Saves the document as .vdf, or as .vdi (compressed); other extensions are refused.</summary>
		public static bool OpenVdf_SaveFromStream(string fileName, vdDocument document, Delegate percent)
		{
			bool compressed = fileName.EndsWith(".vdi", StringComparison.OrdinalIgnoreCase);
			if (!compressed && !fileName.EndsWith(".vdf", StringComparison.OrdinalIgnoreCase))
			{
				document.RaiseGenericError("vdDocument.Save", "FileUnsupported File Format");
				return false;
			}
			using (FileStream fs = File.Create(fileName))
			using (Stream s = compressed ? (Stream)new GZipStream(fs, CompressionMode.Compress) : fs)
			using (vdfWriter w = new vdfWriter(s))
				return StreamWriter.Write(w, document, compressed);
		}

		/// <summary>The uncompressed .vdf stream of a .vdi file, or null when the file is no compressed drawing.</summary>
		public static MemoryStream OpenVdf_ConvertToStream(vdDocument document, string fileName, Delegate percent)
		{
			MemoryStream ms = new MemoryStream();
			try
			{
				using (FileStream fs = File.OpenRead(fileName))
				using (GZipStream z = new GZipStream(fs, CompressionMode.Decompress))
					z.CopyTo(ms);
			}
			catch (Exception ex) when (ex is InvalidDataException || ex is IOException)
			{
				return null;
			}
			ms.Position = 0;
			if (!StreamReader.IsVdfValid(new vdfReader(ms), true))
				return null;
			return ms;
		}

		/// <summary>Replaces the document's contents with the metafile as one image figure of its pixel size.</summary>
		public static bool OpenMetafile(string fileName, vdDocument document)
		{
			int width, height;
			try
			{
				using (Image img = Image.FromFile(fileName))
				{
					width = img.Width;
					height = img.Height;
				}
			}
			catch (Exception)
			{
				return false;
			}
			document.ClearAll();
			vdImage image = new vdImage();
			image.SetUnRegisterDocument(document);
			image.setDocumentDefaults();
			image.ImageDefinition = new vdImageDef { Name = Path.GetFileNameWithoutExtension(fileName), FileName = fileName, Width = width, Height = height };
			image.Width = width;
			image.Height = height;
			document.Model.Entities.AddItem(image);
			return true;
		}

		/// <summary>Project files are not supported: reports it and refuses.</summary>
		public static bool OpenVdp(string fileName, vdDocument document, Delegate percent)
		{
			document.RaiseGenericError("vdDocument.Open", "FileUnsupported File Format");
			return false;
		}

		/// <summary>A 128 x 128 picture of a .vdf or .vdi file's figures; null for other files.</summary>
		public static Image OpenVdf_FilePreview(string fileName)
		{
			vdDocument doc = new vdDocument();
			bool ok = false;
			try
			{
				if (fileName.EndsWith(".vdf", StringComparison.OrdinalIgnoreCase))
					using (FileStream fs = File.OpenRead(fileName))
						ok = StreamReader.LoadFromStream(doc, fs);
				else if (fileName.EndsWith(".vdi", StringComparison.OrdinalIgnoreCase))
				{
					MemoryStream ms = OpenVdf_ConvertToStream(doc, fileName, null);
					ok = ms != null && StreamReader.LoadFromStream(doc, ms);
				}
			}
			catch (Exception)
			{
				ok = false;
			}
			if (!ok)
				return null;
			vdSelection all = new vdSelection();
			all.SetUnRegisterDocument(doc);
			all.AddRange(doc.Model.Entities, vdSelection.AddItemCheck.OnlyIfIsVisibleForPrint);
			Box box = all.GetBoundingBox();
			box.AddWidth(Math.Max(box.Width, box.Height) * 0.05);
			Bitmap bmp = new Bitmap(128, 128);
			using (Graphics g = Graphics.FromImage(bmp))
				all.RenderToGraphics(g, null, Color.White, null, bmp.Size, box);
			return bmp;
		}
	}

	public static class Dump
	{
		public static bool StartUp
		{
			get { return true; }
			set { }
		}
	}
}
