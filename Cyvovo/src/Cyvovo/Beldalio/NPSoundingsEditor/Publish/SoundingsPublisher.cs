/*
 * Publishing window: lists the projects that can be published (status 0 not published, 1 published)
 * and publishes the checked ones; projects that cannot be published (negative status) are left out.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Cyvovo.Beldalio.NPSoundingsEditor.Publish.PublishTableAdapters;

namespace Cyvovo.Beldalio.NPSoundingsEditor.Publish
{
	public class SoundingsPublisher : Form
	{
		/// <summary>
		/// The one open window. Show reuses it, and OnFormClosed clears it so that the next Show
		/// builds a new window.
		/// </summary>
		static SoundingsPublisher instance;

		private string connString;
		private CheckedListBox listProjects;
		private Button buttonPublish;
		private Button buttonClose;

		/// <summary>
		/// Only the first call uses connString and owner. While the window is open, later calls
		/// only restore it if minimized and bring it to the front, ignoring their arguments.
		/// </summary>
		public static void Show(string connString, Form owner)
		{
			if (instance == null)
			{
				instance = new SoundingsPublisher(connString);
				instance.Owner = owner;
				instance.Show();
			}
			else
			{
				if (instance.WindowState == FormWindowState.Minimized)
					instance.WindowState = FormWindowState.Normal;
				instance.Activate();
			}
		}

		private SoundingsPublisher(string connString)
		{
			this.connString = connString;
			Text = "Julkaise projekteja";
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(360, 400);

			listProjects = new CheckedListBox();
			listProjects.CheckOnClick = true;
			listProjects.SetBounds(8, 8, 344, 348);
			listProjects.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			buttonPublish = new Button();
			buttonPublish.Text = "Julkaise";
			buttonPublish.SetBounds(196, 366, 75, 24);
			buttonPublish.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buttonPublish.Click += new EventHandler(buttonPublish_Click);

			buttonClose = new Button();
			buttonClose.Text = "Sulje";
			buttonClose.SetBounds(277, 366, 75, 24);
			buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buttonClose.Click += delegate { Close(); };

			Controls.Add(listProjects);
			Controls.Add(buttonPublish);
			Controls.Add(buttonClose);
			CancelButton = buttonClose;
		}

		/// <summary>
		/// GetPublishVersion returns -1 when the settings query gives no value and also when it
		/// throws an OracleException. In both cases the user is told, and the window closes before
		/// any list is loaded.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (Common.GetPublishVersion(connString) == -1)
			{
				MessageBox.Show("Soundings-tietokantaan ei ole asennettu julkaisutoiminnallisuutta.");
				Close();
				return;
			}
			RefreshFromDB();
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			instance = null;
			base.OnFormClosed(e);
		}

		/// <summary>
		/// Each call builds a fresh DataSet and reloads the whole list from the analysis view. Rows
		/// with a null name or status, or a negative status, are skipped, and status 1 starts
		/// checked. For example, rows (A,1), (B,0) and (C,-1) give A checked, B unchecked and C not
		/// listed.
		/// </summary>
		private void RefreshFromDB()
		{
			Publish publish = new Publish();
			V_SO_PUB_PROJECT_ANALYZETableAdapter ta = new V_SO_PUB_PROJECT_ANALYZETableAdapter();
			ta.Connection.ConnectionString = connString;
			ta.Fill(publish.V_SO_PUB_PROJECT_ANALYZE);
			listProjects.Items.Clear();
			foreach (Publish.V_SO_PUB_PROJECT_ANALYZERow row in publish.V_SO_PUB_PROJECT_ANALYZE.Rows)
			{
				if (!row.IsNull("PUB_PROJ") && !row.IsNull("STATUS") && row.STATUS >= 0)
				{
					listProjects.Items.Add(row.PUB_PROJ, row.STATUS == 1);
				}
			}
		}

		/// <summary>
		/// Only checked projects are sent. The adapter's connection is not left open, so each
		/// SO_PUB_ADDTOPUBLISH opens and closes it. A failing project is recorded and the loop
		/// moves on to the rest. All errors are shown in one box after the cursor is restored.
		/// </summary>
		private void buttonPublish_Click(object sender, EventArgs e)
		{
			V_SO_PUB_PUBLISHED_PROJTableAdapter ta = new V_SO_PUB_PUBLISHED_PROJTableAdapter();
			ta.Connection.ConnectionString = connString;
			StringBuilder errors = new StringBuilder();
			Cursor = Cursors.WaitCursor;
			try
			{
				foreach (object item in listProjects.CheckedItems)
				{
					try
					{
						ta.SO_PUB_ADDTOPUBLISH(item.ToString());
					}
					catch (Exception ex)
					{
						errors.AppendFormat("Projekti '{0}':\n{1}\n", item, ex.Message);
					}
				}
				// Reloading resets the checks to the statuses now stored in the database, so a
				// project whose publishing failed shows its stored state again.
				RefreshFromDB();
			}
			finally
			{
				Cursor = Cursors.Default;
			}
			if (errors.Length > 0)
			{
				MessageBox.Show("Julkaisu epäonnistui:\n" + errors);
			}
		}
	}
}
