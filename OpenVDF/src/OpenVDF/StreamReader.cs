/*
 * Loads a drawing document from a binary stream in the record format that StreamWriter produces.
 * LoadFromStream and ReadDocument check the header with IsVdfValid, which rewinds the stream, so
 * ReadDocument skips the header itself before clearing the document. ReadItems walks a list of
 * length-prefixed records that ends in a 0 code. It copies each record into its own in-memory
 * reader and recurses for the records nested at its end. Table entries, blocks and layouts go
 * straight into the document's collections. Figures are built by NewFigure, filled by ReadFigure
 * and passed to a caller-chosen add action. Every field must be read in the same order and type
 * that StreamWriter writes it.
 */
using System;
using System.IO;
using VectorDraw.Geometry;
using VectorDraw.Render;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.Serialize;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using vdColor = VectorDraw.Professional.vdPrimaries.vdColor;

namespace OpenVDF
{
	/// <summary>Reads the .vdf files that <see cref="StreamWriter"/> writes.</summary>
	public static class StreamReader
	{
		/// <summary>
		/// Returns false and leaves the document untouched when the header is wrong. Otherwise
		/// ReadDocument checks the header a second time and then replaces the contents.
		/// </summary>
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
			// The position is restored in the finally block on success too, so a caller that goes
			// on reading must skip the four characters and the version itself.
			long pos = s.Position;
			try
			{
				// A stream shorter than the header throws EndOfStreamException, which is caught
				// below and reported as false.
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

		/// <summary>Replaces the document's contents with the file's layers, text styles, blocks, dimension styles, layouts and model figures.</summary>
		public static bool ReadDocument(vdfReader reader, vdDocument document, bool isCompressed)
		{
			if (!IsVdfValid(reader, isCompressed))
				return false;
			// These two reads skip the header that IsVdfValid just rewound over, so ReadItems
			// starts at the first record.
			reader.ReadChars(4);
			reader.ReadInt32();
			// The document is cleared only after the header has passed. If a record later turns
			// out to be cut short, the exception leaves the document holding whatever was read
			// before it.
			document.ClearAll();
			// The model itself has no record: its extended properties and figures sit at the top
			// level, ending in the list's closing 0.
			ReadItems(reader, document, document.Model, document.Model.Entities.AddItem);
			return true;
		}

		/// <summary>
		/// Reads records up to a closing 0: table records, blocks and layouts into the document, extended properties into the
		/// owner, figures through <paramref name="add"/> (an insert's attributes into the insert). A record of a kind not
		/// known here is skipped by its length; a file that ends inside a record is refused.
		/// </summary>
		static void ReadItems(vdfReader reader, vdDocument document, vdPrimary owner, Action<vdFigure> add)
		{
			// Each record is an int code, an int length and that many bytes. A code of 0 ends this
			// list, whether it is the whole file or the items nested inside one record.
			for (ObjectCode code = (ObjectCode)reader.ReadInt32(); code != 0; code = (ObjectCode)reader.ReadInt32())
			{
				int length = reader.ReadInt32();
				byte[] data = reader.ReadBytes(length);
				if (data.Length < length)
					throw new EndOfStreamException("The drawing file ends inside a record.");
				// Each record is read through its own reader over just its bytes. Whatever part of
				// a record goes unread, such as an unknown kind or a skipped figure, is dropped
				// without moving the outer stream out of step.
				vdfReader r = new vdfReader(new MemoryStream(data));
				if (code == ObjectCode.COD_LAYER)
				{
					vdLayer l = document.Layers.Add(r.ReadString());
					ReadColor(r, l.PenColor);
					l.Frozen = r.ReadBoolean();
					l.Lock = r.ReadBoolean();
					l.LineWeight = (VdConstLineWeight)r.ReadInt32();
					// The layer's fields are followed by its own item list. With no add action,
					// figures there are skipped, and only extended properties land on the layer.
					ReadItems(r, document, l, null);
					continue;
				}
				if (code == ObjectCode.COD_TEXTSTYLE)
				{
					vdTextstyle s = document.TextStyles.Add(r.ReadString());
					s.FontFile = r.ReadString();
					s.Height = r.ReadDouble();
					s.BigFontFile = r.ReadString(); s.WidthFactor = r.ReadDouble(); s.ObliqueAngle = r.ReadDouble(); s.Flag = (VdConstTextstyleFlag)r.ReadInt32();
					s.Extra.Bold = r.ReadBoolean(); s.Extra.IsItalic = r.ReadBoolean();
					ReadItems(r, document, s, null);
					continue;
				}
				if (code == ObjectCode.COD_BLOCK)
				{
					vdBlock b = document.Blocks.Add(r.ReadString());
					b.Origin = ReadPoint(r);
					b.ExternalReferencePath = r.ReadString();
					// Figures nested in a block record are added to the block's entities rather
					// than to the caller's target.
					ReadItems(r, document, b, b.Entities.AddItem);
					continue;
				}
				if (code == ObjectCode.COD_DIMSTYLE)
				{
					vdDimstyle d = document.DimStyles.Add(r.ReadString());
					// The fields are read in exactly the order StreamWriter writes them;
					// reordering either side shifts every later value. ArrowBlock and TextStyle
					// are stored as names, with an empty name read back as null.
					d.ArrowBlock = BlockOf(document, r.ReadString()); d.ArrowSize = r.ReadDouble(); d.DecimalPrecision = r.ReadInt16(); d.DimAdec = r.ReadInt16();
					d.DimAunit = (AUnits.AUnitType)r.ReadInt32(); d.DimaZin = (AUnits.AZeroSuppression)r.ReadInt32();
					d.DimLunit = (LUnits.LUnitType)r.ReadInt32(); d.DimZin = (LUnits.LZeroSuppression)r.ReadInt32();
					d.DimTol = r.ReadBoolean(); d.DimTp = r.ReadDouble(); d.DimTm = r.ReadDouble();
					ReadColor(r, d.DimLineColor); ReadColor(r, d.ExtLineColor); ReadColor(r, d.TextColor);
					d.ExtLineDist1 = r.ReadDouble(); d.ExtLineDist2 = r.ReadDouble(); d.ExtLineVisible = r.ReadBoolean(); d.LineIsInvisible = r.ReadBoolean();
					d.LinearScaleFactor = r.ReadDouble(); d.ScaleFactor = r.ReadDouble(); d.PostString = r.ReadString(); d.TextDist = r.ReadDouble(); d.TextHeight = r.ReadDouble();
					d.TextHorRotation = (VdConstDimTextHorRot)r.ReadInt32(); d.TextStyle = StyleOf(document, r.ReadString()); d.TextVerJust = (VdConstDimTextVerJust)r.ReadInt32();
					ReadItems(r, document, d, null);
					continue;
				}
				if (code == ObjectCode.COD_LAYOUT)
				{
					vdLayout l = document.LayOuts.Add(r.ReadString());
					l.Limits = ReadBox(r);
					l.ViewCenter = ReadPoint(r); l.ViewSize = r.ReadDouble(); l.FocalLength = r.ReadDouble(); l.LensAngle = r.ReadDouble();
					l.PerspectiveMod = (vdRender.VdConstPerspectiveMod)r.ReadInt32(); l.RenderMode = (vdRender.Mode)r.ReadInt32(); l.SpaceMode = (VdConstSpaceMode)r.ReadInt32();
					l.World2ViewMatrix = ReadMatrix(r);
					vdPrinterProperties p = l.Printer;
					p.PrinterName = r.ReadString(); p.PrintWindow = ReadBox(r); p.LandScape = r.ReadBoolean();
					// X, Y, width and height, in the order the writer stores the paper rectangle;
					// the margins and print scale follow in the writer's order as well.
					p.paperSize = new System.Drawing.Rectangle(r.ReadInt32(), r.ReadInt32(), r.ReadInt32(), r.ReadInt32());
					p.margins = new MARGINS(r.ReadInt32(), r.ReadInt32(), r.ReadInt32(), r.ReadInt32());
					p.PrintScale = new PrinterScale(r.ReadDouble(), r.ReadDouble());
					// A layout's own figures end its record and go to the layout's entities.
					ReadItems(r, document, l, l.Entities.AddItem);
					continue;
				}
				if (code == ObjectCode.COD_XPROPERTY)
				{
					// Under a null owner, which is how polyhatch loops are read, the property is
					// dropped together with its record bytes.
					if (owner != null) ReadXProperty(r, owner.XProperties.Add(r.ReadString()));
					continue;
				}
				// An attribute-definition record nested inside an insert comes back as a vdAttrib,
				// the form in which an insert's attributes are stored.
				vdFigure f = NewFigure(code, owner is vdInsert);
				// Nothing is read for an unknown kind, or when this list has no add action; the
				// record's bytes are already consumed.
				if (f == null || add == null)
					continue;
				// The document is attached and its defaults applied before any stored value is
				// read, so the stored values below take precedence over those defaults.
				f.SetUnRegisterDocument(document);
				f.setDocumentDefaults();
				string layer = r.ReadString();
				// An empty name stands for no layer; any other name is looked up or created
				// through Layers.Add.
				f.Layer = layer == "" ? null : document.Layers.Add(layer);
				ReadColor(r, f.PenColor);
				f.PenWidth = r.ReadDouble();
				f.LineWeight = (VdConstLineWeight)r.ReadInt32();
				f.visibility = (vdFigure.VisibilityEnum)r.ReadInt32();
				ReadFigure(r, f, document);
				vdInsert insert = f as vdInsert;
				// Only an insert collects figures from its nested list, as attributes; other
				// figures get a null action, so only their extended properties are kept.
				ReadItems(r, document, f, insert == null ? (Action<vdFigure>)null : a => insert.Attributes.Add((vdAttrib)a));
				// The figure is added last, after its nested records, so it is complete when it
				// reaches the owner.
				add(f);
			}
		}

		/// <summary>A new figure of the record's kind; null for kinds that are no figures or not known here.</summary>
		static vdFigure NewFigure(ObjectCode code, bool attribute)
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
				case ObjectCode.COD_ATTRIBDEF: return attribute ? new vdAttrib() : new vdAttribDef();
				case ObjectCode.COD_ELLIPSE: return new vdEllipse();
				case ObjectCode.COD_INSERT: return new vdInsert();
				case ObjectCode.COD_DIMENSION: return new vdDimension();
				case ObjectCode.COD_3DFACE: return new vd3DFace();
				case ObjectCode.COD_POLYFACE: return new vdPolyface();
				case ObjectCode.COD_POLYHATCH: return new vdPolyhatch();
				case ObjectCode.COD_VIEWPORT: return new vdViewport();
			}
			return null;
		}

