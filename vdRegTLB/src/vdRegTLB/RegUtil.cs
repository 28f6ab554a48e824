/*
 * Registers and unregisters COM components from the console in three ways: .NET assemblies through
 * RegistrationServices, with an optional exported type library; type library files through
 * LoadTypeLibEx and RegisterTypeLib; and native DLLs by calling their exported DllRegisterServer
 * or DllUnregisterServer. Each of these public methods first resolves the bare file name through
 * FindFile against a semicolon-separated search path, prints a progress line, and usually ends by
 * printing "[Succeed]" or "[Failed]" and returning the matching bool. Exceptions are caught inside
 * each method, so failures show up only in that result and the console text. No state is kept
 * between calls.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;

namespace vdRegTLB
{
    static class RegUtil
    {
        /// Return Type: HRESULT->LONG->int
        [DllImportAttribute("ole32.dll", EntryPoint = "OleInitialize", CharSet = CharSet.Ansi)]
        private static extern int OleInitialize(System.IntPtr pvReserved);

        /// Return Type: void
        [DllImportAttribute("ole32.dll", EntryPoint = "OleUninitialize", CharSet = CharSet.Ansi)]
        private static extern void OleUninitialize();

        /// Return Type: FARPROC->int (function pointer)
        ///hModule: HMODULE->HINSTANCE->HINSTANCE__*
        ///lpProcName: LPCSTR->CHAR*
        [DllImportAttribute("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi)]
        private static extern System.IntPtr GetProcAddress(System.IntPtr hModule, [In()] [MarshalAs(UnmanagedType.LPStr)] string lpProcName);

        /// Return Type: HMODULE->HINSTANCE->HINSTANCE__*
        [DllImportAttribute("kernel32.dll", EntryPoint = "LoadLibrary", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern System.IntPtr LoadLibrary([In()] [MarshalAs(UnmanagedType.LPTStr)] string libFilename);

        /// Return Type: BOOL->int
        ///hModule: HMODULE->HINSTANCE->HINSTANCE__*
        [DllImportAttribute("kernel32.dll", EntryPoint = "FreeLibrary", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern System.IntPtr FreeLibrary([In()] System.IntPtr hModule);

        /// Return Type: HRESULT->LONG->int
        ///libID: REFGUID->GUID*
        ///wVerMajor: WORD->unsigned short
        ///wVerMinor: WORD->unsigned short
        ///lcid: LCID->DWORD->unsigned int
        ///syskind: SYSKIND
        [DllImport("oleaut32.dll", EntryPoint = "UnRegisterTypeLib", CharSet = CharSet.Auto, PreserveSig=true)]
        static extern int UnRegisterTypeLib(
            [In()] ref System.Guid libID,
            short wVerMajor,
            short wVerMinor,
            int lcid,
            System.Runtime.InteropServices.ComTypes.SYSKIND syskind);

        /// Return Type: HRESULT->LONG->int
        ///szFile: LPCOLESTR->OLECHAR*
        ///regKind: REGKIND
        ///TypeLib: ITypeLib**
        [DllImportAttribute("oleaut32.dll", EntryPoint = "LoadTypeLibEx", CharSet = CharSet.Auto,PreserveSig=true)]
        private static extern int LoadTypeLibEx(
            [In()] [MarshalAs(UnmanagedType.LPTStr)] string strTypeLibName, REGKIND regKind,
            [Out()] out ITypeLib TypeLib);


        /// Return Type: HRESULT->LONG->int
        ///szFile: LPCOLESTR->OLECHAR*
        [DllImportAttribute("oleaut32.dll", EntryPoint = "RegisterTypeLib", CharSet = CharSet.Auto, PreserveSig=true)]
        private static extern int RegisterTypeLib(
            [In()][MarshalAs(UnmanagedType.Interface)] ITypeLib TypeLib,
            [In()] [MarshalAs(UnmanagedType.LPTStr)] string szFullPath,
            [In()][MarshalAs(UnmanagedType.LPTStr)] string szHelpDirs);

        /// REGKIND_registration flags
        internal enum REGKIND
        {
            REGKIND_DEFAULT = 0,
            REGKIND_REGISTER = 1,
            /// <summary>
            /// REGKIND_NONE is what the type library methods pass to LoadTypeLibEx, so loading a
            /// file does not register it; RegisterTLB then registers it explicitly with
            /// RegisterTypeLib.
            /// </summary>
            REGKIND_NONE = 2,
        }

        /// <summary>
        /// Marshal.GetDelegateForFunctionPointer needs a delegate type, and these two match the
        /// exported no-argument functions that return an HRESULT.
        /// </summary>
        private delegate int DllRegisterServerDelegate();

        /// Return Type: HRESULT->LONG->int
        private delegate int DllUnRegisterServerDelegate();


        /// <summary>
        /// Only the file name part of filename is used, and any directory it carries is dropped.
        /// Each non-blank entry of SupportPath is trimmed, joined with that name, and the first
        /// path that exists is returned in full form. Example: "C:\x\a.dll" with "bin; ;lib" tries
        /// "bin\a.dll", skips the blank entry, then tries "lib\a.dll". Relative entries resolve
        /// against the current directory. When nothing matches, including for an empty SupportPath,
        /// the result is null.
        /// </summary>
        public static string FindFile(string filename, string SupportPath)
        {
            FileInfo fi = null;
            string origfilename = Path.GetFileName(filename);
            string[] folders = SupportPath.Split(';');
            string folder = "";

            for(int i=0;i< folders.GetLength(0);i++)
            {
                 folder = folders[i];
                    folder = folder.Trim();
                    if (folder != "")
                    {
                        folder += Path.DirectorySeparatorChar;
                        folder += origfilename;
                        try
                        {
                            // FileInfo throws on malformed paths. The exception is ignored, and fi
                            // then still holds null or an earlier candidate that did not exist, so
                            // the check below does not match.
                            fi = new FileInfo(folder);
                        }
                        catch { }

                        if (fi != null && fi.Exists)
                            return fi.FullName;
                    }
            }
            return null;
        }

        #region  Assembly registration using RegistrationServices
        /// <summary>
        /// With ComImport and IUnknown-based layout, methods map to vtable slots in declaration
        /// order. The parameterless entries only keep SaveAllChanges in its slot; it is the only
        /// member this code calls.
        /// </summary>
        [ComImport, ComVisible(false), Guid("00020406-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface UCOMICreateITypeLib
        {
            void CreateTypeInfo();
            void SetName();
            void SetVersion();
            void SetGuid();
            void SetDocString();
            void SetHelpFileName();
            void SetHelpContext();
            void SetLcid();
            void SetLibFlags();
            void SaveAllChanges();
        }

        /// <summary>
        /// This is the notification sink passed to ConvertAssemblyToTypeLib. It prints every
        /// exporter message except the per-type conversion notices. ResolveRef returns null, so it
        /// supplies no type library for referenced assemblies.
        /// </summary>
        private class ConversionEventHandler : ITypeLibExporterNotifySink
        {
            public void ReportEvent(ExporterEventKind eventKind, int eventCode, string eventMsg)
            {
                if (eventKind != ExporterEventKind.NOTIF_TYPECONVERTED)
                {
                    Console.Out.WriteLine(eventMsg);
                }
            }

            public object ResolveRef(System.Reflection.Assembly asm)
            {
                return null;
            }
        }

        /// <summary>
        /// Success counts the requested operations that are still outstanding. It starts at one for
        /// register and one for createTlb, and each operation that succeeds subtracts one, so the
        /// result is true only when the count reaches 0. Example: both flags true gives 2;
        /// registration succeeds, making 1; type library creation fails, so it stays 1 and
        /// "[Failed]" is printed.
        /// </summary>
        public static bool RegisterAssembly(string filename, bool register, bool codebase, bool createTlb, string SupportPath)
        {
            int Success = 0;
            if (register) Success++;
            if (createTlb) Success++;

            
            string found_filename = FindFile(filename, SupportPath);
            string strMessage = "Register = {0} codebase = {1} createTlb = {2} FileName = {3}";
            // The message shows the name as given, not the path FindFile resolved.
            strMessage = String.Format(strMessage, register, codebase, createTlb, filename);
            Console.Out.WriteLine(strMessage);
            if (found_filename != null)
            {
                try
                {
                    // Load the assembly
                    Assembly classAssembly = Assembly.LoadFrom(found_filename);

                    RegistrationServices registration = new RegistrationServices();
	                // With codebase set, RegistrationServices also records the assembly's file
	                // location in the registry entries it writes.
	                AssemblyRegistrationFlags flags = codebase ? AssemblyRegistrationFlags.SetCodeBase : AssemblyRegistrationFlags.None;

	                if (classAssembly != null)
	                {
		                if (register)
		                {
			                if (registration.RegisterAssembly(classAssembly,flags))
			                {
				                Success--;
							}
							else
							{
				                Console.Out.WriteLine("Registering assebly Failed");
							}
		                }

    		            if (createTlb)
		                {
                            // Need to create a converter for resolving types exported and notification
			                TypeLibConverter conv = new TypeLibConverter();
			                ConversionEventHandler cvtEventHandler = new ConversionEventHandler();

			                // Save the assembly with .tlb file extension
			                found_filename = Path.GetDirectoryName(found_filename) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(found_filename) + ".tlb";

                            // ConvertAssemblyToTypeLib returns an object. It is cast to the
                            // interface declared above because the library is written to
                            // found_filename only when SaveAllChanges is called.
                            UCOMICreateITypeLib ct = (UCOMICreateITypeLib)conv.ConvertAssemblyToTypeLib(classAssembly, found_filename, TypeLibExporterFlags.ExportAs32Bit, cvtEventHandler);

			                // Save the type library
                            if (ct != null )
			                {
				                ct.SaveAllChanges();
				                Success--;
                            }
							else
							{
			                    Console.Out.WriteLine("Creating Type Library Failed");
							}
		                }
	                }
	                else
	                {
		                Console.Out.WriteLine("Assembly can not be loaded.");
	                }
                }
                catch { }
            }
            else
            {
                Console.Out.WriteLine("File not found.");
            }
            if ( Success == 0 )
				Console.Out.WriteLine("[Succeed]");
			else
				Console.Out.WriteLine("[Failed]");

            return Success == 0;
        }

        public static bool UnRegisterAssembly(string filename, bool removeTlb, string SupportPath)
        {
            // Success needs UnregisterAssembly to return true. The optional .tlb deletion comes
            // only after that, and a failed deletion does not change the result.
            string found_filename = FindFile(filename, SupportPath);

            if (found_filename == null)
            {
                Console.Out.WriteLine("Failed UnRegistering assebly " + filename + " File not found");
                return false;
            }

            Console.Out.WriteLine("UnRegistering assebly " + found_filename);
            try
            {
                // Load the assembly
                Assembly classAssembly = Assembly.LoadFrom(found_filename);

                RegistrationServices registration = new RegistrationServices();

                if (classAssembly != null)
                {
                    if (registration.UnregisterAssembly(classAssembly))
                    {
						if (removeTlb)
						{
							found_filename = Path.GetDirectoryName(found_filename) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(found_filename) + ".tlb";

							try
							{
								// File.Delete does not throw when the file is already absent.
								// Other errors, such as access denied, are swallowed by the
								// surrounding catch.
								File.Delete(found_filename);
							}
							catch { }
						}
                        Console.Out.WriteLine("[Succeed]");
                        return true;
                    }
                }
            }
            catch { }
            Console.Out.WriteLine("[Failed]");
            return false;
        }
        #endregion


        #region Type library registration using RegisterTypeLib API

        public static bool RegisterTLB(string tlbname, string SupportPath)
        {
            // The library is loaded without registration and then registered with its full path.
            // The file's own directory is passed as the help directory. Only an HRESULT of 0 from
            // RegisterTypeLib counts as success.
            string found_filename = FindFile(tlbname, SupportPath);
            if (found_filename == null )
            {
                Console.Out.WriteLine("Failed Registering Type library " + tlbname);
                return false;
            }

            Console.Out.WriteLine("Registering Type library " + found_filename);

            int retval = -1;
            try
            {
                ITypeLib TLB = null;
                // The HRESULT from LoadTypeLibEx is overwritten below. Whether loading worked is
                // judged only by TLB being non-null.
                retval = LoadTypeLibEx(found_filename, RegUtil.REGKIND.REGKIND_NONE, out TLB);
                if (TLB != null)
                {
                    retval = RegisterTypeLib(TLB, found_filename, Path.GetDirectoryName(found_filename));
                    if (retval == 0)
                    {
                        Console.Out.WriteLine("[Succeed]");
                        return true;
                    }
                }
            }catch { }

            Console.Out.WriteLine("[Failed]");
            return false;
        }

        public static bool UnRegisterTLB(string tlbname, string SupportPath)
        {
            // The GUID, version numbers, LCID and syskind passed to UnRegisterTypeLib are read
            // from the file itself. So the file must still be present and must describe the
            // registration being removed.
            string found_filename = FindFile(tlbname, SupportPath);
            if (found_filename == null)
            {
                Console.Out.WriteLine("Failed UnRegistering Type library " + tlbname);
                return false;
            }

            Console.Out.WriteLine("UnRegistering Type library " + found_filename);

            bool retval = false;
            int ret = -1;
            ITypeLib TLB = null;
            IntPtr pAttr = IntPtr.Zero;

            try
            {
                ret = LoadTypeLibEx(found_filename, RegUtil.REGKIND.REGKIND_NONE, out TLB);
                if (TLB != null)
                {
                    // GetLibAttr hands out an attribute block that must be returned with
                    // ReleaseTLibAttr. The finally block does that, so it is released even if
                    // unregistration throws.
                    TLB.GetLibAttr(out pAttr);
                    if (pAttr != IntPtr.Zero)
                    {
                        // The attributes are copied into a managed struct, so the values used
                        // below do not depend on the native block that the finally releases.
                        System.Runtime.InteropServices.ComTypes.TYPELIBATTR pStruct = (System.Runtime.InteropServices.ComTypes.TYPELIBATTR)(Marshal.PtrToStructure(pAttr, typeof(System.Runtime.InteropServices.ComTypes.TYPELIBATTR)));
                        ret = UnRegisterTypeLib(
                                            ref pStruct.guid,
                                            pStruct.wMajorVerNum,
                                            pStruct.wMinorVerNum,
                                            pStruct.lcid,
                                            pStruct.syskind);
                        // Only an HRESULT of 0 counts as success. A failure code, or a missing
                        // attribute block, leaves retval false.
                        if (ret == 0)
                        {
                            retval = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (pAttr != IntPtr.Zero)
                {
                    TLB.ReleaseTLibAttr(pAttr);
                }
            }
            if (retval)
                Console.Out.WriteLine("[Succeed]");
            else
                Console.Out.WriteLine("[Failed]");
            return retval;
        }
        #endregion


        #region OleRegisterServer and Oleunretister dll
        // Gets the DllRegisterServer & DllUnregisterServer function addresses directly
        public static bool RegisterServer(string tlbname, string SupportPath) 
        {
            // Starting at -1 means a missing export, a failed delegate, or an exception all end as
            // failure. Only a 0 returned by DllRegisterServer itself gives true.
            int retval = -1;
            string found_filename = FindFile(tlbname, SupportPath);
            if (found_filename == null )
            {
                Console.Out.WriteLine("Failed DllRegisterServer " + tlbname);
                return false;
            }
            
            Console.Out.WriteLine("DllRegisterServer " + found_filename);

            // OLE is initialized on the calling thread for the duration of the call into the DLL.
            // Every later path out of this method calls OleUninitialize once, including the early
            // return below.
            OleInitialize(IntPtr.Zero);
            try
            {

                // Adresse du module de la DLL
                IntPtr DllModule = LoadLibrary(found_filename);
                // When the DLL cannot be loaded, the method returns false here without printing
                // "[Failed]".
                if (DllModule == IntPtr.Zero)
                {
                    OleUninitialize();
                    return false;
                }

                // Adresse de la fonction DllRegisterServer
                IntPtr DllRegisterServerPointer = GetProcAddress(DllModule, "DllRegisterServer");

                if (DllRegisterServerPointer != IntPtr.Zero)
                {
                    // The function pointer is wrapped in the parameterless delegate type, and its
                    // int result is the HRESULT compared with 0 below.
                    DllRegisterServerDelegate registerServer = (DllRegisterServerDelegate)Marshal.GetDelegateForFunctionPointer(DllRegisterServerPointer, typeof(DllRegisterServerDelegate));
                    if (registerServer != null)
                    {
                        retval = registerServer();
                    }
                }

                // The module is freed once the registration function has returned, so the DLL is
                // not kept loaded after the call.
                FreeLibrary(DllModule);
            }catch{}

            OleUninitialize();

			if (retval == 0)
				Console.Out.WriteLine("[Succeed]");
			else
				Console.Out.WriteLine("[Failed]");

           return retval == 0;
        }

        public static bool UnRegisterServer(string tlbname, string SupportPath)
        {
            // This mirrors RegisterServer, calling the DLL's DllUnregisterServer export instead.
            // As there, ret starts at -1 so that anything other than a returned 0 is reported as
            // failure.
            int ret = -1;
            string found_filename = FindFile(tlbname, SupportPath);
            if (found_filename==null)
            {
                Console.Out.WriteLine("Failed UnDllRegisterServer " + tlbname);
                return false;
            }

            Console.Out.WriteLine("UnDllRegisterServer " + found_filename);
            
            // OleInitialize is balanced by exactly one OleUninitialize on each path after it: in
            // the load-failure branch or after the try block.
            OleInitialize(IntPtr.Zero);
            
            try
            {

                IntPtr DllModule = LoadLibrary(found_filename);
                if (DllModule == IntPtr.Zero)
                {
                    OleUninitialize();
                    return false;
                }

                // The export name is looked up case-sensitively, so it must be spelled
                // "DllUnregisterServer" with a lowercase "r".
                IntPtr DllUnRegisterServerPointer = GetProcAddress(DllModule, "DllUnregisterServer");

                if (DllUnRegisterServerPointer != IntPtr.Zero)
                {
                    DllUnRegisterServerDelegate unRegisterServer = (DllUnRegisterServerDelegate)Marshal.GetDelegateForFunctionPointer(DllUnRegisterServerPointer, typeof(DllUnRegisterServerDelegate));
                    if (unRegisterServer != null)
                    {
                        ret = unRegisterServer();
                    }
                }
                // FreeLibrary releases the module once the export has been called, or when it was
                // not found.
                FreeLibrary(DllModule);
            }catch{}
            OleUninitialize();

			if (ret == 0)
				Console.Out.WriteLine("[Succeed]");
			else
				Console.Out.WriteLine("[Failed]");

			return ret == 0;
        }
        #endregion
    }
}
