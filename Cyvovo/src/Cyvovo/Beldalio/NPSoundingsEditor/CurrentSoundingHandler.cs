/*
 * Binds the currently selected sounding's DataSet tables to the main form's DevExpress grids and
 * card views, and keeps a derived PAATTYMISSYV value in step with edits. Setting SelectedSounding
 * detaches row-change handlers from the previous sounding's tables, resolves the new type's table
 * names, loads the DataSet on first use, refreshes every panel, then attaches handlers to the new
 * tables. The handlers recompute PAATTYMISSYV from measurement or pipe data and redraw the
 * diagram. The static helpers read column definitions from SO_COLS_DEF and lookup values from
 * SO_COLS_DATA. They bind a DataView, and then set captions, read-only state, visibility, tooltips
 * and editors (masks, lookups, combos) for each defined column.
 */
using System;
using System.Data;
using System.ComponentModel;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors.Repository;
using System.Windows.Forms;
using Cyvovo.Beldalio.NPSoundings.Common;


namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    /// <summary>
    /// Holds one selection at a time: the table names in the fields below always belong to
    /// currentSounding, and the setter is the only place that changes them.
    /// </summary>
    public class CurrentSoundingHandler
    {

        private DataHandler dh;
        private MainForm mForm;
        /// <summary>
        /// The tag object owns its SoundingDataSet and the DataSetHasEventHandlers flag, so a
        /// sounding selected again keeps its loaded data and is not subscribed twice.
        /// </summary>
        private SoundingTreeTagObject currentSounding;
        private DataSet ds;

        /// <summary>
        /// Pass straight through to the form's measurement grid, so callers see whatever control
        /// the form currently holds.
        /// </summary>
        public GridControl MeteringGridControl { get { return mForm.gridControlMeasure; } }
        public GridView MeteringGridView { get { return mForm.gridViewMeasure; } }
        public string SelectedMeasurementTable { get { return meteringTable; } }
        public DataSet DataSet { get { return ds; } set { ds = value; } }
        private string snr { get { return mForm.lastSnr; } }
        private string project { get { return mForm.lastProject; } }

        /// <summary>
        /// Lower-cased SoundingType, used as the key into the selector's Measurements and Soundings
        /// maps and as the input to DisplayTimeDiagram.
        /// </summary>
        private string soundingType = "";
        private string soundingTable = "";
        private string meteringTable = "";

        public CurrentSoundingHandler(MainForm mf, DataHandler dataHandler)
        {
            dh = dataHandler;
            mForm = mf;
        }

        /// <summary>
        /// Switching selection runs in a fixed order: unhook the old tables, swap the sounding and
        /// table names, load data if needed, redraw all panels, then hook the new tables.
        /// </summary>
        public SoundingTreeTagObject SelectedSounding
        {
            get
            {
                return currentSounding;
            }
            set
            {
                //If we have an old sounding Data Set with event hadlers, then remove there event handlers
                if ((currentSounding != null) && (currentSounding.HasSoundingDataSet) && (currentSounding.DataSetHasEventHandlers))
                {
                    // soundingTable still holds the previous sounding's table name here, because
                    // it is only reassigned below; detaching must happen before that reassignment.
                    if (currentSounding.SoundingDataSet.Tables.Contains(soundingTable))
                    {
                        // Removing a freshly created delegate works because delegates compare
                        // equal when their target and method match, so this removes the one added
                        // when the sounding was selected.
                        currentSounding.SoundingDataSet.Tables[soundingTable].RowChanged -= new DataRowChangeEventHandler(Sounding_RowChanged);
                        currentSounding.SoundingDataSet.Tables[soundingTable].RowDeleted -= new DataRowChangeEventHandler(Sounding_RowChanged);
                    }
                    foreach (DataTable dt in currentSounding.SoundingDataSet.Tables)
                    {
                        if (dt.TableName.EndsWith("_MEASURE"))
                        {
                            dt.RowChanged -= new DataRowChangeEventHandler(Measure_RowChanged);
                            dt.RowDeleted -= new DataRowChangeEventHandler(Measure_RowChanged);

                            // The same name test is used when subscribing, so only tables that
                            // received the water-graph handler have it removed.
                            if (DisplayTimeDiagram(dt.TableName))
                            {
                                dt.RowChanged -= new DataRowChangeEventHandler(WaterGraph_RowChanged);
                            }
                        }
                    }
                    // Clearing the flag lets the subscription block run again if this sounding is
                    // selected later.
                    currentSounding.DataSetHasEventHandlers = false;
                }

                currentSounding = value;
                if(value != null)
                {
                    // An unknown SoundingType makes these dictionary lookups throw before any
                    // panel is redrawn.
                    soundingType = value.SoundingType.ToLower();
                    meteringTable = dh.soundingTypeSelector.Measurements[soundingType];
                    soundingTable = dh.soundingTypeSelector.Soundings[soundingType];
                } else
                {
                    soundingTable = "";
                    meteringTable = "";
                    soundingTable = "";
                }

                // Loads the DataSet only on first selection; later selections reuse the cached
                // SoundingDataSet on the tag object.
                if ((currentSounding != null) && (!currentSounding.HasSoundingDataSet))
                {
                    currentSounding.SoundingDataSet = dh.dbAction.GetSoundingDataSet(currentSounding, currentSounding.Parent.Parent.ProjectName, currentSounding.Parent.LocationName, currentSounding.SoundingType);
                }

                // ShowWaterGraph runs after ShowLabor, so when both tabs apply, the water-graph
                // tab ends up selected.
                ShowSounding();
                ShowMetering();
                ShowLabor();
                ShowWaterGraph();
                dh.guiOp.ShowDiagram();

                // Handlers are attached only after the grids are populated, so the panel refresh
                // above raises no recalculation.
                if ((currentSounding != null) && (!currentSounding.DataSetHasEventHandlers))
                {
                    if (currentSounding.SoundingDataSet.Tables.Contains(soundingTable))
                    {
                        currentSounding.SoundingDataSet.Tables[soundingTable].RowChanged += new DataRowChangeEventHandler(Sounding_RowChanged);
                    }
                    foreach (DataTable dt in currentSounding.SoundingDataSet.Tables)
                    {
                        if (dt.TableName.EndsWith("_MEASURE"))
                        {
                            dt.RowChanged += new DataRowChangeEventHandler(Measure_RowChanged);
                            dt.RowDeleted += new DataRowChangeEventHandler(Measure_RowChanged);

                            if (DisplayTimeDiagram(dt.TableName))
                            {
                                dt.RowChanged += new DataRowChangeEventHandler(WaterGraph_RowChanged);
                            }
                        }
                    }
                    currentSounding.DataSetHasEventHandlers = true;
                }
            }
        }


        /// <summary>
        /// Rewrites PAATTYMISSYV in the first sounding row from the measurement table named by
        /// meteringTable, whichever _MEASURE table raised the event. Nothing is written unless the
        /// sounding table exists with at least one row and the measurement table exists.
        /// </summary>
        private void Measure_RowChanged(Object sender, DataRowChangeEventArgs e)
        {
            if ((currentSounding.SoundingDataSet != null) && (currentSounding.SoundingDataSet.Tables.Contains(soundingTable)) && (currentSounding.SoundingDataSet.Tables[soundingTable].Rows.Count > 0))
            {
                DataTable dtSounding = currentSounding.SoundingDataSet.Tables[soundingTable];

                if (currentSounding.SoundingDataSet.Tables.Contains(meteringTable))
                {
                    decimal syvyys = 0;

                    // With no measurement rows, or with neither a SYVYYS nor a TASO column, syvyys
                    // stays 0, and 0 is written to PAATTYMISSYV.
                    if (currentSounding.SoundingDataSet.Tables[meteringTable].Rows.Count > 0)
                    {
                        DataTable dtMeasure = currentSounding.SoundingDataSet.Tables[meteringTable];

                        if (dtMeasure.Columns.Contains("SYVYYS"))
                        {
                            // After an ascending sort the last row holds the largest SYVYYS, for
                            // example 3.2 from rows 1.5 and 3.2.
                            DataRow[] drm = dtMeasure.Select("", "syvyys ASC", DataViewRowState.CurrentRows);

                            DataRow drm_last = drm.Length > 0 ? drm[drm.Length - 1] : null;
                            syvyys = drm_last == null ? 0 : NpConverter.StringToDecimal(drm_last["SYVYYS"].ToString());

                            //IF EXISTS SYVYYS2 CHECK IF ITS GREATER FROM SYVYYS 
                            if (dtMeasure.Columns.Contains("SYVYYS2"))
                            {
                                // Rows with a null SYVYYS2 are filtered out; if the largest
                                // SYVYYS2 is 4.0 and SYVYYS gave 3.2, 4.0 is used.
                                DataRow[] drms = dtMeasure.Select("SYVYYS2 IS NOT NULL", "SYVYYS2 ASC", DataViewRowState.CurrentRows);

                                if (drms.Length > 0)
                                {
                                    decimal syvyys2 = 0.0m;
                                    DataRow drm_lasts = drms[drms.Length - 1];
                                    syvyys2 = NpConverter.StringToDecimal(drm_lasts["SYVYYS2"].ToString());

                                    if (syvyys2 > syvyys)
                                    {
                                        syvyys = syvyys2;
                                    }

                                }
                            }
                        }
                        else if (dtMeasure.Columns.Contains("TASO"))
                        {
                            // With only a TASO column, the value comes from the lowest TASO row,
                            // measured down from the parent's ZKOORD.
                            DataRow[] drm = dtMeasure.Select("", "taso ASC", DataViewRowState.CurrentRows);
                            DataRow drm_first = drm.Length > 0 ? drm[0] : null;
                            if (drm_first == null)
                            {
                                syvyys = 0;
                            }
                            else if (NpConverter.StringToDouble(drm_first["TASO"].ToString()) < -999)
                            {
                                // A lowest TASO below -999 is stored as this fixed value instead
                                // of a computed difference.
                                syvyys = 999999.99m;
                            }
                            else
                            {
                                // For example, ZKOORD 100.5 and a lowest TASO of 88.0 give 12.5.
                                syvyys = NpConverter.StringToDecimal(SelectedSounding.Parent.DataRow["ZKOORD"].ToString()) - NpConverter.StringToDecimal(drm_first["TASO"].ToString());
                            }
                        }
                    }

                    if (dtSounding.Columns.Contains("PAATTYMISSYV"))
                    {
                        // Writing this field raises RowChanged on the sounding table, which runs
                        // Sounding_RowChanged while a sounding is selected.
                        dtSounding.Rows[0]["PAATTYMISSYV"] = syvyys;
                    }
                }
            }
            // The diagram is redrawn on every measurement change, including changes that wrote
            // nothing.
            dh.guiOp.ShowDiagram();
        }

        /// <summary>
        /// Derives PAATTYMISSYV from the first sounding row. With a PUTKENALAPKORKO column it uses
        /// the pipe value against ZKOORD; otherwise it uses the lowest TASO, and only when a tilt
        /// is set. In both cases a tilt on the listed table types corrects the length.
        /// </summary>
        private void Sounding_RowChanged(Object sender, DataRowChangeEventArgs e)
        {
            if ((currentSounding.SoundingDataSet != null) && (currentSounding.SoundingDataSet.Tables.Contains(soundingTable)) && (currentSounding.SoundingDataSet.Tables[soundingTable].Rows.Count > 0))
            {
                DataTable dtSounding = currentSounding.SoundingDataSet.Tables[soundingTable];

                if (currentSounding.SoundingDataSet.Tables.Contains(meteringTable))
                {
                    decimal subjectDepth = 0;

                    if (dtSounding.Columns.Contains("PUTKENALAPKORKO"))
                    {
                        //PUTKENALAPKORKO
                        if (!dtSounding.Rows[0].IsNull("PUTKENALAPKORKO"))
                        {
                            subjectDepth = Convert.ToDecimal(dtSounding.Rows[0]["PUTKENALAPKORKO"].ToString());
                            decimal repository = Convert.ToDecimal(currentSounding.Parent.DataRow["ZKOORD"].ToString());
                        
                            // The absolute difference makes the result independent of which value
                            // is higher: ZKOORD 100 and PUTKENALAPKORKO 94 give 6.
                            subjectDepth = Math.Abs(repository - subjectDepth);

                            if (!dtSounding.Rows[0].IsNull("PYSTYKULMA"))
                            {
                                if (dtSounding.TableName.Contains("VP_") || dtSounding.TableName.Contains("VPK_") || dtSounding.TableName.Contains("VK_") || dtSounding.TableName.Contains("VO_"))
                                {
                                    decimal tilt = Convert.ToDecimal(dtSounding.Rows[0]["PYSTYKULMA"].ToString());

                                    if (tilt != 0)
                                    {
                                        // Converts the vertical difference to a length along a
                                        // tilted line using the tilt in degrees, rounded to three
                                        // decimals: 6 at tilt 60 gives 6 / 0.866 = 6.928, and tilt
                                        // 90 leaves it unchanged.
                                        subjectDepth = Math.Round((subjectDepth / (decimal)Math.Sin((double)tilt * (Math.PI / 180))), 3);
                                    }
                                }
                            }
                            // The value is written only when it is null or differs. The write
                            // raises this handler again, and the check stops repeated writes once
                            // the stored value matches.
                            if (dtSounding.Columns.Contains("PAATTYMISSYV") && (dtSounding.Rows[0].IsNull("PAATTYMISSYV") || !(NpConverter.Eq(NpConverter.StringToDecimal(dtSounding.Rows[0]["PAATTYMISSYV"].ToString()), subjectDepth))))
                            {
                                dtSounding.Rows[0]["PAATTYMISSYV"] = subjectDepth;
                            }
                        }
                    }
                    else
                    {
                        // Without a PUTKENALAPKORKO column, the value is taken from the
                        // measurement levels, and only when PYSTYKULMA is set and non-zero; HV_
                        // tables are included here but not in the branch above.
                        if (!dtSounding.Rows[0].IsNull("PYSTYKULMA"))
                        {
                            if (dtSounding.TableName.Contains("VP_") || dtSounding.TableName.Contains("VPK_") || dtSounding.TableName.Contains("VK_") || dtSounding.TableName.Contains("VO_") || dtSounding.TableName.Contains("HV_"))
                            {
                                subjectDepth = NpConverter.StringToDecimal(dtSounding.Rows[0]["PAATTYMISSYV"].ToString());

                                decimal tilt = Convert.ToDecimal(dtSounding.Rows[0]["PYSTYKULMA"].ToString());
                                if (tilt != 0)
                                {
                                    DataTable dtMeasure = currentSounding.SoundingDataSet.Tables[meteringTable];
                                    if (dtMeasure.Select("", "", DataViewRowState.CurrentRows).Length > 0 && dtMeasure.Columns.Contains("TASO"))
                                    {

                                        DataRow[] drm = dtMeasure.Select("", "taso ASC", DataViewRowState.CurrentRows);

                                        DataRow drm_first = drm[0];
                                        // When the lowest TASO is below -999, subjectDepth is set,
                                        // but nothing is written back to PAATTYMISSYV in this
                                        // path.
                                        if (NpConverter.StringToDouble(drm_first["TASO"].ToString()) < -999)
                                        {
                                            subjectDepth = 999999.99m;
                                        }
                                        else
                                        {
                                            // Same level difference as in Measure_RowChanged,
                                            // followed by the tilt correction, for example 12.5 at
                                            // tilt 30 giving 25.000.
                                            subjectDepth = Convert.ToDecimal(SelectedSounding.Parent.DataRow["ZKOORD"].ToString()) - NpConverter.StringToDecimal(drm_first["TASO"].ToString());

                                            if (tilt != 0)
                                            {
                                                subjectDepth = Math.Round((subjectDepth / (decimal)Math.Sin((double)tilt * (Math.PI / 180))), 3);
                                            }


                                            if (dtSounding.Rows[0].IsNull("PAATTYMISSYV") || !(NpConverter.Eq(NpConverter.StringToDecimal(dtSounding.Rows[0]["PAATTYMISSYV"].ToString()), subjectDepth)))
                                            {
                                                dtSounding.Rows[0]["PAATTYMISSYV"] = subjectDepth;
                                            }



                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            dh.guiOp.ShowDiagram();
        }

        private void WaterGraph_RowChanged(Object sender, DataRowChangeEventArgs e)
        {
            ShowWaterGraph();
        }

        /// <summary>
        /// Returns the focused measurement row's LABOR display text, or null when the grid has no
        /// LABOR column. It opens that code in the grain-size editor only when the text is
        /// non-empty.
        /// </summary>
        public string UpdateLaborGraph()
        {
            string graincode = null;

            if (mForm.gridViewMeasure.Columns.ColumnByFieldName("LABOR") != null)
            {
                graincode = mForm.gridViewMeasure.GetFocusedRowCellDisplayText("LABOR");
            }
            if (!string.IsNullOrEmpty(graincode))
            {
                mForm.editGrainity1.SelectGrainity(mForm.lastProject, graincode, dh.currentSoundingHandler.SelectedSounding.SoundingDataSet, mForm.editingActive);
            }

            return graincode;
        }

        /// <summary>
        /// The grain-size tab is shown exactly when the measurement grid has a LABOR column, and it
        /// becomes the selected tab only when the focused row has a code.
        /// </summary>
        private void ShowLabor()
        {
            string graincode = UpdateLaborGraph();
            if (mForm.gridViewMeasure.Columns.ColumnByFieldName("LABOR") != null)
            {
                mForm.soundingSubTabGrainity.PageVisible = true;
            }
            else
            {
                mForm.soundingSubTabGrainity.PageVisible = false;
            }
            if (!string.IsNullOrEmpty(graincode))
            {
                mForm.soundingSubTabControl.SelectedTabPage = mForm.soundingSubTabGrainity;
            }
        }

        /// <summary>
        /// Decides from the first two characters, case-insensitively: "VP_MEASURE" gives "vp" and
        /// returns true, while null, empty or one-character names return false.
        /// </summary>
        private bool DisplayTimeDiagram(string tableName)
        {
            // Currently displaying time diagram to all non-standard tables.
            if (string.IsNullOrEmpty(tableName) || tableName.Length < 2)
            {
                return false;
            }
            else
            {
                string s = tableName.Substring(0, 2).ToLower();
                if (s == "vp" || s == "vo" || s == "hv" || s == "pm")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Called with the lower-cased sounding type. When the time diagram applies, it shows and
        /// selects the water-graph tab; otherwise it hides the tab.
        /// </summary>
        private void ShowWaterGraph()
        {
            if (DisplayTimeDiagram(soundingType))
            {
                mForm.soundingSubTabWaterGraph.PageVisible = true;
                string lastUp = "";
                // Whatever text the call leaves in lastUp becomes the tab caption, and an empty
                // string leaves the caption empty.
                dh.guiOp.ShowWaterGraph(ref lastUp);
                mForm.soundingSubTabWaterGraph.Text = lastUp;

                mForm.soundingSubTabControl.SelectedTabPage = mForm.soundingSubTabWaterGraph;
            }
            else
            {
                mForm.soundingSubTabWaterGraph.PageVisible = false;
            }
        }

        public string SelectedSoundingTable
        {
            get { return soundingTable; }
        }

        /// <summary>
        /// Fills the sounding card, the common card, the transaction grid and the key/value card,
        /// then hides bookkeeping columns and sets the breadcrumb and last-updated labels. With no
        /// selection, it clears all of them and returns.
        /// </summary>
        private void ShowSounding()
        {
            if (currentSounding == null)
            {
                // Selected sounding is null
                mForm.cardViewSoundingRow.Columns.Clear();
                mForm.cardViewSoundingCommon.Columns.Clear();
                mForm.cardViewSoundingCommon2.Columns.Clear();
                mForm.soundingTxControl1.gridViewSoundingTx.Columns.Clear();
                mForm.labelDrillingLastUpdated.Text = "";
                mForm.labelDrillingsBreadcrumb.Text = "";

                return;
            }

            // Sounding table:
            SetDataToGridControlWithCardView(mForm.gridControlSoundingRow, mForm.cardViewSoundingRow, 
                currentSounding.SoundingDataSet, soundingTable);

            // Common table:
            SetDataToGridControlWithCardView(mForm.gridControlSoundingCommon, mForm.cardViewSoundingCommon, 
                currentSounding.SoundingDataSet, "SO_ALLCOMMON");
            // The transaction grid takes its column definitions from the selector's DataSet, while
            // the two card views above read them from mForm.mainDs.
            SetDataToGridControl(mForm.soundingTxControl1.gridControlSoundingTx, 
                mForm.soundingTxControl1.gridViewSoundingTx, 
                currentSounding.SoundingDataSet, 
                "SO_ALLCOMMON2", dh.soundingTypeSelector);
            // Do not hide columns: KOMMENTIT - Kommentti,  TYOTUNN - Työtunnus3 because they contain useful info
            mForm.soundingTxControl1.DoFormatting();


            // Must run after the sounding is set, because it reads SO_ALLCOMMON2 from
            // currentSounding without a null check.
            SetCommon2DataToCardView();

            // These indexers assume every sounding table defines SNR, PROJEKTI, LOPER and LDATE;
            // TTLAJI is optional and is checked first.
            mForm.cardViewSoundingRow.Columns["SNR"].Visible = false;
            mForm.cardViewSoundingRow.Columns["PROJEKTI"].Visible = false;

            if (mForm.cardViewSoundingRow.Columns.ColumnByFieldName("TTLAJI") != null)
            {
                mForm.cardViewSoundingRow.Columns["TTLAJI"].Visible = true;
            }

            mForm.cardViewSoundingRow.Columns["LOPER"].Visible = false;
            mForm.cardViewSoundingRow.Columns["LDATE"].Visible = false;

            // The label lookup uses SoundingType as stored, not the lower-cased key used for the
            // table maps.
            mForm.labelDrillingsBreadcrumb.Text = string.Format(
                "{0} > {1} > {2}", 
                mForm.lastProject, 
                mForm.lastSnr, 
                dh.soundingTypeSelector.Labels[currentSounding.SoundingType]
            );

            // LDATE and LOPER are hidden above but still bound, so their display text can be read
            // from the focused card.
            mForm.labelDrillingLastUpdated.Text = string.Format(
                "Tietoja päivitetty: {0} ({1})", 
                mForm.cardViewSoundingRow.GetFocusedRowCellDisplayText("LDATE"),
                mForm.cardViewSoundingRow.GetFocusedRowCellDisplayText("LOPER")
            );
            dh.enable.BoldProperTxButton();
        }


        /// <summary>
        /// Resolves the table by name. A name missing from the DataSet yields null, which then
        /// fails when dt.TableName is read.
        /// </summary>
        public static void SetDataToGridControl(GridControl gc, ColumnView cv, DataSet soundingDataSet, string dataTableName, SoundingTypeSelector sts)
        {
            SetDataToGridControl(gc, cv, soundingDataSet.Tables[dataTableName], sts);
        }

        /// <summary>
        /// Only columns with a row in SO_COLS_DEF for this table are formatted, in CORDER order.
        /// </summary>
        public static void SetDataToGridControl(GridControl gc, ColumnView cv, DataTable dt, SoundingTypeSelector sts)
        {
            // Get columns allowed for datatable used for this gridcontrol
            DataRow[] drs = sts.DataSet.Tables["SO_COLS_DEF"].Select("SO_TYPE = '" + dt.TableName + "'", "CORDER ASC");

            // Filling must come first: PopulateColumns recreates the view's columns, and the
            // formatting step then sets captions and editors on them.
            FillGridControl(drs, dt, gc, sts);
            FormatGridData(gc, cv, drs, sts);
        }

        /// <summary>
        /// Instance variant that reads column definitions from the form's main DataSet rather than
        /// the selector's.
        /// </summary>
        private void SetDataToGridControlWithCardView(GridControl gc, CardView cv, DataSet soundingDataSet, 
            string dsTable)
        {
            DataRow[] drs = mForm.mainDs.Tables["SO_COLS_DEF"].Select("SO_TYPE = '" + dsTable + "'", 
                "CORDER ASC");

            FillGridControl(drs, soundingDataSet.Tables[dsTable], gc, dh.soundingTypeSelector);
            FormatGridData(gc, cv, drs, mForm.mainDs);

        }

        /// <summary>
        /// Turns the key/value rows of SO_ALLCOMMON2 into a single-row table with one column per
        /// row, ordered by SORDER. For example, SORDER 3 with KEYTXT "X" becomes column "3.X"
        /// holding TEXTROW.
        /// </summary>
        private void SetCommon2DataToCardView()
        {
            // Remove previous columns
            mForm.cardViewSoundingCommon2.Columns.Clear();

            // Create new DataTable & Row
            DataTable dt = new DataTable();
            DataRow dr = dt.NewRow();
            DataColumn column;

            // Each SORDER and KEYTXT pair must give a distinct column name, because adding a
            // duplicate column name throws.
            DataRow[] drs = currentSounding.SoundingDataSet.Tables["SO_ALLCOMMON2"].Select("", "SORDER ASC");
            foreach (DataRow row in drs)
            {
                // Label and data
                column = dt.Columns.Add(row["SORDER"] + "." + row["KEYTXT"]);
                dr[column] = row["TEXTROW"];
            }
            // The row is added only after every column exists, so the table always has exactly one
            // row, possibly with no columns.
            dt.Rows.Add(dr);

            // Show data:
            mForm.gridControlSoundingCommon2.DataSource = dt;
            mForm.gridControlSoundingCommon2.RefreshDataSource();
            
        }

        /// <summary>
        /// Binds the measurement grid for the current type's metering table, or clears its columns
        /// when nothing is selected.
        /// </summary>
        private void ShowMetering()
        {
            if (currentSounding == null)
            {
                MeteringGridView.Columns.Clear();
                return;
            }

            SetDataToGridControl(MeteringGridControl, MeteringGridView, currentSounding.SoundingDataSet, meteringTable, dh.soundingTypeSelector);

            // Puttyping tape fix: at least there could be   VALIKERROS     Virhearvo (%)   and  VALIKERJ2 (last column)
            Check.AddMissingSoilTypes(MeteringGridView, currentSounding.SoundingDataSet.Tables[meteringTable].Rows);
            Check.AddMissingSoilTypes(mForm.cardViewSoundingCommon, currentSounding.SoundingDataSet.Tables["SO_ALLCOMMON"].Rows);

            // Column widths are fitted last, after binding and the added soil-type entries.
            MeteringGridView.BestFitColumns();
        }

        /// <summary>
        /// Returns without binding when dt is null. Otherwise it binds a DataView, sorted by the
        /// selector's order clause, and rebuilds the grid's columns.
        /// </summary>
        public static void FillGridControl(DataRow[] drs, DataTable dt, GridControl gc, SoundingTypeSelector sts)
        {
            if (dt == null)
            {
                return;
            }

            DataTable userTable = dt;

            if (dt.Columns.Contains("KARKIVASTUS"))
            {
                // The grid is bound to a copy, so the unit conversion below does not change the
                // values stored in dt.
                userTable = dt.Copy();

                int ordinal = userTable.Columns["KARKIVASTUS"].Ordinal;
                // Screen resistance: N/m => kN/m
                foreach (DataRow dr in userTable.Rows)
                {
                    double karkivastus = 0;
                    NpConverter.StringToDouble2(dr[ordinal].ToString(), ref karkivastus);
                    // For example, 2500 becomes 2.5. It is then converted back to the column's own
                    // type, so an integer column keeps only the whole part.
                    karkivastus = karkivastus / 1000;
                    dr[ordinal] = Convert.ChangeType(karkivastus, dt.Columns["KARKIVASTUS"].DataType);
                }
            }

            foreach (DataRow dr in drs)
            {
                // The DIMENSION text is changed in the definition row itself. A later call finds
                // "MN" instead of "KN" and leaves it alone.
                if (dr.Table.Columns.Contains("SO_COLUMN") && "KARKIVASTUS".CompareTo(dr["SO_COLUMN"].ToString()) == 0)
                {
                String str = dr["DIMENSION"].ToString();
                if (str.IndexOf("KN") != -1)
                {
                        str = str.Replace("KN", "MN");
                        dr["DIMENSION"] = str;
                }
                }
            }

            // Create data view
            DataView dv = new DataView(userTable);

            FillGridControl(drs, dv, gc, dt.TableName, sts);
        }

        /// <summary>
        /// An empty order clause leaves the view unsorted. Any other value is used as is, as a
        /// DataView sort string.
        /// </summary>
        public static void FillGridControl(DataRow[] drs, DataView dv, GridControl gc, string tableName, 
            SoundingTypeSelector sts)
        {
            // Get the correct sorting for datatable used for this gridcontrol
            string orderByClause = sts.GetOrderByColumn(tableName);

            if (orderByClause != "")
            {
                dv.Sort = orderByClause;
            }

            gc.DataSource = dv;
            // Replaces the view's columns with one per field of the bound view, which discards
            // earlier column settings.
            gc.MainView.PopulateColumns();
        }

        /// <summary>
        /// Numeric codes stored in the TYPE field of SO_COLS_DEF; IntToLookUpType maps them to
        /// these values.
        /// </summary>
        public enum LookUpType { 
            Default = 1,
            Regex = 2,
            CodeShown = 10,
            DescriptionShown = 11,
            CodeCombo = 12,
            DescriptionCombo = 13,
            PreFill = 20
        };

        /// <summary>
        /// Applies each SO_COLS_DEF row to the matching view column. EDITABLE and TYPE must parse
        /// as integers, because int.Parse throws outside any catch.
        /// </summary>
        private static void FormatGridData(GridControl gc, ColumnView cv, DataRow[] drs, DataSet ds)
        {
            int editable;
            string guideboth;
            string tooltip;
            LookUpType type;
            string lookUpTable;
            string regex;
            
            foreach (DataRow dr in drs)
            {
                editable = int.Parse(dr["EDITABLE"].ToString());
                guideboth = dr["GUIDE2"].ToString();
                if (guideboth != string.Empty)
                {
                    guideboth = "\n" + guideboth;
                }
                // For example, DESCRIPTION "Level", DIMENSION "m", GUIDE1 "g1" and GUIDE2 "g2"
                // give "Level m\ng1\ng2"; an empty GUIDE2 adds no extra line.
                tooltip = dr["DESCRIPTION"].ToString() + " " + dr["DIMENSION"].ToString() + "\n" + dr["GUIDE1"].ToString() + guideboth;
                type = IntToLookUpType(int.Parse(dr["TYPE"].ToString()));
                lookUpTable = dr["CODETABLE"].ToString();

                string column = dr["SO_COLUMN"].ToString();

                // regex
                regex = FormatRegexWithColumnLength(cv, dr);

                CommonColumnProperties(column, gc, cv, dr["LABEL"].ToString(), type, editable, lookUpTable, tooltip, regex, ds);
            }
        }

        public static void FormatGridData(GridControl gc, ColumnView cv, DataRow[] drs, SoundingTypeSelector sts)
        {
            FormatGridData(gc, cv, drs, sts.DataSet);
        }

        /// <summary>
        /// Codes 2, 10, 11, 12 and 13 map to their members; 1, 20 and every other value give
        /// Default.
        /// </summary>
        public static LookUpType IntToLookUpType(int i)
        {
            switch (i)
            {
                case 2:
                    return LookUpType.Regex;
                case 10:
                    return LookUpType.CodeShown;
                case 11:
                    return LookUpType.DescriptionShown;
                case 12:
                    return LookUpType.CodeCombo;
                case 13:
                    return LookUpType.DescriptionCombo;
                default:
                    return LookUpType.Default;
            }
        }

        /// <summary>
        /// Any exception here, such as a column missing from the view or a null dc, is caught and
        /// ignored, so that column keeps whatever was set before the failure.
        /// </summary>
        private static void CommonColumnProperties(string column, GridControl gc, ColumnView cv, string caption, 
						   LookUpType property, int editable, string lookUpSoColumn, string toolTip, 
						   string regex, DataSet ds)
        {
            try
            {
                cv.Columns[column].Caption = caption;
                // EDITABLE values below 1 make the column read-only; exactly -1 also hides it and
                // skips the tooltip and editor. Values such as 0 or -2 stay visible.
                if (editable < 1)
                {
                    cv.Columns[column].OptionsColumn.ReadOnly = true;
                    if (editable == -1)
                    {
                        cv.Columns[column].VisibleIndex = -1;
                        return;
                    }
                }
                cv.Columns[column].ToolTip = toolTip;
                // Tag marks columns that were formatted from a definition; hidden columns never
                // receive it.
                cv.Columns[column].Tag = true;

                // Lookup values are the SO_COLS_DATA rows whose SO_COLUMN equals the definition's
                // CODETABLE, ordered by CORDER.
                DataView dv = new DataView(ds.Tables["SO_COLS_DATA"], "SO_COLUMN = '" + lookUpSoColumn + "'"
                    , "CORDER ASC", DataViewRowState.CurrentRows);

                DataTable tbl = dv.ToTable(lookUpSoColumn);
                int widthOfDef = 0;

                // dc is null unless the view's data source is a DataView whose table contains this
                // column.
                DataColumn dc = GetDataColumn(((ColumnView)cv).DataSource, column);

                switch (property)
                {
                    case LookUpType.Default:
                    case LookUpType.Regex:
                        // Without a mask, only a maximum length is enforced, and only for string
                        // columns that declare MaxLength.
                        if (string.IsNullOrEmpty(regex))
                        {
                            // Only put length restraint on
                            if ((dc.DataType == typeof(string)) && (dc.MaxLength != -1))
                            {
                                RepositoryItemTextEdit ri = new RepositoryItemTextEdit();
                                ri.MaxLength = dc.MaxLength;
                                cv.Columns[column].ColumnEdit = ri;
                            }
                        }
                        else
                        {
                            RepositoryItemTextEdit ri = new RepositoryItemTextEdit();
                            ri.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
                            ri.Mask.EditMask = regex;
                            // A pattern containing "{1," requires at least one character, so
                            // blanks are not ignored: "[0-9]{1,5}" sets IgnoreMaskBlank to false,
                            // while "[0-9]{0,5}" sets it to true.
                            ri.Mask.IgnoreMaskBlank = !regex.Contains("{1,");
                            cv.Columns[column].ColumnEdit = ri;
                        }
                        break;

                    case LookUpType.CodeShown:
                    case LookUpType.DescriptionShown:
                        widthOfDef = 0;
                        RepositoryItemLookUpEdit ril = new RepositoryItemLookUpEdit();
                        ril.DropDownRows = 15;
                        ril.DataSource = tbl;

                        if (ril.DataSource != null)
                        {
                            cv.Columns[column].ColumnEdit = ril;
                            ril.PopulateColumns();
                            if (property == LookUpType.DescriptionShown)
                            {
                                ril.DisplayMember = "DESCRIPTION";
                            }
                            else
                            {
                                ril.DisplayMember = "CODE";
                            }
                            ril.ValueMember = "CODE";
                            // Card views hide the bookkeeping columns of the lookup table.
                            if (cv is CardView)
                            {
                                ril.Columns["SO_COLUMN"].Visible = false;
                                ril.Columns["CORDER"].Visible = false;
                                ril.Columns["DEFINITION"].Visible = false;
                            }
                            ril.ShowLines = true;
                            ril.ShowHeader = false;
                            ril.NullText = "";
                            ril.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;

                            // Falls back to CODE and DESCRIPTION columns when populating produced
                            // none.
                            if (ril.Columns.Count < 1)
                            {
                                ril.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("CODE"));
                                ril.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DESCRIPTION"));
                            }

                            ril.BestFit();
                            /* Select the columns shown - keep Code, Definition and Description */
                            if (cv is GridView)
                            {
                                foreach (DevExpress.XtraEditors.Controls.LookUpColumnInfo lci in ril.Columns)
                                {
                                    if (lci.FieldName == "CODE" || lci.FieldName == "DESCRIPTION")
                                    {
                                        lci.Visible = true;
                                    }
                                    else
                                    {
                                        lci.Visible = false;
                                    }
                                }
                            }

                            // DEFINITION is shown whenever any lookup row has a non-empty one,
                            // even in grid views. The popup is then widened to fit all three
                            // columns plus 16.
                            if (tbl.Select("NOT DEFINITION = ''").Length > 0)
                            {
                                ril.Columns["DEFINITION"].Visible = true;
                                widthOfDef = ril.Columns["DEFINITION"].Width;
                                ril.PopupWidth = ril.Columns["CODE"].Width + ril.Columns["DESCRIPTION"].Width + widthOfDef + 16;
                            }

                        }

                        break;

                    case LookUpType.CodeCombo:
                        // Items are plain strings, so the cell stores the chosen code text and may
                        // also accept typed text.
                        RepositoryItemComboBox ricb = new RepositoryItemComboBox();
                        ricb.DropDownRows = 15;
                        foreach (DataRow dt in tbl.Rows)
                        {
                            ricb.Items.Add(dt["CODE"].ToString());
                        }

                        cv.Columns[column].ColumnEdit = ricb;
                        break;
                    case LookUpType.DescriptionCombo:
                        RepositoryItemComboBox ricb2 = new RepositoryItemComboBox();
                        ricb2.DropDownRows = 15;
                        foreach (DataRow dt in tbl.Rows)
                        {
                            ricb2.Items.Add(dt["DESCRIPTION"].ToString());
                        }

                        cv.Columns[column].ColumnEdit = ricb2;
                        // The mask and length rules are the same as in the Default branch, applied
                        // to the description combo.
                        if (!string.IsNullOrEmpty(regex))
                        {
                            ricb2.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
                            ricb2.Mask.EditMask = regex;
                            ricb2.Mask.IgnoreMaskBlank = !regex.Contains("{1,");
                        }
                        else
                        {
                            // Only put length restraint on
                            if ((dc.DataType == typeof(string)) && (dc.MaxLength != -1))
                            {
                                ricb2.MaxLength = dc.MaxLength;
                            }
                        }

                        break;
                }

            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Finds the table behind the view's data source, whether a DataView or a DataTable; any
        /// other source leaves dt null, and the raw REGEX is returned.
        /// </summary>
        public static string FormatRegexWithColumnLength(ColumnView cv, DataRow row_so_cols_def)
        {
            DataTable dt = null;

            if (((BaseView)cv).DataSource is DataView)
            {
                dt = ((DataView)((BaseView)cv).DataSource).Table;
            }
            if (((BaseView)cv).DataSource is DataTable)
            {
                dt = (DataTable)((BaseView)cv).DataSource;
            }

            return FormatRegexWithColumnLength(dt, row_so_cols_def);
        }

        /// <summary>
        /// Looks the table up by the definition's SO_TYPE; when the DataSet has no such table, the
        /// pattern is returned unchanged.
        /// </summary>
        public static string FormatRegexWithColumnLength(DataSet ds, DataRow row_so_cols_def)
        {
            string soType = row_so_cols_def["SO_TYPE"] as string;
            string regex = row_so_cols_def["REGEX"] as string;

            if (!ds.Tables.Contains(soType))
            {
                return regex;
            }
            return FormatRegexWithColumnLength(ds.Tables[soType], row_so_cols_def);
        }

        /// <summary>
        /// Returns the raw REGEX when there is no table or the table lacks SO_COLUMN, so
        /// placeholders stay unexpanded.
        /// </summary>
        public static string FormatRegexWithColumnLength(DataTable dt, DataRow row_so_cols_def)
        {
            object soType = row_so_cols_def["SO_TYPE"];
            string soColumn = row_so_cols_def["SO_COLUMN"] as string;
            string regex = row_so_cols_def["REGEX"] as string;

            if (dt == null)
            {
                return regex;
            }
            if (!dt.Columns.Contains(soColumn))
            {
                return regex;
            }

            return FormatRegexWithColumnLength(regex, dt.Columns[soColumn]);
        }

        /// <summary>
        /// Expands length placeholders from the column schema. Null stays null, and non-string
        /// columns or columns without MaxLength get the pattern back unchanged.
        /// </summary>
        public static string FormatRegexWithColumnLength(string regex, DataColumn dc)
        {
            if (regex == null)
            {
                return null;
            }
            if ((dc.DataType == typeof(string)) && (dc.MaxLength != -1))
            {
                // A column that allows DB null may be left empty, so its minimum length is 0;
                // otherwise it is 1.
                int allowNull = dc.AllowDBNull ? 0 : 1; // Optional is allowed if allow empty string
                int maxLength = dc.MaxLength;
                // {DB} is replaced with {allowNullValue,maxLength}

                /* wild card match? */
                if (!regex.Contains("{") && !regex.Contains("}"))
                {
                    // A pattern without braces is applied to each character up to the column
                    // length. For example, "[A-Z]" with MaxLength 10 and AllowDBNull false becomes
                    // "[A-Z]{1,10}".
                    regex += "{DB}";
                }

                // {DB_ALLOWNULL} is replaced with 0 or 1
                regex = regex.Replace("DB_ALLOWNULL", allowNull.ToString());

                // {DB_MAX} is replace with maxLength value
                regex = regex.Replace("DB_MAX", maxLength.ToString());

                // {DB} is replaced with {allowNull,maxLength}
                regex = regex.Replace("{DB}", "{" + allowNull + "," + maxLength + "}");

                // {DB_REQUIRED} is replaced with {1,MAX}
                regex = regex.Replace("{DB_REQUIRED}", "{1," + maxLength + "}");
                
                // {DB_OPTIONAL} is replaced with {0,MAX}
                regex = regex.Replace("{DB_OPTIONAL}", "{0," + maxLength + "}");
            }
            // The replacements run in order, so "[A-Z]{DB_ALLOWNULL,DB_MAX}" with MaxLength 8 and
            // AllowDBNull true becomes "[A-Z]{0,8}".
            return regex;
        }

        /// <summary>
        /// Returns null for a null source or name, a source that is not a DataView, or a column the
        /// table lacks.
        /// </summary>
        private static DataColumn GetDataColumn(object datasource, string column)
        {
            if ((datasource == null) || (column == null))
            {
                return null;
            }

            DataView dv = datasource as DataView;

            if (dv == null)
            {
                return null;
            }

            DataTable dt = dv.Table;

            if (!dt.Columns.Contains(column))
            {
                return null;
            }

            return dt.Columns[column];
        }

    }
}
