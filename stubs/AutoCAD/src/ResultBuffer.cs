// Stands in for the CAD host's typed value lists (Autodesk.AutoCAD.DatabaseServices.TypedValue, ResultBuffer,
// LispDataType) and for the host's native resbuf chains that they wrap.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
	public enum LispDataType
	{
		None = 5000, Double = 5001, Point2d = 5002, Int16 = 5003, Angle = 5004, Text = 5005, ObjectId = 5006,
		SelectionSet = 5007, Orientation = 5008, Point3d = 5009, Int32 = 5010, Void = 5014, ListBegin = 5016,
		ListEnd = 5017, DottedPair = 5018, Nil = 5019, DxfCode = 5020, T_atom = 5021,
	}

	public struct TypedValue
	{
		public TypedValue(int typeCode) : this(typeCode, null) { }
		public TypedValue(int typeCode, object value) { TypeCode = (short)typeCode; Value = value; }
		public short TypeCode { get; private set; }
		public object Value { get; private set; }
		public override string ToString() { return "(" + TypeCode + "," + Value + ")"; }
	}

	public class ResultBufferEnumerator : IEnumerator
	{
		readonly List<TypedValue> items;
		int pos = -1;
		internal ResultBufferEnumerator(List<TypedValue> items) { this.items = items; }
		public TypedValue Current { get { return items[pos]; } }
		object IEnumerator.Current { get { return Current; } }
		public bool MoveNext() { if (pos < items.Count) pos++; return pos < items.Count; }
		public void Reset() { pos = -1; }
	}

	public class ResultBuffer : Runtime.DisposableWrapper, IEnumerable
	{
		readonly List<TypedValue> items = new List<TypedValue>();
		IntPtr native = IntPtr.Zero;

		public ResultBuffer() { }
		public ResultBuffer(params TypedValue[] values) { items.AddRange(values); }
		internal ResultBuffer(List<TypedValue> values) { items = values; }

		public void Add(TypedValue value) { items.Add(value); }
		public TypedValue[] AsArray() { return items.ToArray(); }
		public ResultBufferEnumerator GetEnumerator() { return new ResultBufferEnumerator(items); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

		/// <summary>A native resbuf chain of the values, owned by this buffer until it is disposed.</summary>
		public IntPtr UnmanagedObject
		{
			get
			{
				// Each read frees the chain built by the previous read and builds a new one, so a
				// pointer from an earlier read no longer points to valid memory; the host's buffer
				// keeps one native chain for its lifetime.
				NativeResbuf.Free(native);
				native = NativeResbuf.Write(items);
				return native;
			}
		}

		public override void Dispose()
		{
			NativeResbuf.Free(native);
			native = IntPtr.Zero;
		}

		~ResultBuffer() { NativeResbuf.Free(native); }
	}

	/// <summary>
	/// The host's struct resbuf { resbuf* rbnext; short restype; union resval; } (64-bit layout: restype at 8,
	/// the value at 16, 40 bytes a node). Strings are UTF-16; an entity name holds the object's handle and its
	/// database's number. Nodes and strings are allocated with malloc (Marshal.AllocHGlobal).
	/// </summary>
	internal static class NativeResbuf
	{
		const int TypeOffset = 8, ValueOffset = 16, NodeSize = 40;

		enum Kind { None, Text, Real, Point, Short, Long, Name }

		static Kind KindOf(int code)
		{
			if (code == 5005 || (code >= 1000 && code <= 1009)) return Kind.Text;
			if (code == 5001 || code == 5004 || code == 5008 || (code >= 1040 && code <= 1042)) return Kind.Real;
			if (code == 5002 || code == 5009 || (code >= 1010 && code <= 1013)) return Kind.Point;
			if (code == 5003 || (code >= 1060 && code <= 1070)) return Kind.Short;
			if (code == 5010 || code == 1071) return Kind.Long;
			if (code == 5006) return Kind.Name;
			// A code not matched above, such as a selection set, gets no value: Write leaves the
			// value bytes zero and Read returns null, whereas the host's resbuf holds a
			// selection-set name there.
			return Kind.None;
		}

		public static IntPtr Write(List<TypedValue> values)
		{
			IntPtr head = IntPtr.Zero, prev = IntPtr.Zero;
			foreach (TypedValue tv in values)
			{
				IntPtr node = Marshal.AllocHGlobal(NodeSize);
				for (int i = 0; i < NodeSize; i++) Marshal.WriteByte(node, i, 0);
				Marshal.WriteInt16(node, TypeOffset, tv.TypeCode);
				IntPtr v = node + ValueOffset;
				switch (KindOf(tv.TypeCode))
				{
					case Kind.Text:
						Marshal.WriteIntPtr(v, Marshal.StringToHGlobalUni(tv.Value == null ? "" : tv.Value.ToString()));
						break;
					case Kind.Real:
						Marshal.Copy(new[] { Convert.ToDouble(tv.Value) }, 0, v, 1);
						break;
					case Kind.Point:
						double[] xyz = tv.Value is Point2d ? new[] { ((Point2d)tv.Value).X, ((Point2d)tv.Value).Y, 0 }
							: new[] { ((Point3d)tv.Value).X, ((Point3d)tv.Value).Y, ((Point3d)tv.Value).Z };
						Marshal.Copy(xyz, 0, v, 3);
						break;
					case Kind.Short:
						Marshal.WriteInt16(v, Convert.ToInt16(tv.Value));
						break;
					case Kind.Long:
						Marshal.WriteInt32(v, Convert.ToInt32(tv.Value));
						break;
					case Kind.Name:
						ObjectId id = (ObjectId)tv.Value;
						Marshal.WriteInt64(v, id.Handle);
						Marshal.WriteInt64(v + 8, id.Database == null ? 0 : id.Database.Number);
						break;
				}
				if (prev == IntPtr.Zero) head = node; else Marshal.WriteIntPtr(prev, node);
				prev = node;
			}
			return head;
		}

		public static List<TypedValue> Read(IntPtr p)
		{
			var list = new List<TypedValue>();
			for (; p != IntPtr.Zero; p = Marshal.ReadIntPtr(p))
			{
				short code = Marshal.ReadInt16(p, TypeOffset);
				IntPtr v = p + ValueOffset;
				object value = null;
				switch (KindOf(code))
				{
					case Kind.Text: value = Marshal.PtrToStringUni(Marshal.ReadIntPtr(v)); break;
					case Kind.Real: value = BitConverter.Int64BitsToDouble(Marshal.ReadInt64(v)); break;
					case Kind.Point:
						double[] xyz = new double[3];
						Marshal.Copy(v, xyz, 0, 3);
						value = code == 5002 ? (object)new Point2d(xyz[0], xyz[1]) : new Point3d(xyz);
						break;
					case Kind.Short: value = Marshal.ReadInt16(v); break;
					case Kind.Long: value = Marshal.ReadInt32(v); break;
					case Kind.Name: value = new ObjectId(Database.FromNumber((int)Marshal.ReadInt64(v + 8)), Marshal.ReadInt64(v)); break;
				}
				list.Add(new TypedValue(code, value));
			}
			return list;
		}

		public static void Free(IntPtr p)
		{
			while (p != IntPtr.Zero)
			{
				IntPtr next = Marshal.ReadIntPtr(p);
				if (KindOf(Marshal.ReadInt16(p, TypeOffset)) == Kind.Text)
					Marshal.FreeHGlobal(Marshal.ReadIntPtr(p + ValueOffset));
				Marshal.FreeHGlobal(p);
				p = next;
			}
		}
	}
}
