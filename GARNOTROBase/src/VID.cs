/*
 * Hosts AutoLISP functions and one command that convert between LISP result buffers and .NET data:
 * list files in code page 1252, printf-style formatting, DataSet rows as nested lists, polyline
 * reversal and intersections. The conversion helpers walk a ResultBufferEnumerator and track depth
 * through RTLB and RTLE, so each one expects the enumerator just before the list it should
 * consume. vid_vidpath reads registry and config-file settings, publishes them as LISP variables
 * through acedPutSym, and fills the static fields that vid_vidpath2 and vid_setcurdirtobasedir
 * rely on. AutoCAD creates one instance per document for instance methods, so instance fields are
 * per document and static fields are shared.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace GARNOTRO.Base
{
    public class VID
    {
        /*  Return data type codes for AutoLISP list return buffers
         *  Defined by AutoDesk. Not really used but let's keep it here.
         */
        public const int RTNONE = 5000;     // result is empty
        public const int RTREAL = 5001;     // real number
        public const int RTPOINT = 5002;    // 2D point
        public const int RTSHORT = 5003;    // short integer
        public const int RTANG = 5004;      // angle
        public const int RTSTR = 5005;      // string
        public const int RTENAME = 5006;    // entity name
        public const int RTPICKS = 5007;    // pickset
        public const int RTORINT = 5008;    // orientation
        public const int RT3DPOINT = 5009;  // 3D point
        public const int RTLONG = 5010;     // long integer
        public const int RTVOID = 5014;     // NIL value
        public const int RTLB = 5016;       // list begin
        public const int RTLE = 5017;       // list end
        public const int RTDOTE = 5018;     // dotted pair
        public const int RTNIL = 5019;      // nil
        public const int RTDXF0 = 5020;     // DXF list entry
        public const int RTT = 5021;        // T
        public const int RTRESBUF = 5023;   // int parameter for when query dialog is activated
        public const int RTMODELESS = 5027; // int parameter for modeless dialogs

        /// <summary>
        /// RTNORM is the success code that findfile, AcadGetSym and InvokeLisp compare against.
        /// PutSym casts it to PromptStatus because PromptStatus.OK has the same value, 5100.
        /// </summary>
        public const int RTNORM = 5100;     // Normal exit
        /// <summary>
        /// vid_vidpath and vid_vidpath2 return RTERROR boxed as an int, so a LISP caller receives
        /// the integer -5001 on failure rather than nil.
        /// </summary>
        public const int RTERROR = -5001;   // General error
        public const int RTCAN = -5002;     // Function cancelled
        public const int RTREJ = -5003;     // Input rejected - filer etc.
        public const int RTFAIL = -5004;    // Input function failed
        public const int RTKWORD = -5005;   // Unrequested keyword returned
        public const int RTINPUTTRUNCATED = -5008;   // Input buffer overrun
  /*
   *  C-function calls
   */
        [System.Runtime.InteropServices.DllImport("acad.exe", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "acedGetSym")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        private static extern int acedGetSym(string args, out IntPtr result);

        /// <summary>
        /// acedGetSym above, and acedPutSym and acedInvoke here, call entry points exported by the
        /// host acad.exe with the cdecl convention. Variable names cross as UTF-16 strings and
        /// result buffers as raw pointers, which the public wrappers AcadGetSym, AcadPutSym and
        /// InvokeLisp convert.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("acad.exe", CharSet = System.Runtime.InteropServices.CharSet.Unicode, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "acedPutSym")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        private static extern int acedPutSym(string args, IntPtr result);

        /// <summary>
        /// acedInvoke needs no CharSet because it only passes pointers: the argument buffer goes in
        /// and a newly allocated result buffer comes out.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("acad.exe", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "acedInvoke")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        private static extern int acedInvoke(IntPtr args, out IntPtr result);
  /*
   *  VID utils for lisp
   */
        [Autodesk.AutoCAD.Runtime.LispFunction("adsfwritel")]
        public object listToFile(Autodesk.AutoCAD.DatabaseServices.ResultBuffer rb)
        {
            // (adsfwritel filename mode list) renders the list as text through rbeToSb and writes
            // it to the file. The call returns 1 when something was written. It returns nil for a
            // missing or mistyped filename or mode, for output that renders empty, and for a
            // caught SystemException, whose message goes to the command line. Example: (adsfwritel
            // "a.txt" 4 '(("x" 1))) writes "x","1" followed by CRLF.
            try
            {
                if (rb == null)
                    return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);

                Autodesk.AutoCAD.DatabaseServices.ResultBufferEnumerator rbe = rb.GetEnumerator();

                if (!rbe.MoveNext()) // filename
                    return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);

                Autodesk.AutoCAD.DatabaseServices.TypedValue rtp = rbe.Current;

                if (rtp.TypeCode != RTSTR)
                    return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
                // Only a string is accepted as the filename. A relative path resolves against the
                // process current directory, which vid_setcurdirtobasedir can change.
                string filename = rtp.Value.ToString();

                if (!rbe.MoveNext()) // mode
                    return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);

                rtp = rbe.Current;

                if (rtp.TypeCode != RTSHORT)
                    return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
                // The mode must arrive as a short. Bit 0x80 is handled here, and rbeToSb
                // interprets the rest: 4 selects the comma separator, 8 drops quotes and 16
                // selects the semicolon separator.
                int mode = System.Int16.Parse(rtp.Value.ToString());

                bool app = false;
                if ((mode & 0x80) == 0x80) app = true; // append to file
                
                // rbeToSb continues from the enumerator's current position, so the list has to
                // follow the mode directly. It stops when that list closes, and any later
                // arguments are ignored.
                StringBuilder sb = rbeToSb(rbe, mode);

                if (sb.Length > 0)
                {
                    // Unless append was requested, the file is created or overwritten. Text is
                    // encoded in code page 1252, so characters outside that page don't come out as
                    // they were.
                    using (StreamWriter file = new StreamWriter(filename, app, Encoding.GetEncoding(1252)))
                    {
                        file.Write(sb.ToString());
                    }
                    // The success value is the integer 1, not T.
                    return 1;
                }

                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
            }
            catch (System.SystemException ex)
            {
                WriteMessage(ex.Message);
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
            }
        }

        /// <summary>
        /// Converts a whole result buffer into an ArrayList of sublists through rbeToArrayList, for
        /// .NET callers rather than LISP. A null buffer returns null. A caught SystemException also
        /// returns null and leaves its message in errorText, which is cleared first so a message
        /// from an earlier call never survives.
        /// </summary>
        public ArrayList listToArrayList(Autodesk.AutoCAD.DatabaseServices.ResultBuffer rb)
        {
            errorText = string.Empty;
            try
            {
                if (rb == null)
                    return null;

                Autodesk.AutoCAD.DatabaseServices.ResultBufferEnumerator rbe = rb.GetEnumerator();

                ArrayList list = rbeToArrayList(rbe);

                return list;
            }
            catch (System.SystemException ex)
            {
                errorText = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// (adsfreadl filename [mode [key]]) reads a code page 1252 text file and returns a list
        /// with one entry per kept non-blank line. Mode bits: 1 turns numeric fields into reals, 2
        /// turns a "#" field into an empty string, 4 reads quoted comma-separated fields, 8 keeps
        /// only lines matching the key argument, and 32 returns each kept line whole as one string.
        /// Without a mode every bit is off and lines split on spaces. Exceptions from reading or
        /// matching are not caught in this method.
        /// </summary>
        [Autodesk.AutoCAD.Runtime.LispFunction("adsfreadl")]
        public object listFromFile(Autodesk.AutoCAD.DatabaseServices.ResultBuffer rb)
        {
            if (rb == null)
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);

            Autodesk.AutoCAD.DatabaseServices.ResultBufferEnumerator rbe = rb.GetEnumerator();

            if (!rbe.MoveNext()) // filename
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);

            Autodesk.AutoCAD.DatabaseServices.TypedValue rtp = rbe.Current;

            if (rtp.TypeCode != RTSTR)
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);

            string filename = rtp.Value.ToString();
            // An empty name is rejected here before FileInfo sees it, since FileInfo throws for an
            // empty path.
            if (filename == string.Empty)
            {
                WriteMessage("\nMissing filename.");
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
            }

            int mode = 0;
            string matchstring = "";
            bool match = false;
            if (rbe.MoveNext()) // mode
            {
                rtp = rbe.Current;
                if (rtp.TypeCode != RTSHORT)
                    return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);

                mode = System.Int16.Parse(rtp.Value.ToString());
                // Bit 8 consumes the next argument as the key. A missing argument, a nil or an
                // empty string each end the call with a message, so match is only set with a
                // non-empty key.
                if ((mode & 8) == 8)
                {
                    if (!rbe.MoveNext())
                    {
                        WriteMessage("Missing key for query based on key.\n");
                        return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
                    }

                    rtp = rbe.Current;
                    if (rtp.TypeCode == RTNIL)
                    {
                        WriteMessage("Missing key for query based on key.\n");
                        return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
                    }
                    // The key is taken as text whatever its type, so a number argument is matched
                    // by its string form.
                    matchstring = rtp.Value.ToString();

                    if (matchstring == "")
                    {
                        WriteMessage("Missing key for query based on key.\n");
                        return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
                    }
                    match = true;
                }
            }

            System.IO.FileInfo fInfo = new System.IO.FileInfo(filename);
            // A missing file returns nil without a message, unlike an empty filename.
            if (!fInfo.Exists)
            {
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
            }

            System.Collections.ArrayList fileData = new System.Collections.ArrayList();

            // Read all lines to fileData
            using (StreamReader file = new StreamReader(filename, Encoding.GetEncoding(1252)))
            {
                string line = null;
                while ((line = file.ReadLine()) != null)
                {
                    fileData.Add(line);
                }
            }

            // An empty file yields nil. A file holding only blank lines instead yields a buffer
            // with just the outer begin and end markers, because those are still emitted.
            if (fileData.Count < 1)
            {
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
            }

            bool parseNumbers = false;
            if ((mode & 1) == 1) parseNumbers = true;

            bool parseNulls = false;
            if ((mode & 2) == 2) parseNulls = true;

            bool valuesSeparatedByComma = false;
            string separator = " ";
            // DEnclosing is the quote-comma-quote sequence between quoted fields. In mode 4 it is
            // replaced by the ¶ delimiter so commas inside quoted values survive the split, and
            // enclosing becomes the double quote that Trim later strips from each field's ends.
            string DEnclosing = "\",\"";
            char delimiter = '¶';
            string enclosing = " ";
            string DDelimiter = delimiter.ToString();
            if ((mode & 4) == 4)
            {
                valuesSeparatedByComma = true;
                separator = delimiter.ToString();
                enclosing = "\"";
            }

            bool rowsCombined = false;
            if ((mode & 32) == 32) rowsCombined = true;
            char[] separatorCharList = separator.ToCharArray();
            char[] enclosingCharList = enclosing.ToCharArray();

            List<Autodesk.AutoCAD.DatabaseServices.TypedValue> tvs = new List<Autodesk.AutoCAD.DatabaseServices.TypedValue>();
            tvs.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTLB));

            foreach (string oneLine in fileData)
            {
                // Lines are trimmed before the blank check and before key matching, so leading
                // spaces don't prevent a match.
                string param = oneLine.Trim();

                if (param == "") continue;

                if (match)
                {
                    // WcMatch anchors the key at the start of the trimmed line and treats it as a
                    // regular expression. Key "A1" keeps "A12 x" but drops "xA1".
                    if (!WcMatch(param, matchstring))
                        continue;
                }
                if (rowsCombined)
                {
                    // Combined mode returns the untrimmed line, so surrounding whitespace is kept
                    // even though matching used the trimmed text.
                    tvs.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTSTR, oneLine));
                    continue;
                }

                // Outside mode 4, fields split on spaces with empty entries dropped. Runs of
                // spaces therefore act as one separator, and a value containing a space becomes
                // two fields.
                string[] oneParams = null;
                if (valuesSeparatedByComma)
                {
                    // Everything after the last double quote is cut off, and a line with no quote
                    // at all is skipped. Trace for "A","B C","12": the cut keeps it whole;
                    // replacing "," gives "A¶B C¶12"; splitting on ¶ gives three parts; trimming
                    // quotes yields A, B C and 12.
                    int last = param.LastIndexOf('"') + 1;
                    if (last == 0) continue;
                    param = param.Substring(0, last);
                    param = param.Replace(DEnclosing, DDelimiter);
                    oneParams = param.Split(separatorCharList);
                }
                else if (separator == " ")
                    oneParams = param.Split(separatorCharList, StringSplitOptions.RemoveEmptyEntries);
                else
                    oneParams = param.Split(separatorCharList);

                tvs.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTLB));

                foreach (string strvalue in oneParams)
                {
                    // Each field is trimmed only of the enclosing character. With mode 1, text
                    // that parses as a Float-style number under Nfi becomes a real, so "12"
                    // becomes 12.0 while "12a" stays a string. With mode 2 a lone "#" becomes an
                    // empty string.
                    string value = strvalue.Trim(enclosingCharList);
                    if (parseNumbers && isNumberString(value))
                        tvs.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTREAL, System.Double.Parse(value, Nfi)));
                    else if (parseNulls && value == "#")
                        tvs.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTSTR, ""));
                    else
                        tvs.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTSTR, value));
                }
                tvs.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTLE));
            }
            // This closing marker pairs with the one opened before the loop. The result is one
            // outer list of row lists, or of strings in combined mode.
            tvs.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTLE));

            Autodesk.AutoCAD.DatabaseServices.ResultBuffer rBuf = new Autodesk.AutoCAD.DatabaseServices.ResultBuffer(tvs.ToArray());
            return rBuf;
        }

        /// <summary>
        /// (vid_ssprintf format str ...) fills the %s slots of a format of at least two characters
        /// with the following string arguments in order. Only strings are collected: list markers
        /// are skipped, so the strings may also come inside a list, and other types are ignored.
        /// With no string at all the result is nil. Example: "%-5s|%3s" with "ab" and "c" gives "ab
        /// |  c".
        /// </summary>
        [Autodesk.AutoCAD.Runtime.LispFunction("vid_ssprintf")]
        public object formatStrListToString(Autodesk.AutoCAD.DatabaseServices.ResultBuffer rb)
        {
            if (rb == null)
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
            Autodesk.AutoCAD.DatabaseServices.ResultBufferEnumerator rbe = rb.GetEnumerator();

            if (!rbe.MoveNext())
            { // format string
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
            }

            Autodesk.AutoCAD.DatabaseServices.TypedValue tValue = rbe.Current;

            if (tValue.TypeCode != RTSTR)
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
            string formatstring = tValue.Value.ToString();

            if (formatstring.Length < 2)
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);

            List<string> sArray = new List<string>();

            while (rbe.MoveNext())
            {
                tValue = rbe.Current;
                switch (tValue.TypeCode)
                {
                    case VID.RTSTR: sArray.Add(tValue.Value.ToString());
                         break;
                    case VID.RTLB: 
                        break;
                    case VID.RTLE: 
                        break;
                }
            }
            if (sArray.Count < 1)
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);

            string res = string.Empty;
            string unknPart = string.Empty;
            int slen = formatstring.Length;
            int ix = 0;

            // A character other than % is copied as is. A % opens a slot, and its following
            // digits, signs and dots are gathered into unknPart up to the next s.
            for (int fx = 0; fx < slen; fx++)
            {
                char chr = formatstring[fx];
                if (chr != '%')
                {
                    res = res + chr;
                    continue;
                }
                unknPart = string.Empty;
                int fx0 = fx+1;
                int pad = 0;
                for (fx = fx0; fx < slen; fx++)
                {
                    chr = formatstring[fx];
                    if (chr == 's')
                    {
                        // A slot whose gathered text is not a number, such as "%1.2.3s", is copied
                        // literally and doesn't use up an argument.
                        if (unknPart == string.Empty)
                            pad = 0;
                        else if (!isNumberString(unknPart))
                        {
                            res = res + "%" + unknPart + "s";
                            unknPart = string.Empty;
                            break;
                        }

                        if (ix < sArray.Count)
                        {
                            if (unknPart == string.Empty)
                                res = res + sArray[ix];
                            else
                            {
                                // The width is parsed with Nfi and truncated toward zero. A
                                // negative width pads on the right and a positive one on the left.
                                // PadLeft and PadRight never shorten, so a longer string is kept
                                // whole.
                                double pl = Convert.ToDouble(unknPart, Nfi);
                                pad = (int)pl;
                                if (pad < 0)
                                    res = res + sArray[ix].PadRight((-pad));
                                else
                                    res = res + sArray[ix].PadLeft(pad);
                            }
                            unknPart = string.Empty;
                        }
                        else 
                        {
                            // Once the strings run out, a slot prints its width text and an s but
                            // no %, so "%s %s" with only "x" yields "x s". The argument index
                            // still advances.
                            res = res + unknPart + "s";
                            unknPart = string.Empty;
                        }
                        ix = ix + 1;
                        break;
                    }
                    // Any other character ends the slot: the gathered text is emitted after a %,
                    // and stepping fx back lets the outer loop copy that character. So "%d" comes
                    // out unchanged.
                    if (!char.IsDigit(chr) && chr != '-' && chr != '+' && chr != '.')
                    {
                        res = res + "%" + unknPart;
                        unknPart = string.Empty;
                        fx--;
                        break;
                    }
                    unknPart = unknPart + chr;
                }
                // Reaching the end of the format inside a slot, as in a trailing "%5", appends the
                // % and the gathered text as they stand.
                if (fx >= slen)
                {
                    res = res + "%" + unknPart;
                    unknPart = string.Empty;
                }
            }
            res = res + unknPart;
            return res;
        }
        
        /// <summary>
        /// Accepts whatever Double.TryParse takes under NumberStyles.Float with Nfi: surrounding
        /// whitespace, a leading sign, Nfi's decimal separator and an exponent, but no thousands
        /// separators. The parsed value is discarded.
        /// </summary>
        private bool isNumberString(string str)
        {
            double d;
            return System.Double.TryParse(str, System.Globalization.NumberStyles.Float, Nfi, out d);
        }

        /// <summary>
        /// Renders the next list from the enumerator as text. Each innermost group becomes one
        /// line, with items joined by the separator and optionally quoted, and reading stops when
        /// depth returns to zero. Example with mode 0: the flat list ("a" "b") gives "a b" with no
        /// line break, because its closing marker brings depth to 0. The nested list (("a" "b"))
        /// gives the same line ending in CRLF.
        /// </summary>
        public StringBuilder rbeToSb(Autodesk.AutoCAD.DatabaseServices.ResultBufferEnumerator rbe, int mode)
        {
            StringBuilder sb = new StringBuilder();

            // mode = 4: separate list items with ','
            // mode = 8: don't use quotes with strings
            string separator = " ";
            string enclosing = "";
            if ((mode & 4) == 4)
            {
                separator = ",";
                if ((mode & 8) != 8)
                    enclosing = "\"";
            }
            // Bit 16 replaces the separator even when bit 4 is set, while quoting still follows
            // bits 4 and 8. For example, mode 20 renders "a" and "b" as "a";"b".
            if ((mode & 16) == 16)
            {
                separator = ";";
            }

            string listItem = ""; int listDepth = 0;
            while (rbe.MoveNext())
            {
                Autodesk.AutoCAD.DatabaseServices.TypedValue tValue = rbe.Current;
                switch (tValue.TypeCode)
                {
                    // An opening marker discards items already gathered at the enclosing level, so
                    // in ("x" ("y")) the "x" never reaches the output.
                    case RTLB: // = 5016:
                        listDepth = listDepth + 1;
                        listItem = "";
                        break;
                    case RTLE: // = 5017:
                        listDepth = listDepth - 1;
                        if (listItem != "")
                        {
                            if (listDepth != 0)
                                sb.Append(listItem + "\r\n"); // 13 + 10
                            else
                                sb.Append(listItem);
                        }
                        listItem = "";
                        break;
                    case RTREAL: // = 5001:
                        if (listItem != "")
                            listItem += separator;
                        double d = (double)tValue.Value;
                        listItem = listItem + enclosing + d.ToString(Nfi) + enclosing;
                        break;
                    // A point writes its coordinates into the current line and flushes it at once,
                    // with CRLF when inside a list. A point therefore ends its row, and the
                    // closing marker that follows finds nothing left to write.
                    case RTPOINT: // = 5002:
                        if (listItem != "")
                            listItem += separator;
                        Autodesk.AutoCAD.Geometry.Point2d pp = (Autodesk.AutoCAD.Geometry.Point2d)tValue.Value;
                        listItem = listItem + enclosing + pp.X.ToString(Nfi) + enclosing +
                                separator + enclosing + pp.Y.ToString(Nfi) + enclosing;
                                                if (listDepth == 0)
                                                {
                                                    sb.Append(listItem);
                                                }
                                                else
                                                {
                                                    sb.Append(listItem + "\r\n");
                                                }
                                                listItem = "";
                        break;
                    // Shorts, angles, strings and longs are written with ToString() under the
                    // current culture, whereas reals and point coordinates use Nfi.
                    case RTSHORT: // = 5003:
                        if (listItem != "") listItem += separator;
                        listItem = listItem + enclosing + tValue.Value.ToString() + enclosing;
                        break;
                    case RTANG: // = 5004:
                        if (listItem != "") listItem += separator;
                        listItem = listItem + enclosing + tValue.Value.ToString() + enclosing;
                        break;
                    case RTSTR: // = 5005:
                        if (listItem != "") listItem += separator;
                        listItem = listItem + enclosing + tValue.Value.ToString() + enclosing;
                        break;
                    case RT3DPOINT: // = 5009:
                        if (listItem != "")
                            listItem += separator;
                        Autodesk.AutoCAD.Geometry.Point3d p3 = (Autodesk.AutoCAD.Geometry.Point3d)tValue.Value;
                        listItem = listItem + enclosing + p3.X.ToString(Nfi) + enclosing + 
                                separator + enclosing + p3.Y.ToString(Nfi) + enclosing + 
                                separator + enclosing + p3.Z.ToString(Nfi) + enclosing;
                        if (listDepth == 0)
                        {
                            sb.Append(listItem);
                        }
                        else
                        {
                            sb.Append(listItem + "\r\n");
                        }
                        listItem = "";
                        break;
                    case RTLONG: // = 5010: // >= 32767
                        if (listItem != "")
                            listItem += separator;
                        listItem = listItem + enclosing + tValue.Value.ToString() + enclosing;
                        break;
                }
                // Checking depth after every value makes the method consume exactly one top-level
                // list. If the first value is not an opening marker, depth is already 0 and only
                // that value is read. A lone string or number then gives empty output, since only
                // closing markers and points write to sb.
                if (listDepth == 0) break;
            } 
            return sb;
        }

        /// <summary>
        /// Converts the next list into an ArrayList holding one sublist for each group that closes
        /// with items in it. Values keep their .NET types (double, ObjectId, Point2d, Point3d,
        /// boxed shorts, strings), and nil becomes null. Nesting comes out flat: ((1 2) (3 4))
        /// gives [[1,2],[3,4]], and (1 2) gives [[1,2]].
        /// </summary>
        public ArrayList rbeToArrayList(Autodesk.AutoCAD.DatabaseServices.ResultBufferEnumerator rbe)
        {

            ArrayList result = new ArrayList();
            ArrayList sublist = new ArrayList();

            int listDepth = 0;
            while (rbe.MoveNext())
            {
                Autodesk.AutoCAD.DatabaseServices.TypedValue tValue = rbe.Current;
                switch (tValue.TypeCode)
                {
                    // Starting a new sublist drops any items already gathered at the enclosing
                    // level, so ("a" (1)) yields only [[1]].
                    case VID.RTLB: // = 5016:
                        listDepth = listDepth + 1;
                        sublist = new ArrayList();
                        break;
                    case VID.RTLE: // = 5017:
                        listDepth = listDepth - 1;
                        // Groups that close empty are not added. Items after an inner list but
                        // before the outer close land in a fresh sublist, so ((1) "b") gives
                        // [[1],["b"]].
                        if (sublist.Count > 0)
                            result.Add(sublist);
                        sublist = new ArrayList();
                        break;
                    case VID.RTNIL: // = 5019:
                        sublist.Add(null);
                        break;
                    case VID.RTREAL: // = 5001:
                        double realVal = (double)tValue.Value;
                        sublist.Add(realVal);
                        break;
                    case VID.RTENAME: // = 5006:
                        Autodesk.AutoCAD.DatabaseServices.ObjectId entName = (Autodesk.AutoCAD.DatabaseServices.ObjectId)tValue.Value;
                        sublist.Add(entName);
                        break;
                    case VID.RTPOINT: // = 5002:
                        Autodesk.AutoCAD.Geometry.Point2d p = (Autodesk.AutoCAD.Geometry.Point2d)tValue.Value;
                        sublist.Add(p);
                        break;
                    case VID.RTSHORT: // = 5003:
                        sublist.Add(tValue.Value);
                        break;
                    case VID.RTANG: // = 5004:
                        sublist.Add(tValue.Value);
                        break;
                    case VID.RTSTR: // = 5005:
                        sublist.Add(tValue.Value);
                        break;
                    case VID.RT3DPOINT: // = 5009:
                        Autodesk.AutoCAD.Geometry.Point3d p3 = (Autodesk.AutoCAD.Geometry.Point3d)tValue.Value;
                        sublist.Add(p3);
                        break;
                    case VID.RTLONG: // = 5010: // >= 32767
                        sublist.Add(tValue.Value);
                        break;
                }
                // As in rbeToSb, a first value that is not an opening marker ends the read at
                // once, and since it was never added to result, the list comes back empty.
                if (listDepth == 0) break;
            }
            return result;
        }

        /// <summary>
        /// Writes to the command line of the active document exactly as given, so callers supply
        /// their own line breaks.
        /// </summary>
        public void WriteMessage(string story)
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc =
                   Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            doc.Editor.WriteMessage(story);
        }

        /// <summary>
        /// Builds one text row per closing marker, appending each short or string value followed by
        /// a space; other types are skipped. Unlike the other readers it runs to the end of the
        /// enumerator. Example: (("a" 1) ("b")) gives "a 1 " and "b ", and the outer close adds
        /// nothing because its row is empty.
        /// </summary>
        public ArrayList strListToArrayList(Autodesk.AutoCAD.DatabaseServices.ResultBufferEnumerator rbe)
        {
            string row = "";

            ArrayList rows = new ArrayList();

            while (rbe.MoveNext())
            {
                Autodesk.AutoCAD.DatabaseServices.TypedValue tValue = rbe.Current;
                switch (tValue.TypeCode)
                {
                    case VID.RTSHORT: // = 5003:
                        row = row + tValue.Value.ToString() + " ";
                        break;
                    case VID.RTSTR: // = 5005:
                        row = row + tValue.Value.ToString() + " ";
                        break;
                    case VID.RTLE: // = 5017:
                     if (row != "")
                            rows.Add(row);
                        row = "";
                        break;
                    case VID.RTANG: // = 5004:
                        break;
                    case VID.RTLB: // = 5016:
                        break;
                }
            }
            return rows;
        }

        /// <summary>
        /// Turns a DataSet into one LISP list holding a list per table, and each table list holds a
        /// list per row; a table without rows becomes a list containing nil. Mode bit 2 turns
        /// Oracle numbers into reals, and bit 8 makes null fields nil instead of empty strings.
        /// columnNameLists is indexed by table position, so it needs an entry for every table. A
        /// null or empty entry outputs all columns in table order; otherwise the named columns come
        /// out in the given order.
        /// </summary>
        public object dataSetToList(System.Data.DataSet ds, int mode, List<string []> columnNameLists)
        {
            if (ds == null)
            {
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
            }
            bool numConv = false;
            if ((mode & 2) == 2)
            {
                numConv = true;
            }
            bool nullConv = true;
            if ((mode & 8) == 8)
            {
                nullConv = false;
            }
            bool columnDismissMessageShown = false;
            Autodesk.AutoCAD.DatabaseServices.ResultBuffer rBuf = new Autodesk.AutoCAD.DatabaseServices.ResultBuffer();
            rBuf.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTLB));
            for (int tblCount = 0; tblCount < ds.Tables.Count; tblCount++)
            {
                rBuf.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTLB));
                System.Data.DataTableReader reader = ds.Tables[tblCount].CreateDataReader();
                string[] columnNameList = null;
                if (columnNameLists != null)
                {
                    columnNameList = columnNameLists[tblCount];
                }
                if (!reader.HasRows)
                {
                    rBuf.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL));
                }
                else
                {
                    while (reader.Read())
                    {
                        rBuf.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTLB));
                        if (columnNameList == null || columnNameList.Length == 0)
                        {
                            for (int cols = 0; cols < reader.FieldCount; cols++)
                            {
                                // Provider-specific types and values are read, so SqlTypes or
                                // Oracle structures reach GetTypedValue rather than plain CLR
                                // values, and the column's DataType name selects the Oracle
                                // branches there.
                                var tc = System.Type.GetTypeCode(reader.GetProviderSpecificFieldType(cols));
                                string typeStr = ds.Tables[tblCount].Columns[cols].DataType.ToString();
                                rBuf.Add(GetTypedValue(reader.GetProviderSpecificValue(cols), tc, typeStr, nullConv, numConv));
                            }
                        }
                        else
                        {
                            foreach (var colName in columnNameList)
                            {
                                int colIx = ds.Tables[tblCount].Columns.IndexOf(colName);
                                if (colIx < 0)
                                {
                                    // An unknown column name puts nil in its place, so every row
                                    // keeps the length of the name list. The message box appears
                                    // only for the first unknown name in the whole call, because
                                    // the flag is never reset.
                                    if (!columnDismissMessageShown)
                                    {
                                        System.Windows.Forms.MessageBox.Show("Invalid column name : '" + colName + "'", "Data reading error");
                                    }
                                    rBuf.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL));
                                    columnDismissMessageShown = true;
                                }
                                else
                                {
                                    var tc = System.Type.GetTypeCode(reader.GetProviderSpecificFieldType(colIx));
                                    string typeStr = ds.Tables[tblCount].Columns[colIx].DataType.ToString();
                                    rBuf.Add(GetTypedValue(reader.GetProviderSpecificValue(colIx), tc, typeStr, nullConv, numConv));
                                }
                            }
                        }
                        rBuf.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTLE));
                    }
                }
                rBuf.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTLE));
            }
            rBuf.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTLE));
            return rBuf;
        }
        /// <summary>
        /// Maps one field to a TypedValue. Every result is a string, except nil for a null field
        /// when nullConv is off and a real for an Oracle number when numConv is on. A null
        /// reference, DBNull, or an INullable reporting IsNull counts as null.
        /// </summary>
        private Autodesk.AutoCAD.DatabaseServices.TypedValue GetTypedValue(object value, System.TypeCode tc, string typeString, bool nullConv, bool numConv)
        {
            if (value == null || value is System.DBNull || (value is System.Data.SqlTypes.INullable && ((System.Data.SqlTypes.INullable)value).IsNull))
            {
                if (nullConv)
                    return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTSTR, "");
                else
                    return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
            }
            // Oracle numbers are rendered with commas turned into dots. Unless converted to a
            // real, a text longer than 11 characters with more than ten digits after the dot is
            // cut to six decimals without rounding: "3.14159265358979" becomes "3.141592", while
            // "12345678901.5" stays whole.
            if (typeString == "System.Data.OracleClient.OracleNumber")
            {
                var oNum = (System.Data.OracleClient.OracleNumber)value;
                if (oNum.IsNull)
                {
                    return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTSTR, "");
                }
                string num = oNum.ToString();
                string num2 = num.Replace(",", ".");
                if (numConv)
                {
                    return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTREAL, System.Double.Parse(num2, Nfi));
                }
                int slen = num2.Length;
                if (num2.Length > 11 && num2.Contains("."))
                {
                    int ix = num2.IndexOf(".");
                    if (slen - ix > 11)
                        return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTSTR, num2.Substring(0, ix+7));
                }
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTSTR, num2);
            }
            // Oracle dates keep only year, month and day and are formatted with the Dtfs pattern,
            // so any time of day is dropped.
            if (typeString == "System.Data.OracleClient.OracleDateTime")
            {
                var oDate = (System.Data.OracleClient.OracleDateTime)value;
                if (oDate.IsNull)
                {
                    return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTSTR, "");
                }
                System.DateTime sDate = new System.DateTime(oDate.Year, oDate.Month, oDate.Day);
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTSTR, sDate.ToString(Dtfs));
            }
            // Every other value becomes its ToString() text, except that text equal to "Null"
            // becomes an empty string.
            if (value.ToString() == "Null")
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTSTR, "");
            else
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTSTR, value.ToString());
        }

        /// <summary>
        /// Sets a LISP variable in the current document to the value in rb and returns the
        /// acedPutSym status code. A single-value buffer, as built by strRB, int2RB and rtt2RB,
        /// sets an atom. A buffer wrapped in RTLB and RTLE sets a list, as PutSym does.
        /// </summary>
        public static int AcadPutSym(string varname, Autodesk.AutoCAD.DatabaseServices.ResultBuffer rb)
        {
            return acedPutSym(varname, rb.UnmanagedObject);
        }
        /// <summary>
        /// Reads a LISP variable, and stat receives the acedGetSym code. Only when that code is
        /// RTNORM and a buffer came back is the buffer wrapped, with autoDelete true so disposing
        /// the wrapper frees the native memory; otherwise the result is null.
        /// </summary>
        public static Autodesk.AutoCAD.DatabaseServices.ResultBuffer AcadGetSym(string varname, ref int stat)
        {
            IntPtr pPtr = IntPtr.Zero;
            stat = acedGetSym(varname, out pPtr);
            if ((stat == RTNORM) && (pPtr != IntPtr.Zero))
            {
                return (Autodesk.AutoCAD.DatabaseServices.ResultBuffer)Autodesk.AutoCAD.Runtime.DisposableWrapper.Create(typeof(Autodesk.AutoCAD.DatabaseServices.ResultBuffer), pPtr, true);
            }
            return null;
        }

        /// <summary>
        /// Passes args to acedInvoke and wraps the returned buffer the same way AcadGetSym does.
        /// args must be a live ResultBuffer, because its UnmanagedObject pointer is handed over.
        /// </summary>
        public static Autodesk.AutoCAD.DatabaseServices.ResultBuffer InvokeLisp(Autodesk.AutoCAD.DatabaseServices.ResultBuffer args, ref int stat)
        {
            IntPtr pPtr = IntPtr.Zero;
            stat = acedInvoke(args.UnmanagedObject, out pPtr);
            if ((stat == RTNORM) && (pPtr != IntPtr.Zero))
            {
                return (Autodesk.AutoCAD.DatabaseServices.ResultBuffer)Autodesk.AutoCAD.Runtime.DisposableWrapper.Create(typeof(Autodesk.AutoCAD.DatabaseServices.ResultBuffer), pPtr, true);
            }
            return null;
        }

        /// <summary>
        /// Treats pattern as a regular expression anchored at the start of str, with no end anchor,
        /// so "AB" matches "ABC". Metacharacters keep their meaning, so "A.C" also matches "ABC",
        /// and an invalid pattern throws from the Regex constructor. An empty pattern never
        /// matches.
        /// </summary>
        public bool WcMatch(string str, string pattern)
        {
            if (pattern == string.Empty)
            {
                return false;
            }
            string wpattern = "^" + pattern;
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(wpattern);
            return reg.IsMatch(str);
        }

        /// <summary>
        /// (testi key pattern) writes the key and the pattern to the command line. It returns 1
        /// when the pattern, unanchored unlike in WcMatch, matches anywhere in the key, and 0
        /// otherwise. Both arguments must be strings, or the result is nil.
        /// </summary>
        [Autodesk.AutoCAD.Runtime.LispFunction("testi")]
        public object testCase(Autodesk.AutoCAD.DatabaseServices.ResultBuffer rb)
        {
            if (rb == null)
            {
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
            }

            Autodesk.AutoCAD.DatabaseServices.ResultBufferEnumerator rbe = rb.GetEnumerator();

            if (!rbe.MoveNext())
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);

            Autodesk.AutoCAD.DatabaseServices.TypedValue rtp = rbe.Current;

            if (rtp.TypeCode != RTSTR)
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
            string key = rtp.Value.ToString();

            if (!rbe.MoveNext())
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);

            rtp = rbe.Current;

            if (rtp.TypeCode != RTSTR)
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
            string str = rtp.Value.ToString();
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(str);
            WriteMessage(key+"," + reg.ToString() + "\n");
            bool res = reg.IsMatch(key, 0);
            if (res)
                return 1;
            return 0;
        }

        /// <summary>
        /// The PutSym command prompts for a variable name and sets that LISP variable to a
        /// one-element list holding "New String".
        /// </summary>
        [Autodesk.AutoCAD.Runtime.CommandMethod("PutSym")]
        public static void PutSym()
        {
            Autodesk.AutoCAD.EditorInput.Editor ed = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;
            Autodesk.AutoCAD.EditorInput.PromptResult pr = ed.GetString("\nName of lisp-variable: ");

            // The cast works because PromptStatus.OK shares RTNORM's value, so a cancelled prompt
            // leaves every variable untouched.
            if (pr.Status == (Autodesk.AutoCAD.EditorInput.PromptStatus) RTNORM)
            {

                Autodesk.AutoCAD.DatabaseServices.ResultBuffer rb = new Autodesk.AutoCAD.DatabaseServices.ResultBuffer();
                rb.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTLB, -1));
                rb.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTSTR, "New String"));
                rb.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTLE, -1));
                
                AcadPutSym(pr.StringResult, rb);
            }
        }

        /// <summary>
        /// Resolves filename through the host's file search for the active document's database,
        /// returning RTNORM with filepath set. Any exception is reported on the command line with
        /// an "AutoCad:" or "System:" prefix and becomes RTERROR, leaving filepath as it was.
        /// </summary>
        public int findfile(string filename, ref string filepath)
        {
            try
            {
                filepath = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.Current.FindFile(filename,
                    Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database, 
                    Autodesk.AutoCAD.DatabaseServices.FindFileHint.Default);

                return RTNORM;
            }
            catch (Autodesk.AutoCAD.Runtime.Exception va)
            {
                WriteMessage("AutoCad: " + va.Message + "\n");
                return VID.RTERROR;
            }
            catch (System.Exception ex)
            {
                WriteMessage("System: " + ex.Message + "\n");
                return VID.RTERROR;
            }
        }

        /// <summary>
        /// strRB, int2RB and rtt2RB each wrap one value as a single-element buffer for AcadPutSym:
        /// a string, an int stored as RTLONG, or a bool stored as LISP T or nil.
        /// </summary>
        private Autodesk.AutoCAD.DatabaseServices.ResultBuffer strRB(string value)
        {
            Autodesk.AutoCAD.DatabaseServices.ResultBuffer rb = new Autodesk.AutoCAD.DatabaseServices.ResultBuffer();
            rb.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTSTR, value));
            return rb;
        }
        private Autodesk.AutoCAD.DatabaseServices.ResultBuffer int2RB(int value)
        {
            Autodesk.AutoCAD.DatabaseServices.ResultBuffer rb = new Autodesk.AutoCAD.DatabaseServices.ResultBuffer();
            rb.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTLONG, value));
            return rb;
        }
        private Autodesk.AutoCAD.DatabaseServices.ResultBuffer rtt2RB(bool value)
        {
            Autodesk.AutoCAD.DatabaseServices.ResultBuffer rb = new Autodesk.AutoCAD.DatabaseServices.ResultBuffer();
            rb.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(value ? RTT : RTNIL));
            return rb;
        }

        /// <summary>
        /// Dtfi, Dtfs and Nfi are taken from Common when initialised, Nfi once for the type. Nfi
        /// governs the numbers parsed and printed in this class, and Dtfs the Oracle date text.
        /// </summary>
        public System.Globalization.DateTimeFormatInfo Dtfi = Common.Dti;
        public string Dtfs = Common.Dtfs;

        /// <summary>
        /// dataSource receives the database published by vid_vidpath. Being static, it shows the
        /// latest value to every document's instance.
        /// </summary>
        public static string dataSource = string.Empty;
        /// <summary>
        /// errorText holds the message of the last exception caught by listToArrayList and is
        /// cleared at the start of each such call.
        /// </summary>
        public string errorText = string.Empty;
       
        public static System.Globalization.NumberFormatInfo Nfi = Common.Nfi;

        /// <summary>
        /// vid_cfgname is per instance. It starts as "vidpath.cfg", and vid_vidpath replaces it
        /// with the registry root directory plus "vpconfig.cfg"; after that, vid_vidpath2 in the
        /// same document reads that file too.
        /// </summary>
        private string vid_cfgname = "vidpath.cfg";
        /// <summary>
        /// polku, dpolku and fpolku are static and set by vid_vidpath from the config line whose
        /// key equals the upper-cased first five characters of its argument. vid_vidpath2 uses
        /// locals of the same names instead.
        /// </summary>
        private static string polku = "";
        private static string dpolku = "";
        private static string fpolku = "";
        /// <summary>
        /// rootDirectory prefixes every configured path and stays empty until vid_vidpath reads it
        /// from the registry. databaseName keeps the registry connect string even when a DBSDR line
        /// supplies another database.
        /// </summary>
        public static string rootDirectory = string.Empty;
        public static string databaseName = string.Empty;
        public static string baseDirectory = string.Empty;
        /// <summary>
        /// Basedirisset makes baseDirectory capture the process current directory only on the first
        /// vid_vidpath call in the process, so later directory changes don't move it.
        /// </summary>
        private static bool Basedirisset = false;

        /// <summary>
        /// (vid_setcurdirtobasedir) sets the process current directory to baseDirectory and returns
        /// T. It returns nil until vid_vidpath has set baseDirectory, and its arguments are not
        /// examined.
        /// </summary>
        [Autodesk.AutoCAD.Runtime.LispFunction("vid_setcurdirtobasedir")]
        public object vid_setcurdirtobasedir(Autodesk.AutoCAD.DatabaseServices.ResultBuffer rb)
        {
            if (baseDirectory == string.Empty)
            {
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
            }
            else
            {
                System.IO.Directory.SetCurrentDirectory(baseDirectory);
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTT);
            }
        }

        /// <summary>
        /// (vid_vars name) checks that its first argument is a string and hands it to vid_vidpath,
        /// where only its first five characters matter.
        /// </summary>
        [Autodesk.AutoCAD.Runtime.LispFunction("vid_vars")]
        public object vid_vars(Autodesk.AutoCAD.DatabaseServices.ResultBuffer rb)
        {
            if (rb == null)
            {
                WriteMessage("Invalid vid_vars call.\n");
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
            }

            Autodesk.AutoCAD.DatabaseServices.ResultBufferEnumerator rbe = rb.GetEnumerator();

            if (!rbe.MoveNext()) // required param
            {
                WriteMessage("Invalid vid_vars call.\n");
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
            }

            Autodesk.AutoCAD.DatabaseServices.TypedValue tValue = rbe.Current;

            if (tValue.TypeCode != RTSTR)
            {
                WriteMessage("Invalid vid_vars call parameter.\n");
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
            }

            string param = tValue.Value.ToString();
            return vid_vidpath(param);
        }
        /// <summary>
        /// Configures the session for the application named by param. It reads version-dependent
        /// settings from the registry, parses the config file line by line, and publishes the
        /// results as LISP variables. It returns RTERROR when the registry key, the config file or
        /// its contents are missing. Otherwise it returns 1, even when the application is unknown
        /// or the license condition fails.
        /// </summary>
        private object vid_vidpath(string param)
        {
            int viate_ac = -1;
            string rootdir = "";
            string vid_language = "FIN";
            bool vid_DSource = false;
            string asi_driver = "";
            bool asi_se = false;
            bool vid_ASIDbMan = false;
            string customer = "";
            string vid_custdir = "";
            string vid_userdir = "";
            string aloitus_lsp = "aloitus.lsp";
            string vpolku = "";
            string spolku = "";
            string ipolku = "";
            string imenu = "";
            string smenu = "";
            string db_spr = "";
            string ad_spr = "";
            string arx_spr = "";
            bool vid_USE_ADS = false;
            bool vid_USE_VIDDB = false;
            int max_lang = 5;
            string autologon = "";
            string database = "";
            // tstr is at most the first five characters of param in upper case, matching how
            // config keys are cut. So "viatekoe" becomes "VIATE" and "ab" becomes "AB".
            string tstr = param.Substring(0, Math.Min(max_lang, param.Length)).ToUpper();
            string vid_cfgfile = "";
            ArrayList aLst = new ArrayList();
            string[] cfparams = new string[5];
            int stat = 0;
            string npVersion = "17.20";
            // The registry is read only when the LISP variable NP_FINVP_NPVER exists, and its
            // string value picks the version subkey, falling back to the default when it isn't a
            // string. Without the variable the whole registry step is skipped, and vid_cfgname
            // keeps its current value.
            Autodesk.AutoCAD.DatabaseServices.ResultBuffer rBuf = AcadGetSym("NP_FINVP_NPVER", ref stat);
            if (rBuf != null)
            {
                Autodesk.AutoCAD.DatabaseServices.ResultBufferEnumerator rbe = rBuf.GetEnumerator();
                if (rbe.MoveNext())
                {
                    if (rbe.Current.TypeCode == RTSTR)
                        npVersion = rbe.Current.Value.ToString();
                    else { WriteMessage(" Invalid np_finvp_npver, using 17.20\n"); }
                }
                else { WriteMessage(" Failed getting np_finvp_npver, using 17.20\n"); }

                // Registry entries
                string registry_location = @"SOFTWARE\CyvoVo\Beldalio\" + npVersion + @"\FinnishValuePack";
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(registry_location);

                // A missing subkey for that version stops the call with RTERROR before any config
                // file is read.
                if (key == null)
                {
                    WriteMessage("GARNOTRO version " + npVersion + ":  registered installation data not found.");
                    return VID.RTERROR;
                }
                else
                {
                    object value = key.GetValue("DbConnectString");

                    if (value != null)
                    {
                        database = value.ToString();
                        databaseName = database;
                    }

                    value = key.GetValue("RootDirectory");

                    if (value != null)
                    {
                        rootDirectory = value.ToString();
                        // The config name is built by plain concatenation, so the registry root
                        // directory has to end with a path separator. The same holds for every
                        // path built from rootDirectory below.
                        vid_cfgname = rootDirectory + "vpconfig.cfg";
                    }
                    key.Close();
                }
            }

            // findfile lets the host's file search locate the name, so the default relative name
            // can resolve inside a search folder. On failure both findfile's message and this one
            // are written before RTERROR is returned.
            if (RTNORM != findfile(vid_cfgname, ref vid_cfgfile))
            {
                WriteMessage("CFG file " + vid_cfgname + " not found.");
                return VID.RTERROR;
            }

            try
            {
                FileInfo fInfo = new FileInfo(vid_cfgfile);

                if (!fInfo.Exists)
                {
                    WriteMessage("File " + vid_cfgfile + " not found.");
                    return VID.RTERROR;
                }

                // File.OpenText reads as UTF-8, unlike the list file functions, which use code
                // page 1252.
                using (StreamReader oReader = File.OpenText(vid_cfgfile))
                {
                    // reset the buffer to be empty
                    string eLine = null;

                    // Ensure that we're not at the end of the file
                    // and Read the file
                    while ((eLine = oReader.ReadLine()) != null)
                    {
                        aLst.Add(eLine);
                    }
                }
            }
            catch (Exception eSys)
            {
                WriteMessage(eSys.Message);
                return VID.RTERROR;
            }

            if (aLst.Count < 1)
            {
                WriteMessage("CFG file is empty.");
                return VID.RTERROR;
            }

            string sep = " ";
            char[] sepC = sep.ToCharArray();

            // Each line is trimmed, and blank lines or lines starting with ; are skipped. The rest
            // is split on spaces, and lines with fewer than two tokens are ignored, so a value
            // can't contain a space.
            foreach (string cs in aLst)
            {
                string s = cs.Trim();
                if (s.Length == 0 || s[0] == ';')
                {
                    continue;
                }

                string[] values = null;
                values = s.Split(sepC, StringSplitOptions.RemoveEmptyEntries);

                if (values.Length < 2)
                {
                    continue;
                }
                // cfparams receives the key, upper-cased and cut to five characters, plus up to
                // three values, with missing ones as empty strings. So "langu  ENU" yields LANGU,
                // ENU, "" and "". Any longer key sharing those five characters, such as VIATEX, is
                // treated the same.
                for(int six = 0; six < 4; six++)
                {
                    if (six < values.Length)
                    {
                        string s1 = values[six].Trim();
                        if (six == 0)
                        {
                            cfparams[six] = s1.ToUpper().Substring(0, Math.Min(max_lang, s1.Length));
                        }
                        else
                            cfparams[six] = s1;
                    }
                    else
                        cfparams[six] = "";
                }

                // Keys are tested in this order, so the tstr branch at the end is reached only
                // when param's prefix is none of the fixed keys. A later line with the same key
                // overwrites an earlier one. A VID_A value is published at once as the long
                // Vid_Authorization_Code when it parses as an int, and ignored otherwise.
                if (cfparams[0] == "VID_A") // Auto Hetu rajoitus
                {
                    int ac = 0;
                    if (int.TryParse(cfparams[1], out ac))
                    {
                        viate_ac = ac;
                        AcadPutSym("Vid_Authorization_Code", int2RB(viate_ac));
                    }
                }
                else if (cfparams[0] == "VIATE")
                {
                    // VIATE, like ROOTD and the tstr line, prefixes its value with rootDirectory,
                    // whereas CUSTD and USERD take their values as written.
                    vpolku = rootDirectory + cfparams[1];
                }
                else if (cfparams[0] == "ROOTD") // Rennolor rootdirectory
                {
                    rootdir = rootDirectory + cfparams[1];
                }
                else if (cfparams[0] == "CUSTD") // Customer rootdirectory
                {
                    vid_custdir = cfparams[1];
                }
                else if (cfparams[0] == "LANGU") // systeemikielikoodi ENU,DEU,FIN,SVE,NOR
                {
                    vid_language = cfparams[1].Substring(0, Math.Min(9, cfparams[1].Length));
                }
                else if (cfparams[0] == "USERD")
                {
                    vid_userdir = cfparams[1];
                }
                else if (cfparams[0] == "DBSPR") // ASI DbManager ohjelmantunnus
                {
                    db_spr = cfparams[1];
                }
                else if (cfparams[0] == "ADSPR") // VIDRL ohjelmantunnus
                {
                    ad_spr = cfparams[1];
                }
                else if (cfparams[0] == "ARXPR") // VIDRL ohjelmantunnus
                {
                    arx_spr = cfparams[1];
                }
                else if (cfparams[0] == "VIDDB") // VIDRL kaytossa Y or N
                {
                    vid_USE_VIDDB = false;
                    // RemoveEmptyEntries guarantees a non-empty second token, so its first
                    // character always exists. Only a value starting with Y or y turns the flag
                    // on.
                    if (cfparams[1].ToUpper()[0] == 'Y')
                    {
                        vid_USE_VIDDB = true;
                    }
                }
                else if (cfparams[0] == "CUSTO")
                {
                    // Only values of three or more characters set customer, and only their first
                    // three characters are kept.
                    if (cfparams[1].Length > 2)
                        customer = cfparams[1].Substring(0, 3);
                }
                else if (cfparams[0] == "DBSDR") // ASI l tyyppi
                {
                    // A DBSDR line marks a data source, and the first letters of its third token
                    // pick the driver. A also takes the fourth token as database and sets asi_se.
                    // O takes the fourth token as database while vid_ASIDbMan is false. SQ takes
                    // no database. Anything else, including a missing third token, selects the
                    // server driver.
                    vid_DSource = true;
                    asi_se = false;
                    //ASIDBS VA_SQL VA_ORACLE VA_ACCESS
                    if (cfparams[2].ToUpper().StartsWith("A", StringComparison.Ordinal))
                    {
                        asi_driver = "ASIDBS_DRIVER";
                        database = cfparams[3];
                        asi_se = true;
                    }
                    else if (cfparams[2].ToUpper().StartsWith("O", StringComparison.Ordinal))
                    {
                        asi_driver = "VIDORACLE_DRIVER";
                        if (!vid_ASIDbMan)
                        {
                            database = cfparams[3];
                        }
                    }
                    else if (cfparams[2].ToUpper().StartsWith("SQ", StringComparison.Ordinal))
                    {
                        asi_driver = "VIDSQLBASE_DRIVER";
                    }
                    else
                    {
                        asi_driver = "VIDSERVER_DRIVER";
                    }
                }
                else if (cfparams[0] == "LISPV")
                {
                    // LISPV publishes its third token as the string variable vid_lvar plus the
                    // second token, so "LISPV X abc" sets vid_lvarX to "abc".
                    if ((cfparams[1] != "") && (cfparams[2] != ""))
                    {
                        string lvarx = "vid_lvar" + cfparams[1];
                        AcadPutSym(lvarx, strRB(cfparams[2]));
                    }
                }
                else if (cfparams[0] == "AUTOL")
                {
                    if (cfparams[1] != "")
                    {
                        // The autologon value is published at once and also decides the license
                        // step after parsing.
                        autologon = cfparams[1];
                        AcadPutSym("vid_autologon", strRB(autologon));
                    }
                }
                else if (cfparams[0] == tstr)
                {
                    // The line whose key equals tstr sets the static polku and its sym/ and db/
                    // subpaths and publishes them at once, so these variables exist even when the
                    // license step later publishes nothing more.
                    polku = rootDirectory + cfparams[1];
                    dpolku = polku + "sym/";
                    fpolku = polku + "db/";

                    AcadPutSym("polku", strRB(polku));
                    AcadPutSym("dpolku", strRB(dpolku));
                    AcadPutSym("fpolku", strRB(fpolku));
                }
            }

            // Without a ROOTD line, rootdir falls back to base/ under rootDirectory, and stays
            // empty if rootDirectory is empty too.
            if (rootdir == "" && rootDirectory != "")
            {
                rootdir = rootDirectory + "base/";
            }

            // vid_USE_ADS follows the last DBSDR line: any driver except the server driver turns
            // it on. Without a DBSDR line it stays off, which also clears asi_se.
            if (vid_DSource)
            {
                if (asi_driver != "VIDSERVER_DRIVER")
                {
                    vid_USE_ADS = true;
                }
                else
                {
                    vid_USE_ADS = false;
                }
            }
            if (!vid_USE_ADS)
            {
                asi_se = false;
            }

            string aloitusPath = polku + aloitus_lsp;
            // Unless tstr is VIATE, the file aloitus.lsp must be found under polku. If it isn't,
            // an empty polku means no config line matched param; otherwise the three static paths
            // are cleared. Variables published earlier keep their values unless the license branch
            // below republishes the cleared ones.
            if ("VIATE" != tstr && findfile(polku + aloitus_lsp, ref aloitusPath) != RTNORM)
            {
                if (polku == "")
                {
                    WriteMessage("\nUnknown application: " + param);
                }
                else
                {
                    WriteMessage("\nApplication " + param + " has not been installed..");
                    fpolku = dpolku = polku = "";
                }
            }

            // baseDirectory is captured once per process as the current directory plus a forward
            // slash, or "./" if reading the current directory throws.
            if (!Basedirisset)
            {
                baseDirectory = "./";
                try
                {
                    string path = System.IO.Directory.GetCurrentDirectory();
                    baseDirectory = path + "/";
                }
                catch (System.Exception ex)
                {
                    WriteMessage(ex.Message);
                }
                Basedirisset = true;
            }

            // Without CUSTD or USERD lines, both directories fall back to baseDirectory.
            if (vid_custdir == "")
            {
                vid_custdir = baseDirectory;
            }
            if (vid_language == "")
            {
                vid_language = "FIN";
            }
            if (vid_userdir == "")
            {
                vid_userdir = baseDirectory;
            }

            // Most variables are published only when autologon equals a fixed value or
            // License.CheckLicense accepts it with "17". Otherwise only the variables set during
            // parsing are in place, and the call still returns 1.
            License license = new License();
            if ((autologon == "POHREK") || (license.CheckLicense(autologon, "17")))
            {
                AcadPutSym("vpolku", strRB(vpolku));
                AcadPutSym("rennolor", strRB(vpolku));
                AcadPutSym("polku", strRB(polku));
                AcadPutSym("dpolku", strRB(dpolku));
                AcadPutSym("fpolku", strRB(fpolku));
                // spolku, ipolku and the two menu variables go out as the empty strings they start
                // as in this method.
                AcadPutSym("spolku", strRB(spolku));
                AcadPutSym("ipolku", strRB(ipolku));
                AcadPutSym("#smntc", strRB(smenu));
                AcadPutSym("#imntc", strRB(imenu));
                AcadPutSym("#customer", strRB(customer));
                AcadPutSym("#rootdir", strRB(rootdir));
                // #asidbname and the static dataSource receive the database from the last A or O
                // DBSDR line, or else the registry connect string.
                AcadPutSym("#asidbname", strRB(database));
                dataSource = database;
                AcadPutSym("#basedir", strRB(baseDirectory));
                AcadPutSym("vid_custdir", strRB(vid_custdir));
                AcadPutSym("vid_language", strRB(vid_language));
                AcadPutSym("vid_userdir", strRB(vid_userdir));
                AcadPutSym("vid_dbsprog", strRB(db_spr));
                AcadPutSym("vid_adsprog", strRB(ad_spr));
                // vid_arxprog is published only for a value longer than two characters, so a
                // shorter or absent ARXPR leaves any earlier value of that variable in place.
                if (arx_spr.Length > 2)
                    AcadPutSym("vid_arxprog", strRB(arx_spr));

                // The three flags are published as LISP T or nil through rtt2RB.
                AcadPutSym("#viddb", rtt2RB(vid_USE_VIDDB));
                AcadPutSym("#ads", rtt2RB(vid_USE_ADS));
                AcadPutSym("#asidb", rtt2RB(asi_se));
            }
            return 1;
        }

        /// <summary>
        /// (adsvpl2 name) validates its string argument the same way vid_vars does and returns the
        /// list built by vid_vidpath2.
        /// </summary>
        [Autodesk.AutoCAD.Runtime.LispFunction("adsvpl2")]
        public object adsvpl2(Autodesk.AutoCAD.DatabaseServices.ResultBuffer rb)
        {
            if (rb == null)
            {
                WriteMessage("Invalid adsvpl2 call.\n");
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
            }

            Autodesk.AutoCAD.DatabaseServices.ResultBufferEnumerator rbe = rb.GetEnumerator();

            if (!rbe.MoveNext()) // required param
            {
                WriteMessage("Invalid adsvpl2 call.\n");
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
            }

            Autodesk.AutoCAD.DatabaseServices.TypedValue tValue = rbe.Current;

            if (tValue.TypeCode != RTSTR)
            {
                WriteMessage("Invalid adsvpl2 call parameter.\n");
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
            }

            string param = tValue.Value.ToString();
            return vid_vidpath2(param);
        }
        /// <summary>
        /// Reads the same config file without publishing anything. It returns (polku dpolku vpolku
        /// spolku ipolku viddb ads), with the last two as 0 or 1 shorts; spolku and ipolku are
        /// always empty here. Its paths are locals that shadow the static fields. It relies on an
        /// earlier vid_vidpath in the same document for vid_cfgname to point at the registry config
        /// and for rootDirectory to prefix the paths.
        /// </summary>
        private object vid_vidpath2(string param)
        {
            string polku = "";
            string dpolku = "";
            string spolku = "";
            string ipolku = "";
            string vpolku = "";
            string tstr = "";
            short vid_USE_ADS = 0;
            short vid_ASIDbManager = 0;
            int max_lang = 5;
            tstr = param.Substring(0, Math.Min(max_lang, param.Length)).ToUpper();
            string viaPath = "";
            ArrayList aLst = new ArrayList();
            string[] cfparams = new string[5];

            // Errors finding, opening or reading the config file return RTERROR, exactly as in
            // vid_vidpath.
            if (RTNORM != findfile(vid_cfgname, ref viaPath))
            {
                WriteMessage("CFG file " + vid_cfgname + " not found.");
                return VID.RTERROR;
            }
            try
            {
                FileInfo fInfo = new FileInfo(viaPath);

                if (!fInfo.Exists)
                {
                    WriteMessage("File " + viaPath + " not found.");
                    return VID.RTERROR;
                }

                using (StreamReader oReader = File.OpenText(viaPath))
                {
                    // reset the buffer to be empty
                    string eLine = null;

                    // Ensure that we're not at the end of the file
                    // and Read the file
                    while ((eLine = oReader.ReadLine()) != null)
                    {
                        aLst.Add(eLine);
                    }
                }
            }
            catch (Exception eSys)
            {
                WriteMessage(eSys.Message);
                return VID.RTERROR;
            }

            if (aLst.Count < 1)
            {
                WriteMessage("CFG file is empty.");
                return VID.RTERROR;
            }

            string sep = " ";
            char[] sepC = sep.ToCharArray();

            foreach (string cs in aLst)
            {
                string s = cs.Trim();
                if (s.Length == 0 || s[0] == ';')
                {
                    continue;
                }

                string[] values = null;
                values = s.Split(sepC, StringSplitOptions.RemoveEmptyEntries);

                if (values.Length < 2)
                {
                    continue;
                }
                for (int six = 0; six < 4; six++)
                {
                    if (six < values.Length)
                    {
                        string s1 = values[six].Trim();
                        if (six == 0)
                        {
                            cfparams[six] = s1.ToUpper().Substring(0, Math.Min(max_lang, s1.Length));
                        }
                        else
                            cfparams[six] = s1;
                    }
                    else
                        cfparams[six] = "";
                }

                // The tstr match is tested first here. So, unlike in vid_vidpath, a param starting
                // with VIATE sets polku from the VIATE line, and vpolku then stays empty.
                if (tstr == cfparams[0]) // prog tunniste
                {
                    polku = rootDirectory + cfparams[1];
                    dpolku = polku + "sym/";
                }
                else if (cfparams[0] == "VIATE")
                {
                    vpolku = rootDirectory + cfparams[1];
                }
                else if (cfparams[0] == "VIDDB")
                {
                    if (cfparams[1].ToUpper()[0] == 'Y')
                        vid_ASIDbManager = 1;
                    else
                        vid_ASIDbManager = 0;
                }
                else if (cfparams[0] == "VIDAD")
                {
                    // VIDAD and DBSDR both write vid_USE_ADS, so whichever line comes last in the
                    // file wins. DBSDR turns it on only for third tokens starting with A or O.
                    if (cfparams[1].ToUpper()[0] == 'Y')
                        vid_USE_ADS = 1;
                    else
                        vid_USE_ADS = 0;
                }
                else if (cfparams[0] == "DBSDR")
                {
                    if (cfparams[2].ToUpper().StartsWith("A", StringComparison.Ordinal))
                        vid_USE_ADS = 1;
                    else if (cfparams[2].ToUpper().StartsWith("O", StringComparison.Ordinal))
                        vid_USE_ADS = 1;
                    else
                        vid_USE_ADS = 0;
                }

            }
            // The result is one list of five strings and two shorts in a fixed order, which
            // callers read by position.
            Autodesk.AutoCAD.DatabaseServices.ResultBuffer lstr = new Autodesk.AutoCAD.DatabaseServices.ResultBuffer();
            lstr.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTLB));
            lstr.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTSTR, polku));
            lstr.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTSTR, dpolku));
            lstr.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTSTR, vpolku));
            lstr.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTSTR, spolku));
            lstr.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTSTR, ipolku));
            lstr.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTSHORT, vid_ASIDbManager));
            lstr.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTSHORT, vid_USE_ADS));
            lstr.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTLE));
            return lstr;
        }

        #region Lisp functions for ACAD 2011

        /// <summary>
        /// (ads_glrevp ename) reverses the vertex order of a lightweight polyline in place and
        /// returns 1. Bulges are negated and start and end widths swapped, so the shape is
        /// unchanged. It returns nil for a missing, non-entity, null, invalid or erased argument,
        /// for an old-style 2D polyline, and for any entity that isn't a Polyline.
        /// </summary>
        [Autodesk.AutoCAD.Runtime.LispFunction("ads_glrevp")]
        public object revPolyline(Autodesk.AutoCAD.DatabaseServices.ResultBuffer rb)
        {
            if (rb == null)
            {
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
            }

            Autodesk.AutoCAD.DatabaseServices.ResultBufferEnumerator rbe = rb.GetEnumerator();

            if (!rbe.MoveNext()) // object
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);

            Autodesk.AutoCAD.DatabaseServices.TypedValue rtp = rbe.Current;

            if (rtp.TypeCode != RTENAME)
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
            if (rtp.Value == null)
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
 
            Autodesk.AutoCAD.ApplicationServices.Document doc =
                   Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc.Editor;

            Autodesk.AutoCAD.DatabaseServices.ObjectId pId;

            pId = (Autodesk.AutoCAD.DatabaseServices.ObjectId)rtp.Value;
            if (pId.IsNull || !pId.IsValid || pId.IsErased || pId.IsEffectivelyErased)
            { 
                WriteMessage("\nEntity is null or not valid.");                
                return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
            }
            // The entity's own database is used, which need not be the active document's.
            Autodesk.AutoCAD.DatabaseServices.Database acCurDb = pId.Database;
            Autodesk.AutoCAD.DatabaseServices.TransactionManager tMan = acCurDb.TransactionManager;

            using (Autodesk.AutoCAD.DatabaseServices.Transaction acTrans = tMan.StartTransaction())
            {
				// This transaction only serves the type check. Disposing it uncommitted aborts it,
				// which changes nothing because the entity was opened for read.
				if(((Autodesk.AutoCAD.DatabaseServices.Entity)acTrans.GetObject(pId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead)).GetType().Name == "Polyline2d")
                {
                    WriteMessage("\nOnly LWPOLYLINE can be reversed.\n");
                    return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
                }
            }
            Autodesk.AutoCAD.DatabaseServices.Transaction trans = tMan.StartTransaction();
            try
            {
                Autodesk.AutoCAD.DatabaseServices.Polyline lwpoly = new Autodesk.AutoCAD.DatabaseServices.Polyline();

                // TransactionManager.GetObject opens the entity for write through the transaction
                // just started.
                Autodesk.AutoCAD.DatabaseServices.Entity surfEnt = (Autodesk.AutoCAD.DatabaseServices.Entity)
                       tMan.GetObject(pId,
                       Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite, true);

                if (surfEnt.GetType().Name == "Polyline")
                    lwpoly = (Autodesk.AutoCAD.DatabaseServices.Polyline)surfEnt;
                else
                {
                    trans.Commit();
                    WriteMessage("Entity is not polyline.");
                    return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
                }

                int NumberofVertices = lwpoly.NumberOfVertices;
                List<Autodesk.AutoCAD.Geometry.Point2d> vPt = new List<Autodesk.AutoCAD.Geometry.Point2d>();
                List<double> vBulge = new List<double>();
                List<double> vSw = new List<double>();
                List<double> vEw = new List<double>();

                // sw and ew only seed the vertices added below; the per-segment calls that follow
                // overwrite every width they set.
                double sw = lwpoly.GetStartWidthAt(NumberofVertices-1);
				double ew = sw;
                for (int i = 0; i < NumberofVertices; i++)
                {
                    vPt.Add(lwpoly.GetPoint2dAt(i));
                    vBulge.Add(lwpoly.GetBulgeAt(i));
                    vSw.Add(lwpoly.GetStartWidthAt(i));
                    vEw.Add(lwpoly.GetEndWidthAt(i));
                }
                int j = NumberofVertices;
                // Vertices N-2 down to 0 are appended after the last one, and each time the
                // segment ending at the new vertex takes the source segment's negated bulge and
                // swapped widths. Trace for v0 v1 v2: appending v1 and then v0 gives v0 v1 v2 v1
                // v0. Segment 2 then mirrors segment 1, and segment 3 mirrors segment 0.
                for (int i = NumberofVertices - 2; i >= 0; i--)
                {
                    lwpoly.AddVertexAt(j, vPt[i], 0, sw, ew);
                    lwpoly.SetBulgeAt(j - 1, -vBulge[i]);
                    lwpoly.SetStartWidthAt(j - 1, vEw[i]);
                    lwpoly.SetEndWidthAt(j - 1, vSw[i]);
                    j++;
                }
                // The last appended vertex starts the closing segment when the polyline is closed,
                // so it takes the data of the original closing segment that started at vertex N-1.
                lwpoly.SetBulgeAt(j - 1, -vBulge[NumberofVertices - 1]);
                lwpoly.SetStartWidthAt(j - 1, vEw[NumberofVertices - 1]);
                lwpoly.SetEndWidthAt(j - 1, vSw[NumberofVertices - 1]);
                // Removing the first N-1 vertices leaves the original last vertex followed by the
                // copies, v2 v1 v0 in the trace, and the count is back to N.
                for (int i = 0; i < NumberofVertices - 1; i++)
                {
                    lwpoly.RemoveVertexAt(0);
                }

                trans.Commit();
            }
            finally
            {
                if (trans != null)
                    trans.Dispose();
            }
            return 1;
        }

        /// <summary>
        /// Appends a new, not yet database-resident entity to model space of the active document
        /// inside tr and registers it with the transaction. The caller must commit tr for the
        /// entity to persist, and the method returns true whenever no exception occurs.
        /// </summary>
        private bool AddEntityToDb(Autodesk.AutoCAD.DatabaseServices.Entity ent, Autodesk.AutoCAD.DatabaseServices.Transaction tr)
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc =
                Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            // Get the current document's database
            Autodesk.AutoCAD.DatabaseServices.BlockTable bt =
                tr.GetObject(doc.Database.BlockTableId, 
                    Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.BlockTable;
            Autodesk.AutoCAD.DatabaseServices.BlockTableRecord btr =
                (Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)
                tr.GetObject(bt[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace],
                             Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);
            btr.AppendEntity(ent);
            tr.AddNewlyCreatedDBObject(ent, true);
            
            return true;
        }
        //      ADS_GLINT.CPP provides vid_IntersectWith Command to get inters

        [Autodesk.AutoCAD.Runtime.LispFunction("ads_glint")]
		public object ads_glint(Autodesk.AutoCAD.DatabaseServices.ResultBuffer rb)
		{
			// (ads_glint a b [c [d]]) returns the intersections as a list of 3D points, or nil
			// when there are none. In the point form, a and b define a temporary line, c must be
			// an entity name and d is the optional method. In the entity form, a and b are entity
			// names and c is the method. fmode counts the arguments received, from 2 to 4.
			Autodesk.AutoCAD.ApplicationServices.Document doc =
				Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
			Autodesk.AutoCAD.EditorInput.Editor ed = doc.Editor;
			
			int method = 0;
			bool bLine = false; bool bLine1 = false;
			int fmode = 2;
			
			bool inters = false;
			if(rb == null)
			{
				return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
			}
			Autodesk.AutoCAD.DatabaseServices.ResultBufferEnumerator rbe = rb.GetEnumerator();
			if (!rbe.MoveNext()) 
			{
				return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
			}
			Autodesk.AutoCAD.DatabaseServices.TypedValue pParam1 = rbe.Current;
			if (!rbe.MoveNext()) 
			{
				return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
			}
			Autodesk.AutoCAD.DatabaseServices.TypedValue pParam2 = rbe.Current;
			Autodesk.AutoCAD.DatabaseServices.TypedValue pParam3 = new Autodesk.AutoCAD.DatabaseServices.TypedValue();
			if (rbe.MoveNext()) 
			{
				pParam3 = rbe.Current;
				fmode++;
			}
			Autodesk.AutoCAD.DatabaseServices.TypedValue pParam4 = new Autodesk.AutoCAD.DatabaseServices.TypedValue();
			if (rbe.MoveNext()) 
			{
				pParam4 = rbe.Current;
				fmode++;
			}

			Autodesk.AutoCAD.Geometry.Point3d p1 = new Autodesk.AutoCAD.Geometry.Point3d();
			Autodesk.AutoCAD.Geometry.Point3d p2 = new Autodesk.AutoCAD.Geometry.Point3d();
			Autodesk.AutoCAD.Geometry.Point2d pt;
			Autodesk.AutoCAD.Geometry.Point3d pt3d;
			Autodesk.AutoCAD.Geometry.Point2d pt2d;
			Autodesk.AutoCAD.Geometry.Point3d pt3d2;

			// 2D points are lifted to z = 0, so both point types become Point3d.
			if (pParam1.TypeCode == RTPOINT || pParam1.TypeCode == RT3DPOINT)
			{	// using points
				if (pParam1.TypeCode == RTPOINT)
				{
					pt = (Autodesk.AutoCAD.Geometry.Point2d)pParam1.Value;
					p1 = new Autodesk.AutoCAD.Geometry.Point3d(pt.X, pt.Y, 0);
				}
				else
				{
					pt3d = (Autodesk.AutoCAD.Geometry.Point3d)pParam1.Value;
					p1 = new Autodesk.AutoCAD.Geometry.Point3d(pt3d.X, pt3d.Y, pt3d.Z);
				}

				if (pParam2.TypeCode != RTPOINT && pParam2.TypeCode != RT3DPOINT)
				{
					ed.WriteMessage("\nSecond parameter was not a point.");
					return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
				}
				if (pParam2.TypeCode == RTPOINT)
				{
					pt2d = (Autodesk.AutoCAD.Geometry.Point2d)pParam2.Value;
					p2 = new Autodesk.AutoCAD.Geometry.Point3d(pt2d.X, pt2d.Y, 0);
				}
				else
				{
					pt3d2 = (Autodesk.AutoCAD.Geometry.Point3d)pParam2.Value;
					p2 = new Autodesk.AutoCAD.Geometry.Point3d(pt3d2.X, pt3d2.Y, pt3d2.Z);
				}
				inters = true;
				// The point form needs its entity argument, so fewer than three arguments give
				// nil; the method is read only when a fourth argument is a short.
				if (fmode < 3) 
						{
					return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
				}
				if (fmode == 4 && pParam4.TypeCode == RTSHORT)
				{
					method = System.Int16.Parse(pParam4.Value.ToString());
				}
			}
			else
			{ // object given
				if (pParam1.TypeCode != RTENAME) 
				{
					return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
				}
				if (pParam2.TypeCode != RTENAME) 
				{
					return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
				}
				// In the entity form, a third argument that is not a short leaves method at 0.
				if (fmode > 2 && pParam3.TypeCode == RTSHORT) 
				{
					method = System.Int16.Parse(pParam3.Value.ToString());
				}
			}
			Autodesk.AutoCAD.DatabaseServices.Entity e1;
			Autodesk.AutoCAD.DatabaseServices.Entity e2;
			Autodesk.AutoCAD.DatabaseServices.ObjectId entity1;
			Autodesk.AutoCAD.DatabaseServices.ObjectId entity2;

			if (inters)
			{
				// The constructed Line never enters a database and the stored entities are cloned
				// inside read transactions, so the intersection works on in-memory copies and the
				// drawing is not changed.
				e1 = new Autodesk.AutoCAD.DatabaseServices.Line(p1, p2);
				bLine1 = true;
				entity2 = (Autodesk.AutoCAD.DatabaseServices.ObjectId)pParam3.Value;
				Autodesk.AutoCAD.DatabaseServices.Database dwg2 = entity2.Database;
				Autodesk.AutoCAD.DatabaseServices.TransactionManager tman2 = dwg2.TransactionManager;
				using (Autodesk.AutoCAD.DatabaseServices.Transaction acTrans2 = tman2.StartTransaction())
				{
					// The third argument is cast to ObjectId without a type check, so in the point
					// form it has to be an entity name.
					e2 = (Autodesk.AutoCAD.DatabaseServices.Entity)((Autodesk.AutoCAD.DatabaseServices.Entity)acTrans2.GetObject(entity2, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead)).Clone();
					if(e2.GetType().Name == "Line")
						bLine = true;
				}

			}
			else
			{
				entity1 = (Autodesk.AutoCAD.DatabaseServices.ObjectId)pParam1.Value;
				entity2 = (Autodesk.AutoCAD.DatabaseServices.ObjectId)pParam2.Value;
				// Both entities are opened through a transaction of entity2's database, so the two
				// are expected to live in the same drawing.
				Autodesk.AutoCAD.DatabaseServices.Database dwg2 = entity2.Database;
				Autodesk.AutoCAD.DatabaseServices.TransactionManager tman2 = dwg2.TransactionManager;
				using (Autodesk.AutoCAD.DatabaseServices.Transaction acTrans2 = tman2.StartTransaction())
				{
					e1 = (Autodesk.AutoCAD.DatabaseServices.Entity)((Autodesk.AutoCAD.DatabaseServices.Entity)acTrans2.GetObject(entity1, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead)).Clone();
					e2 = (Autodesk.AutoCAD.DatabaseServices.Entity)((Autodesk.AutoCAD.DatabaseServices.Entity)acTrans2.GetObject(entity2, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead)).Clone();
					// Only an exact Line type sets these flags, so only Lines are ever extended
					// below.
					if(e1.GetType().Name == "Line")
						bLine1 = true;
					if(e2.GetType().Name == "Line")
						bLine = true;
				}

			}
			// maaritellaan leikkauspinta  z = 0
			Autodesk.AutoCAD.Geometry.Plane plane = new Autodesk.AutoCAD.Geometry.Plane(new Autodesk.AutoCAD.Geometry.Point3d(0,0,0),
												new Autodesk.AutoCAD.Geometry.Vector3d(0,0,1));
			Autodesk.AutoCAD.Geometry.Point3dCollection points = new Autodesk.AutoCAD.Geometry.Point3dCollection();

			// Bit 32 intersects the projections of both entities onto the z = 0 plane; without it
			// their actual 3D geometry is used. Bit 1 forbids extension. When bit 1 is clear,
			// Lines are extended: two lines use ExtendBoth, a line first uses ExtendThis, and a
			// line second uses ExtendArgument. So two short lines that would meet beyond their
			// ends give that point with method 0 and nil with method 1. In the point form e1 is
			// always a Line, so it is extended whenever bit 1 is clear.
			if ((method & 32) == 32)
			{
				if ((method & 1) == 0)
				{
					if (bLine1 || bLine)
					{
						if (bLine1 && bLine)
						{
							IntersectWith(e1, e2, Autodesk.AutoCAD.DatabaseServices.Intersect.ExtendBoth, plane, points);
						}
						else if (bLine1)
						{
							IntersectWith(e1, e2, Autodesk.AutoCAD.DatabaseServices.Intersect.ExtendThis, plane, points);
						}
						else
						{
							IntersectWith(e1, e2, Autodesk.AutoCAD.DatabaseServices.Intersect.ExtendArgument, plane, points);
						}
					}
					else
					{
						IntersectWith(e1, e2, Autodesk.AutoCAD.DatabaseServices.Intersect.OnBothOperands, plane, points);
					}
				}
				else
				{
					IntersectWith(e1, e2, Autodesk.AutoCAD.DatabaseServices.Intersect.OnBothOperands, plane, points);
				}
			}
			else
			{
				if ((method & 1) == 0)
				{
					if (bLine1 || bLine)
					{
						if (bLine1 && bLine)
						{
							IntersectWith(e1, e2, Autodesk.AutoCAD.DatabaseServices.Intersect.ExtendBoth, points);
						}
						else if (bLine1)
						{
							IntersectWith(e1, e2, Autodesk.AutoCAD.DatabaseServices.Intersect.ExtendThis, points);
						}
						else
						{
							IntersectWith(e1, e2, Autodesk.AutoCAD.DatabaseServices.Intersect.ExtendArgument, points);
						}
					}
					else
					{
						IntersectWith(e1, e2, Autodesk.AutoCAD.DatabaseServices.Intersect.OnBothOperands, points);
					}
				}
				else
				{
					IntersectWith(e1, e2, Autodesk.AutoCAD.DatabaseServices.Intersect.OnBothOperands, points);
				}
			}

			if (points.Count < 1)
			{
				return new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTNIL);
			}
			System.Collections.Generic.List<Autodesk.AutoCAD.DatabaseServices.TypedValue> mylst = new System.Collections.Generic.List<Autodesk.AutoCAD.DatabaseServices.TypedValue>();
			mylst.Add( new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTLB));
			// Points come back as RT3DPOINT values in the order IntersectWith produced them.
			foreach (Autodesk.AutoCAD.Geometry.Point3d p3 in points)
			{
				mylst.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(RT3DPOINT, p3));
			}
			mylst.Add(new Autodesk.AutoCAD.DatabaseServices.TypedValue(RTLE));
			Autodesk.AutoCAD.DatabaseServices.ResultBuffer collect = new Autodesk.AutoCAD.DatabaseServices.ResultBuffer(mylst.ToArray());

			return collect;
		}

		/// <summary>
		/// Calculates intersection between 2 entities
		/// </summary>
		/// <param name="entity">Entity</param>
		/// <param name="other">Other entity</param>
		/// <param name="intersectType">Type of intersection calculation</param>
		/// <param name="points">Point3dCollection to store intersection points</param>
		public static int IntersectWith( Autodesk.AutoCAD.DatabaseServices.Entity entity, Autodesk.AutoCAD.DatabaseServices.Entity other, Autodesk.AutoCAD.DatabaseServices.Intersect intersectType, Autodesk.AutoCAD.Geometry.Plane plane, Autodesk.AutoCAD.Geometry.Point3dCollection points )
		{
			// Looks up Entity.IntersectWith with two trailing pointer-sized integer parameters,
			// Int64 in a 64-bit process and Int32 otherwise, so one binary binds in either, and
			// passes both as zero. The MethodInfo is looked up on every call and stored in
			// myIntersectWith2. The result counts only the points appended, since points may
			// already hold others.
			var parameters = new System.Type[]
				{ 
					typeof( Autodesk.AutoCAD.DatabaseServices.Entity ), 
					typeof( Autodesk.AutoCAD.DatabaseServices.Intersect ), 
					typeof( Autodesk.AutoCAD.Geometry.Plane ), 
					typeof( Autodesk.AutoCAD.Geometry.Point3dCollection ), 
					IntPtr.Size > 4 ? typeof( System.Int64 ) : typeof( System.Int32 ), 
					IntPtr.Size > 4 ? typeof( System.Int64 ) : typeof( System.Int32 ) 
				};
			myIntersectWith2 = typeof( Autodesk.AutoCAD.DatabaseServices.Entity ).GetMethod( "IntersectWith", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance, null, parameters, null );

			int countb4 = points.Count;

			object[] values = IntPtr.Size > 4 ? 
				new object[] { other, intersectType, plane, points, 0L, 0L } : 
				new object[] { other, intersectType, plane, points, 0, 0 };

			// If no overload with exactly these parameter types exists, GetMethod returns null and
			// Invoke throws. Exceptions from IntersectWith itself arrive wrapped in a
			// TargetInvocationException.
			myIntersectWith2.Invoke( entity, values );
			return points.Count - countb4;
		}
		/// <summary>
		/// Calculates intersection between 2 entities
		/// </summary>
		/// <param name="entity">Entity</param>
		/// <param name="other">Other entity</param>
		/// <param name="intersectType">Type of intersection calculation</param>
		/// <param name="points">Point3dCollection to store intersection points</param>
		public static int IntersectWith( Autodesk.AutoCAD.DatabaseServices.Entity entity, Autodesk.AutoCAD.DatabaseServices.Entity other, Autodesk.AutoCAD.DatabaseServices.Intersect intersectType, Autodesk.AutoCAD.Geometry.Point3dCollection points )
		{
			// Same lookup and call as the plane overload but without a plane, so intersections are
			// computed in 3D; the MethodInfo goes to myIntersectWith1.
			var parameters = new System.Type[] { 
				typeof( Autodesk.AutoCAD.DatabaseServices.Entity ), 
				typeof( Autodesk.AutoCAD.DatabaseServices.Intersect ), 
				typeof( Autodesk.AutoCAD.Geometry.Point3dCollection ), 
				IntPtr.Size > 4 ? typeof( System.Int64 ) : typeof( System.Int32 ), 
				IntPtr.Size > 4 ? typeof( System.Int64 ) : typeof( System.Int32 ) };
			myIntersectWith1 = typeof( Autodesk.AutoCAD.DatabaseServices.Entity ).GetMethod( "IntersectWith", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance, null, parameters, null );
			int countb4 = points.Count;
			object[] values = IntPtr.Size > 4 ? new object[] { other, intersectType, points, 0L, 0L } : new object[] { other, intersectType, points, 0, 0 };

			myIntersectWith1.Invoke( entity, values );
			return points.Count - countb4;
		}
		/// <summary>
		/// Each field holds the MethodInfo from the most recent lookup of its overload, and every
		/// call overwrites it.
		/// </summary>
		private static System.Reflection.MethodInfo myIntersectWith1 = null;
		private static System.Reflection.MethodInfo myIntersectWith2 = null;

        #endregion
    }
}
