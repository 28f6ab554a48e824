// Stands in for the parts of the .NET drawing engine that 008's .NET engine backend (VDNet*) calls: the document's
// user input (ActionUtility, answered from queued input), its commands (CommandAction: move, scale, insert, explode,
// zoom, views), prompts, garbage collection and erase events; selection by filter; figure type names, invalidation,
// order and hatches of circles and arcs; colour index, layout background, default line types, block insertion from files.
using System;
using System.Collections.Generic;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace VectorDraw.Actions
{
	/// <summary>How a user input request ended.</summary>
	public enum StatusCode { Success = 0, Cancel = 1 }
}

namespace VectorDraw.Render
{
	public partial class RenderSelect
	{
		public enum SelectingMode { All = 0, Window = 1 }
	}
}

namespace VectorDraw.Geometry
{
	public partial class gPoints
	{
		/// <summary>The lowest corner of the points' box.</summary>
		public gPoint Min { get { return GetBox().Min; } }
		/// <summary>The highest corner of the points' box.</summary>
		public gPoint Max { get { return GetBox().Max; } }
	}

	public partial class Vertex
	{
		public gPoint VertexPoint { get { return new gPoint(this); } }
	}

	public partial class Vertexes
	{
		public void EnsureCapacity(int count) { if (Capacity < count) Capacity = count; }
	}
}

namespace VectorDraw.Professional.vdPrimaries
{
	public partial class vdColor
	{
		/// <summary>The palette index (256 ByLayer, 0 ByBlock); setting it takes the palette's colour.</summary>
		public short ColorIndex { get { return OldColorIndex; } set { OldColorIndex = value; } }
	}

	public partial class vdFigure
	{
		/// <summary>The figure's type name, as "vdLine".</summary>
		public string _TypeName { get { return GetType().Name; } }
		/// <summary>Asks the document's control to repaint.</summary>
		public virtual void Invalidate() { if (Document != null) Document.Redraw(false); }
	}

	public partial class vdLineType
	{
		public bool IsByBlock() { return string.Equals(Name, "BYBLOCK", StringComparison.OrdinalIgnoreCase); }
	}

	public partial class vdLayout
	{
		public System.Drawing.Color BkColorEx { get; set; } = System.Drawing.Color.Black;
	}
}

namespace VectorDraw.Professional.vdCollections
{
	public partial class vdEntities
	{
		/// <summary>Moves the figure to the end of the list (drawn last, in front) or to its start (behind the rest).</summary>
		public void ChangeOrder(vdFigure fig, bool toFront)
		{
			if (!Remove(fig)) return;
			if (toFront) Add(fig); else Insert(0, fig);
		}
		/// <summary>Marks every figure deleted; the document's GarbageCollector drops them.</summary>
		public void EraseAll() { foreach (vdFigure f in ToArray()) f.Deleted = true; }
	}

	public partial class vdLineTypes
	{
		static readonly string[] StandardNames = { "SOLID", "DASHED", "DOT", "DASHDOT", "BORDER", "CENTER", "DIVIDE" };
		static readonly double[][] StandardDashes = { new double[0], new[] { 0.5, -0.25 }, new[] { 0.0, -0.25 }, new[] { 0.5, -0.25, 0.0, -0.25 },
			new[] { 0.5, -0.25, 0.5, -0.25, 0.0, -0.25 }, new[] { 1.25, -0.25, 0.25, -0.25 }, new[] { 0.5, -0.25, 0.0, -0.25, 0.0, -0.25 } };

		/// <summary>Makes sure ByLayer, ByBlock and the standard line types exist.</summary>
		public void EnsureDefaults()
		{
			Add("ByLayer"); Add("ByBlock");
			for (int i = 0; i < StandardNames.Length; i++)
			{
				if (FindName(StandardNames[i]) != null) continue;
				vdLineType lt = Add(StandardNames[i]);
				foreach (double d in StandardDashes[i]) lt.Segments.Add(new LineTypeSegment { DashLen = d });
				lt.Segments.UpdateLength();
			}
		}
	}

	public partial class vdBlocks
	{
		/// <summary>
		/// A block named after the file that holds the drawing's model figures, read through the readers plugged
		/// into the document; null when the file is missing or no reader opens it.
		/// </summary>
		public vdBlock AddFromFile(string fileName, bool asExternalReference)
		{
			if (!System.IO.File.Exists(fileName)) return null;
			vdDocument src = new vdDocument();
			mDoc.LendLoadHandlers(src);
			if (!src.Open(fileName)) return null;
			vdBlock b = Add(fileName);
			foreach (vdFigure f in src.Model.Entities.GetNotDeletedItems())
			{
				f.SetUnRegisterDocument(mDoc);
				mDoc.RegisterObjectHandle(f, new vdHandle(mDoc.CreateNewHandle()));
				f.Layer = mDoc.Layers.Add(f.Layer != null ? f.Layer.Name : "0");
				b.Entities.AddItem(f);
			}
			if (asExternalReference) b.ExternalReferencePath = fileName;
			return b;
		}
	}

