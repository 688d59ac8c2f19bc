/*
 * Shows a borderless window, centered on screen. It sizes itself to the splash image when
 * ResourceManager supplies one. Otherwise it shows the product name in a 16-point bold label on a
 * white background.
 */
using System.Drawing;
using System.Windows.Forms;
using Com.MelsaTo.FormsFramework.AppContext;
using Com.MelsaTo.FormsFramework.GuiConfig;

namespace Com.MelsaTo.FormsFramework.Forms
{
    /// <summary>
    /// Shown from the sign-in until the main window has registered its plugins: the splash image
    /// of the application (ResourceManager.SplashImage), or the product name when there is none.
    /// </summary>
    internal class SplashForm : Form
    {
        public SplashForm()
        {
            InitializeComponent();

            Image image = ResourceManager.SplashImage;
            if (image != null)
            {
                // The client area matches the image exactly because ImageLayout.None draws it
                // unscaled at the top left.
                this.ClientSize = image.Size;
                this.BackgroundImage = image;
            }
            else
            {
                Label label = new Label();
                label.Dock = DockStyle.Fill;
                label.TextAlign = ContentAlignment.MiddleCenter;
                label.Font = new Font(this.Font.FontFamily, 16f, FontStyle.Bold);
                label.Text = FrameworkApplicationContext.ProductName;
                this.Controls.Add(label);
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.BackColor = Color.White;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(400, 200);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ResourceManager.ApplicationIcon;
            this.Name = "SplashForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = FrameworkApplicationContext.ProductName;
            this.ResumeLayout(false);
        }
    }
}