		/// <summary>
		/// Reads the fields that follow the common figure header; each branch mirrors WriteFigure
		/// for the same type.
		/// </summary>
		static void ReadFigure(vdfReader r, vdFigure f, vdDocument document)
		{
			if (f is vdLine) { vdLine l = (vdLine)f; l.StartPoint = ReadPoint(r); l.EndPoint = ReadPoint(r); }
			else if (f is vdCircle)
			{
				vdCircle c = (vdCircle)f;
				c.Center = ReadPoint(r);
				c.Radius = r.ReadDouble();
				c.HatchProperties = ReadHatch(r);
			}
			else if (f is vdArc) { vdArc a = (vdArc)f; a.Center = ReadPoint(r); a.Radius = r.ReadDouble(); a.StartAngle = r.ReadDouble(); a.EndAngle = r.ReadDouble(); a.HatchProperties = ReadHatch(r); }
			else if (f is vdEllipse)
			{
				vdEllipse e = (vdEllipse)f;
				e.Center = ReadPoint(r);
				e.MajorLength = r.ReadDouble(); e.MinorLength = r.ReadDouble(); e.MajorAngle = r.ReadDouble(); e.StartAngle = r.ReadDouble(); e.EndAngle = r.ReadDouble();
			}
			else if (f is vdPolyline)
			{
				vdPolyline p = (vdPolyline)f;
				p.Flag = (VdConstPlineFlag)r.ReadInt32();
				p.SPlineFlag = (VdConstSplineFlag)r.ReadInt32();
				// A vertex count, then for each vertex a point and a bulge. A count of 0 leaves
				// the vertex list empty.
				int n = r.ReadInt32();
				for (int i = 0; i < n; i++)
				{
					gPoint pt = ReadPoint(r);
					p.VertexList.Add(new Vertex(pt.x, pt.y, pt.z, r.ReadDouble()));
				}
				p.HatchProperties = ReadHatch(r);
			}
			else if (f is vdText)
			{
				vdText t = (vdText)f;
				t.TextString = r.ReadString();
				t.InsertionPoint = ReadPoint(r);
				t.Height = r.ReadDouble();
				t.Rotation = r.ReadDouble();
				t.WidthFactor = r.ReadDouble();
				t.Style = StyleOf(document, r.ReadString());
				t.AlignmentPoint = ReadPoint(r); t.HorJustify = (VdConstHorJust)r.ReadInt32(); t.VerJustify = (VdConstVerJust)r.ReadInt32(); t.ObliqueAngle = r.ReadDouble();
				if (f is vdAttribDef)
				{
					vdAttribDef a = (vdAttribDef)f;
					a.TagString = r.ReadString(); a.ValueString = r.ReadString(); a.InVisibleMode = r.ReadBoolean(); a.IsConstant = r.ReadBoolean();
				}
			}
			else if (f is vdPoint) ((vdPoint)f).InsertionPoint = ReadPoint(r);
			else if (f is vdRect) { vdRect q = (vdRect)f; q.InsertionPoint = ReadPoint(r); q.Width = r.ReadDouble(); q.Height = r.ReadDouble(); q.Rotation = r.ReadDouble(); q.HatchProperties = ReadHatch(r); }
			else if (f is vdImage)
			{
				vdImage im = (vdImage)f;
				string file = r.ReadString();
				// Only the file path is stored. The definition's name is the file name without its
				// extension, so "plan.png" gives "plan", and an empty path means no image
				// definition.
				im.ImageDefinition = file == "" ? null : new vdImageDef { Name = Path.GetFileNameWithoutExtension(file), FileName = file };
				im.InsertionPoint = ReadPoint(r);
				im.Width = r.ReadDouble(); im.Height = r.ReadDouble(); im.Rotation = r.ReadDouble();
			}
			else if (f is vdInsert)
			{
				vdInsert i = (vdInsert)f;
				i.Block = BlockOf(document, r.ReadString());
				i.InsertionPoint = ReadPoint(r);
				i.Rotation = r.ReadDouble(); i.Xscale = r.ReadDouble(); i.Yscale = r.ReadDouble(); i.Zscale = r.ReadDouble();
				i.Columns = r.ReadInt32(); i.Rows = r.ReadInt32(); i.ColumnDist = r.ReadDouble(); i.RowDist = r.ReadDouble();
			}
			else if (f is vdDimension)
			{
				vdDimension d = (vdDimension)f;
				d.dimType = (VdConstDimType)r.ReadInt32();
				string style = r.ReadString();
				// An empty style name gives no style; any other name goes through DimStyles.Add.
				d.Style = style == "" ? null : document.DimStyles.Add(style);
				d.DefPoint1 = ReadPoint(r); d.DefPoint2 = ReadPoint(r); d.DefPoint3 = ReadPoint(r); d.DefPoint4 = ReadPoint(r);
				d.LinePosition = ReadPoint(r); d.TextPosition = ReadPoint(r); d.UsingDefaultTextPosition = r.ReadBoolean();
				d.Rotation = r.ReadDouble(); d.HorizontalRotation = r.ReadDouble(); d.dimText = r.ReadString(); d.UserBlock = BlockOf(document, r.ReadString()); d.TextMovement = (VdConstDimTextMovement)r.ReadInt32();
			}
			else if (f is vdPolyhatch)
			{
				vdPolyhatch h = (vdPolyhatch)f;
				h.HatchProperties = ReadHatch(r);
				// Each boundary loop is a complete item list ending in 0, read with no owner. Its
				// figures are cast to vdCurve as they are added to the loop.
				int n = r.ReadInt32();
				for (int i = 0; i < n; i++)
				{
					vdCurves loop = new vdCurves();
					ReadItems(r, document, null, c => loop.Add((vdCurve)c));
					h.PolyCurves.Add(loop);
				}
			}
			else if (f is vd3DFace) { ((vd3DFace)f).VertexList = ReadPoints(r); ((vd3DFace)f).visibility = r.ReadInt32(); }
			else if (f is vdPolyface)
			{
				vdPolyface p = (vdPolyface)f;
				p.VertexList = ReadPoints(r);
				int n = r.ReadInt32();
				// Face entries are raw ints copied as stored, preceded by their count.
				for (int i = 0; i < n; i++) p.FaceList.Add(r.ReadInt32());
			}
			else if (f is vdViewport)
			{
				vdViewport v = (vdViewport)f;
				v.Center = ReadPoint(r); v.Width = r.ReadDouble(); v.Height = r.ReadDouble();
				v.ViewCenter = ReadPoint(r); v.ViewSize = r.ReadDouble(); v.RenderMode = (vdRender.Mode)r.ReadInt32();
				v.World2ViewMatrix = ReadMatrix(r);
				int n = r.ReadInt32();
				for (int i = 0; i < n; i++) v.FrozenLayerList.Add(r.ReadString());
			}
		}

