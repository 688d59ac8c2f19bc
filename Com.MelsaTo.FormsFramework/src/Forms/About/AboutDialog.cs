/*
 * The constructor fills the dialog in one pass. Icon and logo come from ResourceManager, and the
 * product line from the entry assembly and the sign-in credentials. After that it adds one version
 * row for the framework and one for each plugin registered at that moment. Nothing is refreshed
 * later, so a plugin loaded while the dialog is open shows only when it is opened again.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Com.MelsaTo.FormsFramework.AppContext;
using Com.MelsaTo.FormsFramework.Base;
using Com.MelsaTo.FormsFramework.GuiConfig;
using Com.MelsaTo.FrameworkCommon.Utility;
using Com.MelsaTo.WebService;

namespace Com.MelsaTo.FormsFramework.src.Forms.About
{
    /// <summary>
    /// Help > About: the product with its logo, version and copyright, the signed-in customer,
    /// mandant and user, and the version of the framework and of every loaded plugin.
    /// </summary>
    public class AboutDialog : Form
    {
        private PictureBox pictureBoxLogo;
        private Label labelProduct;
        private ListView listViewVersions;
        private Button buttonOk;

        public AboutDialog()
        {
            InitializeComponent();

            Assembly entry = Assembly.GetEntryAssembly();
            object[] copyright = entry.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);

            this.Text = "Über " + FrameworkApplicationContext.ProductName;
            this.Icon = ResourceManager.ApplicationIcon;
            this.pictureBoxLogo.Image = ResourceManager.Logo;
            this.labelProduct.Text = FrameworkApplicationContext.ProductName + Environment.NewLine
                + "Version " + AssemblyUtil.GetVersionFromAppConfig(entry) + Environment.NewLine
                + (copyright.Length > 0 ? ((AssemblyCopyrightAttribute)copyright[0]).Copyright : string.Empty) + Environment.NewLine + Environment.NewLine
                + "Kunde: " + LogonCredentials.WSLogonCustomer + ", Mandant: " + LogonCredentials.WSLogonMandant + ", User: " + LogonCredentials.WSLogonUserName;

            // The framework row shows the assembly version of the assembly holding this dialog.
            // The product line instead uses AssemblyUtil.GetVersionFromAppConfig on the entry
            // assembly.
            AddVersion("Framework", typeof(AboutDialog).Assembly.GetName().Version.ToString());
            foreach (IPlugin plugin in PluginLoader.RegisteredPlugins())
            {
                AddVersion(plugin.PluginName, plugin.PluginVersion);
            }
        }

        private void AddVersion(string name, string version)
        {
            // Name in the first column and version in the second, matching the two columns made in
            // InitializeComponent.
            this.listViewVersions.Items.Add(new ListViewItem(new string[] { name, version }));
        }

        /// <summary>
        /// buttonOk is both accept and cancel button, so Enter and Escape both close the dialog
        /// with OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBoxLogo = new PictureBox();
            this.labelProduct = new Label();
            this.listViewVersions = new ListView();
            this.buttonOk = new Button();
            this.SuspendLayout();
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.Location = new Point(12, 12);
            this.pictureBoxLogo.Size = new Size(376, 60);
            this.pictureBoxLogo.SizeMode = PictureBoxSizeMode.Zoom;
            // 
            // labelProduct
            // 
            this.labelProduct.Location = new Point(12, 80);
            this.labelProduct.Size = new Size(376, 84);
            // 
            // listViewVersions
            // 
            this.listViewVersions.Columns.Add("Komponente", 240);
            this.listViewVersions.Columns.Add("Version", 110);
            this.listViewVersions.FullRowSelect = true;
            this.listViewVersions.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listViewVersions.Location = new Point(12, 170);
            this.listViewVersions.Size = new Size(376, 110);
            this.listViewVersions.View = View.Details;
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Location = new Point(313, 290);
            this.buttonOk.Size = new Size(75, 23);
            this.buttonOk.Text = "OK";
            // 
            // AboutDialog
            // 
            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonOk;
            this.ClientSize = new Size(400, 325);
            this.Controls.Add(this.pictureBoxLogo);
            this.Controls.Add(this.labelProduct);
            this.Controls.Add(this.listViewVersions);
            this.Controls.Add(this.buttonOk);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
