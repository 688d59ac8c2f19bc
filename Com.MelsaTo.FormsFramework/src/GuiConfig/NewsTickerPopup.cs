/*
 * Form that opens the given address in its embedded browser and uses the shared application icon.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Com.MelsaTo.FormsFramework.GuiConfig
{
    public partial class NewsTickerPopup : Form
    {
        public NewsTickerPopup(System.Uri url)
        {
            InitializeComponent();
            this.Icon = ResourceManager.ApplicationIcon;
            this.webBrowser1.Url = url;
        }
    }
}
