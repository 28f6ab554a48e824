/*
 * The lookup data of the Options form: the choices for showing the world coordinate axes, read
 * from the embedded OptionsDs.xml into the ShowWCSAxis table (DisplayName, Value).
 */
using System.Data;

namespace GARNOTRO.Base.Drawing.VectorDrawSpecific
{
    public class OptionsDs : DataSet
    {
        private DataTable showWCSAxis;

        public OptionsDs()
        {
            this.DataSetName = "OptionsDs";
            this.showWCSAxis = new DataTable("ShowWCSAxis");
            this.showWCSAxis.Columns.Add("DisplayName", typeof(string));
            this.showWCSAxis.Columns.Add("Value", typeof(int));
            this.Tables.Add(this.showWCSAxis);
        }

        public DataTable ShowWCSAxis
        {
            get { return this.showWCSAxis; }
        }
    }
}
