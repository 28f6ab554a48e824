/*
 * Declares the interactive and editing contract over a drawing: command-bar output and prompts,
 * selection, turning ObjectIds back into Geometry, erasing, extended data, moving, zooming, block
 * and ZedGraph insertion, view orientation and layers. Ids from Renderer.Draw or from the Get
 * methods with an out id feed EraseEntity, AddXdata, Move and SetToolTip. GetString reports a
 * cancel by returning null, while GetReal, GetAngle and GetRectangle return a bool and deliver
 * their values through ref or out parameters. View3D lists the fixed orientations for SetView3D.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using VidLibNet;
using VDrawI5;
using System.Collections;
using ZedGraph;

namespace GARNOTRO.Base.Drawing
{
    public interface Utility
    {
        void Write(String str);
        void Write(string format, params object[] arg);

        /** Obtains current position of cursor.
         * @return A point identifier that allows you to refer to this point later on. */
        Point3d GetPoint(String prompt);
        /** Obtains per-interactive input a text from the user,
         * @param settings Receives the rendering setting that where set for the text by the user.
         * @return An object identifier that allows you to refer back to this text later on. */
        Drawing.Entity.Text GetText(out RenderSettings settings, String prompt);
        /** Obtains per-interactive input a polyline from the user,
         * @param settings Receives the rendering setting that where set for the text by the user.
         * @return An object identifier that allows you to refer back to this polyline later on. */
        PolyLine GetPolyline(out RenderSettings settings, String prompt);
        /// <summary>
        /// These overloads also hand back the ObjectId of the entered polyline, so the caller can
        /// later erase it or attach Xdata to it without another selection.
        /// </summary>
        PolyLine GetPolyline(out RenderSettings settings, out ObjectId id, String prompt);
        /// <summary>
        /// PolyArc counterparts of GetPolyline, one without and one with the out ObjectId.
        /// </summary>
        PolyArc GetPolyArc(out RenderSettings settings, String prompt);
        PolyArc GetPolyArc(out RenderSettings settings, out ObjectId id, String prompt);
        /** Displays a text prompt on the command bar asking the user to enter text with the keyboard, 
         * and returns the entered text.
         * @return The text entered by the user, or null in case the input was canceled. */
        String GetString(String prompt);
        /** Displays a text prompt on the command bar asking the user to input a real
        * value, and returns the entered real value. */
        bool GetReal(ref double val, String prompt);
        /** Displays a text prompt on the command bar asking the user for an angle relative
        * to the reference point refPoint. The value the user inputs could be graphically already
        * graphically visible as the updated position of the cursor all around refPoint, with
        * increments of, say, 8 possible angles, or all possible angles in a 360° rotation. */
        bool GetAngle(out double angle, Point3d refPoint, String prompt);
        /// <summary>
        /// Takes a separate prompt for each of the two corners and returns both corners through out
        /// parameters.
        /// </summary>
        bool GetRectangle(out Point3d p1, out Point3d p2, String prompt1, String prompt2);
        /// <summary>
        /// Returns ObjectIds, so the result feeds straight into GetObjectFromId, EraseEntity,
        /// AddXdata or Move.
        /// </summary>
        List<ObjectId> GetFilterSelectionSet(SelectionFilter filter, bool silent, String prompt);

        void Regen();
        void Redraw();
        
        /// <summary>
        /// The PolyLineConvPreference from Renderer.cs picks among AlwaysPolyArc, AlwaysPolyLine
        /// and Dynamic; the overload below takes no preference.
        /// </summary>
        Geometry GetObjectFromId(ObjectId id, PolyLineConvPreference pb);
        Geometry GetObjectFromId(ObjectId id);
        /// <summary>
        /// Returns settings in the same form the Draw methods take, so an entity can be read back
        /// and redrawn.
        /// </summary>
        RenderSettings GetRenderSettings(ObjectId id);

        /// <summary>
        /// Only the single-entity erase returns a bool; the bulk and layer forms return nothing.
        /// </summary>
        bool EraseEntity(ObjectId id);
        void EraseAllEntities();
        /// <summary>
        /// Takes a non-generic ArrayList, so the element type of the layer list is not checked at
        /// compile time.
        /// </summary>
        void EraseFromLayers(ArrayList layers);
        void EraseFromLayer(string layer);
        /// <summary>
        /// One overload takes a single layer name, the other a Regex.
        /// </summary>
        void EraseFromLayer(Regex layer);

        /// <summary>
        /// Xdata items are addressed by application name and item name, matching the AppName and
        /// Name of the Xdata struct.
        /// </summary>
        bool AddXdata(Xdata xdata, ObjectId objId);
        List<Xdata> GetXdataByAppName(string appName, ObjectId objId);
        /// <summary>
        /// Returns a bool and hands the item back through out xdata.
        /// </summary>
        bool GetXdata(string appName, string xdataName, ObjectId objId, out Xdata xdata);
        void EraseXdataByAppName(string appName, ObjectId objId);

        // This mainly for debugging purposes
        void Move(List<ObjectId> objIds, Point3d ptFrom, Point3d ptTo);
        /// <summary>
        /// Every Move form takes a pair of points rather than a vector: a list of ids, one id, or
        /// everything through MoveAll.
        /// </summary>
        void Move(ObjectId objId, Point3d ptFrom, Point3d ptTo);
        void MoveAll(Point3d ptFrom, Point3d ptTo);
        void ZoomExtends();
        void ZoomWindow(Point3d ptA, Point3d ptB);
        void ZoomScaled(double factor);
        /// <summary>
        /// Uses the same DrawingExtends type as GetTextExtends.
        /// </summary>
        DrawingExtends GetDrawingExtends();

        /** Determine the background color of the model space. */
        RenderColor GetModelBkColor();

        ObjectId InsertBlock(Point3d insertPt, string name, double xScale, double yScale, double rotRad, string layer, Attributes attributes);
        /// <summary>
        /// The vector and bitmap forms take identical parameters, so a caller can switch between
        /// them without other changes.
        /// </summary>
        void InsertZedGraphAsVector(MasterPane pane, Point3d insertPt, string name, double xScale, double yScale);
        void InsertZedGraphAsBitmap(MasterPane pane, Point3d insertPt, string name, double xScale, double yScale);

        /** Scales all objects by the given scaleFactor aroung the basePt. */
        void ScaleAll(Point3d basePt, double scaleFactor);

        /** Returns the extension */
        DrawingExtends GetTextExtends(ObjectId textId);

        /** Sets the orientation of the view in the 3D coordinate space. */
        void SetView3D(View3D view);
        /** Rotates the view in the 3D coordinate space. */
        void RotateView3D(double xRad, double yRad, double zRad);

        // Layer Methods
        ObjectId CreateLayer(LayerSettings l);
        /** Modifies the current layer. */
        void ModifyLayer(LayerSettings l);
        /** Modifies a specific layer. */
        void ModifyLayer(ObjectId objId, LayerSettings l);

        // Miscellaneous
        void SetToolTip(ObjectId objId, string tooltip);

        /// <summary>
        /// Returns layer names as strings, the same form EraseFromLayer takes.
        /// </summary>
        List<string> GetLayers();
    }
    /// <summary>
    /// All values are implicit, from VTOP = 0 to VINW = 9, so reordering members changes the
    /// numbers of the views; default(View3D) is VTOP.
    /// </summary>
    public enum View3D
    {
        /// <summary>
        /// Top View
        /// </summary>
        VTOP,
        /// <summary>
        /// Bottom View
        /// </summary>
        VBOTTOM,
        /// <summary>
        /// Left View
        /// </summary>
        VLEFT,
        /// <summary>
        /// Right View
        /// </summary>
        VRIGHT,
        /// <summary>
        /// Front View
        /// </summary>
        VFRONT,
        /// <summary>
        /// Back View
        /// </summary>
        VBACK,
        /// <summary>
        /// South-West Isometric view
        /// </summary>
        VISW,
        /// <summary>
        /// Souch-East Isometric view
        /// </summary>
        VISE,
        /// <summary>
        /// Noth-East Isometric view
        /// </summary>
        VINE,
        /// <summary>
        /// North-West Isometric view
        /// </summary>
        VINW,
    }
}
