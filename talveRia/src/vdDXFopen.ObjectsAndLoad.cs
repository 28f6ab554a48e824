/*
 * Reads the OBJECTS section of a DXF drawing into a vdDocument and drives the whole load from a
 * file path, a byte array or a stream. The core LoadDXF walks sections in order: header, tables,
 * blocks, then entities after pending block types are resolved, then objects. All readers share
 * one CurrentRecord that ReadCurrentRecord advances; each object handler consumes group-code/value
 * pairs until the next code 0. That code 0 record is left current for the dispatcher to act on.
 * Dictionary entries create and register groups before GROUP objects fill them. LAYOUT objects
 * turn their plot data into printer settings on an existing layout or on the model.
 */
using System;
using System.IO;
using VectorDraw.Generics;
using VectorDraw.Geometry;
using VectorDraw.Serialize;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Render;
using VectorDraw.Professional.vdPrimaries;
using talveRia;
using Activator = VectorDraw.Serialize.Activator;

namespace talveRia
{
    public enum checkBlocksorLayout
    {
        DXFBlock
        , DXFLauout
    }

    public partial class vdDXFopen
    {
        public double equality = Globals.DefaultLinearEquality;
        /// <summary>
        /// Pending type references collected while reading; the Entities section resolves them
        /// against blockslist before any entity is read.
        /// </summary>
        public DXFResolveList Resolvetypes = new DXFResolveList();
        public BlocksTableList blockslist = new BlocksTableList();
        /// <summary>
        /// Image entities waiting for their definition; AddImageDef links each one whose
        /// m_DictionaryHandle matches an IMAGEDEF handle.
        /// </summary>
        public ImageTableList Imagelist = new ImageTableList();
        /// <summary>
        /// The one record object that every reader inspects; the locals named currRecord,
        /// prevRecord or currentRec below are references taken from this field.
        /// </summary>
        public Record CurrentRecord = new Record();
        /// <summary>
        /// Replaced with the document's TrueType font list at the start of each load.
        /// </summary>
        private StringArray ttffonts = new StringArray();
        private string LeaderMtextHandle = "";
        /// <summary>
        /// Handle of the group dictionary, learned from the ACAD_GROUP entry; ReadDictionary then
        /// treats the dictionary with this handle as the list of groups.
        /// </summary>
        private string GroupDictionaryHandle = "";

        /// <summary>
        /// Sets printer name, print window, paper size, orientation and scale on a layout. Margins
        /// are set by the caller before this runs.
        /// </summary>
        private void AddPrinterValues(vdLayout onelay, int rotation, int plottype, double pheight, double pwidth, gPoint min, gPoint max, string printername, double plotminx, double plotminy, double plotmaxx, double plotmaxy, double scalex, double scaley)
        {
            onelay.Printer.PrinterName = printername;
            // Default window from the layout's corner points; the plottype switch below may
            // replace it. Plot type 1 and any unlisted type keep this box.
            onelay.Printer.PrintWindow = new Box(min, max);
            System.Drawing.Rectangle rc;
            rc = new System.Drawing.Rectangle();
            // Millimetres to hundredths of an inch is 100 / 25.4. For example, 210 mm becomes
            // 826.77, which truncates to 826.
            double mmToHundredthsInch = 3.937007874015748;
            double pinvw = pheight * mmToHundredthsInch;
            double pinvh = pwidth * mmToHundredthsInch;
            // rc.Height comes from pheight and rc.Width from pwidth. The int casts truncate the
            // fractional part.
            rc.Height = (int)pinvw;
            rc.Width = (int)pinvh;

            switch (plottype)
            {
                case 2:
                case 5:// paper limits
                    // Plot types 2 and 5 print the layout limits.
                    onelay.Printer.PrintWindow = onelay.Limits;
                    break;
                case 4:
                    // Plot type 4 prints the explicit window from group codes 48/49 and 140/141.
                    onelay.Printer.PrintWindow = new Box(new gPoint(plotminx, plotminy), new gPoint(plotmaxx, plotmaxy));
                    break;
                case 3:
                case 0:
                    // Plot types 0 and 3 print a square of side ViewSize centred on ViewCenter.
                    // For example, centre (10,5) and size 4 give the box (8,3) to (12,7).
                    onelay.Printer.PrintWindow = new Box(onelay.ViewCenter - new gPoint(onelay.ViewSize / 2, onelay.ViewSize / 2), onelay.ViewCenter + new gPoint(onelay.ViewSize / 2, onelay.ViewSize / 2));
                    break;
            }
            switch (rotation)
            {
                // Rotations 1 and 3 (90 and 270 degrees) are landscape; 0 and 2 are portrait. Any
                // other value leaves LandScape as it was.
                case 1:
                case 3:
                    onelay.Printer.LandScape = true;
                    break;
                case 0:
                case 2:
                    onelay.Printer.LandScape = false;
                    break;
            }
            onelay.Printer.paperSize = rc;
            // The scale is stored as the numerator/denominator pair read from codes 142 and 143,
            // not as a single ratio.
            onelay.Printer.PrintScale = new PrinterScale(scalex, scaley);
        }

