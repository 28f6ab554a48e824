/*
 * Passes host drawing documents to native converter modules. Every public method first calls
 * Validate, then loads and caches the converter library. It then looks up a named export with
 * GetProcAddress, wraps it in a matching StdCall delegate and invokes it inside a try block. The
 * DWG, DXF, DWF, tolerance, ACIS and OLE calls share one cached module handle, and the DGN calls
 * use a second one. Native results come back as a Boolean, a COM object, or a global memory handle
 * whose contents are copied into a byte array before the handle is freed; failures raise the
 * document's generic error where a document is at hand, otherwise they return null or false.
 */
using System;
using System.Runtime.InteropServices;

using System.IO;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Geometry;
using VectorDraw.Generics;
using VectorDraw.WinMessages;
using System.Diagnostics;

namespace vdxFcnv
{
    public static class ConversionUtilities
    {
        #region Modules
        /// <summary>
        /// Signature of the native export that builds an image definition from OLE bytes; the
        /// document crosses as a COM interface and the result comes back as a plain COM object that
        /// the caller casts.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        private delegate object OleBytesToImageBytesFunc([MarshalAs(UnmanagedType.Interface)]object document, IByteArray dxfbytes, double width, double height);

        /// <summary>
        /// Loads the library only when the file exists; a missing file or any exception during
        /// loading yields a zero handle, which callers report as missing libraries.
        /// </summary>
        private static nint LoadModuleLibrary(string filename)
        {
            try
            {
                if (System.IO.File.Exists(filename))
                {
                    return Kernel32.LoadLibrary(filename);
                }
            }
            catch { };
            return IntPtr.Zero;
        }

        /// <summary>
        /// Cached handle of the DWG converter library; zero means it is not loaded yet or every
        /// earlier attempt failed, so each call retries until one succeeds, and the handle is never
        /// freed here.
        /// </summary>
        static nint DwgModuleNew = IntPtr.Zero;
        private static nint GetNewDwgModule() 
        {
            if (DwgModuleNew != IntPtr.Zero)
                return DwgModuleNew;
            // Picks the 64-bit build when pointers are 8 bytes, so the file name follows the
            // bitness of the running process.
            string dwgDllName = "xFiles" + (IntPtr.Size == 8 ? "64" : "") + ".dll";
            string path = global::VectorDraw.Serialize.Activator.GetAssemplyPath();
            DwgModuleNew = LoadModuleLibrary(path + System.IO.Path.DirectorySeparatorChar + dwgDllName);
            // Falls back to an x64 or x86 subfolder beside the assembly path when the library is
            // not found directly in that path.
            if (DwgModuleNew == IntPtr.Zero)
                DwgModuleNew = LoadModuleLibrary(path + System.IO.Path.DirectorySeparatorChar + (IntPtr.Size == 8 ? "x64" : "x86") +
                System.IO.Path.DirectorySeparatorChar + dwgDllName);
            return DwgModuleNew;
        }

        /// <summary>
        /// Cached handle of the DGN converter library, with the same retry-until-loaded behaviour
        /// as the DWG handle.
        /// </summary>
        static nint DgnModuleNew = IntPtr.Zero;
        private static nint GetDgnModuleNew() 
        {
            if (DgnModuleNew != IntPtr.Zero)
                return DgnModuleNew;
            string name = "vddgn";
            // Starts as a bare file name, so when neither folder below holds the file, LoadLibrary
            // resolves it through the normal Windows search order.
            string dgnDllName = name + ".dll";
            System.Reflection.Assembly execAssembly = typeof(global::VectorDraw.Serialize.Activator).Assembly;
            System.Reflection.AssemblyName assemblyName = execAssembly.GetName();
            // The code base is a URI whose LocalPath leaves out any part after a '#', so the
            // fragment is appended back before the directory is taken.
            Uri codeBaseUrl = new Uri(assemblyName.CodeBase);
            string exeRoot = Path.GetDirectoryName(codeBaseUrl.LocalPath + codeBaseUrl.Fragment);
            if (File.Exists(exeRoot + Path.DirectorySeparatorChar + name + ".dll"))
                dgnDllName = exeRoot + Path.DirectorySeparatorChar + name + ".dll";
            else
            {
                string tmpPath = global::VectorDraw.Serialize.Activator.GetAssemplyPath();
                if (File.Exists(tmpPath + Path.DirectorySeparatorChar + name + ".dll"))
                    dgnDllName = tmpPath + Path.DirectorySeparatorChar + name + ".dll";
            }
            try
            {
                DgnModuleNew = Kernel32.LoadLibrary(dgnDllName);
            }
            catch { }
            return DgnModuleNew;
        }
        #endregion


