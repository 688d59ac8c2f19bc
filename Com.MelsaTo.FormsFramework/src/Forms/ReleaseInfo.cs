/*
 * Builds a dialog that picks a viewer for each file from its extension, compared
 * case-insensitively. Any file that is not .txt, .rtf, .htm or .html becomes a link that opens it
 * through Help.ShowHelp. The close button serves as both accept and cancel button.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Com.MelsaTo.FormsFramework.GuiConfig;

namespace Com.MelsaTo.FormsFramework.Forms
{
    /// <summary>
    /// Shows release notes, one tab per file: text and RTF files in the window, HTML pages in a
    /// browser, compiled help (releaseInfo.chm) through a link to the help viewer. At start a
    /// check box offers "don't show again"; ReleaseInfoUtil reads the choice after closing.
    /// </summary>
    internal class ReleaseInfo : Form
    {
        private Panel panelSuppress;
        private CheckBox checkBoxSuppress;
        private TabControl tabControl;
        private Panel panelButtons;
        private Button buttonClose;

        public ReleaseInfo(List<FileInfo> files, bool showToolStrip)
        {
            InitializeComponent();

            this.Icon = ResourceManager.ApplicationIcon;
            // When showToolStrip is false the check box stays hidden and unchecked, so
            // SuppressOnNextStart then returns false.
            this.panelSuppress.Visible = showToolStrip;
            foreach (FileInfo file in files)
            {
                // The tab title drops the extension ("notes.rtf" becomes "notes"), so the full
                // path goes into the tool tip, which ShowToolTips makes visible.
                TabPage page = new TabPage(Path.GetFileNameWithoutExtension(file.Name));
                page.ToolTipText = file.FullName;
                page.Controls.Add(CreateViewer(file));
                this.tabControl.TabPages.Add(page);
            }
        }

        /// <summary>
        /// The user's choice to not show these release notes at the next start again.
        /// </summary>
        public bool SuppressOnNextStart
        {
            get { return this.checkBoxSuppress.Checked; }
        }

        private Control CreateViewer(FileInfo file)
        {
            string extension = file.Extension.ToLowerInvariant();
            if (extension == ".txt" || extension == ".rtf")
            {
                RichTextBox textBox = new RichTextBox();
                textBox.Dock = DockStyle.Fill;
                textBox.ReadOnly = true;
                textBox.BackColor = SystemColors.Window;
                if (extension == ".rtf")
                    textBox.LoadFile(file.FullName, RichTextBoxStreamType.RichText);
                else
                    textBox.Text = File.ReadAllText(file.FullName);
                return textBox;
            }
            if (extension == ".htm" || extension == ".html")
            {
                WebBrowser browser = new WebBrowser();
                browser.Dock = DockStyle.Fill;
                browser.Url = new Uri(file.FullName);
                return browser;
            }
            LinkLabel link = new LinkLabel();
            link.Dock = DockStyle.Fill;
            link.Text = "Release-Informationen öffnen (" + file.Name + ")";
            // The anonymous method captures this file, so each link opens its own file.
            link.LinkClicked += delegate { Help.ShowHelp(this, file.FullName); };
            return link;
        }

        /// <summary>
        /// The fill control is added first and the docked panels after it, so the panels claim the
        /// top and bottom edges and the tab control gets the space left between them.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelSuppress = new Panel();
            this.checkBoxSuppress = new CheckBox();
            this.tabControl = new TabControl();
            this.panelButtons = new Panel();
            this.buttonClose = new Button();
            this.panelSuppress.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelSuppress
            // 
            this.panelSuppress.Controls.Add(this.checkBoxSuppress);
            this.panelSuppress.Dock = DockStyle.Top;
            this.panelSuppress.Height = 30;
            // 
            // checkBoxSuppress
            // 
            this.checkBoxSuppress.AutoSize = true;
            this.checkBoxSuppress.Location = new Point(10, 6);
            this.checkBoxSuppress.Text = "Beim nächsten Start nicht mehr anzeigen";
            // 
            // tabControl
            // 
            this.tabControl.Dock = DockStyle.Fill;
            this.tabControl.ShowToolTips = true;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonClose);
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Size = new Size(624, 36);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonClose.DialogResult = DialogResult.OK;
            this.buttonClose.Location = new Point(537, 7);
            this.buttonClose.Size = new Size(75, 23);
            this.buttonClose.Text = "Schließen";
            // 
            // ReleaseInfo
            // 
            this.AcceptButton = this.buttonClose;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new Size(624, 460);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.panelSuppress);
            this.MinimizeBox = false;
            this.Name = "ReleaseInfo";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Release-Informationen";
            this.panelSuppress.ResumeLayout(false);
            this.panelSuppress.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
