/*
 * Writes hatch pattern data and dimension-override extended data into the DXF output, and counts
 * the objects that size the export progress meter. addpattern turns hatch properties into pattern
 * records, either copying the pattern lines of a named pattern or producing fixed one- or two-line
 * definitions for the built-in fill modes of the _USER pattern, with offsets rotated by the hatch
 * angle. AddOvewriteLeaderValues and addDimOvewriteValues write an ACAD DSTYLE xdata list through
 * adddimovewriteheader, opening it on the first override found and closing it only if it was
 * opened. calcall sums the entities and layouts that SaveDXF passes to the progress meter.
 */
using System;

using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdCollections;
using VectorDraw.DrawElements;
using VectorDraw.Render;
using VectorDraw.Serialize;
using VectorDraw.Geometry;

using vdxf;
namespace talveRia
{
    public partial class vdDXFSAVE
    {
	    /// <summary>
	    /// The name is upper-cased first, so the SOLID and _USER tests ignore case. Code 76 is 1
	    /// for SOLID, 0 for _USER and 2 for anything else. SOLID writes no angle, scale or lines,
	    /// only the seed records at the end.
	    /// </summary>
	    private void addpattern(string name, vdHatchProperties myhatch)
        {
            Matrix matrix = new Matrix();
            name = name.ToUpper();
            AddRecord(75, "0");
            if (name == "SOLID")
                AddRecord(76, "1");
            else if (name == "_USER")
                AddRecord(76, "0");
            else
                AddRecord(76, "2");
            if (name != "SOLID")
            {
                double val;
                // Converts radians to degrees with a fixed pi, so a HatchAngle of 1.5707963 is
                // written as about 90.
                val = myhatch.HatchAngle * 180 / 3.1415926535898;
                AddRecord(52, val);
                AddRecord(41, myhatch.HatchScale);
                if (name != "_USER")
                {
                    int dbl;
                    if (myhatch.FillMode == VdConstFill.VdFillModeDoubleHatch)
                        dbl = 1;
                    else
                        dbl = 0;
                    // For named patterns, pattern lines are written only when FillMode is
                    // VdFillModePattern. Any other fill mode leaves just the angle and scale
                    // records.
                    if (myhatch.FillMode == VdConstFill.VdFillModePattern)
                    {
                        int pllines;
                        pllines = myhatch.HatchPattern.PatternLines.Count;
                        AddRecord(77, dbl.ToString());
                        AddRecord(78, pllines.ToString());
                        // Each pattern line writes its angle in degrees, its origin and its
                        // offset. It then writes either its dash count followed by each dash
                        // length, or a count of 0 when Dashes is null or empty.
                        foreach (grPatternLine pattern in myhatch.HatchPattern.PatternLines)
                        {
                            matrix = new Matrix();
                            matrix.RotateZMatrix(pattern.Angle);
                            gPoint offsetpos = new gPoint(pattern.Offset);
                            val = pattern.Angle * 180 / 3.1415926535898;
                            AddRecord(53, val);
                            AddRecord(43, pattern.Origin.x);
                            AddRecord(44, pattern.Origin.y);
                            AddRecord(45, offsetpos.x);
                            AddRecord(46, offsetpos.y);
                            if ((pattern.Dashes != null) && (pattern.Dashes.Count != 0))
                            {
                                AddRecord(79, pattern.Dashes.Count.ToString());
                                foreach (double dash in pattern.Dashes)
                                {
                                    AddRecord(49, dash);
                                }
                            }
                            else
                            {
                                AddRecord(79, "0");
                            }
                        }
                    }
                }
                else
                {
                    gPoint offsetpos;
                    // The _USER pattern builds its lines from the fill mode. The fixed offset
                    // vectors are rotated around Z by HatchAngle, and the line angles stay at the
                    // listed degrees, except for single and double hatch, which use HatchAngle
                    // itself. Fill modes not handled here write no line records.
                    switch (myhatch.FillMode)
                    {
                        case VdConstFill.VdFillModeHatchBDiagonal:
                            matrix = new Matrix();
                            matrix.RotateZMatrix(myhatch.HatchAngle);
                            offsetpos = new gPoint(-0.21993849322026409, 0.219938493220263, 0);
                            offsetpos = matrix.Transform(offsetpos);
                            AddRecord(77, "0");
                            AddRecord(78, "1");
                            AddRecord(53, 45.0);
                            AddRecord(43, 0.0);
                            AddRecord(44, 0.0);
                            AddRecord(45, offsetpos.x);
                            AddRecord(46, offsetpos.y);
                            AddRecord(79, "0");
                            break;

                        case VdConstFill.VdFillModeHatchCross:
                            matrix = new Matrix();
                            matrix.RotateZMatrix(myhatch.HatchAngle);
                            offsetpos = new gPoint(0, 0.31103999999999999, 0);
                            offsetpos = matrix.Transform(offsetpos);
                            // Cross writes two lines at 0 and 90 degrees, so 77 is 1 and 78 is 2.
                            // The second offset is the first one turned a quarter turn before the
                            // hatch rotation is applied.
                            AddRecord(77, "1");
                            AddRecord(78, "2");
                            AddRecord(53, 0.0);
                            AddRecord(43, 0.0);
                            AddRecord(44, 0.0);
                            AddRecord(45, offsetpos.x);
                            AddRecord(46, offsetpos.y);
                            AddRecord(79, "0");
                            offsetpos = new gPoint(-0.31103999999999999, 0, 0);
                            offsetpos = matrix.Transform(offsetpos);
                            AddRecord(53, 90.0);
                            AddRecord(43, 0.0);
                            AddRecord(44, 0.0);
                            AddRecord(45, offsetpos.x);
                            AddRecord(46, offsetpos.y);
                            AddRecord(79, "0");
                            break;

                        case VdConstFill.VdFillModeHatchDiagCross:
                            matrix = new Matrix();
                            matrix.RotateZMatrix(myhatch.HatchAngle);
                            offsetpos = new gPoint(-0.21993849322026409, 0.219938493220263, 0);
                            offsetpos = matrix.Transform(offsetpos);
                            // Diagonal cross writes two lines at 45 and 135 degrees, each with its
                            // own fixed offset rotated by HatchAngle.
                            AddRecord(77, "1");
                            AddRecord(78, "2");
                            AddRecord(53, 45.0);
                            AddRecord(43, 0.0);
                            AddRecord(44, 0.0);
                            AddRecord(45, offsetpos.x);
                            AddRecord(46, offsetpos.y);
                            offsetpos = new gPoint(-0.219938493220263, -0.2199384932202639, 0);
                            offsetpos = matrix.Transform(offsetpos);
                            AddRecord(79, "0");
                            AddRecord(53, 135.0);
                            AddRecord(43, 0.0);
                            AddRecord(44, 0.0);
                            AddRecord(45, offsetpos.x);
                            AddRecord(46, offsetpos.y);
                            AddRecord(79, "0");
                            break;

                        case VdConstFill.VdFillModeHatchFDiagonal:
                            matrix = new Matrix();
                            matrix.RotateZMatrix(myhatch.HatchAngle);
                            offsetpos = new gPoint(-0.21993849322026231, -0.21993849322026518, 0);
                            offsetpos = matrix.Transform(offsetpos);
                            AddRecord(77, "0");
                            AddRecord(78, "1");
                            AddRecord(53, 135.0);
                            AddRecord(43, 0.0);
                            AddRecord(44, 0.0);
                            AddRecord(45, offsetpos.x);
                            AddRecord(46, offsetpos.y);
                            AddRecord(79, "0");
                            break;

                        case VdConstFill.VdFillModeHatchHorizontal:
                            matrix = new Matrix();
                            matrix.RotateZMatrix(myhatch.HatchAngle);
                            offsetpos = new gPoint(0, 0.31103999999999999, 0);
                            offsetpos = matrix.Transform(offsetpos);
                            AddRecord(77, "0");
                            AddRecord(78, "1");
                            AddRecord(53, 0.0);
                            AddRecord(43, 0.0);
                            AddRecord(44, 0.0);
                            AddRecord(45, offsetpos.x);
                            AddRecord(46, offsetpos.y);
                            AddRecord(79, "0");
                            break;

                        case VdConstFill.VdFillModeHatchVertical:
                            matrix = new Matrix();
                            matrix.RotateZMatrix(myhatch.HatchAngle);
                            offsetpos = new gPoint(-0.31103999999999999, -1.1E-15, 0);
                            offsetpos = matrix.Transform(offsetpos);
                            AddRecord(77, "0");
                            AddRecord(78, "1");
                            AddRecord(53, 90.0);
                            AddRecord(43, 0.0);
                            AddRecord(44, 0.0);
                            AddRecord(45, offsetpos.x);
                            AddRecord(46, offsetpos.y);
                            AddRecord(79, "0");
                            break;

                        case VdConstFill.VdFillModeSingleHatch:
                            matrix = new Matrix();
                            matrix.RotateZMatrix(myhatch.HatchAngle);
                            offsetpos = new gPoint(-1.6383040885779836, 1.1471528727020923, 0);
                            offsetpos = matrix.Transform(offsetpos);
                            AddRecord(77, "0");
                            AddRecord(78, "1");
                            // Single hatch uses the hatch's own angle for the line rather than a
                            // fixed one.
                            val = myhatch.HatchAngle * 180 / 3.1415926535898;
                            AddRecord(53, val);
                            AddRecord(43, 0.0);
                            AddRecord(44, 0.0);
                            AddRecord(45, offsetpos.x);
                            AddRecord(46, offsetpos.y);
                            AddRecord(79, "0");
                            break;

                        case VdConstFill.VdFillModeDoubleHatch:
                            matrix = new Matrix();
                            matrix.RotateZMatrix(myhatch.HatchAngle);
                            offsetpos = new gPoint(0, 1, 0);
                            offsetpos = matrix.Transform(offsetpos);
                            AddRecord(77, "1");
                            AddRecord(78, "2");
                            val = myhatch.HatchAngle * 180 / 3.1415926535898;
                            AddRecord(53, val);
                            AddRecord(43, 0.0);
                            AddRecord(44, 0.0);
                            AddRecord(45, offsetpos.x);
                            AddRecord(46, offsetpos.y);
                            AddRecord(79, "0");
                            offsetpos = new gPoint(-1, 0, 0);
                            offsetpos = matrix.Transform(offsetpos);
                            // The second line is the first plus 90 degrees, so a HatchAngle of
                            // 0.5236 writes 30 and 120. Its offset (-1, 0) is the first offset (0,
                            // 1) turned a quarter turn before the hatch rotation.
                            val = myhatch.HatchAngle * 180 / 3.1415926535898 + 90;
                            AddRecord(53, val);
                            AddRecord(43, 0.0);
                            AddRecord(44, 0.0);
                            AddRecord(45, offsetpos.x);
                            AddRecord(46, offsetpos.y);
                            AddRecord(79, "0");
                            break;
                    }
                }
            }
            // Every pattern, SOLID included, ends with one seed point at the origin.
            AddRecord(98, "1");
            AddRecord(10, 0.0);
            AddRecord(20, 0.0);
        }

