// Stands in for the CAD host's drawing database (Autodesk.AutoCAD.DatabaseServices): object ids, the
// database with its symbol tables (blocks, layers, regapps, linetypes), transactions, extended data and
// the host's file search.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using AcException = Autodesk.AutoCAD.Runtime.Exception;
using ErrorStatus = Autodesk.AutoCAD.Runtime.ErrorStatus;

namespace Autodesk.AutoCAD.DatabaseServices
{
	public enum OpenMode { ForRead = 0, ForWrite = 1, ForNotify = 2 }

	public enum FindFileHint { Default = 0, FontFile, CompiledShapeFile, TrueTypeFontFile, EmbeddedImageFile, XRefDrawing, PatternFile, ArxApplication, FontMapFile, UnderlayFile }

	public struct ObjectId : IEquatable<ObjectId>
	{
		internal ObjectId(Database db, long handle) { Database = db; Handle = handle; }
		public Database Database { get; private set; }
		/// <summary>
		/// Here the handle is an internal plain number, whereas AutoCAD's ObjectId has a public
		/// Handle property of type Handle.
		/// </summary>
		internal long Handle { get; private set; }
		public static ObjectId Null { get { return new ObjectId(); } }
		public bool IsNull { get { return Database == null || Handle == 0; } }
		public bool IsValid { get { return !IsNull && Database.Find(Handle) != null; } }
		public bool IsErased { get { return IsValid && Database.Find(Handle).IsErased; } }
		public bool IsEffectivelyErased
		{
			get
			{
				if (!IsValid) return false;
				DBObject o = Database.Find(Handle);
				return o.IsErased || (!o.OwnerId.IsNull && o.OwnerId.IsEffectivelyErased);
			}
		}
		public bool Equals(ObjectId o) { return o.Database == Database && o.Handle == Handle; }
		public override bool Equals(object o) { return o is ObjectId && Equals((ObjectId)o); }
		public override int GetHashCode() { return Handle.GetHashCode(); }
		public static bool operator ==(ObjectId a, ObjectId b) { return a.Equals(b); }
		public static bool operator !=(ObjectId a, ObjectId b) { return !a.Equals(b); }
		public override string ToString() { return "(" + Handle + ")"; }
	}

	public class DBObject : Runtime.DisposableWrapper
	{
		List<KeyValuePair<string, List<TypedValue>>> xdata = new List<KeyValuePair<string, List<TypedValue>>>();

		public ObjectId ObjectId { get; internal set; }
		public ObjectId OwnerId { get; internal set; }
		public Database Database { get { return ObjectId.Database; } }
		public bool IsErased { get; private set; }
		public bool IsWriteEnabled { get { return ObjectId.IsNull || openForWrite; } }
		internal bool openForWrite;

		internal void AssertWrite()
		{
			if (!IsWriteEnabled) throw new AcException(ErrorStatus.NotOpenForWrite);
		}

		/// <summary>
		/// This stub sets the write flag even when it is already set, whereas AutoCAD throws
		/// WasOpenForWrite when UpgradeOpen is called on an object already open for write.
		/// </summary>
		public void UpgradeOpen() { openForWrite = true; }
		public void Erase() { Erase(true); }
		public void Erase(bool erasing) { AssertWrite(); IsErased = erasing; }

		/// <summary>Sections of extended data, each headed by a 1001 entry with its registered application name.</summary>
		public ResultBuffer XData
		{
			get
			{
				if (xdata.Count == 0) return null;
				var rb = new ResultBuffer();
				foreach (var kv in xdata) foreach (TypedValue tv in kv.Value) rb.Add(tv);
				return rb;
			}
			set
			{
				// Each section in value replaces the stored section of its application; a section with only its
				// 1001 entry removes it.
				string app = null;
				var sections = new List<KeyValuePair<string, List<TypedValue>>>();
				foreach (TypedValue tv in value)
				{
					if (tv.TypeCode == 1001)
					{
						app = tv.Value.ToString();
						if (Database != null && !((SymbolTable)Database.Find(Database.RegAppTableId.Handle)).Has(app))
							throw new AcException(ErrorStatus.RegappIdNotFound);
						sections.Add(new KeyValuePair<string, List<TypedValue>>(app, new List<TypedValue> { tv }));
					}
					else if (app == null)
						throw new AcException(ErrorStatus.InvalidInput);
					else
						sections[sections.Count - 1].Value.Add(tv);
				}
				foreach (var s in sections)
				{
					xdata.RemoveAll(kv => string.Equals(kv.Key, s.Key, StringComparison.OrdinalIgnoreCase));
					if (s.Value.Count > 1) xdata.Add(s);
				}
			}
		}

