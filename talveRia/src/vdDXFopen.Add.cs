/*
 * Turns DXF table and block groups into VectorDraw document objects. Each Add method reads records
 * until one with group code 0 ends the group, stores values by group code, and then applies them.
 * The first active viewport sets the model limits, render mode and view. Block records are stored
 * in blockslist, and block definitions become layouts or blocks. Addblock looks up layout and
 * block entries that AddblockRecord puts in blockslist, so it relies on block records being read
 * first. The methods share CurrentRecord, foundvport, tilemode, blockslist, version, activehandle
 * and MainDoc.
 */
using System;
using System.Globalization;
using System.Linq;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.Serialize;
using VectorDraw.Serialize;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdObjects;

namespace talveRia
{
    public partial class vdDXFopen
    {
        #region Tables
        void AddVport()
        {
            // The loop reads currentrecord after each ReadCurrentRecord without reassigning it, so
            // it relies on CurrentRecord being the same object that call refills.
            Record currentrecord = CurrentRecord;

            bool isActive = false;
            gPoint lowbound = new gPoint();
            gPoint highbound = new gPoint();
            gPoint refpoint = new gPoint();
            gPoint viewCenter = new gPoint();
            Vector viewDir = new Vector();
            double twistAngle = 0, lensAngle = 0, viewSize = 0, frontclip = 0;
            int renderMode = 0;
            // Runs at least once and stops on the code 0 record that starts the next group; that
            // record is left current for the caller, and unlisted group codes are skipped.
            do
            {
                ReadCurrentRecord();
                switch (currentrecord.CodeStr)
                {
                    case 2:
                        // Only a viewport named *ACTIVE, in any letter case, is applied below;
                        // values from other viewports are read and dropped.
                        if (currentrecord.ValueStr.ToUpper() == "*ACTIVE")
                            isActive = true;
                        break;
                    case 10:
                        lowbound.x = ReadDouble(currentrecord.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 20:
                        lowbound.y = ReadDouble(currentrecord.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 11:
                        highbound.x = ReadDouble(currentrecord.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 21:
                        highbound.y = ReadDouble(currentrecord.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 12:
                        viewCenter.x = ReadDouble(currentrecord.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 22:
                        viewCenter.y = ReadDouble(currentrecord.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 32:
                        viewCenter.z = ReadDouble(currentrecord.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 16:
                        viewDir.x = ReadDouble(currentrecord.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 26:
                        viewDir.y = ReadDouble(currentrecord.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 36:
                        viewDir.z = ReadDouble(currentrecord.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 17:
                        refpoint.x = ReadDouble(currentrecord.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 27:
                        refpoint.y = ReadDouble(currentrecord.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 37:
                        refpoint.z = ReadDouble(currentrecord.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 51:
                        twistAngle = ReadDouble(currentrecord.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 40:
                        viewSize = ReadDouble(currentrecord.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 42:
                        lensAngle = ReadDouble(currentrecord.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 43:
                        frontclip = ReadDouble(currentrecord.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 281:
                        // A non-numeric or out-of-range value makes int.Parse throw, and the
                        // exception leaves this method.
                        renderMode = int.Parse(currentrecord.ValueStr, NumberStyles.Any);
                        break;

                }
            } while (currentrecord.CodeStr != 0);
            // foundvport keeps its value between calls, so only the first active viewport changes
            // the document.
            if (!foundvport)
            {
                if (isActive)
                {
                    MainDoc.Model.Limits.Empty();
                    MainDoc.Model.Limits.AddPoint(lowbound);
                    MainDoc.Model.Limits.AddPoint(highbound);
                    // Codes 3 and 4 both map to Shade, and 5 and 6 both map to ShadeOn; any code
                    // not listed, such as 9, falls back to Wire2d like 0.
                    switch (renderMode)
                    {
                        case 0:
                            MainDoc.RenderMode = VectorDraw.Render.vdRender.Mode.Wire2d;
                            break;
                        case 1:
                            MainDoc.RenderMode = VectorDraw.Render.vdRender.Mode.Wire3d;
                            break;
                        case 2:
                            MainDoc.RenderMode = VectorDraw.Render.vdRender.Mode.Hide;
                            break;
                        case 3:
                        case 4:
                            MainDoc.RenderMode = VectorDraw.Render.vdRender.Mode.Shade;
                            break;
                        case 5:
                        case 6:
                            MainDoc.RenderMode = VectorDraw.Render.vdRender.Mode.ShadeOn;
                            break;
                        default:
                            MainDoc.RenderMode = VectorDraw.Render.vdRender.Mode.Wire2d;
                            break;

                    }
                    // The steps run in this order: move the target point (codes 17/27/37) to the
                    // origin, align to the view direction, then rotate about Z by the twist, which
                    // is stored in degrees; for example a twist of 90 becomes π/2.
                    Matrix world2View = new Matrix();
                    world2View.TranslateMatrix(-refpoint.x, -refpoint.y, -refpoint.z);
                    world2View.ApplyWCS2ECS(viewDir);
                    world2View.RotateZMatrix(Globals.DegreesToRadians(twistAngle));
                    MainDoc.Model.ViewCenter = viewCenter;
                    MainDoc.Model.World2ViewMatrix = world2View;
                    MainDoc.Model.ViewSize = viewSize;
                    // FocalLength takes the code 42 value only when the view size is positive, so
                    // a zero or missing view size leaves it unchanged.
                    if (viewSize > 0)
                        MainDoc.Model.FocalLength = lensAngle;
                    // The lens angle is the angle whose tangent is half the view size over the
                    // front clip distance; a view size of 10 and front clip of 5 give atan(1) = 45
                    // degrees.
                    if (frontclip > 0)
                        MainDoc.Model.LensAngle = (Math.Atan(viewSize / 2 / frontclip)) * 180 / Math.PI;
                    foundvport = true;

                }
            }
        }
        void AddblockRecord()
        {
            Record currentrecord = CurrentRecord;
            string Handle = "", LayoutHandle = "", LayoutBlock = "", name2 = "";
            do
            {
                ReadCurrentRecord();
                switch (currentrecord.CodeStr)
                {
                    case 5:
                        Handle = currentrecord.ValueStr;
                        break;
                    case 340:
                        LayoutHandle = currentrecord.ValueStr;
                        break;
                    case 2:
                        LayoutBlock = ConvertString(currentrecord.ValueStr);
                        break;

                }
            } while (currentrecord.CodeStr != 0);
            // A record with no code 2 name adds nothing and registers no handle.
            if (LayoutBlock != "")
            {
                // The layout handle of the first *PAPER_SPACE record found while tilemode is still
                // "0" is stored in tilemode.
                if (LayoutBlock.ToUpper().Equals("*PAPER_SPACE") && tilemode == "0")
                    tilemode = LayoutHandle;
                // Names that start with *PAPER_SPACE, such as *Paper_Space0, become layout entries
                // in blockslist holding the layout handle, record handle and name; no block is
                // added to MainDoc.Blocks.
                if (!LayoutBlock.ToUpper().StartsWith("*MODEL_SPACE") && LayoutBlock.ToUpper().StartsWith("*PAPER_SPACE"))
                {
                    blockslist.AddItem(new BlocksTable(checkBlocksorLayout.DXFLauout, LayoutHandle, Handle, LayoutBlock));
                    return;
                }
                else
                {
                    if (!LayoutBlock.ToUpper().StartsWith("*MODEL_SPACE"))
                    {
                        // For anonymous names both forms are kept: *U12 with handle 1F stores
                        // name2 "VD_ANONYM_U12" and LayoutBlock "VD_ANONYM_1F".
                        if (LayoutBlock.StartsWith("*"))
                        {
                            name2 = "VD_ANONYM_" + LayoutBlock.Substring(1, LayoutBlock.Length - 1);
                            LayoutBlock = "VD_ANONYM_" + Handle;
                        }
                        else
                            name2 = LayoutBlock;
                        MainDoc.Blocks.Add(name2);
                        blockslist.AddItem(new BlocksTable(checkBlocksorLayout.DXFBlock, name2, Handle, LayoutBlock));
                        return;
                    }
                    else
                        MainDoc.RegisterObjectHandle(MainDoc.Model, new vdHandle(Handle));
                }
            }
        }
        void Addblock()
        {
            Record currentrecord = CurrentRecord;
            string Handle = "";
            string LayoutBlock = "";
            string xref = "";
            int type = 0;
            bool isxref = false;
            // The block is only attached to MainDoc.Blocks at the end of the else branch below;
            // the model space and layout paths never add it.
            vdBlock block = new vdBlock();
            block.SetUnRegisterDocument(MainDoc);
            block.setDocumentDefaults(); ;
            do
            {
                ReadCurrentRecord();
                switch (currentrecord.CodeStr)
                {
                    case 5:
                        // The handle is registered as soon as it is read, before the name is
                        // known.
                        MainDoc.RegisterObjectHandle(block, new vdHandle(currentrecord.ValueStr));
                        break;
                    case 330:
                        Handle = currentrecord.ValueStr;
                        break;
                    // A model space definition is skipped: records are read up to the next code 0
                    // and the method returns without keeping the block.
                    case 2:
                        LayoutBlock = currentrecord.ValueStr;
                        if (LayoutBlock.ToUpper().Contains("MODEL_SPACE"))
                        {
                            while (currentrecord.CodeStr != 0)
                                ReadCurrentRecord();
                            return;
                        }
                        break;
                    case 3:
                        // Code 3 supplies the name only when no code 2 name has been seen yet.
                        if (LayoutBlock == "")
                            LayoutBlock = currentrecord.ValueStr;
                        if (LayoutBlock.ToUpper().Contains("MODEL_SPACE"))
                        {
                            while (currentrecord.CodeStr != 0)
                                ReadCurrentRecord();
                            return;
                        }
                        break;
                    case 10:
                        block.Origin.x = ReadDouble(currentrecord.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 20:
                        block.Origin.y = ReadDouble(currentrecord.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 30:
                        block.Origin.z = ReadDouble(currentrecord.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 1:
                        xref = currentrecord.ValueStr;
                        break;
                    case 70:
                        type = Int32.Parse(currentrecord.ValueStr, NumberStyles.Any);
                        break;
                    case 1001:
                        // HasXprops is called again each time the current record is still a 1001
                        // application name, so consecutive extended-data groups are all passed to
                        // it before the outer loop tests the record left current.
                        do
                        {
                            HasXprops(block, new double[3], currentrecord, new gPoint());
                        } while (currentrecord.CodeStr == 1001);
                        break;
                }

            } while (currentrecord.CodeStr != 0);
            // A blank name gets a unique generated name with prefix VD_EMPTY_.
            if (LayoutBlock.Trim() == "")
                LayoutBlock = MainDoc.Blocks.getUniqueTableName("VD_EMPTY_");
            block.Name = ConvertString(LayoutBlock);
            // Bit 4 of the code 70 flags marks an external reference; for example 4 or 5 set it,
            // but 2 does not.
            if ((type & 4) == 4)
                isxref = true;
            string blockname = blockslist.SearchList(checkBlocksorLayout.DXFLauout, LayoutBlock, "m_name", "m_handle");
            // The length test guards Substring(0, 12); a definition becomes a layout if blockslist
            // has a layout entry for its unconverted name, or, in files before version 13, if the
            // name starts with *PAPER_SPACE.
            if ((blockname != null) || (version < 13 && LayoutBlock.Length > 11 && LayoutBlock.Substring(0, 12).ToUpper() == "*PAPER_SPACE"))
            {
                vdLayout layout = null;
                // The layout name is looked up by the converted name; with no match the layout is
                // added as "Layout1". Its entities are read into the layout, and the block object
                // is discarded.
                string name = blockslist.SearchList(checkBlocksorLayout.DXFLauout, block.Name, "m_name", "m_handle1");

                if (name == null)
                    layout = MainDoc.LayOuts.Add("Layout1");
                else
                    layout = MainDoc.LayOuts.Add(name);

                // activehandle is set to the layout name before ReadEntities runs.
                activehandle = layout.Name;
                ReadEntities(layout.Entities);
            }
            else
            {
                block.Name = ConvertString(block.Name);
                // In files before version 13, a leading * is replaced by VD_ANONYM_, for example
                // *X3 becomes VD_ANONYM_X3, and a block with that name is added.
                if (version < 13 && block.Name.StartsWith("*"))
                {
                    block.Name = "VD_ANONYM_" + block.Name.Substring(1, block.Name.Length - 1);
                    MainDoc.Blocks.Add(block.Name);
                }
                // External references store only their path; ReadEntities is not called for them.
                if (isxref)
                    block.ExternalReferencePath = xref;
                else
                    ReadEntities(block.Entities);

                // name1 is the VD_ANONYM_ form of a name that still starts with *, such as *D5
                // becoming VD_ANONYM_D5; other names are used unchanged.
                string name1 = block.Name.StartsWith("*") ? "VD_ANONYM_" + block.Name.Substring(1, block.Name.Length - 1) : block.Name;
                // With no owner handle (code 330), name1 is looked up among the block entries from
                // AddblockRecord; if a match is found, the name becomes VD_ANONYM_ plus the
                // returned value.
                if (Handle == "" && block.Name.StartsWith("*"))
                {
                    string name2 = blockslist.SearchList(checkBlocksorLayout.DXFBlock, name1, "m_name", "m_handle1");
                    if (name2 != null)
                        block.Name = "VD_ANONYM_" + name2;
                }
                // A name that still starts with * becomes name1 if there is no owner handle, or
                // VD_ANONYM_ plus the owner handle if there is one.
                if (block.Name.StartsWith("*"))
                {
                    if (Handle == "")
                        block.Name = name1;
                    else
                        block.Name = "VD_ANONYM_" + Handle;
                }
                // The block already stored under name1, such as the one AddblockRecord added for
                // this name, is removed before this filled block is added.
                MainDoc.Blocks.RemoveItem(MainDoc.Blocks.FindName(name1));
                MainDoc.Blocks.AddItem(block);
            }


        }

        #endregion

        #region Entities

        /// <summary>
        /// Passes the string to vdfReader.ConvertString and returns its result.
        /// </summary>
        string ConvertString(string str)
        {
            return vdfReader.ConvertString(str);
        }
        /// <summary>
        /// BYBLOCK, BYLAYER and CONTINUOUS, in any letter case, map to the built-in line types; any
        /// other name returns the existing line type with that name, or adds a new one.
        /// </summary>
        vdLineType ConvertLineType(string penstyle, vdLineTypes linetypes)
        {
            vdLineType lintp = null;
            switch (penstyle.ToUpper())
            {
                case "BYBLOCK":
                    return linetypes.ByBlock;
                case "BYLAYER":
                    return linetypes.ByLayer;
                case "CONTINUOUS":
                    return linetypes.Solid;
            }
            lintp = linetypes.FindName(penstyle);
            if (lintp != null)
                return linetypes.FindName(penstyle);
            return linetypes.Add(penstyle);
        }
        /// <summary>
        /// Swaps 0 and 256 and returns every other value unchanged: 0 gives 256, 256 gives 0, and 7
        /// stays 7.
        /// </summary>
        short fixcolor(short color)
        {
            if (color == 0)
                return 256;
            else if (color == 256)
                return 0;
            return color;
        }


        #endregion
    }
}
