/*
 * Saves a drawing document to a binary stream that StreamReader can load back. Write emits the
 * header, then one record per table entry, block and layout, and finally the model's items
 * directly at the top level. WriteRecord buffers a record's body in memory so that its length can
 * precede it. WriteItems produces the nested lists of extended properties and figures that close a
 * record, always ending them in 0. The field order in every branch must stay in step with the
 * matching reads in StreamReader.
 */
using System;
using System.Collections.Generic;
using System.IO;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.Serialize;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using vdColor = VectorDraw.Professional.vdPrimaries.vdColor;

namespace OpenVDF
{
	/// <summary>
	/// Writes a document as a .vdf file: the header "OVDF" and a format version, then one record per layer, text style,
	/// block, dimension style, model figure and layout, and a closing 0. A record is its <see cref="ObjectCode"/>, the
	/// length of the rest and its data; a table record, a block, a layout and a figure end with their own records
	/// (extended properties, the block's or layout's figures, an insert's attributes) and a 0. Figures of kinds that
	/// ObjectCode does not name are left out.
	/// </summary>
	public static class StreamWriter
	{
		/// <summary>
		/// StreamReader accepts a file only when both the magic text and this exact version match,
		/// so a change to the field layout should come with a new version.
		/// </summary>
		internal const string Magic = "OVDF";
		internal const int Version = 2;

		public static bool Write(vdfWriter writer, vdDocument document, bool isCompressed)
		{
			writer.Write(Magic.ToCharArray());
			writer.Write(Version);
			// Tables are written before blocks, blocks before dimension styles, and layouts before
			// the model. The reader rebuilds them in this order and resolves references by name as
			// it goes.
			foreach (vdLayer l in document.Layers)
			{
				// Deleted entries are left out of every collection written here, including
				// extended properties and figures.
				if (l.Deleted) continue;
				WriteRecord(writer, ObjectCode.COD_LAYER, w =>
				{
					w.Write(l.Name);
					WriteColor(w, l.PenColor);
					w.Write(l.Frozen);
					w.Write(l.Lock);
					w.Write((int)l.LineWeight);
					WriteItems(w, l, null);
				});
			}
			foreach (vdTextstyle s in document.TextStyles)
			{
				if (s.Deleted) continue;
				WriteRecord(writer, ObjectCode.COD_TEXTSTYLE, w =>
				{
					w.Write(s.Name);
					// Null strings become "" because BinaryWriter.Write(string) does not accept
					// null; the reader treats "" as no value where it matters.
					w.Write(s.FontFile ?? "");
					w.Write(s.Height);
					w.Write(s.BigFontFile ?? ""); w.Write(s.WidthFactor); w.Write(s.ObliqueAngle); w.Write((int)s.Flag);
					w.Write(s.Extra.Bold); w.Write(s.Extra.IsItalic);
					WriteItems(w, s, null);
				});
			}
			foreach (vdBlock b in document.Blocks)
			{
				if (b.Deleted) continue;
				WriteRecord(writer, ObjectCode.COD_BLOCK, w =>
				{
					w.Write(b.Name);
					WritePoint(w, b.Origin);
					w.Write(b.ExternalReferencePath ?? "");
					// A block's extended properties come first, then its entities, then the
					// closing 0.
					WriteItems(w, b, b.Entities);
				});
			}
			foreach (vdDimstyle d in document.DimStyles)
			{
				if (d.Deleted) continue;
				WriteRecord(writer, ObjectCode.COD_DIMSTYLE, w =>
				{
					w.Write(d.Name);
					w.Write(NameOf(d.ArrowBlock)); w.Write(d.ArrowSize); w.Write(d.DecimalPrecision); w.Write(d.DimAdec);
					w.Write((int)d.DimAunit); w.Write((int)d.DimaZin); w.Write((int)d.DimLunit); w.Write((int)d.DimZin);
					w.Write(d.DimTol); w.Write(d.DimTp); w.Write(d.DimTm);
					WriteColor(w, d.DimLineColor); WriteColor(w, d.ExtLineColor); WriteColor(w, d.TextColor);
					w.Write(d.ExtLineDist1); w.Write(d.ExtLineDist2); w.Write(d.ExtLineVisible); w.Write(d.LineIsInvisible);
					w.Write(d.LinearScaleFactor); w.Write(d.ScaleFactor); w.Write(d.PostString ?? ""); w.Write(d.TextDist); w.Write(d.TextHeight);
					w.Write((int)d.TextHorRotation); w.Write(NameOf(d.TextStyle)); w.Write((int)d.TextVerJust);
					WriteItems(w, d, null);
				});
			}
			foreach (vdLayout l in document.LayOuts)
			{
				if (l.Deleted) continue;
				WriteRecord(writer, ObjectCode.COD_LAYOUT, w =>
				{
					w.Write(l.Name);
					WriteBox(w, l.Limits);
					WritePoint(w, l.ViewCenter); w.Write(l.ViewSize); w.Write(l.FocalLength); w.Write(l.LensAngle);
					w.Write((int)l.PerspectiveMod); w.Write((int)l.RenderMode); w.Write((int)l.SpaceMode);
					WriteMatrix(w, l.World2ViewMatrix);
					vdPrinterProperties p = l.Printer;
					w.Write(p.PrinterName ?? ""); WriteBox(w, p.PrintWindow); w.Write(p.LandScape);
					w.Write(p.paperSize.X); w.Write(p.paperSize.Y); w.Write(p.paperSize.Width); w.Write(p.paperSize.Height);
					w.Write(p.margins.Left); w.Write(p.margins.Top); w.Write(p.margins.Right); w.Write(p.margins.Bottom);
					w.Write(p.PrintScale.Numerator); w.Write(p.PrintScale.Denumerator);
					WriteItems(w, l, l.Entities);
				});
			}
			// the model's extended properties and figures, and the closing 0
			WriteItems(writer, document.Model, document.Model.Entities);
			writer.Flush();
			return true;
		}

