using System;
using System.IO;

namespace Cyvovo.Beldalio.NPSoundings.Common
{
    /// <summary>Finds a map symbol's file in the symbol folder.</summary>
    public static class LocateSymbolFileHelper
    {
        /// <summary>
        /// The file name + extension in the symbol folder or one of its subfolders, the name's case ignored
        /// (the first match by path); the path in the folder itself when there is none.
        /// </summary>
        public static string LocateSymbolFile(string symbolPath, string name, string extension)
        {
            string fileName = name + extension;
            string direct = Path.Combine(symbolPath ?? "", fileName);
            if (File.Exists(direct) || String.IsNullOrEmpty(symbolPath) || !Directory.Exists(symbolPath))
            {
                return direct;
            }
            string[] files = Directory.GetFiles(symbolPath, "*", SearchOption.AllDirectories);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string f in files)
            {
                if (String.Equals(Path.GetFileName(f), fileName, StringComparison.OrdinalIgnoreCase))
                {
                    return f;
                }
            }
            return direct;
        }
    }
}
