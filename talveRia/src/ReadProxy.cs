/*
 * Decodes the graphics of a proxy entity into engine figures. The string overload turns hex text
 * into bytes and passes them to the byte overload. That overload walks a record stream: a header
 * whose second integer is the record count, then records that each begin with their byte size and
 * a type code. Each recognised geometry record becomes a figure, set up from the document and an
 * optional template. A colour record changes the pen for every figure after it. ReadPoint supplies
 * each coordinate triple.
 */
using System;
using System.IO;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace talveRia
{
    /// <summary>
    /// Turns the graphics of a proxy entity (the binary records of DXF group 310) into figures:
    /// circles, arcs, polylines and polygons, with the colour records that precede them. Other
    /// records are skipped.
    /// </summary>
    static class ReadProxy
    {
        public static vdEntities explodeProxies(string hexdata, vdDocument doc, vdFigure template)
        {
            // Null or empty text gives null, not an empty collection, the same result the byte
            // overload gives for data that is too short.
            if (string.IsNullOrEmpty(hexdata))
                return null;
            ByteArray bytes = new ByteArray();
            bytes.AddHexString(hexdata);
            return explodeProxies(bytes.ToArray(), doc, template);
        }

        public static vdEntities explodeProxies(byte[] data, vdDocument doc, vdFigure template)
        {
            // Eight bytes are needed for the two header integers. With less data the result is
            // null; with enough data but no usable record it is an empty collection.
            if (data == null || data.Length < 8)
                return null;
            vdEntities result = new vdEntities();
            // -1 means no colour record has been read yet. A colour read later stays in force for
            // every following figure until another colour record replaces it.
            short color = -1;
            try
            {
                BinaryReader br = new BinaryReader(new MemoryStream(data));
                // The first header integer is read only to skip it; the second integer bounds the
                // loop.
                br.ReadInt32();
                int count = br.ReadInt32();
                // The position test makes sure the size and type of the next record can still be
                // read. A count larger than the data therefore ends the loop at the end of the
                // data instead of throwing.
                for (int i = 0; i < count && br.BaseStream.Position + 8 <= data.Length; i++)
                {
                    long start = br.BaseStream.Position;
                    int size = br.ReadInt32();
                    int type = br.ReadInt32();
                    // A size below eight would set the next start inside or before this record, so
                    // parsing stops here.
                    if (size < 8)
                        break;
                    vdFigure fig = null;
                    switch (type)
                    {
                        case 2:
                            {
                                vdCircle c = new vdCircle();
                                c.Center = ReadPoint(br);
                                c.Radius = br.ReadDouble();
                                c.ExtrusionVector = new Vector(ReadPoint(br));
                                fig = c;
                            }
                            break;
                        case 4:
                            {
                                vdArc a = new vdArc();
                                a.Center = ReadPoint(br);
                                a.Radius = br.ReadDouble();
                                a.ExtrusionVector = new Vector(ReadPoint(br));
                                // The arc's start is stored as a direction vector and its extent
                                // as a sweep. For example, a vector that comes out of the
                                // transform as (0,1,0) gives StartAngle π/2, and a sweep of π then
                                // gives EndAngle 3π/2.
                                gPoint startvec = ReadPoint(br);
                                double sweep = br.ReadDouble();
                                Matrix m = new Matrix();
                                m.ApplyWCS2ECS(a.ExtrusionVector);
                                m.TransformVector(startvec);
                                a.StartAngle = Globals.FixAngle(Math.Atan2(startvec.y, startvec.x));
                                a.EndAngle = Globals.FixAngle(a.StartAngle + sweep);
                                fig = a;
                            }
                            break;
                        case 6:
                        case 7:
                            {
                                vdPolyline pl = new vdPolyline();
                                int n = br.ReadInt32();
                                for (int j = 0; j < n; j++)
                                    pl.VertexList.Add(ReadPoint(br));
                                // Type 7 is the closed form of type 6, and both share the vertex
                                // reading above.
                                if (type == 7)
                                    pl.Flag = VectorDraw.Professional.Constants.VdConstPlineFlag.PlFlagCLOSE;
                                fig = pl;
                            }
                            break;
                        case 14:
                            color = (short)br.ReadInt32();
                            break;
                    }
                    if (fig != null)
                    {
                        // The order matters. Document defaults come first, the template then
                        // overrides them, and a colour record last overrides the template's pen
                        // colour.
                        fig.SetUnRegisterDocument(doc);
                        fig.setDocumentDefaults();
                        if (template != null)
                            fig.MatchProperties(template, doc);
                        // Only indexes 0 to 256 are applied. With -1, the figure keeps the colour
                        // it got from the template or the defaults.
                        if (color >= 0 && color <= 256)
                        {
                            fig.PenColor = new vdColor();
                            fig.PenColor.OldColorIndex = color;
                        }
                        result.AddItem(fig);
                    }
                    // Jumping to start plus size skips any bytes the case did not read, so records
                    // of unknown type are passed over whole.
                    br.BaseStream.Position = start + size;
                }
            }
            catch (EndOfStreamException)
            {
            }
            // Data cut off inside a record ends the walk through the caught exception, and the
            // figures built before that point are still returned.
            return result;
        }

        /// <summary>
        /// BinaryReader reads each double as eight little-endian bytes, in x, y, z order.
        /// </summary>
        static gPoint ReadPoint(BinaryReader br)
        {
            double x = br.ReadDouble();
            double y = br.ReadDouble();
            double z = br.ReadDouble();
            return new gPoint(x, y, z);
        }
    }
}
