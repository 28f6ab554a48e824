/*
 * Switches the main form's controls between read-only viewing and editing, and decides which menu
 * items are enabled from the connection, the edit mode, the tree level and map point selection.
 * The form and data handler sit in static fields set by the constructor, so every instance shares
 * the last pair passed in. ConnectionOnline drives connecting and disconnecting: it checks the
 * database version, loads data and builds the tree, or it clears the search state and the tree.
 * EditingActive enters or leaves an edit session. It keeps a separate splitter ratio for each
 * mode, locks the other tab pages, and enables fields only for the current page and tree level.
 * EnableControl applies a state according to each control's type, keeping background colors and
 * validation in step.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data.OracleClient;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;

using Cyvovo.Beldalio.NPSoundingsEditor.Properties;
using Cyvovo.Beldalio.NPSoundings.Common;

using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Card.ViewInfo;
using System.Drawing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTab;

namespace Cyvovo.Beldalio.NPSoundingsEditor {
	public class Enable {
		static DataHandler dh;
		static MainForm mForm;

		/// <summary>
		/// Holds the last value written through EditingAvailable, and CheckEditModeAvailable pushes
		/// it back through the setter.
		/// </summary>
		public bool editModeAvailable;
		/// <summary>
		/// This is the view-mode splitter ratio, splitter distance over container height. It stays
		/// null until entering edit stores it, or until leaving edit sets its 0.55 default.
		/// </summary>
		double? splitterRatioView = null;
		/// <summary>
		/// Edit-mode splitter ratio, replaced by the user's ratio each time an edit session ends.
		/// </summary>
		double splitterRatioEdit = 0.66;

		public Enable(MainForm mf, DataHandler dataHandler) {
			dh = dataHandler;
			mForm = mf;
		}

		/// <summary>
		/// Grid columns take their editability from their Tags. The second common grid is visible
		/// only in view mode and the Tx sub-tab only in edit mode. Heights are recomputed
		/// afterwards because card views show or hide empty fields with the state.
		/// </summary>
		public void EnableSoundingFields(bool state) {
			EnableGridControl(state, mForm.gridControlMeasure);
			EnableGridControl(state, mForm.gridControlSoundingCommon);
			EnableGridControl(state, mForm.gridControlSoundingRow);
			EnableGridControl(state, mForm.soundingTxControl1.gridControlSoundingTx);

			mForm.soundingTxControl1.EditModeActive = state;
			mForm.editGrainity1.EditModeActive = state;

			mForm.gridControlSoundingCommon2.Visible = !state;

			mForm.soundingsSubTabTx.PageVisible = state;

			UpdateCardViewHeights();
		}
		/// <summary>
		/// Asks the card view how tall it would be with unbounded space, so its grid control can be
		/// sized to show every card. The measurement is bracketed by BeginUpdate and EndUpdate.
		/// </summary>
		int CalculateCardViewHeight(CardView cv) {
			cv.BeginUpdate();
			CardViewInfo vi = cv.GetViewInfo() as CardViewInfo;
			int height = vi.CalcRealViewHeight(new Rectangle(0, 0, Int32.MaxValue, Int32.MaxValue));
			cv.EndUpdate();
			return height;
		}
		/// <summary>
		/// Stacks the row grid, the common grid, the second common grid and the last-updated label
		/// from top to bottom, each placed from the previous control's Bottom. Each grid must be
		/// sized before the next one is positioned. The label is hidden while an edit session is
		/// active.
		/// </summary>
		public void UpdateCardViewHeights() {
			mForm.gridControlSoundingRow.Height = CalculateCardViewHeight(mForm.cardViewSoundingRow);
			mForm.gridControlSoundingCommon.Top = mForm.gridControlSoundingRow.Bottom;
			mForm.gridControlSoundingCommon.Height = CalculateCardViewHeight(mForm.cardViewSoundingCommon);

			mForm.gridControlSoundingCommon2.Top = mForm.gridControlSoundingCommon.Bottom + 5;
			mForm.gridControlSoundingCommon2.Height = CalculateCardViewHeight(mForm.cardViewSoundingCommon2);

			mForm.labelDrillingLastUpdated.Visible = !mForm.editingActive;
			mForm.labelDrillingLastUpdated.Top = mForm.gridControlSoundingCommon2.Bottom + 5;
		}
		/// <summary>
		/// Handles both GridView and CardView default views. For card views, empty fields are shown
		/// only when enabling, and the embedded navigator follows the state when there is one.
		/// </summary>
		public void EnableGridControl(bool state, GridControl gc) {
			if(gc.DefaultView is GridView) {
				EnableGridColumns(state, (gc.DefaultView as GridView).Columns);
			}
			if(gc.DefaultView is CardView) {
				CardView cv = gc.DefaultView as CardView;
				cv.OptionsView.ShowEmptyFields = state;
				EnableGridColumns(state, cv.Columns);
			}
			if(gc.EmbeddedNavigator != null)
				gc.EmbeddedNavigator.Enabled = state;
		}


		public void EnableGridColumns(bool state, GridColumnCollection gcc) {
			foreach(GridColumn gc in gcc) {
				// A column becomes editable only when enabling and only if its Tag holds a bool,
				// and then it takes that bool. A column whose Tag is false, or that has no bool
				// Tag, stays read-only, and every column is made read-only when disabling.
				if(state && gc.Tag is bool) {
					gc.OptionsColumn.AllowEdit = (bool)gc.Tag;
				} else
					gc.OptionsColumn.AllowEdit = false;
			}
		}

		public void EnableProjectTabPageFields(bool state) {
			EnableProjectTabFields(state);
			EnableSnrTabFields(state);
		}

		public void EnableProjectTabFields(bool state) {
			EnableControl(mForm.textBoxProjectId, state);
			EnableControl(mForm.textBoxProjectName, state);
			EnableControl(mForm.textBoxProjectDescription, state);
			EnableControl(mForm.textBoxProjectHeightSystem, state);
			EnableControl(mForm.textBoxProjectDate, state);
			EnableControl(mForm.comboBoxProjectCoordinateSystem, state);

			// The SNR group box is hidden while the project fields are editable and shown when
			// they are locked.
			mForm.groupBoxSnr.Visible = !state;
		}
		public void EmptyProjectTabFields() {
			mForm.textBoxProjectId.Text = "";
			mForm.textBoxProjectName.Text = "";
			mForm.textBoxProjectDescription.Text = "";
			mForm.comboBoxProjectCoordinateSystem.Text = "";
			mForm.textBoxProjectHeightSystem.Text = "";
			mForm.textBoxProjectDate.Text = "";
		}
		public void EnableSnrTabFields(bool state) {
			EnableControl(mForm.textBoxSnrX, state);
			EnableControl(mForm.textBoxSnrY, state);
			EnableControl(mForm.textBoxSnrZ, state);
			EnableControl(mForm.comboBoxSnrMetaData, state);
			EnableControl(mForm.buttonSnrCoordinatesFromMap, state);
		}
		public void EmptySnrTabFields() {
			mForm.textBoxSnrSnr.Text = "";
			mForm.textBoxSnrX.Text = "";
			mForm.textBoxSnrY.Text = "";
			mForm.textBoxSnrZ.Text = "";
			mForm.textBoxSnrDate.Text = "";
			mForm.comboBoxSnrMetaData.EditValue = null;
		}
		public void EnableCoordinateSystemConversionTabPages(bool state) {
			mForm.tabPageBaseInfoCoordinateSystems.PageEnabled = state;
		}
		/// <summary>
		/// The base-info tab selection is handled again only when enabling, after the tab control
		/// and tree are usable.
		/// </summary>
		public void EnableMainForm(bool state) {
			EnableControl(mForm.mainTabControl, state);
			EnableControl(mForm.mainTree, state);
			EnableControl(mForm.buttonSelectDrillingTypes, state);

			if(state)
				dh.handling.HandleBaseInfoTabSelection();
		}
		public void EnableDataLinkButtons(bool state) {
		}
		public void EnableSearches(bool state) {
			EnableControl(mForm.textBoxMainSearchProject, state);
			EnableControl(mForm.textBoxMainSearchLocationId, state);
			EnableControl(mForm.textBoxMainSearchSnr, state);
			EnableControl(mForm.textBoxMainSearchReferenceWork, state);
			EnableControl(mForm.textBoxSearchMeta, state);
			EnableControl(mForm.buttonSelectDrillingTypes, state);
			EnableControl(mForm.buttonMainSearchSelectArea, state);
			EnableControl(mForm.buttonClearSearches, state);
		}
		/// <summary>
		/// When going offline the connection is dropped first, and EditingAvailable is set false in
		/// both directions.
		/// </summary>
		public void ConnectionOnline(bool state) {
			if(state == false)
				mForm.ol.Disconnect();
			EditingAvailable = false;
			EnableControl(mForm.toolStripButtonEditModeToggle, state);
			EnableControl(mForm.toolStripMenuItemEditMode, state);
			EnableControl(mForm.buttonSelectDrillingTypes, state);
			EnableControl(mForm.buttonMainSearchSelectArea, state);
			EnableControl(mForm.buttonClearSearches, state);
			dh.enable.EnableSearches(state);

			// The database tab is selected before the pages' enabled states change, and it is
			// selected again after loading.
			mForm.mainTabControl.SelectedTabPage = mForm.tabDataBase;

			mForm.tabDataBase.PageEnabled = state;
			mForm.tabBaseInfo.PageEnabled = state;
			mForm.tabProject.PageEnabled = state;
			mForm.tabDrillings.PageEnabled = state;


			EnableMainForm(state);
			if(state == true) {
				bool updateNeeded;
				// If the version check reports that an update is needed, this method calls itself
				// with false and returns. The inner call disables the web publish items, and the
				// return stops the outer call from enabling them again, so nothing is loaded.
				mForm.labelEditableDataBaseVersion.Text = mForm.dbOps.CheckDataBaseVersion("NPSOUNDINGSEDITOR",
																										"18.00.06",
																										"Beldalio Soundings Editor " + AboutForm.AssemblyVersion,
																										out updateNeeded);
				if(updateNeeded) {
					ConnectionOnline(false);
					return;
				}

				// Loading runs in this order: the decimal separator check, the main data set,
				// database statistics, tree initialisation, and then the default background image.
				dh.load.CheckDataBaseDecimalSeparator();

				dh.load.LoadMainDs();
				dh.load.LoadDataBaseStatistics();
				dh.mainTreeHandler.InitTree();

				dh.backImage.ShowDefault();
				mForm.mainTabControl.SelectedTabPage = mForm.tabDataBase;
			} else {
				// The form's tree-update-on-search-change flag is off while the search state is
				// cleared and refilled. The sounding types are refilled with every available type,
				// or with an empty list when no selector exists. The flag is turned back on before
				// the tree is cleared.
				mForm.updateTreeOnSearchPropertyChanged = false;
				MainForm.SearchState.Clear();

				if(dh.soundingTypeSelector != null)
					MainForm.SearchState.SearchSoundingTypes = new BindingList<string>(dh.soundingTypeSelector.AllAvailableSearchSoundingTypes);
				else
					MainForm.SearchState.SearchSoundingTypes = new BindingList<string>();

				mForm.updateTreeOnSearchPropertyChanged = true;
				mForm.lastProject = null;
				mForm.lastSnr = null;
				dh.select.MainTreeUnselected();
				mForm.mainTree.Nodes.Clear();
			}

			mForm.menuItemDataTransferWebPublish.Enabled = state;
			mForm.menuItemDataTransferWebPublishAdmin.Enabled = state;
		}
		/// <summary>
		/// A control whose Tag text is ALWAYS_ENABLED is never changed. LookUpEdit and ComboBoxEdit
		/// derive from TextEdit, and they are tested first, so they get read-only state and colors
		/// without the validator calls that a plain TextEdit gets. Group boxes are left alone, and
		/// any other control just toggles Enabled.
		/// </summary>
		void EnableControl(Control c, Boolean state) {
			if(c.Tag != null && c.Tag.ToString() == "ALWAYS_ENABLED")
				return;

			if(c is TextBox) {
				TextBox tb = c as TextBox;
				tb.ReadOnly = !state;
				if(state) {
					mForm.validator.ReEnableValidationForControl(c);
					tb.BackColor = System.Drawing.SystemColors.Window;
				} else {
					mForm.validator.DisableValidationForControl(c);
					tb.BackColor = System.Drawing.SystemColors.Control;
				}
			} else if(c is ComboBox) {
				ComboBox cb = c as ComboBox;
				cb.Enabled = state;
				if(state) {
					cb.BackColor = System.Drawing.SystemColors.Window;
				} else {
					cb.BackColor = System.Drawing.SystemColors.Control;
				}
			} else if(c is LookUpEdit) {
				LookUpEdit lue = c as LookUpEdit;
				lue.Properties.ReadOnly = !state;
				if(state) {
					lue.BackColor = System.Drawing.SystemColors.Window;
				} else {
					lue.BackColor = System.Drawing.SystemColors.Control;
				}
			} else if(c is ComboBoxEdit) {
				ComboBoxEdit lue = c as ComboBoxEdit;
				lue.Properties.ReadOnly = !state;
				if(state) {
					lue.BackColor = System.Drawing.SystemColors.Window;
				} else {
					lue.BackColor = System.Drawing.SystemColors.Control;
				}
			} else if(c is TextEdit) {
				TextEdit lue = c as TextEdit;
				lue.Properties.ReadOnly = !state;
				if(state) {
					mForm.validator.ReEnableValidationForControl(c);
					// A TextEdit that is itself disabled keeps the read-only color even when the
					// state is true.
					if(lue.Enabled)
						lue.BackColor = System.Drawing.SystemColors.Window;
				} else {
					mForm.validator.DisableValidationForControl(c);
					lue.BackColor = System.Drawing.SystemColors.Control;
				}
			} else if(c is GroupBox) {
				return;
			} else {
				c.Enabled = state;
			}
		}
		/// <summary>
		/// ToolStripButton and ToolStripMenuItem are not Controls, so these overloads only toggle
		/// Enabled.
		/// </summary>
		void EnableControl(ToolStripButton tsb, Boolean state) {
			tsb.Enabled = state;
		}
		void EnableControl(ToolStripMenuItem tsmi, Boolean state) {
			tsmi.Enabled = state;
		}

		/// <summary>
		/// Re-applies the stored availability through the EditingAvailable setter, which refreshes
		/// the toggle button and the menu item.
		/// </summary>
		public void CheckEditModeAvailable() {
			EditingAvailable = editModeAvailable;
		}
		public void EnableEditModeItems() {
			// Adding, deleting and editing base info need edit mode and no active edit session,
			// while data transfer only needs no active session.
			mForm.menuItemAdd.Enabled = mForm.EditMode && !mForm.editingActive;
			mForm.menuItemDelete.Enabled = mForm.EditMode && !mForm.editingActive;
			mForm.menuItemEditBaseInfo.Enabled = mForm.EditMode && !mForm.editingActive;
			mForm.menuItemDataTransfer.Enabled = !mForm.editingActive;
		}
		/// <summary>
		/// The getter reads the toggle button's Enabled state rather than editModeAvailable. The
		/// setter always stores the value. It updates the button and the menu item unless edit mode
		/// is on and the value is false. For example, EditMode true with value false leaves both as
		/// they are, and any other case sets both to EditMode.
		/// </summary>
		public bool EditingAvailable {
			get {
				return mForm.toolBarButtonEditingToggle.Enabled;
			}
			set {
				editModeAvailable = value;

				if(!(mForm.EditMode && value == false)) {
					mForm.toolBarButtonEditingToggle.Enabled = mForm.EditMode;
					mForm.menuItemEditing.Enabled = mForm.EditMode;
				}
			}
		}

		/// <summary>
		/// Converts a ratio of the container height into a pixel distance, truncating the result.
		/// For example, height 400 and ratio 0.66 give 264.
		/// </summary>
		void SetSplitterDistanceWithRatio(double ratio, SplitContainer split) {
			split.SplitterDistance = (int)(split.Size.Height * ratio);
		}
		public bool EditingActive(bool state) {
			// Refuses to start editing, returning false with nothing changed, in two cases: the
			// tree is at level 0 outside the base-info tab, or the map control has open command
			// loops. In every other case the state is applied and the method returns true.
			if(state && ((mForm.mainTabControl.SelectedTabPage != mForm.tabBaseInfo && dh.TreeLevelIs(0)) || mForm.axVDProProject.CommandAction.OpenLoops > 0)) {
				return false;
			}

			// The first time editing is turned off, before any view ratio has been stored, the
			// splitter is moved to 0.55 of the height.
			if(!state && !splitterRatioView.HasValue) {
				splitterRatioView = 0.55;
				SetSplitterDistanceWithRatio(splitterRatioView.Value, mForm.splitContainerSoundingHorizontal);
			}

			// On a real change, the current ratio is saved for the mode being left and the ratio
			// of the other mode is restored. For example, entering edit with the splitter at 220
			// of 400 stores 0.55 as the view ratio and moves the splitter to 0.66, which is 264.
			if(mForm.editingActive != state) {
				double curSplitRatio = (double)mForm.splitContainerSoundingHorizontal.SplitterDistance / (double)mForm.splitContainerSoundingHorizontal.Size.Height;
				double newRatio;
				if(state) {
					splitterRatioView = curSplitRatio;
					newRatio = splitterRatioEdit;
				} else {
					splitterRatioEdit = curSplitRatio;
					newRatio = splitterRatioView.Value;
				}

				SetSplitterDistanceWithRatio(newRatio, mForm.splitContainerSoundingHorizontal);
			}

			// The form's editingActive flag is set before EnableEditModeItems below, which reads
			// it.
			mForm.editingActive = state;

			mForm.splitContainerMain.Panel1Collapsed = state;

			EnableControl(mForm.toolBarButtonSaveToDataBase, state);
			EnableControl(mForm.toolBarButtonDiscardChanges, state);
			EnableControl(mForm.menuItemRefreshTree, !state);
			EnableControl(mForm.menuItemCommitChanges, state);
			EnableControl(mForm.menuItemDiscardChanges, state);

			// The toggle items show the mode through their checked state and are disabled while
			// editing.
			mForm.toolBarButtonEditingToggle.Checked = state;
			EnableControl(mForm.toolBarButtonEditingToggle, !state);
			mForm.menuItemEditing.Checked = state;
			EnableControl(mForm.menuItemEditing, !state);

			EnableControl(mForm.toolStripButtonEditModeToggle, !state);
			EnableControl(mForm.toolStripMenuItemEditMode, !state);

			EnableEditModeItems();

			EnableControl(mForm.menuItemView, !state);
			EnableControl(mForm.menuItemTools, !state);

			EditingAvailable = !state;

			// The map coordinate button is disabled first, and it is enabled again below only when
			// editing at tree level 2.
			mForm.buttonSnrCoordinatesFromMap.Enabled = false;

			EnableSearches(!state);

			LockToCurrentPage(state);

			// Leaving edit locks every editable area. Entering edit unlocks the base-info grid on
			// the base-info tab. On other tabs it unlocks the sounding grids, plus the project
			// fields at tree level 1 or the SNR fields at level 2.
			if(!state) {
				EnableSoundingFields(state);
				EnableProjectTabFields(state);
				EnableSnrTabFields(state);
				mForm.gridViewBaseInfo.OptionsBehavior.Editable = state;
			} else {
				if(mForm.mainTabControl.SelectedTabPage == mForm.tabBaseInfo) {
					mForm.gridViewBaseInfo.OptionsBehavior.Editable = state;
				} else {
					EnableSoundingFields(state);
					if(dh.TreeLevelIs(1))
						EnableProjectTabFields(state);
					if(dh.TreeLevelIs(2)) {
						EnableSnrTabFields(state);
						EnableControl(mForm.buttonSnrCoordinatesFromMap, state);
					}
				}
			}

			return true;
		}
		/// <summary>
		/// While state is true, every page other than the selected one is disabled in both the main
		/// and the base-info tab controls, and false enables them again. The selected pages
		/// themselves are never changed.
		/// </summary>
		public void LockToCurrentPage(bool state) {
			foreach(XtraTabPage xtp in mForm.mainTabControl.TabPages) {
				if(mForm.mainTabControl.SelectedTabPage != xtp)
					xtp.PageEnabled = !state;
			}
			foreach(XtraTabPage xtp in mForm.tabControlBaseInfo.TabPages) {
				if(mForm.tabControlBaseInfo.SelectedTabPage != xtp)
					xtp.PageEnabled = !state;
			}
		}

		/// <summary>
		/// Recolors child controls from their current read-only or enabled state and unchecks date
		/// pickers. It recurses into group boxes only. LookUpEdit and ComboBoxEdit also match the
		/// TextEdit test further down, which runs last, so a disabled one ends up with the
		/// read-only color.
		/// </summary>
		public void ResetBoxColors(Control c) {
			foreach(object co in c.Controls) {
				if(co is TextBox) {
					TextBox tb = (TextBox)co;
					tb.BackColor = System.Drawing.SystemColors.Window;
					if(tb.ReadOnly == true)
						tb.BackColor = System.Drawing.SystemColors.Control;
				}
				if(co is ComboBox) {
					ComboBox cb = co as ComboBox;
					if(cb.Enabled) {
						cb.BackColor = System.Drawing.SystemColors.Window;
					} else {
						cb.BackColor = System.Drawing.SystemColors.Control;
					}
				}
				if(co is DateTimePicker) {
					DateTimePicker dt = (DateTimePicker)co;
					dt.Checked = false;
				}
				if(co is LookUpEdit) {
					LookUpEdit lue = co as LookUpEdit;
					if(!lue.Properties.ReadOnly) {
						lue.BackColor = System.Drawing.SystemColors.Window;
					} else {
						lue.BackColor = System.Drawing.SystemColors.Control;
					}
				}
				if(co is ComboBoxEdit) {
					ComboBoxEdit cbe = co as ComboBoxEdit;
					if(!cbe.Properties.ReadOnly) {
						cbe.BackColor = System.Drawing.SystemColors.Window;
					} else {
						cbe.BackColor = System.Drawing.SystemColors.Control;
					}
				}
				if(co is TextEdit) {
					TextEdit te = co as TextEdit;
					if(te.Properties.ReadOnly || !te.Enabled) {
						te.BackColor = System.Drawing.SystemColors.Control;
					} else {
						te.BackColor = System.Drawing.SystemColors.Window;
					}
				}
				if(co is GroupBox) {
					GroupBox gb = co as GroupBox;
					ResetBoxColors(gb);
				}
			}
		}

		/// <summary>
		/// Add items depend on the tree level. Level 0 allows a project only while connected, level
		/// 1 allows a project and an SNR, and levels 2 and 3 allow an SNR and a drilling.
		/// Everything is off while picking map points or editing, and any other level leaves the
		/// items as they were.
		/// </summary>
		public void EnableProperMenuAdd() {
			if(dh.search.SelectingPointsFromMap || mForm.editingActive) {
				EnableInAddMenu(false, false, false);
			} else {
				if(dh.TreeLevelIs(0)) {
					EnableInAddMenu(dh.GetMainForm().ol.Connected, false, false);
				} else if(dh.TreeLevelIs(1)) {
					EnableInAddMenu(true, true, false);
				} else if(dh.TreeLevelIs(2)) {
					EnableInAddMenu(false, true, true);
				} else if(dh.TreeLevelIs(3)) {
					EnableInAddMenu(false, true, true);
				}
			}
		}
		public void EnableProperMenuDelete() {
			// Delete items depend on the tree level. Level 1 allows the project and its SNRs,
			// level 2 the SNR, and level 3 the drilling. Everything is off at level 0, while
			// picking map points or while editing.
			if(dh.TreeLevelIs(0) || dh.search.SelectingPointsFromMap || mForm.editingActive) {
				EnableInDeleteMenu(false, false, false, false, false);
			} else {
				if(dh.TreeLevelIs(1)) {
					EnableInDeleteMenu(true, false, false, false, true);
				} else if(dh.TreeLevelIs(2)) {
					EnableInDeleteMenu(false, true, false, false, false);
				} else if(dh.TreeLevelIs(3)) {
					GridView meteringGridView = dh.currentSoundingHandler.MeteringGridView;
					if((meteringGridView == null) || (meteringGridView.GetSelectedRows() == null) || (meteringGridView.GetSelectedRows().Length == 0)) {
						EnableInDeleteMenu(false, false, true, false, false);
					} else {
						EnableInDeleteMenu(false, false, true, true, false);
					}
				}
			}
		}
		public void EnableProperMenuDataTransfer() {
			// Export needs rows in Output.wsijaViewRows, a connection and a tree level other than
			// 0. Saving a search file needs either a level other than 0 or project search text
			// that is not blank.
			mForm.menuItemDataTransferRead2.Enabled = (mForm.ol.Connected) && mForm.EditMode;
			mForm.menuItemDataTransferExport.Enabled = (Output.wsijaViewRows.Rows.Count > 0) && (mForm.ol.Connected) && !dh.TreeLevelIs(0);
			mForm.menuItemSearchFileSave.Enabled = !dh.TreeLevelIs(0) || !String.IsNullOrWhiteSpace(mForm.textBoxMainSearchProject.Text);
		}
		public void EnableProperMenuFile() {
			mForm.menuItemConnect.Enabled = !mForm.editingActive && !dh.search.SelectingPointsFromMap;
			mForm.menuItemConnectionClose.Enabled = !mForm.editingActive && !dh.search.SelectingPointsFromMap && mForm.ol.Connected;
			mForm.menuItemDataBaseRefresh.Enabled = !mForm.editingActive && !dh.search.SelectingPointsFromMap && mForm.ol.Connected;
			mForm.menuItemRefreshTree.Enabled = !mForm.editingActive && !dh.search.SelectingPointsFromMap && mForm.ol.Connected;
			mForm.menuItemSelectLanguage.Enabled = !mForm.editingActive && !dh.search.SelectingPointsFromMap;
		}
		public void EnableProperMenuView() {
			mForm.menuItemViewClearSearches.Enabled = !MainForm.SearchState.SearchesClear;
			mForm.menuItemViewProjectStatistics.Enabled = mForm.ol.Connected && !dh.TreeLevelIs(0);
			mForm.menuItemViewClearAreaSearch.Enabled = !MainForm.SearchState.CoordinateSearchesClear;
		}
		public void EnableProperMenuEdit() {
			// Every edit item needs edit mode, no active session and no map point picking. The
			// editing toggle also needs EditingAvailable, which reads the toggle button's own
			// Enabled state, and a connection.
			mForm.menuItemEditing.Enabled = mForm.EditMode && !mForm.editingActive && !dh.search.SelectingPointsFromMap && this.EditingAvailable && mForm.ol.Connected;
			mForm.menuItemEditProject.Enabled = mForm.EditMode && !mForm.editingActive && !dh.search.SelectingPointsFromMap && dh.TreeLevelIs(1);
			mForm.menuItemEditSnr.Enabled = mForm.EditMode && !mForm.editingActive && !dh.search.SelectingPointsFromMap && dh.TreeLevelIs(2);
			mForm.menuItemEditSelectedDrilling.Enabled = mForm.EditMode && !mForm.editingActive && !dh.search.SelectingPointsFromMap && dh.TreeLevelIs(3);
			mForm.menuItemEditBaseInfo.Enabled = mForm.EditMode && !mForm.editingActive && !dh.search.SelectingPointsFromMap && mForm.ol.Connected;
		}

		void EnableInAddMenu(Boolean project, Boolean snr, Boolean drilling) {
			// Outside edit mode every add item is disabled, whatever the arguments.
			mForm.menuItemAddProject.Enabled = mForm.EditMode ? project : false;
			mForm.menuItemAddSnr.Enabled = mForm.EditMode ? snr : false;
			mForm.menuItemAddDrilling.Enabled = mForm.EditMode ? drilling : false;
		}
		void EnableInDeleteMenu(Boolean project, Boolean snr, Boolean drilling, Boolean row, Boolean projectSnrs) {
			mForm.menuItemDeleteProject.Enabled = mForm.EditMode ? project : false;
			mForm.menuItemDeleteSnr.Enabled = mForm.EditMode ? snr : false;
			mForm.menuItemDeleteDrilling.Enabled = mForm.EditMode ? drilling : false;
			mForm.menuItemDeleteMenuRow.Enabled = false;
			mForm.menuItemDeleteProjectSnrs.Enabled = mForm.EditMode ? projectSnrs : false;
		}

		public void BoldButton(Boolean boldState, SimpleButton button) {
			FontStyle fontStyle;
			if(boldState) {
				fontStyle = FontStyle.Bold;
			} else {
				fontStyle = FontStyle.Regular;
			}

			// The new font takes exactly the given style, so other flags such as italic are
			// dropped.
			button.Font = new System.Drawing.Font(button.Font, fontStyle);
		}
		/// <summary>
		/// The drilling-type button is bold when not all types are checked, and the area button is
		/// bold when an area search is set. The date button is bold when the interval search is
		/// enabled.
		/// </summary>
		public void BoldProperSearchButtons() {
			Boolean boldState;
			boldState = SelectDrillingTypesForm.AreAllChecked(dh.soundingTypeSelector, MainForm.SearchState);
			BoldButton(!boldState, mForm.buttonSelectDrillingTypes);

			boldState = MainForm.SearchState.CoordinateSearchesClear;
			BoldButton(!boldState, mForm.buttonMainSearchSelectArea);

			boldState = MainForm.SearchState.Interval.IsEnabled;

			BoldButton(boldState, mForm.simpleButtonDate);
		}
		public void BoldProperTxButton()
		{
			if(mForm.soundingTxControl1.gridControlSoundingTx.DataSource is DataView) {
			}
		}
	}
}
