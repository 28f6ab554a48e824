/*
 * Tag object for one project's tree node: the project's name, its location count, the DataSet of
 * its locations once fetched and how that fetch was limited. The constructor sets itself as the node's Tag.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cyvovo.Beldalio.NPSoundings.Common;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
	public class ProjectTreeTagObject
	{
		string projectName;
		int locationCount;
		TreeNode tn;
		DataSet dataSet;
		GetTooManyPointsForm.FetchSelection fetchSelection = GetTooManyPointsForm.FetchSelection.All;

		public ProjectTreeTagObject(string projectName, int locationCount, TreeNode tn)
		{
			this.projectName = projectName;
			this.locationCount = locationCount;
			this.tn = tn;
			tn.Name = projectName;
			tn.Tag = this;
		}

		public string ProjectName
		{
			get { return projectName; }
		}

		public int LocationCount
		{
			get { return locationCount; }
			set { locationCount = value; }
		}

		public bool HasDataSet
		{
			get { return dataSet != null; }
		}

		public DataSet DataSet
		{
			get { return dataSet; }
			set { dataSet = value; }
		}

		public GetTooManyPointsForm.FetchSelection FetchSelection
		{
			get { return fetchSelection; }
			set { fetchSelection = value; }
		}

		/// <summary>
		/// The node's hover hint: the project's description (KUVAUS) and coordinate system (KOORDJARJ) when the row has them,
		/// and the number of locations.
		/// </summary>
		public void UpdateTreeNodeToolTip(DataRow dr)
		{
			string tip = "";
			if (dr != null && dr.Table.Columns.Contains("KUVAUS") && !dr.IsNull("KUVAUS"))
			{
				tip = dr["KUVAUS"].ToString();
			}
			if (dr != null && dr.Table.Columns.Contains("KOORDJARJ") && !dr.IsNull("KOORDJARJ"))
			{
				tip += (tip.Length > 0 ? "\n" : "") + dr["KOORDJARJ"].ToString();
			}
			tn.ToolTipText = tip + (tip.Length > 0 ? "\n" : "") + locationCount + " tutkimuspistettä";
		}
	}
}
