/*
 * Reads DXF group-code records from a StreamReader into MainDoc. ReadHeader turns HEADER variables
 * into document settings, and FindNextTableType walks the TABLES section, handing LAYER, LTYPE,
 * STYLE, DIMSTYLE, BLOCK_RECORD and VPORT entries to matching Add methods. All readers share
 * CurrentRecord through ReadCurrentRecord, and each Add method reads until a code-0 record and
 * leaves it current so the caller's loop can test it. References to objects by name or handle,
 * such as the active layer, text styles of line types and dimension styles, and arrow blocks, are
 * queued in Resolvetypes as DXFResolve items rather than looked up at once. The version number
 * taken from $ACADVER decides how line type dash records are paired with segments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Serialize;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Render;
using VectorDraw.Geometry;
using VectorDraw.Professional.ImageObjects;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.BitmapEx;
using System.Globalization;
using VectorDraw.Generics;
using Activator = VectorDraw.Serialize.Activator;

namespace talveRia
{
    public partial class vdDXFopen
    {

        #region vdDXFopen Private Members

        /// <summary>
        /// Document that every reader fills: new table objects are attached with
        /// SetUnRegisterDocument, get their handles registered through it, and are added to its
        /// collections.
        /// </summary>
        vdDocument MainDoc;
        /// <summary>
        /// Source of the records; in the shown code only ReadCurrentRecord reads from it, through
        /// Record.ReadRecord.
        /// </summary>
        StreamReader file;

        /// <summary>
        /// Number taken from $ACADVER in ReadHeader, 11 when the header has no known value;
        /// AddLineType compares it with 13 to choose how dash lengths are matched to segments.
        /// </summary>
        int version = 0;
        bool foundvport = false;
        /// <summary>
        /// Holds only the last character of the $TILEMODE value, e.g. "1" for "     1"; stays empty
        /// if the header has no such variable.
        /// </summary>
        string tilemode ="";
        string activehandle;
        bool FinishedBlocks = false;
        /// <summary>
        /// Passed to vdDocument.GetTTFFontName when a text style names a .ttf file; it starts as
        /// null.
        /// </summary>
        Dictionary<string, string> ttfFonts = null;
        vdLeader Leader;
        
        /// <summary>
        /// Maps a string to bytes position by position. The character is cast to byte, keeping its
        /// low byte; a byte above 32 becomes 159 minus that byte, anything else becomes 32. For
        /// example 65 gives 94, while 200 gives -41, which wraps to 215 in the unchecked cast. The
        /// result has the input's length, and since positions don't depend on each other, filling
        /// from the end gives the same array as filling from the start.
        /// </summary>
        private static byte[] DecodeAcis(string Chaine)
        {
            byte bDecoded = 32;
            byte bNew = 32;
            int lgChaine = Chaine.Length;
            byte[] ret = new byte[lgChaine];

            while (lgChaine > 0)
            {
                bNew = (byte)Chaine[lgChaine - 1];

                if (bNew > 32)
                {
                    bNew = (byte)(159 - bNew);
                    bDecoded = bNew;
                }

                else
                    bDecoded = 32;

                ret[lgChaine - 1] = bDecoded;
                lgChaine--;
            }

            return ret;
        }

        /// <summary>
        /// Refills CurrentRecord with the next record from file. A record with group code 100 is
        /// replaced at once by the one after it, so the readers below never switch on it. Only one
        /// is skipped per call: two code-100 records in a row would leave the second one current.
        /// </summary>
        private void ReadCurrentRecord()
        {
            Record.ReadRecord(file, CurrentRecord);
            if (CurrentRecord.CodeStr == 100)
            {
                Record.ReadRecord(file, CurrentRecord);
            }
        }
        /// <summary>
        /// Reads HEADER variables up to the next code-0 record. A code-9 record names the variable,
        /// and each later record is matched by its group code together with that name; e.g. 9
        /// $LTSCALE followed by 40 2.5 sets LineTypeScale to 2.5. Point coordinates and the handle
        /// seed are gathered in locals and applied to MainDoc only after the loop.
        /// </summary>
        private void ReadHeader()
        {
            string headervar = "";
            string handseed ="";
            string CustomProper = "";
            gPoint lim_min = new gPoint();
            gPoint lim_max = new gPoint();
            gPoint viewcenter = new gPoint();
            gPoint basepoint = new gPoint();
            // Default when $ACADVER is absent; an unrecognised $ACADVER string also keeps 11 but
            // sets Version to DXFMinimum.
            version = 11;
            viewcenter = new gPoint();
            // Custom properties are rebuilt from this header, so entries already in MainDoc are
            // removed before any are added.
            MainDoc.FileProperties.CustomProperties.RemoveAll();
            // The first record is read before the loop; the switch and the loop test below both
            // look at the record through tmp after each ReadCurrentRecord.
            ReadCurrentRecord();
            Record tmp = CurrentRecord;
            // Each pass handles the current record and then reads the next one; the loop test sees
            // that new record before the switch does, so the first code-0 record after the opening
            // one ends the loop unhandled and stays current.
            do
            {
                switch (tmp.CodeStr)
                {
                    case 1:
                        switch (headervar)
                        {
                            case "$ACADVER":
                                string strValue = tmp.ValueStr;
                                switch (strValue)
                                {
                                    case "AC1032":
                                        version = 32;
                                        MainDoc.Version = "DXF2018";
                                        break;
                                    case "AC1027":
                                        version = 27;
                                        MainDoc.Version = "DXF2013";
                                        break;
                                    case "AC1024":
                                        version = 24;
                                        MainDoc.Version = "DXF2010";
                                        break;
                                    case "AC1021":
                                        version = 21;
                                        MainDoc.Version = "DXF2007";
                                        break;
                                    case "AC1018":
                                        version = 18;
                                        MainDoc.Version = "DXF2004";
                                        break;
                                    case "AC1015":
                                        version = 15;
                                        MainDoc.Version = "DXF2000";
                                        break;
                                    case "AC1014":
                                        version = 14;
                                        MainDoc.Version = "DXF14";
                                        break;
                                    case "AC1012":
                                        version = 13;
                                        MainDoc.Version = "DXF13";
                                        break;
                                    case "AC1009":
                                        version = 11;
                                        MainDoc.Version = "DXF11";
                                        break;
                                    case "AC1006":
                                        version = 10;
                                        MainDoc.Version = "DXF10";
                                        break;
                                    default:
                                        MainDoc.Version = "DXFMinimum";
                                        break;
                                }
                                break;
                            case "$TITLE":
                                MainDoc.FileProperties.Title = tmp.ValueStr;
                                break;
                            case "$SUBJECT":
                                MainDoc.FileProperties.Subject = tmp.ValueStr;
                                break;
                            case "$AUTHOR":
                                MainDoc.FileProperties.Author = tmp.ValueStr;
                                break;
                            case "$KEYWORDS":
                                // Keywords, comments and hyperlink base are kept only when
                                // non-empty, stored as NAME=value strings.
                                if (tmp.ValueStr != "")
                                    MainDoc.FileProperties.CustomProperties.AddItem("KEYWORDS=" + tmp.ValueStr);
                                break;
                            case "$COMMENTS":
                                if (tmp.ValueStr != "")
                                    MainDoc.FileProperties.CustomProperties.AddItem("COMMENTS=" + tmp.ValueStr);
                                break;
                            case "$HYPERLINKBASE":
                                if (tmp.ValueStr != "")
                                    MainDoc.FileProperties.CustomProperties.AddItem("HYPERLINKBASE=" + tmp.ValueStr);
                                break;
                            case "$CUSTOMPROPERTYTAG":
                                // The tag is only remembered here; the following $CUSTOMPROPERTY
                                // pairs it with its value, e.g. tag Scale and value 1:50 give
                                // "Scale=1:50". A value with no tag read before it is stored as
                                // "=value".
                                CustomProper = tmp.ValueStr;
                                break;
                            case "$CUSTOMPROPERTY":
                                MainDoc.FileProperties.CustomProperties.AddItem(CustomProper + "=" + tmp.ValueStr);
                                break;
                        }
                        break;
                    case 9:
                        headervar = tmp.ValueStr;
                        break;
                    case 70:
                        switch (headervar)
                        {
                            case "$TILEMODE":
                                tilemode = tmp.ValueStr.Substring(tmp.ValueStr.Length - 1, 1);
                                break;
                            case "$ANGDIR":
                                MainDoc.Angdir = (VdConstAngDir)int.Parse(tmp.ValueStr, NumberStyles.Any);
                                break;
                            case "$AUNITS":
                                MainDoc.aunits.UType = (AUnits.AUnitType)int.Parse(tmp.ValueStr, NumberStyles.Any);
                                break;
                            case "$AUPREC":
                                MainDoc.aunits.Precision = short.Parse(tmp.ValueStr);
                                break;
                            case "$LUNITS":
                                MainDoc.lunits.UType = (LUnits.LUnitType)int.Parse(tmp.ValueStr, NumberStyles.Any);
                                break;
                            case "$LUPREC":
                                MainDoc.lunits.Precision = short.Parse(tmp.ValueStr);
                                break;
                            case "$ORTHOMODE":
                                // Only the number 1 turns the mode on; every other value gives
                                // false.
                                MainDoc.OrthoMode = (int.Parse(tmp.ValueStr, NumberStyles.Any) == 1);
                                break;
                            case "$PDMODE":
                                MainDoc.PointStyleMode = int.Parse(tmp.ValueStr, NumberStyles.Any);
                                break;
                            case "$INSUNITS":
                                MainDoc.InsUnits = (vdDocument.InsUnitsEnum)int.Parse(tmp.ValueStr, NumberStyles.Any);
                                break;
                            case "$FILLMODE":
                                MainDoc.GlobalRenderProperties.ShowHatches = (int.Parse(tmp.ValueStr, NumberStyles.Any) == 1);
                                break;
                        }
                        break;
                    case 50:
                        switch (headervar)
                        {
                            case "$ANGBASE":
                                // $ANGBASE arrives in degrees and is stored in radians, e.g. 90
                                // becomes about 1.5708.
                                MainDoc.AngBase = ReadDouble(tmp.ValueStr, Activator.GetNumberFormat()) * 3.1415926535898 / 180.0;
                                break;
                        }
                        break;
                    case 62:
                        switch (headervar)
                        {
                            case "$CECOLOR":
                                MainDoc.ActivePenColor.OldColorIndex = fixcolor(short.Parse(tmp.ValueStr));
                                break;
                        }
                        break;
                    case 10:
                        switch (headervar)
                        {
                            case "$LIMMIN":
                                // X, Y and Z of header points come as separate records (10, 20,
                                // 30) under one variable name, so they are collected in the local
                                // points and written to MainDoc after the loop.
                                lim_min.x = (ReadDouble(tmp.ValueStr, Activator.GetNumberFormat()));
                                break;
                            case "$LIMMAX":
                                lim_max.x = (ReadDouble(tmp.ValueStr, Activator.GetNumberFormat()));
                                break;
                            case "$VIEWCRT":
                                viewcenter.x = (ReadDouble(tmp.ValueStr, Activator.GetNumberFormat()));
                                break;
                            case "$INSBASE":
                                basepoint.x = (ReadDouble(tmp.ValueStr, Activator.GetNumberFormat()));
                                break;
                        }
                        break;
                    case 20:
                        switch (headervar)
                        {
                            case "$LIMMIN":
                                lim_min.y = (ReadDouble(tmp.ValueStr, Activator.GetNumberFormat()));
                                break;
                            case "$LIMMAX":
                                lim_max.y = (ReadDouble(tmp.ValueStr, Activator.GetNumberFormat()));
                                break;
                            case "$VIEWCRT":
                                viewcenter.y = (ReadDouble(tmp.ValueStr, Activator.GetNumberFormat()));
                                break;
                            case "$INSBASE":
                                basepoint.y = (ReadDouble(tmp.ValueStr, Activator.GetNumberFormat()));
                                break;
                        }
                        break;
                    case 30:
                        switch (headervar)
                        {
                            case "$INSBASE":
                                basepoint.z = (ReadDouble(tmp.ValueStr, Activator.GetNumberFormat()));
                                break;
                        }
                        break;
                    case 40:
                        switch (headervar)
                        {
                            case "$LTSCALE":
                                MainDoc.LineTypeScale = (ReadDouble(tmp.ValueStr, Activator.GetNumberFormat()));
                                break;
                            case "$PDSIZE":
                                MainDoc.PointStyleSize = (ReadDouble(tmp.ValueStr, Activator.GetNumberFormat()));
                                break;
                            case "$VIEWSIZE":
                                MainDoc.ViewSize = (ReadDouble(tmp.ValueStr, Activator.GetNumberFormat()));
                                break;
                        }
                        break;
                    case 8:
                        switch (headervar)
                        {
                            case "$CLAYER":
                                // The layer named here is not looked up; the name is queued as a
                                // HeaderValues item for the ActiveLayer property. Dimension style,
                                // line type and text style names are queued the same way below.
                                Resolvetypes.AddItem(new DXFResolve(checkResolve.HeaderValues, "ActiveLayer", tmp.ValueStr, -1));
                                break;
                        }
                        break;
                    case 2:
                        switch (headervar)
                        {
                            case "$DIMSTYLE":
                                Resolvetypes.AddItem(new DXFResolve(checkResolve.HeaderValues, "ActiveDimStyle", tmp.ValueStr, -1));
                                break;
                        }
                        break;
                    case 6:
                        switch (headervar)
                        {
                            case "$CELTYPE":
                                Resolvetypes.AddItem(new DXFResolve(checkResolve.HeaderValues, "ActiveLineType", tmp.ValueStr, -1));
                                break;
                        }
                        break;

                    case 7:
                        switch (headervar)
                        {
                            case "$TEXTSTYLE":
                                Resolvetypes.AddItem(new DXFResolve(checkResolve.HeaderValues, "ActiveTextStyle", tmp.ValueStr, -1));
                                break;
                        }
                        break;
                    case 290:
                        switch (headervar)
                        {
                            case "$LWDISPLAY":
                                MainDoc.LineWeightDisplay = (int.Parse(tmp.ValueStr, NumberStyles.Any) == 1);
                                break;
                        }
                        break;

                    case 3:
                        switch (headervar)
                        {
                            case "$DWGCODEPAGE":
                                string val = tmp.ValueStr;
                                try
                                {
                                    // Case-insensitive parse of the code page name; a name that is
                                    // not an enum member makes Enum.Parse throw, and the catch
                                    // then sets ISO8859_7.
                                    MainDoc.FileProperties.DefaultDrawingCodePage = (grTextStyle.VdConstCodePage)Enum.Parse(typeof(grTextStyle.VdConstCodePage), val, true);
                                }
                                catch
                                {
                                    MainDoc.FileProperties.DefaultDrawingCodePage = grTextStyle.VdConstCodePage.ISO8859_7;
                                }
                                break;
                        }
                        break;
                    case 5:
                        switch (headervar)
                        {
                            case "$HANDSEED":
                                handseed = tmp.ValueStr;
                                break;
                        }
                        break;
                    case 0:
                        // Only the record read before the loop can reach this case, since later
                        // code-0 records end the loop first. An empty section, whose first record
                        // is 0 ENDSEC, returns here and skips the handle seed, limits and points
                        // below.
                        if (tmp.ValueStr == "ENDSEC")
                            return;
                        break;
                }
                ReadCurrentRecord();
            } while (tmp.CodeStr != 0);
            // Without $HANDSEED the next handle starts at 2500; otherwise the seed string is
            // turned into a vdHandle and its Value is used.
            if (handseed == "")
                MainDoc.SetCurrentHandle(2500);
            else
            {
                vdHandle hand = new vdHandle(handseed);
                MainDoc.SetCurrentHandle(hand.Value);
            }
            MainDoc.BasePoint = basepoint;
            // The minimum corner is added before the maximum; points not present in the header
            // keep the values of a newly built gPoint.
            MainDoc.Limits.AddPoint(lim_min);
            MainDoc.Limits.AddPoint(lim_max);
            MainDoc.ViewCenter = viewcenter;
        }

        /// <summary>
        /// Walks the TABLES section until a record whose value is ENDSEC appears at a code-0
        /// position. On 0 TABLE the next record gives the table name. For a known table the
        /// matching Add method is called again as long as the current record's value still equals
        /// the entry type, because each Add method stops on the next code-0 record, which is either
        /// the next entry (e.g. 0 LAYER) or 0 ENDTAB. Tables without a case are skipped.
        /// </summary>
        private void FindNextTableType()
        {
            string tablename;
            Record tmpRecord = CurrentRecord;
            do
            {
                ReadCurrentRecord();
                if (tmpRecord.CodeStr == 0)
                {
                    if (tmpRecord.ValueStr == "TABLE")
                    {
                        ReadCurrentRecord();
                        tablename = tmpRecord.ValueStr;
                        switch (tablename)
                        {
                            case "LAYER":
                                // The first call starts right after the table name, so it consumes
                                // the table's own records (handle, entry count) before the first
                                // entry; they carry no code-2 name, and Addlayer, AddLineType and
                                // AddDimStyle add nothing when no name was read.
                                do
                                {
                                    Addlayer();
                                } while (tmpRecord.ValueStr == "LAYER");
                                // continue goes to the do-while test, which is always true, so the
                                // next pass reads the record after 0 ENDTAB.
                                continue;
                            case "LTYPE":
                                do
                                {
                                    AddLineType();
                                } while (tmpRecord.ValueStr == "LTYPE");
                                continue;
                            case "STYLE":
                                do
                                {
                                    AddTextStyle();
                                } while (tmpRecord.ValueStr == "STYLE");
                                continue;
                            case "DIMSTYLE":
                                do
                                {
                                    AddDimStyle();
                                } while (tmpRecord.ValueStr == "DIMSTYLE");
                                continue;
                            case "BLOCK_RECORD":
                                do
                                {
                                    AddblockRecord();
                                } while (tmpRecord.ValueStr == "BLOCK_RECORD");
                                continue;
                            case "VPORT":
                                do
                                {
                                    AddVport();
                                } while (tmpRecord.ValueStr == "VPORT");
                                continue;
                        }
                        // Tables with no case are read and dropped up to a record whose value is
                        // ENDTAB, whatever its group code.
                        while (tmpRecord.ValueStr != "ENDTAB")
                        {
                            ReadCurrentRecord();
                        }
                    }
                    else if (tmpRecord.ValueStr == "ENDSEC")
                        break;
                }


            } while (true);
        }
        /// <summary>
        /// Reads one LAYER entry up to the next code-0 record, which stays current for
        /// FindNextTableType. The layer starts with color index 7 and is added to Layers only if a
        /// code-2 name was read.
        /// </summary>
        private void Addlayer()
        {
            Record tmp = CurrentRecord;
            vdLayer lay = new vdLayer();
            lay.SetUnRegisterDocument(MainDoc);
            lay.setDocumentDefaults();
            lay.PenColor.OldColorIndex = 7;
            string Name = "";
            do
            {
                ReadCurrentRecord();
                switch (tmp.CodeStr)
                {
                    case 5:
                        // The handle from the file is registered for this layer, so later handle
                        // references can reach it.
                        MainDoc.RegisterObjectHandle(lay, new vdHandle(tmp.ValueStr));
                        break;
                    case 2:
                        Name = ConvertString(tmp.ValueStr);
                        lay.Name = Name;
                        break;
                    case 70:
                        // Flag bits: 1 sets Frozen and 4 sets Lock, e.g. 5 sets both and 4 only
                        // locks.
                        lay.Frozen = ((short.Parse(tmp.ValueStr) & 1) == 1);
                        lay.Lock = ((short.Parse(tmp.ValueStr) & 4) == 4);
                        break;
                    case 62:
                        int col = int.Parse(tmp.ValueStr, NumberStyles.Any);
                        // A negative index is stored as its absolute value and also freezes the
                        // layer, e.g. -3 gives index 3 with Frozen true.
                        lay.PenColor.OldColorIndex = (short)System.Math.Abs(col);
                        if (col < 0)
                            lay.Frozen = true;
                        break;
                    case 6:
                        lay.LineType = ConvertLineType(tmp.ValueStr, MainDoc.LineTypes);
                        break;

                    case 370:
                        lay.LineWeight = (VdConstLineWeight)int.Parse(tmp.ValueStr, NumberStyles.Any);
                        break;
                    case 420:
                        // True color packs red, green and blue into one integer, e.g. 16744448
                        // (0xFF8000) gives red 255, green 128, blue 0.
                        int rgb = int.Parse(tmp.ValueStr, NumberStyles.Any);
                        lay.PenColor.Red = (byte)((rgb >> 16) & 0xff);
                        lay.PenColor.Green = (byte)((rgb >> 8) & 0xff);
                        lay.PenColor.Blue = (byte)((rgb) & 0xff);
                        break;
                    case 1001:
                        do
                        {
                            // HasXprops is called again as long as the current record is still a
                            // 1001 application name, so consecutive xdata groups each reach it.
                            HasXprops(lay, new double[3], tmp, new gPoint());
                        } while (tmp.CodeStr == 1001);
                        break;
                }
            } while (tmp.CodeStr != 0);

            if (Name != "")
                MainDoc.Layers.AddItem(lay);

        }
        /// <summary>
        /// Returns null for an index outside 0 to count-1; otherwise it pads Segments with new
        /// segments until the index exists. E.g. count 2, index 1 and an empty list adds two
        /// segments and returns the second.
        /// </summary>
        private static LineTypeSegment GetLineTypeSegment(vdLineType LType, int index, long count)
        {
            if (index < 0 || index >= count)
                return null;
            while (LType.Segments.Count <= index)
                LType.Segments.AddItem(new LineTypeSegment());
            return LType.Segments[index];
        }
        /// <summary>
        /// Reads one LTYPE entry. Code 73 sets how many segments may exist, and 49 and 74 records
        /// create them in order while curseg counts how many are filled. Element details (75, 9,
        /// 44, 45, 46, 50, 340) apply to the segment just closed. The line type is added only if it
        /// has a name.
        /// </summary>
        private void AddLineType()
        {
            Record tmp = CurrentRecord;
            string Name = "";
            int NewPos = 0, curseg = 0;
            long segcount = 0;
            LineTypeSegment seg;
            double slen = 0;
            vdLineType LType = new vdLineType();
            LType.SetUnRegisterDocument(MainDoc);
            LType.setDocumentDefaults();
            do
            {
                ReadCurrentRecord();
                switch (tmp.CodeStr)
                {
                    case 5:
                        MainDoc.RegisterObjectHandle(LType, new vdHandle(tmp.ValueStr));
                        break;
                    case 2:
                        Name = ConvertString(tmp.ValueStr);
                        LType.Name = Name;
                        break;
                    case 73:
                        // Only a positive count raises segcount, which bounds every segment index
                        // below; dash records before code 73 or beyond the count fill no segment.
                        NewPos = (int)(ReadDouble(tmp.ValueStr, Activator.GetNumberFormat()));
                        if (NewPos > 0)
                            segcount += NewPos;
                        break;
                    case 3:
                        LType.Comment = (tmp.ValueStr);
                        break;
                    case 49:
                        slen = (ReadDouble(tmp.ValueStr, Activator.GetNumberFormat()));
                        // Before version 13 every 49 is a segment of its own: it is stored at
                        // curseg and curseg advances. From 13 on the length is held in slen until
                        // the code 74 that follows it.
                        if (this.version < 13)
                        {
                            seg = GetLineTypeSegment(LType, curseg, segcount);
                            if (seg != null)
                                seg.DashLen = (ReadDouble(tmp.ValueStr, Activator.GetNumberFormat()));
                            curseg = curseg + 1;
                        }
                        break;
                    case 74:
                        NewPos = int.Parse(tmp.ValueStr, NumberStyles.Any);
                        // The held length is stored at curseg; from version 13 the type is also
                        // set and curseg advances. Type 2 marks a text element and 4 a shape;
                        // other values leave the flag as constructed. E.g. 73 2, 49 0.5, 74 0, 49
                        // -0.25, 74 2 gives a 0.5 dash, then a text element of -0.25, with curseg
                        // ending at 2.
                        seg = GetLineTypeSegment(LType, curseg, segcount);
                        if (seg != null)
                            seg.DashLen = slen;
                        if (this.version >= 13)
                        {
                            if (seg != null)
                            {
                                if (NewPos == 2)
                                    seg.Flag = LineTypeSegment.LineTypeElementType.LTText;
                                else if (NewPos == 4)
                                    seg.Flag = LineTypeSegment.LineTypeElementType.LTShape;
                            }
                            curseg = curseg + 1;
                        }
                        break;
                    case 75:
                        // These details follow the 74 that closed the element, so they target
                        // curseg - 1; before any element exists that index is -1 and the value is
                        // dropped.
                        seg = GetLineTypeSegment(LType, curseg - 1, segcount);
                        if (seg != null)
                            seg.Shapenumber = ushort.Parse(tmp.ValueStr);
                        break;
                    case 340:
                        // The style handle is queued with this line type's name and the element
                        // index; the name is still empty if no code 2 came before.
                        Resolvetypes.AddItem(new DXFResolve(checkResolve.LineTypeWithText, tmp.ValueStr, Name, curseg - 1));
                        break;
                    case 9:
                        seg = GetLineTypeSegment(LType, curseg - 1, segcount);
                        if (seg != null)
                            seg.ShapeText = (tmp.ValueStr);
                        break;
                    case 44:
                        seg = GetLineTypeSegment(LType, curseg - 1, segcount);
                        if (seg != null)
                            seg.ShapeOffsetX = (ReadDouble(tmp.ValueStr, Activator.GetNumberFormat()));
                        break;
                    case 45:
                        seg = GetLineTypeSegment(LType, curseg - 1, segcount);
                        if (seg != null)
                            seg.ShapeOffsetY = (ReadDouble(tmp.ValueStr, Activator.GetNumberFormat()));
                        break;
                    case 46:
                        seg = GetLineTypeSegment(LType, curseg - 1, segcount);
                        if (seg != null)
                            seg.ShapeScale = (ReadDouble(tmp.ValueStr, Activator.GetNumberFormat()));
                        break;
                    case 50:
                        seg = GetLineTypeSegment(LType, curseg - 1, segcount);
                        if (seg != null)
                            seg.ShapeRotation = Globals.DegreesToRadians(ReadDouble(tmp.ValueStr, Activator.GetNumberFormat()));
                        break;
                }
            } while (tmp.CodeStr != 0);
            // Run once after all segments are filled, so the line type's length reflects the final
            // list.
            LType.Segments.UpdateLength();
            if (Name != "")
                MainDoc.LineTypes.AddItem(LType);
        }
        /// <summary>
        /// Reads one STYLE entry with Arial and height 1 as defaults. The font file comes from code
        /// 3 unless ACAD xdata overrides it. The style is always added, under a generated name when
        /// none was read.
        /// </summary>
        private void AddTextStyle()
        {
            Record tmp = CurrentRecord;
            vdTextstyle TStyle = new vdTextstyle();
            TStyle.SetUnRegisterDocument(MainDoc);
            TStyle.setDocumentDefaults();
            TStyle.FontFile = "Arial";
            TStyle.Height = 1;
            string Name = "";
            string tmpSt = "";
            bool isXRecord = false;
            do
            {
                ReadCurrentRecord();
                // Records IsCommonProperty accepts skip the switch; continue in a do-while goes to
                // the loop test, so a code-0 record still ends the loop.
                if (IsCommonProperty(TStyle, tmp, false)) continue;
                switch (tmp.CodeStr)
                {
                    case 5:
                        MainDoc.RegisterObjectHandle(TStyle, new vdHandle(tmp.ValueStr));
                        break;
                    case 2:
                        Name = ConvertString(tmp.ValueStr);
                        if (Name != "")
                            TStyle.Name = Name;
                        break;
                    case 41:
                        TStyle.WidthFactor = ReadDouble(tmp.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 40:
                        TStyle.Height = ReadDouble(tmp.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 3:
                        tmpSt = tmp.ValueStr;
                        tmpSt.ToUpper();
                        // Font choice in order: exactly "txt" becomes txt.shx; a .ttf name goes
                        // through GetTTFFontName; names in ttffonts are kept; any other non-empty
                        // name gets .shx appended unless it already ends with it, e.g. romans
                        // becomes romans.shx.
                        if (tmpSt == "txt")
                        {
                            TStyle.FontFile = "txt.shx";
                        }
                        else if (tmpSt.EndsWith(".TTF", StringComparison.CurrentCultureIgnoreCase) || tmpSt.EndsWith(".ttf", StringComparison.CurrentCultureIgnoreCase))
                        {
                            // When GetTTFFontName returns null, the file name from the record is
                            // used as given.
                            string flname = vdDocument.GetTTFFontName(tmpSt, ttfFonts);
                            if (flname != null)
                                TStyle.FontFile = flname;
                            else
                                TStyle.FontFile = tmpSt;
                        }
                        else if (ttffonts.Contains(tmpSt, true))
                        {
                            TStyle.FontFile = tmpSt;
                        }
                        else if (tmpSt != "")
                        {
                            if (tmpSt.EndsWith(".shx", StringComparison.CurrentCultureIgnoreCase))
                                TStyle.FontFile = tmpSt;
                            else
                                TStyle.FontFile = tmpSt + ".shx";
                        }

                        break;
                    case 4:
                        TStyle.BigFontFile = (tmp.ValueStr);
                        break;
                    case 71:
                        TStyle.Flag = (VdConstTextstyleFlag)int.Parse(tmp.ValueStr, NumberStyles.Any);
                        break;
                    case 1001:
                        string xdatastr = tmp.ValueStr;
                        // An ACAD application name switches on isXRecord and skips the xdata
                        // reader, so the following 1000 and 1071 records reach the cases below.
                        if (xdatastr == "ACAD")
                        {
                            isXRecord = true;
                            continue;
                        }

                        do
                        {
                            HasXprops(TStyle, new double[3], tmp, new gPoint());
                        } while (tmp.CodeStr == 1001);
                        break;
                    case 1000:
                        if (!isXRecord) continue;
                        // Inside ACAD xdata this string replaces the font from code 3. isXRecord
                        // is never cleared, so any later 1000 record in this entry does the same.
                        TStyle.FontFile = tmp.ValueStr;
                        break;
                    case 1071:
                        if (!isXRecord) continue;
                        // Each bit only sets a property and never clears it; e.g. 50331648 has
                        // both bits and makes the style bold and italic.
                        long fontFlag = long.Parse(tmp.ValueStr);
                        if ((fontFlag & 33554432L) == 33554432L) TStyle.Extra.Bold = true;
                        if ((fontFlag & 16777216L) == 16777216L) TStyle.Extra.IsItalic = true;
                        break;


                }
            } while (tmp.CodeStr != 0);
            if (Name != "")
            {
                MainDoc.TextStyles.AddItem(TStyle);
            }
            else//fixing the Style Name if it is missing.
            {
                // getUniqueTableName yields a RECOVER_-based name not yet in TextStyles, so the
                // nameless style is still added.
                TStyle.Name = MainDoc.TextStyles.getUniqueTableName("RECOVER_");
                MainDoc.TextStyles.AddItem(TStyle);
            }
        }
        /// <summary>
        /// Reads one DIMSTYLE entry over defaults of decimal units, precision 2, and arrow size and
        /// text height 0.18. Arrow block names are gathered from several codes and, after the loop,
        /// one is chosen and queued for later lookup. The style is added only if it has a name.
        /// </summary>
        private void AddDimStyle()
        {
            Record tmp = CurrentRecord;
            string Name = "";
            // Arrow block name from codes 5, 6 or 7, the last one read winning; VDDIM_DEFAULT
            // marks that none was read.
            string tile9209 = "VDDIM_DEFAULT";
            string BarrowBlk = "";
            string BarrowBlk2 = "";
            vdDimstyle DimStyle = new vdDimstyle();
            DimStyle.SetUnRegisterDocument(MainDoc);
            DimStyle.setDocumentDefaults();
            DimStyle.DimAunit = AUnits.AUnitType.Decimal;
            DimStyle.DimLunit = LUnits.LUnitType.Decimal;
            DimStyle.DimAdec = 0;
            DimStyle.DecimalPrecision = 2;
            DimStyle.ArrowSize = 0.18;
            DimStyle.TextHeight = 0.18;
            bool isTitle2009 = false;
            do
            {
                ReadCurrentRecord();
                switch (tmp.CodeStr)
                {
                    case 105:
                        // This entry's handle comes in code 105, since code 5 is taken for the
                        // arrow name below.
                        MainDoc.RegisterObjectHandle(DimStyle, new vdHandle(tmp.ValueStr));
                        break;
                    case 2:
                        Name = tmp.ValueStr;
                        DimStyle.Name = Name;
                        break;
                    case 5:
                    case 6:
                    case 7:
                        tile9209 = tmp.ValueStr;
                        break;

                    case 40:
                        double tmpd = ReadDouble(tmp.ValueStr, Activator.GetNumberFormat());
                        // A zero scale becomes 1, e.g. 0 gives ScaleFactor 1, while 2.5 is kept.
                        if (tmpd.Equals(0)) tmpd = 1;
                        DimStyle.ScaleFactor = tmpd;
                        break;
                    case 41:
                        DimStyle.ArrowSize = (ReadDouble(tmp.ValueStr, Activator.GetNumberFormat()));
                        // A negative arrow size is replaced by 1.
                        if (DimStyle.ArrowSize < 0) DimStyle.ArrowSize = 1;
                        break;
                    case 3:
                        DimStyle.PostString = tmp.ValueStr;
                        break;
                    case 177:
                        DimStyle.ExtLineColor.OldColorIndex = fixcolor(short.Parse(tmp.ValueStr));
                        break;
                    case 42:
                        DimStyle.ExtLineDist1 = ReadDouble(tmp.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 44:
                        DimStyle.ExtLineDist2 = ReadDouble(tmp.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 75:
                        // Codes 75 and 76 both write ExtLineVisible (true when the value is 0), so
                        // whichever comes later in the entry decides it.
                        DimStyle.ExtLineVisible = int.Parse(tmp.ValueStr, NumberStyles.Any) == 0;
                        break;
                    case 76:
                        DimStyle.ExtLineVisible = int.Parse(tmp.ValueStr, NumberStyles.Any) == 0;
                        break;
                    case 144:
                        double scal = ReadDouble(tmp.ValueStr, Activator.GetNumberFormat());
                        DimStyle.LinearScaleFactor = scal;
                        break;
                    case 282:
                        DimStyle.LineIsInvisible = int.Parse(tmp.ValueStr, NumberStyles.Any) == 1;
                        break;
                    case 275:
                        DimStyle.DimAunit = (AUnits.AUnitType)int.Parse(tmp.ValueStr, NumberStyles.Any);
                        break;
                    case 277:
                        DimStyle.DimLunit = (LUnits.LUnitType)int.Parse(tmp.ValueStr, NumberStyles.Any);
                        break;
                    case 179:
                        DimStyle.DimAdec = short.Parse(tmp.ValueStr);
                        break;
                    case 71:
                        try
                        {
                            // A value that int.Parse rejects, such as 1.0, is read again as a
                            // double and compared with 1.
                            DimStyle.DimTol = (int.Parse(tmp.ValueStr, NumberStyles.Any) == 1);
                        }
                        catch
                        {
                            DimStyle.DimTol = (ReadDouble(tmp.ValueStr, Activator.GetNumberFormat()) == 1);
                        }
                        break;
                    case 47:
                        DimStyle.DimTp = ReadDouble(tmp.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 48:
                        DimStyle.DimTm = ReadDouble(tmp.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 78:
                        DimStyle.DimZin = (LUnits.LZeroSuppression)int.Parse(tmp.ValueStr, NumberStyles.Any);
                        break;
                    case 79://AUnit
                        DimStyle.DimaZin = (AUnits.AZeroSuppression)int.Parse(tmp.ValueStr, NumberStyles.Any);
                        break;
                    case 176://dim color
                        DimStyle.DimLineColor.OldColorIndex = fixcolor(short.Parse(tmp.ValueStr));
                        break;
                    case 178://text color
                        DimStyle.TextColor.OldColorIndex = fixcolor(short.Parse(tmp.ValueStr));
                        break;
                    case 140://text height
                        DimStyle.TextHeight = (ReadDouble(tmp.ValueStr, Activator.GetNumberFormat()));
                        break;
                    case 77://text jus
                        DimStyle.TextVerJust = (VdConstDimTextVerJust)int.Parse(tmp.ValueStr, NumberStyles.Any);
                        break;
                    case 73://in line
                        DimStyle.TextHorRotation = (VdConstDimTextHorRot)int.Parse(tmp.ValueStr, NumberStyles.Any);
                        break;
                    case 147:
                        DimStyle.TextDist = (ReadDouble(tmp.ValueStr, Activator.GetNumberFormat()));
                        break;
                    case 271:
                        DimStyle.DecimalPrecision = short.Parse(tmp.ValueStr);
                        break;
                    case 173:
                        // Set only by the value 1; it decides below whether BarrowBlk or
                        // BarrowBlk2 is queued as the arrow block.
                        isTitle2009 = int.Parse(tmp.ValueStr, NumberStyles.Any) == 1;
                        break;
                    case 174://!!!! Alt dim not supported
                        break;
                    case 175://!!!! Alt dim not supported
                        break;
                    case 340://DimStyleTextStyle
                        // Queued with the style name read so far; a 340 arriving before code 2
                        // would carry the default name.
                        Resolvetypes.AddItem(new DXFResolve(checkResolve.DimStyleTextStyle, tmp.ValueStr, DimStyle.Name, -1));
                        break;
                    case 342:
                        // Codes 342 and 343 share BarrowBlk, so the later one wins; 344 fills
                        // BarrowBlk2.
                        BarrowBlk = tmp.ValueStr;
                        break;
                    case 343:
                        BarrowBlk = tmp.ValueStr;
                        break;
                    case 344:
                        BarrowBlk2 = tmp.ValueStr;
                        break;
                    case 341:
                        break;
                    case 1001:
                        do
                        {
                            HasXprops(DimStyle, new double[3], tmp, new gPoint());
                        } while (tmp.CodeStr == 1001);
                        break;
                }
            } while (tmp.CodeStr != 0);
            if (Name != "")
            {
                // Arrow block choice in order: a real name from codes 5 to 7 is set through
                // Blocks.AddResolveProperty; else a BarrowBlk2 starting with * is queued with a
                // VD_ANONYM_ prefix; else BarrowBlk2, or BarrowBlk when code 173 was 1, is queued
                // even if empty.
                if ((tile9209.Trim() != "") && (tile9209 != "VDDIM_DEFAULT") && (tile9209 != "")) //in that case the internal values are used
                {
                    MainDoc.Blocks.AddResolveProperty(DimStyle, "ArrowBlock", tile9209);
                }
                else if ((BarrowBlk2 != "") && (BarrowBlk2.StartsWith("*")))
                {
                    // E.g. *U5 is queued as VD_ANONYM_*U5.
                    Resolvetypes.AddItem(new DXFResolve(checkResolve.DimArrowBlock, "VD_ANONYM_" + BarrowBlk2, Name, -1));
                }
                else if (!isTitle2009)
                {
                    Resolvetypes.AddItem(new DXFResolve(checkResolve.DimArrowBlock, BarrowBlk2, Name, -1));
                }
                else
                    Resolvetypes.AddItem(new DXFResolve(checkResolve.DimArrowBlock, BarrowBlk, Name, -1));
                MainDoc.DimStyles.AddItem(DimStyle);
            }
        }
        #endregion

    }
}
