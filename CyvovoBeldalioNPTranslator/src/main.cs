/*
 * Translates the visible texts of a Windows Forms form from an XML file, and can export a form's
 * current texts into that file. The constructor loads the file once into an XmlDocument. Translate
 * and Translate2 set the form title from a Form element, then walk the form with
 * DlgControlRecurser, whose events call the private Translate handlers for each control, menu item
 * and toolbar button. ExportLanguage walks the same tree with Export handlers that append elements
 * under the form's element, then saves. The entry points store language, formName and
 * handledEvents in fields that the path builders and handlers read, so each call sets them before
 * recursing.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Threading;
using Cyvovo.Beldalio.NPTranslator.GARNOTRO.Base.Drawing.UI;

namespace Cyvovo.Beldalio.NPTranslator
{
	public class NpTranslator
	{
		/// <summary>
		/// Null when the translations file did not exist at construction; every lookup checks this
		/// first and falls back to its default or key.
		/// </summary>
		private XmlDocument translations;
		private string nameSpace;
		/// <summary>
		/// Target attribute name for lookups. It is overwritten by each Translate, Translate2 or
		/// ExportLanguage call, and StrTranslate(string) uses whatever value was set last.
		/// </summary>
		private string language = "English";
		/// <summary>
		/// Id of the form being processed. GetFormPath and every per-item path depend on it, so it
		/// must be set before the recursion starts.
		/// </summary>
		private string formName;
		/// <summary>
		/// Used only by Translate2's handlers, which match an item's current text against this
		/// attribute instead of looking it up by Id.
		/// </summary>
		private string fromLanguage = "English";
		private string translationsFile;
		private bool DebugLogMessagesEnabled;
		/// <summary>
		/// Counts handler invocations during one call. ExportLanguage compares it with the
		/// recurser's item count.
		/// </summary>
		private int handledEvents;
		/// <summary>
		/// Taken by every handler, so the handlers and the handledEvents counter update one at a
		/// time.
		/// </summary>
		private object lockObj = new Object();
		private object lockObjPath = new Object();

		public 
		NpTranslator(
			string	translationsFile,   
			string	nameSpace
			)
		{
			// The path is kept even when the file is missing, because ExportLanguage saves to it
			// later.
			this.translationsFile = translationsFile;
			FileInfo fi = new FileInfo(translationsFile);
			if (fi.Exists)
			{
				translations = new XmlDocument();
				try
				{
					// If Load throws, translations stays an empty document rather than null, so
					// later lookups simply find no nodes.
					translations.Load (translationsFile);
				}
				catch {
					NpErrorHandler.WriteError("Error reading translationsFile: " + translationsFile);
				}
			}
			// nameSpace must be assigned before the TranslateString call below, because that call
			// builds its XPath from it.
			this.nameSpace = nameSpace;
			// Reads the debug flag from the "General" language block. A missing file or missing
			// entry yields the default "0", so logging of lookup failures is off unless the file
			// sets it to "1".
			if (TranslateString("ENABLE_TRANSLATION_DEBUG_MESSAGES","0", "General") == "1")
			{
				DebugLogMessagesEnabled = true;
			}
			else 
			{
				DebugLogMessagesEnabled = false;
			}
		}

		/// <summary>
		/// Translates a form.
		/// </summary>
		/// <param name="f">The form to translate.</param>
		/// <param name="language">The language, which should be used.</param>
		public void 
		Translate(
			Form	f, 
			string language)
		{
			this.language = language;
			handledEvents = 0;
			
			formName = f.Name;
			// The form title comes from the Form element whose Id equals the form's Name, using
			// the same attribute fallback as the item handlers.
			XmlNode fp = translations == null ? null : translations.SelectSingleNode(GetFormPath());

			if (fp != null)
			{
				XmlNode translation = fp.Attributes.GetNamedItem(language);
				if (translation != null && translation.Value != "")
				{
					f.Text = translation.Value;
				}
				else
				{
					// Only Norwegian has a fallback. When its attribute is missing or empty the
					// English text is used; for other languages the title is left unchanged.
					if (language == "Norwegian")
					{
						XmlNode english = fp.Attributes.GetNamedItem("English");
						if (english != null && english.Value != "")
						{
							f.Text = english.Value;
						}
					}
				}
			}
				
			// Recurse fires the events synchronously for every child control, menu item and
			// toolbar button except the form itself, so the handlers run before this method
			// returns.
			DlgControlRecurser drc = new DlgControlRecurser (f);
			drc.RecursedControlEvent += new DlgControlRecurser.RecursedControlHandler (this.TranslateControl);
			drc.RecursedMenuItemEvent += new DlgControlRecurser.RecursedMenuItemHandler (this.TranslateMenuItem);
			drc.RecursedToolBarButtonEvent += new DlgControlRecurser.RecursedToolBarButtonHandler (this.TranslateToolBarButton);
			drc.Recurse ();
		}
		
	
		/// <summary>
		/// Translates a form from one language to another.
		/// </summary>
		/// <param name="f">The form to translate.</param>
		/// <param name="language">The language to translate to.</param>
		/// <param name="fromLanguage">The language to translate from.</param>
		public void 
		Translate2(
			Form	f, 
			string	language,
			string	fromLanguage)
		{
			this.language = language;
			this.fromLanguage = fromLanguage;
			handledEvents = 0;

			formName = f.Name;
			// The form title is still found by Id; only menu items and tooltips below use text
			// matching against fromLanguage.
			XmlNode fp = translations == null ? null : translations.SelectSingleNode(GetFormPath());
			
			if (fp != null)
			{
				XmlNode translation = fp.Attributes.GetNamedItem(language);
				if (translation != null && translation.Value != "")
				{
					f.Text = translation.Value;
				}
				else
				{
					if (language == "Norwegian")
					{
						XmlNode english = fp.Attributes.GetNamedItem("English");
						if (english != null && english.Value != "")
						{
							f.Text = english.Value;
						}
					}
				}
			}
				
			DlgControlRecurser drc = new DlgControlRecurser (f);
			drc.RecursedControlEvent += new DlgControlRecurser.RecursedControlHandler (this.TranslateControl);
			// The "2" handlers ignore Ids and scan every MenuItem or ToolTip element of the form
			// for one whose fromLanguage text equals the item's current text.
			drc.RecursedMenuItemEvent += new DlgControlRecurser.RecursedMenuItemHandler (this.TranslateMenuItem2);
			drc.RecursedToolBarButtonEvent += new DlgControlRecurser.RecursedToolBarButtonHandler (this.TranslateToolBarButton2);
			drc.Recurse ();
		}
		
		/// <summary>
		/// Translates static string.
		/// </summary>
		/// <param name="keystring">The string to translate.</param>
		/// <returns>Translated string.</returns>
		public string StrTranslate(string keystring)
		{
			return StrTranslate(keystring, language);
		}		
		/// <summary>
		/// Translates static string.
		/// </summary>
		/// <param name="keystring">The string to translate.</param>
		/// <param name="language">The language that should be used.</param>
		/// <returns>Translated string.</returns>
		public string StrTranslate(string keystring, string language)
		{
			// Static strings live under Translations/Strings, separate from per-form entries. The
			// key is quoted through XPathLiteral so quotes in it cannot break the expression.
			string path = "/" + nameSpace +
				"/Translations/Strings/String[@Id=" + XPathLiteral(keystring) + "]";
			if (translations == null) return keystring;
			XmlNode fp = translations.SelectSingleNode(path);

			if (fp == null) 
			{
				// A missing entry returns the key itself, so untranslated strings display as their
				// keys.
				return keystring;
			}
			
			XmlNode translation = fp.Attributes.GetNamedItem(language);
			if (translation != null && translation.Value != "")
			{
				return translation.Value;
			}
			else 
			{
				// Example: for key "Save" in Norwegian, an empty Norwegian attribute with English
				// "Save file" returns "Save file"; with English also empty the result is "Save".
				if (language == "Norwegian")
				{
					XmlNode english = fp.Attributes.GetNamedItem("English");
					if (english != null && english.Value != "")
					{
						return english.Value;
					}
				}
			}
			return keystring;
		}		
		/// <summary>
		/// Reads the Text attribute of a string inside a Language element, a layout distinct from
		/// the Finnish, English and Norwegian attributes used elsewhere. A missing file or entry
		/// returns defaultString.
		/// </summary>
		public string TranslateString(string id, string defaultString, string languageToTranslate)
		{
			string path = "/" + nameSpace +
				"/Language[@Id=" + XPathLiteral(languageToTranslate) + "]/Strings/String[@Id=" + XPathLiteral(id) + "]";
			if (translations == null) return defaultString;
			XmlNode fp = translations.SelectSingleNode(path);
			if (fp == null) return defaultString;
			// If the String element exists but has no Text attribute, GetNamedItem returns null
			// and dereferencing it throws here.
			return fp.Attributes.GetNamedItem("Text").Value;
		}		
		public static string TranslateString(
			string	id,
			string	defaultString, 
			string	languageToTranslate,
			string	translationsFile,
			string	nameSpace)
		{
			// Constructs a full translator, which reloads the file from disk, for a single lookup.
			NpTranslator tr = new NpTranslator (translationsFile, nameSpace);
			return tr.TranslateString (id, defaultString, languageToTranslate);
		}		


		/// <summary>
		/// Exports a form.
		/// </summary>
		/// <param name="f">The form to export.</param>
		/// <param name="language">The language.</param>
		public void ExportLanguage(Form f, string language)
		{
			this.language = language;
			handledEvents = 0;
			
			formName = f.Name;

			// With no loaded file, a fresh document with an XML declaration is started so the
			// export can create the whole tree.
			if (translations == null)
			{
				translations = new XmlDocument();
				translations.AppendChild(translations.CreateXmlDeclaration("1.0","UTF-8",""));
			}
			XmlNode np = translations.SelectSingleNode(GetNamespacePath());
			if (np == null)
			{
				np = translations.AppendChild(translations.CreateElement(nameSpace));
			}
			XmlNode tr = np.SelectSingleNode(GetTranslationsPath());
			if (tr == null)
			{
				tr = np.AppendChild(translations.CreateElement("Translations"));
			}
			// The form path is absolute, so the search starts from the document root even though
			// it is called on the namespace node.
			XmlNode fp = np.SelectSingleNode(GetFormPath());
			if (fp == null)
			{
				fp = tr.AppendChild(translations.CreateElement("Form"));
			}
			// RemoveAll drops both the attributes and the child elements of an existing Form
			// element, so re-exporting a form replaces all its earlier entries, including
			// translations typed into them.
			fp.RemoveAll();

			XmlAttribute attName = translations.CreateAttribute("Id");
			attName.Value = f.Name;
			fp.Attributes.Append(attName);
			// The form's current text is stored as the Finnish source, and the English and
			// Norwegian attributes start empty for a translator to fill in.
			XmlAttribute attFinnish = translations.CreateAttribute("Finnish");
			attFinnish.Value = f.Text;
			fp.Attributes.Append(attFinnish);
			XmlAttribute attEnglish = translations.CreateAttribute("English");
			attEnglish.Value = "";
			fp.Attributes.Append(attEnglish);
			XmlAttribute attNorwegian = translations.CreateAttribute("Norwegian");
			attNorwegian.Value = "";
			fp.Attributes.Append(attNorwegian);
				
			DlgControlRecurser drc = new DlgControlRecurser (f);
			drc.RecursedControlEvent += new DlgControlRecurser.RecursedControlHandler (this.ExportControl);
			drc.RecursedMenuItemEvent += new DlgControlRecurser.RecursedMenuItemHandler (this.ExportMenuItem);
			drc.RecursedToolBarButtonEvent += new DlgControlRecurser.RecursedToolBarButtonHandler (this.ExportToolBarButton);
			// The Form element is passed as the payload, so each Export handler appends its
			// element directly under this form. The returned count is the number of items visited,
			// excluding the form itself.
			int maxEvents = drc.Recurse(fp);

			// joskus hiukkasen hidas, joten odotetaan vahan aikaa
			for (int i = 0; i < 1000; i++)
			{
				// Because the events run synchronously, handledEvents usually already equals the
				// count and the loop exits at once; with a count of 0 it also exits immediately.
				// Otherwise it sleeps maxEvents milliseconds per pass, for example 40 ms with 40
				// items, for at most 1000 passes.
				if (handledEvents >= maxEvents) break;
				Thread.Sleep(maxEvents);
			}
	
			translations.Save(translationsFile);
		}

		/// <summary>
		/// Builds an XPath string literal for any text. "Save" becomes 'Save', O'Brien becomes
		/// "O'Brien", and a'b"c, which holds both quote kinds, becomes concat('a',"'",'b"c').
		/// </summary>
		private static string XPathLiteral(string value)
		{
			// A null value becomes the empty literal, which matches only an empty Id.
			if (value == null) return "''";
			if (value.IndexOf('\'') < 0) return "'" + value + "'";
			if (value.IndexOf('"') < 0) return "\"" + value + "\"";
			return "concat('" + value.Replace("'", "',\"'\",'") + "')";
		}

		private string GetNamespacePath()
		{
			return "/" + nameSpace;
		}
		private string GetLanguagePath()
		{
			return GetNamespacePath() + "/Language[@Id=" + XPathLiteral(language) + "]";
		}
		private string GetTranslationsPath()
		{
			return GetNamespacePath() + "/Translations";
		}
		private string GetFormPath()
		{
			return GetTranslationsPath() + "/Form[@Id=" + XPathLiteral(formName) + "]";
		}
		private string GetPath(Control c)
		{
			return GetFormPath() + "/Control[@Id=" + XPathLiteral(c.Name) + "]";
		}
		private string GetPath(MenuItem c)
		{
			return GetFormPath() + "/MenuItem[@Id=" + XPathLiteral(GetMenuItemId(c)) + "]";
		}
		/// <summary>
		/// Returns every MenuItem element of the form without an Id filter; TranslateMenuItem2
		/// picks the entry by comparing texts.
		/// </summary>
		private string GetPath2(MenuItem c)
		{
			return GetFormPath() + "/MenuItem";
		}
		private string GetPath(ToolBarButton c)
		{
			return GetFormPath() + "/ToolTip[@Id=" + XPathLiteral(GetToolBarButtonId(c)) + "]";
		}
		private string GetPath2(ToolBarButton c)
		{
			return GetFormPath() + "/ToolTip";
		}
		/// <summary>
		/// Menu items have no name, so the visible text serves as the Id. After a translation
		/// changes the text, the Id-based lookup in Translate no longer finds the entry, which is
		/// where Translate2's text matching applies.
		/// </summary>
		private string GetMenuItemId(MenuItem mi)
		{
			return mi.Text;
		}
		private string GetToolBarButtonId(ToolBarButton tbb)
		{
			// Button text and tooltip are concatenated, so a button with empty text and tooltip
			// "Save" has the Id "Save".
			return tbb.Text + tbb.ToolTipText;
		}
		
		private void TranslateControl(Control c, object o)
		{
			lock(lockObj)
			{
				string path = GetPath(c);
				try
				{
					// When the control has no entry, SelectSingleNode returns null and the
					// dereference throws; the catch below leaves the text unchanged and only logs
					// when debug messages are on.
					XmlNode translation = translations.SelectSingleNode(path).Attributes.GetNamedItem(language);
					if (translation != null && translation.Value != "")
					{
						c.Text = translation.Value;
					}
					else
					{
						if (language == "Norwegian")
						{
							XmlNode english = translations.SelectSingleNode(path).Attributes.GetNamedItem("English");
							if (english != null && english.Value != "")
							{
								c.Text = english.Value;
							}
						}
					}
				}
				catch (Exception ex)
				{
					if (DebugLogMessagesEnabled)
					{
						NpErrorHandler.WriteError ("Couldn't translate text " + c.Name + " in " + path + " to language " + language+":\n" + ex.ToString());
					}
				}
				handledEvents++;
			}
		}
		private void TranslateMenuItem(MenuItem c,object o)
		{
			lock(lockObj)
			{
				string path = GetPath(c);
				try
				{
					XmlNode translation = translations.SelectSingleNode(path).Attributes.GetNamedItem(language);
					if (translation != null && translation.Value != "")
					{
						c.Text = translation.Value;
					}
					else
					{
						if (language == "Norwegian")
						{
							XmlNode english = translations.SelectSingleNode(path).Attributes.GetNamedItem("English");
							if (english != null && english.Value != "")
							{
								c.Text = english.Value;
							}
						}
					}
				}
				catch (Exception ex)
				{
					if (DebugLogMessagesEnabled)
					{
						NpErrorHandler.WriteError("Couldn't translate text " + GetMenuItemId(c) + " in " + path + " to language " + language+":\n" + ex.ToString());
					}
				}
				handledEvents++;
			}
		}
		
		/// <summary>
		/// Scans the attributes by name and returns String.Empty when the attribute is absent, so
		/// missing and empty attributes are treated alike by the callers.
		/// </summary>
		private string NamedItemValue(
			XmlNode	xml, 
			string	namedItem)
		{
			if (xml.Attributes.Count < 1) {
				return String.Empty;
			}
			System.Collections.IEnumerator it = xml.Attributes.GetEnumerator();
			while (it.MoveNext()) {
				XmlAttribute attr = (XmlAttribute)it.Current;
				if (attr.Name == namedItem) {
					return attr.Value;
				}
			}
			return String.Empty;
		}

		private void TranslateMenuItem2(MenuItem c,object o)
		{
			lock(lockObj)
			{
				string path = GetPath2(c);
				try
				{
					XmlNodeList xmlNodes = translations.SelectNodes(path);
					if (xmlNodes == null || xmlNodes.Count < 1) {
						return;
					}
					for (int i = 0; i < xmlNodes.Count; ++i) {
						XmlNode xmlNode = xmlNodes[i];
						string value = NamedItemValue(xmlNode, fromLanguage);
						// A Norwegian source with an empty Norwegian attribute is matched against
						// the English text, mirroring the fallback used for targets.
						if (value == String.Empty && fromLanguage == "Norwegian") {
							value = NamedItemValue(xmlNode, "English");
						}
						// The first element whose source text equals the item's text wins. An
						// empty target keeps scanning, except for a Norwegian target, which tries
						// English once and then stops.
						if (value == c.Text) {
							string translateTo = NamedItemValue(xmlNode, language);
							if (translateTo != String.Empty) {
								c.Text = translateTo;
								return;
							}
							else {
								if (language == "Norwegian") {
									translateTo = NamedItemValue(xmlNode, "English");
									if (translateTo != String.Empty) {
										c.Text = translateTo;
									}
									return;
								}
							}
						}		
					}
				}
				catch (Exception ex)
				{
					if (DebugLogMessagesEnabled)
					{
						NpErrorHandler.WriteError("Couldn't translate text " + GetMenuItemId(c) + " in " + path + " to language " + language+":\n" + ex.ToString());
					}
				}
				handledEvents++;
			}
		}


		private void TranslateToolBarButton(ToolBarButton c,object o)
		{
			lock(lockObj)
			{
				string path = GetPath(c);
				try
				{
					// Exported ToolTip elements carry no Text attribute, so this usually throws
					// and is caught. The tooltip step below runs in its own try block regardless.
					c.Text = translations.SelectSingleNode(path).Attributes.GetNamedItem("Text").Value;
				}
				catch (Exception ex)
				{
					if (DebugLogMessagesEnabled)
					{
						NpErrorHandler.WriteError("Couldn't translate text " + GetToolBarButtonId(c) + " in " + path + " to language " + language+":\n" + ex.ToString());
					}
				}
				try 
				{
					XmlNode translation = translations.SelectSingleNode(path).Attributes.GetNamedItem(language);
					if (translation != null && translation.Value != "")
					{
						c.ToolTipText = translation.Value;
					}
					else
					{
						if (language == "Norwegian")
						{
							XmlNode english = translations.SelectSingleNode(path).Attributes.GetNamedItem("English");
							if (english != null && english.Value != "")
							{
								c.ToolTipText = english.Value;
							}
						}
					}
				}
				catch (Exception ex)
				{
					if (DebugLogMessagesEnabled)
					{
						NpErrorHandler.WriteError("Couldn't translate ToolTipText " + GetToolBarButtonId(c) + " in " + path + " to language " + language+":\n" + ex.ToString());
					}
				}
				handledEvents++;
			}
		}
				
		private void TranslateToolBarButton2 (
			ToolBarButton	c,
			object			o)
		{
			lock(lockObj)
			{
				string path = GetPath2(c);
				try
				{
					// Buttons without a tooltip are skipped, since an empty tooltip would match
					// any element whose source attribute is empty or absent.
					if (c.ToolTipText == String.Empty) {
						return;
					}
					XmlNodeList xmlNodes = translations.SelectNodes(path);
					if (xmlNodes == null || xmlNodes.Count < 1) {
						return;
					}
					for (int i = 0; i < xmlNodes.Count; ++i) {
						XmlNode xmlNode = xmlNodes[i];
						string value = NamedItemValue(xmlNode, fromLanguage);
						if (value == String.Empty && fromLanguage == "Norwegian") {
							value = NamedItemValue(xmlNode, "English");
						}
						if (value == c.ToolTipText) {
							string translateTo = NamedItemValue(xmlNode, language);
							if (translateTo != String.Empty) {
								c.ToolTipText = translateTo;
								return;
							}
							else {
								if (language == "Norwegian") {
									translateTo = NamedItemValue(xmlNode, "English");
									if (translateTo != String.Empty) {
										c.ToolTipText = translateTo;
									}
									return;
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					if (DebugLogMessagesEnabled)
					{
						NpErrorHandler.WriteError("Couldn't translate ToolTipText " + GetToolBarButtonId(c) + " in " + path + " to language " + language+":\n" + ex.ToString());
					}
				}
				handledEvents++;
			}
		}

		private void ExportControl(Control c, object o)
		{
			lock(lockObj)
			{
				XmlNode p;
				// The payload is the form's XmlNode from ExportLanguage; any other payload ends
				// the handler without adding anything.
				if (o is XmlNode)
				{
					p = (XmlNode)o;
				}
				else
				{
					return;
				}
				XmlNode n = translations.CreateElement("Control");
		
				// Controls with an empty name get no Id attribute. An element is still written
				// when the control has text, but Translate cannot find it by Id.
				if (c.Name != null && c.Name != "")
				{
					XmlAttribute attName = translations.CreateAttribute("Id");
					attName.Value = c.Name;
					n.Attributes.Append(attName);
				}
				
				if (c.Text != null && c.Text != "")
				{
					XmlAttribute attFinnish = translations.CreateAttribute("Finnish");
					attFinnish.Value = c.Text;
					n.Attributes.Append(attFinnish);
						
					XmlAttribute attEnglish = translations.CreateAttribute("English");
					attEnglish.Value = "";
					n.Attributes.Append(attEnglish);
		            
					XmlAttribute attNorwegian = translations.CreateAttribute("Norwegian");
					attNorwegian.Value = "";
					n.Attributes.Append(attNorwegian);
				}

				// Only elements with at least one attribute are appended, so a control with
				// neither name nor text leaves no trace in the file.
				if (n.Attributes.Count > 0)
				{
					p.AppendChild(n);
				}
				handledEvents++;
			}
		}
		private void ExportMenuItem(MenuItem c, object o)
		{
			lock(lockObj)
			{
				XmlNode p;
				if (o is XmlNode)
				{
					p = (XmlNode)o;
				}
				else
				{
					return;
				}
				XmlNode n = translations.CreateElement("MenuItem");
		
				// The Id and the Finnish value are both the menu text, so a menu item with empty
				// text produces no element at all.
				if (GetMenuItemId(c) != null && GetMenuItemId(c) != "")
				{
					XmlAttribute attName = translations.CreateAttribute("Id");
					attName.Value = GetMenuItemId(c);
					n.Attributes.Append(attName);
				}

				if (c.Text != null && c.Text != "")
				{
					XmlAttribute attFinnish = translations.CreateAttribute("Finnish");
					attFinnish.Value = c.Text;
					n.Attributes.Append(attFinnish);
					XmlAttribute attEnglish = translations.CreateAttribute("English");
					attEnglish.Value = "";
					n.Attributes.Append(attEnglish);
		            
					XmlAttribute attNorwegian = translations.CreateAttribute("Norwegian");
					attNorwegian.Value = "";
					n.Attributes.Append(attNorwegian);
				}
				if (n.Attributes.Count > 0)
				{
					p.AppendChild(n);
				}
				handledEvents++;
			}
		}
		private void ExportToolBarButton(ToolBarButton c, object o)
		{
			lock(lockObj)
			{
				XmlNode p;
				if (o is XmlNode)
				{
					p = (XmlNode)o;
				}
				else
				{
					return;
				}
				XmlNode n = translations.CreateElement("ToolTip");
		
				if (GetToolBarButtonId(c) != null && GetToolBarButtonId(c) != "")
				{
					XmlAttribute attName = translations.CreateAttribute("Id");
					attName.Value = GetToolBarButtonId(c);
					n.Attributes.Append(attName);
				}

				// The tooltip, not the button text, becomes the Finnish source, matching what the
				// Translate handlers write back into ToolTipText.
				if (c.ToolTipText != null && c.ToolTipText != "")
				{
					XmlAttribute attFinnish = translations.CreateAttribute("Finnish");
					attFinnish.Value = c.ToolTipText;
					n.Attributes.Append(attFinnish);

					XmlAttribute attEnglish = translations.CreateAttribute("English");
					attEnglish.Value = "";
					n.Attributes.Append(attEnglish);
		            
					XmlAttribute attNorwegian = translations.CreateAttribute("Norwegian");
					attNorwegian.Value = "";
					n.Attributes.Append(attNorwegian);
				}

				if (n.Attributes.Count > 0)
				{
					p.AppendChild(n);
				}
				handledEvents++;
			}
		}
	}

	///<summary> Class for handling errors. Error messages are appended
	///to an error log file in the current directory.
	///</summary>
	public class NpErrorHandler
	{
		public NpErrorHandler()
		{
		}
		public static void WriteError(
			string errorMessage)
		{
			string fileName = "ErrorLog.txt";
			// The relative file name resolves against the process's current directory. Append mode
			// creates the file if it is missing and otherwise adds to its end.
			FileStream fs = File.Open(fileName, FileMode.Append,FileAccess.Write);
			StreamWriter sw = new StreamWriter (fs, System.Text.Encoding.UTF8);
			// Each entry is a local timestamp followed by the message, wrapped between opening and
			// closing marker lines so multi-line exception texts stay grouped.
			string msg = System.DateTime.Now.ToString() +
				":\n" +
				"<------>" + errorMessage + "\n" +
				"</------>\n";
			sw.Write (msg);
			// Closing the writer flushes the buffered UTF-8 text and closes the underlying file
			// stream.
			sw.Close();
		}		
	}
}
