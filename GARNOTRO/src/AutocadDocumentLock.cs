/*
 * Locks the active AutoCAD document while the object lives, so that code run from a modeless
 * window may change the drawing.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;

internal class AutocadDocumentLock : IDisposable
{
    private DocumentLock docLock;

    public AutocadDocumentLock()
    {
        var doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
        if (doc != null)
            docLock = doc.LockDocument();
    }

    public void Dispose()
    {
        if (docLock != null)
            docLock.Dispose();
        docLock = null;
    }
}
