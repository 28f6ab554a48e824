using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Cyvovo.Beldalio.NPSoundings.Common
{
    /// <summary>
    /// Login dialog: user, password and database (data source alias). OK connects the
    /// OracleLink and closes with OK only when the connection opens; a failed login stays open
    /// with the password cleared (the link reports the error).
    /// </summary>
    public class SelectDataBase : Form
    {
        public delegate void FormLoadEventHandler(Form form);
        public event FormLoadEventHandler FormLoadEvent;

        public TextBox textBoxSelectDataBaseUser = new TextBox();
        public TextBox textBoxSelectDataBasePassword = new TextBox();
        public TextBox textBoxSelectDataBaseDb = new TextBox();
        private OracleLink ol;

        public SelectDataBase(ref OracleLink ol, string lastUser, string lastDataBase)
        {
            this.ol = ol;
            Text = "Tietokantayhteys";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(300, 140);
            textBoxSelectDataBasePassword.UseSystemPasswordChar = true;
            textBoxSelectDataBaseUser.Text = lastUser ?? "";
            textBoxSelectDataBaseDb.Text = lastDataBase ?? "";
            string[] labels = { "Käyttäjä", "Salasana", "Tietokanta" };
            TextBox[] boxes = { textBoxSelectDataBaseUser, textBoxSelectDataBasePassword, textBoxSelectDataBaseDb };
            for (int i = 0; i < 3; i++)
            {
                Controls.Add(new Label { Text = labels[i], Location = new Point(10, 13 + i * 28), AutoSize = true });
                boxes[i].SetBounds(100, 10 + i * 28, 190, 20);
                Controls.Add(boxes[i]);
            }
            Button ok = new Button { Text = "OK", Location = new Point(130, 105) };
            Button cancel = new Button { Text = "Peruuta", Location = new Point(215, 105), DialogResult = DialogResult.Cancel };
            ok.Click += new EventHandler(ok_Click);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (FormLoadEvent != null)
            {
                FormLoadEvent(this);
            }
        }

        private void ok_Click(object sender, EventArgs e)
        {
            ol.SetUser(textBoxSelectDataBaseUser.Text.Trim());
            ol.SetPassword(textBoxSelectDataBasePassword.Text);
            ol.SetDatasource(textBoxSelectDataBaseDb.Text.Trim());
            if (ol.Connect())
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                textBoxSelectDataBasePassword.Text = "";
            }
        }
    }

    /// <summary>Choice of the sounding types a search shows (SearchState.SearchSoundingTypes).</summary>
    public class SelectDrillingTypesForm : Form
    {
        private CheckedListBox list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private List<string> keys = new List<string>();
        private SearchState state;

        public SelectDrillingTypesForm()
        {
            Text = "Tutkimustyypit";
            ClientSize = new Size(260, 300);
            Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom };
            ok.Click += new EventHandler(ok_Click);
            Controls.Add(list);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        /// <summary>True when the search selects every type and the locations without soundings.</summary>
        public static bool AreAllChecked(SoundingTypeSelector sts, SearchState state)
        {
            if (sts == null)
            {
                return true;
            }
            foreach (string key in sts.AllAvailableSearchSoundingTypes)
            {
                if (!state.SearchSoundingTypes.Contains(key))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>Lists the types of sts, checked as in state; OK writes the choice back to state.</summary>
        public void LoadSoundingTypes(SoundingTypeSelector sts, ref SearchState state)
        {
            this.state = state;
            list.Items.Clear();
            keys.Clear();
            foreach (string key in sts.AllAvailableSearchSoundingTypes)
            {
                keys.Add(key);
                string label = sts.Labels.ContainsKey(key) ? sts.Labels[key] : "Pisteet ilman tutkimuksia";
                list.Items.Add(label, state.SearchSoundingTypes.Contains(key));
            }
        }

        private void ok_Click(object sender, EventArgs e)
        {
            BindingList<string> chosen = new BindingList<string>();
            foreach (int i in list.CheckedIndices)
            {
                chosen.Add(keys[i]);
            }
            state.SearchSoundingTypes = chosen;
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// Asks what to draw when a search finds Count locations: all with symbols (Ignore), all as
    /// points only (Retry), only the first ones (Yes), or nothing (Cancel).
    /// </summary>
    public class GetTooManyPointsForm : Form
    {
        public enum FetchSelection
        {
            All,
            AllPoints,
            FirstN
        }

        public int Count;
        public string Query;
        public string OrderByString;
        public OracleLink ol;
        private Label label = new Label { Dock = DockStyle.Top, Height = 40 };

        public GetTooManyPointsForm()
        {
            Text = "Paljon pisteitä";
            ClientSize = new Size(420, 80);
            FlowLayoutPanel p = new FlowLayoutPanel { Dock = DockStyle.Fill };
            string[] texts = { "Kaikki", "Vain pisteet", "Ensimmäiset", "Peruuta" };
            DialogResult[] results = { DialogResult.Ignore, DialogResult.Retry, DialogResult.Yes, DialogResult.Cancel };
            for (int i = 0; i < texts.Length; i++)
            {
                p.Controls.Add(new Button { Text = texts[i], DialogResult = results[i], Width = 95 });
            }
            Controls.Add(p);
            Controls.Add(label);
        }

        protected override void OnLoad(EventArgs e)
        {
            label.Text = "Haku löysi " + Count + " pistettä. Mitä piirretään?";
            base.OnLoad(e);
        }
    }

    /// <summary>Choice of how locations are drawn on the map.</summary>
    public class PointStyle : Form
    {
        public enum Style
        {
            All,
            Limited,
            PointOnly,
            SymbolOnly
        }

        /// <summary>The style chosen last (starts as Limited).</summary>
        public static Style Selected = Style.Limited;

        private object drawing;

        /// <summary>drawing is the map control the style is for.</summary>
        public PointStyle(object drawing)
        {
            this.drawing = drawing;
            Text = "Pisteiden esitystapa";
            ClientSize = new Size(240, 150);
            string[] texts = { "Symbolit ja tekstit", "Rajoitettu", "Vain pisteet", "Vain symbolit" };
            for (int i = 0; i < texts.Length; i++)
            {
                Style s = (Style)i;
                RadioButton r = new RadioButton { Text = texts[i], Location = new Point(10, 10 + i * 25), AutoSize = true, Checked = s == Selected };
                r.CheckedChanged += (o, e) => { if (((RadioButton)o).Checked) Selected = s; };
                Controls.Add(r);
            }
            Button ok = new Button { Text = "OK", Location = new Point(150, 115), DialogResult = DialogResult.OK };
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
