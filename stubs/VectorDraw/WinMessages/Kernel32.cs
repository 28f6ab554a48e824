// Stands in for the CAD engine's Win32 message layer (VectorDraw.WinMessages): its kernel32 declarations, the message record it forwards, and its start-up flag.
using System;
using System.Runtime.InteropServices;

namespace VectorDraw.WinMessages
{
	public static partial class Kernel32
	{
		/// <summary>True when running on the Mono runtime.</summary>
		public static bool IsMonoVM { get { return Type.GetType("Mono.Runtime") != null; } }

		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		public static extern IntPtr LoadLibrary(string fileName);
		[DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern IntPtr GetProcAddress(IntPtr module, string procName);
		[DllImport("kernel32.dll")]
		public static extern IntPtr GlobalFree(IntPtr hMem);
		[DllImport("kernel32.dll")]
		static extern IntPtr GlobalLock(IntPtr hMem);
		[DllImport("kernel32.dll")]
		static extern bool GlobalUnlock(IntPtr hMem);
		[DllImport("kernel32.dll")]
		static extern UIntPtr GlobalSize(IntPtr hMem);

		/// <summary>Copies the contents of a global memory handle.</summary>
		public static byte[] HandleToBytes(IntPtr hMem)
		{
			int size = (int)GlobalSize(hMem).ToUInt64();
			byte[] bytes = new byte[size];
			IntPtr p = GlobalLock(hMem);
			try { Marshal.Copy(p, bytes, 0, size); }
			finally { GlobalUnlock(hMem); }
			return bytes;
		}
	}

	public static partial class Dump
	{
		public static bool StartUp { get; set; }
	}

	public partial class MessageManager
	{
		/// <summary>A window message as the engine receives it.</summary>
		public partial struct MSG
		{
			public IntPtr hwnd;
			public int message;
			public IntPtr wParam;
			public IntPtr lParam;

			public static MSG Create(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam)
			{
				MSG m = new MSG();
				m.hwnd = hwnd;
				m.message = msg;
				m.wParam = wparam;
				m.lParam = lparam;
				return m;
			}
		}
	}
}