	public partial class vdXProperties
	{
		/// <summary>Enumerates a copy, so properties can be removed on the way.</summary>
		public new IEnumerator<vdXProperty> GetEnumerator() { return new List<vdXProperty>(this).GetEnumerator(); }
	}

	public partial class vdSelections
	{
		internal vdDocument Document;
		/// <summary>The selection of that name, a new empty one when there is none.</summary>
		public vdSelection Add(string name)
		{
			vdSelection s = FindName(name);
			if (s != null) return s;
			s = new vdSelection(name);
			s.SetUnRegisterDocument(Document);
			return AddItem(s) ? s : null;
		}
	}

	public partial class vdSelection
	{
		/// <summary>Selects the figures of the active layout that are not deleted.</summary>
		public void Select(VectorDraw.Render.RenderSelect.SelectingMode mode)
		{
			Clear();
			if (Document != null) AddRange(Document.ActiveLayOut.Entities.GetNotDeletedItems());
		}
		/// <summary>Selects the figures of the active layout that are not deleted and lie wholly inside the window of the two corners.</summary>
		public void Select(VectorDraw.Render.RenderSelect.SelectingMode mode, gPoints corners)
		{
			Select(mode);
			Box window = corners.GetBox();
			RemoveAll(f => { Box b = f.BoundingBox; return b.Left < window.Left || b.Right > window.Right || b.Bottom < window.Bottom || b.Top > window.Top; });
		}
		/// <summary>Keeps the figures that pass the filter.</summary>
		public void ApplyFilter(vdFilterObject filter) { RemoveAll(f => !filter.Passes(f)); }
		public void FilterSelect(vdFilterObject filter) { ApplyFilter(filter); }
	}
}

namespace VectorDraw.Professional.vdObjects
{
	/// <summary>A figure filter: type names (as "VDLINE") and layer names, compared without case; an empty list passes all.</summary>
	public partial class vdFilterObject
	{
		public StringArray Types { get; } = new StringArray();
		public StringArray Layers { get; } = new StringArray();
		internal bool Passes(vdFigure f)
		{
			return (Types.Count == 0 || Types.Contains(f._TypeName, true)) && (Layers.Count == 0 || (f.Layer != null && Layers.Contains(f.Layer.Name, true)));
		}
	}

	public partial class vdHatchProperties
	{
		public byte Solid2dTransparency { get; set; }
	}

	public partial class vdObject
	{
		bool mDeleted;
		/// <summary>Setting it raises the document's erase event first; a subscriber can cancel the erase.</summary>
		public bool Deleted
		{
			get { return mDeleted; }
			set { if (value && !mDeleted && mDocument != null && mDocument.RaiseEraseObject(this)) return; mDeleted = value; }
		}
	}

	public partial class vdDocument
	{
		vdActionUtility mActionUtility;
		vdCommandAction mCommandAction;
		/// <summary>The user's answers to input requests.</summary>
		public vdActionUtility ActionUtility { get { return mActionUtility ?? (mActionUtility = new vdActionUtility()); } }
		public vdCommandAction CommandAction { get { return mCommandAction ?? (mCommandAction = new vdCommandAction(this)); } }
		public Stack<bool> FreezeEntityDrawEvents { get; } = new Stack<bool>();

		/// <summary>Shows the prompt through the document's prompt event.</summary>
		public void Prompt(string prompt)
		{
			if (OnPrompt != null) OnPrompt(this, ref prompt);
		}

		/// <summary>Drops deleted figures from the layouts and blocks and forgets their handles.</summary>
		public void GarbageCollector()
		{
			List<vdEntities> lists = new List<vdEntities> { Model.Entities };
			foreach (vdLayout l in LayOuts) lists.Add(l.Entities);
			foreach (vdBlock b in Blocks) lists.Add(b.Entities);
			foreach (vdEntities list in lists)
				foreach (vdFigure f in list.FindAll(x => x.Deleted))
				{
					list.Remove(f);
					mHandles.Remove(f.Handle.Value);
				}
		}

		internal bool RaiseEraseObject(object obj)
		{
			bool cancel = false;
			if (OnEraseObject != null) OnEraseObject(obj, ref cancel);
			return cancel;
		}

