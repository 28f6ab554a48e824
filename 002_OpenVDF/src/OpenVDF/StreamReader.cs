using System;
using System.IO;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.Serialize;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using vdColor = VectorDraw.Professional.vdPrimaries.vdColor;

namespace OpenVDF
{
	/// <summary>Reads the .vdf files that <see cref="StreamWriter"/> writes.</summary>
	public static class StreamReader
	{
		public static bool LoadFromStream(vdDocument document, Stream stream)
		{
			vdfReader reader = new vdfReader(stream);
			if (!IsVdfValid(reader, false))
				return false;
			return ReadDocument(reader, document, false);
		}

		/// <summary>True when the stream holds a .vdf header of a known version; the stream's position is kept.</summary>
		public static bool IsVdfValid(vdfReader reader, bool isCompressed)
		{
			Stream s = reader.BaseStream;
			long pos = s.Position;
			try
			{
				return new string(reader.ReadChars(4)) == StreamWriter.Magic && reader.ReadInt32() == StreamWriter.Version;
			}
			catch (EndOfStreamException)
			{
				return false;
			}
			finally
			{
				s.Position = pos;
			}
		}

		/// <summary>Replaces the document's contents with the file's layers, text styles and model figures.</summary>
		public static bool ReadDocument(vdfReader reader, vdDocument document, bool isCompressed)
		{
			if (!IsVdfValid(reader, isCompressed))
				return false;
			reader.ReadChars(4);
			reader.ReadInt32();
			document.ClearAll();
			for (ObjectCode code = (ObjectCode)reader.ReadInt32(); code != 0; code = (ObjectCode)reader.ReadInt32())
			{
				if (code == ObjectCode.COD_LAYER)
				{
					vdLayer l = document.Layers.Add(reader.ReadString());
					ReadColor(reader, l.PenColor);
					l.Frozen = reader.ReadBoolean();
					l.Lock = reader.ReadBoolean();
					continue;
				}
				if (code == ObjectCode.COD_TEXTSTYLE)
				{
					vdTextstyle s = document.TextStyles.Add(reader.ReadString());
					s.FontFile = reader.ReadString();
					s.Height = reader.ReadDouble();
					continue;
				}
				vdFigure f = NewFigure(code);
				if (f == null)
					throw new InvalidDataException("Unknown record " + (int)code + " in the drawing file.");
				f.SetUnRegisterDocument(document);
				f.setDocumentDefaults();
				string layer = reader.ReadString();
				f.Layer = layer == "" ? null : document.Layers.Add(layer);
				ReadColor(reader, f.PenColor);
				f.PenWidth = reader.ReadDouble();
				ReadFigure(reader, f, document);
				document.Model.Entities.AddItem(f);
			}
			return true;
		}

		static vdFigure NewFigure(ObjectCode code)
		{
			switch (code)
			{
				case ObjectCode.COD_LINE: return new vdLine();
				case ObjectCode.COD_CIRCLE: return new vdCircle();
				case ObjectCode.COD_ARC: return new vdArc();
				case ObjectCode.COD_POLYLINE: return new vdPolyline();
				case ObjectCode.COD_TEXT: return new vdText();
				case ObjectCode.COD_POINT: return new vdPoint();
				case ObjectCode.COD_RECT: return new vdRect();
				case ObjectCode.COD_IMAGE: return new vdImage();
			}
			return null;
		}

		static void ReadFigure(vdfReader r, vdFigure f, vdDocument document)
		{
			if (f is vdLine) { vdLine l = (vdLine)f; l.StartPoint = ReadPoint(r); l.EndPoint = ReadPoint(r); }
			else if (f is vdCircle)
			{
				vdCircle c = (vdCircle)f;
				c.Center = ReadPoint(r);
				c.Radius = r.ReadDouble();
				if (f is vdArc) { ((vdArc)f).StartAngle = r.ReadDouble(); ((vdArc)f).EndAngle = r.ReadDouble(); }
			}
			else if (f is vdPolyline)
			{
				vdPolyline p = (vdPolyline)f;
				p.Flag = (VdConstPlineFlag)r.ReadInt32();
				int n = r.ReadInt32();
				for (int i = 0; i < n; i++)
				{
					gPoint pt = ReadPoint(r);
					p.VertexList.Add(new Vertex(pt.x, pt.y, pt.z, r.ReadDouble()));
				}
				if (r.ReadBoolean())
				{
					p.HatchProperties = new vdHatchProperties(VdConstFill.VdFillModeSolid);
					ReadColor(r, p.HatchProperties.FillColor);
				}
			}
			else if (f is vdText)
			{
				vdText t = (vdText)f;
				t.TextString = r.ReadString();
				t.InsertionPoint = ReadPoint(r);
				t.Height = r.ReadDouble();
				t.Rotation = r.ReadDouble();
				t.WidthFactor = r.ReadDouble();
				string style = r.ReadString();
				t.Style = style == "" ? null : document.TextStyles.Add(style);
			}
			else if (f is vdPoint) ((vdPoint)f).InsertionPoint = ReadPoint(r);
			else if (f is vdRect) { vdRect q = (vdRect)f; q.InsertionPoint = ReadPoint(r); q.Width = r.ReadDouble(); q.Height = r.ReadDouble(); q.Rotation = r.ReadDouble(); }
			else if (f is vdImage)
			{
				vdImage im = (vdImage)f;
				string file = r.ReadString();
				im.ImageDefinition = file == "" ? null : new vdImageDef { Name = Path.GetFileNameWithoutExtension(file), FileName = file };
				im.InsertionPoint = ReadPoint(r);
				im.Width = r.ReadDouble(); im.Height = r.ReadDouble(); im.Rotation = r.ReadDouble();
			}
		}

		static gPoint ReadPoint(vdfReader r) { return new gPoint(r.ReadDouble(), r.ReadDouble(), r.ReadDouble()); }

		static void ReadColor(vdfReader r, vdColor c)
		{
			byte kind = r.ReadByte();
			c.Red = r.ReadByte(); c.Green = r.ReadByte(); c.Blue = r.ReadByte();
			c.ColorFlag = vdColor.ColorType.RGB;
			c.ByLayer = kind == 1;
			c.ByBlock = kind == 2;
		}
	}
}