		/// <summary>A copy that is not in any database.</summary>
		internal virtual DBObject Copy()
		{
			var c = (DBObject)MemberwiseClone();
			c.ObjectId = ObjectId.Null;
			c.OwnerId = ObjectId.Null;
			c.openForWrite = false;
			c.xdata = xdata.Select(kv => new KeyValuePair<string, List<TypedValue>>(kv.Key, kv.Value.ToList())).ToList();
			return c;
		}

		/// <summary>A copy that is not in any database.</summary>
		public virtual object Clone() { return Copy(); }

		/// <summary>Called once the object is in a database, for objects that bring sub-objects with them.</summary>
		internal virtual void OnAdded() { }

		public ResultBuffer GetXDataForApplication(string application)
		{
			foreach (var kv in xdata)
				if (string.Equals(kv.Key, application, StringComparison.OrdinalIgnoreCase))
					return new ResultBuffer(kv.Value.ToArray());
			return null;
		}
	}

	public class Database : IDisposable
	{
		static readonly List<Database> all = new List<Database> { null };
		readonly Dictionary<long, DBObject> objects = new Dictionary<long, DBObject>();
		long nextHandle = 1;

		public Database(bool buildDefaultDrawing, bool noDocument)
		{
			lock (all) { Number = all.Count; all.Add(this); }
			TransactionManager = new TransactionManager(this);
			// This stub has only these four symbol tables. An AutoCAD database also has text
			// style, dimension style, view, viewport and UCS tables, and AutoCAD fills those in a
			// default drawing too, for example with a Standard text style.
			BlockTableId = Add(new BlockTable(), ObjectId.Null);
			LayerTableId = Add(new LayerTable(), ObjectId.Null);
			RegAppTableId = Add(new RegAppTable(), ObjectId.Null);
			LinetypeTableId = Add(new LinetypeTable(), ObjectId.Null);
			if (buildDefaultDrawing)
			{
				AddRecord(BlockTableId, new BlockTableRecord { Name = BlockTableRecord.ModelSpace });
				AddRecord(BlockTableId, new BlockTableRecord { Name = BlockTableRecord.PaperSpace });
				AddRecord(LayerTableId, new LayerTableRecord { Name = "0" });
				AddRecord(RegAppTableId, new RegAppTableRecord { Name = "ACAD" });
				foreach (string lt in new[] { "ByBlock", "ByLayer", "Continuous" })
					AddRecord(LinetypeTableId, new LinetypeTableRecord { Name = lt });
			}
		}

		void AddRecord(ObjectId table, SymbolTableRecord r)
		{
			var t = (SymbolTable)Find(table.Handle);
			t.openForWrite = true;
			t.Add(r);
			t.openForWrite = false;
		}

		internal int Number { get; private set; }
		internal static Database FromNumber(int n) { lock (all) return n > 0 && n < all.Count ? all[n] : null; }

		internal ObjectId Add(DBObject o, ObjectId owner)
		{
			if (!o.ObjectId.IsNull) throw new AcException(ErrorStatus.InvalidInput);
			o.ObjectId = new ObjectId(this, nextHandle++);
			o.OwnerId = owner;
			objects[o.ObjectId.Handle] = o;
			o.OnAdded();
			return o.ObjectId;
		}

		internal DBObject Find(long handle)
		{
			DBObject o;
			return objects.TryGetValue(handle, out o) ? o : null;
		}

