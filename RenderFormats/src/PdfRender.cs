/*
 * Renders drawing output as a PDF 1.4 file written directly into a byte stream, producing the
 * objects, cross-reference table and trailer by hand. Drawing runs in two passes. With no stream
 * set, the renderer is in scan mode and only records the images, custom glyph tables and alpha use
 * that the shared resource object will need. With a stream set, StartDraw writes the catalog,
 * resources and page tree, each StartPage/EndPage pair writes one page and its compressed content
 * stream, and EndDraw writes the info object, xref and trailer. Byte offsets of the written
 * objects are kept in objdict and become the xref, while the nested CharDesriptor class turns
 * single characters into glyph outlines for Type 3 fonts.
 */
namespace RenderFormats
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Text;
    using VectorDraw.Generics;
    using VectorDraw.Geometry;
    using VectorDraw.Render;
    using VectorDraw.Serialize;
    using Matrix = VectorDraw.Geometry.Matrix;

    /// <summary>
    /// Drawing callbacks from the base renderer are turned into PDF content operators. Between
    /// StartPage and EndPage, mStream points at a per-page memory buffer, so the drawing methods
    /// that write to mStream fill the current page's content stream.
    /// </summary>
    public class PdfRender : RenderFormat
    {
        /// <summary>
        /// Radix threshold used by DecimalToBase: a digit value at or above it is written as a
        /// letter from cHexa.
        /// </summary>
        private static int base10 = 10;
        /// <summary>
        /// Maps each PDF object number to the byte offset where its 'N 0 obj' line starts, and
        /// EndDraw turns it into the xref table. Add throws on a reused key, so each number can be
        /// registered only once per document.
        /// </summary>
        private Dictionary<int, long> objdict = new Dictionary<int, long>();
        private string mFullPath = "";
        /// <summary>
        /// Images met while drawing, each with its resource name Im0, Im1, ... in order of first
        /// use. writeImageDefs and the XObject map in object 6 enumerate it in the same order to
        /// pair these names with object numbers 2001, 2002, and so on.
        /// </summary>
        private Dictionary<ImageBind, string> mImages = new Dictionary<ImageBind, string>();
        /// <summary>
        /// Sixteen opacity levels, written as ExtGState entries when alpha blending was seen; the
        /// entry at index k is declared under the name GSA followed by k*16.
        /// </summary>
        private double[] transparentValues = new double[] { 0.0, 0.06274, 0.1255, 0.1882, 0.251, 0.3137, 0.3765, 0.4392, 0.502, 0.5647, 0.6274, 0.6902, 0.7529, 0.8157, 0.8784, 0.9412 };
        /// <summary>
        /// Glyph tables for custom Type 3 fonts, keyed by text style. Each array has 0xffff slots
        /// indexed by the single-byte code a character maps to, with null for unused codes.
        /// </summary>
        private Dictionary<grTextStyle, CharDesriptor[]> mShapes = new Dictionary<grTextStyle, CharDesriptor[]>();
        /// <summary>
        /// Current output target: the document writer outside pages, the page buffer between
        /// StartPage and EndPage, and null in scan mode.
        /// </summary>
        private StreamWriter mStream;
        /// <summary>
        /// Memory buffer that collects the current page's content operators until EndPage
        /// compresses them.
        /// </summary>
        private StreamWriter mTempStream;
        /// <summary>
        /// Holds the document writer while mStream is redirected to the page buffer.
        /// </summary>
        private StreamWriter mRealStream;
        /// <summary>
        /// Set by StartDraw and cleared by EndDraw in write mode; drawing methods emit nothing
        /// while it is false.
        /// </summary>
        private bool mcanwrite = false;
        /// <summary>
        /// True while a clipping 'q' is open, so the next clip change or pop closes it with 'Q'
        /// first.
        /// </summary>
        private bool needrestore = false;
        /// <summary>
        /// Set by DrawSolidPolygon whenever a fill has alpha below 255, including in scan mode, so
        /// that object 6, written in StartDraw, declares the GSA graphics states.
        /// </summary>
        private bool mUseAlphaBlending = false;
        /// <summary>
        /// Letters for digit values 10 to 15 in DecimalToBase; the index is the digit value minus
        /// 10.
        /// </summary>
        private static char[] cHexa = new char[] { 'A', 'B', 'C', 'D', 'E', 'F' };
        private static int[] iHexaNumeric = new int[] { 10, 11, 12, 13, 14, 15 };
        private static int[] iHexaIndices = new int[] { 0, 1, 2, 3, 4, 5 };
        private static int asciiDiff = 0x30;


        public override bool StreamToFile(MemoryStream stream, string filename)
        {
            return base.StreamToFile(stream, filename);
        }

        /// <summary>
        /// A null stream switches the renderer to scan mode and empties the custom glyph tables.
        /// Otherwise output goes through an ASCII writer with AutoFlush on, so BaseStream.Position
        /// matches the text already written; both the object offsets and the raw binary writes into
        /// BaseStream depend on that.
        /// </summary>
        public override void InitializeStream(Stream stream)
        {
            mStream = null;
            if (stream == null)
            {
                mShapes.Clear();
                return;
            }
            mStream = new StreamWriter(stream, Encoding.ASCII, 0x1000);
            mStream.AutoFlush = true;
        }

        public override string PathFileName
        {
            get
            {
                return this.mFullPath;
            }
            set
            {
                this.mFullPath = value;
            }
        }

        public PdfRender()
        {
        }

        /// <summary>
        /// Scan mode is simply the absence of an output writer; drawing in this mode only gathers
        /// images, glyphs and alpha use.
        /// </summary>
        public override bool IsScanMode
        {
            get
            {
                return (mStream == null);
            }
        }

        /// <summary>
        /// Builds an RGB color operator with components scaled to the range 0 to 1, where isfill
        /// picks 'rg' (fill) over 'RG' (stroke). For example, R=255, G=0, B=51 gives components 1,
        /// 0 and 0.2.
        /// </summary>
        private string SystemColorToString(Color color, bool isfill)
        {
            return (Serializer.DoubleToString(((double)color.R) / 255.0, DoublePrecisionFormat2) + " " + Serializer.DoubleToString(((double)color.G) / 255.0, DoublePrecisionFormat2) + " " + Serializer.DoubleToString(((double)color.B) / 255.0, DoublePrecisionFormat2) + (isfill ? " rg" : " RG"));
        }

        /// <summary>
        /// Converts the 2D part of a matrix into the six numbers a b c d e f of a PDF cm or Tm
        /// operator by transforming three sample points. The x axis is T(1,1)-T(0,1) and the origin
        /// is T(0,1). The y axis is T(0,1)-T(0,0) when reverse_vy is set, or its negation
        /// otherwise. For the identity matrix this gives 1 0 0 1 0 1 with reverse_vy and 1 0 0 -1 0
        /// 1 without. The multiplier scales only the four axis terms, not the origin.
        /// </summary>
        private string Matrix2dString(Matrix mat, bool reverse_vy, double multiplay, string format)
        {
            gPoint point = mat.Transform(new gPoint(0.0, 1.0));
            gPoint basePoint = mat.Transform(new gPoint(0.0, 0.0));
            gPoint point3 = mat.Transform(new gPoint(1.0, 1.0));
            gPoint point4 = point3 - point;
            gPoint point5 = reverse_vy ? (point - basePoint) : (basePoint - point);
            // A zero-length axis means the transform collapses the unit square, so null is
            // returned and callers draw nothing.
            if (Globals.AreEqual(point4.x, 0.0, Globals.DefaultVectorEquality) && Globals.AreEqual(point4.y, 0.0, Globals.DefaultVectorEquality))
            {
                return null;
            }
            if (Globals.AreEqual(point5.x, 0.0, Globals.DefaultVectorEquality) && Globals.AreEqual(point5.y, 0.0, Globals.DefaultVectorEquality))
            {
                return null;
            }

            double[] numArray;


            numArray = new double[] { point4.x, point4.y, point5.x, point5.y, point.x, point.y };


            return Serializer.DoubleToString(multiplay * numArray[0], format) + " " + Serializer.DoubleToString(multiplay * numArray[1], format) + " " + Serializer.DoubleToString(multiplay * numArray[2], format) + " " + Serializer.DoubleToString(multiplay * numArray[3], format) + " " + Serializer.DoubleToString(numArray[4], format) + " " + Serializer.DoubleToString(numArray[5], format);
        }

        /// <summary>
        /// Writes each collected image as a JPEG-encoded image XObject. Object numbers are built by
        /// prefixing 200 to a 1-based counter, so the first image is object 2001 and the twelfth is
        /// 20012. The same counter and dictionary order are used when object 6 lists the XObject
        /// references.
        /// </summary>
        private void writeImageDefs()
        {
            int num = 1;

            foreach (KeyValuePair<ImageBind, string> pair in this.mImages)
            {

                int width = 0;
                int height = 0;
                MemoryStream stream = new MemoryStream();
                // An invalid image still gets an object, with zero size and an empty stream, so
                // the object numbers stay in step with the references written into object 6.
                if (pair.Key.IsValid())
                {
                    width = pair.Key.Width;
                    height = pair.Key.Height;
                    // Encoding tries the bound bitmap first, or the bind's own Save when there is
                    // none. If that throws, a 24-bit RGB Export is tried; if that fails too, the
                    // stream stays empty and the object is written with Length 0.
                    try
                    {
                        if (pair.Key.Image != null)
                        {
                            pair.Key.Image.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
                        }
                        else
                        {
                            pair.Key.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg, VectorDraw.Render.Palette.Background);
                        }
                    }
                    catch
                    {
                        try
                        {
                            pair.Key.Export(
                                stream,
                                System.Drawing.Imaging.ImageFormat.Jpeg,
                                System.Drawing.Imaging.PixelFormat.Format24bppRgb,
                                VectorDraw.Render.Palette.Background
                                );
                        }
                        catch
                        {
                        }
                    }
                }
                stream.Flush();
                byte[] buffer = stream.ToArray();
                int length = buffer.Length;
                // The offset is taken before the header line is written, because that is where the
                // xref entry must point.
                this.objdict.Add(int.Parse("200" + num), this.mStream.BaseStream.Position);
                this.mStream.WriteLine("200" + num + " 0 obj");
                this.mStream.WriteLine("<< /Type /XObject");
                this.mStream.WriteLine("/Subtype /Image");
                this.mStream.WriteLine("/Name /" + pair.Value);
                this.mStream.WriteLine("/Width " + width);
                this.mStream.WriteLine("/Height " + height);
                this.mStream.WriteLine("/ColorSpace /DeviceRGB");
                this.mStream.WriteLine("/BitsPerComponent 8");
                // Length is the exact JPEG byte count, and the DCTDecode filter lets the viewer
                // decode the JPEG data directly.
                this.mStream.WriteLine("/Length " + length);
                this.mStream.WriteLine("/Filter " + " /DCTDecode");
                this.mStream.WriteLine(">>");
                this.mStream.WriteLine("stream");
                // The binary data bypasses the text writer. AutoFlush has already pushed all
                // preceding text to BaseStream, so the bytes land in order after the 'stream'
                // line.
                this.mStream.BaseStream.Write(buffer, 0, length);
                this.mStream.Write('\n');
                this.mStream.WriteLine("endstream");
                this.mStream.WriteLine("endobj");
                num++;
            }
        }

        /// <summary>
        /// Writes the shared resource dictionary (object 6) and the custom Type 3 font objects it
        /// refers to, after the image XObjects. It depends on the scan pass having filled mImages,
        /// mShapes and mUseAlphaBlending, because the names listed here are fixed once StartDraw
        /// has written them.
        /// </summary>
        private void writedefsAndFonts()
        {
            this.writeImageDefs();
            int item = 0;
            // Object 6 is the Resources dictionary each page points to. It carries the image
            // names, the alpha graphics states and the font names used in the content streams.
            this.objdict.Add(6, this.mStream.BaseStream.Position);
            this.mStream.WriteLine("6 0 obj");
            this.mStream.WriteLine("<< /ProcSet [/PDF /ImageC ]");
            this.mStream.WriteLine("/XObject << ");
      
            item = 1;
            foreach (KeyValuePair<ImageBind, string> pair in this.mImages)
            {
                this.mStream.WriteLine("/" + pair.Value + " 200" + item.ToString() + " 0 R ");
                item++;
            }
            this.mStream.WriteLine(">> ");

            this.mStream.WriteLine("/ExtGState << ");
            // Worked name: index 12 yields /GSA192, the name DrawSolidPolygon picks for alpha
            // values 192 to 207.
            if (this.mUseAlphaBlending)
            {
                for (item = 0; item < this.transparentValues.Length; item++)
                {
                    this.mStream.WriteLine("/GSA" + ((item * 16).ToString() + " <</Type /ExtGState /CA " + Serializer.DoubleToString(this.transparentValues[item], DoublePrecisionFormat4) + " /ca " + Serializer.DoubleToString(this.transparentValues[item], DoublePrecisionFormat4) + " >>"));
                }
            }
            this.mStream.WriteLine(">>");

            this.mStream.WriteLine("/Font <<  ");
            // The six fixed entries map the resource names Arial, Courier and Times, plain and
            // bold, onto standard Type 1 fonts, so GetFontName can return them without any
            // embedded font data.
            this.mStream.WriteLine("/Arial <</Name /Arial    /BaseFont /Helvetica /Type /Font /Subtype /Type1 /Encoding /WinAnsiEncoding >> ");
            this.mStream.WriteLine("/Courier <</Name /Courier  /BaseFont /Courier   /Type /Font /Subtype /Type1 /Encoding /MacRomanEncoding >> ");
            this.mStream.WriteLine("/Times <</Name /Times    /BaseFont /Times-Roman     /Type /Font /Subtype /Type1 /Encoding /MacRomanEncoding >> ");
            this.mStream.WriteLine("/Arial_Bold <</Name /Arial_Bold    /BaseFont /Helvetica-Bold /Type /Font /Subtype /Type1 /Encoding /MacRomanEncoding >> ");
            this.mStream.WriteLine("/Courier_Bold <</Name /Courier_Bold  /BaseFont /Courier-Bold   /Type /Font /Subtype /Type1 /Encoding /MacRomanEncoding >> ");
            this.mStream.WriteLine("/Times_Bold <</Name /Times_Bold    /BaseFont /Times-Bold     /Type /Font /Subtype /Type1 /Encoding /MacRomanEncoding >> ");

            item = 0;
            // Each glyph table becomes a Type 3 font named by its font identifier plus _Custom and
            // numbered 1400, 1401, ... in dictionary order. The later loops use the same order for
            // objects 150N and 160N.
            foreach (KeyValuePair<grTextStyle, CharDesriptor[]> pair2 in this.mShapes)
            {
                this.mStream.WriteLine("/" + CharDesriptor.getFontFileName(pair2.Key) + "_Custom 140" + item + " 0 R");
                item++;
            }
            this.mStream.WriteLine(" >>");
            this.mStream.WriteLine(">>");
      

            this.mStream.WriteLine("endobj");

            // With scale 1 the glyph units pass through unchanged and the FontMatrix below becomes
            // the identity, since the glyphs were already normalised by
            // CharDesriptor.GetFontScale.
            double scale = 1.0;

            item = 0;
            foreach (KeyValuePair<grTextStyle, CharDesriptor[]> pair3 in this.mShapes)
            {
                this.objdict.Add(int.Parse("140" + item), this.mStream.BaseStream.Position);
                this.mStream.WriteLine("140" + item + " 0 obj");
                this.mStream.WriteLine("<< /Type /Font");
                this.mStream.WriteLine("/Subtype /Type3");
                this.mStream.WriteLine("/CharProcs 150" + item + " 0 R");
                this.mStream.WriteLine("/Encoding 160" + item + " 0 R");
                // FirstChar and LastChar come from the lowest and highest filled slots. The
                // descriptors' codes are then used as indices back into the same array, because
                // Widths needs one entry per code in that range.
                int first = 0;
                int last = 0;
                foreach (CharDesriptor descriptor in pair3.Value)
                {
                    if (descriptor != null)
                    {
                        first = descriptor.mchr;
                        break;
                    }
                }
                for (int i = pair3.Value.Length - 1; i >= 0; i--)
                {
                    if (pair3.Value[i] != null)
                    {
                        last = pair3.Value[i].mchr;
                        break;
                    }
                }
                // FontBBox is the union of the boxes of the non-empty glyphs in the range.
                Box box = new Box();
                for (int j = first; j <= last; j++)
                {
                    CharDesriptor descriptor2 = pair3.Value[j];
                    if ((descriptor2 != null) && ((descriptor2.mchr != '\0') && !descriptor2.isEmpty))
                    {
                        box.AddBox(descriptor2.BBox);
                    }
                }
                string str = "";
                // Unused codes get width 0. For example, glyphs at codes 65 and 67 with 66 missing
                // give three widths, the middle one 0.
                for (int k = first; k <= last; k++)
                {
                    CharDesriptor descriptor3 = pair3.Value[k];
                    if ((descriptor3 == null) || ((descriptor3.mchr == '\0') || descriptor3.isEmpty))
                    {
                        str = str + "0";
                    }
                    else
                    {
                        str = str + Serializer.DoubleToString(descriptor3.characterwidth * scale, DoublePrecisionFormat4);
                    }
                    str = str + " ";
                }
                this.mStream.WriteLine("/Widths [" + str + "]");
                double left = box.Left;
                double bottom = box.Bottom;
                double right = box.Right;
                double top = box.Top;

                this.mStream.WriteLine("/FontBBox [" + Serializer.DoubleToString(left * scale, DoublePrecisionFormat4) + " " + Serializer.DoubleToString(bottom * scale, DoublePrecisionFormat4) + " " + Serializer.DoubleToString(right * scale, DoublePrecisionFormat4) + " " + Serializer.DoubleToString(top * scale, DoublePrecisionFormat4) + "]");
                this.mStream.WriteLine("/FontMatrix [" + Serializer.DoubleToString(1.0 / scale, DoublePrecisionFormat8) + " 0 0 " + Serializer.DoubleToString(1.0 / scale, DoublePrecisionFormat8) + " 0 0]");
                this.mStream.WriteLine("/Name /" + CharDesriptor.getFontFileName(pair3.Key) + "_Custom");
                this.mStream.WriteLine("/FirstChar " + first);
                this.mStream.WriteLine("/LastChar " + last);
                this.mStream.WriteLine(">>");
                this.mStream.WriteLine("endobj");
                item++;
            }

            item = 0;
            foreach (KeyValuePair<grTextStyle, CharDesriptor[]> pair5 in this.mShapes)
            {
                // CharProcs maps the glyph names /cN, where N is the byte code, to the glyph
                // procedure objects numbered by each descriptor's id.
                this.objdict.Add(int.Parse("150" + item), this.mStream.BaseStream.Position);
                this.mStream.WriteLine("150" + item + " 0 obj");
                this.mStream.WriteLine("<<");
                foreach (CharDesriptor descriptor4 in pair5.Value)
                {
                    if ((descriptor4 != null) && ((descriptor4.mchr != '\0') && !descriptor4.isEmpty))
                    {
                        this.mStream.WriteLine(" /c" + (int)descriptor4.mchr + " " + descriptor4.id + " 0 R");
                    }
                }
                this.mStream.WriteLine(">>");
                this.mStream.WriteLine("endobj");
                item++;
            }
            item = 0;
            foreach (KeyValuePair<grTextStyle, CharDesriptor[]> pair6 in this.mShapes)
            {
                // The Differences array assigns the name /cN to code N one code at a time, e.g.
                // '65 /c65 66 /c66', so the bytes written by StringOctal select the matching glyph
                // procedures.
                this.objdict.Add(int.Parse("160" + item), this.mStream.BaseStream.Position);
                this.mStream.WriteLine("160" + item + " 0 obj");
                this.mStream.WriteLine("<< /Type /Encoding");
                string str2 = "";
                foreach (CharDesriptor descriptor5 in pair6.Value)
                {
                    if ((descriptor5 != null) && ((descriptor5.mchr != '\0') && !descriptor5.isEmpty))
                    {
                        str2 = str2 + (int)descriptor5.mchr;
                        str2 = str2 + " /";
                        str2 = str2 + "c" + (int)descriptor5.mchr;
                        str2 = str2 + " ";
                    }
                }
                this.mStream.WriteLine("/Differences [" + str2 + "]");
                this.mStream.WriteLine(">>");
                this.mStream.WriteLine("endobj");
                item++;
            }
            // Glyph procedures are written last, and a failure in any of them is rethrown wrapped
            // as a PDF save error.
            foreach (KeyValuePair<grTextStyle, CharDesriptor[]> pair7 in this.mShapes)
            {
                if (pair7.Value != null)
                {
                    foreach (CharDesriptor descriptor6 in pair7.Value)
                    {
                        try
                        {
                            this.WriteCharDesriptor(descriptor6, scale);
                        }
                        catch (Exception exception)
                        {
                            throw new Exception("Error saving pdf", exception);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one glyph as a compressed content stream for a Type 3 CharProcs entry, using the
        /// descriptor's id as its object number. Descriptors already present in objdict are
        /// skipped, so a glyph reached from several tables is written once. The first line is the
        /// d1 operator (width, 0, then the bounding box), followed by the moveto/lineto subpaths.
        /// </summary>
        private void WriteCharDesriptor(CharDesriptor var, double fontscale)
        {
            if ((var != null) && ((var.mchr != '\0') && !var.isEmpty))
            {
                if (!this.objdict.ContainsKey(var.id))
                {
                    var temp = new StreamWriter(new MemoryStream(), Encoding.ASCII, 0x1000);
                    temp.AutoFlush = true;
                    double characterwidth = var.characterwidth;
                    double topLeftOffsetX = 0.0;
                    double left = 0.0;
                    double bottom = 0.0;
                    double right = 0.0;
                    double top = 0.0;
                    left = var.BBox.Left;
                    bottom = var.BBox.Bottom;
                    right = var.BBox.Right;
                    top = var.BBox.Top;

                    temp.WriteLine(Serializer.DoubleToString(characterwidth * fontscale, DoublePrecisionFormat4) + " " + Serializer.DoubleToString(topLeftOffsetX * fontscale, DoublePrecisionFormat4) + " " + Serializer.DoubleToString(left * fontscale, DoublePrecisionFormat4) + " " + Serializer.DoubleToString(bottom * fontscale, DoublePrecisionFormat4) + " " + Serializer.DoubleToString(right * fontscale, DoublePrecisionFormat4) + " " + Serializer.DoubleToString(top * fontscale, DoublePrecisionFormat4) + " d1");
                    // Each point list is one subpath: its first point becomes 'm' and the rest
                    // become 'l'.
                    foreach (gPoints points in var.descPts)
                    {
                        bool flag = true;
                        foreach (gPoint point in points)
                        {
                            string str2 = "";
                            str2 = str2 + Serializer.DoubleToString(point.x * fontscale, DoublePrecisionFormat4);
                            str2 = str2 + " ";
                            str2 = str2 + Serializer.DoubleToString(point.y * fontscale, DoublePrecisionFormat4);
                            if (flag)
                            {
                                str2 = str2 + " m";
                            }
                            else
                            {
                                str2 = str2 + " l";
                            }
                            flag = false;
                            temp.WriteLine(str2);
                        }
                    }
                    // TrueType outlines are filled, while SHX glyphs are line shapes and are
                    // stroked instead.
                    if (!var.Style.IsSHX)
                    {
                        temp.WriteLine("f");
                    }
                    else
                    {
                        temp.WriteLine("S");
                    }
                    bool ascii = true;
                    long length = 0L;
                    byte[] buffer = null;
                    // If compression yields nothing, the raw operators are stored and the Filter
                    // entry is left out.
                    buffer = zipUtil.PDFCompressStream((MemoryStream)temp.BaseStream);
                    if (buffer == null)
                    {
                        buffer = ((MemoryStream)temp.BaseStream).ToArray();
                        ascii = false;
                    }
                    temp.Close();
                    temp.Dispose();
                    temp = null;
                    length = buffer.Length;
                    // The offset is registered only now, after the glyph stream is built in
                    // memory, so objdict holds the position where this object's header begins.
                    this.objdict.Add(var.id, this.mStream.BaseStream.Position);
                    this.mStream.WriteLine(var.id + " 0 obj");
                    this.mStream.WriteLine("<</Type /ObjStm ");
                    this.mStream.WriteLine("/Length " + length);
                    if (ascii)
                    {
                        this.mStream.WriteLine("/Filter /FlateDecode");
                    }
                    this.mStream.WriteLine(">>");
                    this.mStream.WriteLine("stream");
                    this.mStream.BaseStream.Write(buffer, 0, buffer.Length);
                    if (ascii)
                    {
                        this.mStream.WriteLine("");
                    }
                    this.mStream.WriteLine("endstream");
                    this.mStream.WriteLine("endobj");
                }
            }
        }

        /// <summary>
        /// Chooses the resource name a Tf operator uses. Custom text gets the Type 3 name.
        /// Otherwise, one of the standard names from object 6 is used when the font identifier
        /// starts with Arial, Courier or Times, ignoring case; e.g. 'Times_New_Roman' in bold gives
        /// 'Times_Bold'. Any other font gives null.
        /// </summary>
        private string GetFontName(grTextStyle style, grTextStyleExtra extra, CharDesriptor.StringFontType stype)
        {
            string str = CharDesriptor.getFontFileName(style);
            if (stype == CharDesriptor.StringFontType.Custom)
            {
                return (str + "_Custom");
            }
            foreach (string str2 in CharDesriptor.defaultFontNames)
            {
                if (str.StartsWith(str2, StringComparison.InvariantCultureIgnoreCase))
                {
                    if (extra.Bold)
                    {
                        return (str2 + "_Bold");
                    }
                    return str2;
                }
            }
            return null;
        }


        /// <summary>
        /// Returns the key of the glyph table to use for a style: the style itself if it already
        /// has one, else an existing style whose font identifier matches ignoring case, else a new
        /// empty table of 0xffff slots under this style.
        /// </summary>
        private grTextStyle GetShape(grTextStyle style)
        {
            if (this.mShapes.ContainsKey(style))
            {
                return style;
            }
            string str = CharDesriptor.getFontFileName(style);
            foreach (KeyValuePair<grTextStyle, CharDesriptor[]> pair in this.mShapes)
            {
                if (string.Compare(CharDesriptor.getFontFileName(pair.Key), str, true) == 0)
                {
                    return pair.Key;
                }
            }
            this.mShapes.Add(style, new CharDesriptor[0xffff]);
            return style;
        }

        /// <summary>
        /// Adds glyphs for each character of a custom-font string to the style's table. Characters
        /// with no single-byte code are stored in the '?' slot. FillProperties returns early on a
        /// descriptor already built for the same code, so repeated characters cost only the code
        /// lookup.
        /// </summary>
        private void Addshape(grTextStyle style, string str)
        {
            grTextStyle key = this.GetShape(style);
            CharDesriptor[] shape = this.mShapes[key];

            char c;
            int charint;
            foreach(char chrone in str)
            {
                c = chrone;
                charint = CharDesriptor.getcharMap255(c, style);
                if(charint==-1)
                {
                    charint = '?';
                }
                if(shape[charint]==null)
                {
                    shape[charint] = new CharDesriptor();
                }
                shape[charint].FillProperties(style, c, this);
            }
        }


        /// <summary>
        /// Returns the resource name registered during the scan pass, or null for an image that was
        /// not seen then.
        /// </summary>
        private string getImageName(ImageBind bind)
        {
            if (!this.mImages.ContainsKey(bind))
            {
                return null;
            }
            return this.mImages[bind];
        }

        /// <summary>
        /// Names are handed out in order of first registration: Im0, Im1, and so on.
        /// </summary>
        private void AddImage(ImageBind bind)
        {
            if (!this.mImages.ContainsKey(bind))
            {
                string str = "Im" + this.mImages.Count;
                this.mImages.Add(bind, str);
            }
        }

        public override int CurveResolution
        {
            get
            {
                return 0x7d0;
            }
        }

        /// <summary>
        /// PDF user space has 72 units per inch, so a pixel here equals one PDF point.
        /// </summary>
        public override float DpiY
        {
            get
            {
                return 72f;
            }
        }

        /// <summary>
        /// Non-solid line types draw themselves through the line type object, which is passed this
        /// renderer. When highlighting is not off, the line is drawn solid and the dash comes from
        /// PenStyleChanged instead. Solid lines go through DrawPLine as a two-point polyline.
        /// </summary>
        public override void DrawLine(object sender, gPoint sp, gPoint ep)
        {
            if (this.IsScanMode || !this.mcanwrite)
            {
                return;
            }
            if (!this.PenStyle.LineType.IsDrawSolid(this) && (base.highLightFilter == vdRender.HighLightFilter.off))
            {
                this.PenStyle.LineType.DrawLine(sender, this, sp, ep, 0.0, true);
            }
            else
            {
                gPoints points = new gPoints();
                points.Add(sp);
                points.Add(ep);
                this.DrawPLine(sender, points);
            }
        }

        /// <summary>
        /// Begins a document. The identity matrix pushed here is popped by EndDraw, and the page
        /// index is reset so the first StartPage makes it 0. In write mode, it writes the header,
        /// then objects 1 (catalog), 2 (outlines), 6 with its fonts and images, and 3 (page tree).
        /// NumPages must already equal the number of pages to be drawn, because the page tree lists
        /// objects 7 to 6+NumPages.
        /// </summary>
        public override void StartDraw(bool updateproperties)
        {
            base.StartDraw(updateproperties);
            this.mCurrentPage = -1;
            base.PushMatrix(new Matrix());
            if (!this.IsScanMode)
            {
                // Offsets are rebuilt for each document, since a leftover entry would make the Add
                // calls below throw.
                this.objdict.Clear();
                this.mcanwrite = true;
                this.mStream.WriteLine("%PDF-1.4");
                this.objdict.Add(1, this.mStream.BaseStream.Position);
                this.mStream.WriteLine("1 0 obj");
                this.mStream.WriteLine("<< /Type /Catalog");
                this.mStream.WriteLine("/Outlines 2 0 R");
                this.mStream.WriteLine("/Pages 3 0 R");
                this.mStream.WriteLine(">>");
                this.mStream.WriteLine("endobj");
                this.objdict.Add(2, this.mStream.BaseStream.Position);
                this.mStream.WriteLine("2 0 obj");
                this.mStream.WriteLine("<< /Type /Outlines");
                this.mStream.WriteLine("/Count 0");
                this.mStream.WriteLine(">>");
                this.mStream.WriteLine("endobj");

                this.writedefsAndFonts();

                this.objdict.Add(3, this.mStream.BaseStream.Position);
                this.mStream.WriteLine("3 0 obj");
                this.mStream.WriteLine("<< /Type /Pages");
                this.mStream.WriteLine("/Kids [");
                // Page object numbers start at 7: with NumPages 2, the kids are 7 and 8, and their
                // content streams will be objects 9 and 10.
                for (int i = 0; i < this.NumPages; i++)
                {
                    this.mStream.WriteLine((7 + i) + " 0 R");
                }
                this.mStream.WriteLine("]");
                this.mStream.WriteLine("/Count " + this.NumPages);
                this.mStream.WriteLine(">>");
                this.mStream.WriteLine("endobj");
            }
        }

        /// <summary>
        /// Writes the page object, then redirects output to a fresh memory buffer that collects the
        /// page's content until EndPage.
        /// </summary>
        public override void StartPage()
        {
            base.StartPage();
            this.mCurrentPage++;
            base.PushMatrix(new Matrix());
            if (!this.IsScanMode)
            {
                // Page N is object 7+N and its content stream is object 7+NumPages+N, matching the
                // numbering in the page tree.
                int key = 7 + this.CurrentPage;
                this.objdict.Add(key, this.mStream.BaseStream.Position);
                this.mStream.WriteLine(key + " 0 obj");
                this.mStream.WriteLine("<< /Type /Page");
                this.mStream.WriteLine("/Parent 3 0 R");
                this.mStream.WriteLine("/MediaBox [" + UpperLeft.X.ToString() + " " + UpperLeft.Y.ToString() + " " + Width.ToString() + " " + Height.ToString() + "]");
                this.mStream.WriteLine("/Contents " + (7 + this.NumPages + this.CurrentPage) + " 0 R");
                this.mStream.WriteLine("/Resources 6 0 R");
                this.mStream.WriteLine(">>");
                this.mStream.WriteLine("endobj");

                mTempStream = new StreamWriter(new MemoryStream(), Encoding.ASCII, 4096);
                mTempStream.AutoFlush = true;

                // From here on, drawing calls write into the page buffer; EndPage swaps the
                // document writer back.
                this.mRealStream = this.mStream;
                this.mStream = this.mTempStream;

                // These set line join and line cap: 0 gives miter joins and butt caps, and 1 gives
                // round joins and caps.
                if (vdRender.PenCapsSquare)
                {
                    this.mStream.WriteLine("0 j");
                    this.mStream.WriteLine("0 J");
                }
                else
                {
                    this.mStream.WriteLine("1 j");
                    this.mStream.WriteLine("1 J");
                }
                // Passing null skips the unchanged-pen shortcut, so each page starts with its
                // stroke color, width and dash written out.
                this.PenStyleChanged(null);

                // These two operators flip the y axis so that pixel coordinates, which grow
                // downward, map onto PDF space, which grows upward. A pixel point (x, y) is first
                // moved to (x, y-Height) and then mirrored to (x, Height-y), so pixel y=0 lands at
                // the top of the page.
                this.mStream.WriteLine("1 0 0 -1 0 0 cm");
                this.mStream.WriteLine("1 0 0 1 0 -" + this.Height + " cm");
            }
        }

        /// <summary>
        /// Pops the matrix pushed by StartPage and writes the page's content stream object,
        /// Flate-compressed when compression succeeds.
        /// </summary>
        public override void EndPage()
        {
            base.PopMatrix();
            base.EndPage();
            if (!this.IsScanMode)
            {
                long length = 0L;
                byte[] buffer = null;

                // Length must be known before the stream data is written, so it is the compressed
                // size or, when compression yields nothing, the uncompressed buffer size.
                buffer = zipUtil.PDFCompressStream((MemoryStream)mTempStream.BaseStream);

                if (buffer != null)
                {
                    length = buffer.Length;
                }
                else
                {
                    length = mTempStream.BaseStream.Length;
                }

                // The document writer is restored before the content object is written, because
                // its offset and bytes belong in the file, not in the page buffer.
                this.mStream = this.mRealStream;
                this.mRealStream = null;

                int key = 7 + this.NumPages + this.CurrentPage;

                this.objdict.Add(key, this.mStream.BaseStream.Position);

                this.mStream.WriteLine(key + " 0 obj");
                this.mStream.WriteLine("<</Type /ObjStm ");
                this.mStream.WriteLine("/Length " + length);
                if (buffer != null)
                {
                    this.mStream.WriteLine("/Filter /FlateDecode");
                }
                this.mStream.WriteLine(">>");

                this.mStream.WriteLine("stream");
                try
                {
                    if (buffer != null)
                    {
                        this.mStream.BaseStream.Write(buffer, 0, buffer.Length);
                        this.mStream.WriteLine("");
                    }
                    else
                    {
                        // The uncompressed fallback copies the page buffer byte by byte from its
                        // start.
                        mTempStream.BaseStream.Seek(0L, SeekOrigin.Begin);
                        int b;
                        while ((b = mTempStream.BaseStream.ReadByte()) != -1)
                        {
                            this.mStream.BaseStream.WriteByte((byte)b);
                        }
                    }
                }
                catch (Exception exception)
                {
                    throw new Exception("Error saving pdf", exception);
                }
                finally
                {
                    // The finally block releases the page buffer and still closes the stream
                    // object if copying throws, before the wrapped exception propagates.
                    if (mTempStream != null)
                    {
                        mTempStream.Close();
                        mTempStream = null;
                    }
                    this.mStream.WriteLine("endstream");
                    this.mStream.WriteLine("endobj");

                }
            }
        }

        /// <summary>
        /// Finishes the document. The info object is numbered one above the highest object used,
        /// then the xref table and trailer are written and the renderer leaves write mode.
        /// </summary>
        public override void EndDraw()
        {
            base.PopMatrix();
            base.EndDraw();
            this.mCurrentPage = -1;
            if (!this.IsScanMode)
            {

                int max=0;
                foreach (KeyValuePair<int, long> pair in this.objdict)
                {
                    max = Math.Max(pair.Key, max);
                }
                max++;

                this.objdict.Add(max, this.mStream.BaseStream.Position);
                this.mStream.WriteLine(max + " 0 obj");
                // The date string has the form D:yyyyMMddHHmmss, followed by a sign and the hours
                // and minutes of the local offset written as HH'mm'.
                DateTime now = DateTime.Now;
                long num6 = now.ToFileTime() - now.ToFileTimeUtc();
                DateTime time = DateTime.FromFileTime(Math.Abs(num6));
                string str = now.ToString("yyyyMMddHHmmss") + ((num6 < 0L) ? "-" : "+") + time.Hour.ToString("00") + "'" + time.Minute.ToString("00") + "'";
                this.mStream.WriteLine("<<");
                this.mStream.WriteLine("/CreationDate(D:" + str + ")");
                this.mStream.WriteLine("/ModDate(D:" + str + ")");
                this.mStream.WriteLine("/Producer(VectorDraw Developer Framework 6.1.6019.0 -- www.renderer.example)");
                // Title, subject and author go through InfoString, so parentheses, backslashes and
                // non-ASCII characters are escaped inside the PDF literal strings.
                this.mStream.WriteLine("/Title(" + InfoString(this.Title) + ")");
                this.mStream.WriteLine("/Subject(" + InfoString(this.Subject) + ")");
                this.mStream.WriteLine("/Author(" + InfoString(this.Author) + ")");
                this.mStream.WriteLine(">>");
                this.mStream.WriteLine("endobj");
                // startxref must hold the byte offset of the 'xref' keyword, so it is captured
                // before the keyword is written.
                long position = this.mStream.BaseStream.Position;
                this.mStream.WriteLine("xref");
                this.mStream.WriteLine("0 1");
                this.mStream.WriteLine("0000000000 65535 f");
                // The xref table is written in runs of consecutive object numbers. For keys 1, 2,
                // 3, 6, 7 and 8, the inner loop counts 1 to 3 and leaves i at 4; the outer
                // increment steps past the gap, and a second run '6 3' follows. A value of i that
                // stops a run is never a key, so stepping over it loses nothing.
                for (int i = 1; i <= max; i++)
                {
                    int num8 = 0;
                    while (this.objdict.ContainsKey(i))
                    {
                        num8++;
                        i++;
                    }
                    if (num8 != 0)
                    {
                        int num9 = i - num8;
                        this.mStream.WriteLine(num9 + " " + num8.ToString());
                        for (int j = num9; j < i; j++)
                        {
                            string str2 = this.objdict[j].ToString();
                            // Each entry is the offset padded to ten digits, followed by
                            // generation 00000 and 'n' for an object in use.
                            str2 = str2.PadLeft(10, '0');
                            this.mStream.WriteLine(str2 + " 00000 n");
                        }
                    }
                }
                this.mStream.WriteLine("trailer");
                // Size is one more than the highest object number, counting the free entry 0, and
                // Info points at the object just written.
                this.mStream.WriteLine("<< /Size " + (max + 1));
                this.mStream.WriteLine("/Root 1 0 R");
                this.mStream.WriteLine("/Info " + max + " 0 R");
                this.mStream.WriteLine(">>");
                this.mStream.WriteLine("startxref");
                this.mStream.WriteLine(position.ToString());
                this.mStream.WriteLine("%%EOF");
                this.objdict.Clear();
                this.mcanwrite = false;
            }
        }

        /// <summary>
        /// Writes the stroke color, line width and dash pattern for the new pen, unless the
        /// previous pen has the same color and pixel width. A highlight filter draws dashed with
        /// 3-unit dashes and gaps; otherwise the pattern is reset to solid.
        /// </summary>
        public override void PenStyleChanged(vdGdiPenStyle previousPen)
        {
            base.PenStyleChanged(previousPen);
            if (!this.IsScanMode && mcanwrite)
            {
                double num = this.PenStyle.GetPixelWidth(this);
                if (previousPen != null)
                {
                    double num2 = previousPen.GetPixelWidth(this);
                    if (previousPen.color.Equals(this.PenStyle.color) && (num == num2))
                    {
                        return;
                    }
                }
                this.mStream.WriteLine(this.SystemColorToString(this.SystemPenColor, false));
                this.mStream.WriteLine(Serializer.DoubleToString(num, DoublePrecisionFormat) + " w");
                if (base.highLightFilter == vdRender.HighLightFilter.filter)
                {
                    this.mStream.WriteLine("[3] 0 d");
                }
                else
                {
                    this.mStream.WriteLine("[] 0 d");
                }
            }
        }

        /// <summary>
        /// Paints the page area as a filled rectangle in the given color, from UpperLeft across
        /// Width and Height.
        /// </summary>
        public override void Clear(Color color, bool applyGradient)
        {
            base.Clear(color, applyGradient);
            if (!this.IsScanMode && mcanwrite)
            {
                this.mStream.WriteLine(this.SystemColorToString(color, true));
                this.mStream.WriteLine(UpperLeft.X + " " + UpperLeft.Y.ToString() + " m");
                this.mStream.WriteLine((UpperLeft.X + Width) + " " + UpperLeft.Y + " l");
                this.mStream.WriteLine((UpperLeft.X + Width) + " " + (UpperLeft.Y + Height) + " l");
                this.mStream.WriteLine(UpperLeft.X.ToString() + " " + (UpperLeft.Y + Height) + " l");
                this.mStream.WriteLine("h");
                this.mStream.WriteLine("f");
            }
        }

        /// <summary>
        /// Keeps at most one clipping state open. A push closes any open clip with 'Q', opens 'q'
        /// and intersects the clipping polygons, transformed to pixels, with 'W n'; a pop only
        /// closes the open state. A PDF clip can only shrink inside a saved state, so the restore
        /// is how a new clip replaces the old one.
        /// </summary>
        public override void OnUpdateClipping(bool ispop)
        {
            if (!this.IsScanMode && mcanwrite)
            {
                if (!ispop)
                {
                    if (this.needrestore)
                    {
                        this.mStream.WriteLine("Q");
                    }
                    this.mStream.WriteLine("q");
                    needrestore = true;
                    vdArray<gPoints> polygons = this.ClippingRegion.GetPolygons();
                    // With no polygons, the 'q' stays open and the clip is unchanged until the
                    // next push or pop.
                    if (polygons == null)
                    {
                        return;
                    }
                    bool flag = false;
                    foreach (gPoints points in polygons)
                    {
                        gPoints points2 = this.View2PixelMatrix.Transform(points, false);
                        points2.RemoveEqualPoints();
                        double num = points2.Area();
                        // Polygons with near-zero area are skipped. Positive-area rings are
                        // reversed, so the written rings share one orientation before being
                        // closed.
                        if (!Globals.AreEqual(num, 0.0, Globals.DefaultAreaEquality))
                        {
                            if (num > 0.0)
                            {
                                points2.Reverse();
                            }
                            points2.makeClosed();
                            flag = true;
                            bool flag3 = true;
                            foreach (gPoint point in points2)
                            {
                                // Clip coordinates are rounded to whole pixels by the '0' format.
                                this.mStream.WriteLine(Serializer.DoubleToString(point.x, "0") + " " + Serializer.DoubleToString(point.y, "0") + (flag3 ? " m" : " l"));
                                flag3 = false;
                            }
                        }
                    }
                    // 'W n' is emitted only when at least one ring was written, so an empty path
                    // never sets a clip.
                    if (flag)
                    {
                        this.mStream.WriteLine("W n");
                    }
                }
                else
                {
                    if (this.needrestore)
                    {
                        this.mStream.WriteLine("Q");
                    }
                    needrestore = false;
                }
            }
        }

        /// <summary>
        /// Points are already in pixel space, so they are written without transformation and
        /// stroked as one segment.
        /// </summary>
        public override void ClipPixelLineDraw(object sender, gPoint p1, gPoint p2)
        {
            if (!this.IsScanMode && mcanwrite)
            {
                this.mStream.WriteLine(Serializer.DoubleToString(p1.x, DoublePrecisionFormat) + " " + Serializer.DoubleToString(p1.y, DoublePrecisionFormat) + " m");
                this.mStream.WriteLine(Serializer.DoubleToString(p2.x, DoublePrecisionFormat) + " " + Serializer.DoubleToString(p2.y, DoublePrecisionFormat) + " l");
                this.mStream.WriteLine("S");
            }
        }

        /// <summary>
        /// Solid polylines are transformed from world to pixel space on a copy, leaving the
        /// caller's points untouched, and written as moveto/lineto. A closed input ends with 's',
        /// which closes and strokes the path; an open one ends with 'S'.
        /// </summary>
        public override void DrawPLine(object sender, gPoints points)
        {
            if (!this.IsScanMode && mcanwrite)
            {
                if (!this.PenStyle.LineType.IsDrawSolid(this) && (base.highLightFilter == vdRender.HighLightFilter.off))
                {
                    this.PenStyle.LineType.DrawPLine(sender, this, points, 0.0);
                }
                else
                {
                    gPoints points2 = new gPoints();
                    points2.AddRange(points);
                    this.World2Pixelmatrix.Transform(points2);
                    bool flag = true;
                    foreach (gPoint point in points2)
                    {
                        this.mStream.WriteLine(Serializer.DoubleToString(point.x, DoublePrecisionFormat) + " " + Serializer.DoubleToString(point.y, DoublePrecisionFormat) + (flag ? " m" : " l"));
                        flag = false;
                    }
                    if (points.IsClosed())
                    {
                        this.mStream.WriteLine("s");
                    }
                    else
                    {
                        this.mStream.WriteLine("S");
                    }
                }

            }
        }

        /// <summary>
        /// Fills a polygon with a tiled image when the pen carries a valid material image, or with
        /// the pen color otherwise. The color fill is wrapped in q/Q so the alpha graphics state
        /// set by gs does not carry over into later drawing.
        /// </summary>
        public override void DrawSolidPolygon(object sender, gPoints inpoints, vdRender.PolygonType ptype)
        {
            if (!this.DrawImagePattern(sender, inpoints, ptype))
            {
                if (PenStyle.AlphaBlending < 255)
                {
                    mUseAlphaBlending = true;
                }
                if (!this.IsScanMode && mcanwrite)
                {
                    gPoints points = this.World2Pixelmatrix.Transform(inpoints, ptype == vdRender.PolygonType.ptCurve);
                    this.mStream.WriteLine(this.SystemColorToString(this.SystemPenColor, true));
                    bool flag = true;
                    mStream.WriteLine("q");
                    foreach (gPoint point in points)
                    {
                         this.mStream.WriteLine(Serializer.DoubleToString(point.x, DoublePrecisionFormat) + " " + Serializer.DoubleToString(point.y, DoublePrecisionFormat) + (flag ? " m" : " l"));
                        flag = false;
                    }
                    this.mStream.WriteLine("h");
                    if (PenStyle.AlphaBlending < 255)
                    {

                        // Alpha picks the ExtGState by rounding down to a multiple of 16: alpha
                        // 200 gives 200/16 = 12.5, truncated to 12, so /GSA192 is used.
                        String alphablendstr = "/GSA" + ((int)(PenStyle.AlphaBlending / 16.0) * 16).ToString() + " gs";
                        mStream.WriteLine(alphablendstr);

                    }
                    this.mStream.WriteLine("f");
                    mStream.WriteLine("Q");

                    
                }
            }
        }

        /// <summary>
        /// Tiles the pen's material image over a polygon and returns true, or returns false when
        /// the pen has no valid image so the caller fills with color instead. In scan mode it only
        /// registers the image.
        /// </summary>
        private bool DrawImagePattern(object sender, gPoints inpoints, vdRender.PolygonType ptype)
        {
            if ((this.PenStyle.MaterialBind == null) || !this.PenStyle.MaterialBind.IsValid())
            {
                return false;
            }
            if (this.IsScanMode || !mcanwrite)
            {
                this.AddImage(this.PenStyle.MaterialBind);
                return true;
            }
            // The inverted material matrix is combined with a scale by the image's reciprocal
            // size. Its scales times the image size give the tile width and height, and its angle
            // and offset define the tile grid.
            Matrix matrix = new Matrix();
            matrix.ScaleMatrix(1.0 / ((double)this.PenStyle.MaterialBind.Width), 1.0 / ((double)this.PenStyle.MaterialBind.Height), 1.0);
            matrix.Multiply(this.PenStyle.MaterialMatrix.GetInvertion());
            double num = ((gPoint)matrix.Properties.Scales).x * this.PenStyle.MaterialBind.Width;
            double num2 = ((gPoint)matrix.Properties.Scales).y * this.PenStyle.MaterialBind.Height;
            double zangle = matrix.Properties.Zangle;
            gPoint offset = matrix.Properties.Offset;
            // The polygon is moved into grid space, where the tiles are axis-aligned, by removing
            // the offset and undoing the rotation.
            Matrix _matrix2 = new Matrix();
            _matrix2.TranslateMatrix(offset * -1.0);
            _matrix2.RotateZMatrix(-zangle);
            gPoints points = _matrix2.Transform(inpoints, ptype == vdRender.PolygonType.ptCurve);
            Box box = points.GetBox();
            gPoint point3 = new gPoint(box.Min);
            // The start point is snapped to the tile grid at or before the box minimum. With tile
            // width 10, x = 25 gives 25 % 10 = 5 and a start of 25 - 15 = 10; x = -25 gives -5 and
            // a start of -25 - 5 = -30.
            point3 -= new gPoint((point3.x % num) + num, (point3.y % num2) + num2);
            // The inverse grid transform is pushed and the polygon is set as the clip, so whole
            // tiles are drawn and trimmed to the polygon; both are popped after the loops.
            this.PushMatrix(_matrix2.GetInvertion());
            this.PushClipPerigram(base.CurrentMatrix, points, GpcWrapper.ClippingOperation.and);
            Matrix matrix3 = new Matrix();
            for (double i = point3.x; i < box.Max.x; i += num)
            {
                for (double j = point3.y; j < box.Max.y; j += num2)
                {
                    // Each tile is drawn by DrawImage at the tile size, under a translation to its
                    // grid corner.
                    matrix3.IdentityMatrix();
                    matrix3.TranslateMatrix(new gPoint(i, j));
                    this.PushMatrix(matrix3);
                    this.DrawImage(sender, this.PenStyle.MaterialBind, num, num2);
                    this.PopMatrix();
                }
            }
            this.PopClipPerigram();
            this.PopMatrix();
            return true;
        }

        /// <summary>
        /// Fills a polygon with an image by building a temporary pen whose material is that image,
        /// scaled by the image size times scale and rotated by angle. DrawSolidPolygon then takes
        /// its image-pattern path. The pen is popped afterwards, leaving the current pen unchanged.
        /// </summary>
        public override void DrawImagePolygon(object sender, ImageBind cImage, double angle, double scale, gPoints inpoints)
        {
            vdGdiPenStyle style = new vdGdiPenStyle();
            style.CopyFrom(this.PenStyle);
            style.MaterialBind = cImage;
            Matrix matrix = new Matrix();
            matrix.ScaleMatrix((cImage.Width * scale), (cImage.Height * scale), 1.0);
            matrix.RotateZMatrix(angle);
            style.MaterialMatrix = matrix.GetInvertion();
            style.color = Color.White;
            base.PushPenstyle(style);
            this.DrawSolidPolygon(sender, inpoints, vdRender.PolygonType.ptIrregular);
            base.PopPenstyle();
        }

        /// <summary>
        /// Registers the image in scan mode. In write mode, it places the image with a cm operator
        /// and paints it with Do inside q/Q. A PDF image fills the unit square, so the matrix
        /// scales it to cWidth by cHeight, shifts it down by cHeight and maps it to pixels.
        /// </summary>
        public override void DrawImage(object sender, ImageBind cImage, double cWidth, double cHeight)
        {
            if ((cImage != null) && cImage.IsValid())
            {
                if (this.IsScanMode || !mcanwrite)
                {
                    this.AddImage(cImage);
                }
                else
                {
                    string str = this.getImageName(cImage);
                    // An image not registered during the scan pass has no resource entry and is
                    // skipped.
                    if (str != null)
                    {
                        Matrix matrix = new Matrix();
                        matrix.ScaleMatrix(cWidth, cHeight, 1.0);
                        matrix.TranslateMatrix(0.0, -cHeight, 0.0);
                        matrix.Multiply(this.World2Pixelmatrix);
                        string str2 = this.Matrix2dString(matrix, true, 1.0, DoublePrecisionFormat8);
                        if (str2 != null)
                        {
                            this.mStream.WriteLine("q ");
                            this.mStream.WriteLine(str2 + " cm");
                            this.mStream.WriteLine("/" + str + " Do");
                            this.mStream.WriteLine("Q");
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Draws text in one of three ways. Standard strings use a built-in Type 1 font, Custom
        /// strings use a Type 3 font built from collected glyphs, and OutLine strings are drawn as
        /// filled outlines. The scan pass only collects glyphs for Custom strings, so the write
        /// pass must see the same strings for their glyphs to exist.
        /// </summary>
        public override void DrawString(object sender, grTextStyle style, grTextStyleExtra extra, string str, Box textBox)
        {
            grTextStyleExtra extra2 = extra;
            if (extra2 == null)
            {
                extra2 = style.Extra;
            }
            // Outline drawing is forced by the text style extra, by the renderer's outline
            // setting, or for styles flagged IsgrFont.
            bool flag = extra2.DrawOutline || this.DrawOutlineText;
            if (style.IsgrFont)
            {
                flag = true;
            }
            CharDesriptor.StringFontType stringType = CharDesriptor.StringType(style, str);
            if (flag)
            {
                stringType = CharDesriptor.StringFontType.OutLine;
            }
            if (this.IsScanMode || !mcanwrite)
            {
                if (stringType == CharDesriptor.StringFontType.Custom)
                {
                    this.Addshape(style, str);
                }
            }
            else
            {
                // Only a style used as a glyph table key passes this check; a style whose glyphs
                // went into another style's table through GetShape is drawn as outlines here.
                if ((stringType == CharDesriptor.StringFontType.Custom) && !this.mShapes.ContainsKey(style))
                {
                    stringType = CharDesriptor.StringFontType.OutLine;
                }
                // The decoration box is the given text box, or the style's base box for the string
                // when none is given.
                Box box = new Box((textBox != null) ? textBox : style.GetBaseTextBox(str, extra2));
                if (extra2.IsUnderLine)
                {
                    // Decoration lines are drawn in text space before the transform. With Ascent
                    // 10 and TopLeftOffsetY 0, the underline sits at y = -12 and the overline at y
                    // = 2; the strike-out runs through the middle of the box.
                    this.DrawLine(this, new gPoint(box.Left, (-style.Ascent * 0.2) - style.Ascent - style.TopLeftOffsetY), new gPoint(box.Right, (-style.Ascent * 0.2) - style.Ascent - style.TopLeftOffsetY));
                }
                if (extra2.IsStrikeOut)
                {
                    this.DrawLine(this, new gPoint(box.Left, (box.Top + box.Bottom) / 2.0), new gPoint(box.Right, (box.Top + box.Bottom) / 2.0));
                }
                if (extra2.IsOverLine)
                {
                    this.DrawLine(this, new gPoint(box.Left, (style.Ascent * 1.2) - style.Ascent - style.TopLeftOffsetY), new gPoint(box.Right, (style.Ascent * 1.2) - style.Ascent - style.TopLeftOffsetY));
                }


                Matrix _matrix = new Matrix();
                string str2 = null;
                if (stringType == CharDesriptor.StringFontType.OutLine)
                {
                    // The style's own SHX and TrueType drawing routines get the first chance, and
                    // the path below is used only when both decline.
                    if (style.DrawSHXString(sender, this, extra, str))
                    {
                        return;
                    }
                    if (style.DrawTTFString(sender, this, extra, str))
                    {
                        return;
                    }
                    _matrix.Multiply(this.World2Pixelmatrix);
                    str2 = this.Matrix2dString(_matrix, false, 1.0, DoublePrecisionFormat8);
                    if (str2 == null)
                    {
                        return;
                    }



                    mStream.WriteLine(SystemColorToString(SystemPenColor, true));
                    GraphicsPath path = new GraphicsPath();
                    path.AddString(str, style.FontFamily, extra2.Bold ? ((int)System.Drawing.FontStyle.Bold) : ((int)System.Drawing.FontStyle.Regular), style.EmHeight, new System.Drawing.Point(0, 0), new StringFormat());
                    // The flattening tolerance follows the current pixel size and scale but never
                    // goes below 0.25, so curves are split into line segments fine enough for the
                    // output size.
                    float flatness = (float)(this.PixelSize / ((gPoint)this.CurrentMatrix.Properties.Scales).y) * this.DpiY * 0.025F / 25.4F;
                    flatness = Math.Max(0.25F, flatness);
                    path.Flatten(new System.Drawing.Drawing2D.Matrix(), flatness);
                    if (path.PointCount == 0)
                    {
                        path.Dispose();
                    }
                    else
                    {
                        
                        // The text transform is applied with cm, so the path coordinates are
                        // written exactly as they come from the path.
                        mStream.WriteLine("q");
                        mStream.WriteLine(str2 + " cm");
                        byte[] types = path.PathTypes;
                        PointF[] pathPoints = path.PathPoints;

                        // After Flatten, the path holds start points (type 0) and line points,
                        // whose type has bit 0 set even with close or marker flags added, so these
                        // two branches write the whole outline.
                        for (int i = 0; i < types.Length; i++)
                        {
                            byte num9 = types[i];
                            if (num9 == 0)
                            {
                                this.mStream.WriteLine(Serializer.DoubleToString(pathPoints[i].X, DoublePrecisionFormat) + " " + Serializer.DoubleToString(pathPoints[i].Y, DoublePrecisionFormat) + " m");
                            }
                            else if ((num9 & 1) == 1)
                            {
                                this.mStream.WriteLine(Serializer.DoubleToString(pathPoints[i].X, DoublePrecisionFormat) + " " + Serializer.DoubleToString(pathPoints[i].Y, DoublePrecisionFormat) + " l");
                            }
                            else if ((num9 & 2) == 2)
                            {
                                num9 = 3;
                            }
                            else if ((num9 & 3) == 3)
                            {
                                num9 = 2;
                            }
                            else
                            {
                                num9 = 2;
                            }
                        }
                        path.Dispose();
                        mStream.WriteLine("h");
                        this.mStream.WriteLine("f");

                        mStream.WriteLine("Q");
                    }
                    return;
                }
                if (stringType == CharDesriptor.StringFontType.Standard)
                {
                    // For Standard text, the matrix moves the baseline by the style offsets and
                    // ascent. The EmHeight multiplier scales the axes so that a font size of 1 in
                    // Tf renders at the style's height.
                    _matrix.TranslateMatrix(style.TopLeftOffsetX, -(style.TopLeftOffsetY + style.Ascent), 0.0);
                    _matrix.Multiply(this.World2Pixelmatrix);
                    str2 = this.Matrix2dString(_matrix, true, style.EmHeight, DoublePrecisionFormat8);
                }
                else if (!style.IsSHX)
                {
                    // For Custom TrueType text, glyphs were stored scaled by GetFontScale, so this
                    // matrix scales them back down: with Ascent 18 the stored scale is 36/18 = 2
                    // and the matrix applies 0.5. The matrix is also shifted by the first glyph's
                    // left offset, which is already in glyph units.
                    double item = 0.0;
                    double num4 = CharDesriptor.GetFontScale(style);
                    int num5 = CharDesriptor.getcharMap255(str[0], style);
                    if ((num5 >= 0) && this.mShapes.ContainsKey(style))
                    {
                        item = this.mShapes[style][num5].TopLeftOffsetX;
                    }
                    _matrix.TranslateMatrix(item, 0.0, 0.0);
                    _matrix.ScaleMatrix(1.0 / ((double)num4), 1.0 / ((double)num4), 0.0);
                    _matrix.Multiply(this.World2Pixelmatrix);
                    str2 = this.Matrix2dString(_matrix, false, 1.0, DoublePrecisionFormat8);
                }
                else
                {
                    // Custom SHX text gets the same rescaling, with the baseline lowered by half
                    // the descent.
                    double num6 = CharDesriptor.GetFontScale(style);
                    _matrix.TranslateMatrix(0.0, -(style.Descent / 2.0), 0.0);
                    _matrix.ScaleMatrix(1.0 / ((double)num6), 1.0 / ((double)num6), 0.0);
                    _matrix.Multiply(this.World2Pixelmatrix);
                    str2 = this.Matrix2dString(_matrix, true, 1.0, DoublePrecisionFormat8);
                }
                if (str2 != null)
                {
                    // Fonts not matched by GetFontName fall back to the Arial resource.
                    string fontName = this.GetFontName(style, extra2, stringType);
                    if (fontName == null)
                    {
                        fontName = "Arial";
                    }
                    this.mStream.WriteLine("q");
                    this.mStream.WriteLine(this.SystemColorToString(this.SystemPenColor, true));
                    this.mStream.WriteLine("BT");
                    this.mStream.WriteLine("/" + fontName + " 1.0 Tf");
                    this.mStream.WriteLine(str2 + " Tm");
                    this.mStream.WriteLine("0 0 Td");
                    // StringOctal escapes the text for a PDF literal string and writes characters
                    // above 0x7f as octal byte codes, matching the custom encodings.
                    string str3 = CharDesriptor.StringOctal(str, style);
                    this.mStream.WriteLine("(" + str3 + ") Tj");
                    this.mStream.WriteLine("ET");
                    this.mStream.WriteLine("Q");
                }
            }
        }


        /// <summary>
        /// Escapes text for a PDF literal string in the info dictionary. Backslash and parentheses
        /// get a backslash, printable ASCII passes through, and other characters become three-digit
        /// octal: 'é' (233) becomes \351, and characters above 0xff are written as '?', i.e. \077.
        /// Null gives an empty string.
        /// </summary>
        private static string InfoString(string str)
        {
            string text = "";
            foreach (char chr in (str ?? ""))
            {
                if (chr == '\\' || chr == '(' || chr == ')')
                    text = text + "\\" + chr;
                else if (chr < ' ' || chr > '\x007e')
                    text = text + "\\" + Convert.ToString(chr <= '\x00ff' ? (int)chr : '?', 8).PadLeft(3, '0');
                else
                    text = text + chr;
            }
            return text;
        }

        /// <summary>
        /// Converts a non-negative integer to a digit string in the given base, using a 32-slot
        /// buffer filled from the end, then trims leading zeros. For example, 233 in base 8 gives
        /// 351. Digits of 10 or more use letters from cHexa, and zero trims to an empty string.
        /// </summary>
        private static string DecimalToBase(int iDec, int numbase)
        {
            string str = "";
            int[] sourceArray = new int[0x20];
            int num = 0x20;
            while (iDec > 0)
            {
                int num2 = iDec % numbase;
                sourceArray[--num] = num2;
                iDec /= numbase;
            }
            for (int i = 0; i < sourceArray.Length; i++)
            {
                if (((int)sourceArray.GetValue(i)) >= base10)
                {
                    str += cHexa[((int)sourceArray.GetValue(i)) % base10];
                }
                else
                {
                    str += sourceArray.GetValue(i);
                }
            }
            return str.TrimStart(new char[] { '0' });
        }

        private static int BaseToDecimal(string sBase, int numbase)
        {
            int num = 0;
            int num2 = 1;
            string str = "";
            if (numbase > base10)
            {
                for (int j = 0; j < cHexa.Length; j++)
                {
                    str = str + cHexa.GetValue(j);
                }
            }
            for (int i = sBase.Length - 1; i >= 0; i--)
            {
                int num6;
                string str2 = sBase[i].ToString();
                if (str2.IndexOfAny(cHexa) >= 0)
                {
                    num6 = iHexaNumeric[str.IndexOf(sBase[i])];
                }
                else
                {
                    num6 = sBase[i] - asciiDiff;
                }
                num += num6 * num2;
                num2 *= numbase;
            }
            return num;
        }

        private vdArray<string> AsciiHEXBytesToStringArray(MemoryStream instream, int linelength)
        {
            instream.Seek(0L, SeekOrigin.Begin);
            vdArray<string> resultArray = new vdArray<string>();
            int b;
            do
            {
                string str = "";
                while ((b = instream.ReadByte()) != -1 && str.Length < linelength)
                {
                    str += string.Format("{0:x2} ", b);
                }
                if (b == -1)
                    str += ">";
                resultArray.AddItem(str);
            }
            while (b != -1);
            return resultArray;
        }
        private vdArray<string> Ascii85BytesToStringArray(MemoryStream instream, int linelength)
        {
            instream.Seek(0L, SeekOrigin.Begin);
            MemoryStream temp = new MemoryStream();
            ulong pow3 = 16777216UL;
            ulong pow2 = 65536UL;
            ulong pow2_8 = 256UL;
            UInt64 read = 0;
            UInt64 pow5 = 85;
            int r = 0;

            byte[] r4 = new byte[4];
            byte[] w5 = new byte[5] { 0, 0, 0, 0, 0 };
            int i = 0;
            do
            {
                read = 0;
                r = instream.Read(r4, 0, 4);
                if (r == 0)
                    break;

                switch (r)
                {
                    case 1:
                        read = r4[0];
                        break;
                    case 2:
                        read = (UInt64)r4[0] * pow2_8 + r4[1];
                        break;
                    case 3:
                        read = (UInt64)r4[0] * pow2 + (UInt64)r4[1] * pow2_8 + r4[2];
                        break;
                    case 4:
                        read = (UInt64)r4[0] * pow3 + (UInt64)r4[1] * pow2 + (UInt64)r4[2] * pow2_8 + r4[3];
                        break;
                }

                if (read == 0)
                {
                    temp.WriteByte((byte)'z');
                    continue;
                }

                w5[0] = w5[1] = w5[2] = w5[3] = w5[4] = 0;

                for (i = r; i >= 0; i--)
                {
                    if (read == 0)
                        break;
                    w5[i] = (byte)(read % pow5 + 33);
                    read = read / pow5;

                }

                temp.Write(w5, 0, 5);

            } while (r > 0);

            temp.WriteByte((byte)'~');
            temp.WriteByte((byte)'>');

            temp.Seek(0L, SeekOrigin.Begin);
            if (linelength < 2)
            {
                linelength = (int)temp.Length;
            }

            byte[] buffer = new byte[linelength];
            vdArray<string> resultArray = new vdArray<string>();
            int r2 = 0;
            do
            {
                r2 = temp.Read(buffer, 0, linelength);
                if (r2 == 0)
                    break;

                resultArray.AddItem(Encoding.ASCII.GetString(buffer, 0, r2));


            } while (r2 > 0);

            temp.Close();

            return resultArray;
        }

        /// <summary>
        /// Describes one glyph of a custom font: its byte code, outline as point lists, advance
        /// width, left offset and bounding box, all in the normalised units set by GetFontScale.
        /// Each instance gets a unique id from a static counter, which serves as its PDF object
        /// number.
        /// </summary>
        private class CharDesriptor
        {
            /// <summary>
            /// Counter shared by all instances; the first descriptor gets an id one above the
            /// initial value, and each new one the next value.
            /// </summary>
            private static int sval = 0xfa0;

            /// <summary>
            /// Byte code of the glyph in the style's code page, as returned by getcharMap255.
            /// </summary>
            public char mchr;
            private grTextStyle mstyle;
            public vdArray<gPoints> descPts;
            public double characterwidth;
            public double TopLeftOffsetX;
            public const double ASCENT = 36.0;
            private int mid;

            /// <summary>
            /// Escapes a string for a PDF literal. Backslash and parentheses are escaped,
            /// characters up to 0x7f are kept, and others are written as a backslash followed by
            /// the octal of their code-page byte.
            /// </summary>
            public static string StringOctal(string str, grTextStyle style)
            {
                string text = "";
                char[] charArray = str.ToCharArray();
                foreach (char chr in charArray)
                {
                    if (chr == '\\' || chr == '(' || chr == ')')
                    {
                        text = text + "\\" + chr;
                    }
                    else if (chr <= '\x007f')
                    {
                        string str3 = text;
                        text = str3 + new string(new char[] { chr });
                    }
                    else
                    {
                        text = text + "\\" + PdfRender.DecimalToBase(getcharMap255(chr, style), 8);
                    }
                }
                return text;
            }

            /// <summary>
            /// Builds the font identifier used in resource names: the family name for TrueType
            /// styles, or the SHX file name without extension plus _SHX. Spaces become underscores,
            /// so 'Times New Roman' gives 'Times_New_Roman'.
            /// </summary>
            public static string getFontFileName(grTextStyle style)
            {
                string str = style.FontFile;
                if (!style.IsSHX)
                {
                    str = style.FontFamily.Name;
                }
                else if ((str != null) && (str != ""))
                {
                    str = Path.GetFileNameWithoutExtension(str) + "_SHX";
                }
                return str.Replace(' ', '_');
            }

            /// <summary>
            /// True when the font identifier starts with Arial, Courier or Times, ignoring case.
            /// </summary>
            public static bool IsStyleStandardFont(grTextStyle style)
            {
                string fontFileName = getFontFileName(style);
                foreach (string str2 in defaultFontNames)
                {
                    if (fontFileName.StartsWith(str2, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Classifies a string. It is Standard for a non-SHX style in a standard font when all
            /// characters are below 0x80. Otherwise it is Custom if each character maps to one
            /// code-page byte, and OutLine if any does not. For example, Arial text with 'é' is
            /// Custom when the code page has a single byte for it.
            /// </summary>
            public static StringFontType StringType(grTextStyle style, string str)
            {
                char chr;
                if (!style.IsSHX && IsStyleStandardFont(style))
                {
                    StringFontType standard = StringFontType.Standard;
                    char[] chrArray = str.ToCharArray();
                    for (int i = 0; i < chrArray.Length; i++)
                    {
                        chr = chrArray[i];
                        if (chr >= 0x80)
                        {
                            standard = StringFontType.Custom;
                            break;
                        }
                    }
                    if (standard == StringFontType.Standard)
                    {
                        return StringFontType.Standard;
                    }
                }
                char[] chrone = str.ToCharArray();
                for (int i = 0; i < chrone.Length; i++)
                {
                    chr = chrone[i];
                    int num2 = getcharMap255(chr, style);
                    if ((num2 == -1) || (num2 > 0xff))
                    {
                        return StringFontType.OutLine;
                    }
                }
                return StringFontType.Custom;
            }

            /// <summary>
            /// Factor that normalises glyphs to an ascent of 36 units; e.g. Ascent 12 gives 3. A
            /// null style gives 1.
            /// </summary>
            public static double GetFontScale(grTextStyle style)
            {
                if (style == null)
                {
                    return 1.0;
                }
                return (36.0 / style.Ascent);
            }

            public grTextStyle Style
            {
                get
                {
                    return this.mstyle;
                }
            }

            /// <summary>
            /// Each new descriptor takes the next counter value as its id.
            /// </summary>
            public CharDesriptor()
            {
                sval++;
                this.mid = sval;
            }

            /// <summary>
            /// Grows as points are scaled in ScaleItemsAndCalculate. An empty box marks a glyph
            /// that is left out of the widths, CharProcs and encodings.
            /// </summary>
            public Box BBox = new Box();

            public bool isEmpty
            {
                get
                {
                    return this.BBox.IsEmpty;
                }
            }

            public int id
            {
                get
                {
                    return this.mid;
                }
            }

            public enum StringFontType
            {
                Standard,
                Custom,
                OutLine
            }

            /// <summary>
            /// Maps a character to its single byte in the style's Windows code page. Returns -1
            /// when the character needs more than one byte, fails to convert, or is replaced by '?'
            /// while not being '?' itself.
            /// </summary>
            internal static int getcharMap255(char chr, grTextStyle style)
            {
                Encoder encoder = Encoding.GetEncoding(grTextStyle.asWinCodePage(style.BigShxDrawingCodePage.GetHashCode())).GetEncoder();
                int charCount = encoder.GetByteCount(new char[] { chr }, 0, 1, true);
                if (charCount != 1)
                {
                    return -1;
                }

                byte[] btc = new byte[charCount];
                int bytesUsed;
                int chUsed;
                bool complete;

                try
                {
                    encoder.Convert(new char[] { chr }, 0, 1, btc, 0, charCount,
                          true, out bytesUsed, out chUsed, out complete);
                }
                catch
                {
                    return -1;
                }

                if (chUsed != 1 || !complete)
                    return -1;
                int ret = btc[0];
                // Encoders substitute '?' for characters they cannot map, so a '?' produced from
                // any other character counts as unmapped.
                if (ret == '?' && ret != chr)
                {
                    return -1;
                }
                return ret;
            }

            /// <summary>
            /// A blank character yields an empty path that cannot be measured, so the space is
            /// measured as the gap in '| |' against a single '|'. The result is never below the
            /// style's SpaceWidth.
            /// </summary>
            private static double GetSpaceWidth(grTextStyle style, vdRender render)
            {
                double spaceWidth = style.SpaceWidth;

                GraphicsPath path = new GraphicsPath();
                path.AddString(new string(new char[] { '|' }), style.FontFamily, style.Extra.Bold ? ((int)System.Drawing.FontStyle.Bold) : ((int)System.Drawing.FontStyle.Regular), style.EmHeight, new System.Drawing.Point(0, 0), new StringFormat());

                GraphicsPath path2 = new GraphicsPath();
                path2.AddString(new string(new char[] { '|', ' ', '|' }), style.FontFamily, style.Extra.Bold ? ((int)System.Drawing.FontStyle.Bold) : ((int)System.Drawing.FontStyle.Regular), style.EmHeight, new System.Drawing.Point(0, 0), new StringFormat());


                System.Drawing.RectangleF b = path.GetBounds();
                System.Drawing.RectangleF rect2 = path2.GetBounds();

                spaceWidth = rect2.Width - b.Right - b.Width;

                path.Dispose();
                path2.Dispose();

                return Math.Max(style.SpaceWidth, spaceWidth);


            }

            /// <summary>
            /// Builds the glyph for a TrueType character from a GDI+ path at EmHeight. It returns
            /// early when the descriptor already holds this code, so a descriptor is filled once
            /// per code.
            /// </summary>
            private void FullPropertiesTTF(grTextStyle style, char chr, vdRender render)
            {
                char dwchr = (char)getcharMap255(chr, style);
                if (this.mchr == dwchr)
                {
                    return;
                }
                this.mchr = dwchr;
                char achr = chr;
                if (this.mchr == '?')
                    achr = '?';
                this.mstyle = style;
                System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

                path.AddString(new string(new char[] { achr }), style.FontFamily, style.Extra.Bold ? ((int)System.Drawing.FontStyle.Bold) : ((int)System.Drawing.FontStyle.Regular), style.EmHeight, new System.Drawing.Point(0, 0), new StringFormat());
                byte[] types = null;
                System.Drawing.PointF[] pathPoints = null;
                this.descPts = new vdArray<gPoints>();
                gPoints currentPoints = new gPoints();

                // An empty path, as for a space, gets the measured space width and a single point
                // at (width, Ascent), so the glyph has a box that carries its width.
                if (path.PointCount == 0)
                {
                    path.Dispose();
                    double spaceWidth = GetSpaceWidth(style, render);
                    this.characterwidth = spaceWidth;
                    currentPoints.Add(new gPoint(this.characterwidth, style.Ascent));
                    this.descPts.AddItem(currentPoints);
                    ScaleItemsAndCalculate();

                    return;
                }

                System.Drawing.RectangleF rect = path.GetBounds();
                TopLeftOffsetX = rect.Left;
                System.Drawing.Drawing2D.GraphicsPath path2=new GraphicsPath();
                string twochar=new string(new char[]{achr,achr});

                path2.AddString(twochar, style.FontFamily, style.Extra.Bold ? ((int)System.Drawing.FontStyle.Bold) : ((int)System.Drawing.FontStyle.Regular), style.EmHeight, new System.Drawing.Point(0, 0), new StringFormat());
                System.Drawing.RectangleF rect2 = path2.GetBounds();
                // The advance width is the width of the doubled character minus the width of one,
                // which includes the spacing after the glyph; bounds of 6 for 'c' and 14 for 'cc'
                // give 8.
                this.characterwidth = rect2.Width - rect.Width;
                path2.Dispose();
                float num = (float)(render.PixelSize / ((gPoint)render.CurrentMatrix.Properties.Scales).y) * render.DpiY * 0.025F / 25.4F;
                num = Math.Max(0.25F, num);
                path.Flatten(new System.Drawing.Drawing2D.Matrix(), num);
                types = path.PathTypes;
                pathPoints = path.PathPoints;

                // Each start point (type 0) begins a new subpath, and the previous subpath is kept
                // if it has points.
                for (int i = 0; i < types.Length; i++)
                {
                    byte num5 = types[i];
                    if (num5 == 0)
                    {
                        if (currentPoints.Count > 0)
                            descPts.AddItem(currentPoints);
                        currentPoints = new gPoints();
                        // Points are shifted left by the glyph's left edge so each outline starts
                        // at x = 0; the offset is kept in TopLeftOffsetX for DrawString.
                        currentPoints.Add(new gPoint(pathPoints[i].X - TopLeftOffsetX, (double)pathPoints[i].Y));
                    }
                    else if ((num5 & 1) == 1)
                    {
                        currentPoints.Add(new gPoint(pathPoints[i].X - TopLeftOffsetX, (double)pathPoints[i].Y));
                    }
                    else if ((num5 & 2) == 2)
                    {
                        num5 = 3;
                    }
                    else if ((num5 & 3) == 3)
                    {
                        num5 = 2;
                    }
                    else
                    {
                        num5 = 2;
                    }
                }
                path.Dispose();
                if (currentPoints.Count > 0)
                {
                    descPts.AddItem(currentPoints);
                }
                ScaleItemsAndCalculate();




            }

            /// <summary>
            /// Scales all points, the width and the left offset by GetFontScale, and grows BBox
            /// over the scaled points. For example, Ascent 12 gives scale 3, turning (2, 4) into
            /// (6, 12).
            /// </summary>
            private void ScaleItemsAndCalculate()
            {
                if (descPts == null)
                {
                    return;
                }
                double scale = CharDesriptor.GetFontScale(this.mstyle);

                foreach (gPoints points in descPts)
                {
                    foreach (gPoint point in points)
                    {
                        point.x=point.x*scale;
                        point.y *= scale;
                        this.BBox.AddPoint(point);
                    }
                }
                this.characterwidth *= scale;
                this.TopLeftOffsetX *= scale;


            }

            /// <summary>
            /// Fills the descriptor from the style's font. TrueType styles go through
            /// FullPropertiesTTF, while SHX styles use the shape description, which supplies the
            /// point lists and advance width. An SHX glyph with no strokes gets one point at the
            /// returned position so it still has a box.
            /// </summary>
            public void FillProperties(grTextStyle style, char chr, vdRender render)
            {
                if (!style.IsSHX)
                {
                    this.FullPropertiesTTF(style,chr,render);
                }
                else
                {
                    char dwchr = (char)getcharMap255(chr, style);
                    if (this.mchr != dwchr)
                    {
                        this.mchr = dwchr;
                        char achr = chr;
                        if (this.mchr == '?')
                            achr = '?';
                        this.mstyle = style;
                        double x = 0.0;
                        double y = 0.0;
                        this.descPts = style.ShxShapeDesc(achr, out x, out y, out this.characterwidth);
                        if (this.descPts == null)
                        {
                            this.descPts = new vdArray<gPoints>();
                        }
                        if (this.descPts.Count == 0)
                        {
                            gPoints pts = new gPoints();
                            pts.Add(new gPoint(x, y));
                            this.descPts.AddItem(pts);
                        }
                        ScaleItemsAndCalculate();

                    }

                }
            }

            /// <summary>
            /// Prefixes of the fonts that map to the standard Type 1 resources declared in object
            /// 6.
            /// </summary>
            public static string[] defaultFontNames = new string[] { "Arial", "Courier", "Times" };
        }
    }
}
