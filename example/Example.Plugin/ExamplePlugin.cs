using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Com.MelsaTo.FormsFramework.Base;
using Com.MelsaTo.FormsFramework.Base.Plugin;
using Com.MelsaTo.FormsFramework.Base.TopMenu;
using Com.MelsaTo.FormsFramework.Controls;
using Com.MelsaTo.FormsFramework.DataProvider;
using Com.MelsaTo.FormsFramework.Forms;

namespace Example.Plugin
{
    /// <summary>
    /// The example plugin (id EXAMPLE in the product config). PluginLoader creates it through the
    /// static Instance() and fills id, name and licence data (an InvoiceType of 1 or 2 shows the
    /// transaction counter); Register puts its main-menu entry and info tab into the main window;
    /// when one of its documents becomes active the framework installs its tool strip and
    /// top-menu entry. The plugin is its own menu, info-center and top-menu config.
    /// </summary>
    public class ExamplePlugin : PluginAbstract<ExamplePlugin>, IPlugin, IMainMenuConfig, IInfoCenterConfig, ITopMenuConfig
    {
        internal const string MenuTitle = "Beispiel";
        private ToolStripMenuItem m_logItem;

        // Non-public: only Instance() creates the plugin.
        private ExamplePlugin()
        {
            MainMenuEntryConfig = this;
            InfoCenterConfig = this;
            TopMenuConfig = this;
            DefaultInfoCenterTabType = typeof(ExampleInfoPage);
            MenuToolStrip = new ExampleToolStrip();
        }

        internal static ExamplePlugin Current
        {
            get { return (ExamplePlugin)Instance(); }
        }

        /// <summary>
        /// Whether saving is written to the info tab: the top-menu entry, kept per user.
        /// </summary>
        internal bool LogSaves
        {
            get { return m_logItem == null || m_logItem.Checked; }
        }

        public void CreateMenuEntries(IFormContainer container)
        {
            MainMenuManager.AddMainMenuEntry(MenuTitle, SystemIcons.Application.ToBitmap(), null, typeof(ExamplePlugin));
            MainMenuManager.AddMainMenuSubEntry(MenuTitle, "Auftrag erfassen", SystemIcons.Information.ToBitmap(), OpenDocument, typeof(ExamplePlugin));
        }

        public void RemoveMenuEntries()
        {
            MainMenuManager.RemoveMainMenuEntry(MenuTitle);
        }

        public void CreateInfoCenterPages()
        {
            InfoCenterManager.AddTabPage(new ExampleInfoPage());
        }

        /// <summary>
        /// Top menu, each time the plugin becomes active: the item is made once under "Extras",
        /// tagged with the plugin id so that it is hidden while another plugin is active.
        /// </summary>
        public void CreateMenuEntries()
        {
            if (m_logItem == null)
            {
                m_logItem = new ToolStripMenuItem("Beispiel: Speichern protokollieren") { Name = "exampleLogSaves", Tag = PluginId, CheckOnClick = true };
                Hashtable saved = TopMenuManager.ReadConfig();
                m_logItem.Checked = !saved.ContainsKey(m_logItem.Name) || TopMenuManager.ItemChecked(saved, m_logItem);
                m_logItem.CheckedChanged += delegate { TopMenuManager.WriteConfig(new List<ToolStripItem> { m_logItem }); };
                TopMenuManager.AddMenuItems(new List<ToolStripItem> { m_logItem }, "toolsToolStripMenuItem");
            }
            m_logItem.Visible = true;
        }

        private void OpenDocument(object sender, EventArgs e)
        {
            // One document of the type: a closed one is only hidden and shown again.
            FormContainer.ShowContent(FormContainer.GetContent(typeof(ExampleDocument)) ?? new ExampleDocument());
        }
    }

    /// <summary>
    /// The plugin's tool strip. Initialize renews every item whose Name is a non-private field
    /// declared here; an item's Tag (Keys) becomes its shortcut when a handler is registered.
    /// </summary>
    internal class ExampleToolStrip : MenuToolStripBase
    {
        internal ToolStripButton tsbNew = Button("tsbNew", "Neu (Strg+N)", Keys.Control | Keys.N);
        internal ToolStripButton tsbSave = Button("tsbSave", "Speichern (Strg+S)", Keys.Control | Keys.S);