		public TransactionManager TransactionManager { get; private set; }
		public ObjectId BlockTableId { get; private set; }
		public ObjectId LayerTableId { get; private set; }
		public ObjectId RegAppTableId { get; private set; }
		public ObjectId LinetypeTableId { get; private set; }
		public bool Plinegen { get; set; }
		public string Filename { get; internal set; }
		public Point3d Extmin { get; private set; }
		public Point3d Extmax { get; private set; }

		/// <summary>Recomputes Extmin/Extmax from the entities of model space.</summary>
		public void UpdateExt(bool bBestFit)
		{
			var bt = (BlockTable)Find(BlockTableId.Handle);
			var pts = ((BlockTableRecord)Find(bt[BlockTableRecord.ModelSpace].Handle)).Cast<ObjectId>()
				.Select(id => (Entity)Find(id.Handle)).Where(e => !e.IsErased).SelectMany(e => e.ExtentPoints()).ToList();
			if (pts.Count == 0) return;
			Extmin = new Point3d(pts.Min(p => p.X), pts.Min(p => p.Y), pts.Min(p => p.Z));
			Extmax = new Point3d(pts.Max(p => p.X), pts.Max(p => p.Y), pts.Max(p => p.Z));
		}

		/// <summary>Drawing files cannot be read here: a missing file gives FileNotFound, any other NotImplementedYet.</summary>
		public void ReadDwgFile(string fileName, FileShare shareOption, bool allowCPConversion, string password)
		{
			if (!File.Exists(fileName)) throw new AcException(ErrorStatus.FileNotFound);
			throw new AcException(ErrorStatus.NotImplementedYet);
		}

		/// <summary>Copies the model space of source into this database as the block blockName (replacing its contents).</summary>
		public ObjectId Insert(string blockName, Database source, bool preserveSourceDatabase)
		{
			var bt = (BlockTable)Find(BlockTableId.Handle);
			BlockTableRecord block;
			if (bt.Has(blockName)) block = (BlockTableRecord)Find(bt[blockName].Handle);
			else
			{
				bt.openForWrite = true;
				bt.Add(block = new BlockTableRecord { Name = blockName });
				bt.openForWrite = false;
			}
			var sourceBt = (BlockTable)source.Find(source.BlockTableId.Handle);
			block.openForWrite = true;
			foreach (ObjectId id in (BlockTableRecord)source.Find(sourceBt[BlockTableRecord.ModelSpace].Handle))
			{
				var e = (Entity)source.Find(id.Handle);
				if (e.IsErased) continue;
				var copy = (Entity)e.Copy();
				// AutoCAD's Insert brings the source's layers along with the entities. This stub
				// copies no layer, so an entity whose layer is missing here is put on layer 0
				// instead.
				if (!((SymbolTable)Find(LayerTableId.Handle)).Has(copy.Layer)) copy.Layer = "0";
				block.AppendEntity(copy);
			}
			block.openForWrite = false;
			return block.ObjectId;
		}

		/// <summary>Adds the line type named (or every one for "*") from a .lin file to the line type table.</summary>
		public void LoadLineTypeFile(string lineTypeName, string fileName)
		{
			string path = HostApplicationServices.Current.FindFile(fileName, this, FindFileHint.Default);
			var table = (LinetypeTable)Find(LinetypeTableId.Handle);
			foreach (string line in File.ReadAllLines(path))
			{
				if (!line.StartsWith("*")) continue;
				string name = line.Substring(1).Split(',')[0].Trim();
				// Only the name is taken from the file, not the pattern that follows it, and a
				// name already in the table is skipped without error. AutoCAD loads the pattern
				// and throws DuplicateRecordName for a line type that is already loaded.
				if ((lineTypeName == "*" || string.Equals(name, lineTypeName, StringComparison.OrdinalIgnoreCase)) && !table.Has(name))
				{
					table.openForWrite = true;
					table.Add(new LinetypeTableRecord { Name = name });
					table.openForWrite = false;
				}
			}
		}

