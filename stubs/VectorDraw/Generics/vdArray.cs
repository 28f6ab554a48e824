// Stands in for the CAD engine's generic list (VectorDraw.Generics.vdArray).
using System.Collections.Generic;

namespace VectorDraw.Generics
{
	public partial class vdArray<T> : List<T>
	{
		public vdArray() { }
		public vdArray(IEnumerable<T> items) : base(items) { }

		public void AddItem(T item) { Add(item); }
		public bool RemoveItem(T item) { return Remove(item); }
		public int GetObjectRealPosition(T item) { return IndexOf(item); }
		public T Last() { return Count == 0 ? default(T) : this[Count - 1]; }
		public T First() { return Count == 0 ? default(T) : this[0]; }
		public T[] ArrayItems { get { return ToArray(); } }
	}
}
