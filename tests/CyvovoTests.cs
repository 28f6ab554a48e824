using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

public class CyvovoTests
{
	static readonly string Exe = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(CyvovoTests).Assembly.Location),
		"..", "Cyvovo", "Cyvovo.Beldalio.NPSoundingsEditor.exe"));

	[DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(string name);
	[DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr d);
	[DllImport("libX11.so.6")] static extern IntPtr XDefaultRootWindow(IntPtr d);
	[DllImport("libX11.so.6")] static extern IntPtr XInternAtom(IntPtr d, string name, bool onlyIfExists);
	[DllImport("libX11.so.6")] static extern int XQueryTree(IntPtr d, IntPtr w, out IntPtr root, out IntPtr parent, out IntPtr children, out int n);
	[DllImport("libX11.so.6")] static extern int XGetWindowProperty(IntPtr d, IntPtr w, IntPtr prop, IntPtr offset, IntPtr length, bool delete,
		IntPtr type, out IntPtr actualType, out int format, out IntPtr n, out IntPtr after, out IntPtr data);
	[DllImport("libX11.so.6")] static extern int XSendEvent(IntPtr d, IntPtr w, bool propagate, IntPtr mask, byte[] ev);
	[DllImport("libX11.so.6")] static extern int XFlush(IntPtr d);
	[DllImport("libX11.so.6")] static extern int XFree(IntPtr p);

	// The top-level windows of the display that ask to be modal (_NET_WM_STATE_MODAL): the message boxes.
	static List<IntPtr> ModalWindows(IntPtr d)
	{
		List<IntPtr> found = new List<IntPtr>();
		IntPtr state = XInternAtom(d, "_NET_WM_STATE", false), modal = XInternAtom(d, "_NET_WM_STATE_MODAL", false);
		XQueryTree(d, XDefaultRootWindow(d), out _, out _, out IntPtr children, out int n);
		for (int i = 0; i < n; i++)
		{
			IntPtr w = Marshal.ReadIntPtr(children, i * IntPtr.Size);
			if (XGetWindowProperty(d, w, state, IntPtr.Zero, (IntPtr)16, false, IntPtr.Zero, out _, out _, out IntPtr count, out _, out IntPtr data) != 0)
				continue;
			for (int k = 0; k < (int)count; k++)
				if (Marshal.ReadIntPtr(data, k * IntPtr.Size) == modal)
					found.Add(w);
			if (data != IntPtr.Zero)
				XFree(data);
		}
		if (children != IntPtr.Zero)
			XFree(children);
		return found;
	}

	// Closes a window as its close box does: a WM_PROTOCOLS client message carrying WM_DELETE_WINDOW.
	static void Close(IntPtr d, IntPtr w)
	{
		byte[] ev = new byte[192];
		BitConverter.GetBytes(33).CopyTo(ev, 0);                                  // ClientMessage
		BitConverter.GetBytes((long)w).CopyTo(ev, 32);                            // window
		BitConverter.GetBytes((long)XInternAtom(d, "WM_PROTOCOLS", false)).CopyTo(ev, 40);
		BitConverter.GetBytes(32).CopyTo(ev, 48);                                 // format
		BitConverter.GetBytes((long)XInternAtom(d, "WM_DELETE_WINDOW", false)).CopyTo(ev, 56);
		XSendEvent(d, w, false, IntPtr.Zero, ev);
		XFlush(d);
	}

	// Started as the README starts it (on the display the tests run on), the editor stops at its licence check:
	// the refusal comes as a message box (seen through Mono's call trace), and once it is closed the editor ends with 1.
	[Fact]
	public void StartStopsAtTheLicenceCheck()
	{
		IntPtr d = XOpenDisplay(null);
		Assert.NotEqual(IntPtr.Zero, d);
		List<IntPtr> before = ModalWindows(d);
		ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Exe + "\"")
		{
			UseShellExecute = false,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			StandardOutputEncoding = Encoding.UTF8,
		};
		psi.EnvironmentVariables["MONO_ENV_OPTIONS"] = "--trace=M:System.Windows.Forms.MessageBox:Show";
		using (Process p = Process.Start(psi))
		{
			try
			{
				Task<string> output = p.StandardOutput.ReadToEndAsync();
				Task<string> errors = p.StandardError.ReadToEndAsync();
				List<IntPtr> boxes = new List<IntPtr>();
				for (int i = 0; i < 600 && boxes.Count == 0 && !p.HasExited; i++)
				{
					Thread.Sleep(100);
					boxes = ModalWindows(d).FindAll(w => !before.Contains(w));
				}
				Assert.True(boxes.Count == 1, "no message box; the editor " + (p.HasExited ? "ended with " + p.ExitCode + ": " + errors.Result : "still runs"));
				Close(d, boxes[0]);
				Assert.True(p.WaitForExit(30000), "the editor goes on after its message box");
				Assert.Equal(1, p.ExitCode);
				Assert.Contains("MessageBox:Show (string)([STRING:", output.Result);
				Assert.Contains(":Lisenssiä ei voitu hakea. Tarkista lisenssi ja yritä uudelleen])", output.Result);
			}
			finally
			{
				if (!p.HasExited)
					p.Kill();
				XCloseDisplay(d);
			}
		}
	}
}
