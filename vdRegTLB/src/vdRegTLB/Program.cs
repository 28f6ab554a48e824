/*
 * Command-line tool: args[0] gives the mode (-r registers, -u unregisters), args[1] the file, and
 * an optional args[2] an extra folder. It chooses a RegUtil call from the file extension and
 * passes it a semicolon-separated support path. It prints one verdict line, and any input that
 * matches no branch leaves Failed true.
 */
using System;
using System.Reflection;
using System.IO;

namespace vdRegTLB
{
    class Program
    {
        private static string getApplicationDir()
        {
            Uri uri1;
            uri1 = new Uri(new Uri(typeof(Program).Assembly.GetName().CodeBase), ".");
            return Path.GetFullPath(uri1.LocalPath);
        }

        static void Main(string[] args)
        {
            bool Failed = true;
            string supportPath = "";
			// Both the mode and the file name must be present and not blank; otherwise nothing
			// runs and the result is Failed.
			if (args.Length >= 2 && args[0] != null && args[1] != null && args[0].Trim()!="" && args[1].Trim()!="")
            {
                string filename= args[1].Trim();
                {
                    string AppDir = getApplicationDir();

                        if (args.Length > 2)
                        {
                            // The path starts empty, so it begins with a separator, e.g. args[2]
                            // D:\data and AppDir C:\app\ give ;D:\data;C:\app\.
                            supportPath += ";";
                            supportPath += args[2].Trim();
                        }

                        supportPath += ";";
                        supportPath += AppDir;

                    string udmode = args[0].Trim();
                    // The prefix test also accepts longer modes such as -rc or -register, ignoring
                    // case.
                    if (udmode.StartsWith("-r", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (filename.EndsWith(".tlb", StringComparison.InvariantCultureIgnoreCase))
                        {
                            Failed = !RegUtil.RegisterTLB(filename, supportPath);
                        }
                        else if (filename.EndsWith(".ocx", StringComparison.InvariantCultureIgnoreCase))
                        {
                            Failed = !RegUtil.RegisterServer(filename, supportPath);
                        }
                        else if (filename.EndsWith(".dll", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // A mode ending in c, such as -rc, asks RegisterAssembly to create a
                            // type library.
                            Boolean createTlb = udmode.EndsWith("c", StringComparison.InvariantCultureIgnoreCase);
                            Failed = !RegUtil.RegisterAssembly(filename, true, createTlb, true, supportPath);
                        }
                    }
                    else if (udmode.StartsWith("-u", StringComparison.InvariantCultureIgnoreCase))
                    {
                        
                        if (filename.EndsWith(".tlb", StringComparison.InvariantCultureIgnoreCase))
                        {
                            Failed = !RegUtil.UnRegisterTLB(filename, supportPath);
                        }
                        else if (filename.EndsWith(".ocx", StringComparison.InvariantCultureIgnoreCase))
                        {
                            Failed = !RegUtil.UnRegisterServer(filename, supportPath);
                        }
                        else if (filename.EndsWith(".dll", StringComparison.InvariantCultureIgnoreCase))
                        {
                            Failed = !RegUtil.UnRegisterAssembly(filename, false, supportPath);
                        }
                    }
                }
            }

            // Failed is cleared only when the chosen RegUtil call returns true.
            if (!Failed)
                Console.Out.WriteLine("OverAll Succeed.");
            else
                Console.Out.WriteLine("OverAll Failed.");
        }

    }
}