        /// <summary>
        /// Dispatches each object in the OBJECTS section by its type name and stops at ENDSEC or at
        /// the end of the stream. Every handler returns with a code 0 record current, so the next
        /// pass dispatches on that record.
        /// </summary>
        private void ReadObjects()
        {
            // Re-read from CurrentRecord after each handler so the switch sees the record the
            // handler stopped on.
            Record currRecord = CurrentRecord;
            bool readObjects = false;
            do
            {
                switch (currRecord.ValueStr)
                {
                    case "DICTIONARY":
                        ReadDictionary();
                        break;
                    case "XRECORD":
                        AddXrecord();
                        break;
                    case "LAYOUT":
                        AddLayout();
                        break;
                    case "IMAGEDEF":
                        AddImageDef();
                        break;
                    case "GROUP":
                        AddGroup();
                        break;
                    case "SORTENTSTABLE":
                        AddSortTable();
                        break;
                    case "ENDSEC":
                        readObjects = true;
                        break;
                    default:
                        // Unknown object types are skipped: reading advances until the code 0 that
                        // starts the next object.
                        ReadCurrentRecord();
                        while (currRecord.CodeStr != 0)
                            ReadCurrentRecord();
                        break;
                }
                currRecord = CurrentRecord;
            } while (!file.EndOfStream && !readObjects);
        }

        /// <summary>
        /// Fills a group that ReadDictionary has already created and registered. The group is found
        /// by the GROUP object's own handle.
        /// </summary>
        private void AddGroup()
        {
            vdGroup firstGroup = null;
            // The switch looks at this reference after each ReadCurrentRecord call. The loop
            // therefore depends on that call updating the object held in CurrentRecord.
            Record prevRecord = CurrentRecord;
            do
            {
                ReadCurrentRecord();
                switch (prevRecord.CodeStr)
                {
                    case 5:
                        {
                            string lastHandle = prevRecord.ValueStr;
                            // Linear search by handle string, so only groups registered with a
                            // handle can match.
                            foreach (vdGroup _gr in MainDoc.Groups)
                            {
                                if (_gr.Handle.ToStringValue() == lastHandle)
                                {
                                    firstGroup = _gr;
                                    break;
                                }
                            }
                            // If no registered group has this handle, the method returns with the
                            // rest of the GROUP object unread. ReadObjects then deals with the
                            // current record on its next pass.
                            if (firstGroup == null)
                                return;
                        }
                        break;
                    case 70:
                        if (prevRecord.ValueStr.Trim() == "1")
                        {
                            firstGroup.Deleted = true;
                        }
                        break;
                    case 71:
                        if (firstGroup != null)
                        {
                            // Code 71 value "1" makes the group selectable; any other value clears
                            // the flag.
                            firstGroup.Selectable = prevRecord.ValueStr.Trim() == "1" ? true : false;
                        }
                        break;
                    case 300:
                        if (firstGroup != null)
                        {
                            firstGroup.Description = ConvertString(prevRecord.ValueStr);
                        }
                        break;
                    case 340:
                        if (firstGroup != null)
                        {
                            // Each code 340 names one member. Handles that do not resolve to a
                            // vdFigure are ignored, so members must already have been read in the
                            // Entities section.
                            vdFigure entity = MainDoc.FindFromHandle(new vdHandle(prevRecord.ValueStr), typeof(vdFigure)) as vdFigure;
                            if (entity != null)
                            {
                                firstGroup.AddItem(entity);
                            }
                        }
                        break;
                }
            } while (prevRecord.CodeStr != 0);
        }

