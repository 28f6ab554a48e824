/*
 * Filters an Infra transfer file line by line, returning the lines that can be read and recording
 * each dropped line with its position in the file (counting from 1) and a reason. CheckEverything
 * walks the lines with two flags. skipSounding is set by an XY line with too few words, and
 * inSounding is set by a TT line of a known type and cleared by -1; measurement and text lines are
 * kept only while inSounding is set. Missing point ids are numbered from a counter, and missing
 * dates are filled from a fixed date. GetFileVersion reads the FO and KJ lines of a text on its
 * own, without an instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;

namespace Cyvovo.Beldalio.NPSoundings.Common
{
    /// <summary>
    /// Checks an Infra transfer file (format: see TransferFileReader) before it is read: drops
    /// the lines that cannot be read (unknown codes, unknown sounding types with their
    /// measurements, measurement and text lines outside a sounding) and fills in missing point ids and dates.
    /// </summary>
    public class TransferFileChecker
    {
        public delegate void CheckProgressStepEventHandler();
        public event CheckProgressStepEventHandler CheckProgressStepEvent;

        private SoundingTypeSelector sts;
        private FileInfo fi;
        private string missingIdBegin;
        /// <summary>
        /// Next number for a missing point id; it grows by one for each filled id and keeps its
        /// value across calls to CheckEverything.
        /// </summary>
        private int missingId;
        private DateTime missingDate;
        private bool usePtunnus2AsPrimary;
        /// <summary>
        /// Collects drops from every CheckEverything call on this instance; GetDropped returns this
        /// same object.
        /// </summary>
        private TransferFileDroppedLineHandler dropped = new TransferFileDroppedLineHandler();

        public TransferFileChecker(SoundingTypeSelector sts, FileInfo fi, string missingIdBegin, int missingIdStart, DateTime missingDate, bool usePtunnus2AsPrimary)
        {
            this.sts = sts;
            this.fi = fi;
            this.missingIdBegin = missingIdBegin ?? "";
            this.missingId = missingIdStart;
            this.missingDate = missingDate;
            this.usePtunnus2AsPrimary = usePtunnus2AsPrimary;
        }

        /// <summary>
        /// The format version of a file's text (its FO line; 1.0 without one) and its coordinate and
        /// height systems (KJ line). With strict, a FO line with an unknown version is an error.
        /// </summary>
        public static TransferFileDataLink.InfraVersion GetFileVersion(string text, out string coordinateSystem, out string heightSystem, bool strict)
        {
            coordinateSystem = "";
            heightSystem = "";
            TransferFileDataLink.InfraVersion version = TransferFileDataLink.InfraVersion.inf10;
            // Every line is read, so a later FO or KJ line overrides an earlier one.
            foreach (string raw in text.Split('\n'))
            {
                string[] w = TransferFileReader.Words(raw);
                if (w.Length == 0)
                {
                    continue;
                }
                string code = w[0].ToUpperInvariant();
                if (code == "FO" && w.Length > 1)
                {
                    try
                    {
                        version = TransferFileDataLink.StringToVersion(w[1]);
                    }
                    catch (FormatException e)
                    {
                        // Without strict, a bad version is ignored, and the version stays 1.0 or
                        // that of an earlier FO line.
                        if (strict)
                        {
                            throw new TransferFileReaderException(e.Message);
                        }
                    }
                }
                else if (code == "KJ")
                {
                    coordinateSystem = w.Length > 1 ? w[1] : "";
                    heightSystem = w.Length > 2 ? w[2] : "";
                }
            }
            return version;
        }

        /// <summary>The lines that can be read, one per line; the others go to GetDropped().</summary>
        public string CheckEverything()
        {
            string[] lines;
            using (StreamReader sr = new StreamReader(fi.FullName, Encoding.Default))
            {
                // Removing "\r" makes CRLF and LF files split the same way.
                lines = sr.ReadToEnd().Replace("\r", "").Split('\n');
            }
            StringBuilder sb = new StringBuilder();
            bool inSounding = false;
            bool skipSounding = false;
            // Gives about ten progress events: 1000 lines give step 100 and events at indexes 0,
            // 100, …, 900, while fewer than 20 lines give step 1 and one event per line.
            int step = Math.Max(1, lines.Length / 10);
            for (int i = 0; i < lines.Length; i++)
            {
                if (i % step == 0 && CheckProgressStepEvent != null)
                {
                    CheckProgressStepEvent();
                }
                // The trimmed text is what gets kept or recorded as dropped.
                string line = lines[i].Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                string[] w = TransferFileReader.Words(line);
                string code = w[0].ToUpperInvariant();
                double d;
                DateTime date;
                // Format and coordinate system lines are kept as they are.
                if (code == "FO" || code == "KJ")
                {
                }
                else if (code == "XY")
                {
                    // An XY line with fewer than four words is dropped, and skipSounding makes the
                    // next TT line drop too, with its own reason.
                    if (w.Length < 4)
                    {
                        dropped.Add(i + 1, line, "Sijainnin koordinaatit puuttuvat", code);
                        skipSounding = true;
                        continue;
                    }
                    // A full XY line starts a new location, so a TT line after it is judged
                    // afresh.
                    skipSounding = false;
                    // A line with fewer than five words, or fewer than six when
                    // usePtunnus2AsPrimary is set, gets missingIdBegin and the counter appended as
                    // its last word: begin "P" and start 7 give "P7", then "P8".
                    if (w.Length < 5 || (usePtunnus2AsPrimary && w.Length < 6))
                    {
                        line = line + " " + missingIdBegin + missingId.ToString(CultureInfo.InvariantCulture);
                        missingId++;
                    }
                }
                else if (code == "TT")
                {
                    // Soundings is keyed by lower-case codes, so the type word is lowered before
                    // the lookup; a dropped TT leaves inSounding false, so its measurement and
                    // text lines are dropped as well.
                    inSounding = !skipSounding && w.Length > 1 && sts.Soundings.ContainsKey(w[1].ToLower());
                    if (!inSounding)
                    {
                        dropped.Add(i + 1, line, skipSounding ? "Tutkimuksen sijainti puuttuu" : "Tuntematon tutkimustapa", code);
                        continue;
                    }
                    if (w.Length < 3)
                    {
                        // A TT line without a date word gets missingDate appended in dd.MM.yyyy
                        // form.
                        line = line + " " + missingDate.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
                    }
                }
                else if (code == "-1")
                {
                    // A -1 outside a sounding is left out with no dropped-line record; inside one
                    // it closes the sounding and is kept.
                    if (!inSounding)
                    {
                        continue;
                    }
                    inSounding = false;
                }
                else if (Array.IndexOf(TransferFileReader.TextCodes, code) >= 0)
                {
                    if (!inSounding)
                    {
                        dropped.Add(i + 1, line, "Tekstirivi ilman tutkimusta", code);
                        continue;
                    }
                }
                else if (double.TryParse(w[0], NumberStyles.Float, CultureInfo.InvariantCulture, out d)
                    || DateTime.TryParseExact(w[0], "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                {
                    // A line whose first word is a number or a dd.MM.yyyy date counts as a
                    // measurement, kept only inside a sounding.
                    if (!inSounding)
                    {
                        dropped.Add(i + 1, line, "Mittausrivi ilman tutkimusta", "");
                        continue;
                    }
                }
                else
                {
                    // Any other first word is an unknown code.
                    dropped.Add(i + 1, line, "Tuntematon rivikoodi", code);
                    continue;
                }
                // Each kept line ends with '\n', so the result has a trailing newline and no blank
                // lines.
                sb.Append(line).Append('\n');
            }
            return sb.ToString();
        }

        public TransferFileDroppedLineHandler GetDropped()
        {
            return dropped;
        }
    }

    /// <summary>The lines a check dropped: line number (ORDER), the line, the reason and the line's code (TYPE).</summary>
    public class TransferFileDroppedLineHandler
    {
        /// <summary>
        /// ORDER is typed int, so the table sorts by position numerically; the other columns hold
        /// strings.
        /// </summary>
        private DataTable lines = new DataTable("DroppedLines");

        public TransferFileDroppedLineHandler()
        {
            lines.Columns.Add("ORDER", typeof(int));
            lines.Columns.Add("LINE");
            lines.Columns.Add("REASON");
            lines.Columns.Add("TYPE");
        }

        internal void Add(int order, string line, string reason, string type)
        {
            lines.Rows.Add(order, line, reason, type);
        }

        public DataTable GetLinesInDataTable()
        {
            // The live table is returned, so rows added by later checks appear in it.
            return lines;
        }
    }
}