		/// <summary>
		/// This does nothing here, unlike AutoCAD, where disposing a database frees the drawing it
		/// holds.
		/// </summary>
		public void Dispose() { }
	}

	public abstract class SymbolTableRecord : DBObject
	{
		public string Name { get; set; }
	}

	public abstract class SymbolTable : DBObject, IEnumerable
	{
		readonly List<ObjectId> ids = new List<ObjectId>();

		SymbolTableRecord Record(ObjectId id) { return (SymbolTableRecord)Database.Find(id.Handle); }

		public bool Has(string name)
		{
			return ids.Any(id => !Record(id).IsErased && string.Equals(Record(id).Name, name, StringComparison.OrdinalIgnoreCase));
		}

		public bool Has(ObjectId id) { return ids.Contains(id); }

		public ObjectId this[string name]
		{
			get
			{
				foreach (ObjectId id in ids)
					if (!Record(id).IsErased && string.Equals(Record(id).Name, name, StringComparison.OrdinalIgnoreCase))
						return id;
				throw new AcException(ErrorStatus.KeyNotFound);
			}
		}

		public ObjectId Add(SymbolTableRecord value)
		{
			AssertWrite();
			if (string.IsNullOrEmpty(value.Name)) throw new AcException(ErrorStatus.InvalidInput);
			if (Has(value.Name)) throw new AcException(ErrorStatus.DuplicateRecordName);
			ObjectId id = Database.Add(value, ObjectId);
			ids.Add(id);
			return id;
		}

		/// <summary>
		/// Erased records are yielded too, whereas AutoCAD's symbol table enumeration skips them
		/// unless IncludingErased is used.
		/// </summary>
		public IEnumerator GetEnumerator() { return ids.GetEnumerator(); }
	}

	public class BlockTable : SymbolTable { }
	public class LayerTable : SymbolTable { }
	public class RegAppTable : SymbolTable { }
	public class LinetypeTable : SymbolTable { }

	public class LayerTableRecord : SymbolTableRecord
	{
		public string Description { get; set; }
		public Colors.Color Color { get; set; } = Colors.Color.FromColorIndex(Colors.ColorMethod.ByAci, 7);
	}

	public class RegAppTableRecord : SymbolTableRecord { }
	public class LinetypeTableRecord : SymbolTableRecord { }

	public class BlockTableRecord : SymbolTableRecord, IEnumerable
	{
		public const string ModelSpace = "*Model_Space";
		public const string PaperSpace = "*Paper_Space";
		readonly List<ObjectId> ids = new List<ObjectId>();

		public ObjectId AppendEntity(Entity entity)
		{
			AssertWrite();
			ObjectId id = Database.Add(entity, ObjectId);
			ids.Add(id);
			return id;
		}

		/// <summary>
		/// Erased entities are yielded too, unlike AutoCAD, which skips them unless IncludingErased
		/// is used, so UpdateExt and Insert check IsErased themselves.
		/// </summary>
		public IEnumerator GetEnumerator() { return ids.GetEnumerator(); }
	}

	public class TransactionManager
	{
		readonly Database db;
		internal readonly List<Transaction> active = new List<Transaction>();

		internal TransactionManager(Database db) { this.db = db; }

		public Transaction StartTransaction()
		{
			var t = new Transaction(this, db);
			active.Add(t);
			return t;
		}

		public Transaction TopTransaction { get { return active.Count == 0 ? null : active[active.Count - 1]; } }
		public int NumberOfActiveTransactions { get { return active.Count; } }

		Transaction Top()
		{
			if (active.Count == 0) throw new AcException(ErrorStatus.NoActiveTransactions);
			return TopTransaction;
		}

