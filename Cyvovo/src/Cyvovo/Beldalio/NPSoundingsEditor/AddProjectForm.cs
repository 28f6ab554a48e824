/*
 * Small dialog that asks for a new project id, refuses an empty or already existing one, records
 * it as the main form's last project and adds it through the data handler, optionally opening it
 * for editing afterwards. The id box accepts at most 12 upper-case letters, digits, underscores
 * and hyphens.
 */
namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    using System;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;

    public partial class AddProjectForm : Form
    {
        DataHandler dh;
        /// <summary>
        /// Only ever set to true, by both button handlers, so FormClosing never cancels a close.
        /// </summary>
        bool canClose = true;
        bool noEditAfterAdd;
        public string addedProject;

        public AddProjectForm()
        {
            // !!! EI SAA POISTAA TÄTÄ KONSTRUKTORIA, KOSKA SEN ILMAN EI TOIMI MIKÄÄN !!!
            InitializeComponent();
        }

        public AddProjectForm(ref DataHandler dh, bool noEditAfterAdd) : this()
        {
            this.noEditAfterAdd = noEditAfterAdd;
            this.dh = dh;
        }

        /// <summary>
        /// Returns false without adding when the id is empty or taken, otherwise the result of the
        /// add call. addedProject and lastProject are set before the add runs, so they hold the id
        /// even if the add then fails.
        /// </summary>
        private bool AddAndEdit()
        {
            if (textBoxAddProjectProjectId == null || textBoxAddProjectProjectId.Text == "")
            {
                dh.topMostDisabler.Show("Anna tunnus projektille");
                return false;
            }

            string projectTunnus = textBoxAddProjectProjectId.Text;
            if (dh.add.CheckIfProjectExists(projectTunnus))
            {
                dh.topMostDisabler.Show("Projekti tunnuksella " + projectTunnus + " on jo olemassa. Valise jokin muu tunnus.");
                return false;
            }
            addedProject = projectTunnus;
            dh.GetMainForm().lastProject = addedProject;
            if (noEditAfterAdd)
            {
                return dh.add.AddProjectExecute(projectTunnus);
            }
            else
            {
                return dh.add.AddProjectAndEditIt(projectTunnus);
            }
        }

        /// <summary>
        /// Closes the dialog with OK only when AddAndEdit returns true; otherwise it stays open for
        /// another id.
        /// </summary>
        private void buttonAddProjectAdd_Click(object sender, EventArgs e)
        {
            if (AddAndEdit())
            {
                DialogResult = DialogResult.OK;
            }
            canClose = true;
            return;
        }

        private void buttonAddProjectCancel_Click(object sender, EventArgs e)
        {
            canClose = true;
            return;
        }

        private void AddProjectForm_Load(object sender, EventArgs e)
        {
            textBoxAddProjectProjectId.Focus();
        }

        private void AddProjectForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = !canClose;
        }
    }
}
