/*
 * Tag object for one sounding's tree node, linking the node to its parent location's tag and to an
 * optionally loaded DataSet. The constructor sets itself as the node's Tag and builds the node
 * text from the parent location's data row.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
	public class SoundingTreeTagObject
	{
		string label;
		string soundingType;
		string keyId;
		TreeNode tn;
		LocationTreeTagObject lttoParent = null;
		DataSet soundingDataSet;
		bool dataSetHasEventHandlers;

		/// <summary>
		/// The parent must be non-null, because GetText reads its DataRow here.
		/// </summary>
		public SoundingTreeTagObject(string soundingType, string label, TreeNode tn, LocationTreeTagObject parent)
		{
			soundingDataSet = null;
			
			this.label = label;
			// Lowered for storage, but the node's Name gets the type exactly as passed.
			this.soundingType = soundingType.ToLower();
			this.tn = tn;
			this.lttoParent = parent;
			
			tn.Tag = this;
			tn.Name = soundingType;
			tn.Text = GetText();
		}

		public string SoundingType
		{
			get { return soundingType; }
			set { soundingType = value; }
		}

		public bool HasSoundingDataSet
		{
			get { return !(soundingDataSet == null); }
		}

		public bool DataSetHasEventHandlers
		{
			get 
			{
				// With no DataSet, this reports false whatever the stored flag is.
				if(!HasSoundingDataSet)
				{
					return false;
				}
				return dataSetHasEventHandlers; 
			}
			set { dataSetHasEventHandlers = value; }
		}

		public DataSet SoundingDataSet
		{
			get { return soundingDataSet; }
			set
			{
				// Any newly assigned DataSet starts as not yet wired to handlers.
				dataSetHasEventHandlers = false;
				soundingDataSet =  value; 
			}
		}

		public string KeyId
		{
			get { return keyId; }
			set { keyId = value; }
		}

		public LocationTreeTagObject Parent
		{
			get { return lttoParent; }
			set { lttoParent = value; }
		}

		private string GetText()
		{
			DataRow dr = lttoParent.DataRow;
			
			if(dr != null && dr.Table.Columns.Contains(soundingType))
			{
				// Requires a matching "_VU" column whenever the type column exists; for example,
				// label "X" with values 12 and 3 gives "X 12 3".
				return label + " " + dr[soundingType].ToString() + " " + dr[soundingType + "_VU"].ToString();
			}

			return label;
		}
	}
}