		public DBObject GetObject(ObjectId id, OpenMode mode) { return Top().GetObject(id, mode, false); }
		public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased) { return Top().GetObject(id, mode, openErased); }
		public void AddNewlyCreatedDBObject(DBObject obj, bool add) { Top().AddNewlyCreatedDBObject(obj, add); }
	}

	/// <summary>
	/// Opens objects of one database. Objects opened for write go back to read when it ends; ending without
	/// Commit erases the objects it took over with AddNewlyCreatedDBObject (other edits are kept).
	/// </summary>
	public class Transaction : Runtime.DisposableWrapper
	{
		readonly Database db;
		readonly List<DBObject> opened = new List<DBObject>();
		readonly List<DBObject> created = new List<DBObject>();
		bool ended;

		internal Transaction(TransactionManager tm, Database db) { TransactionManager = tm; this.db = db; }

		public TransactionManager TransactionManager { get; private set; }

		public DBObject GetObject(ObjectId id, OpenMode mode) { return GetObject(id, mode, false); }

		public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased)
		{
			if (ended) throw new AcException(ErrorStatus.NoActiveTransactions);
			if (id.IsNull) throw new AcException(ErrorStatus.NullObjectId);
			if (id.Database != db || !id.IsValid) throw new AcException(ErrorStatus.InvalidInput);
			DBObject o = db.Find(id.Handle);
			if (o.IsErased && !openErased) throw new AcException(ErrorStatus.WasErased);
			if (mode == OpenMode.ForWrite) o.openForWrite = true;
			opened.Add(o);
			return o;
		}

		public void AddNewlyCreatedDBObject(DBObject obj, bool add)
		{
			if (obj.ObjectId.IsNull || obj.Database != db) throw new AcException(ErrorStatus.InvalidInput);
			if (add) { obj.openForWrite = true; opened.Add(obj); created.Add(obj); }
			else created.Remove(obj);
		}

		public void Commit() { End(true); }
		public void Abort() { End(false); }
		public override void Dispose() { if (!ended) End(false); }

		void End(bool commit)
		{
			if (ended) throw new AcException(ErrorStatus.NoActiveTransactions);
			ended = true;
			// Only the created objects are erased here. AutoCAD's abort also undoes every change
			// made to the objects the transaction opened.
			if (!commit)
				foreach (DBObject o in created) { o.openForWrite = true; o.Erase(); }
			foreach (DBObject o in opened) o.openForWrite = false;
			TransactionManager.active.Remove(this);
		}
	}

	public class HostApplicationServices
	{
		static HostApplicationServices current = new HostApplicationServices();
		static Database working;

		public static HostApplicationServices Current { get { return current; } }

		public static Database WorkingDatabase
		{
			get
			{
				if (working != null) return working;
				var doc = ApplicationServices.Application.DocumentManager.MdiActiveDocument;
				return doc == null ? null : doc.Database;
			}
			set { working = value; }
		}

		/// <summary>
		/// Looks for fileName as given, then in the current folder, the drawing's folder and the support folders
		/// listed in the ACAD environment variable (separated by ';'). Throws FileNotFound when it is in none.
		/// </summary>
		public string FindFile(string fileName, Database database, FindFileHint hint)
		{
			// The hint is ignored and only these folders are searched, whereas AutoCAD uses the
			// hint to decide where to look.
			var dirs = new List<string> { Directory.GetCurrentDirectory() };
			if (database != null && !string.IsNullOrEmpty(database.Filename))
				dirs.Add(Path.GetDirectoryName(Path.GetFullPath(database.Filename)));
			string acad = Environment.GetEnvironmentVariable("ACAD");
			if (!string.IsNullOrEmpty(acad))
				dirs.AddRange(acad.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
			if (Path.IsPathRooted(fileName))
			{
				if (File.Exists(fileName)) return fileName;
			}
			else
				foreach (string d in dirs)
				{
					string p = Path.Combine(d, fileName);
					if (File.Exists(p)) return Path.GetFullPath(p);
				}
			throw new AcException(ErrorStatus.FileNotFound);
		}
	}

	public struct FullSubentityPath
	{
		readonly ObjectId[] ids;
		internal FullSubentityPath(ObjectId[] objectIds) { ids = objectIds; }
		public ObjectId[] GetObjectIds() { return ids; }
	}
}
