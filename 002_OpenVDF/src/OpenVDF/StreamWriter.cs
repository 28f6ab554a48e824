using System;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.Serialize;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using vdColor = VectorDraw.Professional.vdPrimaries.vdColor;

namespace OpenVDF
{
	/// <summary>
	/// Writes a document as a .vdf file: the header "OVDF" and a format version, then one record per layer, text style
	/// and model figure, each starting with its <see cref="ObjectCode"/>, and a closing 0. Lines, circles, arcs,
	/// polylines (with a solid fill), texts, points, rectangles and images are stored; other figures are left out.
	/// </summary>
	public static class StreamWriter
	{
		internal const string Magic = "OVDF";
		internal const int Version = 1;

		public static bool Write(vdfWriter writer, vdDocument document, bool isCompressed)
		{
			writer.Write(Magic.ToCharArray());
			writer.Write(Version);
			foreach (vdLayer l in document.Layers)
			{
				if (l.Deleted) continue;
				writer.Write((int)ObjectCode.COD_LAYER);
				writer.Write(l.Name);
				WriteColor(writer, l.PenColor);
				writer.Write(l.Frozen);
				writer.Write(l.Lock);
			}
			foreach (vdTextstyle s in document.TextStyles)
			{
				if (s.Deleted) continue;
				writer.Write((int)ObjectCode.COD_TEXTSTYLE);
				writer.Write(s.Name);
				writer.Write(s.FontFile ?? "");
				writer.Write(s.Height);
			}
			foreach (vdFigure f in document.Model.Entities)
			{
				if (f.Deleted) continue;
				ObjectCode code = CodeOf(f);
				if (code == ObjectCode.COD_UNKNOWN) continue;
				writer.Write((int)code);
				writer.Write(f.Layer != null ? f.Layer.Name : "");
				WriteColor(writer, f.PenColor);
				writer.Write(f.PenWidth);
				WriteFigure(writer, f);
			}
			writer.Write(0);
			writer.Flush();
			return true;
		}

		internal static ObjectCode CodeOf(vdFigure f)
		{
			if (f is vdLine) return ObjectCode.COD_LINE;
			if (f is vdArc) return ObjectCode.COD_ARC;
			if (f is vdCircle) return ObjectCode.COD_CIRCLE;
			if (f is vdPolyline) return ObjectCode.COD_POLYLINE;
			if (f is vdText && !(f is vdAttribDef)) return ObjectCode.COD_TEXT;
			if (f is vdPoint) return ObjectCode.COD_POINT;
			if (f is vdRect) return ObjectCode.COD_RECT;
			if (f is vdImage) return ObjectCode.COD_IMAGE;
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
				if (f is vdArc) { w.Write(((vdArc)f).StartAngle); w.Write(((vdArc)f).EndAngle); }
			}
			else if (f is vdPolyline)
			{
				vdPolyline p = (vdPolyline)f;
				w.Write((int)p.Flag);
				w.Write(p.VertexList.Count);
				foreach (Vertex v in p.VertexList) { WritePoint(w, v); w.Write(v.Bulge); }
				bool solid = p.HatchProperties != null && p.HatchProperties.FillMode == VdConstFill.VdFillModeSolid;
				w.Write(solid);
				if (solid) WriteColor(w, p.HatchProperties.FillColor);
			}
			else if (f is vdText)
			{
				vdText t = (vdText)f;
				w.Write(t.TextString ?? "");
				WritePoint(w, t.InsertionPoint);
				w.Write(t.Height);
				w.Write(t.Rotation);
				w.Write(t.WidthFactor);
				w.Write(t.Style != null ? t.Style.Name : "");
			}
			else if (f is vdPoint) WritePoint(w, ((vdPoint)f).InsertionPoint);
			else if (f is vdRect) { vdRect r = (vdRect)f; WritePoint(w, r.InsertionPoint); w.Write(r.Width); w.Write(r.Height); w.Write(r.Rotation); }
			else if (f is vdImage)
			{
				vdImage im = (vdImage)f;
				w.Write(im.ImageDefinition != null ? im.ImageDefinition.FileName ?? "" : "");
				WritePoint(w, im.InsertionPoint);
				w.Write(im.Width); w.Write(im.Height); w.Write(im.Rotation);
			}
		}

		static void WritePoint(vdfWriter w, gPoint p) { w.Write(p.x); w.Write(p.y); w.Write(p.z); }

		/// <summary>0 an RGB colour, 1 by layer, 2 by block; then red, green, blue.</summary>
		static void WriteColor(vdfWriter w, vdColor c)
		{
			w.Write((byte)(c.ByLayer ? 1 : c.ByBlock ? 2 : 0));
			w.Write(c.Red); w.Write(c.Green); w.Write(c.Blue);
		}
	}
}
