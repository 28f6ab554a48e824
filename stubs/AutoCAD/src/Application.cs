// Stands in for the CAD host's application services and editor (Autodesk.AutoCAD.ApplicationServices,
// Autodesk.AutoCAD.EditorInput): the document manager with one open drawing, and an editor whose command
// line is standard input and output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.ApplicationServices
{
	public sealed class Application
	{
		static readonly DocumentCollection documents = new DocumentCollection();
		Application() { }
		public static DocumentCollection DocumentManager { get { return documents; } }
	}

	public delegate void DocumentCollectionEventHandler(object sender, DocumentCollectionEventArgs e);

	public class DocumentCollectionEventArgs : EventArgs
	{
		internal DocumentCollectionEventArgs(Document document) { Document = document; }
		public Document Document { get; private set; }
	}

	/// <summary>The open drawings; the host starts with one new drawing.</summary>
	public class DocumentCollection : IEnumerable
	{
		readonly List<Document> docs = new List<Document>();

		internal DocumentCollection()
		{
			MdiActiveDocument = Create("Drawing1.dwg");
		}

		public event DocumentCollectionEventHandler DocumentCreated;
		public event DocumentCollectionEventHandler DocumentToBeDestroyed;
		public Document MdiActiveDocument { get; set; }
		public int Count { get { return docs.Count; } }

		Document Create(string name)
		{
			var doc = new Document(name);
			docs.Add(doc);
			return doc;
		}

		/// <summary>Opens a new drawing (the template is not read) and makes it the active one.</summary>
		public Document Add(string templateFileName)
		{
			Document doc = Create("Drawing" + (docs.Count + 1) + ".dwg");
			MdiActiveDocument = doc;
			DocumentCreated?.Invoke(this, new DocumentCollectionEventArgs(doc));
			return doc;
		}

		/// <summary>Closes a drawing; the last one opened before it becomes the active one if it was.</summary>
		internal void Close(Document doc)
		{
			if (!docs.Contains(doc)) throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput);
			DocumentToBeDestroyed?.Invoke(this, new DocumentCollectionEventArgs(doc));
			docs.Remove(doc);
			if (MdiActiveDocument == doc) MdiActiveDocument = docs.LastOrDefault();
		}

		public IEnumerator GetEnumerator() { return docs.GetEnumerator(); }
	}

	public static class DocumentExtension
	{
		/// <summary>Closes the drawing without saving it.</summary>
		public static void CloseAndDiscard(this Document doc) { Application.DocumentManager.Close(doc); }
	}

	public class Document
	{
		internal Document(string name)
		{
			Name = name;
			Database = new Database(true, false);
			Editor = new Editor(this);
		}
		public string Name { get; private set; }
		public Database Database { get; private set; }
		public Editor Editor { get; private set; }
		internal int locks;

		/// <summary>Locks the drawing for changes from outside a command until the lock is disposed.</summary>
		public DocumentLock LockDocument() { locks++; return new DocumentLock(this); }
	}

	public sealed class DocumentLock : IDisposable
	{
		Document doc;
		internal DocumentLock(Document doc) { this.doc = doc; }
		public void Dispose() { if (doc != null) doc.locks--; doc = null; }
	}
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
	public sealed class Application
	{
		Application() { }
		public static DocumentCollection DocumentManager { get { return ApplicationServices.Application.DocumentManager; } }
	}
}

namespace Autodesk.AutoCAD.EditorInput
{
	public enum PromptStatus { None = 5000, Modeless = 5027, Other = 5028, OK = 5100, Keyword = -5005, Cancel = -5002, Error = -5001 }

	public class PromptResult
	{
		internal PromptResult(PromptStatus status, string text) { Status = status; StringResult = text; }
		public PromptStatus Status { get; private set; }
		public string StringResult { get; private set; }
	}

	public class PromptPointResult : PromptResult
	{
		internal PromptPointResult(PromptStatus status, Point3d value) : base(status, null) { Value = value; }
		public Point3d Value { get; private set; }
	}

	public class PromptEntityResult : PromptResult
	{
		internal PromptEntityResult(PromptStatus status, ObjectId id, Point3d picked) : base(status, null) { ObjectId = id; PickedPoint = picked; }
		public ObjectId ObjectId { get; private set; }
		public Point3d PickedPoint { get; private set; }
	}

	public class PromptCornerOptions
	{
		public PromptCornerOptions(string message, Point3d basePoint) { Message = message; BasePoint = basePoint; }
		public string Message { get; set; }
		public Point3d BasePoint { get; set; }
		public bool UseDashedLine { get; set; }
	}

	public class PromptSelectionOptions
	{
		public string MessageForAdding { get; set; } = "Select objects: ";
	}

	public class SelectionSet
	{
		readonly ObjectId[] ids;
		internal SelectionSet(ObjectId[] ids) { this.ids = ids; }
		public int Count { get { return ids.Length; } }
		public ObjectId[] GetObjectIds() { return (ObjectId[])ids.Clone(); }
	}

