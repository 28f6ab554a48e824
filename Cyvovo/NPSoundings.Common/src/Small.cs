using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;

namespace Cyvovo.Beldalio.NPSoundings.Common
{
    /// <summary>String helpers shared by the editor.</summary>
    public static partial class Common
    {
        /// <summary>All parts of s that match pattern, joined: ("AB-12/3", "[0-9]+") gives "123".</summary>
        public static string RemoveEverythingButMatching(string s, string pattern)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Match m in Regex.Matches(s ?? "", pattern))
            {
                sb.Append(m.Value);
            }
            return sb.ToString();
        }
    }

    /// <summary>Settings shared by the drawing code.</summary>
    public class Globals
    {
        /// <summary>Folder of the symbol files (.vdcl): Symbols beside the program.</summary>
        public static string SymbolPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Symbols");

        /// <summary>Horizontal scale of the polyline diagrams (drawing units per value unit).</summary>
        public double PlineDiagramsScaleX = 20;
    }

    /// <summary>
    /// Times a block: using (var d = new DebugHelper()) { ...; d.Here(); ... } writes to the trace
    /// the milliseconds since the start at each Here and at the end, with the caller's name.
    /// </summary>
    public class DebugHelper : IDisposable
    {
        private readonly Stopwatch sw = Stopwatch.StartNew();
        private readonly string owner;

        public DebugHelper([CallerMemberName] string owner = "")
        {
            this.owner = owner;
        }

        public void Here([CallerLineNumber] int line = 0)
        {
            Trace.WriteLine(owner + " line " + line + ": " + sw.ElapsedMilliseconds + " ms");
        }

        public void Dispose()
        {
            Trace.WriteLine(owner + " done: " + sw.ElapsedMilliseconds + " ms");
        }
    }

    /// <summary>
    /// A date search: soundings whose searchField (TUTKPVM or LDATE) lies between dt1 and dt2;
    /// an end whose Null flag is set is open.
    /// </summary>
    [Serializable]
    public partial class DateInterval
    {
        public DateTime dt1 = DateTime.Today;
        public DateTime dt2 = DateTime.Today;
        public bool dt1Null = true;
        public bool dt2Null = true;
        public string searchField = "TUTKPVM";
    }

    /// <summary>How one sounding type is drawn on the map: the SO_WLOCATION column that marks
    /// it (type), its symbol (sym1), the column of its label (tun1) and extra label columns
    /// (columns: {title, column}).</summary>
    public class InspectionType
    {
        public string type;
        public string sym1;
        public string tun1;
        public List<string[]> columns = new List<string[]>();
    }

    public partial class TransferFileDataLink
    {
        /// <summary>Versions of the Infra transfer file format; the number is the version times ten.</summary>
        public enum InfraVersion
        {
            inf10 = 10,
            inf20 = 20,
            inf21 = 21,
            Infra10 = inf10,
            Infra20 = inf20
        }
    }

    /// <summary>The Infra transfer file format in use.</summary>
    public class InfraTransferMap
    {
        public TransferFileDataLink.InfraVersion CurrentInfraVersion = TransferFileDataLink.InfraVersion.inf21;
    }
}
