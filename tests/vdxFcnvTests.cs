/*
 * Tests ConversionUtilities in two setups: with no converter installed, and with only a registered
 * converter path whose native library can't be found. Each test checks the return values and the
 * messages raised through the document's OnGenericError event. The second test writes
 * DrawingConvertAppPath under the current user's key and deletes that key afterwards. The shared
 * xUnit collection keeps it from running in parallel with other tests that read the same values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using VectorDraw.Generics;
using VectorDraw.Professional.Utilities;
using VectorDraw.Professional.vdObjects;
using vdxFcnv;
using Xunit;

// Changes the converter's registry values: shares a collection with the other tests that convert.
[Collection("converter")]
public class vdxFcnvTests
{
	/// <summary>
	/// A non-generic delegate type is needed because the DGN calls turn it into a function pointer,
	/// and Marshal refuses generic delegate types such as Action&lt;int&gt;.
	/// </summary>
	delegate void Percent(int p);

	/// <summary>
	/// The handler is attached before any call, and the returned list keeps filling as errors are
	/// raised later.
	/// </summary>
	static List<string> Errors(vdDocument doc)
	{
		List<string> errors = new List<string>();
		doc.OnGenericError += (s, e) => errors.Add(e.MemberName + ": " + e.Error);
		return errors;
	}

	[Fact]
	public void ConversionIsRefusedWithoutConverter()
	{
		// This assumes the machine has no registered converter and no qualifying td_root library
		// in any probed folder.
		Assert.False(ConversionUtilities.Validate());
		vdDocument doc = new vdDocument();
		List<string> errors = Errors(doc);
		string dwg = Path.Combine(Path.GetTempPath(), "vdxFcnvTests.dwg");
		Assert.False(ConversionUtilities.SaveDwg(doc, dwg));
		Assert.False(File.Exists(dwg));
		Assert.False(ConversionUtilities.OpenDwg(doc, dwg));
		Assert.False(ConversionUtilities.LoadFromStream(doc, new MemoryStream(new byte[] { 1, 2 })));
		Assert.Null(ConversionUtilities.SaveToMemoryStream(doc, true));
		Assert.False(ConversionUtilities.SaveDgn(doc, "a.dgn", new Percent(p => { })));
		// The five calls above each raise one validation error, in call order: SaveDwg, OpenDwg,
		// LoadFromStream, SaveToMemoryStream, then SaveDgn.
		Assert.Equal(new[] { "vdDocument.Save: FileUnsupported File Format", "vdDocument.Open: FileUnsupported File Format",
			"vdDocument.Open: FileUnsupported File Format", "vdDocument.Save: FileUnsupported File Format",
			"vdDocument.Save: FileUnsupported File Format" }, errors);
		// the calls without a document return nothing
		Assert.False(ConversionUtilities.ExportSVG_DWF("a.dwf", doc, null));
		Assert.Null(ConversionUtilities.AcisDataToProxyRecords(new vdArray<byte[]> { new byte[] { 65 } }));
		// The count is still five, because the two calls above fail validation without raising
		// anything.
		Assert.Equal(5, errors.Count);
	}

	[Fact]
	public void RegisteredConverterWithoutLibraryIsReportedMissing()
	{
		// GetTempFileName creates an empty file, so the registered path exists and validation
		// passes.
		string app = Path.GetTempFileName();
		try
		{
			using (RegistryKey k = Registry.CurrentUser.CreateSubKey(vdGlobals.RegistryKeyPath))
				k.SetValue("DrawingConvertAppPath", app);
			Assert.True(ConversionUtilities.Validate());
			vdDocument doc = new vdDocument();
			List<string> errors = Errors(doc);
			// Validation succeeds, but no xFiles library lies beside the assembly, so the module
			// load fails and Missing Libraries is raised.
			Assert.False(ConversionUtilities.SaveDwg(doc, "a.dwg"));
			Assert.False(ConversionUtilities.OpenDgn(doc, "a.dgn", new Percent(p => { })));
			// The tolerance call returns null without raising anything, so only two errors are
			// expected.
			Assert.Null(ConversionUtilities.ToleranceDataToProxyRecords("t", new VectorDraw.Geometry.gPoint(), new VectorDraw.Geometry.Vector(0, 0, 1),
				new VectorDraw.Geometry.Vector(1, 0, 0), null, 1, 1, null));
			Assert.Equal(new[] { "vdDocument.Save: Missing Libraries", "vdDocument.Open: Missing Libraries" }, errors);
		}
		finally
		{
			// Passing false means no exception is thrown if the key is already gone.
			Registry.CurrentUser.DeleteSubKeyTree(vdGlobals.RegistryKeyPath, false);
			File.Delete(app);
		}
		// Validate caches nothing, so removing the value makes it fail again.
		Assert.False(ConversionUtilities.Validate());
	}
}
