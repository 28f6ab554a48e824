/*
 * Hosts a vector drawing document inside a WinForms user control and acts as the bridge between
 * the two. Window messages, paint, focus, keyboard, mouse and drag-and-drop input are passed to
 * the active document's ActiveLayOut, and most of them first go through a cancelable host event.
 * Document, selection and action events are subscribed in OnInitializeDocument and re-raised as
 * the control's own public events. SetActiveDocument is the single point where a document is
 * attached or detached, and it also starts or stops the idle timer. The document's unknown-file
 * callbacks are answered by choosing an importer or exporter from the file suffix, after the host
 * has had the first chance to handle the file.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using VectorDraw.Geometry;
using VectorDraw.Render;
using VectorDraw.Professional;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.Modifiers;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.Utilities;
using VectorDraw.Professional.Interfaces;
using VectorDraw.Professional.Serialize;
using VectorDraw.Professional.Actions;
using VectorDraw.Professional.Components;
using VectorDraw.WinMessages;
using VectorDraw.Professional.DragDrop;

namespace VectorDraw.Professional.Control
{	
	/// <summary>
	/// The class attributes supply the toolbox image and the license provider.
	/// LicenseManager.Validate in the constructor resolves the license through that provider, and
	/// the License it returns is kept until Dispose.
	/// </summary>
	[System.Drawing.ToolboxBitmapAttribute(typeof(VectorDraw.Professional.Resources.toolboximage))]
	[LicenseProviderAttribute(typeof(VectorDraw.Professional.Components.MyLicFileLicenseProvider))]
	[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Assert,UnmanagedCode=true)]	
	[System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand,Name="FullTrust")]
	[System.Security.Permissions.UIPermissionAttribute(System.Security.Permissions.SecurityAction.Assert,Window=System.Security.Permissions.UIPermissionWindow.AllWindows)]
	[System.Security.Permissions.UIPermissionAttribute(System.Security.Permissions.SecurityAction.Assert,Clipboard=System.Security.Permissions.UIPermissionClipboard.AllClipboard)]
	public sealed class VectorDrawBaseControl : System.Windows.Forms.UserControl
	{
		#region Events


		/// <summary>
		/// Progress callback type that is passed to the vdxFcnv and OpenVDF conversion calls. It
		/// carries a whole percentage as a short, and OnPercent2 turns that value into a fraction
		/// for the document's meter.
		/// </summary>
		private delegate void PercentMeter2(short val);
		/// <summary>
		/// Private event used only as the delegate argument to those conversions. Each load or save
		/// branch subscribes OnPercent2 just before its call and removes it right after, so the
		/// invocation list is empty between conversions.
		/// </summary>
		private event PercentMeter2 Percent2;

		  #region Control Events

		/// <summary>
		/// Backing delegate for ControlCreated. Every public event in this region uses the same
		/// pattern: a private field, explicit add/remove accessors, and a Raise method that invokes
		/// the field only when it has subscribers.
		/// </summary>
		private ControlCreatedEventHandler mControlCreated;
		public event ControlCreatedEventHandler ControlCreated
		{
			add 
			{
				mControlCreated += value; 
			}
			remove 
			{
				mControlCreated -= value;
			}
		}
		/// <summary>
		/// Called from OnCreateControl, and also from WndProc when a message arrives before
		/// IsCreateFire has been set.
		/// </summary>
		private void RaiseControlCreated()
		{
			if (mControlCreated != null)
				mControlCreated();
		}

		private InitializeDocumentEventHandler mInitializeDocument;
		public event InitializeDocumentEventHandler InitializeDocument
		{
			add 
			{
				mInitializeDocument += value; 
			}

			remove 
			{
				mInitializeDocument -= value;
			}
		}
		/// <summary>
		/// Called at the end of OnInitializeDocument after the document's handlers are attached. It
		/// is also called with null when SetActiveDocument is given null, so subscribers must
		/// accept a null document.
		/// </summary>
		private void RaiseInitializeDocument(vdDocument document)
		{
			if (mInitializeDocument != null)
				mInitializeDocument(document);
		}
		private UnInitializeDocumentEventHandler mUnInitializeDocument;
		public event UnInitializeDocumentEventHandler UnInitializeDocument
		{
			add 
			{
				mUnInitializeDocument += value; 
			}
			remove 
			{
				mUnInitializeDocument -= value;
			}
		}
		/// <summary>
		/// Called at the end of OnUnInitializeDocument, after the handlers are detached and
		/// ActionControl is cleared. It receives null when no document was attached before.
		/// </summary>
		private void RaiseUnInitializeDocument(vdDocument document)
		{
			if (mUnInitializeDocument != null)
				mUnInitializeDocument(document);
		}



		private GetPassWordEventHandler mGetPassWord;
		public event GetPassWordEventHandler GetPassWord
		{
			add 
			{
				mGetPassWord += value; 
			}
			remove 
			{
				mGetPassWord -= value;
			}
		}
		/// <summary>
		/// Relays the document's password request. A subscriber can write the password or set
		/// cancel through the ref parameters, and those values flow back to the document through
		/// document_GetPassWord.
		/// </summary>
		private void RaiseGetPassWord(string drawingname, ref System.String password, ref bool cancel)
		{
			if (mGetPassWord != null)
				mGetPassWord(drawingname,ref   password,ref  cancel);
		}

		private SaveUnknownFileNameEventHandler mSaveUnknownFileName;
		public event SaveUnknownFileNameEventHandler SaveUnknownFileName
		{
			add 
			{
				mSaveUnknownFileName += value; 
			}
			remove 
			{
				mSaveUnknownFileName -= value;
			}
		}
		/// <summary>
		/// success starts as false, so when nobody subscribes, OnSaveUnknownFileName falls through
		/// to its built-in exporters.
		/// </summary>
		private void RaiseSaveUnknownFileName(object sender, string fileName, out bool success)
		{
			success = false;
			if (mSaveUnknownFileName != null)
				mSaveUnknownFileName(sender, fileName, out success);

		}

		private LoadUnknownFileNameEventHandler mLoadUnknownFileName;
		public event LoadUnknownFileNameEventHandler LoadUnknownFileName
		{
			add 
			{
				mLoadUnknownFileName += value; 
			}
			remove 
			{
				mLoadUnknownFileName -= value;
			}
		}
		/// <summary>
		/// When there is no subscriber, or the sender is not a vdDocument, success stays false and
		/// the document is not touched, which lets OnLoadUnknownFileName try its own importers.
		/// </summary>
		private void RaiseLoadUnknownFileName(object sender, string fileName, out bool success)
		{
			success = false;
			if (mLoadUnknownFileName != null)
			{
				vdDocument document=sender as vdDocument;
				if (document == null) 
					return;
				// The document is emptied, undo recording is switched off and actions are frozen
				// before the host fills it. This keeps the imported content from being recorded as
				// undoable steps.
				document.ClearAll();
				document.UndoHistory.PushEnable(false);
				document.FreezeActions=true;
				mLoadUnknownFileName(sender, fileName, out success);

				// EnsureDefaults runs after the host's import and before actions are unfrozen.
				// PopEnable must pair with the PushEnable above to restore the undo state that was
				// in force before.
				document.EnsureDefaults();
				document.FreezeActions=false;

				document.UndoHistory.PopEnable();
			}

		}

		private PromptEventHandler mPrompt;
		public event PromptEventHandler Prompt
		{
			add 
			{
				mPrompt += value;
			}
			remove 
			{
				mPrompt -= value;
			}
		}
		/// <summary>
		/// promptstr is passed by ref, so a subscriber can replace the prompt text the document
		/// will use.
		/// </summary>
		private void RaisePrompt(object sender, ref System.String promptstr)
		{		
			if (mPrompt != null)
				mPrompt(sender,ref promptstr);
		}

		private GetSaveFileFilterFormatEventHandler mGetSaveFileFilterFormat;
		public event GetSaveFileFilterFormatEventHandler GetSaveFileFilterFormat
		{
			add 
			{
				mGetSaveFileFilterFormat += value; 
			}
			remove 
			{
				mGetSaveFileFilterFormat -= value;
			}
		}
		/// <summary>
		/// Receives the complete filter built by OnGetSaveFileFilterFormat. A subscriber can edit
		/// or replace it through the ref parameter, and the result goes back to the document.
		/// </summary>
		private void RaiseGetSaveFileFilterFormat(ref System.String saveFilter)
		{
			if (mGetSaveFileFilterFormat!=null)
				mGetSaveFileFilterFormat(ref saveFilter);
		}



		private GetOpenFileFilterFormatEventHandler mGetOpenFileFilterFormat;
		public event GetOpenFileFilterFormatEventHandler GetOpenFileFilterFormat
		{
			add 
			{
				mGetOpenFileFilterFormat += value; 
			}
			remove 
			{
				mGetOpenFileFilterFormat -= value;
			}
		}
		/// <summary>
		/// Receives the filter built by OnGetOpenFileFilterFormat. A subscriber can append to it or
		/// replace it.
		/// </summary>
		private void RaiseGetOpenFileFilterFormat(ref System.String openFilter)
		{
			if (mGetOpenFileFilterFormat!=null)
				mGetOpenFileFilterFormat(ref openFilter);
		}


			private GetFileImagePreviewEventHandler mGetFileImagePreview;
			public event GetFileImagePreviewEventHandler GetFileImagePreview
			{
			add 
			{
			mGetFileImagePreview += value; 
			}
			remove 
			{
			mGetFileImagePreview -= value;
			}
			}
			/// <summary>
			/// img is set to null first so the out value is defined when nobody subscribes.
			/// OnGetFileImagePreview calls this only when its built-in preview returned null.
			/// </summary>
			private void RaiseGetFileImagePreview(object sender,System.String Filename,out System.Drawing.Image img)
			{
			img=null;
			if (mGetFileImagePreview!=null)
			mGetFileImagePreview(sender,Filename,out img);
			}




			private IsValidOpenFormatEventHandler mIsValidOpenFormat;
			public event IsValidOpenFormatEventHandler IsValidOpenFormat
			{
			add 
			{
			mIsValidOpenFormat += value; 
			}
			remove 
			{
			mIsValidOpenFormat -= value;
			}
			}
			/// <summary>
			/// success is passed by ref. OnIsValidOpenFormat calls this only after its own checks
			/// left it false, so a subscriber can accept extra extensions by setting it to true.
			/// </summary>
			private void RaiseIsValidOpenFormat(object sender,System.String extension,ref bool success)
			{
			if (mIsValidOpenFormat!=null)
			mIsValidOpenFormat(sender,extension,ref success);
			}


			private ActionDrawEventHandler mActionDraw;
			public event ActionDrawEventHandler ActionDraw
			{
			add 
			{
			mActionDraw += value; 
			}
			remove 
			{
			mActionDraw -= value;
			}
			}
			/// <summary>
			/// cancel is passed by ref, so a subscriber can stop the action's drawing for this
			/// pass. The action arrives cast to BaseAction and may be null.
			/// </summary>
			private void RaiseActionDraw(object sender,VectorDraw.Actions.BaseAction  action,bool isHideMode,ref bool cancel)
			{
			if (mActionDraw!=null)
			mActionDraw(sender,action,isHideMode,ref cancel);
			}


			private ActionJobLoopEventHandler mActionJobLoop;
			public event ActionJobLoopEventHandler ActionJobLoop
			{
			add 
			{
			mActionJobLoop += value; 
			}
			remove 
			{
			mActionJobLoop -= value;
			}
			}


			private ActionJobLoopExEventHandler mActionJobLoopEx;
			public event ActionJobLoopExEventHandler ActionJobLoopEx
			{
			add 
			{
			mActionJobLoopEx += value; 
			}
			remove 
			{
			mActionJobLoopEx -= value;
			}
			}
			/// <summary>
			/// Both kinds of subscriber receive the same cancel variable, and the message-aware Ex
			/// form runs first. If an Ex handler sets cancel, the plain handler sees true and may
			/// still change it, and the final value goes back to the document.
			/// </summary>
			private void RaiseActionJobLoop(object sender, VectorDraw.Actions.BaseAction action, VectorDraw.WinMessages.MessageManager.MSG msg, ref bool cancel)
			{
			if (mActionJobLoopEx != null)
			mActionJobLoopEx(sender, action, msg, ref cancel);
			if (mActionJobLoop != null)
			mActionJobLoop(sender, action, ref cancel);
			}



			private ScrollEventHandler mScroll;
		public event ScrollEventHandler vdScroll
			{
			add 
			{
			mScroll += value; 
			}
			remove 
			{
			mScroll -= value;
			}
			}
			/// <summary>
			/// cx and cy are passed by ref, so a handler can change the scroll amounts as well as
			/// cancel the scroll.
			/// </summary>
			private void RaiseScroll(Object sender,ref double cx,ref double cy,ref  bool cancel)
			{
			if (mScroll!=null)
			mScroll(sender,ref cx,ref  cy,ref  cancel);
			}



			private ResizeControlWindowEventHandler mResizeControlWindow;
			public event ResizeControlWindowEventHandler ResizeControlWindow
			{
			add 
			{
			mResizeControlWindow += value; 
			}
			remove 
			{
			mResizeControlWindow -= value;
			}
			}
			/// <summary>
			/// The new client size is passed by value; a handler can only cancel, not resize.
			/// </summary>
			private void RaiseResizeControlWindow(Object sender,System.Int32 cx,System.Int32 cy,ref  bool cancel)
			{
			if (mResizeControlWindow!=null)
			mResizeControlWindow(sender, cx, cy,ref  cancel);
			}



			private ActionDrawOsnapEventHandler mActionDrawOsnap;
			public event ActionDrawOsnapEventHandler ActionDrawOsnap
			{
			add 
			{
			mActionDrawOsnap += value; 
			}
			remove 
			{
			mActionDrawOsnap -= value;
			}
			}
			/// <summary>
			/// The render and osnap mode are passed through so a handler can draw its own snap
			/// marker and set cancel.
			/// </summary>
			private void RaiseActionDrawOsnap(Object sender, VectorDraw.Geometry.OsnapMode  mode,VectorDraw.Render.vdRender render,ref bool cancel)
			{
			if (mActionDrawOsnap!=null)
			mActionDrawOsnap(sender,mode,render,ref cancel);
			}




			private NoFileFindEventHandler mNoFileFind;
			public event NoFileFindEventHandler NoFileFind
			{
			add 
			{
			mNoFileFind += value; 
			}
			remove 
			{
			mNoFileFind -= value;
			}
			}
			/// <summary>
			/// A handler can put a replacement path in fileName and report success, so the document
			/// can retry with the new location.
			/// </summary>
			private void RaiseNoFileFind(Object sender,ref System.String fileName,ref bool success)
			{
			if (mNoFileFind!=null)
			mNoFileFind(sender,ref fileName,ref  success);
			}



			private OpenUrlEventHandler mOpenUrl;
			public event OpenUrlEventHandler OpenUrl
			{
			add 
			{
			mOpenUrl += value; 
			}
			remove 
			{
			mOpenUrl -= value;
			}
			}
			/// <summary>
			/// urlname is passed by ref, so a handler can redirect the link or cancel opening it.
			/// </summary>
			private void RaiseOpenUrl(object sender,ref System.String urlname ,ref bool cancel)
			{
			if (mOpenUrl!=null)
			mOpenUrl(sender,ref urlname,ref cancel);
			}



			private AfterNewDocumentEventHandler mAfterNewDocument;
			public event AfterNewDocumentEventHandler AfterNewDocument
			{
			add 
			{
			mAfterNewDocument += value; 
			}
			remove 
			{
			mAfterNewDocument -= value;
			}
			}

			 

			private void RaiseAfterNewDocument(object sender)
			{
			if (mAfterNewDocument!=null)
			mAfterNewDocument(sender);
			}




			private FigureDrawGripsEventHandler mFigureDrawGrips;
			public event FigureDrawGripsEventHandler FigureDrawGrips
			{
			add 
			{
			mFigureDrawGrips += value; 
			}
			remove 
			{
			mFigureDrawGrips -= value;
			}
			}
			/// <summary>
			/// Lets a handler draw a figure's grips with the given render. Setting cancel tells the
			/// document not to draw its own grips.
			/// </summary>
			private void RaiseFigureDrawGrips(object sender,VectorDraw.Render.vdRender render,ref bool cancel)
			{
			if (mFigureDrawGrips!=null)
			mFigureDrawGrips(sender,render,ref cancel);
			}



			private DrawBackgroundEventHandler mDrawBackground;
			public event DrawBackgroundEventHandler DrawBackground
			{
			add 
			{
			mDrawBackground += value; 
			}
			remove 
			{
			mDrawBackground -= value;
			}
			}
			private void RaiseDrawBackground(object sender,VectorDraw.Render.vdRender render,ref bool cancel)
			{
			if (mDrawBackground!=null)
			mDrawBackground(sender,render,ref cancel);
			}



			private DrawOverAllEventHandler mDrawOverAll;
			public event DrawOverAllEventHandler DrawOverAll
			{
			add 
			{
			mDrawOverAll += value; 
			}
			remove 
			{
			mDrawOverAll -= value;
			}
			}
			private void RaiseDrawOverAll(object sender,VectorDraw.Render.vdRender render,ref  bool cancel)
			{
			if (mDrawOverAll!=null)
			mDrawOverAll(sender,render,ref cancel);
			}



			private DrawAfterEventHandler mDrawAfter;
			public event DrawAfterEventHandler DrawAfter
			{
			add 
			{
			mDrawAfter += value; 
			}
			remove 
			{
			mDrawAfter -= value;
			}
			}
			private void RaiseDrawAfter(object sender,VectorDraw.Render.vdRender render)
			{
			if (mDrawAfter!=null)
			mDrawAfter(sender,render);
			}




			private DrawEventHandler mDraw;
			public event DrawEventHandler Draw
			{
			add 
			{
			mDraw += value; 
			}
			remove 
			{
			mDraw -= value;
			}
			}
			/// <summary>
			/// The Draw family of events (background, draw, over-all, after) all receive the active
			/// render. Only the ones with a ref cancel can stop the document's own drawing step.
			/// </summary>
			private void RaiseDraw(object sender,VectorDraw.Render.vdRender render,ref bool cancel)
			{
			if (mDraw!=null)
			mDraw(sender,render,ref cancel);
			}




			private FilterFigureEventHandler mFilterFigure;
			public event FilterFigureEventHandler FilterFigure
			{
			add 
			{
			mFilterFigure += value; 
			}
			remove 
			{
			mFilterFigure -= value;
			}
			}
			/// <summary>
			/// JobId tells the handler which filtering job is running. Setting cancel excludes this
			/// figure from that job.
			/// </summary>
			private void RaiseFilterFigure(object sender,VdConstFilterFig JobId,VectorDraw.Professional.vdPrimaries.vdFigure fig,ref bool cancel)
			{
			if (mFilterFigure!=null)
			mFilterFigure(sender,JobId,fig,ref cancel);
			}




			private MoveGripPointsAtEventHandler mMoveGripPointsAt;
			public event MoveGripPointsAtEventHandler MoveGripPointsAt
			{
			add 
			{
			mMoveGripPointsAt += value; 
			}
			remove 
			{
			mMoveGripPointsAt -= value;
			}
			}
			/// <summary>
			/// Indexes names the grips being moved and dx, dy, dz give the offset. A handler can
			/// cancel the move.
			/// </summary>
			private void RaiseMoveGripPointsAt(object sender, VectorDraw.Geometry.Int32Array Indexes, double dx,double dy, double dz,ref bool cancel)
			{
			if (mMoveGripPointsAt!=null)
			mMoveGripPointsAt(sender,Indexes,  dx, dy,  dz,ref cancel);
			}




			private GetGripPointsEventHandler mGetGripPoints;
			public event GetGripPointsEventHandler GetGripPoints
			{
			add 
			{
			mGetGripPoints += value; 
			}
			remove 
			{
			mGetGripPoints -= value;
			}
			}
			/// <summary>
			/// gripPoints is the collection the figure is about to expose. A handler can edit it in
			/// place or cancel.
			/// </summary>
			private void RaiseGetGripPoints(object sender,VectorDraw.Geometry.gPoints gripPoints,ref bool cancel)
			{
			if (mGetGripPoints!=null)
			mGetGripPoints(sender,gripPoints,ref cancel);
			}




			private EraseObjectEventHandler mEraseObject;
			public event EraseObjectEventHandler EraseObject
			{
			add 
			{
			mEraseObject += value; 
			}
			remove 
			{
			mEraseObject -= value;
			}
			}
			private void RaiseEraseObject(object sender,ref bool cancel)
			{
			if (mEraseObject!=null)
			mEraseObject(sender,ref cancel);
			}


			private DrawAfterFigureEventHandler mDrawAfterFigure;
			public event DrawAfterFigureEventHandler DrawAfterFigure
			{
			add 
			{
			mDrawAfterFigure += value; 
			}
			remove 
			{
			mDrawAfterFigure -= value;
			}
			}
			private void RaiseDrawAfterFigure(object sender,VectorDraw.Render.vdRender render)
			{
			if (mDrawAfterFigure!=null)
			mDrawAfterFigure(sender, render);
			}




			private DrawFigureEventHandler mDrawFigure;
			public event DrawFigureEventHandler DrawFigure
			{
			add 
			{
			mDrawFigure += value; 
			}
			remove 
			{
			mDrawFigure -= value;
			}
			}
			private void RaiseDrawFigure(object sender,VectorDraw.Render.vdRender render,ref bool cancel)
			{
			if (mDrawFigure!=null)
			mDrawFigure(sender,render,ref cancel);
			}




			private BeforeOpenDocumentEventHandler mBeforeOpenDocument;
			public event BeforeOpenDocumentEventHandler BeforeOpenDocument
			{
			add 
			{
			mBeforeOpenDocument += value; 
			}
			remove 
			{
			mBeforeOpenDocument -= value;
			}
			}
			private void RaiseBeforeOpenDocument(object sender)
			{
			if (mBeforeOpenDocument!=null)
			mBeforeOpenDocument(sender);
			}



			private BeforeModifyObjectEventHandler mBeforeModifyObject;
			public event BeforeModifyObjectEventHandler BeforeModifyObject
			{
			add 
			{
			mBeforeModifyObject += value; 
			}
			remove 
			{
			mBeforeModifyObject -= value;
			}
			}
			/// <summary>
			/// Raised before a property change with the new value, which the handler can veto
			/// through cancel. AfterModifyObject follows only when the change goes ahead.
			/// </summary>
			private void RaiseBeforeModifyObject(object sender,System.String propertyname,System.Object newvalue,ref bool cancel)
			{
			if (mBeforeModifyObject !=null)
			mBeforeModifyObject(sender,propertyname,newvalue,ref cancel);
			}





			private AfterOpenDocumentEventHandler mAfterOpenDocument;
			public event AfterOpenDocumentEventHandler AfterOpenDocument
			{
			add 
			{
			mAfterOpenDocument += value; 
			}
			remove 
			{
			mAfterOpenDocument -= value;
			}
			}
			private void RaiseAfterOpenDocument(object sender)
			{
			if (mAfterOpenDocument!=null)
			mAfterOpenDocument(sender);
			}




			private AfterModifyObjectEventHandler mAfterModifyObject;
			public event AfterModifyObjectEventHandler AfterModifyObject
			{
			add 
			{
			mAfterModifyObject += value; 
			}
			remove 
			{
			mAfterModifyObject -= value;
			}
			}
			private void RaiseAfterModifyObject(object sender,System.String propertyname)
			{
			if (mAfterModifyObject!=null)
			mAfterModifyObject(sender,propertyname);
			}



			private AfterAddItemEventHandler mAfterAddItem;
			public event AfterAddItemEventHandler AfterAddItem
			{
			add 
			{
			mAfterAddItem += value; 
			}
			remove 
			{
			mAfterAddItem -= value;
			}
			}
			private void RaiseAfterAddItem(System.Object obj)
			{
			if (mAfterAddItem!=null)
			mAfterAddItem(obj);
			}



			private AddItemEventHandler mAddItem;
			public event AddItemEventHandler AddItem
			{
			add 
			{
			mAddItem += value; 
			}
			remove 
			{
			mAddItem -= value;
			}
			}
			/// <summary>
			/// Cancelable counterpart of AfterAddItem. Setting Cancel tells the document not to add
			/// obj.
			/// </summary>
			private void RaiseAddItem(System.Object obj,ref bool  Cancel)
			{
			if (mAddItem!=null)
			mAddItem(obj,ref Cancel);
			}



			private ProgressEventHandler mProgress;
			public event ProgressEventHandler Progress
			{
			add 
			{
			mProgress += value; 
			}
			remove 
			{
			mProgress -= value;
			}
			}
			/// <summary>
			/// percent is a long here, unlike the short used by the private PercentMeter2 callback.
			/// </summary>
			private void RaiseProgress(object sender,System.Int64 percent,System.String jobDescription)
			{

			if (mProgress!=null)
			mProgress(sender,percent,jobDescription);
			}




			private InitBaseActionEventHandler mInitBaseAction;
			public event InitBaseActionEventHandler InitBaseAction
			{
			add 
			{
			mInitBaseAction += value; 
			}
			remove 
			{
			mInitBaseAction -= value;
			}
			}
			/// <summary>
			/// action is passed by ref. A handler that stores a non-null object here replaces the
			/// default ActionManager that OnInitBaseAction would otherwise create.
			/// </summary>
			private void RaiseInitBaseAction(object sender,ref object action)
			{
			if (mInitBaseAction!=null)
			mInitBaseAction(sender,ref action);
			}



			private WindowProcEventHandler mWindowProc;
			public event WindowProcEventHandler WindowProc
			{
			add 
			{
			mWindowProc += value; 
			}
			remove 
			{
			mWindowProc -= value;
			}
			}
			private void RaiseWindowProc(ref System.Windows.Forms.Message m)
			{
			if (mWindowProc!=null)
			mWindowProc(ref m);
			}

			 

			private HandleDestroyedEventHandler mHandleDestroyed;
			public event HandleDestroyedEventHandler vdHandleDestroyed
			{
			add 
			{
			mHandleDestroyed += value; 
			}
			remove 
			{
			mHandleDestroyed -= value;
			}
			}
			/// <summary>
			/// Raised by OnHandleDestroyed after the layout and the base class have handled the
			/// event.
			/// </summary>
			private void RaiseHandleDestroyed(EventArgs e)
			{
			if (mHandleDestroyed!=null)
			mHandleDestroyed(e);
			}



			private PaintEventHandler mPaint;
			public event PaintEventHandler vdPaint
			{
			add 
			{
			mPaint += value; 
			}
			remove 
			{
			mPaint -= value;
			}
			}
			private void RaisePaint(PaintEventArgs e)
			{
			if (mPaint!=null)
			mPaint(e);
			}




			private InvalidatedEventHandler mInvalidated;
			public event InvalidatedEventHandler vdInvalidated
			{
			add 
			{
			mInvalidated += value; 
			}
			remove 
			{
			mInvalidated -= value;
			}
			}
			private void RaiseInvalidated(InvalidateEventArgs e)
			{
			if (mInvalidated!=null)
			mInvalidated(e);
			}




			private DragDropEventHandler mDragDrop;
			public event DragDropEventHandler vdDragDrop
			{
			add 
			{
			mDragDrop += value; 
			}
			remove 
			{
			mDragDrop -= value;
			}
			}
			/// <summary>
			/// Each drag, key and mouse Raise method below starts with bCancel set to false and
			/// returns whatever the subscribers leave in it. The matching override returns early
			/// when the result is true, so the active layout never sees that input.
			/// </summary>
			private bool RaiseDragDrop(DragEventArgs drgevent)
			{
			bool bCancel=false;
			if (mDragDrop!=null)
			mDragDrop(drgevent,ref bCancel);
			return bCancel;
			}



			private DragEnterEventHandler mDragEnter;
			public event DragEnterEventHandler vdDragEnter
			{
			add 
			{
			mDragEnter += value; 
			}
			remove 
			{
			mDragEnter -= value;
			}
			}
			private bool RaiseDragEnter(DragEventArgs drgevent)
			{
			bool bCancel=false;
			if (mDragEnter!=null)
			mDragEnter(drgevent,ref bCancel);
			return bCancel;
			}




			private DragLeaveEventHandler mDragLeave;
			public event DragLeaveEventHandler vdDragLeave
			{
			add 
			{
			mDragLeave += value; 
			}
			remove 
			{
			mDragLeave -= value;
			}
			}
			private bool RaiseDragLeave(EventArgs e)
			{
			bool bCancel=false;
			if (mDragLeave!=null)
			mDragLeave(e,ref bCancel);
			return bCancel;
			}




			private DragOverEventHandler mDragOver;
			public event DragOverEventHandler vdDragOver
			{
			add 
			{
			mDragOver += value; 
			}
			remove 
			{
			mDragOver -= value;
			}
			}
			private bool RaiseDragOver(DragEventArgs drgevent)
			{
			bool bCancel=false;
			if (mDragOver!=null)
			mDragOver(drgevent,ref bCancel);
			return bCancel;
			}




			private GotFocusEventHandler mGotFocus;
			public event GotFocusEventHandler vdGotFocus
			{
			add 
			{
			mGotFocus += value; 
			}
			remove 
			{
			mGotFocus -= value;
			}
			}
			/// <summary>
			/// Focus events have no cancel flag. They are raised after the layout has been told
			/// about the focus change.
			/// </summary>
			private void RaiseGotFocus(EventArgs e)
			{
			if (mGotFocus!=null)
			mGotFocus(e);
			}




			private LostFocusEventHandler mLostFocus;
			public event LostFocusEventHandler vdLostFocus
			{
			add 
			{
			mLostFocus += value; 
			}
			remove 
			{
			mLostFocus -= value;
			}
			}
			private void RaiseLostFocus(EventArgs e)
			{
			if (mLostFocus!=null)
			mLostFocus(e);
			}




			private KeyDownEventHandler mKeyDown;
			public event KeyDownEventHandler vdKeyDown
			{
			add 
			{
			mKeyDown += value; 
			}
			remove 
			{
			mKeyDown -= value;
			}
			}
			private bool RaiseKeyDown(KeyEventArgs e)
			{
			bool bCancel=false;
			if (mKeyDown!=null)
			mKeyDown(e,ref bCancel);
			return bCancel;
			}




			private KeyPressEventHandler mKeyPress;
			public event KeyPressEventHandler vdKeyPress
			{
			add 
			{
			mKeyPress += value; 
			}
			remove 
			{
			mKeyPress -= value;
			}
			}
			private bool RaiseKeyPress(KeyPressEventArgs e)
			{
			bool bCancel=false;
			if (mKeyPress!=null)
			mKeyPress(e,ref bCancel);
			return bCancel;
			}




			private KeyUpEventHandler mKeyUp;
			public event KeyUpEventHandler vdKeyUp
			{
			add 
			{
			mKeyUp += value; 
			}
			remove 
			{
			mKeyUp -= value;
			}
			}
			private bool RaiseKeyUp(KeyEventArgs e)
			{
			bool bCancel=false;
			if (mKeyUp!=null)
			mKeyUp(e,ref bCancel);
			return bCancel;
			}




			private MouseClickEventHandler mMouseClick;
			public event MouseClickEventHandler vdMouseClick
			{
			add 
			{
			mMouseClick += value; 
			}
			remove 
			{
			mMouseClick -= value;
			}
			}
			private bool RaiseMouseClick(MouseEventArgs e)
			{
			bool bCancel=false;
			if (mMouseClick!=null)
			mMouseClick(e,ref bCancel);
			return bCancel;
			}



			private MouseDoubleClickEventHandler mMouseDoubleClick;
			public event MouseDoubleClickEventHandler vdMouseDoubleClick
			{
			add 
			{
			mMouseDoubleClick += value; 
			}
			remove 
			{
			mMouseDoubleClick -= value;
			}
			}
			private bool RaiseMouseDoubleClick(MouseEventArgs e)
			{
			bool bCancel=false;
			if (mMouseDoubleClick!=null)
			mMouseDoubleClick(e,ref bCancel);
			return bCancel;
			}



			private MouseDownEventHandler mMouseDown;
			public event MouseDownEventHandler vdMouseDown
			{
			add 
			{
			mMouseDown += value; 
			}
			remove 
			{
			mMouseDown -= value;
			}
			}
			private bool RaiseMouseDown(MouseEventArgs e)
			{
			bool bCancel=false;
			if (mMouseDown!=null)
			mMouseDown(e,ref bCancel);
			return bCancel;
			}



			private MouseEnterEventHandler mMouseEnter;
			public event MouseEnterEventHandler vdMouseEnter
			{
			add 
			{
			mMouseEnter += value; 
			}
			remove 
			{
			mMouseEnter -= value;
			}
			}
			private bool RaiseMouseEnter(EventArgs e)
			{
			bool bCancel=false;
			if (mMouseEnter!=null)
			mMouseEnter(e,ref bCancel);
			return bCancel;
			}




			private MouseLeaveEventHandler mMouseLeave;
			public event MouseLeaveEventHandler vdMouseLeave
			{
			add 
			{
			mMouseLeave += value; 
			}
			remove 
			{
			mMouseLeave -= value;
			}
			}
			private bool RaiseMouseLeave(EventArgs e)
			{
			bool bCancel=false;
			if (mMouseLeave!=null)
			mMouseLeave(e,ref bCancel);
			return bCancel;
			}





			private MouseMoveEventHandler mMouseMove;
			public event MouseMoveEventHandler vdMouseMove
			{
			add 
			{
			mMouseMove += value; 
			}
			remove 
			{
			mMouseMove -= value;
			}
			}
			private bool RaiseMouseMove(MouseEventArgs e)
			{
			bool bCancel=false;
			if (mMouseMove!=null)
			mMouseMove(e,ref bCancel);
			return bCancel;
			}





			private MouseMoveAfterEventHandler mMouseMoveAfter;
			public event MouseMoveAfterEventHandler MouseMoveAfter
			{
			add 
			{
			mMouseMoveAfter += value; 
			}
			remove 
			{
			mMouseMoveAfter -= value;
			}
			}
			/// <summary>
			/// Not cancelable. It is raised at the end of OnMouseMove after the layout has handled
			/// the move, so it is skipped for duplicate positions and for moves a vdMouseMove
			/// subscriber cancelled.
			/// </summary>
			private void RaiseMouseMoveAfter(MouseEventArgs e)
			{
			if (mMouseMoveAfter!=null)
			mMouseMoveAfter(e);
			}





			private MouseUpEventHandler mMouseUp;
			public event MouseUpEventHandler vdMouseUp
			{
			add 
			{
			mMouseUp += value; 
			}
			remove 
			{
			mMouseUp -= value;
			}
			}
			private bool RaiseMouseUp(MouseEventArgs e)
			{
			bool bCancel=false;
			if (mMouseUp!=null)
			mMouseUp(e,ref bCancel);
			return bCancel;
			}




			private MouseWheelEventHandler mMouseWheel;
			public event MouseWheelEventHandler vdMouseWheel
			{
			add 
			{
			mMouseWheel += value; 
			}
			remove 
			{
			mMouseWheel -= value;
			}
			}
			private bool RaiseMouseWheel(MouseEventArgs e)
			{
			bool bCancel=false;
			if (mMouseWheel!=null)
			mMouseWheel(e,ref bCancel);
			return bCancel;
			}




			private MouseHoverEventHandler mMouseHover;
			public event MouseHoverEventHandler vdMouseHover
			{
			add 
			{
			mMouseHover += value; 
			}
			remove 
			{
			mMouseHover -= value;
			}
			}
			private bool RaiseMouseHover(EventArgs e)
			{
			bool bCancel=false;
			if (mMouseHover!=null)
			mMouseHover(e,ref bCancel);
			return bCancel;
			}




			private ResizeEventHandler mResize;
			public event ResizeEventHandler vdResize
			{
			add 
			{
			mResize += value; 
			}
			remove 
			{
			mResize -= value;
			}
			}
			private bool RaiseResize(EventArgs e)
			{
			bool bCancel=false;
			if (mResize!=null)
			mResize(e,ref bCancel);
			return bCancel;
			}



			private DoubleClickEventHandler mDoubleClick;
			public event DoubleClickEventHandler vdDoubleClick
			{
			add 
			{
			mDoubleClick += value; 
			}
			remove 
			{
			mDoubleClick -= value;
			}
			}
			/// <summary>
			/// Raised by OnDoubleClick. The layout does not receive plain double clicks from this
			/// control, so the returned flag has no further effect.
			/// </summary>
			private bool RaiseDoubleClick(EventArgs e)
			{
			bool bCancel=false;
			if (mDoubleClick!=null)
			mDoubleClick(e,ref bCancel);
			return bCancel;
			}


			private SelectionsAddItemEventHandler mSelectionsAddItem;
			public event SelectionsAddItemEventHandler SelectionsAddItem
			{
			add 
			{
			mSelectionsAddItem += value; 
			}
			remove 
			{
			mSelectionsAddItem -= value;
			}
			}
			/// <summary>
			/// The result goes back through Selections_OnAddItem to the selection collection.
			/// Returning true asks the collection not to add the item.
			/// </summary>
			private bool RaiseSelectionsAddItem(vdSelections  sender,vdCollections.vdSelection item)
			{
			 bool cancel=false;
			if (mSelectionsAddItem!=null)
			mSelectionsAddItem(sender,item,ref  cancel);
			return cancel;
			}


			private SelectionsRemoveItemEventHandler mSelectionsRemoveItem;
			public event SelectionsRemoveItemEventHandler SelectionsRemoveItem
			{
			add 
			{
			mSelectionsRemoveItem += value; 
			}
			remove 
			{
			mSelectionsRemoveItem -= value;
			}
			}
			private  void RaiseSelectionsRemoveItem(vdSelections  sender,vdCollections.vdSelection item)
			{
			if (mSelectionsRemoveItem!=null)
			mSelectionsRemoveItem(sender,item);
			}


			private SelectionsRemoveAllItemsEventHandler mSelectionsRemoveAllItems;
			public event SelectionsRemoveAllItemsEventHandler SelectionsRemoveAllItems
			{
			add 
			{
			mSelectionsRemoveAllItems += value; 
			}
			remove 
			{
			mSelectionsRemoveAllItems -= value;
			}
			}
			/// <summary>
			/// Receives the selection collection as cast by Selections_OnRemoveAllItems, which is
			/// null if the sender was not a vdSelections.
			/// </summary>
			private void RaiseSelectionsRemoveAllItems(vdSelections  sender)
			{
			if (mSelectionsRemoveAllItems!=null)
			mSelectionsRemoveAllItems(sender);
			}



			private ActionLayoutActivatedEventHandler mActionLayoutActivated;
			public event ActionLayoutActivatedEventHandler ActionLayoutActivated 
			{
			add 
			{
			mActionLayoutActivated += value; 
			}
			remove 
			{
			mActionLayoutActivated -= value;
			}
			}
			/// <summary>
			/// Passes both the layout that lost activation and the one that gained it, so a handler
			/// can update UI for the switch.
			/// </summary>
			private void RaiseActionLayoutActivated(Object sender,vdLayout  deactivated, vdLayout activated)
			{
			if (mActionLayoutActivated != null)
				mActionLayoutActivated(sender,deactivated,activated);
			}



			private GripSelectionModifiedEventHandler mGripSelectionModified;
			public event GripSelectionModifiedEventHandler GripSelectionModified
			{
			add 
			{
			mGripSelectionModified += value; 
			}
			remove 
			{
			mGripSelectionModified -= value;
			}
			}
			/// <summary>
			/// Public, unlike most Raise methods. Besides document_GripSelectionModified, outside
			/// code can call it directly to notify the same subscribers.
			/// </summary>
			public  void RaiseGripSelectionModified(Object sender,VectorDraw.Professional.vdPrimaries.vdLayout layout,VectorDraw.Professional.vdCollections.vdSelection gripSelection)
			{
			if (mGripSelectionModified!=null)
			mGripSelectionModified(sender,layout,gripSelection);
			}




			private FilterActionPointEventHandler mFilterActionPoint;
			public event FilterActionPointEventHandler FilterActionPoint
			{
			add 
			{
			mFilterActionPoint += value; 
			}
			remove 
			{
			mFilterActionPoint -= value;
			}
			}
			/// <summary>
			/// pt is passed by ref, so a handler can move a point an action is about to use, for
			/// example to snap or clamp it.
			/// </summary>
			public void RaiseFilterActionPoint(object sender, object action,ref VectorDraw.Geometry.gPoint pt)
			{
			if (mFilterActionPoint!=null)
			mFilterActionPoint(sender,action,ref pt);
			}



			private GetDimensionTextEventHandler mGetDimensionText;
			public event GetDimensionTextEventHandler GetDimensionText
			{
			add 
			{
			mGetDimensionText += value; 
			}
			remove 
			{
			mGetDimensionText -= value;
			}
			}
			/// <summary>
			/// newText is passed by ref, so a handler can replace the text a dimension will
			/// display.
			/// </summary>
			public void RaiseGetDimensionText(Object sender, ref System.String newText )
			{
			if (mGetDimensionText!=null)
			mGetDimensionText  (sender,ref newText);
			}



			private ActionErrorEventHandler mActionError;
			public event ActionErrorEventHandler ActionError
			{
			add 
			{
			mActionError += value; 
			}
			remove 
			{
			mActionError -= value;
			}
			}
			public  void RaiseActionError(Object sender, System.String actionName)
			{
			if (mActionError!=null)
			mActionError(sender,actionName);
			}




			private ActionEndEventHandler mActionEnd;
			public event ActionEndEventHandler ActionEnd
			{
			add 
			{
			mActionEnd += value; 
			}
			remove 
			{
			mActionEnd -= value;
			}
			}
			public  void RaiseActionEnd(Object sender, System.String actionName)            
			{
			if (mActionEnd!=null)
			mActionEnd(sender,actionName);
			}



			private ActionStartEventHandler mActionStart;
			public event ActionStartEventHandler ActionStart
			{
			add 
			{
			mActionStart += value; 
			}
			remove 
			{
			mActionStart -= value;
			}
			}
			/// <summary>
			/// cancel is passed by ref, so a handler can stop the named action from starting.
			/// </summary>
			public void RaiseActionStart(Object sender, System.String actionName, ref System.Boolean cancel)
			{
			if (mActionStart!=null )
			mActionStart(sender,actionName,ref cancel);
			}

			private TimerEventHandler mOnTimer;
			public event TimerEventHandler OnTimer
			{
			add 
			{
			mOnTimer += value; 
			}
			remove 
			{
			mOnTimer -= value;
			}
			}
			/// <summary>
			/// Raised on every mTimer tick before the idle call, whether or not the control is
			/// visible.
			/// </summary>
			private void RaiseOnTimer()
			{
			if (mOnTimer!=null)
				mOnTimer(this);
			}
			#endregion


		#endregion

		#region Ovveride Properties And Methods
		//
		//
		//  overwrite some properties and methods that are decleared as public
		//  so don't have public access on this class
		//

			[Browsable(false)]
			public override Color BackColor 
			{
			// Browsable(false) hides this property from the designer's property grid. The getter
			// and setter only delegate to UserControl, so behavior is unchanged, and OnPaint uses
			// this color to fill the control when no document is attached.
			get 
			{
			return base.BackColor;
			}
			set 
			{
			base.BackColor = value;
			}
			}
		[Browsable(false)]
		public override Image BackgroundImage
		{
			// Hidden from the property grid like BackColor; it only delegates to the base
			// implementation.
			get 
			{
				return base.BackgroundImage;
			}
			set
			{
				base.BackgroundImage = value;
			}
		}
		[Browsable(false)]
		public override ImageLayout BackgroundImageLayout
		{
			get 
			{
				return base.BackgroundImageLayout;
			}
			set
			{
				base.BackgroundImageLayout = value;
			}
		}
		[Browsable(false)]
		public override Font Font
		{
			// Hidden from the property grid; it only delegates to the base Font.
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
			}
		}
		[Browsable(false)]
		public override Color ForeColor
		{
			// Hidden from the property grid; it only delegates to the base ForeColor.
			get 
			{ 
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
			}
		}




		

		#endregion

		#region Variables

		/// <summary>
		/// Static, so it is shared by every instance of the control in the process. Setting
		/// EnableAutoGripOn on one control changes what every other control copies into its
		/// document the next time it reads the property or builds a default action in
		/// OnInitBaseAction.
		/// </summary>
		private static bool mEnableAutoGripOn=true;

        /// <summary>
        /// Changed only through SetActiveDocument, so handlers are attached and detached together
        /// with it. It stays null until EnsureDocument runs from OnLoad or the host supplies a
        /// document.
        /// </summary>
        private VectorDraw.Professional.vdObjects.vdDocument mDocument=null;
		/// <summary>
		/// Obtained in the constructor from LicenseManager.Validate and released in Dispose.
		/// </summary>
		private License license = null;

		/// <summary>
		/// If true it will disable the talveRia Save/Open methods.
		/// </summary>
		private bool mDisableFenberelDxf=false;

		#endregion
        
		#region Properties

        /// <summary>
        /// Gets the active vdDocument of the control.
        /// </summary>
        public VectorDraw.Professional.vdObjects.vdDocument ActiveDocument
        {
            // Null before OnLoad unless the host has called SetActiveDocument.
            get { return mDocument; }
        }

        /// <summary>
        /// If true it will disable the talveRia Save/Open methods.
        /// </summary>
        public bool DisableFenberelDxf
        {
            // When true, OnLoadUnknownFileName and OnSaveUnknownFileName skip the talveRia DXF
            // branch and .dxf files go to the vdxFcnv path. The static LoadFromStream does not
            // check this flag.
            get { return mDisableFenberelDxf; }
			set  { mDisableFenberelDxf=value; }
        }

		/// <summary>
		/// gets or sets when EnableAutoGripOn are true (default) then even if action is not RubberBand an AutoGripOn action thread will start.
		/// </summary>
		public bool EnableAutoGripOn
		{
			// Reading the property also copies the shared static value into the active document.
			// This brings that document back in line after another instance changed the static
			// field.
			get
			{
				if (this.mDocument!=null)
					this.mDocument.EnableAutoGripOn =mEnableAutoGripOn;
				return mEnableAutoGripOn;
			}
			set
			{
				// The new value is stored in the static field, so it applies to all controls, and
				// is pushed at once only into this control's document.
				mEnableAutoGripOn=value;
				if (this.mDocument!=null)
					this.mDocument.EnableAutoGripOn = mEnableAutoGripOn;
			}
		}



		/// <summary>
		/// Set once ControlCreated has been raised, either by OnCreateControl or by the first
		/// message seen in WndProc.
		/// </summary>
		private bool IsCreateFire=false;


		#endregion

		#region Custom mouse pointer

		/// <summary>
		/// The current cursor used on vdDraw. It masks the official Cursor.
		/// The official Cursor is used in order to display the CustomMousePointer in bitmap format.
		/// </summary>
		public System.Windows.Forms.Cursor GetCustomMousePointer()
		{
				// Returns the last value given to SetCustomMousePointer, which may be null. It can
				// differ from Cursor, which holds a resource cursor while the custom pointer is
				// null.
				return this.mCustomMousePointer;
		}
		System.Windows.Forms.Cursor mCustomMousePointer;
		/// <summary>
		/// The current cursor used on vdDraw. It masks the official Cursor.
		/// The official Cursor is used in order to display the CustomMousePointer in bitmap format.
		/// </summary>
		public void SetCustomMousePointer(System.Windows.Forms.Cursor newCursor)
		{
			// A null pointer means the document draws its own cursor. ShowCursor is turned on, and
			// Cursor is loaded from an embedded resource chosen by Kernel32.IsMonoVM. The
			// mCustomMousePointerIsNull flag skips this on repeated null calls, so the resource is
			// not reloaded every time OnMouseEnter reapplies a null pointer.
			if (newCursor==null)
			{
					if (!mCustomMousePointerIsNull)
					{
						if (this.ActiveDocument!=null)
							this.ActiveDocument.GlobalRenderProperties.ShowCursor=true;
				
						if (Kernel32.IsMonoVM)
							this.Cursor=new Cursor(this.GetType().Assembly.GetManifestResourceStream("GarlaZa.Resources.NullCursorMono.cur"));
						else
							this.Cursor=new Cursor(this.GetType().Assembly.GetManifestResourceStream("GarlaZa.Resources.Null.cur"));
						mCustomMousePointerIsNull=true;
					}
			}
				else
			{
				// A non-null pointer hides the document-drawn cursor and becomes the control's
				// Cursor. The reference check avoids reassigning the same instance on each
				// OnMouseEnter.
				if (!object.ReferenceEquals(this.Cursor,newCursor))
				{
					if (this.ActiveDocument!=null)
						this.ActiveDocument.GlobalRenderProperties.ShowCursor=false;
					this.Cursor=newCursor;
				}
				mCustomMousePointerIsNull=false;
			}
			// The pointer is stored in both cases so OnMouseEnter can reapply it whenever the
			// mouse re-enters the control.
			mCustomMousePointer=newCursor;
		}
		/// <summary>
		/// True while the control shows the resource cursor in place of a custom pointer. It starts
		/// false, so the first null call always loads the resource.
		/// </summary>
		private bool mCustomMousePointerIsNull=false;


		#endregion

		#region Static Methods
		/// <summary>
		/// Picks a loader from the suffix of fileTypeExtension, compared case-insensitively with
		/// the current culture; for example, "Plan.DXF" goes to the talveRia reader. It returns
		/// false for a null document or stream, for an unmatched suffix, and for any exception
		/// inside the try, including one from a null extension. It raises none of the control's
		/// events.
		/// </summary>
		public static	bool LoadFromStream (vdDocument document,System.IO.Stream stream,string  fileTypeExtension)
		{ 
			if (document==null ||stream==null)
				return false;
			bool success=false;

			// The document's open flags are saved, set to OpenFastLines|LoadFonts for this load,
			// and restored after the try/catch. Because the catch swallows every exception, the
			// restore runs even when a loader fails.
			vdDocument.OpenFlags currentOpenFlag=document.Openflags;
			document.Openflags=vdDocument.OpenFlags.OpenFastLines|vdDocument.OpenFlags.LoadFonts;

			try
			{
				if (fileTypeExtension.EndsWith(".vdml",StringComparison.CurrentCultureIgnoreCase))
				{
					// .vdml and .vdcl both go through LoadFromMemory and differ only in the second
					// argument: false for .vdml, true for .vdcl.
					success=document.LoadFromMemory(stream,false);
				}
				else if (fileTypeExtension.EndsWith(".vdcl",StringComparison.CurrentCultureIgnoreCase))
				{
					success=document.LoadFromMemory(stream,true);
				}
				else if (fileTypeExtension.EndsWith(".dxf",StringComparison.CurrentCultureIgnoreCase))
				{
                    success=talveRia.vdDXFopen.LoadFromStream(document,stream);
				}
				else if (fileTypeExtension.EndsWith(".dwg",StringComparison.CurrentCultureIgnoreCase))
				{
					success=vdxFcnv.ConversionUtilities.LoadFromStream(document,stream);
				}
				else if (fileTypeExtension.EndsWith(".vdf",StringComparison.CurrentCultureIgnoreCase))
				{
					success= OpenVDF.StreamReader.LoadFromStream(document,stream);
				}
			}
			catch
			{
				success=false;
			}

			document.Openflags=currentOpenFlag;
			
			return success;
		}
		#endregion

		#region Public Methods

		public void Redraw()
		{
			// Does nothing when no document is attached; otherwise passes true to the document's
			// Redraw.
			if (this.ActiveDocument==null) 
				return;

			this.ActiveDocument.Redraw(true);
		}

		public void ReFresh()
		{
			if (this.ActiveDocument==null) 
				return;

			// Asks the active layout to refresh the graphics it keeps for this control. It does
			// nothing when there is no document.
			this.ActiveDocument.ActiveLayOut.RefreshGraphicsControl(this);
		}

		public void EnsureDocument()
		{
			// Returns at once if a document is attached. Otherwise it resets the document held by
			// the designer-created vdDocumentComponent and attaches it. AfterNewDocument is raised
			// directly because the control's handler was not yet subscribed when New() ran.
			if (mDocument!=null) 
				return;

			vdDocumentComponent.Document.New();
			SetActiveDocument(vdDocumentComponent.Document);

			this.RaiseAfterNewDocument(mDocument);
		}

		public void SetActiveDocument(vdDocument nDocument)
		{
			// The old document is detached before the field changes and the new one is attached
			// after. Either may be null, and passing the current document again detaches and then
			// reattaches its handlers.
			this.OnUnInitializeDocument(this.mDocument);
            this.mDocument = nDocument;
			this.OnInitializeDocument(this.mDocument);
		}

		#endregion

		#region Document Events
		private void OnPercent2(short val)
		{
			// Converts a whole percentage to the fraction the meter expects; for example, 45
			// becomes 0.45. It uses ActiveDocument rather than the document being converted.
			this.ActiveDocument.MeterProgress.SetProgressBarPercent(((double)val/100));
		}

		private void OnInitializeDocument(vdDocument document)
		{
			// A null document only raises InitializeDocument with null. The timer is not started,
			// so after SetActiveDocument(null) it stays stopped.
			if (document==null)
			{
				this.RaiseInitializeDocument(document);
				return ;
			}

			// Each subscription here has a matching removal in OnUnInitializeDocument. A handler
			// added in one place but not the other would keep a detached document forwarding its
			// events into this control.
			document.OnPrompt+=new VectorDraw.Professional.vdObjects.vdDocument.PromptEventHandler(this.OnPrompt);
			document.OnInitBaseAction+=new VectorDraw.Professional.vdObjects.vdDocument.InitBaseActionEventHandler(this.OnInitBaseAction);
			document.OnLoadUnknownFileName+=new VectorDraw.Professional.vdObjects.vdDocument.LoadUnknownFileName(this.OnLoadUnknownFileName);
			document.OnSaveUnknownFileName+=new VectorDraw.Professional.vdObjects.vdDocument.SaveUnknownFileName(this.OnSaveUnknownFileName);
			document.OnProgress+=new VectorDraw.Professional.Utilities.ProgressEventHandler(this.OnProgress);
			document.OnAddItem +=new VectorDraw.Professional.vdObjects.vdDocument.AddItemEventHandler(this.OnAddItem);
			document.OnAfterAddItem+=new VectorDraw.Professional.vdObjects.vdDocument.AfterAddItemEventHandler(this.OnAfterAddItem);
			document.OnAfterModifyObject+=new VectorDraw.Professional.vdObjects.vdDocument.AfterModifyObjectEventHandler(this.OnAfterModifyObject);
			document.OnAfterOpenDocument+=new VectorDraw.Professional.vdObjects.vdDocument.AfterOpenDocument(this.OnAfterOpenDocument);
			document.OnBeforeModifyObject+=new VectorDraw.Professional.vdObjects.vdDocument.BeforeModifyObjectEventHandler(this.OnBeforeModifyObject);
			document.OnBeforeOpenDocument+=new VectorDraw.Professional.vdObjects.vdDocument.BeforeOpenDocument(this.OnBeforeOpenDocument);
			document.OnDrawFigure+=new VectorDraw.Professional.vdObjects.vdDocument.FigureDrawEventHandler(this.OnDrawFigure);
			document.OnDrawAfterFigure+=new VectorDraw.Professional.vdObjects.vdDocument.FigureAfterDrawEventHandler(this.OnDrawAfterFigure);
			document.OnEraseObject+=new VectorDraw.Professional.vdObjects.vdDocument.EraseObjectEventHandler(this.OnEraseObject);
			document.OnGetGripPoints+=new VectorDraw.Professional.vdObjects.vdDocument.GetGripPointsEventHandler(this.OnGetGripPoints);
			document.OnMoveGripPointsAt+=new VectorDraw.Professional.vdObjects.vdDocument.MoveGripPointsAtEventHandler(this.OnMoveGripPointsAt);
			document.OnFilterFigure	+=new VectorDraw.Professional.vdObjects.vdDocument.FilterFigureEventHandler(this.OnFilterFigure);
			document.OnDraw				+=new VectorDraw.Professional.vdObjects.vdDocument.DrawEventHandler(this.OnDraw);
			document.OnDrawAfter			+=new VectorDraw.Professional.vdObjects.vdDocument.DrawAfterEventHandler(this.OnDrawAfter);
			document.OnDrawOverAll		+=new VectorDraw.Professional.vdObjects.vdDocument.DrawOverAllEventHandler(this.OnDrawOverAll);
			document.OnDrawBackground	+=new VectorDraw.Professional.vdObjects.vdDocument.DrawBackgroundEventHandler(this.OnDrawBackground);
			document.OnFigureDrawGrips	+=new VectorDraw.Professional.vdObjects.vdDocument.FigureDrawGripsEventHandler(this.OnFigureDrawGrips);
			document.OnAfterNewDocument	+=new VectorDraw.Professional.vdObjects.vdDocument.AfterNewDocument(this.OnAfterNewDocument);
			document.OnOpenUrl			+=new VectorDraw.Professional.vdObjects.vdDocument.OpenUrlEventHandler(this.OnOpenUrl);
			document.OnNoFileFind			+=new VectorDraw.Professional.vdObjects.vdDocument.NoFileFindEventHandler(this.OnNoFileFind);
			document.OnActionDrawOsnap	+=new VectorDraw.Professional.vdObjects.vdDocument.ActionDrawOsnapEventHandler(this.OnActionDrawOsnap);
			document.OnResizeControlWindow+=new VectorDraw.Professional.vdObjects.vdDocument.ResizeControlWindowEventHandler(this.OnResizeControlWindow);
			document.OnScroll					+=new VectorDraw.Professional.vdObjects.vdDocument.ScrollEventHandler(this.OnScroll);
			document.OnActionDraw			+=new VectorDraw.Professional.vdObjects.vdDocument.ActionDrawEventHandler(this.OnActionDraw);
			document.OnActionJobLoopEx		+=new VectorDraw.Professional.vdObjects.vdDocument.ActionJobLoopExEventHandler(this.OnActionJobLoop);
			document.OnIsValidOpenFormat += new vdDocument.IsValidOpenFormatEventHandler(this.OnIsValidOpenFormat);
			document.OnGetFileImagePreview +=new vdDocument.GetFileImagePreviewEventHandler(this.OnGetFileImagePreview);
			document.OnGetOpenFileFilterFormat +=new vdDocument.GetOpenFileFilterFormatEventHandler(this.OnGetOpenFileFilterFormat);
			document.OnGetSaveFileFilterFormat +=new vdDocument.GetSaveFileFilterFormatEventHandler(this.OnGetSaveFileFilterFormat);

			// Selection events come from the document's Selections collection, not the document
			// itself, so they are wired separately.
			document.Selections.OnAddItem+=new VectorDraw.Professional.vdCollections.AddItemEventHandler(this.Selections_OnAddItem);
			document.Selections.OnRemoveItem+=new VectorDraw.Professional.vdCollections.RemoveItemEventHandler(this.Selections_OnRemoveItem);
			document.Selections.OnRemoveAllItems+=new VectorDraw.Professional.vdCollections.RemoveAllItemsEventHandler(this.Selections_OnRemoveAllItems);

			document.ActionLayoutActivated += new vdDocument.ActionLayoutActivatedEventHandler(this.document_ActionLayoutActivated);
			document.GripSelectionModified +=new vdDocument.GripSelectionModifiedEventHandler(this.document_GripSelectionModified);
			document.FilterActionPoint += new vdDocument.FilterActionPointEventHandler(this.document_FilterActionPoint);
			document.ActionStart+=new vdDocument.ActionStartEventHandler(this.document_ActionStart);
			document.ActionEnd+=new vdDocument.ActionEndEventHandler(this.document_ActionEnd);
			document.ActionError+=new vdDocument.ActionErrorEventHandler(this.document_ActionError);
			document.GetDimensionText+=new vdDocument.GetDimensionTextEventHandler(this.document_GetDimensionText);
			document.GetPassWord+=new vdDocument.GetPassWordEventHandler(this.document_GetPassWord);
			// Gives the document's actions this control as their window; OnUnInitializeDocument
			// sets it back to null.
			document.ActionControl=this;
			
			this.RaiseInitializeDocument(document);

			// The timer starts only after InitializeDocument has been raised, so the first OnIdle
			// call sees a fully attached document.
			if (this.mTimer!=null)
				this.mTimer.Start();
		}
		private void OnUnInitializeDocument(vdDocument document)
		{
			if (document==null)
			{
				this.RaiseUnInitializeDocument(document);
				return ;
			}

			// The timer stops before any handler is detached, so no idle call is made for the
			// outgoing document once it begins detaching.
			if (this.mTimer!=null)
				this.mTimer.Stop();

			// Removing with a fresh delegate instance works because delegates compare equal when
			// they share a target and a method.
			document.OnPrompt-=new VectorDraw.Professional.vdObjects.vdDocument.PromptEventHandler(this.OnPrompt);
			document.OnInitBaseAction-=new VectorDraw.Professional.vdObjects.vdDocument.InitBaseActionEventHandler(this.OnInitBaseAction);
			document.OnLoadUnknownFileName-=new VectorDraw.Professional.vdObjects.vdDocument.LoadUnknownFileName(this.OnLoadUnknownFileName);
			document.OnSaveUnknownFileName-=new VectorDraw.Professional.vdObjects.vdDocument.SaveUnknownFileName(this.OnSaveUnknownFileName);
			document.OnProgress-=new VectorDraw.Professional.Utilities.ProgressEventHandler(this.OnProgress);
			document.OnAddItem -=new VectorDraw.Professional.vdObjects.vdDocument.AddItemEventHandler(this.OnAddItem);
			document.OnAfterAddItem-=new VectorDraw.Professional.vdObjects.vdDocument.AfterAddItemEventHandler(this.OnAfterAddItem);
			document.OnAfterModifyObject-=new VectorDraw.Professional.vdObjects.vdDocument.AfterModifyObjectEventHandler(this.OnAfterModifyObject);
			document.OnAfterOpenDocument-=new VectorDraw.Professional.vdObjects.vdDocument.AfterOpenDocument(this.OnAfterOpenDocument);
			document.OnBeforeModifyObject-=new VectorDraw.Professional.vdObjects.vdDocument.BeforeModifyObjectEventHandler(this.OnBeforeModifyObject);
			document.OnBeforeOpenDocument-=new VectorDraw.Professional.vdObjects.vdDocument.BeforeOpenDocument(this.OnBeforeOpenDocument);
			document.OnDrawFigure-=new VectorDraw.Professional.vdObjects.vdDocument.FigureDrawEventHandler(this.OnDrawFigure);
			document.OnDrawAfterFigure-=new VectorDraw.Professional.vdObjects.vdDocument.FigureAfterDrawEventHandler(this.OnDrawAfterFigure);
			document.OnEraseObject-=new VectorDraw.Professional.vdObjects.vdDocument.EraseObjectEventHandler(this.OnEraseObject);
			document.OnGetGripPoints-=new VectorDraw.Professional.vdObjects.vdDocument.GetGripPointsEventHandler(this.OnGetGripPoints);
			document.OnMoveGripPointsAt-=new VectorDraw.Professional.vdObjects.vdDocument.MoveGripPointsAtEventHandler(this.OnMoveGripPointsAt);
			document.OnFilterFigure	 -=new VectorDraw.Professional.vdObjects.vdDocument.FilterFigureEventHandler(this.OnFilterFigure);
			document.OnDraw			-=new VectorDraw.Professional.vdObjects.vdDocument.DrawEventHandler(this.OnDraw);
			document.OnDrawAfter		-=new VectorDraw.Professional.vdObjects.vdDocument.DrawAfterEventHandler(this.OnDrawAfter);
			document.OnDrawOverAll		-=new VectorDraw.Professional.vdObjects.vdDocument.DrawOverAllEventHandler(this.OnDrawOverAll);
			document.OnDrawBackground	-=new VectorDraw.Professional.vdObjects.vdDocument.DrawBackgroundEventHandler(this.OnDrawBackground);
			document.OnFigureDrawGrips	-=new VectorDraw.Professional.vdObjects.vdDocument.FigureDrawGripsEventHandler(this.OnFigureDrawGrips);
			document.OnAfterNewDocument -=new VectorDraw.Professional.vdObjects.vdDocument.AfterNewDocument(this.OnAfterNewDocument);
			document.OnOpenUrl			-=new VectorDraw.Professional.vdObjects.vdDocument.OpenUrlEventHandler(this.OnOpenUrl);
			document.OnNoFileFind		-=new VectorDraw.Professional.vdObjects.vdDocument.NoFileFindEventHandler(this.OnNoFileFind);
			document.OnActionDrawOsnap	-=new VectorDraw.Professional.vdObjects.vdDocument.ActionDrawOsnapEventHandler(this.OnActionDrawOsnap);
			document.OnResizeControlWindow-=new VectorDraw.Professional.vdObjects.vdDocument.ResizeControlWindowEventHandler(this.OnResizeControlWindow);
			document.OnScroll				-=new VectorDraw.Professional.vdObjects.vdDocument.ScrollEventHandler(this.OnScroll);
			document.OnActionDraw			-=new VectorDraw.Professional.vdObjects.vdDocument.ActionDrawEventHandler(this.OnActionDraw);
			document.OnActionJobLoopEx		-=new VectorDraw.Professional.vdObjects.vdDocument.ActionJobLoopExEventHandler(this.OnActionJobLoop);
			document.OnIsValidOpenFormat -= new vdDocument.IsValidOpenFormatEventHandler(this.OnIsValidOpenFormat);
			document.OnGetFileImagePreview -=new vdDocument.GetFileImagePreviewEventHandler(this.OnGetFileImagePreview);
			document.OnGetOpenFileFilterFormat -=new vdDocument.GetOpenFileFilterFormatEventHandler(this.OnGetOpenFileFilterFormat);
			document.OnGetSaveFileFilterFormat -=new vdDocument.GetSaveFileFilterFormatEventHandler(this.OnGetSaveFileFilterFormat);
            
			document.Selections.OnAddItem-=new VectorDraw.Professional.vdCollections.AddItemEventHandler(this.Selections_OnAddItem);
			document.Selections.OnRemoveItem-=new VectorDraw.Professional.vdCollections.RemoveItemEventHandler(this.Selections_OnRemoveItem);
			document.Selections.OnRemoveAllItems-=new VectorDraw.Professional.vdCollections.RemoveAllItemsEventHandler(this.Selections_OnRemoveAllItems);

			document.ActionLayoutActivated  -= new vdDocument.ActionLayoutActivatedEventHandler(this.document_ActionLayoutActivated);
			document.GripSelectionModified -=new vdDocument.GripSelectionModifiedEventHandler(this.document_GripSelectionModified);
			document.FilterActionPoint -= new vdDocument.FilterActionPointEventHandler(this.document_FilterActionPoint);
			document.ActionStart-=new vdDocument.ActionStartEventHandler(this.document_ActionStart);
			document.ActionEnd-=new vdDocument.ActionEndEventHandler(this.document_ActionEnd);
			document.ActionError-=new vdDocument.ActionErrorEventHandler(this.document_ActionError);
			document.GetDimensionText-=new vdDocument.GetDimensionTextEventHandler(this.document_GetDimensionText);
			document.GetPassWord-=new vdDocument.GetPassWordEventHandler(this.document_GetPassWord);
			// Cleared before UnInitializeDocument is raised, so subscribers see a document that is
			// no longer bound to this control.
			document.ActionControl=null;

			this.RaiseUnInitializeDocument(document);
		}


		private void document_GetPassWord(object sender, System.String drawingname,ref System.String  password,ref bool cancel )
		{
			this.RaiseGetPassWord(drawingname,ref password,ref cancel);
		}

		private void document_GetDimensionText(Object sender, ref System.String newText )
		{
			this.RaiseGetDimensionText(sender,ref newText);
		}

		private void document_ActionError(Object sender, System.String actionName)
		{
			this.RaiseActionError(sender,actionName);
		}

		private void document_ActionEnd(Object sender, System.String actionName)            
		{
			this.RaiseActionEnd(sender,actionName);
		}
		private void document_ActionStart(Object sender, System.String actionName, ref System.Boolean cancel)
		{
			this.RaiseActionStart(sender,actionName,ref cancel);
		}

		private void document_FilterActionPoint(object sender, object action,ref VectorDraw.Geometry.gPoint pt)
		{
			this.RaiseFilterActionPoint(sender,action,ref pt);			
		}

		private void document_GripSelectionModified(Object sender,VectorDraw.Professional.vdPrimaries.vdLayout layout,VectorDraw.Professional.vdCollections.vdSelection gripSelection)
		{
			this.RaiseGripSelectionModified(sender,layout,gripSelection);			
		}

		private void document_ActionLayoutActivated(Object sender,vdLayout  deactivated, vdLayout activated)
		{
			this.RaiseActionLayoutActivated(sender,deactivated,activated);			
		}

		private void Selections_OnRemoveAllItems(object sender)
		{
			// The sender is cast with as, so a sender that is not a vdSelections reaches
			// subscribers as null.
			vdSelections  selction=sender as vdSelections;
			this.RaiseSelectionsRemoveAllItems(selction);
		}

		private void Selections_OnRemoveItem(object sender, object item)
		{
			vdSelections  selction=sender as vdSelections;
			// The item is cast the same way and arrives as null if it is not a vdSelection.
			this.RaiseSelectionsRemoveItem(selction,item as vdCollections.vdSelection);
		}

		private void Selections_OnAddItem(object sender, object item, ref bool cancel)
		{
			vdSelections  selction=sender as vdSelections;
			// The cancel value from the subscribers replaces the collection's incoming flag, so a
			// vdSelection is added only when no subscriber cancelled it.
			cancel=this.RaiseSelectionsAddItem(selction,item as vdCollections.vdSelection);
		}

		private void OnSaveUnknownFileName(object sender, string fileName,out bool  success)
		{

			// The host handler gets the first try, and nothing else runs if it reports success.
			// Otherwise the file-name suffix selects one exporter, tested in order: .vdf with an
			// unlisted Version, .emf/.wmf, .dxf via talveRia, .dwg/.dxf via vdxFcnv, .dgn, .dwf,
			// then .vdi/.vdp/.vdf. A suffix that matches none of these leaves success false.
			success=false;
			this.RaiseSaveUnknownFileName(sender,fileName, out success);
			if (success)  return;

			vdDocument document=sender as vdDocument;

			// A .vdf target whose document.Version is not one of the listed strings is serialized
			// in memory through vdfWriter. The file is created only if that succeeds. A .vdf whose
			// Version is listed skips this branch and reaches the last one.
			if (fileName.EndsWith(".vdf",StringComparison.CurrentCultureIgnoreCase) &&
				document.Version !="VDF301" &&
				document.Version !="VDF302" &&
				document.Version !="VDF303" &&
				document.Version !="VDF304" &&
				document.Version !="VDF305" &&
				document.Version !="VDF306" &&
				document.Version !="VDF307" &&
				document.Version !="VDF308" &&
				document.Version !="VDF400" &&
				document.Version !="VDF401" &&
				document.Version !="VDF402" &&
				document.Version !="VDF403" &&
				document.Version !="VDF404" &&
				document.Version !="VDF405" &&
				document.Version !="VDF406" &&
				document.Version !="VDF500" )
			{
				System.IO.MemoryStream  strm = new System.IO.MemoryStream();
				VectorDraw.Professional.Serialize.vdfWriter vdfW = new VectorDraw.Professional.Serialize.vdfWriter(strm);

				success=OpenVDF.StreamWriter.Write(vdfW,document,false);
				
				if (success)
				{
					System.IO.FileStream stream=System.IO.File.Create(fileName);
					try
					{
					// The memory stream is rewound and copied in 4096-byte blocks until Read
					// returns 0 or numBytes reaches the length. For example, a 10000-byte stream
					// copies 4096, 4096 and 1808 bytes, and numBytes ends at 12288.
					strm.Seek(0,System.IO.SeekOrigin.Begin);                
					byte[] bytesFrm=new byte[4096];
					int numBytes=0;
					while (numBytes < strm.Length)
					{
						int n=strm.Read(bytesFrm,0,bytesFrm.Length);

						if (n==0) 
							break;

						stream.Write(bytesFrm,0,n);
						numBytes+=bytesFrm.Length;
					}
					}
					finally
					{
					// The file is closed in finally even if a write throws. The vdfWriter is
					// closed afterwards on both the success and the failure path.
					stream.Close();
					}
				}
				vdfW.Close();
				return ; //just return
			}
			if (fileName.EndsWith(".emf",StringComparison.CurrentCultureIgnoreCase) ||
				fileName.EndsWith(".wmf",StringComparison.CurrentCultureIgnoreCase))
			{
				// Collects the action layout's entities into a separate selection bound through
				// SetUnRegisterDocument. Print is pushed onto LockLayerMethodStack only while
				// AddRange applies its OnlyIfIsVisibleForPrint check, and popped right after.
				VectorDraw.Professional.vdCollections.vdEntities ents=document.ActionLayout.Entities;
				VectorDraw.Professional.vdCollections.vdSelection selection=new VectorDraw.Professional.vdCollections.vdSelection();
				selection.SetUnRegisterDocument(document);
				
				document.LockLayerMethodStack.Push(VectorDraw.Professional.vdObjects.vdDocument.LockLayerMethodEnum.Print); 
				selection.AddRange(ents,VectorDraw.Professional.vdCollections.vdSelection.AddItemCheck.OnlyIfIsVisibleForPrint); 
				document.LockLayerMethodStack.Pop();

				// Height is fixed at ImageSaveSize and width is scaled by the box's aspect ratio
				// after the box is transformed by the render's current matrix. With ImageSaveSize
				// 1000 and a box 300 wide by 150 high, the result is 2000 x 1000; a box of zero
				// height keeps 1000 x 1000.
				int height=this.mDocument.ImageSaveSize;
				VectorDraw.Geometry.Box  box=selection.GetBoundingBox();
				box.TransformBy(document.ActiveRender.CurrentMatrix);
				
				int width=this.mDocument.ImageSaveSize;
				if (box.Height>0)
					width=  (int)(this.mDocument.ImageSaveSize* (box.Width/box.Height));

				System.Drawing.Rectangle imgSize=new System.Drawing.Rectangle(0,0,width,height);
				System.Drawing.Imaging.MetafileFrameUnit frameUnit =System.Drawing.Imaging.MetafileFrameUnit.Pixel;

				// A display device context serves as the metafile's reference DC. The Graphics,
				// the selection's contents, the Metafile and the DC are all released in finally,
				// in that order.
				IntPtr oHdcRef = VectorDraw.Render.GDIDraw.GDI.IntCreateDC("DISPLAY", "", "", IntPtr.Zero);
				System.Drawing.Imaging.Metafile mf=null;
				System.Drawing.Graphics graph=null;
				try
				{
				// The metafile is created straight on fileName as EmfPlusDual in pixel frame
				// units, so the target file is written even for a .wmf name.
				mf=new System.Drawing.Imaging.Metafile(fileName,
						oHdcRef,
						imgSize,
						frameUnit,System.Drawing.Imaging.EmfType.EmfPlusDual,"FromVectorDraw6");

				System.Drawing.Color bkColorpaper=document.ActiveRender.BkColor;
				System.Drawing.Size size=new System.Drawing.Size(width,height);
				graph=System.Drawing.Graphics.FromImage(mf);
				graph.PageUnit=System.Drawing.GraphicsUnit.Pixel;
				
				// Renders the selection into the metafile over the active render's background
				// color, fitted to the transformed bounding box.
				selection.RenderToGraphics(graph,null,bkColorpaper,document.ActiveRender,size,box);
				}
				finally
				{
				if (graph!=null)
					graph.Dispose();
				selection.RemoveAll();
				
				if (mf!=null)
					mf.Dispose();
				VectorDraw.Render.GDIDraw.GDI.DeleteDC(oHdcRef);
				}
				// Reached only when rendering finished without throwing; an exception propagates
				// to the caller after the cleanup in finally.
				success=true;
				return ;
			}
			// A .dxf goes to talveRia unless the document's Version ends with "2007" or
			// DisableFenberelDxf is set. In those cases it falls to the vdxFcnv branch below.
			if (fileName.EndsWith(".dxf",StringComparison.CurrentCultureIgnoreCase) &&
				!document.Version.EndsWith("2007") &&
				!this.DisableFenberelDxf)
			{
				talveRia.vdDXFSAVE dxfSave =  new talveRia.vdDXFSAVE();
				success = dxfSave.SaveDXF(document,fileName);
				return ;
			}
			if (fileName.EndsWith(".dwg",StringComparison.CurrentCultureIgnoreCase)||
				fileName.EndsWith(".dxf",StringComparison.CurrentCultureIgnoreCase))
			{
				// The progress meter is started and stopped around the vdxFcnv export; this branch
				// does not use Percent2.
				mDocument.MeterProgress.start("Exporting Drawing File...",100);
				success = vdxFcnv.ConversionUtilities.SaveDwg(document,fileName);
				mDocument.MeterProgress.stop();
				return ;
			}
			if (fileName.EndsWith(".dgn",StringComparison.CurrentCultureIgnoreCase))
			{
				// OnPercent2 is wired to Percent2 only for the duration of the conversion, so the
				// converter's percentages reach the document meter.
				Percent2+=new PercentMeter2(this.OnPercent2);
				mDocument.MeterProgress.start("Exporting Drawing File...",100);
				success = vdxFcnv.ConversionUtilities.SaveDgn(document,fileName,Percent2);
				mDocument.MeterProgress.stop();
				Percent2-=new PercentMeter2(this.OnPercent2);
				return ;
			}
			if (fileName.EndsWith(".dwf",StringComparison.CurrentCultureIgnoreCase))
			{
				Percent2+=new PercentMeter2(this.OnPercent2);
                mDocument.MeterProgress.start("Exporting Drawing File...", 100);
                // A .dwf export goes through the vdxFcnv SVG/DWF routine with the same progress
                // wiring.
                success = vdxFcnv.ConversionUtilities.ExportSVG_DWF(fileName, document, Percent2); 
                mDocument.MeterProgress.stop();
				Percent2-=new PercentMeter2(this.OnPercent2);
				return ;
			}
			// Catches .vdi, .vdp, and any .vdf not handled by the first branch.
			if (fileName.EndsWith(".vdi",StringComparison.CurrentCultureIgnoreCase) ||
				fileName.EndsWith(".vdp",StringComparison.CurrentCultureIgnoreCase) ||
				fileName.EndsWith(".vdf",StringComparison.CurrentCultureIgnoreCase))
			{
				Percent2+=new PercentMeter2(this.OnPercent2);
				mDocument.MeterProgress.start("Exporting Drawing File...",100);
				success=OpenVDF.ConversionUtilities.OpenVdf_SaveFromStream(fileName,document,Percent2);
				mDocument.MeterProgress.stop();
				Percent2-=new PercentMeter2(this.OnPercent2);
				return;
			}
		}

		private void OnLoadUnknownFileName(object sender, string fileName, out bool success)
		{

			// The host handler gets the first try. Otherwise the suffix selects an importer. Some
			// branches return even on failure, while the .vdf reader, the metafile and the
			// .vdf/.vdi conversion fall through to later checks when they fail.
			success=false;
			this.RaiseLoadUnknownFileName(sender,fileName, out success);
			if (success) return;

			vdDocument document=sender as vdDocument;

			if (fileName.EndsWith(".vdf",StringComparison.CurrentCultureIgnoreCase))
			{
				// A .vdf file is first read directly. A ReadDocument exception is reported through
				// RaiseGenericError and resets the document with New. If IsVdfValid rejects the
				// file, finally closes it and the .vdf/.vdi conversion branch below gets a second
				// try.
				System.IO.FileStream stream=System.IO.File.OpenRead(fileName);
				try
				{
				VectorDraw.Professional.Serialize.vdfReader vdfR = new VectorDraw.Professional.Serialize.vdfReader(stream);
				success=false;
				if (OpenVDF.StreamReader.IsVdfValid(vdfR,false))
				{
					try
					{
						success = OpenVDF.StreamReader.ReadDocument(vdfR,document,false);
					}
					catch (Exception ex)
					{
						this.mDocument.RaiseGenericError("vdDocument.Open",ex.Message);
						document.New();
						success=false;
					}
					return;
				}
				}
				finally
				{
					stream.Close();
				}
			}

			// The talveRia DXF branch clears the document and freezes actions around the load.
			// Unlike the vdxFcnv branch, it does not switch off undo recording.
			if (!this.DisableFenberelDxf && fileName.EndsWith(".dxf",StringComparison.CurrentCultureIgnoreCase))
			{
				talveRia.vdDXFopen dxfOpen =  new talveRia.vdDXFopen();
				document.ClearAll();
				document.FreezeActions=true;
				success = dxfOpen.LoadDXF(document,fileName);
				document.EnsureDefaults();
				document.FreezeActions=false;
				return ;
			}

			if (fileName.EndsWith(".dwg",StringComparison.CurrentCultureIgnoreCase)||
				fileName.EndsWith(".dxf",StringComparison.CurrentCultureIgnoreCase))
			{
				// Undo recording is pushed off and actions are frozen around the vdxFcnv import,
				// then EnsureDefaults and PopEnable restore the document's state.
				document.UndoHistory.PushEnable(false);
				document.FreezeActions=true;
				mDocument.MeterProgress.start("Importing Drawing File...",100);
				success = vdxFcnv.ConversionUtilities.OpenDwg(document,fileName);
				mDocument.MeterProgress.stop();
				document.EnsureDefaults();
				document.FreezeActions=false;
				document.UndoHistory.PopEnable();
				return ;
			}
			if (fileName.EndsWith(".dgn",StringComparison.CurrentCultureIgnoreCase))
			{
				// A .dgn import clears the document first and reports progress through Percent2.
				Percent2+=new PercentMeter2(this.OnPercent2);
				document.ClearAll();
				document.FreezeActions=true;
				mDocument.MeterProgress.start("Importing Drawing File...",100);
				success = vdxFcnv.ConversionUtilities.OpenDgn(document,fileName,Percent2);
				mDocument.MeterProgress.stop();
				document.EnsureDefaults();
				document.FreezeActions=false;
				Percent2-=new PercentMeter2(this.OnPercent2);
				return ;
			}
			if (fileName.EndsWith(".wmf",StringComparison.CurrentCultureIgnoreCase)||
				fileName.EndsWith(".emf",StringComparison.CurrentCultureIgnoreCase))
			{
				// When the metafile fails to open, no later branch matches .wmf or .emf, so the
				// method ends with success false.
				success = OpenVDF.ConversionUtilities.OpenMetafile(fileName,document);
				if (success) return;
			}
			if (fileName.EndsWith(".vdf",StringComparison.CurrentCultureIgnoreCase) ||
				fileName.EndsWith(".vdi",StringComparison.CurrentCultureIgnoreCase))
			{
				Percent2+=new PercentMeter2(this.OnPercent2);
				mDocument.MeterProgress.start("Importing Drawing File...",100);
				
				// The converter returns a memory stream or null. With null, success stays false
				// and control moves on to the .vdp check, which does not match these suffixes.
				System.IO.MemoryStream stream=OpenVDF.ConversionUtilities.OpenVdf_ConvertToStream(document,fileName,Percent2);
				mDocument.MeterProgress.stop();
				Percent2-=new PercentMeter2(this.OnPercent2);
				
				if (stream!=null) 
				{
					VectorDraw.Professional.Serialize.vdfReader vdfR = new VectorDraw.Professional.Serialize.vdfReader(stream);
					success =false;
					try
					{
						if (OpenVDF.StreamReader.IsVdfValid(vdfR,false))
						{
							success= OpenVDF.StreamReader.ReadDocument(vdfR,document,false);
						}
					}
					catch (Exception ex)
					{
						mDocument.RaiseGenericError("vdDocument.Open",ex.Message);
						document.New();
						success=false;
					}
					// The converted stream is closed whether reading succeeded or not. A failure
					// leaves the document reset by New() when ReadDocument threw.
					stream.Close();
					if (success)
						return ; 
				}
			}

			if (fileName.EndsWith(".vdp",StringComparison.CurrentCultureIgnoreCase))
			{
				Percent2+=new PercentMeter2(this.OnPercent2);
				mDocument.MeterProgress.start("Importing Drawing File...",100);
				success=OpenVDF.ConversionUtilities.OpenVdp(fileName,document,Percent2);
				mDocument.MeterProgress.stop();
				Percent2-=new PercentMeter2(this.OnPercent2);
				// The .vdp branch returns whatever OpenVdp reported; it is the last importer
				// tried.
				return ; //just return
			}
		}
		private void OnPrompt(object sender, ref string promptstr)
		{
			this.RaisePrompt(sender,ref promptstr);
		}

		private bool supportXFiles()
		{
			// Evaluated on each call and not cached. It gates the DWG, DGN and DWF filter entries
			// and the DWG/DGN open check.
			return vdxFcnv.ConversionUtilities.Validate();
		}
		private void OnGetSaveFileFilterFormat(ref string saveFilter)
		{
            // Builds description|pattern pairs, each ending in "|", while collecting a parallel
            // list of "?" tags in saveFilter2. The final "|" produces a double pipe, and the tags
            // follow it. With only the first two entries the result would read "VDML
            // (*.vdml)|*.vdml|vdcl (*.vdcl)|*.vdcl||?VDML?VDCL". Add or remove an entry and its
            // tag together so the two lists stay aligned.
            string saveFilter2 = "";
            bool xAllow = supportXFiles();
			

            saveFilter="";
			saveFilter+="VDML (*.vdml)|*.vdml|"; saveFilter2+="?VDML";

            saveFilter+="vdcl (*.vdcl)|*.vdcl|"; saveFilter2+="?VDCL";

			saveFilter+="VDF (*.vdf)|*.vdf|"; saveFilter2+="?VDF";

            saveFilter += "VDI (*.vdi)|*.vdi|"; saveFilter2 += "?VDI";

            saveFilter+="DXF 2004 (*.dxf)|*.dxf|"; saveFilter2+="?DXF2004";
            saveFilter+="DXF 2000 (*.dxf)|*.dxf|"; saveFilter2+="?DXF2000";
            saveFilter+="DXF 12 (*.dxf)|*.dxf|"; saveFilter2+="?DXF12";


			// The DWG entries appear only when xAllow is true and reuse the DXF tag names, so a
			// tag alone does not separate a DWG entry from the DXF entry with the same label.
			if (xAllow) {saveFilter+="DWG 2007 (*.dwg)|*.dwg|"; saveFilter2+="?DXF2007";}
			if (xAllow) {saveFilter+="DWG 2004 (*.dwg)|*.dwg|"; saveFilter2+="?DXF2004";}
			if (xAllow) {saveFilter+="DWG 2000 (*.dwg)|*.dwg|"; saveFilter2+="?DXF2000";}
			if (xAllow) {saveFilter+="DWG 12 (*.dwg)|*.dwg|"; saveFilter2+="?DXF12";}
			if (xAllow) {saveFilter+="DGN 8 (*.dgn)|*.dgn|"; saveFilter2+="?DGN8";}


            saveFilter+="WMF (*.wmf)|*.wmf|"; saveFilter2+="?WMF";
            saveFilter+="EMF (*.emf)|*.emf|"; saveFilter2+="?EMF";
			saveFilter+="BMP (*.bmp)|*.bmp|"; saveFilter2+="?BMP";
			saveFilter+="GIF (*.gif)|*.gif|"; saveFilter2+="?GIF";
			saveFilter+="JPG (*.jpg)|*.jpg|"; saveFilter2+="?JPG";
			saveFilter+="TIF (*.tif)|*.tif|"; saveFilter2+="?TIF";
			saveFilter+="PNG (*.png)|*.png|"; saveFilter2+="?PNG";
			saveFilter+="ICO (*.ico)|*.ico|"; saveFilter2+="?ICO";
			saveFilter+="SVG (*.svg)|*.svg|"; saveFilter2+="?SVG";
            if (xAllow) {saveFilter+="DWF (*.dwf)|*.dwf|"; saveFilter2+="?DWF";}
            saveFilter+="PDF (*.pdf)|*.pdf|"; saveFilter2+="?PDF";
            // The format call yields "HP-GL (*.HPG)|*.HPG|" and the tag "?HPG".
            saveFilter+=string.Format("{0} (*.{1})|*.{1}|","HP-GL","HPG");saveFilter2+=string.Format("?{0}","HPG");
			saveFilter+="|";
			saveFilter+=saveFilter2;
			// The host sees the finished string, tags included, and may rewrite it before the
			// document uses it.
			this.RaiseGetSaveFileFilterFormat(ref saveFilter);
		}
		private void OnGetOpenFileFilterFormat(ref string openFilter)
		{
			// The first entry combines every drawing pattern; without xAllow, .dwg and .dgn are
			// left out of it and out of the list. The string ends with "||", and the host can edit
			// it last.
			bool xAllow = supportXFiles();
			
			if (xAllow)
			{
				openFilter="All Drawing Files (*.vdml;*.vdcl;*.vdf;*.vdi;*.vdp;*.dwg;*.dxf;*.dgn;*.emf;*.wmf)|*.vdml;*.vdcl;*.vdf;*.vdi;*.vdp;*.dwg;*.dxf;*.dgn;*.emf;*.wmf;";
			}
			else
			{
				openFilter="All Drawing Files (*.vdml;*.vdcl;*.vdf;*.vdi;*.vdp;*.dxf;*.emf;*.wmf)|*.vdml;*.vdcl;*.vdf;*.vdi;*.vdp;*.dxf;*.emf;*.wmf;";
			}
			openFilter+="|VDML Document (*.vdml)|*.vdml";
			openFilter+="|vdcl Document (*.vdcl)|*.vdcl";
			openFilter+="|VectorDraw Files (*.VDF)|*.VDF";
			openFilter+="|VectorDrawI Files (*.VDI)|*.VDI";
			openFilter+="|VectorDraw Project Files (*.VDP)|*.VDP";
			if (xAllow){	openFilter+="|VectorDraw Files (*.DWG)|*.DWG";}
			openFilter+="|VectorDraw Files (*.DXF)|*.DXF";
			if (xAllow){	openFilter+="|VectorDraw Files (*.DGN)|*.DGN";}
			openFilter+="|EMF Files (*.EMF)|*.EMF";
			openFilter+="|WMF Files (*.WMF)|*.WMF";
			openFilter+="|Images(*.bmp;*.gif;*.jpg;*.tif;*.ico;*.png)|*.bmp;*.gif;*.jpg;*.tif;*.ico;*.png";
			openFilter+="|All Files(*.*)|*.*||";
			this.RaiseGetOpenFileFilterFormat(ref openFilter);
		}

		private void OnGetFileImagePreview(object sender,string Filename, out System.Drawing.Image img)
		{
			img = null;
            // Metafiles are loaded as an Image directly, and other files go through the OpenVDF
            // preview reader. The host is asked only when neither produced an image.
            if (Filename.ToLower().EndsWith(".wmf") || Filename.ToLower().EndsWith(".emf"))
            {
            	img=System.Drawing.Image.FromFile(Filename);

            }
            else
                img=OpenVDF.ConversionUtilities.OpenVdf_FilePreview(Filename); 


            if (img==null)
                this.RaiseGetFileImagePreview(sender,Filename,out img);


		}
		private void OnIsValidOpenFormat(object sender, string extension,ref bool success)
		{
			// Matches by suffix, so a full file name works as well as a bare extension; for
			// example, "a.VDI" is accepted. DWG and DGN are accepted only when supportXFiles is
			// true, and the host decides only what is still rejected.
			success=
			extension.EndsWith(".vdf",StringComparison.CurrentCultureIgnoreCase) ||
				extension.EndsWith(".vdi",StringComparison.CurrentCultureIgnoreCase)||
					extension.EndsWith(".vdp",StringComparison.CurrentCultureIgnoreCase)||
				extension.EndsWith(".dxf",StringComparison.CurrentCultureIgnoreCase)||
				extension.EndsWith(".emf",StringComparison.CurrentCultureIgnoreCase)||
				extension.EndsWith(".wmf",StringComparison.CurrentCultureIgnoreCase);
			
			
			
			
			if (!success)
			{
				bool xAllow = supportXFiles();
				if (xAllow)
				{
				success=extension.EndsWith(".dwg",StringComparison.CurrentCultureIgnoreCase)||
				extension.EndsWith(".dgn",StringComparison.CurrentCultureIgnoreCase);
				}
			}
			if (!success) this.RaiseIsValidOpenFormat(sender,extension,ref success);
		}

		private void OnActionJobLoop(object sender, object action,VectorDraw.WinMessages.MessageManager.MSG msg,ref bool cancel)
		{
			// The action is cast with as, so subscribers get null for anything that is not a
			// BaseAction.
			this.RaiseActionJobLoop(sender,action as VectorDraw.Actions.BaseAction,msg,ref cancel);
		}

		private void OnActionDraw(object sender, object action,bool isHideMode,ref bool cancel)
		{
			this.RaiseActionDraw(sender,action as VectorDraw.Actions.BaseAction ,isHideMode,ref cancel); 
		}
		private void OnScroll(Object sender, ref double cx, ref double cy,ref bool cancel)
		{
			this.RaiseScroll(sender,ref cx,ref cy,ref cancel);
		}
		private void OnResizeControlWindow(Object sender, System.Int32 cx, System.Int32 cy, ref  bool cancel)
		{
			this.RaiseResizeControlWindow(sender,cx,cy,ref   cancel);
		}
		private void OnActionDrawOsnap(Object sender, VectorDraw.Geometry.OsnapMode mode,VectorDraw.Render.vdRender render, ref bool cancel)
		{
			this.RaiseActionDrawOsnap(sender,mode,render,ref cancel);
		}
		private void OnNoFileFind(Object sender, ref System.String fileName, ref bool success)
		{
			this.RaiseNoFileFind(sender,ref fileName,ref success);
		}
		private void OnOpenUrl(object sender, ref System.String urlname ,ref bool cancel)
		{
			this.RaiseOpenUrl(sender,ref urlname,ref cancel);
		}
		private void OnAfterNewDocument(object sender)
		{
			this.RaiseAfterNewDocument(sender);
		}
		private void OnFigureDrawGrips(object sender, VectorDraw.Render.vdRender render, ref bool cancel)
		{
                this.RaiseFigureDrawGrips(sender,render,ref cancel);
		}
		private void OnDrawBackground(object sender, VectorDraw.Render.vdRender render, ref bool cancel)
		{
			this.RaiseDrawBackground(sender,render,ref cancel);
		}
		private void OnDrawOverAll(object sender,VectorDraw.Render.vdRender render,ref bool cancel)
		{
			this.RaiseDrawOverAll(sender,render,ref cancel);
		}
		private void OnDrawAfter(object sender,VectorDraw.Render.vdRender render)
		{
			this.RaiseDrawAfter(sender,render);
		}
		private void OnDraw(object sender, VectorDraw.Render.vdRender render, ref bool cancel)
		{
			this.RaiseDraw(sender,render,ref cancel);
		}
		private void OnFilterFigure(object sender, VdConstFilterFig JobId,VectorDraw.Professional.vdPrimaries.vdFigure fig,ref bool cancel)
		{
			this.RaiseFilterFigure(sender,JobId,fig,ref cancel);
		}
		private void OnMoveGripPointsAt(object sender, VectorDraw.Geometry.Int32Array  Indexes ,double dx ,double dy ,double dz,ref bool cancel)
		{
			this.RaiseMoveGripPointsAt(sender,Indexes, dx, dy, dz,ref cancel);
		}
		private void OnGetGripPoints(object sender,VectorDraw.Geometry.gPoints gripPoints, ref bool cancel)
		{
			this.RaiseGetGripPoints(sender,gripPoints,ref cancel);
		}
		private void OnEraseObject(object sender, ref bool cancel)
		{
			this.RaiseEraseObject(sender,ref cancel);
		}
		private void OnDrawAfterFigure(object sender,VectorDraw.Render.vdRender render)
		{
			this.RaiseDrawAfterFigure(sender,render);
		}
		private void OnDrawFigure(object sender,VectorDraw.Render.vdRender render, ref bool cancel)
		{
			this.RaiseDrawFigure(sender,render,ref cancel);
		}
		private void OnBeforeOpenDocument(object sender)
		{
			this.RaiseBeforeOpenDocument(sender);
		}
		private void OnBeforeModifyObject(object sender, string propertyname, object newvalue, ref bool cancel)
		{
			 this.RaiseBeforeModifyObject(sender,propertyname,newvalue,ref cancel);
		}
		private void OnAfterOpenDocument(object sender)
		{
			this.RaiseAfterOpenDocument(sender);
		}
		private void OnAfterModifyObject(object sender, string propertyname)
		{
			 this.RaiseAfterModifyObject(sender,propertyname);
		}
		private void OnAfterAddItem(object obj)
		{
			this.RaiseAfterAddItem(obj);
		}
		private void OnAddItem(object obj ,ref bool  Cancel)
		{
			 this.RaiseAddItem(obj,ref Cancel);
		}
		private void OnProgress(object sender, long percent,string jobDescription)
		{
			this.RaiseProgress(sender,percent,jobDescription);
		}
		private void OnInitBaseAction(object sender,ref object action)  
		{
			// The host gets the first chance to supply the action. A non-null result is kept as
			// is, and the default ActionManager is built only otherwise.
			this.RaiseInitBaseAction(sender,ref action);
			if (action!=null) 
				return ;

			// Copies the shared static auto-grip setting into the document before the default
			// action is built.
			this.mDocument.EnableAutoGripOn=mEnableAutoGripOn;

			// A viewport gets an ActionManager on its owner layout, and a layout gets one with no
			// viewport. Any other sender, or a viewport without an owner layout, leaves action
			// null.
			if (sender is vdViewport)
			{
				vdViewport vport=sender as vdViewport;
				vdLayout l=vport.OwnerLayout();
				if (l!=null)
					action=new ActionManager(l,vport);
			}
			else if (sender is vdLayout)
				action=new ActionManager(sender as vdLayout,null);
		}
		#endregion

		#region Methods Of Control 
		/// <summary>
		/// Fires every 200 ms once started. It runs only while a document is attached, between
		/// OnInitializeDocument and OnUnInitializeDocument.
		/// </summary>
		private System.Windows.Forms.Timer mTimer=new Timer();
		/// <summary>
		/// Last position passed on by OnMouseMove. OnMouseEnter resets it to Point.Empty, which is
		/// (0,0), so the first move after entering is dropped only if it lands exactly at (0,0).
		/// </summary>
		private System.Drawing.Point lastpoint=System.Drawing.Point.Empty;
 		
		public VectorDrawBaseControl()
		{
			System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls=false;
			// Validates against the provider named in the class attributes; the returned License
			// is disposed in Dispose.
			this.license =System.ComponentModel.LicenseManager.Validate(typeof(VectorDrawBaseControl),this);
			
			InitializeComponent();
			// Sets StartUp on the Dump type of each referenced library during every construction,
			// before any document is created.
			VectorDraw.Actions.Dump.StartUp=true;
			VectorDraw.Generics.Dump.StartUp=true;
			VectorDraw.Geometry.Dump.StartUp=true;
			OpenVDF.Dump.StartUp=true;
			VectorDraw.Render.Dump.StartUp=true;
			RenderFormats.Dump.StartUp=true;
			VectorDraw.Serialize.Dump.StartUp=true;
			talveRia.Dump.StartUp=true;
			vdxFcnv.Dump.StartUp=true;
			VectorDraw.WinMessages.Dump.StartUp=true;
			// At 200 ms the timer ticks at most five times per second. It is not started here;
			// OnInitializeDocument starts it.
			mTimer.Interval=200;
			mTimer.Tick+=new EventHandler(mTimer_Tick);
		}

		protected override void OnLoad(EventArgs e)
		{
			// The Opaque style stops WinForms from painting the background, so OnPaint covers the
			// whole area itself. EnsureDocument then creates a document if the host has not
			// supplied one.
			base.OnLoad (e);
			this.SetStyle(ControlStyles.Opaque,true);
			this.EnsureDocument();

		}
		#region Override Methods But not External Events
		protected override void OnCreateControl()
		{
			// The base call comes first, then ControlCreated is raised and IsCreateFire is set.
			base.OnCreateControl ();
			this.RaiseControlCreated();
			this.IsCreateFire=true;
		

		}
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			// If a message arrives before OnCreateControl, ControlCreated is raised here first, so
			// subscribers hear of it before the document handles any message.
			if (!this.IsCreateFire)
			{
				this.RaiseControlCreated();
				this.IsCreateFire=true;
			}
			if (mDocument!=null)
				mDocument.WndProc(VectorDraw.WinMessages.MessageManager.MSG.Create(m.HWnd,m.Msg,m.WParam,m.LParam));
			base.WndProc (ref m);
		}
		private void mTimer_Tick(object sender,EventArgs e)
		{
			// OnIdle is skipped while the control is hidden, but the OnTimer event is still
			// raised.
			this.RaiseOnTimer();
			if (this.Visible && this.mDocument!=null)
				this.mDocument.ActiveLayOut.OnIdle(this);
		}
		protected override void OnHandleDestroyed(EventArgs e)
		{
			// The layout releases its per-control state before the base handler runs;
			// vdHandleDestroyed is raised last.
			if (this.mDocument!=null)
				this.mDocument.ActiveLayOut.HandleDestroyed(this,e );
			base.OnHandleDestroyed (e);
			this.RaiseHandleDestroyed(e );
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// The active layout paints the control. Without a document, the clip rectangle is
			// filled with BackColor, which is needed because the Opaque style skips background
			// painting.
			if (this.mDocument!=null)
				mDocument.ActiveLayOut. Paint(this,e);
			else
			{
				using (SolidBrush backBrush=new SolidBrush(this.BackColor))
					e.Graphics.FillRectangle(backBrush,e.ClipRectangle);
			}
			this.RaisePaint(e);
		}
		protected override void OnInvalidated(InvalidateEventArgs e)
		{
			base.OnInvalidated(e);
			// The invalid rectangle is passed to the layout so it can redraw only that region.
			if (this.mDocument!=null)
				this.mDocument.ActiveLayOut.Invalidated(this,e.InvalidRect);
			RaiseInvalidated(e);
		}
		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			base.OnDragDrop(drgevent);
			// Without a document the event is not raised. When a subscriber cancels, the layout is
			// not given the drop.
			if (this.mDocument==null) return ;
			if (this.RaiseDragDrop(drgevent))
				return;
			if (this.mDocument!=null)
				this.mDocument.ActiveLayOut.DragDrop(this,drgevent);
		}
		protected override void OnDragEnter(DragEventArgs drgevent)
		{
			// The default effect is set from DropTarget before the base call, so base handlers and
			// the vdDragEnter subscribers see it and can change it.
			if (this.mDocument!=null)
				drgevent.Effect=VectorDraw.Professional.DragDrop.DropTarget.GetDefualtEffect(drgevent,this.mDocument.ActiveLayOut);
			base.OnDragEnter(drgevent);
			if (this.mDocument==null) return ;
			if (this.RaiseDragEnter(drgevent))
				return;
			if (this.mDocument!=null)
				this.mDocument.ActiveLayOut.DragEnter(this,drgevent);
		}

		protected override void OnQueryContinueDrag(QueryContinueDragEventArgs qcdevent)
		{
			base.OnQueryContinueDrag (qcdevent);
			// Holding the left and right buttons together cancels the drag.
			if ((System.Windows.Forms.Control.MouseButtons & MouseButtons.Left)==MouseButtons.Left &&
				(System.Windows.Forms.Control.MouseButtons & MouseButtons.Right)==MouseButtons.Right)
			{
			   qcdevent.Action=DragAction.Cancel;
			}
		}
		protected override void OnDragLeave(EventArgs e)
		{
			base.OnDragLeave(e);
			if (this.mDocument==null) return ;
			if (this.RaiseDragLeave(e))
				return;
			if (this.mDocument!=null)
				this.mDocument.ActiveLayOut.DragLeave(this,e);
		}
		protected override void OnDragOver(DragEventArgs drgevent)
		{
			// When bit 0x08 of KeyState is set and Copy is allowed, Copy is added to the effect.
			if ((drgevent.AllowedEffect & DragDropEffects.Copy)!=0 && (drgevent.KeyState & 0x08)==0x8)
			{
				drgevent.Effect |=DragDropEffects.Copy;
			}

			// solution to automatic set to move instead of copy when copy is not defined as allowed
			if ((drgevent.AllowedEffect & DragDropEffects.Move)!=0 && (drgevent.KeyState & 0x08)!=0x8)
			{
				// Or-ing Copy and then xor-ing it clears the Copy bit whatever its prior state,
				// then Move is set. For example, Copy|Move becomes Move, and None also becomes
				// Move.
				drgevent.Effect |=DragDropEffects.Copy;
				drgevent.Effect^=DragDropEffects.Copy;
				drgevent.Effect |=DragDropEffects.Move;
			}
			
			base.OnDragOver(drgevent);
			if (this.mDocument==null) return ;
			if (this.RaiseDragOver(drgevent))
				return;
			if (this.mDocument!=null)
				this.mDocument.ActiveLayOut.DragOver(this,drgevent);
		}
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			if (this.mDocument==null) return ;
			// The layout is told about the focus change first, then vdGotFocus is raised; neither
			// step can be cancelled.
			this.mDocument.ActiveLayOut.GotFocus(this,e);
			this.RaiseGotFocus(e);
		}
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			if (this.mDocument==null) return ;
			this.mDocument.ActiveLayOut.LostFocus(this,e);
			this.RaiseLostFocus(e);
		}
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (this.mDocument==null) return ;
			// Key input is dropped without raising the event when the layout has no
			// OverAllActiveActions. Otherwise a subscriber can cancel before the layout sees the
			// key.
			if (this.mDocument.ActiveLayOut.OverAllActiveActions==null)return ;
			if (this.RaiseKeyDown(e))
				return;
			if (this.mDocument!=null)
				this.mDocument.ActiveLayOut.KeyDown(this,e);
		}
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (this.mDocument==null) return ;
			if (this.mDocument.ActiveLayOut.OverAllActiveActions==null)return ;
			if (this.RaiseKeyPress(e))
				return;
			if (this.mDocument!=null)
				this.mDocument.ActiveLayOut.KeyPress(this,e);
		}
		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			if (this.mDocument==null) return ;
			if (this.mDocument.ActiveLayOut.OverAllActiveActions==null)return ;
			if (this.RaiseKeyUp(e))
				return;
			if (this.mDocument!=null)
				this.mDocument.ActiveLayOut.KeyUp(this,e);
		}
		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick (e);

			if (this.mDocument==null) return ;
			// Follows the same gate as the key handlers: document, then OverAllActiveActions, then
			// the cancelable event, and only then the layout.
			if (this.mDocument.ActiveLayOut.OverAllActiveActions==null)return ;
			if (this.RaiseMouseClick (e))
				return ;
			if (this.mDocument!=null)
				this.mDocument.ActiveLayOut.MouseClick(this,e);
		}
		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick (e);
			// Unlike the single click, a double click is not gated on OverAllActiveActions.
			if (this.mDocument==null) return ;
			if (this.RaiseMouseDoubleClick(e))
				return ;
			if (this.mDocument!=null)
				this.mDocument.ActiveLayOut.MouseDoubleClick(this,e);
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// for touchsmart mode!
			if (this.mDocument!=null && vdDocument.MouseLogic == vdDocument.MouseLogicEnum.TouchScreen)
			    this.mDocument.ActiveLayOut.ActiveAction.Show();


			base.OnMouseDown (e);
			if (this.mDocument==null) return ;
			if (this.mDocument.ActiveLayOut.OverAllActiveActions==null)return ;
			if (this.RaiseMouseDown (e))
				return ;
			if (this.mDocument!=null)
			{
				// TouchScreen mode swaps the calls: a press is passed to the layout as MouseUp,
				// and the release below is passed as MouseDown followed by hiding the action.
				if (vdDocument.MouseLogic == vdDocument.MouseLogicEnum.TouchScreen) 
				    this.mDocument.ActiveLayOut.MouseUp(this,e);
				else
				    this.mDocument.ActiveLayOut.MouseDown(this,e);
			}
		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);
			if (this.mDocument==null) return ;
			if (this.mDocument.ActiveLayOut.OverAllActiveActions==null)return ;
			if (this.RaiseMouseUp  (e))
				return ;
			if (this.mDocument!=null)
			{

				// Pairs with the swap in OnMouseDown; the action shown on the press is hidden
				// after the release is handled.
				if (vdDocument.MouseLogic == vdDocument.MouseLogicEnum.TouchScreen)
				{
				    this.mDocument.ActiveLayOut.MouseDown(this,e);
				    this.mDocument.ActiveLayOut.ActiveAction.Hide();
				}
				else
				    this.mDocument.ActiveLayOut.MouseUp(this,e);
			} 
		}
		protected override void OnMouseMove (MouseEventArgs e)
		{
			// A move to the same position as the last one returns before the base handler, so
			// neither subscribers nor the layout see a duplicate.
			if (lastpoint.Equals(e.Location)) 
				return ;
			lastpoint=e.Location;
			base.OnMouseMove (e);
			if (this.mDocument==null) return ;
			if (this.mDocument.ActiveLayOut.OverAllActiveActions==null)return ;
			if (this.RaiseMouseMove (e))
				return ;
			if (this.mDocument!=null)
				this.mDocument.ActiveLayOut.MouseMove(this,e);
			
			this.RaiseMouseMoveAfter(e);
		}
		protected override void OnMouseEnter(EventArgs e)
		{
			// The dedupe point is reset and the stored custom pointer is reapplied before the
			// enter event is processed.
			lastpoint=System.Drawing.Point.Empty;
			base.OnMouseEnter (e);
			SetCustomMousePointer(this.mCustomMousePointer);
			if (this.mDocument==null) return ;
			if (this.mDocument.ActiveLayOut.OverAllActiveActions==null)return ;
			if (this.RaiseMouseEnter (e))
				return ;
			if (this.mDocument!=null)
				this.mDocument.ActiveLayOut.MouseEnter(this,e);
		}
		protected override void OnMouseLeave (EventArgs e)
		{
			base.OnMouseLeave (e);
			if (this.mDocument==null) return ;
			if (this.mDocument.ActiveLayOut.OverAllActiveActions==null)return ;
			if (this.RaiseMouseLeave(e)) 
				return ;
			if (this.mDocument!=null)
				this.mDocument.ActiveLayOut.MouseLeave ( this ,e);
		}
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel (e);
			if (this.mDocument==null) return ;
			if (this.mDocument.ActiveLayOut.OverAllActiveActions==null)return ;
			if (this.RaiseMouseWheel (e))
				return ;
			if (this.mDocument!=null)
				this.mDocument.ActiveLayOut.MouseWheel(this , e);
		}
		protected override void OnMouseHover (EventArgs e)
		{
			base.OnMouseHover (e);
			if (this.mDocument==null) return ;
			if (this.mDocument.ActiveLayOut.OverAllActiveActions==null)return ;
			if (this.RaiseMouseHover  (e))
				return ;
			if (this.mDocument!=null)
				this.mDocument.ActiveLayOut.MouseHover (  this ,e);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (this.mDocument==null) return ;
			// A subscriber can cancel the resize before the layout resizes for this control.
			if (this.RaiseResize( e)) 
				return ;
			if (this.mDocument!=null)
				this.mDocument.ActiveLayOut.Resize(this );
		}
		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick (e);
			if (this.mDocument==null) return ;
			// Only raises vdDoubleClick; the layout is not called here.
			this.RaiseDoubleClick(e);
		}
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg,Keys keyData)
		{
			// Returns the base result without changes.
			bool res =base.ProcessCmdKey(ref msg, keyData);
			return res;
		}
		protected override bool IsInputKey(Keys keyData)
		{
			// Arrow keys are reported as input keys, so they reach OnKeyDown and the layout
			// instead of moving focus between controls.
			if (((keyData & Keys.Up)==Keys.Up) || ((keyData & Keys.Down)==Keys.Down) || ((keyData & Keys.Left)==Keys.Left) || ((keyData & Keys.Right)==Keys.Right)) 
			{
				return true;
			}
			return base.IsInputKey (keyData);

		}
		protected override void Dispose(bool disposing)
		{
			// Detaches the current document whether or not disposing is true, which also stops the
			// timer. The InitializeDocument event is then raised with null.
			SetActiveDocument(null);
			if( license != null )
			{
				// The license is released before the designer components are disposed.
				license.Dispose();
				license = null;
			}
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
					components = null;
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code
		private System.ComponentModel.IContainer components;
		private Components.vdDocumentComponent vdDocumentComponent;
		
		/// <summary>
		/// Creates vdDocumentComponent inside the components container, which Dispose releases.
		/// AllowDrop enables the drag overrides, and 163 x 161 is the default design size.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.vdDocumentComponent = new VectorDraw.Professional.Components.vdDocumentComponent(this.components);
			this.SuspendLayout();
			this.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.AllowDrop = true;            
            this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Name = "VectorDrawBaseControl";
			this.Size = new System.Drawing.Size(163, 161);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