        /// <summary>
        /// Scans a dictionary object. The root dictionary supplies the group dictionary's handle
        /// through its ACAD_GROUP entry. When the dictionary with that handle is met, each of its
        /// entries becomes a named group. The root dictionary must come before the group dictionary
        /// for this to work.
        /// </summary>
        private void ReadDictionary()
        {
            Record prevRecord = CurrentRecord;
            do
            {
                ReadCurrentRecord();
                switch (prevRecord.CodeStr)
                {
                    case 3:
                        if (prevRecord.ValueStr == "ACAD_GROUP")
                        {
                            // The entry's handle is the next pair, so it is read here before the
                            // outer loop continues.
                            ReadCurrentRecord();
                            if (prevRecord.CodeStr == 350)
                                GroupDictionaryHandle = prevRecord.ValueStr;
                        }
                        break;
                    case 5:
                        if (prevRecord.ValueStr == GroupDictionaryHandle)
                        {
                            // Inside the group dictionary, each code 3 name is followed by a code
                            // 350 handle. The group is created first and then registered under
                            // that handle so AddGroup can find it later.
                            do
                            {
                                ReadCurrentRecord();
                                switch (prevRecord.CodeStr)
                                {
                                    case 3:
                                        vdGroup gr = MainDoc.Groups.Add(ConvertString(prevRecord.ValueStr));
                                        ReadCurrentRecord();
                                        if (prevRecord.CodeStr == 350)
                                            MainDoc.RegisterObjectHandle(gr, new vdHandle(prevRecord.ValueStr));
                                        break;
                                }
                            } while (prevRecord.CodeStr != 0);
                        }
                        break;
                }
            } while (prevRecord.CodeStr != 0);
        }


        /// <summary>
        /// Applies a SORTENTSTABLE by swapping entity pairs in the owning layout's entity list.
        /// Code 331 supplies the entity handle, and the code 5 that follows it gives the handle it
        /// trades places with.
        /// </summary>
        private void AddSortTable()
        {
            string lastentityhandle = "";
            string lastappearerhandle = "";
            vdLayout lastLayout = null;
            Record prevRecord = CurrentRecord;
            do
            {
                ReadCurrentRecord();
                switch (prevRecord.CodeStr)
                {
                    case 330:
                        // Code 330 selects the owner layout. Building the index dictionary first
                        // speeds up the swaps.
                        lastLayout = MainDoc.FindFromHandle(new vdHandle(prevRecord.ValueStr), typeof(vdLayout)) as vdLayout;
                        if (lastLayout != null)
                            lastLayout.Entities.MakeIndexDictionary();
                        break;
                    case 331:
                        lastentityhandle = prevRecord.ValueStr;
                        break;
                    case 5:
                        // Any code 5 seen while no layout has been found is ignored; this covers
                        // the object's own handle, which comes before 330.
                        if (lastLayout != null)
                        {
                            lastappearerhandle = prevRecord.ValueStr;
                            vdFigure app = MainDoc.FindFromHandle(new vdHandle(lastentityhandle), typeof(vdFigure)) as vdFigure;
                            vdFigure ent = MainDoc.FindFromHandle(new vdHandle(lastappearerhandle), typeof(vdFigure)) as vdFigure;
                            lastLayout.Entities.swap(app, ent);
                        }
                        break;
                }
            } while (prevRecord.CodeStr != 0);

            // Drops the index dictionary built for the swaps. Only the last layout found is
            // cleared.
            if (lastLayout != null)
            {
                lastLayout.Entities.ClearIndexDictionary();
            }
        }

        /// <summary>
        /// Adds an image definition from an IMAGEDEF object and attaches it to the waiting image
        /// entities. The definition is added even when no code 1 file name was read.
        /// </summary>
        private void AddImageDef()
        {
            string lasthandle = "";
            string filename = "";
            Record prevRecord = CurrentRecord;
            do
            {
                ReadCurrentRecord();
                switch (prevRecord.CodeStr)
                {
                    case 1:
                        filename = prevRecord.ValueStr;
                        break;
                    case 5:
                        lasthandle = prevRecord.ValueStr;
                        break;
                }
            } while (prevRecord.CodeStr != 0);
            vdImageDef newImage = MainDoc.Images.Add(filename);
            foreach (ImageTable tmpimage in Imagelist)
                if (string.Compare(tmpimage.m_DictionaryHandle, lasthandle, true) == 0)
                    tmpimage.m_img.ImageDefinition = newImage;
        }

