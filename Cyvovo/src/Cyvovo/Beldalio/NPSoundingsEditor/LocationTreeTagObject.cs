/*
 * Tag object for one location's (snr) tree node: the location's name and data row and the parent
 * project's tag. The constructor sets itself as the node's Tag and lists in the node text the short
 * labels of the sounding types that the row holds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
	public class LocationTreeTagObject
	{
		string locationName;
		TreeNode tn;
		DataRow dataRow;
		ProjectTreeTagObject pttoParent;

		public LocationTreeTagObject(string locationName, TreeNode tn, DataRow dr, ProjectTreeTagObject parent, Dictionary<string, string> shortLabels)
		{
			this.locationName = locationName;
			this.tn = tn;
			this.dataRow = dr;
			this.pttoParent = parent;

			tn.Tag = this;
			tn.Name = locationName;
			tn.Text = GetText(shortLabels);
		}

		public string LocationName
		{
			get { return locationName; }
		}

		public DataRow DataRow
		{
			get { return dataRow; }
			set { dataRow = value; }
		}

		public ProjectTreeTagObject Parent
		{
			get { return pttoParent; }
			set { pttoParent = value; }
		}

		// For example "P1 (PA, SI)" when the row has values in the columns of those two sounding types.
		private string GetText(Dictionary<string, string> shortLabels)
		{
			List<string> present = new List<string>();
			if (dataRow != null && shortLabels != null)
			{
				foreach (KeyValuePair<string, string> kvp in shortLabels)
				{
					if (dataRow.Table.Columns.Contains(kvp.Key) && !dataRow.IsNull(kvp.Key) && dataRow[kvp.Key].ToString() != ""
						&& !present.Contains(kvp.Value))
					{
						present.Add(kvp.Value);
					}
				}
			}
			return present.Count == 0 ? locationName : locationName + " (" + String.Join(", ", present.ToArray()) + ")";
		}
	}
}