	public class PromptSelectionResult
	{
		internal PromptSelectionResult(PromptStatus status, SelectionSet value) { Status = status; Value = value; }
		public PromptStatus Status { get; private set; }
		public SelectionSet Value { get; private set; }
	}

	/// <summary>
	/// Conditions on DXF group codes, all of which must hold: 0 entity type, 8 layer (comma lists, * and ? wildcards),
	/// 1001 has extended data of that application; -4 "&lt;OR" ... "OR&gt;", "&lt;AND" ... "AND&gt;" and "&lt;NOT" ... "NOT&gt;" group them.
	/// </summary>
	public class SelectionFilter
	{
		readonly TypedValue[] values;
		public SelectionFilter(TypedValue[] value) { values = value ?? new TypedValue[0]; }
		public TypedValue[] GetFilter() { return (TypedValue[])values.Clone(); }

		internal bool Matches(Entity e)
		{
			int i = 0;
			bool r = Group(e, ref i, "AND");
			if (i < values.Length) throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput);
			return r;
		}

		bool Group(Entity e, ref int i, string op)
		{
			var results = new List<bool>();
			while (i < values.Length)
			{
				TypedValue tv = values[i++];
				string text = Convert.ToString(tv.Value);
				if (tv.TypeCode == -4 && text.StartsWith("<")) results.Add(Group(e, ref i, text.Substring(1).ToUpperInvariant()));
				else if (tv.TypeCode == -4 && text.EndsWith(">"))
				{
					if (!string.Equals(text.TrimEnd('>'), op, StringComparison.OrdinalIgnoreCase)) throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput);
					break;
				}
				else results.Add(Test(e, tv.TypeCode, text));
			}
			if (op == "OR") return results.Any(b => b);
			if (op == "NOT") return !results.All(b => b);
			return results.All(b => b);
		}

		static bool Test(Entity e, int code, string value)
		{
			switch (code)
			{
				case 0: return Wild(value, DxfName(e));
				case 8: return Wild(value, e.Layer);
				case 1001: return e.GetXDataForApplication(value) != null;
				default: throw new Runtime.Exception(Runtime.ErrorStatus.NotImplementedYet);
			}
		}

		static bool Wild(string pattern, string s)
		{
			return pattern.Split(',').Any(p => System.Text.RegularExpressions.Regex.IsMatch(s ?? "",
				"^" + System.Text.RegularExpressions.Regex.Escape(p.Trim()).Replace("\\*", ".*").Replace("\\?", ".") + "$",
				System.Text.RegularExpressions.RegexOptions.IgnoreCase));
		}

		static string DxfName(Entity e)
		{
			if (e is AttributeDefinition) return "ATTDEF";
			if (e is AttributeReference) return "ATTRIB";
			if (e is DBText) return "TEXT";
			if (e is Polyline) return "LWPOLYLINE";
			if (e is Polyline2d || e is Polyline3d) return "POLYLINE";
			if (e is BlockReference) return "INSERT";
			if (e is DBPoint) return "POINT";
			if (e is Solid3d) return "3DSOLID";
			return e.GetType().Name.ToUpperInvariant();
		}
	}

	public delegate void PointMonitorEventHandler(object sender, PointMonitorEventArgs e);

	public class InputPointContext
	{
		readonly FullSubentityPath[] picked;
		internal InputPointContext(Point3d point, FullSubentityPath[] picked) { ComputedPoint = point; this.picked = picked; }
		public Point3d ComputedPoint { get; private set; }
		public FullSubentityPath[] GetPickedEntities() { return picked; }
	}

	public class PointMonitorEventArgs : EventArgs
	{
		internal readonly List<string> tips = new List<string>();
		internal PointMonitorEventArgs(InputPointContext context) { Context = context; }
		public InputPointContext Context { get; private set; }
		public void AppendToolTipText(string value) { tips.Add(value); }
	}

	/// <summary>The command line: messages go to standard output, prompts read lines from standard input.</summary>
	public class Editor
	{
		/// <summary>Pick box half-size in drawing units.</summary>
		const double Aperture = 0.5;

		internal Editor(Document document) { Document = document; }

		public Document Document { get; private set; }
		public event PointMonitorEventHandler PointMonitor;

		public void WriteMessage(string message) { Console.Out.Write(message); }
		public void WriteMessage(string message, params object[] parameter) { Console.Out.Write(string.Format(message, parameter)); }

		public PromptResult GetString(string message)
		{
			WriteMessage(message);
			string line = Console.In.ReadLine();
			return line == null ? new PromptResult(PromptStatus.Cancel, "") : new PromptResult(PromptStatus.OK, line.Trim());
		}

		public PromptPointResult GetCorner(PromptCornerOptions options) { return GetPoint(options.Message); }

		/// <summary>Reads a point and picks the nearest entity within the aperture there; asks again after a miss.</summary>
		public PromptEntityResult GetEntity(string message)
		{
			while (true)
			{
				PromptPointResult pr = GetPoint(message);
				if (pr.Status != PromptStatus.OK) return new PromptEntityResult(pr.Status, ObjectId.Null, new Point3d());
				ObjectId[] hit = Pick(pr.Value, null);
				if (hit.Length > 0) return new PromptEntityResult(PromptStatus.OK, hit[0], pr.Value);
				WriteMessage("\nMissed.");
			}
		}

		/// <summary>Every entity of model space that passes the filter; Error when there is none.</summary>
		public PromptSelectionResult SelectAll(SelectionFilter filter)
		{
			ObjectId[] ids = ModelSpace().Where(kv => filter == null || filter.Matches(kv.Value)).Select(kv => kv.Key).ToArray();
			return ids.Length == 0 ? new PromptSelectionResult(PromptStatus.Error, null) : new PromptSelectionResult(PromptStatus.OK, new SelectionSet(ids));
		}

		/// <summary>Picks entities that pass the filter at points read one a line, until an empty line; Error when none was picked.</summary>
		public PromptSelectionResult GetSelection(PromptSelectionOptions options, SelectionFilter filter)
		{
			var ids = new List<ObjectId>();
			while (true)
			{
				WriteMessage(options.MessageForAdding);
				string line = Console.In.ReadLine();
				if (string.IsNullOrWhiteSpace(line)) break;
				string[] parts = line.Split(',');
				double[] v;
				if (parts.Length < 2 || parts.Length > 3 || !TryNumbers(parts, out v)) { WriteMessage("\nInvalid point."); continue; }
				foreach (ObjectId id in Pick(new Point3d(v), filter).Take(1))
					if (!ids.Contains(id)) ids.Add(id);
			}
			return ids.Count == 0 ? new PromptSelectionResult(PromptStatus.Error, null) : new PromptSelectionResult(PromptStatus.OK, new SelectionSet(ids.ToArray()));
		}

		/// <summary>The stand-in draws nothing on a screen: regenerating and updating have nothing to do.</summary>
		public void Regen() { }
		public void UpdateScreen() { }

		ViewTableRecord view = new ViewTableRecord { Height = 100, Width = 100 };
		public void SetCurrentView(ViewTableRecord value) { view = new ViewTableRecord { CenterPoint = value.CenterPoint, Height = value.Height, Width = value.Width }; }
		public ViewTableRecord GetCurrentView() { return new ViewTableRecord { CenterPoint = view.CenterPoint, Height = view.Height, Width = view.Width }; }

		List<KeyValuePair<ObjectId, Entity>> ModelSpace()
		{
			Database db = Document.Database;
			var all = new List<KeyValuePair<ObjectId, Entity>>();
			using (Transaction tr = db.TransactionManager.StartTransaction())
			{
				var bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
				foreach (ObjectId id in (BlockTableRecord)tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForRead))
					if (!id.IsErased) all.Add(new KeyValuePair<ObjectId, Entity>(id, (Entity)tr.GetObject(id, OpenMode.ForRead)));
				tr.Commit();
			}
			return all;
		}

		// Entities within the aperture of point that pass the filter, nearest first.
		ObjectId[] Pick(Point3d point, SelectionFilter filter)
		{
			return ModelSpace().Select(kv => new { kv.Key, kv.Value, D = kv.Value.DistanceTo(point) })
				.Where(x => x.D <= Aperture && (filter == null || filter.Matches(x.Value))).OrderBy(x => x.D).Select(x => x.Key).ToArray();
		}

		/// <summary>Reads "x,y" or "x,y,z"; asks again after a line that is not a point, cancels at end of input.</summary>
		public PromptPointResult GetPoint(string message)
		{
			while (true)
			{
				WriteMessage(message);
				string line = Console.In.ReadLine();
				if (line == null) return new PromptPointResult(PromptStatus.Cancel, new Point3d());
				double[] v;
				string[] parts = line.Split(',');
				if (parts.Length >= 2 && parts.Length <= 3 && TryNumbers(parts, out v))
				{
					var p = new Point3d(v);
					MoveCursor(p);
					return new PromptPointResult(PromptStatus.OK, p);
				}
				WriteMessage("\nInvalid point.");
			}
		}

		static bool TryNumbers(string[] parts, out double[] v)
		{
			v = new double[parts.Length];
			for (int i = 0; i < parts.Length; i++)
				if (!double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out v[i])) return false;
			return true;
		}

		/// <summary>
		/// Moves the cursor to point: raises PointMonitor with the model-space entities within the aperture (nearest
		/// first) and returns the tooltip lines the handlers appended.
		/// </summary>
		public string[] MoveCursor(Point3d point)
		{
			var e = new PointMonitorEventArgs(new InputPointContext(point,
				Pick(point, null).Select(id => new FullSubentityPath(new[] { id })).ToArray()));
			PointMonitor?.Invoke(this, e);
			return e.tips.ToArray();
		}
	}
}
