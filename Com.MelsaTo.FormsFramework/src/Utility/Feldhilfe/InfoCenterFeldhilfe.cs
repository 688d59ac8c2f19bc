using System.Drawing;
using System.Windows.Forms;

using Com.MelsaTo.FormsFramework.Forms;

namespace Com.MelsaTo.FormsFramework.Utility.Feldhilfe
{
    /// <summary>
    /// Info-center tab of the field help (professional layout): a browser in which the active
    /// field help shows the page of the focused field. A plugin adds it with
    /// InfoCenterManager.AddTabPage(new InfoCenterFeldhilfe()).
    /// </summary>
    public class InfoCenterFeldhilfe : DaltedorDockContent
    {
        private WebBrowser webBrowser;

        public InfoCenterFeldhilfe()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The browser the field help navigates to its pages.
        /// </summary>
        public Control GetWebBrowser()
        {
            return webBrowser;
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
            // InfoCenterFeldhilfe
            // 
            this.ClientSize = new Size(300, 400);
            this.Controls.Add(this.webBrowser);
            this.Name = "InfoCenterFeldhilfe";
            this.TabText = "Feldhilfe";
            this.Text = "Feldhilfe";
            this.ResumeLayout(false);
        }
    }
}
