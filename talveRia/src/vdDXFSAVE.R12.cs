/*
 * Turns drawing figures into DXF release 12 group-code records and holds helpers for reading a DXF
 * file back and applying links that can only be set after loading. Each writer method checks its
 * figure, then calls AddRecord in order: a POLYLINE or SOLID header with common and extra
 * properties, one VERTEX per point with a new handle and the layer, and a closing SEQEND.
 * AddPolyline12 routes each polyline to a plain, spline or SOLID form, and text and dimensions are
 * exploded into simpler figures. SaveDXF12 sets the order of the sections. Record, BlocksTableList
 * and DXFResolveList read code/value pairs, map handles to block names, and apply text styles,
 * blocks and active settings once the whole document exists.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using VectorDraw.Render;
using VectorDraw.Serialize;
using VectorDraw.Geometry;
using VectorDraw.Actions;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.Actions;
using VectorDraw.Professional.dlgAux;
using VectorDraw.Professional.dlgCmdBase;
using VectorDraw.Professional.dlgControls;
using VectorDraw.Professional.vdCommandLine;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.ModelSpaceDlg;
using VectorDraw.Generics;

 
namespace talveRia
{
	public partial class vdDXFSAVE 
	{

        /// <summary>
        /// Writes a vdPolyface as a polyface mesh POLYLINE. It writes every point as a vertex
        /// record first, then each face as a vertex record with no location that points at those
        /// vertices by index. The face list uses five integers per face: four vertex indices, then
        /// a value whose -1 picks color 0. A mesh with no vertices writes nothing.
        /// </summary>
        private void AddPolyface12(vdFigure entity, string owner, bool add67)
        {
            vdPolyface pF = entity as vdPolyface;
            gPoints vertexes = pF.VertexList;
            Int32Array faceslist = pF.FaceList;
            if (vertexes.Count == 0)
                return;
            // In a polyline header only the Z of the 10/20/30 point carries meaning (the
            // elevation), so X and Y are written as zero and Z comes from the first vertex.
            double z = vertexes[0].z;
            AddRecord(0, "POLYLINE");
            addcommonproperties12(pF, owner, add67);
            AddRecord(66, "1");
            AddRecord(10, 0.0);
            AddRecord(20, 0.0);
            AddRecord(30, z);

            // Flag 64 marks the POLYLINE as a polyface mesh. 71 and 72 then give its vertex and
            // face counts.
            AddRecord(70, "64");
           
            AddRecord(71, vertexes.Count.ToString());
            // Integer division by the five-value stride. For example, 10 entries give 2 faces, and
            // a stray remainder entry is not counted.
            int facescounter = faceslist.Count / 5;
            AddRecord(72, facescounter.ToString());

            if (entity.XProperties.Count != 0)
                Addxproperties(entity);
            if (entity.URL != "" || entity.ToolTip != "")
                AddURLTool(entity);
            if (entity.Label != "" || entity.PenWidth != 0.0) AddVDEXTRAPARAM(entity, owner, add67);
            gPoint pVertex = null;
            for (int i = 0; i < vertexes.Count; i++)
            {
                AddRecord(0, "VERTEX");
                // R12 vertices are separate entities, so each one needs its own handle and layer.
                AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                AddRecord(8, pF.Layer.Name);
                pVertex = new gPoint(vertexes[i]);
                AddRecord(10, pVertex.x);
                AddRecord(20, pVertex.y);
                AddRecord(30, pVertex.z);
                // Flag 192 is 128 plus 64, which marks a vertex that holds a polyface mesh
                // location.
                AddRecord(70, "192");
                
               
            }

            for (int i = 0; i < faceslist.Count;i+=5)
            {
                AddRecord(0, "VERTEX");
                AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                AddRecord(8, pF.Layer.Name);
                // The fifth value of each face group decides the face color. Any value other than
                // -1 writes the figure's converted pen color. -1 writes 0, which DXF treats as
                // BYBLOCK.
                int j = faceslist[i + 4];
                if (j != -1)
                {
                    string strColIndex = fixColor(pF.PenColor); 
                    AddRecord(62, strColIndex);
                }
                else
                {
                    AddRecord(62, "0");
                }

                AddRecord(10, 0.0);
                AddRecord(20, 0.0);
                AddRecord(30, 0.0);
                // Flag 128 alone marks a face record and not a location. Its 71–74 codes carry the
                // first four values of the group as vertex indices.
                AddRecord(70, "128");
                AddRecord(71, faceslist[i].ToString());
                AddRecord(72, faceslist[i + 1].ToString());
                AddRecord(73, faceslist[i + 2].ToString());
                AddRecord(74, faceslist[i + 3].ToString());

            }

            // SEQEND closes the vertex run opened by the 66 "entities follow" flag in the header.
            // It also gets its own handle and layer.
            AddRecord(0, "SEQEND");
            AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
            AddRecord(8, pF.Layer.Name);
            if (entity.XProperties.Count != 0)
                Addxproperties(entity);
            if (entity.URL != "" || entity.ToolTip != "")
                AddURLTool(entity);
            if (entity.Label != "" || entity.PenWidth != 0.0) AddVDEXTRAPARAM(entity, owner, add67);
        }
        /// <summary>
        /// Writes a three- or four-corner polyline as a SOLID entity and writes nothing for any
        /// other vertex count. DXF SOLID corners run in zigzag order, so with four vertices the
        /// third written corner (12) is vertex 3 and the fourth (13) is vertex 2. With three
        /// vertices, 12 and 13 are both vertex 2, which is how a triangle is stored.
        /// </summary>
        private void AddSolid12(vdFigure entity, string owner, bool add67)
        {
            vdPolyline polyline = entity as vdPolyline;
            Vector extrusion = polyline.ExtrusionVector;
            Vertexes vertexes = polyline.VertexList;


            if (vertexes.Count != 3 && vertexes.Count != 4)
                return;
            AddRecord(0, "SOLID");
            addhatchcommonproperties12(polyline, owner, add67);
            // Thickness 0 is the DXF default, so group 39 is left out for it.
            if(polyline.Thickness!=0.0)
                AddRecord(39, polyline.Thickness);
            AddRecord(10, vertexes[0].x);
            AddRecord(20, vertexes[0].y);
            AddRecord(30, vertexes[0].z);

            AddRecord(11, vertexes[1].x);
            AddRecord(21, vertexes[1].y);
            AddRecord(31, vertexes[1].z);
            if (vertexes.Count == 3)
            {
                AddRecord(12, vertexes[2].x);
                AddRecord(22, vertexes[2].y);
                AddRecord(32, vertexes[2].z);
            }
            else
            {
                AddRecord(12, vertexes[3].x);
                AddRecord(22, vertexes[3].y);
                AddRecord(32, vertexes[3].z);
            }
            AddRecord(13, vertexes[2].x);
            AddRecord(23, vertexes[2].y);
            AddRecord(33, vertexes[2].z);

            // The extrusion direction is written only when it differs from the default (0,0,1).
            if (extrusion.x != 0.0 || extrusion.y != 0.0 || extrusion.z != 1.0)
            {
                AddRecord(210, extrusion.x);
                AddRecord(220, extrusion.y);
                AddRecord(230, extrusion.z);
            }
            if (entity.XProperties.Count != 0)
                Addxproperties(entity);
            if (entity.URL != "" || entity.ToolTip != "")
                AddURLTool(entity);
            // The extra-parameter block is written when the hatch has any fill mode other than
            // none, or when a label or pen width is set. Without hatch properties it is skipped
            // entirely.
            if (polyline.HatchProperties != null)
            {
                if (polyline.HatchProperties.FillMode != VdConstFill.VdFillModeNone || entity.Label != "" || entity.PenWidth != 0.0)
                   AddVDEXTRAPARAM(entity, owner, add67);
            }
        }
        /// <summary>
        /// Writes a cubic or quadratic spline polyline in R12 form. First come the original points
        /// as frame control vertices (flag 16), then the sample points of the curve as fitted
        /// vertices (flag 8). All points are moved into the entity coordinate system of the
        /// extrusion vector. Nothing is written when sampling returns no points.
        /// </summary>
        private void AddSPlinePolyline12(vdFigure entity, string owner, bool add67)
        {
            vdPolyline pPline = entity as vdPolyline;
            Vector v= pPline.ExtrusionVector;
            Matrix mat = new Matrix();
            // The matrix maps world coordinates into the object coordinate system that DXF expects
            // for polyline vertices. The header elevation comes from the first sample point after
            // this mapping.
            mat.ApplyWCS2ECS(v);

            Vertexes vertexes = pPline.VertexList;
            gPoints samplepoints = pPline.GetSamplePoints(32, 0.0);
            if (samplepoints == null || samplepoints.Count == 0)
                return;
            Vertex pv = new Vertex(samplepoints[0]);
            pv = mat.Transform(pv);
            double zcoor = pv.z;
            AddRecord(0, "POLYLINE");
            addcommonproperties12(pPline, owner, add67);

            AddRecord(66, "1");
            // The header X and Y are placeholders. DXF takes only the Z of this point as the
            // polyline elevation.
            AddRecord(10, "1");
            AddRecord(20, "1");
            AddRecord(30, zcoor);
            if (pPline.Thickness != 0.0)
                AddRecord(39, pPline.Thickness);
            // Flag 4 tells a reader that spline-fit vertices have been added.
            AddRecord(70, "4");
            // The pen width is written as both default start (40) and end (41) width.
            AddRecord(40, entity.PenWidth);
            AddRecord(41, entity.PenWidth);
            // Curve type 75 is 6 for a cubic B-spline and 5 for any other spline flag that reaches
            // here, meaning quadratic.
            if (pPline.SPlineFlag == VdConstSplineFlag.vdSPLineCubic)
                AddRecord(75, "6");
            else
                AddRecord(75, "5");
            if (v.x != 0.0 || v.y != 0.0 || v.z != 1.0)
            {
                AddRecord(210, v.x);
                AddRecord(220, v.y);
                AddRecord(230, v.z);
            }
            if (entity.XProperties.Count != 0)
                Addxproperties(entity);
            if (entity.URL != "" || entity.ToolTip != "")
                AddURLTool(entity);
            if (pPline.HatchProperties != null)
            {
                if (pPline.HatchProperties.FillMode != VdConstFill.VdFillModeNone || entity.Label != "" || entity.PenWidth != 0.0)
                    AddVDEXTRAPARAM(entity, owner, add67);
            }
            string layername = pPline.Layer.Name;


            // The frame control points must come before the fitted points, because readers use
            // flag 16 to draw the control frame and flag 8 to draw the curve.
            for (int i = 0; i < vertexes.Count; i++)
            {
                AddRecord(0, "VERTEX");
                AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                AddRecord(8, layername);
                pv = new Vertex(vertexes[i]);
                pv = mat.Transform(pv);
                AddRecord(10, pv.x);
                AddRecord(20, pv.y);
                AddRecord(30, pv.z);
                AddRecord(70, "16");
            }
            for (int i = 0; i < samplepoints.Count; i++)
            {
                AddRecord(0, "VERTEX");
                AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                AddRecord(8, layername);
                pv = new Vertex(samplepoints[i]);
                pv = mat.Transform(pv);
                AddRecord(10, pv.x);
                AddRecord(20, pv.y);
                AddRecord(30, pv.z);
                AddRecord(70, "8");
            }
            AddRecord(0, "SEQEND");
            AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
            AddRecord(8, layername);

        }
        /// <summary>
        /// Routes a vdPolyline to the right R12 form. Cubic and quadratic splines go to
        /// AddSPlinePolyline12. Fit-curve polylines are flattened into their sample points.
        /// Solid-filled polylines with 3 or 4 points become SOLID entities. Everything else is
        /// written as a plain POLYLINE with optional bulges.
        /// </summary>
        private void AddPolyline12(vdFigure entity, string owner, bool add67)
        {
            vdPolyline pPline = entity as vdPolyline;
            Vertexes vertexes = new Vertexes();
            if (pPline.SPlineFlag == VdConstSplineFlag.vdSPLineFit)
            {
                // A fit curve is written as a plain polyline through its sampled points, so the
                // curve shape is kept as straight segments.
                vertexes.AddRange(pPline.GetSamplePoints(32, 0.0));
            }
            else if (pPline.SPlineFlag == VdConstSplineFlag.vdSPLineCubic || pPline.SPlineFlag == VdConstSplineFlag.vdSPLineQuadric)
            {
                AddSPlinePolyline12(entity, owner, add67);
                return;
            }
            else
                vertexes = pPline.VertexList;

            // The empty check comes before the SOLID test, so a polyline with no points writes
            // nothing at all.
            if (vertexes.Count == 0)
                return;
            // Only a solid fill with exactly 3 or 4 points can be written as a SOLID. Solid-filled
            // shapes with other counts fall through as outlines, with the fill carried in the
            // extra-parameter data.
            if (pPline.HatchProperties != null && pPline.HatchProperties.FillMode == VdConstFill.VdFillModeSolid)
            {
                if (vertexes.Count == 3 || vertexes.Count == 4)
                {
                    AddSolid12(entity, owner, add67);
                    return;
                }
            }
            Vector v = pPline.ExtrusionVector;
            Matrix mat = new Matrix();
            mat.ApplyWCS2ECS(v);
            Vertex pv = new Vertex(vertexes[0]);
            pv = mat.Transform(pv);
            double zcoor = pv.z;
            AddRecord(0, "POLYLINE");
            addcommonproperties12(pPline, owner, add67);

            AddRecord(66, "1");
            AddRecord(10, "1");
            AddRecord(20, "1");
            AddRecord(30, zcoor);
            // Closed flag 1 is written only when Flag equals the close value exactly. Otherwise
            // group 70 is left out, which readers take as 0, an open polyline.
            if (pPline.Flag == VdConstPlineFlag.PlFlagCLOSE)
                AddRecord(70, "1");
            if (v.x != 0.0 || v.y != 0.0 || v.z != 1.0)
            {
                AddRecord(210, v.x);
                AddRecord(220, v.y);
                AddRecord(230, v.z);
            }
            if (entity.XProperties.Count != 0)
                Addxproperties(entity);
            if (entity.URL != "" || entity.ToolTip != "")
                AddURLTool(entity);
            if (pPline.HatchProperties != null)
            {
                if (pPline.HatchProperties.FillMode != VdConstFill.VdFillModeNone || entity.Label != "" || entity.PenWidth != 0.0)
                    AddVDEXTRAPARAM(entity, owner, add67);
            }
            foreach (Vertex item in vertexes)
            {
                AddRecord(0, "VERTEX");
                AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                AddRecord(8, pPline.Layer.Name);
                pv = new Vertex(item);
                pv = mat.Transform(pv);
                AddRecord(10, pv.x);
                AddRecord(20, pv.y);
                AddRecord(30, pv.z);
                // Bulges are written only for polylines without a spline flag. Sampled fit-curve
                // points are straight segments, so they carry none.
                if (pPline.SPlineFlag == VdConstSplineFlag.vdSPLineNone)
                {
                    // A zero bulge means a straight segment and is the DXF default, so group 42 is
                    // left out for it.
                    if (item.Bulge != 0.0)
                        AddRecord(42, item.Bulge);
                }
            }
            AddRecord(0, "SEQEND");
            AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
            AddRecord(8, pPline.Layer.Name);

        }
        /// <summary>
        /// R12 has no MTEXT entity, so the text is exploded into simpler figures and written
        /// through the block entity writer under the same owner.
        /// </summary>
        private void AddMtext12(vdFigure entity, string owner, bool add67)
        {
            vdMText mtext = entity as vdMText;
            addblkentities12(mtext.Explode(), owner, add67);
        }
        /// <summary>
        /// R12 dimensions are written as their exploded parts, through the same path used for block
        /// entities.
        /// </summary>
        private void AddDimension12(vdFigure entity, string owner, bool add67)
        {
            vdDimension dim = entity as vdDimension;
            addblkentities12(dim.Explode(), owner, add67);
        }
        #region header
        /// <summary>
        /// Writes a whole R12 file in the order DXF requires: header, then the tables section
        /// (viewport, line types, layers, text styles, views and UCS, application IDs, dimension
        /// styles), then blocks, then model-space entities. It closes with a 999 comment that
        /// carries the version of the running assembly, then the end-of-file marker, and returns
        /// true.
        /// </summary>
        private bool SaveDXF12()
        {

            
            AddHeader();
            StartTables();
            Addvport12();
            AddLinetypes12();
            AddLayers12();
            AddTextStyles12();
            AddView_UCS12();
            AddAPPID12();
            AddDimStyles12();
            EndTables();
            AddBlocks12();
            // Model-space entities are written with generalhandle as their owner. The final
            // argument is the same flag that the writer methods receive as add67.
            addentities12(MainDoc.Model.Entities, generalhandle, true);

            Assembly asm = this.GetType().Assembly;
            AssemblyName asmname = new System.Reflection.AssemblyName(asm.FullName);
            AddRecord(999, "Created By VectorDraw :" + asmname.Version.ToString());

            EndFile();
            return true;
        }
        #endregion
        #region format
        /// <summary>
        /// Number format pattern with eight decimal places.
        /// </summary>
        private string doubleformat = "0.00000000";

        #endregion

        /// <summary>
        /// Handle lists kept for blocks, viewports and image definitions while a file is written.
        /// </summary>
        private RecordList BlockHandles = new RecordList();     
        private RecordList viewporthandles = new RecordList();
        private ImageRecordList imagedefarray = new ImageRecordList();
        /// <summary>
        /// Tolerance of one millionth.
        /// </summary>
        private double equality = 1e-06;
        private int version = 2004;
        
        
        private string m_plothandle = "";
        private string generalhandle = "";
        private  vdArray<string> LeaderMtextHandles = new vdArray<string>();
        /// <summary>
        /// Maps each dimension to a block. The dims array next to it holds dimensions separately.
        /// </summary>
        private  Dictionary<vdDimension,vdBlock> dimsDict = new Dictionary<vdDimension,vdBlock>();
        private vdArray<vdDimension> dims = new vdArray<vdDimension>();
        /// <summary>
        /// Font file names gathered into two lists: SHX fonts and TrueType fonts.
        /// </summary>
        StringArray shxfonts = new StringArray();
        StringArray ttffonts = new StringArray();


        #region for converting hexa to int and vice versa
        /// <summary>
        /// Lookup tables for hexadecimal digits. cHexa, iHexaNumeric and iHexaIndices are parallel
        /// arrays, so index 2 pairs 'C' with 12.
        /// </summary>
        static int base10 = 10;    //the numeric base    
        static char[] cHexa =      //hexadecimal 'digit' characters in ascending order
        { 'A', 'B', 'C', 'D', 'E', 'F' };

        static int[] iHexaNumeric =//hexadecimal 'digit' numerics in ascending order
        { 10, 11, 12, 13, 14, 15 };

        static int[] iHexaIndices =//hexadecimal 'digit' array indices in ascending order
        { 0, 1, 2, 3, 4, 5 };

        #endregion
        public vdDXFSAVE()
        {
        }
    }
    
    /// <summary>
    /// Takes a Code/Value pair from the file and stores it
    /// </summary>
    public class Record
    {
        /// <summary>The code for this value/pair</summary>
        public short CodeStr;
        /// <summary>The value for this pair</summary>
        public string ValueStr;

        /// <summary>
        /// Reads a line from a DXF file
        /// </summary>
        /// <param name="file">DXF file to read the line from</param>
        /// <returns>A string representing the line</returns>
        public static string ReadLine(StreamReader file)
        {
            string sLine;
            sLine = file.ReadLine();
            return (sLine);
        }

        /// <summary>
        /// Reads a Code/Value Pair from a DXF file and stores it in a Record object.
        /// </summary>
        /// <param name="file">DXF file to read from</param>
        /// <param name="rec">Object to store the Code/Value pair</param>
        public static void ReadRecord(StreamReader file, Record rec)
        {
            string line = ReadLine(file);

            // A DXF pair is two lines: an integer group code, then its value. Int16.Parse throws
            // when the code line is missing (end of stream) or not numeric, and allows whitespace
            // around the digits.
            rec.CodeStr = Int16.Parse(line);
            rec.ValueStr = ReadLine(file);


        }

        /// <summary>
        /// Finds the next section header within the DXF file and returns which one it is
        /// </summary>
        /// <param name="file">File to start reading from</param>
        public static Section FindNextSection(StreamReader file)
        {
            // Reads pairs until a 0/SECTION pair, then takes the following pair's value as the
            // section name. Names it does not know map to Unknown. On return the stream sits just
            // after the section name record, ready for that section's contents.
            Record rec = new Record();
            while (!file.EndOfStream)
            {
                Record.ReadRecord(file, rec);
                if (rec.CodeStr == 0 && rec.ValueStr == "SECTION")
                {
                    Record.ReadRecord(file, rec);
                    switch (rec.ValueStr)
                    {
                        case "HEADER":
                            return (Section.Header);
                        case "TABLES":
                            return (Section.Tables);
                        case "BLOCKS":
                            return (Section.Blocks);
                        case "ENTITIES":
                            return (Section.Entities);
                        case "OBJECTS":
                            return (Section.Objects);
                        default:
                            return (Section.Unknown);
                    }
                }
                else if (rec.CodeStr == 0 && rec.ValueStr == "EOF")
                {
                    return (Section.EndOfFile);
                }
            }
            return (Section.EndOfFile);
        }

    }
    #region blocks

    /// <summary>
    /// Holds one vertex as read from a DXF file: four coordinate values, bulge, start and end
    /// widths, layer name and color index.
    /// </summary>
    public class vdDXFvertex
    {
        public double m_vertex1;
        public double m_vertex2;
        public double m_vertex3;
        public double m_vertex4;
        public double m_bulge;
        public double m_startwidth;
        public double m_endwidth;
        public string m_layer;
        public int m_colorindex;

        public vdDXFvertex(double vertex1, double vertex2, double vertex3, double vertex4,
            double bulge, double startwidth, double endwidth, string layer, int colorindex)
        {
            this.m_vertex1 = vertex1;
            this.m_vertex2 = vertex2;
            this.m_vertex3 = vertex3;
            this.m_vertex4 = vertex4;

            this.m_bulge = bulge;
            this.m_startwidth = startwidth;
            this.m_endwidth = endwidth;
            this.m_layer = layer;
            this.m_colorindex = colorindex;
        }
    }

    /// <summary>
    /// One entry of the block/layout table. The flag tells the kinds apart, and the two handles
    /// plus the name let SearchList translate one into another.
    /// </summary>
    public class BlocksTable
    {
        public checkBlocksorLayout m_flag;
        public string m_handle;
        public string m_handle1;
        public string m_name;
        public BlocksTable(checkBlocksorLayout flag, string handle, string handle1, string name)
        {
            m_flag = flag;
            m_handle = handle;
            m_handle1 = handle1;
            m_name = name;
        }

    }


    public class BlocksTableList : vdArray<BlocksTable>
    {
        /// <summary>
        /// Returns the fieldToReturn value of the first entry that has the given flag and whose
        /// fieldToSearch field equals strSearch, or null when none matches. Fields are looked up by
        /// name through reflection, so both names must be public string fields of BlocksTable. For
        /// example, ("m_handle1", "m_handle") maps a handle to the matching m_handle value. A name
        /// that is not a field gives a null FieldInfo, and GetValue then throws.
        /// </summary>
        public string SearchList(checkBlocksorLayout flag, string strSearch, string fieldToSearch, string fieldToReturn)
        {
            foreach (BlocksTable item in this)
            {
                if (item.m_flag == flag)
                {
                    Type itemType = item.GetType();
                    FieldInfo fieldsearch = itemType.GetField(fieldToSearch);
                    string infosearch = (string)fieldsearch.GetValue(item);
                    if (infosearch == strSearch)
                    {
                        FieldInfo fieldreturn = itemType.GetField(fieldToReturn);
                        string inforeturn = (string)fieldreturn.GetValue(item);
                        return inforeturn;
                    }
                }

            }
            return null;


        }
    }

    #endregion
    #region resolvetable

    /// <summary>
    /// One deferred link found while reading. The flag picks the kind of link. m_handle and
    /// m_stylename hold the object handle or key and the style, block or setting name. m_segment is
    /// used only to pick a line type segment.
    /// </summary>
    public class DXFResolve
    {

        internal checkResolve m_flag;
        internal int m_segment;
        internal string m_handle;
        internal string m_stylename;
        
        public DXFResolve(checkResolve flag, string handle, string name,int segment)
        {
            m_flag = flag;
            m_handle = handle;
            m_stylename = name;
            m_segment = segment;
        }

    }


    public class DXFResolveList : vdArray<DXFResolve>
    {
        /// <summary>
        /// Run after reading, once all tables, blocks and objects exist. It sets the links that
        /// could not be set while their targets might not yet be loaded. A target that cannot be
        /// found is mostly skipped, leaving the earlier value in place.
        /// </summary>
        public void Resolve(VectorDraw.Professional.vdObjects.vdDocument Doc, BlocksTableList blockslist)
        {
            foreach (DXFResolve item in this)
            {
                switch (item.m_flag)
                {
                    // The handle names the text style and m_stylename names the line type. The
                    // text style becomes the shape style of the segment at index m_segment.
                    case checkResolve.LineTypeWithText:
                        vdTextstyle txtstyle = Doc.FindFromHandle(new vdHandle(item.m_handle),typeof(vdTextstyle)) as vdTextstyle;
                        if (txtstyle != null)
                        {
                            vdLineType ltp = Doc.LineTypes.FindName(item.m_stylename);
                            ltp.Segments[item.m_segment].ShapeStyle = txtstyle.GrTextStyle;
                        }
                        break;
                    case checkResolve.DimArrowBlock:
                        vdDimstyle dstl = Doc.DimStyles.FindName(item.m_stylename);
                        if (dstl != null)
                        {
                            // An empty arrow handle means the default dimension arrow block.
                            // Otherwise the handle is matched against m_handle1 of the block
                            // entries, and the m_handle of the match is used as the block name.
                            if (item.m_handle == "")
                            {
                                dstl.ArrowBlock = Doc.Blocks.VDDIM_DEFAULT;
                            }
                            else
                            {
                                string strblock = blockslist.SearchList(checkBlocksorLayout.DXFBlock, item.m_handle, "m_handle1", "m_handle");
                                if (strblock != null)
                                    dstl.ArrowBlock = Doc.Blocks.FindName(strblock);
                            }


                        }
                        break;
                    // Header settings: m_handle holds the setting key and m_stylename its value.
                    // Keys other than the four listed are ignored.
                    case checkResolve.HeaderValues:
                        switch (item.m_handle)
                        {
                            case "ActiveLayer":
                                vdLayer lay = Doc.Layers.FindName(item.m_stylename);
                                if (lay != null)
                                {
                                    // A frozen layer is unfrozen before it becomes the active
                                    // layer.
                                    if (lay.Frozen) lay.Frozen = false;
                                    Doc.ActiveLayer = lay;
                                }
                                break;
                            case "ActiveDimStyle":
                                Doc.ActiveDimStyle = Doc.DimStyles.FindName(item.m_stylename);
                                break;
                            case "ActiveTextStyle":
                                Doc.ActiveTextStyle = Doc.TextStyles.FindName(item.m_stylename);
                                break;
                            case "ActiveLineType":
                                // The special line type names are compared without regard to case.
                                // CONTINUOUS maps to the document's solid line type.
                                switch (item.m_stylename.ToUpper())
                                {
                                    case "BYLAYER":
                                        Doc.ActiveLineType = Doc.LineTypes.ByLayer;
                                        break;
                                    case "BYBLOCK":
                                        Doc.ActiveLineType = Doc.LineTypes.ByBlock;
                                        break;
                                    case "CONTINUOUS":
                                        Doc.ActiveLineType = Doc.LineTypes.Solid;
                                        break;
                                    default:
                                        Doc.ActiveLineType = Doc.LineTypes.FindName(item.m_stylename);
                                        break;
                                }
                                break;
                        }
                        break;
                    case checkResolve.DimStyleTextStyle:
                        vdDimstyle dstl2 = Doc.DimStyles.FindName(item.m_stylename);
                        vdObject tstyle = Doc.FindFromHandle(new vdHandle(item.m_handle), typeof(vdTextstyle));
                        if (dstl2 != null && tstyle != null)
                        {
                            dstl2.TextStyle = tstyle as vdTextstyle;
                        }
                        break;
                    // The dimension's block is found first by name, then by treating m_stylename
                    // as a block handle and mapping it to the block name. A block that has
                    // entities is removed from the document's block collection and becomes the
                    // dimension's own block. An empty block is ignored.
                    case checkResolve.DimensionBlock:

                        vdDimension dim = Doc.FindFromHandle(new vdHandle(item.m_handle), typeof(vdDimension)) as vdDimension;
                        if (dim != null)
                        {
                            vdBlock blk = Doc.Blocks.FindName(item.m_stylename);
                            if (blk == null)
                            {
                                string strblock = blockslist.SearchList(checkBlocksorLayout.DXFBlock, item.m_stylename, "m_handle", "m_name");
                                if (strblock != null)
                                    blk = Doc.Blocks.FindName(strblock);
                            }
                            if (blk != null)
                            {
                                if (blk.Entities.Count > 0)
                                {
                                    Doc.Blocks.RemoveItem(blk);
                                    dim.UserBlock = blk;
                                }
                            }

                        }
                        break;
                    // Same lookup as for dimensions: by name, then by handle through the block
                    // list. Here the block stays in the collection and is only assigned to the
                    // insert, and only when it has entities.
                    case checkResolve.InvInsert:

                        vdInsert ins = Doc.FindFromHandle(new vdHandle(item.m_handle), typeof(vdInsert)) as vdInsert;
                        if (ins != null)
                        {
                            vdBlock insblk = Doc.Blocks.FindName(item.m_stylename);
                            if (insblk == null)
                            {
                                string strblock = blockslist.SearchList(checkBlocksorLayout.DXFBlock, item.m_stylename, "m_handle", "m_name");
                                if (strblock != null)
                                    insblk = Doc.Blocks.FindName(strblock);
                            }
                            if (insblk != null)
                            {
                                if (insblk.Entities.Count > 0)
                                {
                                    ins.Block = insblk;
                                }
                            }

                        }
                        break;
                }
            }
        }
    }

    #endregion

    #region ImageTable

        /// <summary>
        /// Pairs an image figure with the dictionary handle it was stored under.
        /// </summary>
        public class ImageTable
        {
            public string m_DictionaryHandle;
            public vdImage m_img;
            public ImageTable(string DictionaryHandle, vdImage img)
            {
                m_DictionaryHandle = DictionaryHandle;
                m_img = img;
            }
        }

        public class ImageTableList : vdArray<ImageTable>
        {
        }
    #endregion

    /// <summary>
    /// StartUp always reads as true, and any value assigned to it is discarded.
    /// </summary>
    public static class Dump
    {
        public static bool StartUp
        {
            get
            {
                return true;
            }
            set
            {
            }
        }
    }

}