		internal void LendLoadHandlers(vdDocument other) { other.OnLoadUnknownFileName += OnLoadUnknownFileName; }
	}

	/// <summary>
	/// The user's input to commands. There is no interactive input here: each request takes the next queued answer
	/// (points as gPoint, numbers as double, text as string, figures as vdFigure) and is cancelled when none of that kind is queued.
	/// </summary>
	public partial class vdActionUtility
	{
		public Queue<object> Input { get; } = new Queue<object>();

		T Next<T>() where T : class { return Input.Count > 0 && Input.Peek() is T ? (T)Input.Dequeue() : null; }
		bool NextDouble(out double d)
		{
			d = 0;
			if (Input.Count == 0 || !(Input.Peek() is double)) return false;
			d = (double)Input.Dequeue();
			return true;
		}

		/// <summary>A point (gPoint), or null when cancelled.</summary>
		public object getUserPoint() { return Next<gPoint>(); }
		/// <summary>An angle in radians (double): typed, or towards a picked point from the reference point; null when cancelled.</summary>
		public object getUserAngle(gPoint refPoint)
		{
			double d;
			if (NextDouble(out d)) return d;
			gPoint p = Next<gPoint>();
			return p == null ? null : (object)Globals.GetAngle(refPoint, p);
		}
		/// <summary>A rectangle from the first corner to a picked corner, as offsets (x: z offset, y: x offset, z: y offset).</summary>
		public object getUserRect(gPoint first)
		{
			gPoint c = Next<gPoint>();
			return c == null ? null : new gPoint(c.z - first.z, c.x - first.x, c.y - first.y);
		}
		public VectorDraw.Actions.StatusCode getUserEntity(out vdFigure fig, out gPoint pickPoint)
		{
			fig = Next<vdFigure>();
			pickPoint = null;
			return fig == null ? VectorDraw.Actions.StatusCode.Cancel : VectorDraw.Actions.StatusCode.Success;
		}
		public string getUserString() { return Next<string>(); }
		public VectorDraw.Actions.StatusCode getUserDouble(out double value)
		{
			return NextDouble(out value) ? VectorDraw.Actions.StatusCode.Success : VectorDraw.Actions.StatusCode.Cancel;
		}
	}

	/// <summary>The document's commands, run on the active layout without user interaction.</summary>
	public partial class vdCommandAction
	{
		readonly vdDocument doc;
		public vdCommandAction(vdDocument doc) { this.doc = doc; }

		static gPoint ToPoint(object o)
		{
			double[] d = o as double[];
			return d != null ? new gPoint(d[0], d[1], d.Length > 2 ? d[2] : 0) : o as gPoint;
		}

		/// <summary>Moves the figure by the vector from one point to the other.</summary>
		public bool CmdMove(vdFigure fig, gPoint from, gPoint to)
		{
			if (fig == null || from == null || to == null) return false;
			Matrix m = new Matrix();
			m.TranslateMatrix(to - from);
			Transform(fig, m);
			return true;
		}

		/// <summary>Scales "ALL" figures of the active layout (or one figure) about the base point.</summary>
		public bool CmdScale(object items, object basePoint, double factor)
		{
			gPoint b = ToPoint(basePoint);
			if (b == null) return false;
			Matrix m = new Matrix();
			m.TranslateMatrix(-b.x, -b.y, -b.z);
			m.ScaleMatrix(factor, factor, factor);
			m.TranslateMatrix(b);
			if (items is vdFigure) Transform((vdFigure)items, m);
			else if ("ALL".Equals(items as string, StringComparison.OrdinalIgnoreCase))
				foreach (vdFigure f in doc.ActiveLayOut.Entities.GetNotDeletedItems()) Transform(f, m);
			else return false;
			return true;
		}