        /// <summary>
        /// Reads a LAYOUT object's name, limits, paper size, margins, plot window, scale, rotation
        /// and extended data. The results are applied to an existing paper-space layout or to the
        /// model. lastLayout is a scratch layout that only collects extended properties.
        /// </summary>
        private void AddLayout()
        {
            vdLayout lastLayout = new vdLayout();
            string layoutname = "";
            string handle = "";
            string lastworkblockhandle = "";
            string stylesheet = "";
            gPoint minpoint = new gPoint();
            gPoint maxpoint = new gPoint();
            double width = 0.0f;
            double height = 0.0f;
            double scalenumeratorx = 1.0f;
            double scaledenomeratorx = 1.0f;
            double minplotpointx = 0.0f;
            double minplotpointy = 0.0f;
            double maxplotpointx = 0.0f;
            double maxplotpointy = 0.0f;
            int plottype = 5;
            int rotation = 0;
            double topmargin = 0.0f;
            double bottommargin = 0.0f;
            double leftmargin = 0.0f;
            double rightmargin = 0.0f;
            // Codes 46 and 47 hold the plot origin. It is added to the left and top margins below.
            double fromystinloop = 0.0;
            double fromxstinloop = 0.0;
            string printername = "";
            Record prevRecord = CurrentRecord;
            vdXProperty xprop;
            do
            {
                ReadCurrentRecord();
                switch (prevRecord.CodeStr)
                {
                    case 1:
                        layoutname = ConvertString(prevRecord.ValueStr);
                        break;
                    case 2:
                        printername = prevRecord.ValueStr;
                        break;
                    case 5:
                        handle = prevRecord.ValueStr;
                        break;
                    case 7:
                        stylesheet = prevRecord.ValueStr;
                        break;
                    case 40:
                        leftmargin = ReadDouble(prevRecord.ValueStr,Activator.GetNumberFormat());
                        break;
                    case 41:
                        bottommargin = ReadDouble(prevRecord.ValueStr,Activator.GetNumberFormat());
                        break;
                    case 42:
                        rightmargin = ReadDouble(prevRecord.ValueStr,Activator.GetNumberFormat());
                        break;
                    case 43:
                        topmargin = ReadDouble(prevRecord.ValueStr,Activator.GetNumberFormat());
                        break;
                    case 44:
                        width = ReadDouble(prevRecord.ValueStr,Activator.GetNumberFormat());
                        break;
                    case 45:
                        height = ReadDouble(prevRecord.ValueStr,Activator.GetNumberFormat());
                        break;
                    case 46:
                        fromxstinloop = ReadDouble(prevRecord.ValueStr,Activator.GetNumberFormat());
                        break;
                    case 47:
                        fromystinloop = ReadDouble(prevRecord.ValueStr,Activator.GetNumberFormat());
                        break;
                    case 48:
                        minplotpointx = ReadDouble(prevRecord.ValueStr,Activator.GetNumberFormat());
                        break;
                    case 49:
                        minplotpointy = ReadDouble(prevRecord.ValueStr,Activator.GetNumberFormat());
                        break;
                    case 10:
                        minpoint.x = ReadDouble(prevRecord.ValueStr,Activator.GetNumberFormat());
                        break;
                    case 20:
                        minpoint.y = ReadDouble(prevRecord.ValueStr,Activator.GetNumberFormat());
                        break;
                    case 11:
                        maxpoint.x = ReadDouble(prevRecord.ValueStr,Activator.GetNumberFormat());
                        break;
                    case 21:
                        maxpoint.y = ReadDouble(prevRecord.ValueStr,Activator.GetNumberFormat());
                        break;
                    case 141:
                        maxplotpointy = ReadDouble(prevRecord.ValueStr,Activator.GetNumberFormat());
                        break;
                    case 140:
                        maxplotpointx = ReadDouble(prevRecord.ValueStr,Activator.GetNumberFormat());
                        break;
                    case 142:
                        scalenumeratorx = ReadDouble(prevRecord.ValueStr,Activator.GetNumberFormat());
                        break;
                    case 143:
                        scaledenomeratorx = ReadDouble(prevRecord.ValueStr,Activator.GetNumberFormat());
                        break;
                    case 330:
                        // Code 330 can occur more than once in a LAYOUT; the last value wins. That
                        // value is used below as the name to look up the target layout.
                        lastworkblockhandle = prevRecord.ValueStr;
                        break;
                    case 73:
                        rotation = int.Parse(prevRecord.ValueStr, System.Globalization.NumberStyles.Any);
                        break;
                    case 74:
                        plottype = int.Parse(prevRecord.ValueStr, System.Globalization.NumberStyles.Any);
                        break;
                    case 75:
                        int.Parse(prevRecord.ValueStr, System.Globalization.NumberStyles.Any);
                        break;
                    case 1001:
                        do
                        {
                            // Extended data blocks that start with code 1001 are read into the
                            // scratch layout's XProperties until the current code is no longer
                            // 1001.
                            HasXprops(lastLayout, new double[3], prevRecord, new gPoint());
                        } while (prevRecord.CodeStr == 1001);
                        break;
                }
            } while (prevRecord.CodeStr != 0);

            // Each printer property is added only if missing, then overwritten. Reading the same
            // layout twice therefore keeps one entry per name.
            xprop = lastLayout.XProperties.FindName("VD_EX_PRINTER_DWG_STYLE_SHEET");
            if (xprop == null)
                xprop = lastLayout.XProperties.Add("VD_EX_PRINTER_DWG_STYLE_SHEET");
            xprop.PropValue = stylesheet;

            xprop = lastLayout.XProperties.FindName("VD_EX_PRINTER_SIZEX");
            if (xprop == null)
                xprop = lastLayout.XProperties.Add("VD_EX_PRINTER_SIZEX");
            xprop.PropValue = width;
            xprop = lastLayout.XProperties.FindName("VD_EX_PRINTER_AVSIZEX");
            if (xprop == null)
                xprop = lastLayout.XProperties.Add("VD_EX_PRINTER_AVSIZEX");
            xprop.PropValue = width;

            xprop = lastLayout.XProperties.FindName("VD_EX_PRINTER_SIZEY");
            if (xprop == null)
                xprop = lastLayout.XProperties.Add("VD_EX_PRINTER_SIZEY");
            xprop.PropValue = height;
            xprop = lastLayout.XProperties.FindName("VD_EX_PRINTER_AVSIZEY");
            if (xprop == null)
                xprop = lastLayout.XProperties.Add("VD_EX_PRINTER_AVSIZEY");
            xprop.PropValue = height;

            // The name test is case-insensitive through ToUpper, so "Model" and "MODEL_1" both
            // take the model branch.
            if (!layoutname.ToUpper().StartsWith("MODEL"))
            {
                // The target layout is found by a name equal to the code 330 value. If nothing
                // matches, every value read for this LAYOUT is dropped.
                vdLayout newlay = MainDoc.LayOuts.FindName(lastworkblockhandle);
                if (newlay != null)
                {
                    newlay.Limits.AddPoint(minpoint);
                    newlay.Limits.AddPoint(maxpoint);
                    newlay.Name = layoutname;
                    MainDoc.RegisterObjectHandle(newlay, new vdHandle(handle));
                    // tilemode holds a handle when the header named an active layout; its default
                    // "1" matches no layout handle.
                    if (tilemode == handle)
                    {
                        MainDoc.ActiveLayOut = newlay;
                    }
                    MainDoc.LayOuts.ChangeOrder(newlay, false);
                    CopyXproperties(lastLayout, newlay);
                    // Margins are in millimetres and are converted to hundredths of an inch. For
                    // example, left 7.5 plus origin 2.5 gives 10 × 3.937 = 39.37, stored as 39.
                    newlay.Printer.margins = (new MARGINS((int)((leftmargin + fromxstinloop) * 3.937007874015748), (int)((topmargin + fromystinloop) * 3.937007874015748), (int)(rightmargin * 3.937007874015748), (int)(bottommargin * 3.937007874015748)));
                    AddPrinterValues(newlay, rotation, plottype, height, width, minpoint, maxpoint, printername, minplotpointx, minplotpointy, maxplotpointx, maxplotpointy, scalenumeratorx, scaledenomeratorx);
                }
            }
            else
            {
                // When a viewport was already found, the model keeps its own properties and
                // limits; only printer settings and extended properties are applied.
                if (!foundvport)
                {
                    MainDoc.Model.MatchPropertiesWithoutEntities(lastLayout, MainDoc);
                    MainDoc.Model.Limits.AddPoint(minpoint);
                    MainDoc.Model.Limits.AddPoint(maxpoint);
                }
                MainDoc.Model.Printer.margins = (new MARGINS((int)((leftmargin + fromxstinloop) * 3.937007874015748), (int)((topmargin + fromystinloop) * 3.937007874015748), (int)(rightmargin * 3.937007874015748), (int)(bottommargin * 3.937007874015748)));
                AddPrinterValues(MainDoc.Model, rotation, plottype, height, width, minpoint, maxpoint, printername, minplotpointx, minplotpointy, maxplotpointx, maxplotpointy, scalenumeratorx, scaledenomeratorx);
                CopyXproperties(lastLayout, MainDoc.Model);
            }
        }

