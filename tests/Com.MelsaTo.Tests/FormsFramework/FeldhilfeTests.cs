/*
 * Tests field help. OrderHelp builds an HTML page from inline help XML for whichever control asks,
 * and records the page path instead of relying on a browser engine. Document provides one text box
 * with help and one without, so focus can move between them. Activate registers and activates a
 * new OrderHelp with FeldhilfeManager. The test checks the info center tab as the display first,
 * then sets GuiConfigHelper's private _forceCompact flag to get the popup. The finally block
 * undoes both the layout flag and the registrations.
 */
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using Com.MelsaTo.FormsFramework.Base;
using Com.MelsaTo.FormsFramework.Controls;
using Com.MelsaTo.FormsFramework.Forms;
using Com.MelsaTo.FormsFramework.GuiConfig;
using Com.MelsaTo.FormsFramework.Utility.Feldhilfe;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;
using static Com.MelsaTo.Tests.FormsFramework.FormsEnv;

namespace Com.MelsaTo.Tests.FormsFramework
{
	[Collection("Forms")]
	public class FeldhilfeTests
	{
		/// <summary>A plugin's field help: an HTML page per field, built from its help XML.</summary>
		private class OrderHelp : FeldhilfeAbstract, IFeldhilfe
		{
			public string Page;
			public Control Display { get { return DisplayControl; } }

			public override void HelpRequested(object sender)
			{
				base.HelpRequested(sender);
				// Each request writes its page to a new folder, named after the control.
				string name = ((Control)sender).Name, file = Path.Combine(TestUtil.NewFolder(), name + ".html");
				// The XPath picks the feld whose name attribute equals the control's name; only
				// "auftrag" has one, so a request from "bemerkung" finds nothing and returns
				// without a page.
				XPathNodeIterator field = new XPathDocument(new StringReader("<hilfe><feld name='auftrag'><titel>Auftragsnummer</titel>"
					+ "<text>Bis zu 6 Ziffern.&lt;newline&gt;Pflichtfeld.</text></feld></hilfe>")).CreateNavigator().Select("/hilfe/feld[@name='" + name + "']");
				if (SuppressHelpRequest || !field.MoveNext())
					return;
				using (XmlTextWriter writer = new XmlTextWriter(file, Encoding.UTF8))
				{
					writer.WriteStartElement("html");
					WriteElement(writer, "h1", GetNodeValue("titel", field));
					WriteElement(writer, "p", GetNodeValue("text", field));
					WriteElement(writer, "p", GetNodeValue("beispiel", field));
					writer.WriteEndElement();
				}
				Initialized = true;
				Show(file);
			}

			protected override void Show(string fileName)
			{
				// Recording the path lets the test read the page that was handed over, since the
				// display cannot render it here.
				Page = fileName;
				base.Show(fileName);
			}

			public void WriteEmptyPage() { }
		}

		private class Document : DaltedorDockContent
		{
			/// <summary>
			/// Other sits lower, at Top 40, so the two boxes do not overlap on the document.
			/// </summary>
			public readonly DaltedorTextBox Order = new DaltedorTextBox("n..6") { Name = "auftrag" }, Other = new DaltedorTextBox { Name = "bemerkung", Top = 40 };
			public Document() { ShowHint = DockState.Document; Controls.Add(Other); Controls.Add(Order); }
		}

		private static OrderHelp Activate()
		{
			// A new instance on every call; the second call, made after compact layout is switched
			// on, relies on this.
			FeldhilfeManager.AddFeldhilfe(new OrderHelp());
			FeldhilfeManager.ActivateFeldhife(typeof(OrderHelp));
			return (OrderHelp)FeldhilfeManager.FeldHilfe;
		}

		[Fact]
		public void FocusedFieldShowsItsHelpPageInTheInfoCenterOrInTheCompactPopup()
		{
			FormContainer main = MainWindow();
			InfoCenterFeldhilfe tab = new InfoCenterFeldhilfe();
			InfoCenterManager.AddTabPage(tab);
			OrderHelp help = Activate();
			Document doc = new Document();
			main.ShowContent(doc);
			FieldInfo compact = typeof(GuiConfigHelper).GetField("_forceCompact", BindingFlags.NonPublic | BindingFlags.Static);
			try
			{
				doc.Other.Focus();
				// Focus goes to Other first so that Order gets a real focus change.
				doc.Order.Focus();
				// The browser has no engine here: what counts is the page it was given.
				Assert.True(Pump(() => help.Page != null));
				Assert.Same(tab.GetWebBrowser(), help.Display);
				string page = File.ReadAllText(help.Page);
				// The escaped newline marker is expected to come out as <br />; the missing
				// beispiel element leaves no third element in the page.
				Assert.Equal("<html><h1>Auftragsnummer</h1><p>Bis zu 6 Ziffern.<br />Pflichtfeld.</p></html>", page.Substring(page.IndexOf('<')));
				help.Page = null;
				doc.Other.Focus();
				// Waits the full 200 ms, since what is checked is that nothing happens.
				Pump(() => false, 200);
				Assert.Null(help.Page);

				// Compact layout (another run): the page goes to a popup, which opens on a change of view.
				compact.SetValue(null, true);
				help = Activate();
				doc.Order.Focus();
				Assert.True(Pump(() => help.Page != null));
				FeldhilfePopup popup = Assert.IsType<FeldhilfePopup>(help.Display);
				// The popup already holds the page but stays hidden until ShowLastHelpRequested.
				Assert.False(popup.Visible);
				help.ShowLastHelpRequested();
				Assert.True(popup.Visible);
				popup.Close();
			}
			finally
			{
				compact.SetValue(null, false);
				FeldhilfeManager.DeactivateFeldhife();
				main.HideContent(doc);
				InfoCenterManager.RemoveTabPage(typeof(InfoCenterFeldhilfe));
			}
		}
	}
}