        /// <summary>
        /// Opens the DSTYLE override list under the ACAD application. Each caller writes the
        /// matching 1002 "}" once it has written at least one override.
        /// </summary>
        private void adddimovewriteheader()
	    {
            AddRecord(1001, "ACAD");
            AddRecord(1000, "DSTYLE");
            AddRecord(1002, "{");
        }

        /// <summary>
        /// Writes an override only where the leader's value differs from the fixed values 1.0
        /// scale, 0.2 arrow size and 0.09 text gap, or where the text is vertically centered, which
        /// is written as DIMTAD 0. When none of these apply, no xdata is written at all.
        /// </summary>
        private void AddOvewriteLeaderValues(vdLeader mylead)
        {
            bool writespecial = false;
            // Exact floating-point comparisons, so a scale of 1.0000001 already counts as an
            // override.
            if (mylead.ScaleOverall != 1.0)
            {
                if (!writespecial)
                {
                    adddimovewriteheader(); writespecial = true;
                }
                AddRecord(1070, "40");
                AddRecord(1040, mylead.ScaleOverall);
            }
            if (mylead.ArrowSize != 0.2)
            {
                if (!writespecial)
                {
                    adddimovewriteheader(); writespecial = true;
                }
                AddRecord(1070, "41"); //$DIMASZ
                AddRecord(1040, mylead.ArrowSize);
            }
            if (mylead.TextOffset!=0.09)
            {
                if (!writespecial)
                {
                    adddimovewriteheader(); writespecial = true;
                }
                AddRecord(1070, "147"); //$DIMGAP
                AddRecord(1040, mylead.TextOffset);
            }
            //save textisabove property
            if (mylead.TextIsAbove == VdConstDimTextVerJust.DimVerJustCenter)
            {
                if (!writespecial)
                {
                    adddimovewriteheader(); writespecial = true;
                }
                AddRecord(1070, "77"); //$DIMTAD
                AddRecord(1070, "0");
            }
            if (writespecial) AddRecord(1002, "}");
        }
        /// <summary>
        /// Each override that HasOverwritevalue reports is written as a pair: a 1070 holding the
        /// dimension variable's group code, then the value. Reals use 1040, integers, enum-like
        /// values and colors use 1070, the post string uses 1000 and the arrow block uses a 1005
        /// handle. The header is written with the first override found, and the closing brace only
        /// if a header was written.
        /// </summary>
        private void addDimOvewriteValues(vdDimension mydim)
	    {
            bool writespecial = false;
            //$DIMSCALE        40
            if ((mydim.HasOverwritevalue(vdDimension.DimOverWrite.OVERWRITE_SCALEFACTOR)))
            {
                // This is the first check, so the header is written unconditionally when the flag
                // is set.
                adddimovewriteheader(); writespecial = true;
		        AddRecord(1070, "40");
                AddRecord(1040, mydim.ScaleFactor);
            }
            //$DIMASZ          41
            if ((mydim.HasOverwritevalue(vdDimension.DimOverWrite.OVERWRITE_ARROWSZ)))
            {
                if (!writespecial)
                {
                    adddimovewriteheader(); writespecial = true;
                }
                AddRecord(1070, "41");
                AddRecord(1040, mydim.ArrowSize);
            }
            //$DIMTXT         140
            if ((mydim.HasOverwritevalue(vdDimension.DimOverWrite.OVERWRITE_TEXTHEIGHT)))
            {
                if (!writespecial)
                {
                    adddimovewriteheader(); writespecial = true;
                }
                AddRecord(1070, "140");
                AddRecord(1040, mydim.TextHeight);
            }
            //$DIMGAP         147
            if ((mydim.HasOverwritevalue(vdDimension.DimOverWrite.OVERWRITE_TEXTDIST)))
            {
                if (!writespecial)
                {
                    adddimovewriteheader(); writespecial = true;
                }
                AddRecord(1070, "147");
                AddRecord(1040, mydim.TextDist);
            }
            //$DIMTIH        280
            if ((mydim.HasOverwritevalue(vdDimension.DimOverWrite.OVERWRITE_TEXTHORROTATION)))
            {
                if (!writespecial)
                {
                    adddimovewriteheader(); writespecial = true;
                }
                AddRecord(1070, "280");
                // GetHashCode supplies the integer written for this value.
                AddRecord(1070, mydim.TextHorRotation.GetHashCode().ToString());
            }
            //$DIMTAD   77
            if ((mydim.HasOverwritevalue(vdDimension.DimOverWrite.OVERWRITE_TEXTVERJUST)))
            {
                if (!writespecial)
                {
                    adddimovewriteheader(); writespecial = true;
                }
                AddRecord(1070, "77");
                AddRecord(1070, mydim.TextVerJust.GetHashCode().ToString());
            }
            //$DIMTOH        73
            if ((mydim.HasOverwritevalue(vdDimension.DimOverWrite.OVERWRITE_TEXTLINEALIGNED)))
            {
                if (!writespecial)
                {
                    adddimovewriteheader(); writespecial = true;
                }
                AddRecord(1070, "73");
                AddRecord(1070, mydim.TextHorRotation.GetHashCode().ToString());
            }
            //$DIMCLRT       178
            if ((mydim.HasOverwritevalue(vdDimension.DimOverWrite.OVERWRITE_TEXTCOLOR)))
            {
                if (!writespecial)
                {
                    adddimovewriteheader(); writespecial = true;
                }
                AddRecord(1070, "178");
                AddRecord(1070, fixColor(mydim.TextColor));
            }
            //$DIMCLRE       177 
            if ((mydim.HasOverwritevalue(vdDimension.DimOverWrite.OVERWRITE_EXTLINECOLOR)))
            {
                if (!writespecial)
                {
                    adddimovewriteheader(); writespecial = true;
                }
                AddRecord(1070, "177");
                AddRecord(1070, fixColor(mydim.ExtLineColor));
            }
            //$DIMEXE       44
            if ((mydim.HasOverwritevalue(vdDimension.DimOverWrite.OVERWRITE_EXTLINE1POINTDIST)))
            {
                if (!writespecial)
                {
                    adddimovewriteheader(); writespecial = true;
                }
                AddRecord(1070, "44");
                AddRecord(1040, mydim.ExtLineDist1);
            }
            //$DIME 42
            if ((mydim.HasOverwritevalue(vdDimension.DimOverWrite.OVERWRITE_EXTLINE2POINTDIST)))
            {
                if (!writespecial)
                {
                    adddimovewriteheader(); writespecial = true;
                }
                AddRecord(1070, "42");
                AddRecord(1040, mydim.ExtLineDist2);
            }
            //$DIMSE1 75
            //$DIMSE2 76
            // i can not define different visibility on the extension lines
            if ((mydim.HasOverwritevalue(vdDimension.DimOverWrite.OVERWRITE_EXTLINEVISIBLE)))
            {
                if (!writespecial)
                {
                    adddimovewriteheader(); writespecial = true;
                }
                // The single ExtLineVisible value is written for both codes 75 and 76.
                AddRecord(1070, "75");
                AddRecord(1070, mydim.ExtLineVisible.GetHashCode().ToString());

                AddRecord(1070, "76");
                AddRecord(1070, mydim.ExtLineVisible.GetHashCode().ToString());
            }
            //$DIMDEC 271
            //$DIMTDEC 272
            if ((mydim.HasOverwritevalue(vdDimension.DimOverWrite.OVERWRITE_ANGLEDECIMALPRECISION)))
            {
                if (!writespecial)
                {
                    adddimovewriteheader(); writespecial = true;
                }
                // The same DecimalPrecision is written under both 271 and 272.
                AddRecord(1070, "271");
                AddRecord(1070, mydim.DecimalPrecision.ToString());

                AddRecord(1070, "272");
                AddRecord(1070, mydim.DecimalPrecision.ToString());
            }
            //$DIMLFAC 144
            if ((mydim.HasOverwritevalue(vdDimension.DimOverWrite.OVERWRITE_DISTSCALEFACTOR)))
            {
                if (!writespecial)
                {
                    adddimovewriteheader(); writespecial = true;
                }
                AddRecord(1070, "144");
                AddRecord(1040, mydim.LinearScaleFactor);
            }
            //$DIMLWD 282
            if ((mydim.HasOverwritevalue(vdDimension.DimOverWrite.OVERWRITE_LINEVISIBLE)))
            {
                if (!writespecial)
                {
                    adddimovewriteheader(); writespecial = true;
                }
                AddRecord(1070, "282");
                AddRecord(1070, mydim.LineIsInvisible.GetHashCode().ToString());
            }
            //$DIMLUNIT 277
            if ((mydim.HasOverwritevalue(vdDimension.DimOverWrite.OVERWRITE_UNITS)))
            {
                if (!writespecial)
                {
                    adddimovewriteheader(); writespecial = true;
                }
                AddRecord(1070, "277");
                AddRecord(1070, mydim.DimLunit.GetHashCode().ToString());
            }
            //$DIMAUNIT 275
            if ((mydim.HasOverwritevalue(vdDimension.DimOverWrite.OVERWRITE_ANGLEUNITS)))
            {
                if (!writespecial)
                {
                    adddimovewriteheader(); writespecial = true;
                }
                AddRecord(1070, "275");
                AddRecord(1070, mydim.DimAunit.GetHashCode().ToString());
            }
            //$DIMADEC 179
            if ((mydim.HasOverwritevalue(vdDimension.DimOverWrite.OVERWRITE_ANGLEDECIMALPRECISION)))
            {
                if (!writespecial)
                {
                    adddimovewriteheader(); writespecial = true;
                }
                AddRecord(1070, "179");
                AddRecord(1070, mydim.DimAdec.ToString());
            }
            //$DIMTOL 71
            if ((mydim.HasOverwritevalue(vdDimension.DimOverWrite.OVERWRITE_TOLERANCE)))
            {
                if (!writespecial)
                {
                    adddimovewriteheader(); writespecial = true;
                }
                AddRecord(1070, "71");
                AddRecord(1070, mydim.DimTol.GetHashCode().ToString());
            }
            //$DIMTP 47
            if ((mydim.HasOverwritevalue(vdDimension.DimOverWrite.OVERWRITE_TOLERANCEPOS)))
            {
                if (!writespecial)
                {
                    adddimovewriteheader(); writespecial = true;
                }
                AddRecord(1070, "47");
                AddRecord(1040, mydim.DimTp);
            }
            //$DIMTM 48
            if ((mydim.HasOverwritevalue(vdDimension.DimOverWrite.OVERWRITE_TOLERANCENEG)))
            {
                if (!writespecial)
                {
                    adddimovewriteheader(); writespecial = true;
                }
                AddRecord(1070, "48");
                AddRecord(1040, mydim.DimTm);
            }
            //$DIMZIN 78, 284
            if ((mydim.HasOverwritevalue(vdDimension.DimOverWrite.OVERWRITE_SUPRESSZEROES)))
            {
                if (!writespecial)
                {
                    adddimovewriteheader(); writespecial = true;
                }
                AddRecord(1070, "78");
                // The same DimZin value is written under both 78 and 284.
                AddRecord(1070, mydim.DimZin.GetHashCode().ToString());
                AddRecord(1070, "284");
                AddRecord(1070, mydim.DimZin.GetHashCode().ToString());
            }
            //$DIMAZIN 79
            if ((mydim.HasOverwritevalue(vdDimension.DimOverWrite.OVERWRITE_SUPRESSANGLEZERO)))
            {
                if (!writespecial)
                {
                    adddimovewriteheader(); writespecial = true;
                }
                AddRecord(1070, "79");
                AddRecord(1070, mydim.DimaZin.GetHashCode().ToString());
            }
            //$DIMPOST 3, 7
            if ((mydim.HasOverwritevalue(vdDimension.DimOverWrite.OVERWRITE_POSTSTRING)))
            {
                if (!writespecial)
                {
                    adddimovewriteheader(); writespecial = true;
                }
                AddRecord(1070, "3");
                // The post string goes out as a 1000 string value, not a number.
                AddRecord(1000, mydim.PostString);
            }
            //$DIMCLRD 176
            if ((mydim.HasOverwritevalue(vdDimension.DimOverWrite.OVERWRITE_LINECOLOR)))
            {
                if (!writespecial)
                {
                    adddimovewriteheader(); writespecial = true;
                }
                AddRecord(1070, "176");
                AddRecord(1070, fixColor(mydim.PenColor));
            }
            //$DIMBLK    342
            if ((mydim.HasOverwritevalue(vdDimension.DimOverWrite.OVERWRITE_ARROWBLOCK)) && (mydim.ArrowBlock != null))
            {
                if (!writespecial)
                {
                    adddimovewriteheader(); writespecial = true;
                }

                AddRecord(1070, "342");
                string handle;
                handle = BlockHandles.FindHandleFromBlockTable(mydim.ArrowBlock.Name);
                // When the block table lookup returns an empty string, the handle of the
                // VDDIM_NONE block is used instead.
                if (handle == "")
                    handle = BlockHandles.FindHandleFromBlockTable("VDDIM_NONE");

                AddRecord(1005, handle);
            }
            if (writespecial) AddRecord(1002, "}");
	    }

        /// <summary>
        /// Counts the units of work for the export progress meter. For example, 100 model entities,
        /// one non-xref block with 10 live entities and two layouts with 3 and 4 give 100 + 10 + 7
        /// + 5 + 2 = 124.
        /// </summary>
        private long calcall()
        {
            long totalobjects = 0;
            // The model entity count includes every item in the collection. Blocks and layouts
            // count only non-deleted entities, and xref blocks are left out.
            totalobjects += MainDoc.Model.Entities.Count;
            foreach (vdBlock Block in MainDoc.Blocks)
            {
                if (!Block.IsXref)
                {
                    totalobjects += Block.Entities.GetNotDeletedItems().Length;
                }
            }
            foreach (vdLayout ALayout in MainDoc.LayOuts)
            {
                totalobjects += ALayout.Entities.GetNotDeletedItems().Length;
            }
            // A fixed 5 is added, then one more for each non-deleted layout.
            totalobjects += 5;
            totalobjects += MainDoc.LayOuts.GetNotDeletedItems().Length;
            return totalobjects;
        }
    }
}