        public ExampleToolStrip()
        {
            // Added after construction: Mono shows no item given to the ToolStrip constructor.
            ToolStripBase = new ToolStrip();
            ToolStrip.Items.AddRange(new ToolStripItem[] { tsbNew, tsbSave });
        }

        private static ToolStripButton Button(string name, string text, Keys keys)
        {
            return new ToolStripButton(text) { Name = name, Tag = keys, DisplayStyle = ToolStripItemDisplayStyle.Text };
        }

        /// <summary>
        /// The framework installs the strip with every item disabled; the active document enables
        /// the items it handles.
        /// </summary>
        internal void Bind(ExampleDocument document)
        {
            Initialize();
            RegisterEventHandler(tsbNew, document.OnNew);
            RegisterEventHandler(tsbSave, document.OnSave);
        }
    }

    /// <summary>
    /// The document: an order made of controls of the library, laid out in plain code.
    /// </summary>
    internal class ExampleDocument : DaltedorDockContent
    {
        private readonly DaltedorTextBox m_order = new DaltedorTextBox("n..6");
        private readonly SelectControlNew m_customer = new SelectControlNew();
        private readonly TextBox m_customerName = new TextBox { ReadOnly = true, Width = 220 };
        private readonly DaltedorComboBox m_country = new DaltedorComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        private readonly OptionButton m_express = new OptionButton();
        private readonly DaltedorDataGridView m_positions = new DaltedorDataGridView { AutoGenerateColumns = false, Size = new Size(420, 100) };
        private readonly DaltedorTakeOverListView m_papers = new DaltedorTakeOverListView { DataMemberType = typeof(string), LabelAll = "Vorhanden", LabelSelected = "Beigelegt" };
        private readonly HintPanel m_hints = new HintPanel();
        private int m_top = 12;

        public ExampleDocument()
        {
            Text = "Auftrag";
            ShowHint = DockState.Document;
            HideOnClose = true;
            AutoScroll = true;

            m_customer.Format = "n..5";
            m_customer.EditControlColumn = "Nummer";
            m_customer.ColumnToFillHt["Name"] = m_customerName;
            m_customer.setPopUpData(ExampleCodeLists.Customers());
            m_country.CodeListDataProvider = new ExampleCodeLists();
            m_country.CodeListNumber = "LAND";
            m_express.TextButton1 = "Ja";
            m_express.TextButton2 = "Nein";
            m_positions.Columns.Add(new DaltedorDataGridViewTextBoxColumn("an..20") { DataPropertyName = "Artikel", HeaderText = "Artikel", Nullable = false, Width = 220 });
            m_positions.Columns.Add(new DaltedorDataGridViewTextBoxColumn("n..5") { DataPropertyName = "Menge", HeaderText = "Menge" });

            AddRow("Auftragsnummer (n..6)", m_order);
            AddRow("Kunde (Nummer)", m_customer);
            AddRow("Kundenname", m_customerName);
            AddRow("Bestimmungsland", m_country);
            AddRow("Express", m_express);
            AddRow("Positionen", m_positions);
            AddRow("Unterlagen", m_papers);
            AddRow("Hinweise", m_hints);
            OnNew(null, null);
            ConfigureGui();
        }

        private void AddRow(string label, Control control)
        {
            Controls.Add(new Label { Text = label, Location = new Point(12, m_top + 3), AutoSize = true });
            control.Location = new Point(170, m_top);
            Controls.Add(control);
            m_top += control.Height + 8;
        }

        /// <summary>
        /// The framework calls this when the document becomes active: it takes the tool strip.
        /// </summary>
        public override void ActivateDocument()
        {
            ((ExampleToolStrip)ExamplePlugin.Current.MenuToolStrip).Bind(this);
        }

        internal void OnNew(object sender, EventArgs e)
        {
            m_order.InitText = "";
            m_customer.InitText = "";
            m_customerName.Text = "";
            m_country.SelectedIndex = m_country.Items.Count > 0 ? 0 : -1;
            m_express.InitChecked = false;
            m_positions.GridData = new Position[] { new Position { Artikel = "Schrauben M6", Menge = "100" } };
            m_papers.ListAll = Papers("Lieferschein", "Packliste", "Rechnung", "Ursprungszeugnis");
            m_papers.ListSelected = Papers("Rechnung");
            m_hints.PlausiHintList = new List<string> { "Neuer Auftrag: Felder ausfüllen und speichern (Strg+S)." };
        }

