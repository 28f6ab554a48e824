/*
 * DataSet of the publishing administration window: the publication error log, the analysis of every
 * project (can it be published) and the projects already published, each read from its database view.
 */
using System;
using System.Data;

namespace Cyvovo.Beldalio.NPSoundingsEditor.Publish
{
	public class Publish : DataSet
	{
		private DataTable tableErrors;
		private DataTable tableProjectAnalyze;
		private DataTable tablePublishedProj;

		public Publish()
		{
			DataSetName = "Publish";
			tableErrors = new DataTable("V_SO_PUB_ERRORS");
			tableProjectAnalyze = new V_SO_PUB_PROJECT_ANALYZEDataTable();
			tablePublishedProj = new DataTable("V_SO_PUB_PUBLISHED_PROJ");
			Tables.Add(tableErrors);
			Tables.Add(tableProjectAnalyze);
			Tables.Add(tablePublishedProj);
		}

		public DataTable V_SO_PUB_ERRORS
		{
			get { return tableErrors; }
		}

		public DataTable V_SO_PUB_PROJECT_ANALYZE
		{
			get { return tableProjectAnalyze; }
		}

		public DataTable V_SO_PUB_PUBLISHED_PROJ
		{
			get { return tablePublishedProj; }
		}

		public class V_SO_PUB_PROJECT_ANALYZEDataTable : DataTable
		{
			public V_SO_PUB_PROJECT_ANALYZEDataTable() : base("V_SO_PUB_PROJECT_ANALYZE")
			{
				Columns.Add("PUB_PROJ", typeof(string));
				Columns.Add("STATUS", typeof(decimal));
			}

			protected override Type GetRowType()
			{
				return typeof(V_SO_PUB_PROJECT_ANALYZERow);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new V_SO_PUB_PROJECT_ANALYZERow(builder);
			}
		}

		public class V_SO_PUB_PROJECT_ANALYZERow : DataRow
		{
			internal V_SO_PUB_PROJECT_ANALYZERow(DataRowBuilder rb) : base(rb)
			{
			}

			/// <summary>
			/// The project's name in the publication.
			/// </summary>
			public string PUB_PROJ
			{
				get { return (string)this["PUB_PROJ"]; }
				set { this["PUB_PROJ"] = value; }
			}

			/// <summary>
			/// 1 published, 0 not published, -1 no coordinate system, -2 coordinate system without coefficients.
			/// </summary>
			public decimal STATUS
			{
				get { return (decimal)this["STATUS"]; }
				set { this["STATUS"] = value; }
			}
		}
	}
}
