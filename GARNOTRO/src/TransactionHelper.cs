/*
 * Shares one static transaction on the active document's database across nested helpers. Only the
 * instance that started it commits and disposes it. Inner instances just reuse it.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

internal class TransactionHelper : IDisposable
{

    bool existingTr = false;
    private static Transaction tr;
    public TransactionHelper()
    {
        if (tr == null)
        {
            var db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            var tm = db.Database.TransactionManager;
            tr = tm.StartTransaction();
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
    #region IDisposable Members

    public void Dispose()
    {
        if (existingTr)
            return;
        try
        {
            tr.Commit();
        }
        finally
        {
            tr.Dispose();
            // Clearing the field lets the next new helper start a fresh transaction.
            tr = null;
        }
    }

    #endregion
}
