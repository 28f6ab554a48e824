/*
 * Login dialog that shows the user, password and data source passed to the constructor, so the
 * caller can read the edited text boxes after ShowDialog.
 */
using System.Windows.Forms;

namespace GARNOTRO.Base {
    public partial class DbConnectDia : Form {
        public DbConnectDia(string user, string pwd, string datasource) {
            InitializeComponent();
            textBoxUser.Text = user;
            textBoxPasswd.Text = pwd;
            textBoxDatasource.Text = datasource;
        }
        /// <summary>
        /// Enter in any of the three text boxes accepts the dialog with OK, but only when all three
        /// are filled; other keys and empty fields are ignored.
        /// </summary>
        private void afterEnter(KeyPressEventArgs e) {
            if (e.KeyChar == '\r' &&
                textBoxUser.Text != string.Empty &&
                textBoxPasswd.Text != string.Empty &&
                textBoxDatasource.Text != string.Empty) {

                Close();
                DialogResult = DialogResult.OK;
            }

        }
        private void textBoxUser_KeyPress(object sender, KeyPressEventArgs e) {
            afterEnter(e);
        }

        private void textBoxPasswd_KeyPress(object sender, KeyPressEventArgs e) {
            afterEnter(e);
        }

        private void textBoxDatasource_KeyPress(object sender, KeyPressEventArgs e) {
            afterEnter(e);
        }
    }
}