		/// <summary>The record's code, the length of its data and the data that <paramref name="data"/> writes.</summary>
		static void WriteRecord(vdfWriter writer, ObjectCode code, Action<vdfWriter> data)
		{
			// The body goes into memory first because its length must be written before it.
			// GetBuffer can return an array longer than the data, so only Length bytes are copied.
			MemoryStream ms = new MemoryStream();
			using (vdfWriter w = new vdfWriter(ms))
				data(w);
			writer.Write((int)code);
			writer.Write((int)ms.Length);
			writer.Write(ms.GetBuffer(), 0, (int)ms.Length);
		}

		/// <summary>The owner's extended properties, a record per figure and a closing 0.</summary>
		static void WriteItems(vdfWriter writer, vdPrimary owner, IEnumerable<vdFigure> figures)
		{
			// A null owner, as used for polyhatch boundary loops, writes no extended properties.
			if (owner != null)
				foreach (vdXProperty x in owner.XProperties)
					if (!x.Deleted) WriteRecord(writer, ObjectCode.COD_XPROPERTY, w => WriteXProperty(w, x));
			if (figures != null)
				foreach (vdFigure f in figures)
				{
					if (f.Deleted) continue;
					ObjectCode code = CodeOf(f);
					// A figure without a code gets no record at all, so the reader never sees it.
					if (code == ObjectCode.COD_UNKNOWN) continue;
					WriteRecord(writer, code, w =>
					{
						// Common header of every figure record; StreamReader reads these five
						// fields in the same order before the type-specific ones.
						w.Write(f.Layer != null ? f.Layer.Name : "");
						WriteColor(w, f.PenColor);
						w.Write(f.PenWidth);
						w.Write((int)f.LineWeight);
						w.Write((int)f.visibility);
						WriteFigure(w, f);
						// The figure's extended properties, then for an insert its attributes,
						// then a 0.
						WriteItems(w, f, f is vdInsert ? ((vdInsert)f).Attributes : null);
					});
				}
			// The 0 is written even when nothing precedes it, because the reader's loop needs it
			// to stop.
			writer.Write(0);
		}

		/// <summary>
		/// More specific types are tested before the types they extend. vdAttribDef comes before
		/// vdText, so an attribute definition keeps its own code, which the reader's text branch
		/// uses to read the extra attribute fields.
		/// </summary>
		internal static ObjectCode CodeOf(vdFigure f)
		{
			if (f is vdLine) return ObjectCode.COD_LINE;
			if (f is vdArc) return ObjectCode.COD_ARC;
			if (f is vdCircle) return ObjectCode.COD_CIRCLE;
			if (f is vdPolyline) return ObjectCode.COD_POLYLINE;
			if (f is vdAttribDef) return ObjectCode.COD_ATTRIBDEF;
			if (f is vdText) return ObjectCode.COD_TEXT;
			if (f is vdPoint) return ObjectCode.COD_POINT;
			if (f is vdRect) return ObjectCode.COD_RECT;
			if (f is vdImage) return ObjectCode.COD_IMAGE;
			if (f is vdEllipse) return ObjectCode.COD_ELLIPSE;
			if (f is vdInsert) return ObjectCode.COD_INSERT;
			if (f is vdDimension) return ObjectCode.COD_DIMENSION;
			if (f is vd3DFace) return ObjectCode.COD_3DFACE;
			if (f is vdPolyface) return ObjectCode.COD_POLYFACE;
			if (f is vdPolyhatch) return ObjectCode.COD_POLYHATCH;
			if (f is vdViewport) return ObjectCode.COD_VIEWPORT;
			return ObjectCode.COD_UNKNOWN;
		}