		/// <summary>
		/// Both helpers turn the empty string written for a missing reference back into null.
		/// </summary>
		static vdBlock BlockOf(vdDocument document, string name) { return name == "" ? null : document.Blocks.Add(name); }
		static vdTextstyle StyleOf(vdDocument document, string name) { return name == "" ? null : document.TextStyles.Add(name); }

		static gPoints ReadPoints(vdfReader r)
		{
			gPoints p = new gPoints();
			int n = r.ReadInt32();
			for (int i = 0; i < n; i++) p.Add(ReadPoint(r));
			return p;
		}

		/// <summary>A box of two corners; an empty box when the first lies beyond the second.</summary>
		static Box ReadBox(vdfReader r)
		{
			gPoint min = ReadPoint(r), max = ReadPoint(r);
			// Only the x coordinates are compared to decide whether the box is empty.
			return min.x > max.x ? new Box() : new Box(min, max);
		}

		static Matrix ReadMatrix(vdfReader r)
		{
			Matrix m = new Matrix();
			// Sixteen doubles in row-major order, the same order WriteMatrix uses.
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
					m[i, j] = r.ReadDouble();
			return m;
		}

		static vdHatchProperties ReadHatch(vdfReader r)
		{
			// A leading false means the shape has no hatch, and no further hatch bytes follow.
			if (!r.ReadBoolean()) return null;
			vdHatchProperties h = new vdHatchProperties((VdConstFill)r.ReadInt32());
			ReadColor(r, h.FillColor); ReadColor(r, h.FillBkColor);
			h.HatchAngle = r.ReadDouble(); h.HatchScale = r.ReadDouble(); h.HatchOrigin = ReadPoint(r);
			// Only the pattern's name is restored; other pattern data is not part of the format.
			h.HatchPattern.Name = r.ReadString();
			h.DrawBoundary = r.ReadBoolean();
			return h;
		}

