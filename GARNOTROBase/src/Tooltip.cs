/*
 * Shows the layer of the entity under the AutoCAD cursor as a tooltip, using the layer's
 * description, or its name when the description is empty. Initialize subscribes once to document
 * creation and destruction and attaches the PointMonitor handler to each open document. The static
 * Hashtable records which documents already carry the handler, so it is not attached twice. The
 * two commands call Initialize and then set the shared showToolTips flag, which the handler checks
 * first, so the hook stays attached while tooltips are disabled.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using System;
using System.Collections;
namespace GARNOTRO.Base
{
    public class Tooltip
    {
        /// <summary>
        /// Guards the one-time subscription to the document manager events.
        /// </summary>
        static bool initialized = false;
        /// <summary>
        /// Keys are documents that have the handler attached; the values are always true and only
        /// mark membership.
        /// </summary>
        static Hashtable ht = new Hashtable();

        public static void Initialize()
        {
            if (!initialized)
            {
                Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.DocumentCreated
                    += new DocumentCollectionEventHandler(DocumentManager_DocumentCreated);
                Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.DocumentToBeDestroyed
                    += new DocumentCollectionEventHandler(DocumentManager_DocumentToBeDestroyed);
                initialized = true;
            }

            // Runs on every call, so documents opened before the first Initialize also get the
            // handler; the ht check prevents duplicates.
            foreach (Document doc in Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager)
            {
                if (!ht.Contains(doc))
                {
                    doc.Editor.PointMonitor += new  PointMonitorEventHandler(Editor_PointMonitor);            
                    ht[doc] = true;
                }
            }
        }
        /// <summary>
        /// False by default, so no tooltips appear until the enable command runs.
        /// </summary>
        static bool showToolTips = false;

        [Autodesk.AutoCAD.Runtime.CommandMethod("VNNPFVP_TOOLTIPS_ENABLE")]
        public static void EnableToolTips()
        {
            Initialize();
            showToolTips = true;
        }
        [Autodesk.AutoCAD.Runtime.CommandMethod("VNNPFVP_TOOLTIPS_DISABLE")]
        public static void DisableToolTips()
        {
            Initialize();
            showToolTips = false;
        }

        static void Editor_PointMonitor(object sender, PointMonitorEventArgs e)
        {
            if (!showToolTips) return;
            // Only the first picked entity is used; nothing under the cursor means no tooltip.
            FullSubentityPath[] paths = e.Context.GetPickedEntities(); 
            if (paths.Length == 0) return;
            FullSubentityPath path = paths[0];
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            if (doc == null) return;
            // The transaction is disposed in finally on every path, including the early return;
            // any exception is swallowed by the empty catch, so a failure just produces no
            // tooltip.
            Transaction tr = doc.Database.TransactionManager.StartTransaction();
            try
            {
                Entity ent = (Entity)tr.GetObject(path.GetObjectIds()[0], OpenMode.ForRead);
                ObjectId id = ent.LayerId;
                LayerTableRecord ltr = tr.GetObject(id, OpenMode.ForRead) as LayerTableRecord;
                if (ltr == null)
                    return;
                // A null or empty description falls back to the layer name, e.g. a layer "0" with
                // no description shows "0".
                if (ltr.Description != null && ltr.Description != "")
                {
                    e.AppendToolTipText(ltr.Description);
                }
                else
                {
                    e.AppendToolTipText(ltr.Name);
                }

                tr.Commit();
            }
            catch { }
            finally
            {
                tr.Dispose();
            }
        }

        /// <summary>
        /// Also records the document in ht, so a later Initialize does not attach a second handler.
        /// </summary>
        static void DocumentManager_DocumentCreated(object sender, DocumentCollectionEventArgs e)
        {
            e.Document.Editor.PointMonitor += new PointMonitorEventHandler(Editor_PointMonitor);
            ht[e.Document] = true;
        }

        private static void DocumentManager_DocumentToBeDestroyed(object sender, DocumentCollectionEventArgs e)
        {
            if (ht.Contains(e.Document))
            {
                // A new delegate can remove the earlier one because delegates to the same static
                // method compare equal.
                e.Document.Editor.PointMonitor -= new PointMonitorEventHandler(Editor_PointMonitor);
                ht.Remove(e.Document);
            }
        }
    }
}
