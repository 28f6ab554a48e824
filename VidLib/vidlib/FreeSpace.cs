/*
 * Keeps a set of typed, non-overlapping slices of a line in unmanaged vector storage, once with
 * whole-number positions and one-byte types (FreeSpace) and once with floating positions and up to
 * 39-character types (HeightFreeSpace). Each change reads the stored slices into a list of (pos,
 * end, type), lets SliceSet.Specify cut and join them, and has SliceSet.Store write the result
 * into fresh memory. The old memory is released on each write. Each RunSelfTest checks its own
 * slices with SliceSet.Valid and replays a fixed sequence on a scratch instance.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace std
{
	// Element storage of FreeSpace: [_Myfirst, _Mylast) used, up to _Myend reserved.
	public unsafe struct FreeSpaceSliceVector
	{
		/// <summary>
		/// Store writes through a pointer to _Myfirst as first[0..2], so these three fields must
		/// stay adjacent and in this order.
		/// </summary>
		public nint _Myfirst, _Mylast, _Myend;
	}

	public unsafe struct HeightSliceVector
	{
		public nint _Myfirst, _Mylast, _Myend;

		public void Destroy()
		{
			if (_Myfirst != 0)
				Marshal.FreeHGlobal(_Myfirst);
			_Myfirst = _Mylast = _Myend = 0;
		}
	}

	public unsafe struct _Container_base0
	{
		// The vectors hand out no iterators, so there is nothing to detach.
		public void OrphanAll()
		{
		}
	}
}

namespace VidLib
{
	public struct FreeSpaceSlice
	{
		public sbyte type;
		public long pos;
		public long size;
	}

	public unsafe struct HeightSlice
	{
		public double pos;
		public double size;
		public fixed sbyte type[40];
	}

	// Ordered, non-overlapping slices [pos, end) of a line, each of a type; neighbours of one type are joined.
	internal static unsafe class SliceSet
	{
		// Gives [pos, end) the type, cutting whatever lay there before.
		public static List<(P pos, P end, T type)> Specify<P, T>(List<(P pos, P end, T type)> old, P pos, P end, T type)
			where P : IComparable<P>
		{
			// A slice with zero or negative size is rejected before anything changes.
			if (end.CompareTo(pos) <= 0)
				throw new ArgumentOutOfRangeException("size", "a slice needs a positive size");
			var res = new List<(P pos, P end, T type)>();
			foreach (var s in old)
			{
				// Slices that only touch the new range at an end are kept whole.
				if (s.end.CompareTo(pos) <= 0 || s.pos.CompareTo(end) >= 0)
				{
					res.Add(s);
					continue;
				}
				// An overlapping slice keeps only its parts outside [pos, end); one that covers
				// the whole new range splits into a left and a right piece.
				if (s.pos.CompareTo(pos) < 0)
					res.Add((s.pos, pos, s.type));
				if (s.end.CompareTo(end) > 0)
					res.Add((end, s.end, s.type));
			}
			res.Add((pos, end, type));
			// The new slice and the cut pieces were appended out of order, so sorting by pos must
			// come before joining neighbours.
			res.Sort((a, b) => a.pos.CompareTo(b.pos));
			// Walking from the back lets one removal leave the unvisited indices in place, and
			// runs of three or more join step by step. For example, F[30,70) and F[70,100) become
			// F[30,100).
			for (int i = res.Count - 1; i > 0; i--)
			{
				if (res[i - 1].end.CompareTo(res[i].pos) == 0 && EqualityComparer<T>.Default.Equals(res[i - 1].type, res[i].type))
				{
					res[i - 1] = (res[i - 1].pos, res[i].end, res[i].type);
					res.RemoveAt(i);
				}
			}
			return res;
		}

		public static bool Valid<P, T>(List<(P pos, P end, T type)> l) where P : IComparable<P>
		{
			for (int i = 0; i < l.Count; i++)
			{
				if (l[i].end.CompareTo(l[i].pos) <= 0)
					return false;
				// Rejects overlap, and also two touching neighbours of one type, which Specify
				// would have joined.
				if (i > 0 && (l[i].pos.CompareTo(l[i - 1].end) < 0
					|| (l[i].pos.CompareTo(l[i - 1].end) == 0 && EqualityComparer<T>.Default.Equals(l[i].type, l[i - 1].type))))
					return false;
			}
			return true;
		}

		public static bool Same<P, T>(List<(P pos, P end, T type)> l, params (P pos, P end, T type)[] want)
		{
			if (l.Count != want.Length)
				return false;
			for (int i = 0; i < want.Length; i++)
				if (!l[i].Equals(want[i]))
					return false;
			return true;
		}

		// Replaces the vector's storage with n elements of size bytes written by put.
		public static void Store(nint* first, int n, int size, Action<IntPtr, int> put)
		{
			// Releases the previous storage first; with n of 0 the vector is left with all three
			// pointers zero.
			if (first[0] != 0)
				Marshal.FreeHGlobal(first[0]);
			first[0] = first[1] = first[2] = 0;
			if (n == 0)
				return;
			IntPtr mem = Marshal.AllocHGlobal(n * size);
			for (int i = 0; i < n; i++)
				put(mem + i * size, i);
			first[0] = mem;
			// The capacity is exactly the used size, with no room reserved beyond it.
			first[1] = first[2] = mem + n * size;
		}
	}

	public unsafe struct FreeSpace
	{
		public std.FreeSpaceSliceVector slices;
		public byte bDoDebug;

		internal List<(long pos, long end, sbyte type)> Read()
		{
			var l = new List<(long pos, long end, sbyte type)>();
			for (FreeSpaceSlice* s = (FreeSpaceSlice*)slices._Myfirst; s < (FreeSpaceSlice*)slices._Mylast; s++)
				l.Add((s->pos, s->pos + s->size, s->type));
			return l;
		}

		public void specifySlice(sbyte t, long p, long s)
		{
			// The whole vector is rewritten on every call. For example, 'F' at 0 with size 100,
			// then 'U' at 10 with size 20, gives F[0,10), U[10,30), F[30,100).
			var l = SliceSet.Specify(Read(), p, p + s, t);
			fixed (nint* first = &slices._Myfirst)
				SliceSet.Store(first, l.Count, sizeof(FreeSpaceSlice), (m, i) =>
					*(FreeSpaceSlice*)m = new FreeSpaceSlice { type = l[i].type, pos = l[i].pos, size = l[i].end - l[i].pos });
		}

		// Checks this instance's slices and runs a fixed sequence on a scratch instance.
		public bool RunSelfTest()
		{
			bool ok = SliceSet.Valid(Read());
			FreeSpace t = default;
			t.specifySlice((sbyte)'F', 0, 100);
			t.specifySlice((sbyte)'U', 10, 30);
			t.specifySlice((sbyte)'F', 30, 70);
			ok &= SliceSet.Same(t.Read(), (0L, 10L, (sbyte)'F'), (10L, 30L, (sbyte)'U'), (30L, 100L, (sbyte)'F'));
			t.specifySlice((sbyte)'F', 5, 40);
			ok &= SliceSet.Same(t.Read(), (0L, 100L, (sbyte)'F'));
			if (bDoDebug != 0)
				foreach (var s in Read())
					Console.WriteLine("slice {0} {1} {2}", (char)s.type, s.pos, s.end - s.pos);
			// The scratch instance's storage is unmanaged, so it is freed here by hand.
			Marshal.FreeHGlobal(t.slices._Myfirst);
			return ok;
		}
	}

	public unsafe struct HeightFreeSpace
	{
		public std.HeightSliceVector slices;
		public byte bDoDebug;

		/// <summary>
		/// The type is read up to the first zero byte of the fixed buffer.
		/// </summary>
		internal static string TypeOf(HeightSlice* s) => new string(s->type);

		internal List<(double pos, double end, string type)> Read()
		{
			var l = new List<(double pos, double end, string type)>();
			for (HeightSlice* s = (HeightSlice*)slices._Myfirst; s < (HeightSlice*)slices._Mylast; s++)
				l.Add((s->pos, s->pos + s->size, TypeOf(s)));
			return l;
		}

		internal void specifySlice(string t, double p, double s)
		{
			// At most 39 characters fit, so at least one zero byte remains after the type and
			// TypeOf can find its end.
			if (t.Length >= 40)
				throw new ArgumentException("type too long");
			var l = SliceSet.Specify(Read(), p, p + s, t);
			fixed (nint* first = &slices._Myfirst)
				SliceSet.Store(first, l.Count, sizeof(HeightSlice), (m, i) =>
				{
					HeightSlice* h = (HeightSlice*)m;
					h->pos = l[i].pos;
					h->size = l[i].end - l[i].pos;
					for (int k = 0; k < 40; k++)
						h->type[k] = k < l[i].type.Length ? (sbyte)l[i].type[k] : (sbyte)0;
				});
		}

		public bool RunSelfTest()
		{
			bool ok = SliceSet.Valid(Read());
			HeightFreeSpace t = default;
			t.specifySlice("free", 0, 10);
			t.specifySlice("used", 2.5, 2.5);
			// Neighbours join only when pos and end compare exactly equal, so this relies on 2.5 +
			// 2.5 giving exactly 5.0.
			ok &= SliceSet.Same(t.Read(), (0.0, 2.5, "free"), (2.5, 5.0, "used"), (5.0, 10.0, "free"));
			t.specifySlice("free", 2, 4);
			ok &= SliceSet.Same(t.Read(), (0.0, 10.0, "free"));
			if (bDoDebug != 0)
				foreach (var s in Read())
					Console.WriteLine("slice {0} {1} {2}", s.type, s.pos, s.end - s.pos);
			t.slices.Destroy();
			return ok;
		}
	}
}
