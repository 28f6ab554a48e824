/*
 * Shares one transaction on the active document's database across nested helpers, like
 * TransactionHelper: only the instance that started it commits and disposes it.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

internal class AutocadTransactionHelper : IDisposable
{
    bool existingTr = false;
    private static Transaction tr;

    public AutocadTransactionHelper()
    {
        if (tr == null)
        {
            var doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            tr = doc.Database.TransactionManager.StartTransaction();
        }
        else
        {
            existingTr = true;
        }
    }

    public Transaction CurTransaction
    {
        get
        {
            return tr;
        }
    }

    public void Dispose()
    {
        if (existingTr)
            return;
        tr.Commit();
        tr.Dispose();
        tr = null;
    }
}
