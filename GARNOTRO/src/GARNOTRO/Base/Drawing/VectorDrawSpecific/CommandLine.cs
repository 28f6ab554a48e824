namespace GARNOTRO.Base.Drawing.VectorDrawSpecific
{
    using System;
    using System.Windows.Forms;

/// <summary>
/// The command line of the CAD editor: a label that shows the running command and its prompt,
/// and a text box where a menu command is typed by name (Enter runs it).
/// </summary>
internal class CommandLine
{
    internal class Command
    {
        public string name = "";
        public string prompt = "";
    }

    internal Command curCommand = new Command();
    private Label label;
    private TextBox textBox;
    private Menu menu;

    public CommandLine(Label label, TextBox textBox, Menu menu)
    {
        this.label = label;
        this.textBox = textBox;
        this.menu = menu;
        textBox.KeyDown += new KeyEventHandler(textBox_KeyDown);
    }

    public void UpdateCommandLabel()
    {
        string text = curCommand.name ?? "";
        if (!string.IsNullOrEmpty(curCommand.prompt))
            text = text.Length == 0 ? curCommand.prompt : text + ": " + curCommand.prompt;
        label.Text = text.Replace("&", "");
    }

    /// <summary>Runs the menu command whose text (without the accelerator mark) is the one typed.</summary>
    public bool RunCommand(string name)
    {
        MenuItem item = Find(menu, name.Trim());
        if (item == null) return false;
        item.PerformClick();
        return true;
    }

    private static MenuItem Find(Menu parent, string name)
    {
        foreach (MenuItem item in parent.MenuItems)
        {
            if (item.MenuItems.Count == 0 && string.Equals(item.Text.Replace("&", "").Replace(".", "").Trim(), name, StringComparison.OrdinalIgnoreCase))
                return item;
            MenuItem found = Find(item, name);
            if (found != null) return found;
        }
        return null;
    }

    private void textBox_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode != Keys.Enter) return;
        e.SuppressKeyPress = true;
        string typed = textBox.Text;
        textBox.Text = "";
        if (typed.Trim().Length > 0 && !RunCommand(typed))
        {
            curCommand.prompt = "Unknown command \"" + typed.Trim() + "\"";
            UpdateCommandLabel();
        }
    }
}
}