		static void WriteFigure(vdfWriter w, vdFigure f)
		{
			if (f is vdLine) { vdLine l = (vdLine)f; WritePoint(w, l.StartPoint); WritePoint(w, l.EndPoint); }
			else if (f is vdCircle)
			{
				vdCircle c = (vdCircle)f;
				WritePoint(w, c.Center);
				w.Write(c.Radius);
				WriteHatch(w, c.HatchProperties);
			}
			else if (f is vdArc) { vdArc a = (vdArc)f; WritePoint(w, a.Center); w.Write(a.Radius); w.Write(a.StartAngle); w.Write(a.EndAngle); WriteHatch(w, a.HatchProperties); }
			else if (f is vdEllipse)
			{
				vdEllipse e = (vdEllipse)f;
				WritePoint(w, e.Center);
				w.Write(e.MajorLength); w.Write(e.MinorLength); w.Write(e.MajorAngle); w.Write(e.StartAngle); w.Write(e.EndAngle);
			}
			else if (f is vdPolyline)
			{
				vdPolyline p = (vdPolyline)f;
				w.Write((int)p.Flag);
				w.Write((int)p.SPlineFlag);
				w.Write(p.VertexList.Count);
				// Each vertex is written as a point followed by its bulge, after the vertex count.
				foreach (Vertex v in p.VertexList) { WritePoint(w, v); w.Write(v.Bulge); }
				WriteHatch(w, p.HatchProperties);
			}
			else if (f is vdText)
			{
				vdText t = (vdText)f;
				w.Write(t.TextString ?? "");
				WritePoint(w, t.InsertionPoint);
				w.Write(t.Height);
				w.Write(t.Rotation);
				w.Write(t.WidthFactor);
				w.Write(NameOf(t.Style));
				WritePoint(w, t.AlignmentPoint); w.Write((int)t.HorJustify); w.Write((int)t.VerJustify); w.Write(t.ObliqueAngle);
				if (f is vdAttribDef)
				{
					vdAttribDef a = (vdAttribDef)f;
					w.Write(a.TagString ?? ""); w.Write(a.ValueString ?? ""); w.Write(a.InVisibleMode); w.Write(a.IsConstant);
				}
			}
			else if (f is vdPoint) WritePoint(w, ((vdPoint)f).InsertionPoint);
			else if (f is vdRect) { vdRect r = (vdRect)f; WritePoint(w, r.InsertionPoint); w.Write(r.Width); w.Write(r.Height); w.Write(r.Rotation); WriteHatch(w, r.HatchProperties); }
			else if (f is vdImage)
			{
				vdImage im = (vdImage)f;
				// Only the image file path is kept, or "" when there is no definition or path.
				w.Write(im.ImageDefinition != null ? im.ImageDefinition.FileName ?? "" : "");
				WritePoint(w, im.InsertionPoint);
				w.Write(im.Width); w.Write(im.Height); w.Write(im.Rotation);
			}
			else if (f is vdInsert)
			{
				vdInsert i = (vdInsert)f;
				w.Write(NameOf(i.Block));
				WritePoint(w, i.InsertionPoint);
				w.Write(i.Rotation); w.Write(i.Xscale); w.Write(i.Yscale); w.Write(i.Zscale);
				w.Write(i.Columns); w.Write(i.Rows); w.Write(i.ColumnDist); w.Write(i.RowDist);
			}
			else if (f is vdDimension)
			{
				vdDimension d = (vdDimension)f;
				w.Write((int)d.dimType);
				w.Write(NameOf(d.Style));
				WritePoint(w, d.DefPoint1); WritePoint(w, d.DefPoint2); WritePoint(w, d.DefPoint3); WritePoint(w, d.DefPoint4);
				WritePoint(w, d.LinePosition); WritePoint(w, d.TextPosition); w.Write(d.UsingDefaultTextPosition);
				w.Write(d.Rotation); w.Write(d.HorizontalRotation); w.Write(d.dimText ?? ""); w.Write(NameOf(d.UserBlock)); w.Write((int)d.TextMovement);
			}
			else if (f is vdPolyhatch)
			{
				vdPolyhatch h = (vdPolyhatch)f;
				WriteHatch(w, h.HatchProperties);
				w.Write(h.PolyCurves.Count);
				// Each loop becomes an ownerless item list of its curves ending in 0, preceded by
				// the loop count.
				foreach (vdCurves loop in h.PolyCurves) WriteItems(w, null, loop);
			}
			else if (f is vd3DFace) { WritePoints(w, ((vd3DFace)f).VertexList); w.Write(((vd3DFace)f).visibility); }
			else if (f is vdPolyface)
			{
				vdPolyface p = (vdPolyface)f;
				WritePoints(w, p.VertexList);
				w.Write(p.FaceList.Count);
				foreach (int i in p.FaceList) w.Write(i);
			}
			else if (f is vdViewport)
			{
				vdViewport v = (vdViewport)f;
				WritePoint(w, v.Center); w.Write(v.Width); w.Write(v.Height);
				WritePoint(w, v.ViewCenter); w.Write(v.ViewSize); w.Write((int)v.RenderMode);
				WriteMatrix(w, v.World2ViewMatrix);
				w.Write(v.FrozenLayerList.Count);
				foreach (string l in v.FrozenLayerList) w.Write(l ?? "");
			}
		}

