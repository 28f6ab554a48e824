/*
 * DataSet of the project statistics window: one row per location with its coordinates, the sounding
 * types and point ids found there and the deepest end depth with its end type.
 */
using System;
using System.Data;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
	/// <summary>
	/// Holds exactly one typed table, which is created and added in the constructor, so LocationId
	/// is never null once the DataSet exists.
	/// </summary>
	public class ProjectStatisticsDataSet : DataSet
	{
		private LocationIdDataTable tableLocationId;

		public ProjectStatisticsDataSet()
		{
			DataSetName = "ProjectStatisticsDataSet";
			tableLocationId = new LocationIdDataTable();
			Tables.Add(tableLocationId);
		}

		public LocationIdDataTable LocationId
		{
			get { return tableLocationId; }
		}

		/// <summary>
		/// The table is named "LocationId" and has seven columns: coordinates, the sounding types
		/// and point ids joined into strings, and the end depth with its end type.
		/// </summary>
		public class LocationIdDataTable : DataTable
		{
			public LocationIdDataTable() : base("LocationId")
			{
				Columns.Add("X", typeof(decimal));
				Columns.Add("Y", typeof(decimal));
				Columns.Add("Z", typeof(decimal));
				Columns.Add("InspectionTypes", typeof(string));
				Columns.Add("PointIds", typeof(string));
				Columns.Add("EndDepth", typeof(decimal));
				Columns.Add("EndType", typeof(string));
			}

			public LocationIdRow NewLocationIdRow()
			{
				// NewRow calls NewRowFromBuilder below, so the row really is a LocationIdRow and
				// this cast holds. The row stays detached until AddLocationIdRow adds it.
				return (LocationIdRow)NewRow();
			}

			public void AddLocationIdRow(LocationIdRow row)
			{
				Rows.Add(row);
			}

			protected override Type GetRowType()
			{
				return typeof(LocationIdRow);
			}

			/// <summary>
			/// This override and GetRowType must name the same row class; otherwise the cast in
			/// NewLocationIdRow fails.
			/// </summary>
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new LocationIdRow(builder);
			}
		}

		public class LocationIdRow : DataRow
		{
			internal LocationIdRow(DataRowBuilder rb) : base(rb)
			{
			}

			/// <summary>
			/// Each getter casts the stored value directly. A column that was never set still holds
			/// DBNull, so reading it throws InvalidCastException; check IsNull on such rows first.
			/// </summary>
			public decimal X
			{
				get { return (decimal)this["X"]; }
				set { this["X"] = value; }
			}

			public decimal Y
			{
				get { return (decimal)this["Y"]; }
				set { this["Y"] = value; }
			}

			public decimal Z
			{
				get { return (decimal)this["Z"]; }
				set { this["Z"] = value; }
			}

			public string InspectionTypes
			{
				get { return (string)this["InspectionTypes"]; }
				set { this["InspectionTypes"] = value; }
			}

			public string PointIds
			{
				get { return (string)this["PointIds"]; }
				set { this["PointIds"] = value; }
			}

			public decimal EndDepth
			{
				get { return (decimal)this["EndDepth"]; }
				set { this["EndDepth"] = value; }
			}

			public string EndType
			{
				get { return (string)this["EndType"]; }
				set { this["EndType"] = value; }
			}
		}
	}
}
