/*
 * Works on the active document. It builds a 2D polyline, optionally tags it with extended data and
 * a layer, and appends it to model space. It zooms the view around the database extents. It writes
 * and reads key/value extended data under an application name taken from the executing assembly's
 * file name. Both xdata methods share one layout: the application-name entry, then alternating
 * code-1000 keys and typed values.
 */
using System;
using System.IO;
using System.Reflection;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Document = Autodesk.AutoCAD.ApplicationServices.Document;
using DynamicProperties = Autodesk.AutoCAD.DatabaseServices.DynamicProperties;
using Polyline = Autodesk.AutoCAD.DatabaseServices.Polyline;
using System.Collections.Generic;
using System.Collections;

public static class AutocadUtilities
{
    
    // Return true is autocad is running
    public static bool IsAutocadAvaible()
    {
        try
        {
            var doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
        }
        catch (InvalidProgramException)
        {
            return false;   
        }
        return true;
    }
    /// <summary>
    /// Vertices are added in list order with zero bulge and widths. Xdata and the layer are set on
    /// the in-memory polyline before it is appended.
    /// </summary>
    public static void DrawPolyline(List<Point2d> vertices, IDictionary xData = null, ObjectId? layerId = null )
    {
        var doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
        var pline = new Polyline(vertices.Count);
        int i = 0;
        foreach (var p in vertices)
        {
            pline.AddVertexAt(i, p, 0, 0, 0);
            i++;
        }
        pline.ConstantWidth = 0;

        pline.ColorIndex = 256; // Use layer color
       

        pline.Plinegen = doc.Database.Plinegen;
        if (xData != null)
            SetXData(pline, xData);
        if (layerId != null && layerId != ObjectId.Null)
            pline.SetLayerId((ObjectId)layerId, true);
        AddObjectToCurrentDrawing(pline);
    }

    /// <summary>
    /// Model space is opened for write through the helper's transaction. AddNewlyCreatedDBObject
    /// follows AppendEntity so the transaction takes over the new entity.
    /// </summary>
    public static void AddObjectToCurrentDrawing(Entity ent)
    {
        
        using (var tm = new AutocadTransactionHelper())
        {
            var doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;

            var blockTable =
                tm.CurTransaction.GetObject(
                    doc.Database.BlockTableId, OpenMode.ForRead) as
                BlockTable;

            var blockTableRecord =
                tm.CurTransaction.GetObject(
                    blockTable[BlockTableRecord.ModelSpace],
                    OpenMode.ForWrite) as BlockTableRecord;

            blockTableRecord.AppendEntity(ent);
            tm.CurTransaction.AddNewlyCreatedDBObject(ent, true);

        }
    }

    /// <summary>
    /// UpdateExt(true) recomputes the extents before they are read. For extents (0,0) to (100,40)
    /// and scale 1.5, the centre is (50,20), the height is 60 and the width is 150.
    /// </summary>
    public static void ZoomExtents(double scale = 1.5)
    {
        using (new AutocadDocumentLock())
        {
            var doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            var db = doc.Database;
            db.UpdateExt(true);
            using (var view = new ViewTableRecord()
                )
            {
                Point3d max = db.Extmax;
                Point3d min = db.Extmin;

                Point2d upRight = new Point2d(max.X, max.Y);
                Point2d downLeft = new Point2d(min.X, min.Y);

                view.CenterPoint = downLeft + ((upRight - downLeft)/2);
                view.Height = Math.Abs(upRight.Y - downLeft.Y)*scale;
                view.Width = Math.Abs(upRight.X - downLeft.X)*scale;

                doc.Editor.SetCurrentView(view);
            }
        }
    }


    /// <summary>
    /// An empty appname falls back to the assembly file name, which is the name GetXData reads. Any
    /// existing xdata for that application is kept and the new pairs are appended after it.
    /// </summary>
    public static void SetXData(DBObject obj, IDictionary dict, string appname="")
    {

        if (appname == "")
           appname = Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().Location);

        var doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
        // Register new custom application (can do just adding XData without add a regapp, but xdata does not save)
        using (var tm = new AutocadTransactionHelper())
        {
            var regAppTable =
                tm.CurTransaction.GetObject(doc.Database.RegAppTableId, OpenMode.ForRead) as RegAppTable;

            // The regapp table is upgraded to write only when the name is missing. The new record
            // is handed to the transaction after Add.
            if (!regAppTable.Has(appname))
            {
                var regAppTableRecord = new RegAppTableRecord();
                regAppTableRecord.Name = appname;
                
                regAppTable.UpgradeOpen();
                regAppTable.Add(regAppTableRecord);
                tm.CurTransaction.TransactionManager.AddNewlyCreatedDBObject(regAppTableRecord, true);
            }

            var ret = obj.GetXDataForApplication(appname);

            if (ret == null)
            {
                // A new buffer must start with code 1001 holding the application name.
                ret = new ResultBuffer(new TypedValue(1001, appname));
            }

            var keys = new ArrayList(dict.Keys).ToArray();

            // Null becomes an empty string and char a one-character string, both under code 1000.
            // Double uses 1040, and int and long use 1070 within the 16-bit range and 1071 otherwise.
            // Any other type throws before obj.XData is assigned.
            for (var j = 0; j < dict.Count; j++)
            {
                var type = 0;
                var val = dict[keys[j]];
                if (val == null)
                {
                    type = 1000;
                    val = "";
                }
                // The size limit for XData strings is dependent on the associated code. For example, for 1001 and 1002 the limit is 32 bytes. For 1003 and 1004 the limit is 
                // 255 bytes. For 1005 the limit is 38 bytes. For 1010, 1011, 1012 and 1013 the limit is 24 bytes.(For more information, see "Extended Data (XData)" in the AutoCAD Customization Guide.)
                else if (val.GetType() == typeof (string))
                    type = 1000;
                else if (val.GetType() == typeof (char))
                {
                    type = 1000;
                    val = val.ToString();
                }
                else if (val.GetType() == typeof(double))
                    type = 1040;
                else if (val.GetType() == typeof(int))
                    type = ((int)val >= short.MinValue && (int)val <= short.MaxValue) ? 1070 : 1071;
                else if (val.GetType() == typeof(long))
                {
                    type = ((long)val >= short.MinValue && (long)val <= short.MaxValue) ? 1070 : 1071;
                    if (type == 1071)
                        val = Convert.ToInt32(val);
                }
                else throw new Exception("Internal error: Type not supported");


                ret.Add(new TypedValue(1000, keys[j]));
                ret.Add(new TypedValue(type, val));
            }
            obj.XData = ret;

        }
    }

    /// <summary>
    /// Returns false and leaves dict untouched when there is no xdata for this application.
    /// Otherwise dict is created if null, cleared, and filled from the pairs after the leading
    /// application-name entry. A trailing key without a value is dropped.
    /// </summary>
    public static bool GetXData(DBObject obj, ref Dictionary<string, object> dict)
    {
        var appname = Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().Location);
        var res = obj.GetXDataForApplication(appname);
        if (res == null)
        {
            return false;
        }
        if (dict==null)
           dict=new Dictionary<string, object>();
        dict.Clear();
        var enumer = res.GetEnumerator();
        // Skip the application name
        enumer.MoveNext();
        while (enumer.MoveNext())
        {
            // Key is a value with code 1000
            var key = enumer.Current;
            if (!enumer.MoveNext())
                break;
            dict.Add(key.Value.ToString(), enumer.Current.Value);
        }
        return true;
    }
}