        /// <summary>
        /// XRECORD content is not used; the records are consumed up to the next code 0.
        /// </summary>
        private void AddXrecord()
        {
            Record currentRec = CurrentRecord;
            do
            {
                ReadCurrentRecord();
            } while (currentRec.CodeStr != 0);
        }

        /// <summary>
        /// Commas are turned into dots before parsing with the given format, so "12,5" reads as
        /// 12.5 when that format uses a dot as its decimal separator.
        /// </summary>
        private double ReadDouble(string dbl, System.Globalization.NumberFormatInfo ni)
        {
            dbl = dbl.Replace(',', '.');
            return double.Parse(dbl, ni);
        }

        /// <summary>
        /// Loads from an open stream through a new reader. Any exception is reported through
        /// RaiseGenericError, the progress meter is stopped and false is returned.
        /// </summary>
        public static bool LoadFromStream(vdDocument document, Stream stream)
        {
            try
            {
                vdDXFopen dxfOpen = new vdDXFopen();
                dxfOpen.file = new StreamReader(stream);

                return dxfOpen.LoadDXF(document);
            }
            catch (Exception e)
            {
                document.RaiseGenericError("vdDocument.Open", e.Message);

                document.MeterProgress.stop();

                return false;
            }
        }

        /// <summary>
        /// Loads from an in-memory copy of a file. An empty array returns false without clearing
        /// the document. Exceptions are not caught here and reach the caller.
        /// </summary>
        public bool LoadDXF(vdDocument input_MainDoc, byte[] bytes)
        {
            bool ret = false;
            MemoryStream ms = new MemoryStream(bytes);
            file = new StreamReader(ms);
            if (file.EndOfStream)
                ret = false;
            else
                ret =  LoadDXF(input_MainDoc);
            // The reader is closed and released whatever the result. On a successful load the core
            // LoadDXF has already closed it.
            if(file!=null)
                file.Close();
            file = null;

            return ret;
        }

