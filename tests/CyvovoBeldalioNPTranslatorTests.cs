/*
 * Checks NpTranslator against XML translation files, using one small form from MakeForm: a button,
 * a main-menu item and a toolbar button with a tooltip, all with Finnish texts. The tests cover
 * Translate, Translate2, the string lookups, ExportLanguage and a translations file that does not
 * exist.
 */
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Cyvovo.Beldalio.NPTranslator;
using Xunit;

public class CyvovoBeldalioNPTranslatorTests
{
	/// <summary>
	/// Resolves a name in the "data" folder beside the test assembly, so the files are found
	/// wherever the build puts it.
	/// </summary>
	static string Data(string name) => Path.Combine(Path.GetDirectoryName(typeof(CyvovoBeldalioNPTranslatorTests).Assembly.Location), "data", name);

	/// <summary>
	/// The controls come back through out parameters because the tests read their texts after
	/// translating the whole form.
	/// </summary>
	static Form MakeForm(out Button ok, out MenuItem file, out ToolBarButton open)
	{
		Form f = new Form { Name = "TestForm", Text = "Kairaukset" };
		ok = new Button { Name = "okButton", Text = "Hyväksy" };
		file = new MenuItem("Tiedosto");
		// The export keys a tooltip by the button text followed by the tooltip: "A" + "Avaa" gives
		// the Id 'AAvaa' checked below.
		open = new ToolBarButton { Text = "A", ToolTipText = "Avaa" };
		ToolBar tb = new ToolBar { Name = "toolBar" };
		tb.Buttons.Add(open);
		f.Menu = new MainMenu(new[] { file });
		f.Controls.Add(ok);
		f.Controls.Add(tb);
		return f;
	}

	[Fact]
	public void TranslateFormMenusAndToolTips()
	{
		NpTranslator tr = new NpTranslator(Data("translations.xml"), "Np");
		using (Form f = MakeForm(out Button ok, out MenuItem file, out ToolBarButton open))
		{
			tr.Translate(f, "English");
			Assert.Equal(new[] { "Soundings", "Accept", "File", "O", "Open" }, new[] { f.Text, ok.Text, file.Text, open.Text, open.ToolTipText });
		}
		// Norwegian falls back to English where its text is empty
		using (Form f = MakeForm(out Button ok, out MenuItem file, out ToolBarButton open))
		{
			tr.Translate(f, "Norwegian");
			Assert.Equal(new[] { "Sonderinger", "Accept", "Fil", "Åpne" }, new[] { f.Text, ok.Text, file.Text, open.ToolTipText });
		}
	}

	[Fact]
	public void Translate2MatchesMenusAndToolTipsByTheirText()
	{
		NpTranslator tr = new NpTranslator(Data("translations.xml"), "Np");
		using (Form f = MakeForm(out Button ok, out MenuItem file, out ToolBarButton open))
		{
			tr.Translate(f, "English");
			// The form already shows English, so Translate2 finds each entry by its current
			// English text and writes the Norwegian one.
			tr.Translate2(f, "Norwegian", "English");
			Assert.Equal(new[] { "Sonderinger", "Fil", "Åpne" }, new[] { f.Text, file.Text, open.ToolTipText });
			file.Text = "Unknown";
			// "Unknown" matches no entry, so it stays as it is; the other texts are found by their
			// Norwegian text and go back to Finnish.
			tr.Translate2(f, "Finnish", "Norwegian");
			Assert.Equal(new[] { "Kairaukset", "Unknown", "Avaa" }, new[] { f.Text, file.Text, open.ToolTipText });
		}
	}

	[Fact]
	public void StringLookups()
	{
		NpTranslator tr = new NpTranslator(Data("translations.xml"), "Np");
		Assert.Equal("Save", tr.StrTranslate("Tallenna", "English"));
		Assert.Equal("Save", tr.StrTranslate("Tallenna", "Norwegian"));
		Assert.Equal("Tallenna", tr.StrTranslate("Tallenna", "Finnish"));
		Assert.Equal("Peruuta", tr.StrTranslate("Peruuta", "English"));
		Assert.Equal("Soundings", tr.TranslateString("Title", "x", "English"));
		// No Swedish text exists for "Title", so the default "x" comes back.
		Assert.Equal("x", tr.TranslateString("Title", "x", "Swedish"));
		Assert.Equal("x", NpTranslator.TranslateString("Title", "x", "English", Data("missing.xml"), "Np"));
	}

	[Fact]
	public void ExportLanguageWritesASkeleton()
	{
		// A unique temporary name keeps runs apart; the finally block removes the file.
		string file = Path.Combine(Path.GetTempPath(), "export-" + System.Guid.NewGuid() + ".xml");
		try
		{
			using (Form f = MakeForm(out Button ok, out MenuItem file1, out ToolBarButton open))
				new NpTranslator(file, "Np").ExportLanguage(f, "Finnish");
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			XmlNode form = doc.SelectSingleNode("/Np/Translations/Form[@Id='TestForm']");
			Assert.Equal("Kairaukset", form.Attributes["Finnish"].Value);
			Assert.Equal("Hyväksy", form.SelectSingleNode("Control[@Id='okButton']").Attributes["Finnish"].Value);
			// A menu item is keyed by its text, and an English attribute is written beside the
			// Finnish one.
			Assert.NotNull(form.SelectSingleNode("MenuItem[@Id='Tiedosto']/@English"));
			Assert.Equal("Avaa", form.SelectSingleNode("ToolTip[@Id='AAvaa']").Attributes["Finnish"].Value);
			// a second export replaces the form's entry instead of adding another
			using (Form f = MakeForm(out Button ok, out MenuItem file1, out ToolBarButton open))
				new NpTranslator(file, "Np").ExportLanguage(f, "Finnish");
			doc.Load(file);
			// After the second export the form and its button still appear only once.
			Assert.Equal(1, doc.SelectNodes("//Form").Count);
			Assert.Equal(1, doc.SelectNodes("//Control[@Id='okButton']").Count);
		}
		finally { File.Delete(file); }
	}

	[Fact]
	public void AMissingTranslationsFileLeavesTheTextsAsTheyAre()
	{
		NpTranslator tr = new NpTranslator(Data("missing.xml"), "Np");
		using (Form f = MakeForm(out Button ok, out MenuItem file, out ToolBarButton open))
		{
			tr.Translate(f, "English");
			tr.Translate2(f, "Norwegian", "English");
			Assert.Equal(new[] { "Kairaukset", "Hyväksy", "Tiedosto", "Avaa" }, new[] { f.Text, ok.Text, file.Text, open.ToolTipText });
		}
		Assert.Equal("Tallenna", tr.StrTranslate("Tallenna", "English"));
	}
}
