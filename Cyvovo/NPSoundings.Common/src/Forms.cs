/*
 * Provides the editor's small dialogs, each building its controls in code in its constructor. A
 * login form applies user, password and data source to a shared OracleLink and closes only when
 * Connect succeeds. A checklist maps checked labels back to sounding type keys and replaces the
 * search state's list. A prompt for large search results reports the choice only through
 * DialogResult. A point display editor reads the mode and size of a drawing document and writes
 * them back on OK.
 */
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
        /// <summary>
        /// Raised from OnLoad after the base load, handing subscribers this form so they can adjust
        /// it before it shows.
        /// </summary>
        public delegate void FormLoadEventHandler(Form form);
        public event FormLoadEventHandler FormLoadEvent;

        /// <summary>
        /// Public so callers and FormLoadEvent handlers can read or prefill the boxes directly.
        /// </summary>
        public TextBox textBoxSelectDataBaseUser = new TextBox();
        public TextBox textBoxSelectDataBasePassword = new TextBox();
        public TextBox textBoxSelectDataBaseDb = new TextBox();
        private OracleLink ol;

        /// <summary>
        /// The dialog keeps the passed link object and configures it on OK; null last values leave
        /// the boxes empty.
        /// </summary>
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
            // Label and box share row i, each row 28 pixels below the last; labels sit 3 pixels
            // lower to line up with the box text.
            for (int i = 0; i < 3; i++)
            {
                Controls.Add(new Label { Text = labels[i], Location = new Point(10, 13 + i * 28), AutoSize = true });
                boxes[i].SetBounds(100, 10 + i * 28, 190, 20);
                Controls.Add(boxes[i]);
            }
            // OK has no DialogResult of its own, so a click does not close the form by itself;
            // only ok_Click sets OK. Cancel closes directly.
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
            // User and data source are trimmed, while the password is taken exactly as typed.
            ol.SetUser(textBoxSelectDataBaseUser.Text.Trim());
            ol.SetPassword(textBoxSelectDataBasePassword.Text);
            ol.SetDatasource(textBoxSelectDataBaseDb.Text.Trim());
            if (ol.Connect())
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                // User and database stay filled for a retry; only the password must be entered
                // again.
                textBoxSelectDataBasePassword.Text = "";
            }
        }
    }

    /// <summary>Choice of the sounding types a search shows (SearchState.SearchSoundingTypes).</summary>
    public class SelectDrillingTypesForm : Form
    {
        /// <summary>
        /// CheckOnClick toggles an item with a single click instead of a select followed by a
        /// second click.
        /// </summary>
        private CheckedListBox list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        /// <summary>
        /// Holds the type key at the same index as its shown label, so checked indices can be
        /// mapped back to keys.
        /// </summary>
        private List<string> keys = new List<string>();
        private SearchState state;

        /// <summary>
        /// LoadSoundingTypes must be called before OK is pressed, because ok_Click writes into the
        /// state it stores.
        /// </summary>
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
            // With no selector there are no types to miss, so everything counts as checked.
            if (sts == null)
            {
                return true;
            }
            // Only the selector's types are tested; extra keys in state do not matter. Example:
            // available {pa, pt} with state {pa} returns false.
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
            // Kept for ok_Click, which replaces this object's SearchSoundingTypes.
            this.state = state;
            list.Items.Clear();
            keys.Clear();
            foreach (string key in sts.AllAvailableSearchSoundingTypes)
            {
                keys.Add(key);
                // A key without a label is listed as the entry for locations without soundings.
                string label = sts.Labels.ContainsKey(key) ? sts.Labels[key] : "Pisteet ilman tutkimuksia";
                list.Items.Add(label, state.SearchSoundingTypes.Contains(key));
            }
        }

        private void ok_Click(object sender, EventArgs e)
        {
            BindingList<string> chosen = new BindingList<string>();
            // CheckedIndices come in list order, so the new list follows the selector's type
            // order.
            foreach (int i in list.CheckedIndices)
            {
                chosen.Add(keys[i]);
            }
            // A new list replaces the old one rather than editing it in place.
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
            // texts[i] pairs with results[i]; a button carrying a DialogResult closes a modal
            // dialog with that value, so no click handlers are needed.
            DialogResult[] results = { DialogResult.Ignore, DialogResult.Retry, DialogResult.Yes, DialogResult.Cancel };
            for (int i = 0; i < texts.Length; i++)
            {
                p.Controls.Add(new Button { Text = texts[i], DialogResult = results[i], Width = 95 });
            }
            Controls.Add(p);
            // The label is added last, so docking places it first: it takes the top 40 pixels and
            // the panel fills the rest.
            Controls.Add(label);
        }

        protected override void OnLoad(EventArgs e)
        {
            // Built on load rather than in the constructor, so a Count set after construction is
            // what shows.
            label.Text = "Haku löysi " + Count + " pistettä. Mitä piirretään?";
            base.OnLoad(e);
        }
    }

    /// <summary>
    /// The map's point display: the point style (PtMode) and size (PtSize) of the given map control's
    /// drawing, set on OK. Style names how the editor draws locations on the map.
    /// </summary>
    public class PointStyle : Form
    {
        public enum Style
        {
            All,
            Limited,
            PointOnly,
            SymbolOnly
        }

        // PtMode: 0 dot, 2 plus, 3 cross; +32 a circle round it, +64 a square round it
        private static readonly short[] modes = { 0, 2, 3, 34, 35, 66, 67 };
        /// <summary>
        /// Parallel to modes: texts[i] labels the radio button for modes[i].
        /// </summary>
        private static readonly string[] texts = { "Piste", "Risti +", "Risti x", "Ympyrä ja +", "Ympyrä ja x", "Neliö ja +", "Neliö ja x" };

        /// <summary>
        /// The drawing's active document as it is at construction; OK writes to this document.
        /// </summary>
        private VDrawI5.vdDocument document;
        private List<RadioButton> radios = new List<RadioButton>();
        /// <summary>
        /// Two decimals, steps of 0.5, up to 10000; the minimum stays at the default 0.
        /// </summary>
        private NumericUpDown size = new NumericUpDown { DecimalPlaces = 2, Maximum = 10000, Increment = 0.5m };

        /// <summary>drawing is the map control whose point display is edited.</summary>
        public PointStyle(AxVDrawLib5.AxVDraw drawing)
        {
            document = drawing.ActiveDocument;
            Text = "Pisteiden esitystapa";
            ClientSize = new Size(260, 270);
            for (int i = 0; i < modes.Length; i++)
            {
                // A radio starts checked only when its mode equals the current PtMode; a mode
                // outside the list leaves none checked.
                RadioButton r = new RadioButton { Text = texts[i], Location = new Point(10, 10 + i * 25), AutoSize = true, Checked = modes[i] == document.PtMode };
                radios.Add(r);
                Controls.Add(r);
            }
            Controls.Add(new Label { Text = "Koko (0: vakiokoko näytöllä)", Location = new Point(10, 190), AutoSize = true });
            size.Location = new Point(10, 210);
            // A negative size is raised to 0 because the box cannot go below its minimum and an
            // out-of-range Value would throw.
            size.Value = Math.Max(0m, (decimal)document.PtSize);
            Controls.Add(size);
            // Clicking OK runs ok_Click, and the modal dialog then closes with OK.
            Button ok = new Button { Text = "OK", Location = new Point(90, 240), DialogResult = DialogResult.OK };
            ok.Click += ok_Click;
            Controls.Add(ok);
            Button cancel = new Button { Text = "Peruuta", Location = new Point(175, 240), DialogResult = DialogResult.Cancel };
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void ok_Click(object sender, EventArgs e)
        {
            // With no radio checked PtMode keeps its value, while the size is written regardless.
            for (int i = 0; i < modes.Length; i++)
            {
                if (radios[i].Checked)
                {
                    document.PtMode = modes[i];
                }
            }
            document.PtSize = (double)size.Value;
        }
    }
}
