/*
 * Runs the vdRegTLB executable under mono as a separate process and checks the verdict line it
 * prints, plus the registration file named by the TYPELIB_REGISTRY variable. Each test gets a new
 * temporary file name for that variable, so the tests never share registration state. The tests
 * cover a full register and unregister cycle, a server's entry points, and failure for bad modes,
 * missing or unsupported files and libraries that can't be loaded.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

public class vdRegTLBTests
{
	static readonly string Dir = Path.GetDirectoryName(typeof(vdRegTLBTests).Assembly.Location);
	static readonly string Data = Path.Combine(Dir, "data", "vdRegTLB");

	// runs vdRegTLB as a user would, with its registration list in a file of its own
	static string Run(string registry, params string[] args)
	{
		// Only the executable path is quoted; the arguments are joined with single spaces, e.g. -r
		// sample.tlb followed by the data folder.
		ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Dir, "vdRegTLB.exe") + "\" " + string.Join(" ", args))
		{
			UseShellExecute = false,
			RedirectStandardOutput = true,
		};
		psi.EnvironmentVariables["TYPELIB_REGISTRY"] = registry;
		using (Process p = Process.Start(psi))
		{
			// Standard output is read to the end before waiting, so a child that fills the pipe
			// can't block while the test waits for it to exit.
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return output;
		}
	}

	/// <summary>
	/// A new GUID per call gives each test its own file, which does not exist until vdRegTLB writes
	/// it.
	/// </summary>
	static string TempRegistry() => Path.Combine(Path.GetTempPath(), "typelibs-" + Guid.NewGuid() + ".txt");

	[Fact]
	public void RegistersAndUnregistersATypeLibrary()
	{
		string reg = TempRegistry();
		try
		{
			Assert.Contains("OverAll Succeed.", Run(reg, "-r", "sample.tlb", Data));
			// After registering, the file holds exactly one entry, and its last field is the full
			// path made from the folder argument and the file name.
			Assert.Equal("{6B0F1E52-3C4D-4E5F-8A9B-0C1D2E3F4A5B} 1.2 1033 1 " + Path.Combine(Data, "sample.tlb"), File.ReadAllText(reg).Trim());
			Assert.Contains("OverAll Succeed.", Run(reg, "-u", "sample.tlb", Data));
			// Unregistering leaves the file in place but empty.
			Assert.Equal("", File.ReadAllText(reg));
			// a library that isn't registered can't be unregistered
			Assert.Contains("OverAll Failed.", Run(reg, "-u", "sample.tlb", Data));
		}
		finally { File.Delete(reg); }
	}

	[Fact]
	public void CallsTheServersRegistrationEntryPoints()
	{
		string reg = TempRegistry();
		// The run's output must contain both the server's entry-point marker and the overall
		// verdict.
		string r = Run(reg, "-r", "testserver.ocx", Data);
		Assert.Contains("testserver: DllRegisterServer", r);
		Assert.Contains("OverAll Succeed.", r);
		string u = Run(reg, "-u", "testserver.ocx", Data);
		Assert.Contains("testserver: DllUnregisterServer", u);
		Assert.Contains("OverAll Succeed.", u);
	}

	[Fact]
	public void FailsOnMissingFilesWrongModesAndNonLibraries()
	{
		string reg = TempRegistry();
		Assert.Contains("OverAll Failed.", Run(reg, "-r", "missing.tlb", Data));
		// The mode -x starts with neither -r nor -u, so no registration call is made.
		Assert.Contains("OverAll Failed.", Run(reg, "-x", "sample.tlb", Data));
		// The .c extension matches no branch for any mode.
		Assert.Contains("OverAll Failed.", Run(reg, "-r", "testserver.c", Data));
		// With fewer than two arguments nothing is attempted.
		Assert.Contains("OverAll Failed.", Run(reg, "-r"));
		// not a type library: the file is found but can't be loaded
		string r = Run(reg, "-r", "testserver.tlb", Data);
		Assert.Contains("[Failed]", r);
		// None of the failed runs creates the registration file.
		Assert.False(File.Exists(reg));
	}
}