		/// <summary>Applies the (move, rotate, uniform scale) transformation to the figure's points, lengths and angles.</summary>
		static void Transform(vdFigure fig, Matrix m)
		{
			MatrixProperties mp = m.Properties;
			double s = mp.Scales.x, a = mp.Zangle;
			if (fig is vdLine) { vdLine l = (vdLine)fig; l.StartPoint = m.Transform(l.StartPoint); l.EndPoint = m.Transform(l.EndPoint); }
			else if (fig is vdPoint) { vdPoint p = (vdPoint)fig; p.InsertionPoint = m.Transform(p.InsertionPoint); }
			else if (fig is vdPolyline) { vdPolyline p = (vdPolyline)fig; Vertexes v = new Vertexes(p.VertexList); m.Transform(v); p.VertexList = v; }
			else if (fig is vdArc) { vdArc c = (vdArc)fig; c.Center = m.Transform(c.Center); c.Radius *= s; c.StartAngle += a; c.EndAngle += a; }
			else if (fig is vdCircle) { vdCircle c = (vdCircle)fig; c.Center = m.Transform(c.Center); c.Radius *= s; }
			else if (fig is vdText) { vdText t = (vdText)fig; t.Transformby(m); t.Height *= s; t.Rotation += a; }
			else if (fig is vdInsert)
			{
				vdInsert i = (vdInsert)fig;
				i.InsertionPoint = m.Transform(i.InsertionPoint); i.Xscale *= s; i.Yscale *= s; i.Zscale *= s; i.Rotation += a;
				foreach (vdAttrib t in i.Attributes) { t.Transformby(m); t.Height *= s; t.Rotation += a; }
			}
			else fig.Transformby(m);
		}

		/// <summary>
		/// Inserts a file at the point: a picture file as a block (named after the file) that holds the picture, a drawing as a
		/// block read from the file.
		/// </summary>
		public bool CmdInsert(string fileName, gPoint insertPoint, double xScale, double yScale, double rotation)
		{
			string name = System.IO.Path.GetFileNameWithoutExtension(fileName);
			vdBlock b = doc.Blocks.FindName(name);
			if (b == null)
			{
				System.Drawing.Image img = null;
				try { img = System.Drawing.Image.FromFile(fileName); } catch (Exception) { }
				if (img != null)
				{
					b = doc.Blocks.Add(name);
					vdImageDef def = doc.Images.Add(fileName);
					vdImage im = new vdImage();
					im.SetUnRegisterDocument(doc);
					im.setDocumentDefaults();
					im.ImageDefinition = def;
					im.Width = def.Width = img.Width;
					im.Height = def.Height = img.Height;
					img.Dispose();
					b.Entities.AddItem(im);
				}
				else if ((b = doc.Blocks.AddFromFile(fileName, false)) == null) return false;
			}
			vdInsert ins = new vdInsert();
			ins.SetUnRegisterDocument(doc);
			ins.setDocumentDefaults();
			ins.Block = b;
			ins.InsertionPoint = new gPoint(insertPoint);
			ins.Xscale = xScale; ins.Yscale = yScale; ins.Rotation = rotation;
			doc.ActiveLayOut.Entities.AddItem(ins);
			return true;
		}

		/// <summary>Replaces a block insert by copies of the block's figures placed as the insert places them; other figures do not explode.</summary>
		public bool CmdExplode(vdFigure fig)
		{
			vdInsert ins = fig as vdInsert;
			if (ins == null || ins.Block == null) return false;
			Matrix m = new Matrix();
			m.TranslateMatrix(-ins.Block.Origin.x, -ins.Block.Origin.y, -ins.Block.Origin.z);
			m.ScaleMatrix(ins.Xscale, ins.Yscale, ins.Zscale);
			m.RotateZMatrix(ins.Rotation);
			m.TranslateMatrix(ins.InsertionPoint);
			foreach (vdFigure f in ins.Block.Entities.GetNotDeletedItems())
			{
				if (f is vdAttribDef) continue;
				vdFigure c = f.CopyForExplode();
				c.SetUnRegisterDocument(doc);
				doc.RegisterObjectHandle(c, new vdHandle(doc.CreateNewHandle()));
				Transform(c, m);
				doc.ActiveLayOut.Entities.AddItem(c);
			}
			foreach (vdAttrib a in ins.Attributes)
			{
				vdText t = new vdText();
				t.SetUnRegisterDocument(doc);
				t.setDocumentDefaults();
				t.MatchProperties(a, doc);
				t.TextString = a.TextString; t.InsertionPoint = new gPoint(a.InsertionPoint); t.Height = a.Height; t.Rotation = a.Rotation;
				doc.ActiveLayOut.Entities.AddItem(t);
			}
			ins.Deleted = true;
			return true;
		}

		/// <summary>
		/// Zooms the active layout: "E" to the extents of its figures, "W" to the window between two points,
		/// "S" by a factor (greater than 1 zooms in).
		/// </summary>
		public bool Zoom(string how, object arg1, object arg2)
		{
			vdLayout l = doc.ActiveLayOut;
			switch ((how ?? "").ToUpperInvariant())
			{
				case "E":
					Box e = new Box();
					foreach (vdFigure f in l.Entities.GetNotDeletedItems()) e.AddBox(f.BoundingBox);
					if (e.IsEmpty) return false;
					return ZoomTo(l, e.Min, e.Max);
				case "W":
					gPoint a = ToPoint(arg1), b = ToPoint(arg2);
					return a != null && b != null && ZoomTo(l, a, b);
				case "S":
					double factor = Convert.ToDouble(arg1);
					if (factor <= 0) return false;
					l.ViewSize /= factor;
					doc.Redraw(true);
					return true;
			}
			return false;
		}

