using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Com.MelsaTo.FormsFramework.Utility.Feldhilfe
{
    /// <summary>
    /// Window of the field help in the compact layout: a small tool window beside the program that
    /// shows the help page (an HTML file) of the focused field.
    /// </summary>
    public class FeldhilfePopup : Form
    {
        private WebBrowser webBrowser;

        public FeldhilfePopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the window with the given help file, without taking the focus from the field.
        /// </summary>
        /// <param name="fileName">Help file with its full path.</param>
        public void Show(string fileName)
        {
            if (File.Exists(fileName))
            {
                webBrowser.Url = new Uri(fileName);
            }
            if (!Visible)
            {
                Show();
            }
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        private void InitializeComponent()
        {
            this.webBrowser = new WebBrowser();
            this.SuspendLayout();
            // 
            // webBrowser
            // 
            this.webBrowser.Dock = DockStyle.Fill;
            this.webBrowser.MinimumSize = new Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            // 
            // FeldhilfePopup
            // 
            this.ClientSize = new Size(320, 400);
            this.Controls.Add(this.webBrowser);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = "FeldhilfePopup";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Location = new Point(Screen.PrimaryScreen.WorkingArea.Right - 340, Screen.PrimaryScreen.WorkingArea.Top + 100);
            this.Text = "Feldhilfe";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
