/*
 * Writes a VectorDraw document out as text-form DXF through one StreamWriter, where every record
 * is a group-code line followed by a value line. The helpers turn document data into DXF values:
 * colors into index or true-color numbers, non-ASCII text into escape sequences, extended
 * properties and URLs into 1000-range group codes, and ellipse angles and vertex lists into
 * cleaned geometry. The writer, the document and the saved handle position are shared by all
 * members. AddMaxHandle_CloseFile seeks back into the output and closes the writer, so it has to
 * be the last write.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdOverrules;
using VectorDraw.Geometry;
using VectorDraw.Serialize;
using VectorDraw.Generics;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.Ecs;

using VectorDraw.Structures.NativeDeclarations;
using GeometryGlobals = VectorDraw.Geometry.Globals;


namespace talveRia
{
    public partial class vdDXFSAVE
    {

        /// <summary>
        /// Output writer that every AddRecord call appends to; it is closed only by
        /// AddMaxHandle_CloseFile.
        /// </summary>
        StreamWriter file;
        /// <summary>
        /// Source document; it supplies layers, blocks and layouts, and it also hands out the fresh
        /// handles used for entities that have none.
        /// </summary>
        vdDocument MainDoc;
        /// <summary>
        /// Stream offset where the maximum handle is written at close time; 0 means the start of
        /// the file.
        /// </summary>
        long maxhandlepos = 0;
        SortedList Handlelist;


        /// <summary>
        /// Converts one byte to exactly two base-16 digits, most significant digit first. Each pass
        /// of the loop stores the remainder in the next slot from the right, so 0 leaves both slots
        /// at zero and gives "00". For 171 the first pass stores 11 in slot 1, the second stores 10
        /// in slot 0, and both digits then go through cHexa.
        /// </summary>
        internal  static string DecimalToBase(byte _iDec)
        {
            int iDec = _iDec;
            string strBin = "";
            int[] result = new int[2];
            int index = 2;

            while (iDec > 0)
            {
                int rest = iDec % 16;
                result[--index] = rest;
                iDec /= 16;
            }
            // Digits at or above base10 are looked up in cHexa by the digit modulo base10; smaller
            // digits are appended as decimal text.
            for (int i = 0; i < result.Length; i++)
            {
                if ((int)result.GetValue(i) >= base10)
                {
                    strBin += cHexa[((int)result.GetValue(i) % base10)];
                }
                else
                    strBin += result.GetValue(i);
            }
            return strBin;
        }

       /// <summary>
       /// Builds the DXF form of a string one character at a time, passing ASCII through and
       /// escaping wider characters.
       /// </summary>
       string StringToDXF(string str)
        {
            string result = "";
            foreach (char c in str)
            {
                // Encoding.Unicode is little-endian UTF-16, so cb[0] is the low byte and cb[1] the
                // high byte. Writing cb[1] first gives the code point in reading order: U+00E9
                // gives bytes E9 00 and is written as "\U+00" followed by the two digits of 0xE9.
                if (c > 127)
                {
                    Encoding e = Encoding.Unicode;
                    byte[] cb = e.GetBytes(new char[] { c });
                    if (cb.Length == 2)
                        result += "\\U+" + DecimalToBase(cb[1]) + DecimalToBase(cb[0]);
                    else
                        result += new string(new char[] { c });
                }
                else
                {

                    int ic = (int)c;
                    switch (ic)
                    {
                        case 176: result += "%%d"; continue;
                        case 177: result += "%%p"; continue;
                        case 248: result += "%%248"; continue;
                        case 216: result += "%%c"; continue;
                        default: result += new string(new char[] { c }); break;
                    }

                }
            }
            return result;
        }

        /// <summary>
        /// Collects every distinct dimension from the block table, the model space and each layout,
        /// in that order. A dimension found by more than one filter is kept once, at the position
        /// where it was first found.
        /// </summary>
        vdArray<vdDimension> GetDimensions()
        {
            vdArray<vdDimension> dims = new vdArray<vdDimension>();
            vdDimension dim = null;
            vdArray<vdBaseObject> filterentities = ObjectWalker.FilterObjectsOfType(MainDoc.Blocks, typeof(vdDimension));
            foreach (vdBaseObject obj in filterentities)
            {
                dim = obj as vdDimension;
                // The -1 position check is what drops duplicates. Removing it would write the same
                // object twice.
                if ((dim != null) && (dims.GetObjectRealPosition(dim) == -1))
                {
                    dims.AddItem(dim);
                }
            }

            filterentities = ObjectWalker.FilterObjectsOfType(MainDoc.Model.Entities, typeof(vdDimension));
            foreach (vdBaseObject obj in filterentities)
            {
                dim = obj as vdDimension;
                if ((dim != null) && (dims.GetObjectRealPosition(dim) == -1))
                {
                    dims.AddItem(dim);
                }
            }

            foreach (vdLayout layout in MainDoc.LayOuts)
            {
                filterentities = ObjectWalker.FilterObjectsOfType(layout.Entities, typeof(vdDimension));
                foreach (vdBaseObject obj in filterentities)
                {
                    dim = obj as vdDimension;
                    if ((dim != null) && (dims.GetObjectRealPosition(dim) == -1))
                    {
                        dims.AddItem(dim);
                    }
                }
            }
            return dims;
        }
         
        /// <summary>
        /// Works out the view direction, the target point and the twist angle from a view matrix by
        /// working in the inverse of that matrix, which maps view space back to world space.
        /// </summary>
        void MatrixViewProperties(VectorDraw.Geometry.Matrix matview, out gPoint ptarg, out Vector vdir, out double twist)
        {
            vdir = new Vector(0, 0, 1);
            matview.GetInvertion().TransformVector(vdir);
            ptarg = new gPoint(0, 0, 0);
            // The view-space origin mapped through the inverse matrix is the target point in world
            // coordinates.
            ptarg = matview.GetInvertion().Transform(ptarg);

            Matrix m = new Matrix();
            m.Multiply(matview.GetInvertion());
            // Moving the target to the origin before aligning with the view direction means the
            // rotation left after inversion is only the twist about that direction.
            m.TranslateMatrix(-ptarg.x, -ptarg.y, -ptarg.z);
            m.ApplyWCS2ECS(vdir);
            m.Invert();
            twist = m.Properties.Zangle;
        }
     
        /// <summary>
        /// Writes the maximum handle into the saved position and closes the file, so no record can
        /// be written after this call.
        /// </summary>
        private void AddMaxHandle_CloseFile()
        {
            // Flushing first pushes the writer's buffered text to the stream; seeking before the
            // flush would leave that text to be written at the wrong offset.
            file.Flush();
            file.BaseStream.Seek(maxhandlepos, SeekOrigin.Begin);
            string value = new vdHandle(MainDoc.CreateNewHandle()).ToStringValue();
            int j = value.Length;
            // Left-pads the handle with spaces to ten characters so it fills a fixed-width field.
            // For "1A3" this adds seven spaces. A value longer than ten characters skips the loop
            // and is written at full length.
            for (int i = 0; i < 10 - j; i++)
            {
                value = " " + value;
            }
            file.Write(value);
            file.Close();
        }

        /// <summary>
        /// Maps a color to a DXF color number, and the order of the tests decides the result.
        /// By-block and background colors give 0, by-layer gives 256, foreground gives 7, and any
        /// other color gives its indexed color.
        /// </summary>
        string fixColor(vdColor color)
        {
            if ((color.ByBlock) || (color.IsBackGround))
                return "0";
            
            if (color.ByLayer)
                return "256";

            if (color.IsForGround)
                return "7";

            return color.OldColorIndex.ToString();
        }

        /// <summary>
        /// Swaps the red and blue channels before taking TrueColor, so the packed integer has its
        /// channels in the opposite order from the source color. Green stays where it is.
        /// </summary>
        string GetRGB(vdColor color)
        {
            vdColor clr = new vdColor();
            clr.Red = color.Blue;
            clr.Green = color.Green;
            clr.Blue = color.Red;
            return clr.TrueColor.ToString();
        }

        /// <summary>
        /// Writes one record: the group code on its own line after two spaces of indent, then the
        /// value on the next line.
        /// </summary>
        private void AddRecord(int code, string value)
        {
            file.Write("  ");
            file.WriteLine(code);
            file.WriteLine(value);
        }

        /// <summary>
        /// Doubles are formatted through Serializer.DoubleToString with doubleformat, so every real
        /// value in the file uses the same number text.
        /// </summary>
        private void AddRecord(int code, double value)
        {
            file.Write("  ");
            file.WriteLine(code);
            file.WriteLine(Serializer.DoubleToString(value, doubleformat));
        }

         /// <summary>
         /// The EOF record ends the DXF data; it belongs just before AddMaxHandle_CloseFile.
         /// </summary>
         private void EndFile()
        {
            AddRecord(0, "EOF");
        }

        /// <summary>
        /// Classifies an extended property by the runtime type of its value, in the order of the
        /// tests. Both int and short count as 32-bit values. Doubles and points are further split
        /// by TransformID, and a TransformID with no case of its own falls back to the plain double
        /// or plain point kind. A value of any other type gives PropNothing.
        /// </summary>
        VdConstXPropType getXpropType(vdXProperty prop)
        {
            if (prop.PropValue is string)
                return VdConstXPropType.PropString;
            else
                if ((prop.PropValue is int) || (prop.PropValue is short))
                    return VdConstXPropType.PropInt32;
                else
                    if (prop.PropValue is long)
                        return VdConstXPropType.PropInt64;
                    else
                        if (prop.PropValue is vdHandle)
                            return VdConstXPropType.PropHandle;
                        else
                            if (prop.PropValue is ByteArray)
                                return VdConstXPropType.PropBytes;
                            else
                                if (prop.PropValue is double)
                                {
                                    if (prop.TransformID == vdXProperty.TransformationType.NoTransformation)
                                        return VdConstXPropType.PropDouble;

                                    if (prop.TransformID == vdXProperty.TransformationType.Distance)
                                        return VdConstXPropType.PropDist;

                                    if (prop.TransformID == vdXProperty.TransformationType.ScaleFactor)
                                        return VdConstXPropType.PropScale;

                                    return VdConstXPropType.PropDouble;
                                }
                                else
                                    if (prop.PropValue is gPoint)
                                    {
                                        if (prop.TransformID == vdXProperty.TransformationType.NoTransformation)
                                            return VdConstXPropType.PropPoint;

                                        if (prop.TransformID == vdXProperty.TransformationType.Displacement)
                                            return VdConstXPropType.Vector;

                                        if (prop.TransformID == vdXProperty.TransformationType.Xdir)
                                            return VdConstXPropType.PropWleDir;

                                        if (prop.TransformID == vdXProperty.TransformationType.Rotation)
                                            return VdConstXPropType.PropXY;

                                        return VdConstXPropType.PropPoint;
                                    }
            return VdConstXPropType.PropNothing;
        }

        /// <summary>
        /// Writes the extended data of a primary, skipping deleted properties. A null primary
        /// writes nothing.
        /// </summary>
        void Addxproperties(vdPrimary primary)
        {
            if (primary==null) return;

            string sname = "";
            VdConstXPropType gtype;
            
            foreach (vdXProperty xprop in primary.XProperties)
            {
                if (!xprop.Deleted)
                {
                    // Writes the 1001 application name only when it changes from one property to
                    // the next, so a run of same-named properties is grouped under one header.
                    // Names that come back after a different name get a new header.
                    if (sname!=xprop.Name)
                        AddRecord(1001, xprop.Name);

                    sname = xprop.Name;
                    gtype = getXpropType(xprop);
                    switch (gtype)
                    {
                        case VdConstXPropType.PropString:
                            {
                                string strVal = xprop.PropValue as string;
                                // Line breaks are stripped because each DXF value has to fit on a
                                // single line; a break inside the value would be read as the next
                                // group code.
                                strVal = strVal.Replace("\r\n", "");
                                strVal = strVal.Replace("\n", "");
                                AddRecord(1000, strVal);
                            }; break;
                        case VdConstXPropType.PropBytes: 
                            {
                                ByteArray val = xprop.PropValue as ByteArray;
                                AddRecord(1004, val.ToHexString());
                            }; break;
                        case VdConstXPropType.PropHandle:
                            {
                                vdHandle val = xprop.PropValue as vdHandle;
                                AddRecord(1005, val.ToString());
                            }; break;
                        case VdConstXPropType.PropPoint: 
                            {
                                gPoint val = xprop.PropValue as gPoint;
                                AddRecord(1010,  val.x);
                                AddRecord(1020, val.y);
                                AddRecord(1030, val.z);
                            }; break;
                        case VdConstXPropType.Vector: 
                            {
                                gPoint val = xprop.PropValue as gPoint;
                                AddRecord(1011, val.x);
                                AddRecord(1021, val.y);
                                AddRecord(1031, val.z);
                            }; break;
                        // PropXY writes its z value under 1032, so all three coordinates are
                        // stored, the same as for the other point kinds.
                        case VdConstXPropType.PropXY:
                            {
                                gPoint val = xprop.PropValue as gPoint;
                                AddRecord(1012, val.x);
                                AddRecord(1022, val.y);
                                AddRecord(1032, val.z);
                            }; break;
                        case VdConstXPropType.PropWleDir:
                            {
                                gPoint val = xprop.PropValue as gPoint;
                                AddRecord(1013, val.x);
                                AddRecord(1023, val.y);
                                AddRecord(1033, val.z);
                            }; break;
                        case VdConstXPropType.PropDouble:
                            {
                                double val = (double)xprop.PropValue;
                                AddRecord(1040, val);
                            }; break;
                        case VdConstXPropType.PropDist:
                            {
                                double val = (double)xprop.PropValue;
                                AddRecord(1041, val);
                            }; break;
                        case VdConstXPropType.PropScale:
                            {
                                double val = (double)xprop.PropValue;
                                AddRecord(1042, val);
                            }; break;
                        case VdConstXPropType.PropInt32:
                            {
                                // Parsing the ToString text handles both boxed int and boxed
                                // short, where a direct (int) cast would throw for a short.
                                int val = int.Parse(xprop.PropValue.ToString());
                                AddRecord(1070, val.ToString());
                            }; break;
                        case VdConstXPropType.PropInt64:
                            {
                                long val = (long)xprop.PropValue;
                                AddRecord(1071, val.ToString());
                            }; break;
                        // Values with no matching kind still produce a record, with the
                        // placeholder text "ERROR".
                        default: AddRecord(1000, "ERROR"); break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes a figure's URL and tooltip as a PE_URL extended-data group, with the tooltip
        /// inside a 1002 brace pair.
        /// </summary>
        void AddURLTool(vdFigure fig)
        {
            string tooltip = fig.ToolTip;
            // Text longer than 256 characters is cut to 255. A 300-character tooltip keeps its
            // first 255 characters, while one of exactly 256 is kept whole.
            if (tooltip.Length > 256)
            {
                tooltip = tooltip.Substring(0, 255);
            }
            // Tooltip line breaks become spaces so the text stays on one value line. The URL is
            // not changed this way.
            tooltip = tooltip.Replace("\r\n", " ");
            tooltip = tooltip.Replace("\n", " ");

            string urltext = fig.URL;
            if (urltext.Length > 256)
            {
                urltext = urltext.Substring(0, 255);
            }

            AddRecord(1001, "PE_URL");//URL
            AddRecord(1000, urltext);
            AddRecord(1002, "{");
            AddRecord(1000, tooltip);
            AddRecord(1002, "}");
        }


        enum figuretype { unknown, polyhatch, line, circle, arc, ellipse, polyline, attdef, attrib, fillbackground, image, text, Mtext, rect, point, vd3dface, polyface, viewport, dimension, Proxy, Infinity, Leader, insert };

        /// <summary>
        /// Tests run top to bottom and the first match wins, so an object that passes more than one
        /// test gets the earliest kind; changing the order can change the result. Proxy figures are
        /// tested first, and anything not matched gives unknown.
        /// </summary>
        figuretype GetFigureType(vdFigure fig)
        {
            if ((fig as IvdProxyFigure) != null)
                return figuretype.Proxy;
            else if (fig is vdLine)
                return figuretype.line;
            else if (fig is vdCircle)
                return figuretype.circle;
            else if (fig is vdArc)
                return figuretype.arc;
            else if (fig is vdEllipse)
                return figuretype.ellipse;
            else if (fig is vdPolyline)
                return figuretype.polyline;
            else if (fig is vdAttrib)
                return figuretype.attrib;
            else if (fig is vdAttribDef)
                return figuretype.attdef;
            else if (fig is vdMText)
                return figuretype.Mtext;
            else if (fig is vdText)
                return figuretype.text;
            else if (fig is vdDimension)
                return figuretype.dimension;
            else if (fig is vdInsert)
                return figuretype.insert;
            else if (fig is vdPolyhatch)
                return figuretype.polyhatch;
            else if (fig is vdImage)
                return figuretype.image;
            else if (fig is vdRect)
                return figuretype.rect;
            else if (fig is vdPoint)
                return figuretype.point;
            else if (fig is vd3DFace)
                return figuretype.vd3dface;
            else if (fig is vdPolyface)
                return figuretype.polyface;
            else if (fig is vdViewport)
                return figuretype.viewport;
            else if (fig is vdInfinityLine)
                return figuretype.Infinity;
            else if (fig is vdLeader)
                return figuretype.Leader;

            return figuretype.unknown;
        }

        /// <summary>
        /// Adds a layout named "Layout1" and gives it a freshly created handle, so it can be
        /// referenced by handle like other objects.
        /// </summary>
        private void Create1Layout()
        {
            vdLayout layout = MainDoc.LayOuts.Add("Layout1");
            MainDoc.RegisterObjectHandle(layout, new vdHandle(MainDoc.CreateNewHandle()));

        }


        /// <summary>
        /// Writes the group codes shared by all entities, up to and including the subclass marker
        /// in acdb. Optional codes are written only when they differ from the by-layer or default
        /// value, so a fully by-layer entity gives only the handle, owner, layer and markers.
        /// </summary>
        void addcommonproperties(vdFigure entity, string owner, string acdb, bool add67, string leaderhandle)
        {        
            // An entity with an empty handle gets a new one from the document, so every entity
            // written has a 5 code.
            if (entity.Handle.ToStringValue() == "")
                AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
            else
                AddRecord(5, entity.Handle.ToStringValue());

            // An empty leaderhandle means no leader reactor is written; any other value is written
            // as the reactor owner.
            if (leaderhandle != "")
            {
                AddRecord(102, "{ACAD_REACTORS");
                AddRecord(330, leaderhandle);
                AddRecord(102, "}");
            }
            // A hatch-capable entity with a fill gets a reactor that points at the document's next
            // valid handle.
            if ((entity is IvdHatchFigure) && (((IvdHatchFigure)entity).HatchProperties != null) && (((IvdHatchFigure)entity).HatchProperties.FillMode != VdConstFill.VdFillModeNone))
            {
                AddRecord(102, "{ACAD_REACTORS");
                AddRecord(330, new vdHandle(MainDoc.GetNextValidHandle()).ToStringValue());
                AddRecord(102, "}");
            }
            AddRecord(330, owner);
            AddRecord(100, "AcDbEntity");
            // Code 67 is written only when add67 is set and the owner is not generalhandle.
            if (generalhandle != owner)
                if (add67)
                    AddRecord(67, "1");

            AddRecord(8, StringToDXF(entity.Layer.Name));
            if (!entity.LineType.IsByLayer())
                AddRecord(6, GetLineTypeName(entity.LineType));

            if (!entity.PenColor.ByLayer)
                AddRecord(62, fixColor(entity.PenColor));

            // True color (code 420) is written only for block-flagged colors and only when version
            // is above 2003.
            if ((entity.PenColor.ColorFlag == vdColor.SolCSFlags.ColorBlock) && (version > 2003))
                AddRecord(420, GetRGB(entity.PenColor));

            // For an enum, GetHashCode returns its underlying numeric value, so this writes the
            // lineweight as a number.
            if (entity.LineWeight != LineweightEnum.ByLayer)
                AddRecord(370, entity.LineWeight.GetHashCode().ToString());

            if (entity.LineTypeScale !=1.0)
                AddRecord(48, entity.LineTypeScale);

            if (entity.visibility == vdFigure.VisibilityEnum.Invisible)
                AddRecord(60, "1");

            AddRecord(100, acdb);
        }

        /// <summary>
        /// Writes the shared group codes for a hatch that accompanies another entity. The caller
        /// supplies the handle, and the color comes from the fill rather than the pen.
        /// </summary>
        void addhatchcommonproperties(vdFigure entity, string owner, string acdb, string handle,bool add67)
        {
            IvdHatchFigure hatchfig = entity as IvdHatchFigure;

            AddRecord(5, handle);
            AddRecord(330, owner);
            AddRecord(100, "AcDbEntity");
            if (generalhandle != owner)
                if (add67)
                    AddRecord(67, "1");

            AddRecord(8, StringToDXF(entity.Layer.Name));
            if (!entity.LineType.IsByLayer())
                AddRecord(6, GetLineTypeName(entity.LineType));

            // A by-block fill color is replaced by the entity's pen color; any other fill color is
            // written as it is. When hatchfig is not null, HatchProperties has to be set.
            if (hatchfig!=null)
            {
                if (hatchfig.HatchProperties.FillColor.ByBlock)
                    AddRecord(62, fixColor(entity.PenColor));
                else
                    AddRecord(62, fixColor(hatchfig.HatchProperties.FillColor));
            }
            
            if ((hatchfig != null) && (hatchfig.HatchProperties.FillColor.ColorFlag == vdColor.SolCSFlags.ColorBlock) && (version > 2003))
                AddRecord(420, GetRGB(hatchfig.HatchProperties.FillColor));

            if (entity.LineWeight != LineweightEnum.ByLayer)
                AddRecord(370, entity.LineWeight.GetHashCode().ToString());

            AddRecord(100, acdb);

        }

        /// <summary>
        /// Writes the separate hatch for filled, hatch-capable figures other than vdPolyhatch. It
        /// writes nothing when version is below 14 or when the fill mode is none.
        /// </summary>
        void AddVDEXTRAPARAM(vdFigure fig, string owner,bool add67)
        {
            if (version < 14) return;
            IvdHatchFigure hatchfig = fig as IvdHatchFigure;
            if (hatchfig != null && (fig as vdPolyhatch) == null && hatchfig.HatchProperties.FillMode != VectorDraw.Professional.Constants.VdConstFill.VdFillModeNone) //add hatch definitions
                addVDEXTRAhatch(fig, owner, add67);
        }

        /// <summary>
        /// Finds the point on an axis-aligned ellipse at a polar angle, measured from the center,
        /// and its distance from the center. For MajorAxis 2 and MinorAxis 1 at angle 0, x is 2 and
        /// dist is 2. At π/4 the tangent is 1, so x is sqrt(4/5), about 0.894, y is the same, and
        /// dist is about 1.265.
        /// </summary>
        void getEllipseDistOnAngle(double angle, gPoint cen, double MajorAngle, double MajorAxis, double MinorAxis, ref double dist, ref double x, ref double y)
        {
            double tn = 0;

            GeometryGlobals.FixAngle(angle);
            tn = Math.Tan(angle);
            // This is the line-through-center and ellipse intersection solved for |x|. It gives
            // magnitudes only, so the quadrant sign fixes below are needed.
            x = Math.Sqrt(MajorAxis * MajorAxis * MinorAxis * MinorAxis / (MinorAxis * MinorAxis + MajorAxis * MajorAxis * tn * tn));
            y = Math.Abs(x * tn);

            // Signs by quadrant: [π/2, π) makes x negative, [π, 3π/2) makes both x and y negative,
            // and [3π/2, 2π) makes y negative.
            if (angle >= Math.PI / 2 && angle < Math.PI)
                x = x * -1d;
            if (angle >= Math.PI && angle < (Math.PI + Math.PI / 2))
            {
                x = x * -1d;
                y = y * -1d;
            }
            if (angle >= (Math.PI + Math.PI / 2) && angle < (Math.PI + Math.PI))
                y = y * -1d;

            dist = Math.Sqrt(x * x + y * y);
        }

        /// <summary>
        /// Returns the point dst away from p in the direction ang within the XY plane, keeping p's
        /// z.
        /// </summary>
        gPoint polar(ref gPoint p, double ang, double dst)
        {
            gPoint res = new gPoint();
            res.x = (Math.Cos(ang) * dst) + p.x;
            res.y = (Math.Sin(ang) * dst) + p.y;
            res.z = p.z;
            return res;
        }

        /// <summary>
        /// Finds the start and end points of an elliptical arc. Each distance is measured at the
        /// angle relative to the major axis, then placed from the center along that angle plus
        /// MajorAngle. With MajorAngle π/2, a start angle of 0 puts the start point MajorAxis
        /// straight up from the center.
        /// </summary>
        void getEllipseStarts(gPoint cen, double MajorAngle, double MajorAxis, double MinorAxis, double sa, double ea, ref gPoint sp, ref gPoint ep)
        {
            double dist = 0;
            double x = 0;
            double y = 0;
        
            getEllipseDistOnAngle(sa, cen, MajorAngle, MajorAxis, MinorAxis, ref dist, ref x, ref y);
            sp = polar(ref cen, sa + MajorAngle, dist);
            getEllipseDistOnAngle(ea, cen, MajorAngle, MajorAxis, MinorAxis, ref dist, ref x, ref y);
            ep = polar(ref cen, ea + MajorAngle, dist);
        }

        /// <summary>
        /// Returns the direction of (dx, dy) in [0, 2π). Components within equality of zero are
        /// treated as axis-aligned. For dx -1 and dy 1, the arctangent is π/4 and the
        /// second-quadrant rule gives 3π/4.
        /// </summary>
        double GetEllipseAngle(double dx, double dy)
        {
            double angle = 0;

            // The dx test runs first, so (0, 0) gives 3π/2 because dy is not positive.
            if (GeometryGlobals.AreEqual(dx, 0, equality))
            {
                if (dy > 0)
                    angle = Math.PI / 2;
                else
                    angle = 3 * Math.PI / 2;
                
                return angle;
            }

            if (GeometryGlobals.AreEqual(dy,0,equality))
            {
                if (dx > 0)
                    angle = 0;
                else
                    angle = Math.PI;
                return angle;
            }

            angle = Math.Atan(Math.Abs(dy) / Math.Abs(dx));

            if ((dy > 0) && (dx <0))
                angle = Math.PI - angle;
            else
                if ((dy < 0) && (dx < 0))
                    angle = Math.PI + angle;
                else
                    if ((dy < 0) && (dx > 0))
                        angle = Math.PI + Math.PI - angle;

            return angle;
        }

        /// <summary>
        /// Returns a two-vertex list from the first vertex and a copy moved 1e-7 along x, so a
        /// single point can still be written as a segment.
        /// </summary>
        Vertexes AddDumpPoint(Vertexes vertexlist)
        {
            gPoint point1 = new gPoint(vertexlist[0].x + 0.0000001, vertexlist[0].y, vertexlist[0].z);
            Vertexes NewVertexList = new Vertexes();
            NewVertexList.Add(vertexlist[0]);
            NewVertexList.Add(point1);

            return NewVertexList;
        }

        /// <summary>
        /// Builds a vertex list that starts with a copy of the first vertex, bulge kept, and drops
        /// each vertex equal within equality to the one before it or to the first vertex. For A, A,
        /// B, B, C, A this gives A, B, C, so a closing repeat of the start is removed. For A, B, C,
        /// B the later B is kept, because only neighbours and the first vertex are compared.
        /// </summary>
        Vertexes fixpoints(Vertexes vertexlist, Vector ev)
        {
            Vertex cpoint = new Vertex(vertexlist[0].x, vertexlist[0].y, vertexlist[0].z, vertexlist[0].Bulge);
            // The far-off starting value keeps the first comparison from matching a real vertex.
            Vertex vbefore = new Vertex(500000, 500000, 500000);
            Vertex vcur = new Vertex(0, 0, 0);
            int counter = 0;

            Vertexes NewVertexList = new Vertexes(vertexlist.Count);
            NewVertexList.Add(cpoint);

            foreach (Vertex vdv in vertexlist)
            {
                if ((!vdv.AreEqual(vbefore, equality)) && (!vdv.AreEqual(cpoint, equality)))
                {
                    vcur = new Vertex(vdv);
                    NewVertexList.Add(vcur);

                    counter++;
                }
                vbefore = vdv;
            }

            // If every vertex equalled the first, only one is left, and it is widened into a
            // two-point list.
            if (NewVertexList.Count == 1)
                NewVertexList = AddDumpPoint(NewVertexList);

            return NewVertexList;
        }


    }
}