        /// <summary>
        /// Returns true as soon as any sign of an installed conversion component is found. It
        /// checks, in order, whether the entry assembly matches a registered root, then the
        /// registered converter application paths, then folders holding a qualifying td_root
        /// library. Every conversion method calls it first, and nothing is cached, so the registry
        /// and disk are probed on each call.
        /// </summary>
        public static bool Validate()
        {
            try
            {
                // GetEntryAssembly can be null, for example when called from an unmanaged host,
                // and then the root comparison is skipped.
                System.Reflection.Assembly execAssembly = System.Reflection.Assembly.GetEntryAssembly();
                if (execAssembly != null)
                {
                    Uri exeCodeBaseUrl = new Uri(execAssembly.GetName().CodeBase);
                    string root = VectorDraw.Professional.Utilities.vdGlobals.getuservalue(Microsoft.Win32.Registry.CurrentUser, "ddroot_vd", "");
                    // The per-user value wins; the machine-wide value is read only when the user
                    // value is empty.
                    if (root == "")
                        root = VectorDraw.Professional.Utilities.vdGlobals.getuservalue(Microsoft.Win32.Registry.LocalMachine, "ddroot_vd", "");
                    if (root != "")
                    {
                        Uri rootPath = new Uri(root);
                        // Case-insensitive comparison of local paths, so the executable's own path
                        // must equal the registered root.
                        if (String.Compare(exeCodeBaseUrl.LocalPath, rootPath.LocalPath, true) == 0)
                            return true;
                    }
                }
            }
            catch { }

            // Tries the version 6 value in the machine and then user hive, then the plain value in
            // the user and then machine hive; any value naming an existing file passes.
            string filename = "";
            filename = VectorDraw.Professional.Utilities.vdGlobals.getuservalue(Microsoft.Win32.Registry.LocalMachine,  "DrawingConvertAppPath6", "");
            if (filename != null && filename != "" && File.Exists(filename))
                return true;

            filename = VectorDraw.Professional.Utilities.vdGlobals.getuservalue(Microsoft.Win32.Registry.CurrentUser, "DrawingConvertAppPath6", "");
            if (filename != null && filename != "" && File.Exists(filename))
                return true;

            filename = VectorDraw.Professional.Utilities.vdGlobals.getuservalue(Microsoft.Win32.Registry.CurrentUser, "DrawingConvertAppPath", "");
            if (filename != null && filename != "" && File.Exists(filename))
                return true;

            filename = VectorDraw.Professional.Utilities.vdGlobals.getuservalue(Microsoft.Win32.Registry.LocalMachine, "DrawingConvertAppPath", "");
            if (filename != null && filename != "" && File.Exists(filename))
                return true;

            string root2 = "";
          
            // Any exception from the registry or path access in the folder probes ends validation
            // with false instead of reaching the caller.
            try
            {
                root2 = VectorDraw.Professional.Utilities.vdGlobals.getuservalue(Microsoft.Win32.Registry.CurrentUser, "ddroot", "");
                if (ISFileExist(root2))
                    return true;
                root2 = VectorDraw.Professional.Utilities.vdGlobals.getuservalue(Microsoft.Win32.Registry.LocalMachine, "ddroot", "");
                if (ISFileExist(root2))
                    return true;
                // After the two registered roots, probes the executable's folder and then the
                // folder of the VectorDraw.Serialize assembly.
                root2 = Path.GetDirectoryName(
                System.Windows.Forms.Application.ExecutablePath);
                if (ISFileExist(root2))
                    return true;
                System.Reflection.Assembly execAssembly2 = typeof(VectorDraw.Serialize.Activator).Assembly;
                System.Reflection.AssemblyName assemblyName2 = execAssembly2.GetName();
                Uri codeBaseUrl2 = new Uri(assemblyName2.CodeBase);
                root2 = Path.GetDirectoryName(codeBaseUrl2.LocalPath + codeBaseUrl2.Fragment);
                if (ISFileExist(root2))
                    return true;
            }
            catch { }
            return false;
        }
        /// <summary>
        /// Looks in a folder for td_root*.dll libraries whose version resource names an accepted
        /// product; a null or blank path falls back to the current directory.
        /// </summary>
        private static bool ISFileExist(string path)
        {
            if (path == null)
                path = "";
            path = path.Trim();
            if (path == "")
                path = System.Environment.CurrentDirectory;
            //path may points of file. so use GetDirectoryName
            try
            {
                // Appending a separator makes GetDirectoryName return the folder itself, e.g.
                // C:\a\b becomes C:\a\b\ and then C:\a\b; a path with invalid characters throws
                // and counts as not found.
                path = System.IO.Path.GetDirectoryName(path + System.IO.Path.DirectorySeparatorChar);
            }
            catch
            {
                return false;
            }
            if (!System.IO.Directory.Exists(path))
                return false;
            // Only the top level of the folder is searched, not subfolders.
            string[] fileNames = System.IO.Directory.GetFiles(path, "td_root*.dll", System.IO.SearchOption.TopDirectoryOnly);
            foreach (string fileName in fileNames)
            {
                System.Diagnostics.FileVersionInfo versionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(fileName);
                // Product names are first compared case-insensitively against two exact names,
                // then accepted by a case-sensitive substring test.
                if (string.Compare(versionInfo.ProductName, "DWGdirect", true) == 0)
                    return true;
                if (string.Compare(versionInfo.ProductName, "Teigha™ for .dwg files", true) == 0)
                    return true;
                if (versionInfo.ProductName.IndexOf("Teigha") > -1)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Serializes the document through the native SaveToMemory export into a new MemoryStream,
        /// as DXF when asDxf is true. It returns null when validation fails, the library or export
        /// is missing, the export returns a zero handle, or an exception occurs. Only failed
        /// validation, a missing library and exceptions raise a document error.
        /// </summary>
        public static MemoryStream SaveToMemoryStream(vdDocument document, Boolean asDxf)
        {
            if (!ConversionUtilities.Validate())
            {
                document.RaiseGenericError("vdDocument.Save", "FileUnsupported File Format");
                return null;
            }
            nint module = IntPtr.Zero;
            module = GetNewDwgModule();
            if (module == IntPtr.Zero)
            {
                document.RaiseGenericError("vdDocument.Save", "Missing Libraries");
                return null;
            }
            nint procAddress = Kernel32.GetProcAddress(module, "SaveToMemory");
            // A missing export returns null without raising an error, unlike a missing library.
            if (procAddress == IntPtr.Zero) return null;

            SaveToMemoryDelegate saveToMemoryFunc = (SaveToMemoryDelegate)Marshal.GetDelegateForFunctionPointer(
                procAddress, typeof(SaveToMemoryDelegate));
            try
            {
                byte[] databytes = null;
                nint ptr = IntPtr.Zero;
                ptr = saveToMemoryFunc.Invoke(document, asDxf);
                if (ptr == IntPtr.Zero)
                    return null;
                // The bytes are copied out of the global memory handle before it is freed, so the
                // returned stream holds only managed data.
                databytes = Kernel32.HandleToBytes(ptr);
                Kernel32.GlobalFree(ptr);
                return new System.IO.MemoryStream(databytes);
            }
            catch (Exception ex)
            {
                document.RaiseGenericError("vdDocument.Save", ex.Message);
            }
            return null;
        }
        /// <summary>
        /// Reads the whole stream from its start into a byte array and passes it to the native
        /// LoadFromMemory export, which fills the given document; the stream is left positioned
        /// where reading stopped.
        /// </summary>
        public static bool LoadFromStream(vdDocument document, Stream stream)
        {
            if (!ConversionUtilities.Validate())
            {
                document.RaiseGenericError("vdDocument.Open", "FileUnsupported File Format");

                return false;
            }
            nint module = IntPtr.Zero;
            module = GetNewDwgModule();
            if (module == IntPtr.Zero)
            {
                document.RaiseGenericError("vdDocument.Open", "Missing Libraries");
                return false;
            }
            nint procAddress = Kernel32.GetProcAddress(module, "LoadFromMemory");
            if (procAddress == IntPtr.Zero) return false;

            LoadFromMemoryDelegate loadFromMemoryFunc = (LoadFromMemoryDelegate) Marshal.GetDelegateForFunctionPointer(
                procAddress, typeof(LoadFromMemoryDelegate));
            try
            {

                // A null stream returns false without an error, but only after the validation,
                // module and export checks above have run.
                if (stream == null) return false;
                int Length = (int)stream.Length;
                // Seeking to the start means content the caller has already read is included; a
                // stream that cannot seek throws here, and that is reported as a document error.
                stream.Seek(0, SeekOrigin.Begin);
                byte[] bytes = new byte[Length];
                int read = 0, n;
                while (read < Length && (n = stream.Read(bytes, read, Length - read)) > 0)
                    read += n;
                return loadFromMemoryFunc.Invoke(document, bytes, read);
            }
            catch (Exception ex)
            {
                document.RaiseGenericError("vdDocument.Open", ex.Message);
            }
            return false;
        }
        /// <summary>
        /// The byte array and its length are passed separately because the marshalled array carries
        /// no length of its own.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate Boolean LoadFromMemoryDelegate([MarshalAs(UnmanagedType.Interface)]Object document, byte[] satData, int length);

        /// <summary>
        /// Returns a global memory handle holding the serialized drawing, or zero on failure; the
        /// caller copies and frees it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate IntPtr SaveToMemoryDelegate([MarshalAs(UnmanagedType.Interface)]Object document, bool asDxf);

        /// <summary>
        /// File-based DWG open, save and export signatures, all taking the file name as a BSTR.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate Boolean DwgToDocument([MarshalAs(UnmanagedType.Interface)] Object document, [MarshalAs(UnmanagedType.BStr)] string filename);
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate Boolean DocumentToDwg([MarshalAs(UnmanagedType.Interface)] Object document, [MarshalAs(UnmanagedType.BStr)] string filename);
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate Boolean Export([MarshalAs(UnmanagedType.Interface)] Object document, [MarshalAs(UnmanagedType.BStr)] string filename);

        /// <summary>
        /// The DGN signatures take the VDrawI5 interface document, the file name with default
        /// string marshalling, and a raw function pointer for progress callbacks.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate Boolean DgnToDocument([MarshalAs(UnmanagedType.Interface)] VDrawI5.vdDocument document, string filename, nint percent);
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate Boolean DocumentToDgn([MarshalAs(UnmanagedType.Interface)] VDrawI5.vdDocument document, string filename, nint percent);

        /// <summary>
        /// Loads the named file into the document through the native OpenDwg export, with the same
        /// validation and module checks as the stream methods.
        /// </summary>
        public static bool OpenDwg(vdDocument document, string filename)
        {
            if (!ConversionUtilities.Validate())
            {
                document.RaiseGenericError("vdDocument.Open", "FileUnsupported File Format");
                return false;
            }

            nint module = IntPtr.Zero;
            module = GetNewDwgModule();

            if (module == IntPtr.Zero)
            {
                document.RaiseGenericError("vdDocument.Open", "Missing Libraries");
                return false;
            }
            nint procAddress = Kernel32.GetProcAddress(module, "OpenDwg");
            if (procAddress == IntPtr.Zero) return false;

            DwgToDocument dwgFunc = (DwgToDocument)Marshal.GetDelegateForFunctionPointer(
                procAddress, typeof(DwgToDocument));
            bool result = false;
            try
            {
                // The native result is returned as is; a false result from the module raises no
                // document error.
                result = dwgFunc(document, filename);
            }
            catch (Exception ex)
            {
                document.RaiseGenericError("vdDocument.Open", ex.Message);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Writes the document to the named file through the native SaveDwg export, with the same
        /// validation, module lookup and error reporting as OpenDwg.
        /// </summary>
        public static  bool SaveDwg(vdDocument document, string filename)
        {
            if (!ConversionUtilities.Validate())
            {
                document.RaiseGenericError("vdDocument.Save", "FileUnsupported File Format");
                return false;
            }
            nint module = IntPtr.Zero;
            module = GetNewDwgModule();
            if (module == IntPtr.Zero)
            {
                document.RaiseGenericError("vdDocument.Save", "Missing Libraries");
                return false;
            }
            nint procAddress = Kernel32.GetProcAddress(module, "SaveDwg");
            if (procAddress == IntPtr.Zero) return false;

            DocumentToDwg dwgFunc = (DocumentToDwg)Marshal.GetDelegateForFunctionPointer(
                procAddress, typeof(DocumentToDwg));
            bool result = false;
            try
            {
                result = dwgFunc(document, filename);
            }
            catch (Exception ex)
            {
                document.RaiseGenericError("vdDocument.Save", ex.Message);
                result = false;
            }
            return result;
        }
         
        /// <summary>
        /// Point, normal and direction go as separate doubles and colors as 32-bit integers, so the
        /// native side receives only scalars; the result is a global memory handle.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate IntPtr ToleranceDataToProxyFunc(string text,
            double px, double py, double pz,
            double vx, double vy, double vz,
            double dx, double dy, double dz,
            int TextColor, double TextHeight, double ScaleFactor,
            int DimLineColor);

        /// <summary>
        /// Builds proxy record bytes for a tolerance entity by flattening the point, vectors and
        /// colors into scalars for the native call. Unlike the document methods it raises no
        /// errors: every failure, exceptions included, returns null.
        /// </summary>
        public static byte[] ToleranceDataToProxyRecords(string text,
          gPoint inspt, Vector normal, Vector direction, vdColor TextColor,
          double TextHeight, double ScaleFactor, vdColor DimLineColor)
        {
            if (!ConversionUtilities.Validate())
                return null;

            nint module = IntPtr.Zero;
            module = GetNewDwgModule();
            if (module == IntPtr.Zero) return null;
            nint procAddress = Kernel32.GetProcAddress(module, "ToleranceDataToProxy");
            if (procAddress == IntPtr.Zero) return null;
            ToleranceDataToProxyFunc toleranceFunc = (ToleranceDataToProxyFunc)Marshal.GetDelegateForFunctionPointer(
                procAddress, typeof(ToleranceDataToProxyFunc));

            byte[] data = null;
            nint ptr = IntPtr.Zero;
            try
            {
                ptr = toleranceFunc(
                  text, inspt.x, inspt.y, inspt.z,
                  normal.x, normal.y, normal.z,
                  direction.x, direction.y, direction.z,
                  TextColor.ToInt32(), TextHeight, ScaleFactor, DimLineColor.ToInt32());
                if (ptr == IntPtr.Zero) return null;
                data = Kernel32.HandleToBytes(ptr);
                Kernel32.GlobalFree(ptr);
            }
            catch
            {
                data = null;
            }
            return data;
        }
 
        /// <summary>
        /// Asks the native module to turn OLE bytes into an image definition for the document at
        /// the given width and height; the result is cast with 'as', so an object that is not a
        /// vdImageDef also gives null.
        /// </summary>
        public static vdImageDef OleBytesToImageBytes(vdDocument document,
            ByteArray dxfbytes, double width, double height)
        {
            Object imageDef = null;
            if (!ConversionUtilities.Validate())
                return null;

            nint module = IntPtr.Zero;
            module = GetNewDwgModule();
            if (module == IntPtr.Zero) return null;
            nint procAddress = Kernel32.GetProcAddress(module, "OleBytesToImageBytes");
            if (procAddress == IntPtr.Zero) return null;
            OleBytesToImageBytesFunc oleToBytes = (OleBytesToImageBytesFunc)
                Marshal.GetDelegateForFunctionPointer(
                procAddress, typeof(OleBytesToImageBytesFunc));
            try
            {
                imageDef = oleToBytes(document, dxfbytes, width, height);
            }
            catch
            {
                imageDef = null;
            }
            return imageDef as vdImageDef;
        }

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate Boolean OleBytesFromImageBytesFunc(IvdImage image, IByteArray dxfbytes);

        /// <summary>
        /// Lets the native export fill a new ByteArray from the image; a false result or an
        /// exception discards the array and returns null.
        /// </summary>
        public static ByteArray OleBytesFromImageBytes(vdImage image)
        {
            ByteArray dxfbytes = null;
            if (!ConversionUtilities.Validate())
                return null;
            nint module = IntPtr.Zero;
            module = GetNewDwgModule();
            if (module == IntPtr.Zero) return null;
            nint procAddress = Kernel32.GetProcAddress(module, "OleBytesFromImageBytes");
            if (procAddress == IntPtr.Zero) return null;
            OleBytesFromImageBytesFunc oleBytesFunc = (OleBytesFromImageBytesFunc)
                Marshal.GetDelegateForFunctionPointer(
                procAddress, typeof(OleBytesFromImageBytesFunc));

            try
            {
                // Created inside the try, so a failed call leaves the caller with null rather than
                // a partly filled array.
                dxfbytes = new ByteArray();
                bool binteropdll =  oleBytesFunc(image, dxfbytes);
                if (!binteropdll)
                    dxfbytes = null;
            }
            catch
            {
                dxfbytes = null;
            }
            return dxfbytes;
        }

        /// <summary>
        /// Takes the joined SAT text and its byte count and returns a global memory handle to the
        /// proxy records.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate IntPtr ACISDataToProxyFunc(byte[] satData, int length);

        /// <summary>
        /// Joins the ACIS lines into one buffer, ending each line with a carriage return and line
        /// feed, then converts the buffer through the native ACISDataToProxy export.
        /// </summary>
        public static byte[] AcisDataToProxyRecords(vdArray<byte[]> data)
        {
            if (!ConversionUtilities.Validate())
                return null;
            int length = 0;
            // Each line needs two extra bytes for its terminator; e.g. lines of 3 and 5 bytes give
            // 3+2+5+2 = 14 bytes.
            foreach (byte[] bytes in data)
                length += bytes.Length + 2;
            byte[] satData = new byte[length];
            // The length counter is reused as the write position, and after the loop it equals
            // satData.Length.
            length = 0;
            foreach (byte[] bytes in data)
            {
                foreach (byte b in bytes)
                {
                    satData[length] = b;
                    length++;
                }
                // 13 and 10 are the carriage return and line feed bytes.
                satData[length] = 13;
                length++;
                satData[length] = 10;
                length++;
            }
            // The buffer is built before the module is loaded, so an empty list still reaches the
            // native call with a zero-length array.
            nint module = IntPtr.Zero;
            module = GetNewDwgModule();
            if (module == IntPtr.Zero) return null;
            nint procAddress = Kernel32.GetProcAddress(module, "ACISDataToProxy");
            if (procAddress == IntPtr.Zero) return null;
            ACISDataToProxyFunc acisFunc = (ACISDataToProxyFunc)Marshal.GetDelegateForFunctionPointer(
                procAddress, typeof(ACISDataToProxyFunc));

            byte[] databytes = null;
            nint ptr = IntPtr.Zero;
            try
            {
                ptr = acisFunc(satData, satData.Length);
                if (ptr == IntPtr.Zero) return null;
                databytes = Kernel32.HandleToBytes(ptr);
                Kernel32.GlobalFree(ptr);
            }
            catch
            {
                databytes = null;
            }
            return databytes;
        }

        /// <summary>
        /// Writes the document to the named file through the DwfExport export of the DWG module;
        /// failures and exceptions return false without raising document errors.
        /// </summary>
        public static Boolean ExportSVG_DWF(string FileName, vdDocument doc, Delegate Percent)
        {
            if (!ConversionUtilities.Validate())
                return false;
            nint module = IntPtr.Zero;
            module = GetNewDwgModule();
            string functionName = "DwfExport";
            if (module == IntPtr.Zero) return false;
            nint procAddress = Kernel32.GetProcAddress(module, functionName);
            if (procAddress == IntPtr.Zero) return false;

            Export saveFunc = (Export)Marshal.GetDelegateForFunctionPointer(
                procAddress, typeof(Export));
            bool result = false;
            try
            {
                result = saveFunc(doc, FileName);
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Loads a DGN file through the separate DGN module. The document is wrapped in a
        /// cvdDocument so the native side receives the VDrawI5 interface. The Percent delegate is
        /// turned into a function pointer for progress reports.
        /// </summary>
        public static bool OpenDgn(vdDocument document, string filename, Delegate Percent)
        {
            if (!ConversionUtilities.Validate())
            {
                document.RaiseGenericError("vdDocument.Open", "FileUnsupported File Format");
                return false;
            }
            nint module = IntPtr.Zero;
            module = GetDgnModuleNew();
            if (module == IntPtr.Zero)
            {
                document.RaiseGenericError("vdDocument.Open", "Missing Libraries");
                return false;
            }
            nint procAddress = Kernel32.GetProcAddress(module, "OpenDgn");
            if (procAddress == IntPtr.Zero) return false;

            DgnToDocument dgnFunc = (DgnToDocument)Marshal.GetDelegateForFunctionPointer(
                procAddress, typeof(DgnToDocument));

            // GetFunctionPointerForDelegate throws on a null delegate, and this runs outside the
            // try, so that exception goes to the caller instead of the document error event.
            nint percentPtr = Marshal.GetFunctionPointerForDelegate(Percent);
            bool result = false;
            try
            {
                VdrawPro5.cvdDocument cvdDoc = new VdrawPro5.cvdDocument(document);
                VDrawI5.vdDocument interfaceDoc = cvdDoc;
                result = dgnFunc(interfaceDoc, filename, percentPtr);
                // The document is updated only after a successful load.
                if (result)
                    document.Update();
            }
            catch (Exception ex)
            {
                document.RaiseGenericError("vdDocument.Open", ex.Message);
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Writes the document to a DGN file through the same wrapper and progress pointer as
        /// OpenDgn; no update follows because the document is only read.
        /// </summary>
        public static bool SaveDgn(vdDocument document, string filename, Delegate Percent)
        {
            if (!ConversionUtilities.Validate())
            {
                document.RaiseGenericError("vdDocument.Save", "FileUnsupported File Format");
                return false;
            }
            nint module = IntPtr.Zero;
            module = GetDgnModuleNew();
            if (module == IntPtr.Zero)
            {
                document.RaiseGenericError("vdDocument.Save", "Missing Libraries");
                return false;
            }
            nint procAddress = Kernel32.GetProcAddress(module, "SaveDgn");
            if (procAddress == IntPtr.Zero) return false;

            DocumentToDgn dgnFunc = (DocumentToDgn)Marshal.GetDelegateForFunctionPointer(
                procAddress, typeof(DocumentToDgn));
             
            // As in OpenDgn, a null Percent throws here, before the try, so the exception reaches
            // the caller.
            nint percentPtr = Marshal.GetFunctionPointerForDelegate(Percent);
            bool result = false;
            try
            {
                VdrawPro5.cvdDocument cvdDoc = new VdrawPro5.cvdDocument(document);
                VDrawI5.vdDocument interfaceDoc = cvdDoc;
                result = dgnFunc(interfaceDoc, filename, percentPtr);
            }
            catch (Exception ex)
            {
                document.RaiseGenericError("vdDocument.Save", ex.Message);
                result = false;
            }
            return result;
        }
    }
}