		bool ZoomTo(vdLayout l, gPoint a, gPoint b)
		{
			l.ViewCenter = gPoint.MidPoint(a, b);
			l.ViewSize = Math.Max(Math.Max(Math.Abs(b.y - a.y), Math.Abs(b.x - a.x)), 1e-9);
			doc.Redraw(true);
			return true;
		}

		/// <summary>Sets the active layout's view direction: "VTOP" (plan), "VBOTTOM", "VLEFT", "VRIGHT", "VFRONT", "VBACK".</summary>
		public bool View3D(string view)
		{
			Matrix m = new Matrix();
			switch ((view ?? "").ToUpperInvariant())
			{
				case "VTOP": break;
				case "VBOTTOM": m.ApplyWCS2ECS(new gPoint(0, 0, -1)); break;
				case "VLEFT": m.ApplyWCS2ECS(new gPoint(-1, 0, 0)); break;
				case "VRIGHT": m.ApplyWCS2ECS(new gPoint(1, 0, 0)); break;
				case "VFRONT": m.ApplyWCS2ECS(new gPoint(0, -1, 0)); break;
				case "VBACK": m.ApplyWCS2ECS(new gPoint(0, 1, 0)); break;
				default: return false;
			}
			doc.ActiveLayOut.World2ViewMatrix = m;
			doc.Redraw(true);
			return true;
		}

		/// <summary>"VIEW": the view's coordinate system turned by the rotations (degrees about x, y, z) given as a gPoint or double[].</summary>
		public bool UCS(string how, object rotation, object unused)
		{
			gPoint r = ToPoint(rotation);
			if (r == null || !"VIEW".Equals(how, StringComparison.OrdinalIgnoreCase)) return false;
			Matrix m = new Matrix();
			m.RotateZMatrix(Globals.DegreesToRadians(r.z));
			doc.ActiveLayOut.World2ViewMatrix = m;
			doc.Redraw(true);
			return true;
		}

		public void RegenAll() { doc.Redraw(true); }
	}
}

namespace VectorDraw.Professional.vdPrimaries
{
	public partial class vdFigure
	{
		/// <summary>A copy with its own points (the copy shares colour, layer and line type objects).</summary>
		internal vdFigure CopyForExplode()
		{
			vdFigure c = (vdFigure)MemberwiseClone();
			c.Handle = new vdHandle();
			vdPolyline p = c as vdPolyline;
			if (p != null) p.VertexList = new Vertexes(p.VertexList);
			return c;
		}
	}
}

namespace VectorDraw.Professional.vdFigures
{
	public partial class vdLine
	{
		public vdLine() { }
		public vdLine(gPoint startPoint, gPoint endPoint) { StartPoint = startPoint; EndPoint = endPoint; }
	}

	public partial class vdCircle
	{
		public vdHatchProperties HatchProperties { get; set; }
	}

	public partial class vdArc
	{
		public vdHatchProperties HatchProperties { get; set; }
	}

	public partial class vdInsert
	{
		/// <summary>Adds an attribute for each attribute definition of the block whose tag the insert lacks, then redraws.</summary>
		public override void Invalidate()
		{
			if (Block != null)
				foreach (vdFigure f in Block.Entities)
				{
					vdAttribDef d = f as vdAttribDef;
					if (d == null || d.Deleted || Attributes.Exists(a => string.Equals(a.TagString, d.TagString, StringComparison.OrdinalIgnoreCase))) continue;
					vdAttrib a = new vdAttrib();
					a.SetUnRegisterDocument(Document);
					a.setDocumentDefaults();
					a.MatchProperties(d, Document);
					a.TagString = d.TagString; a.ValueString = d.ValueString; a.TextString = d.ValueString;
					a.Height = d.Height * Yscale; a.Rotation = d.Rotation + Rotation;
					a.InsertionPoint = InsertionPoint + d.InsertionPoint - Block.Origin;
					Attributes.AddItem(a);
				}
			base.Invalidate();
		}

		/// <summary>Shows each attribute's value as its text.</summary>
		public void Update()
		{
			foreach (vdAttrib a in Attributes) a.TextString = a.ValueString;
			base.Invalidate();
		}
	}
}