		static void ReadXProperty(vdfReader r, vdXProperty x)
		{
			x.TransformID = (vdXProperty.TransformationType)r.ReadInt32();
			// The type tag picks how the value is read. PropNothing, or any tag not listed, reads
			// no value and leaves PropValue as it was.
			switch ((VdConstXPropType)r.ReadInt32())
			{
				case VdConstXPropType.PropString: x.PropValue = r.ReadString(); break;
				case VdConstXPropType.PropInt32: x.PropValue = r.ReadInt32(); break;
				case VdConstXPropType.PropInt64: x.PropValue = r.ReadInt64(); break;
				case VdConstXPropType.PropDouble: x.PropValue = r.ReadDouble(); break;
				case VdConstXPropType.PropPoint: x.PropValue = ReadPoint(r); break;
				case VdConstXPropType.PropHandle: x.PropValue = new vdHandle(r.ReadUInt64()); break;
				// A byte count followed by that many bytes.
				case VdConstXPropType.PropBytes: ByteArray b = new ByteArray(); b.AddRange(r.ReadBytes(r.ReadInt32())); x.PropValue = b; break;
			}
		}

		static gPoint ReadPoint(vdfReader r) { return new gPoint(r.ReadDouble(), r.ReadDouble(), r.ReadDouble()); }

		static void ReadColor(vdfReader r, vdColor c)
		{
			// Kind 1 means by layer and 2 means by block. The three components are stored and read
			// whatever the kind, and the colour is always set to RGB.
			byte kind = r.ReadByte();
			c.Red = r.ReadByte(); c.Green = r.ReadByte(); c.Blue = r.ReadByte();
			c.ColorFlag = vdColor.ColorType.RGB;
			c.ByLayer = kind == 1;
			c.ByBlock = kind == 2;
		}
	}
}
