/*
 * Finds the design suite's install folder by calling into a wrapper library loaded through
 * reflection. It then loads a named line type from the suite's line type file into the working
 * database. When the file or the line type is missing, it shows a message box and returns false.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

public static class BeldalioAutocadNpEnviro
{
    /// <summary>
    /// Loads the wrapper from the executing assembly's folder. It invokes the public static
    /// parameterless method named by func on the first type whose full name ends in .NpEnviro. Any
    /// exception, or no matching type, yields an empty string.
    /// </summary>
    public static string GetBeldalioEnv(string func="GetAppPath")
    {
        try {
            var dllpath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            dllpath =Path.Combine(dllpath, "Beldalio.Environment.Wrapper.dll");
            var assm = Assembly.LoadFrom(dllpath);
            foreach (Type t in assm.GetTypes())
                if (t.FullName.EndsWith(".NpEnviro"))
                {
                    // Call the function
                    string path = (string) t.GetMethod(func, BindingFlags.Static | BindingFlags.Public).Invoke(null, null);
                    return path;
                }
        }
        catch {}
        return "";
    }


    public static bool LoadBeldalioAutocadFont(string linetype) {
        var path = GetBeldalioEnv();
        var fntFile = Path.Combine(Path.Combine(path, "Autocad"), "finlin.lin");

        Autodesk.AutoCAD.DatabaseServices.Database db = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;

        LinetypeTable lineTypeTable;
        if (!File.Exists(fntFile))
        {
            MessageBox.Show("Required Beldalio font file was not found: " + fntFile, "Error", MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation);
            return false;
        }

        using (var tm = new AutocadTransactionHelper())
        {
            lineTypeTable =
                (LinetypeTable) tm.CurTransaction.GetObject(db.LinetypeTableId, OpenMode.ForRead);

            if (lineTypeTable.Has(linetype))
                return true;

            // The table is checked again after loading, because a file lacking this line type
            // leaves the table without it.
            Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase.LoadLineTypeFile(linetype, fntFile);
            if (lineTypeTable.Has(linetype))
                return true;

            MessageBox.Show(
                "Required line type '" + linetype + " was not found in font file '" + fntFile + "'",
                "Error", MessageBoxButtons.OK,
                MessageBoxIcon.Exclamation);

            return false;
        }


    }

}