        internal void OnSave(object sender, EventArgs e)
        {
            // Every field checks its format; one that does not match shows its error.
            if (!ValidateChildren())
            {
                return;
            }
            List<string> hints = new List<string>();
            if (m_order.Text.Length == 0) hints.Add("Die Auftragsnummer fehlt.");
            if (m_customerName.Text.Length == 0) hints.Add("Kein Kunde gewählt.");
            if (m_country.SelectedIndex <= 0) hints.Add("Kein Bestimmungsland gewählt.");
            if (hints.Count > 0)
            {
                m_hints.PlausiHintList = hints;
                return;
            }
            m_hints.PlausiHintList = new List<string> { "Auftrag " + m_order.Text + " gespeichert." };

            ExampleInfoPage info = InfoCenterManager.GetTabPage(typeof(ExampleInfoPage)) as ExampleInfoPage;
            if (info != null && ExamplePlugin.Current.LogSaves)
            {
                info.Log("Auftrag " + m_order.Text + " für " + m_customerName.Text + " nach " + m_country.Text + (m_express.Checked ? ", Express" : "")
                    + ", " + EnteredPositions() + " Position(en), Unterlagen: " + string.Join(", ", (string[])m_papers.GetArraySelected()));
            }
        }

        /// <summary>
        /// The rows of the grid with a value: the grid's list also holds blank and new rows.
        /// </summary>
        private int EnteredPositions()
        {
            return m_positions.GridData.Cast<Position>().Count(p => !string.IsNullOrEmpty(p.Artikel) || !string.IsNullOrEmpty(p.Menge));
        }

        private static SortedList<string, object> Papers(params string[] names)
        {
            SortedList<string, object> list = new SortedList<string, object>();
            foreach (string name in names) list.Add(name, name);
            return list;
        }
    }

    /// <summary>
    /// One row of the positions grid (bound by property name).
    /// </summary>
    public class Position
    {
        public string Artikel { get; set; }
        public string Menge { get; set; }
    }

    /// <summary>
    /// The plugin's tab in the info center: a log of saved orders.
    /// </summary>
    internal class ExampleInfoPage : DaltedorDockContent
    {
        private readonly ListBox m_log = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

        public ExampleInfoPage()
        {
            Text = "Beispiel";
            Controls.Add(m_log);
            m_log.Items.Add("Gespeicherte Aufträge erscheinen hier (Extras > Beispiel: Speichern protokollieren).");
        }

        internal void Log(string text)
        {
            m_log.Items.Insert(0, DateTime.Now.ToString("HH:mm:ss") + "  " + text);
        }
    }

    /// <summary>
    /// Code lists for the combo box (columns Bezeichnung and Wert) and the customers for the lookup.
    /// A real plugin asks its server.
    /// </summary>
    internal class ExampleCodeLists : ICodelistDataProvider
    {
        public DataTable GetCodeListAsDataTable(string codeList)
        {
            if (codeList != "LAND")
            {
                return null;
            }
            return Table(new[] { "Bezeichnung", "Wert" }, "Deutschland", "DE", "Frankreich", "FR", "Österreich", "AT", "Schweiz", "CH");
        }

        internal static DataTable Customers()
        {
            return Table(new[] { "Nummer", "Name", "Ort" }, "10010", "Alpha Metall AG", "Basel", "10020", "Beta Textil GmbH", "Lyon", "10021", "Beta Logistik GmbH", "Wien");
        }

        private static DataTable Table(string[] columns, params string[] values)
        {
            DataTable table = new DataTable();
            foreach (string column in columns) table.Columns.Add(column, typeof(string));
            for (int i = 0; i < values.Length; i += columns.Length)
            {
                object[] row = new object[columns.Length];
                Array.Copy(values, i, row, 0, columns.Length);
                table.Rows.Add(row);
            }
            return table;
        }
    }
}
