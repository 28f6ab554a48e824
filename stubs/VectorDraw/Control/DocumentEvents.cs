// Stands in for the CAD engine's document events (VectorDraw.Professional.vdObjects.vdDocument): the events a hosting control subscribes to.
using System;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdPrimaries;

namespace VectorDraw.Professional.vdObjects
{
	public partial class vdDocument
	{
		public delegate void PromptEventHandler(object sender, ref string promptstr);
		public delegate void InitBaseActionEventHandler(object sender,ref object action);
		public delegate void LoadUnknownFileName(object sender, string fileName, out bool success);
		public delegate void SaveUnknownFileName(object sender, string fileName,out bool success);
		public delegate void AddItemEventHandler(object obj ,ref bool Cancel);
		public delegate void AfterAddItemEventHandler(object obj);
		public delegate void AfterModifyObjectEventHandler(object sender, string propertyname);
		public delegate void AfterOpenDocument(object sender);
		public delegate void BeforeModifyObjectEventHandler(object sender, string propertyname, object newvalue, ref bool cancel);
		public delegate void BeforeOpenDocument(object sender);
		public delegate void FigureDrawEventHandler(object sender,VectorDraw.Render.vdRender render, ref bool cancel);
		public delegate void FigureAfterDrawEventHandler(object sender,VectorDraw.Render.vdRender render);
		public delegate void EraseObjectEventHandler(object sender, ref bool cancel);
		public delegate void GetGripPointsEventHandler(object sender,VectorDraw.Geometry.gPoints gripPoints, ref bool cancel);
		public delegate void MoveGripPointsAtEventHandler(object sender, VectorDraw.Geometry.Int32Array Indexes ,double dx ,double dy ,double dz,ref bool cancel);
		public delegate void FilterFigureEventHandler(object sender, VdConstFilterFig JobId,VectorDraw.Professional.vdPrimaries.vdFigure fig,ref bool cancel);
		public delegate void DrawEventHandler(object sender, VectorDraw.Render.vdRender render, ref bool cancel);
		public delegate void DrawAfterEventHandler(object sender,VectorDraw.Render.vdRender render);
		public delegate void DrawOverAllEventHandler(object sender,VectorDraw.Render.vdRender render,ref bool cancel);
		public delegate void DrawBackgroundEventHandler(object sender, VectorDraw.Render.vdRender render, ref bool cancel);
		public delegate void FigureDrawGripsEventHandler(object sender, VectorDraw.Render.vdRender render, ref bool cancel);
		public delegate void AfterNewDocument(object sender);
		public delegate void OpenUrlEventHandler(object sender, ref System.String urlname ,ref bool cancel);
		public delegate void NoFileFindEventHandler(Object sender, ref System.String fileName, ref bool success);
		public delegate void ActionDrawOsnapEventHandler(Object sender, VectorDraw.Geometry.OsnapMode mode,VectorDraw.Render.vdRender render, ref bool cancel);
		public delegate void ResizeControlWindowEventHandler(Object sender, System.Int32 cx, System.Int32 cy, ref bool cancel);
		public delegate void ScrollEventHandler(Object sender, ref double cx, ref double cy,ref bool cancel);
		public delegate void ActionDrawEventHandler(object sender, object action,bool isHideMode,ref bool cancel);
		public delegate void ActionJobLoopExEventHandler(object sender, object action,VectorDraw.WinMessages.MessageManager.MSG msg,ref bool cancel);
		public delegate void IsValidOpenFormatEventHandler(object sender, string extension,ref bool success);
		public delegate void GetFileImagePreviewEventHandler(object sender,string Filename, out System.Drawing.Image img);
		public delegate void GetOpenFileFilterFormatEventHandler(ref string openFilter);
		public delegate void GetSaveFileFilterFormatEventHandler(ref string saveFilter);
		public delegate void ActionLayoutActivatedEventHandler(Object sender,vdLayout deactivated, vdLayout activated);
		public delegate void GripSelectionModifiedEventHandler(Object sender,VectorDraw.Professional.vdPrimaries.vdLayout layout,VectorDraw.Professional.vdCollections.vdSelection gripSelection);
		public delegate void FilterActionPointEventHandler(object sender, object action,ref VectorDraw.Geometry.gPoint pt);
		public delegate void ActionStartEventHandler(Object sender, System.String actionName, ref System.Boolean cancel);
		public delegate void ActionEndEventHandler(Object sender, System.String actionName);
		public delegate void ActionErrorEventHandler(Object sender, System.String actionName);
		public delegate void GetDimensionTextEventHandler(Object sender, ref System.String newText);
		public delegate void GetPassWordEventHandler(object sender, System.String drawingname,ref System.String password,ref bool cancel);

		public event PromptEventHandler OnPrompt;
		public event InitBaseActionEventHandler OnInitBaseAction;
		public event LoadUnknownFileName OnLoadUnknownFileName;
		public event SaveUnknownFileName OnSaveUnknownFileName;
		public event AddItemEventHandler OnAddItem;
		public event AfterAddItemEventHandler OnAfterAddItem;
		public event AfterModifyObjectEventHandler OnAfterModifyObject;
		public event AfterOpenDocument OnAfterOpenDocument;
		public event BeforeModifyObjectEventHandler OnBeforeModifyObject;
		public event BeforeOpenDocument OnBeforeOpenDocument;
		public event FigureDrawEventHandler OnDrawFigure;
		public event FigureAfterDrawEventHandler OnDrawAfterFigure;
		public event EraseObjectEventHandler OnEraseObject;
		public event GetGripPointsEventHandler OnGetGripPoints;
		public event MoveGripPointsAtEventHandler OnMoveGripPointsAt;
		public event FilterFigureEventHandler OnFilterFigure;
		public event DrawEventHandler OnDraw;
		public event DrawAfterEventHandler OnDrawAfter;
		public event DrawOverAllEventHandler OnDrawOverAll;
		public event DrawBackgroundEventHandler OnDrawBackground;
		public event FigureDrawGripsEventHandler OnFigureDrawGrips;
		public event AfterNewDocument OnAfterNewDocument;
		public event OpenUrlEventHandler OnOpenUrl;
		public event NoFileFindEventHandler OnNoFileFind;
		public event ActionDrawOsnapEventHandler OnActionDrawOsnap;
		public event ResizeControlWindowEventHandler OnResizeControlWindow;
		public event ScrollEventHandler OnScroll;
		public event ActionDrawEventHandler OnActionDraw;
		public event ActionJobLoopExEventHandler OnActionJobLoopEx;
		public event IsValidOpenFormatEventHandler OnIsValidOpenFormat;
		public event GetFileImagePreviewEventHandler OnGetFileImagePreview;
		public event GetOpenFileFilterFormatEventHandler OnGetOpenFileFilterFormat;
		public event GetSaveFileFilterFormatEventHandler OnGetSaveFileFilterFormat;
		public event ActionLayoutActivatedEventHandler ActionLayoutActivated;
		public event GripSelectionModifiedEventHandler GripSelectionModified;
		public event FilterActionPointEventHandler FilterActionPoint;
		public event ActionStartEventHandler ActionStart;
		public event ActionEndEventHandler ActionEnd;
		public event ActionErrorEventHandler ActionError;
		public event GetDimensionTextEventHandler GetDimensionText;
		public event GetPassWordEventHandler GetPassWord;
	}
}