		/// <summary>
		/// A missing reference is written as an empty name, which the reader turns back into null.
		/// </summary>
		static string NameOf(vdBlock b) { return b != null ? b.Name : ""; }
		static string NameOf(vdTextstyle s) { return s != null ? s.Name : ""; }
		static string NameOf(vdDimstyle s) { return s != null ? s.Name : ""; }

		static void WritePoints(vdfWriter w, gPoints points)
		{
			// The count is written first so the reader knows how many points to read.
			w.Write(points.Count);
			foreach (gPoint p in points) WritePoint(w, p);
		}

		static void WriteBox(vdfWriter w, Box b)
		{
			WritePoint(w, b.Min);
			WritePoint(w, b.Max);
		}

		static void WriteMatrix(vdfWriter w, Matrix m)
		{
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
					w.Write(m[i, j]);
		}

		/// <summary>false when there are none; else true, the fill mode, colours, angle, scale, origin, pattern name and whether the boundary is drawn.</summary>
		static void WriteHatch(vdfWriter w, vdHatchProperties h)
		{
			// The presence flag lets the reader return null without reading any more hatch bytes.
			w.Write(h != null);
			if (h == null) return;
			w.Write((int)h.FillMode);
			WriteColor(w, h.FillColor); WriteColor(w, h.FillBkColor);
			w.Write(h.HatchAngle); w.Write(h.HatchScale); WritePoint(w, h.HatchOrigin);
			w.Write(h.HatchPattern != null ? h.HatchPattern.Name ?? "" : "");
			w.Write(h.DrawBoundary);
		}

		/// <summary>Name, transformation and the value: its <see cref="VdConstXPropType"/>, then the value.</summary>
		static void WriteXProperty(vdfWriter w, vdXProperty x)
		{
			w.Write(x.Name ?? "");
			w.Write((int)x.TransformID);
			object v = x.PropValue;
			// A short is widened to an int and read back as an int. A value of any other type
			// writes PropNothing and no payload, and is not restored on reading.
			if (v is string) { w.Write((int)VdConstXPropType.PropString); w.Write((string)v); }
			else if (v is int || v is short) { w.Write((int)VdConstXPropType.PropInt32); w.Write(Convert.ToInt32(v)); }
			else if (v is long) { w.Write((int)VdConstXPropType.PropInt64); w.Write((long)v); }
			else if (v is double) { w.Write((int)VdConstXPropType.PropDouble); w.Write((double)v); }
			else if (v is gPoint) { w.Write((int)VdConstXPropType.PropPoint); WritePoint(w, (gPoint)v); }
			else if (v is vdHandle) { w.Write((int)VdConstXPropType.PropHandle); w.Write(((vdHandle)v).Value); }
			else if (v is ByteArray) { w.Write((int)VdConstXPropType.PropBytes); w.Write(((ByteArray)v).Count); w.Write(((ByteArray)v).ToArray()); }
			else w.Write((int)VdConstXPropType.PropNothing);
		}

		static void WritePoint(vdfWriter w, gPoint p) { w.Write(p.x); w.Write(p.y); w.Write(p.z); }

		/// <summary>0 an RGB colour, 1 by layer, 2 by block; then red, green, blue.</summary>
		static void WriteColor(vdfWriter w, vdColor c)
		{
			// When both flags are set, by layer wins; the reader restores only the flag matching
			// this byte.
			w.Write((byte)(c.ByLayer ? 1 : c.ByBlock ? 2 : 0));
			w.Write(c.Red); w.Write(c.Green); w.Write(c.Blue);
		}
	}
}