        /// <summary>
        /// Loads a DXF file from disk, choosing the binary or ASCII reader from the first line.
        /// Errors are reported on the document and give false.
        /// </summary>
        public bool LoadDXF(vdDocument input_MainDoc, string cFilename)
        {
            bool ret = false;
            try
            {

                //check if the file is binary or ascii
                file = new StreamReader(File.Open(cFilename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
                file.BaseStream.Flush();
                // Only the first line is read to check for the binary sentinel text.
                string s = Record.ReadLine(file);
                if (s.Trim().Equals(@"AutoCAD Binary DXF"))
                {
                    Records records = new Records();
                    file.Close();
                    // For binary files, Records.LoadRecords supplies the reader the rest of the
                    // load uses in place of the raw file.
                    file = records.LoadRecords(cFilename);
                }
                else
                {
                    file.Close();
                    // The ASCII file is reopened because the first line has already been consumed.
                    // Code page 1252 is used for the text.
                    file = new StreamReader(File.Open(cFilename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), System.Text.Encoding.GetEncoding(1252));
                }
                if (file.EndOfStream)
                    ret = false;
                else
                    ret =  LoadDXF(input_MainDoc);
            }
            catch (Exception e)
            {
                input_MainDoc.RaiseGenericError("vdDocument.Open", e.Message);

                input_MainDoc.MeterProgress.stop();

                ret = false;
            }
            // Runs on both success and failure, so the file handle is released even after an
            // exception.
            if (file != null)
                file.Close();
            file = null;
            return ret;
        }

        /// <summary>
        /// Core load over the reader already held in file. Before any section is read it takes the
        /// document, clears it, freezes actions and disables undo. After a normal finish it stops
        /// the meter and closes the reader.
        /// </summary>
        bool LoadDXF(vdDocument input_MainDoc)
        {
            MainDoc = input_MainDoc;
            MainDoc.FileProperties.Reset();

            // Progress is based on the stream's byte length. Position is taken from the base
            // stream, which the reader buffers ahead of, so the percentage is approximate.
            MainDoc.MeterProgress.start("Importing Drawing", file.BaseStream.Length);
            double Portion = 0;
            MainDoc.FreezeActions = true;
            MainDoc.UndoHistory.PushEnable(false);
            try
            {
            MainDoc.ClearAll();
            // Default tile mode before the header is read. AddLayout compares it with layout
            // handles to choose the active layout.
            tilemode = "1";
            double len = file.BaseStream.Length;
            ttffonts = MainDoc.GetTTFFonts();
            ttfFonts = vdDocument.GetTTFFileNames();
            // FindNextSection moves to each section in turn until it reports EndOfFile.
            for (Section currentSec = Record.FindNextSection(file); (currentSec != Section.EndOfFile); currentSec = Record.FindNextSection(file))
            {
                Portion = ((file.BaseStream.Position) / len);
                MainDoc.MeterProgress.SetProgressBarPercent(Portion);
 
                switch (currentSec)
                {
                    case Section.Header:
                        ReadHeader();
                        break;
                    case Section.Tables:
                        FindNextTableType();
                        break;
                    case Section.Blocks:
                        bool blocksReading = true;
                        Record currentRec = CurrentRecord;
                        // BLOCK definitions are read until the section's ENDSEC. Only code 0
                        // records are tested as structure markers.
                        while (blocksReading)
                        {
                            ReadCurrentRecord();
                            if (currentRec.CodeStr == 0)
                            {
                                if (currentRec.ValueStr == "BLOCK")
                                    Addblock();
                                else if (currentRec.ValueStr == "ENDSEC")
                                    blocksReading = false;
                            }
                        }
                        // Marks block reading as done before entities are read.
                        FinishedBlocks = true;
                        break;
                    case Section.Entities:
                        // Pending types are resolved against the collected blocks before entities
                        // refer to them.
                        Resolvetypes.Resolve(MainDoc, blockslist);
                        ReadCurrentRecord();
                        // Guarantees a layer "0" for entities when the tables defined no layers.
                        if (MainDoc.Layers.Count == 0)
                        {
                            vdLayer tmpLayer = MainDoc.Layers.Add("0");
                            tmpLayer.InitializeProperties();
                        }
                        ReadEntities(MainDoc.Model.Entities);
                        break;
                    case Section.Objects:
                        ReadCurrentRecord();
                        ReadObjects();
                        // For files of version 14 or older, the first layout is renamed after the
                        // objects are read.
                        if (version <= 14)
                        {
                            if (MainDoc.LayOuts.Count > 0)
                                MainDoc.LayOuts[0].Name = "PaperSpace";
                        }
                        break;
                    default:
                        // Sections with no handler are skipped record by record up to their
                        // ENDSEC.
                        ReadCurrentRecord();
                        while (CurrentRecord.ValueStr != @"ENDSEC")
                            ReadCurrentRecord();
                        break;
                }
            }
            MainDoc.ClearEraseItems();

            MainDoc.EnsureDefaults();
            }
            catch
            {
                // On failure, the frozen state and the undo setting are restored before
                // rethrowing. The string and stream overloads then report the error and stop the
                // meter.
                MainDoc.FreezeActions = false;
                MainDoc.UndoHistory.PopEnable();
                throw;
            }

            MainDoc.FreezeActions = false;
            MainDoc.UndoHistory.PopEnable();

            MainDoc.MeterProgress.stop();
            file.Close();
            file = null;
            return true;
        }
    }
}
