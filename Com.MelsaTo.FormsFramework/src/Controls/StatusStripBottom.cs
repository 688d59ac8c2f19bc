/*
 * ShowProgress, ShowError and ClearProgress all go through SetProgressLabel. It replaces the
 * stored exception, the text, the colour and the link state, so each call drops the exception of
 * an earlier error. The information label springs to take all free width, which pushes the
 * progress label and the bar to the right end. The strip gets its colour from the GUI
 * configuration only when that configuration is in use.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Com.MelsaTo.FormsFramework.Forms;
using Com.MelsaTo.FormsFramework.GuiConfig;

namespace Com.MelsaTo.FormsFramework.Controls
{
    /// <summary>
    /// Status bar at the bottom of the main window: an information text on the left (customer,
    /// mandant, user) and on the right either a running task with a moving bar or an error. A
    /// click on the error opens the error report for its exception; closing that report clears it.
    /// </summary>
    public class StatusStripBottom : UserControl
    {
        private StatusStrip statusStrip;
        private ToolStripStatusLabel labelInformation;
        private ToolStripStatusLabel labelProgress;
        private ToolStripProgressBar progressBar;
        /// <summary>
        /// The exception behind the error now shown. It is null while the label shows progress or
        /// nothing, and then a click does nothing.
        /// </summary>
        private Exception m_error;

        public StatusStripBottom()
        {
            InitializeComponent();

            if (GuiConfigHelper.UseGuiConfig)
            {
                statusStrip.BackColor = GuiConfigHelper.GetColor(GuiConfigHelper.Colors.statusstrip);
            }
        }

        public void ShowInformation(string text)
        {
            labelInformation.Text = text;
        }

        public void ShowProgress(string text)
        {
            SetProgressLabel(text, null, SystemColors.ControlText);
            progressBar.Visible = true;
        }

        public void ShowError(string text, Exception ex)
        {
            SetProgressLabel(ex == null ? text : text + ": " + ex.Message, ex, Color.Red);
            // Set after SetProgressLabel, because that resets the tip to null. ShowError("Fehler",
            // null) shows plain red text with no link and no tip.
            labelProgress.ToolTipText = ex == null ? null : "Klicken Sie hier für Details.";
            progressBar.Visible = false;
        }

        public void ClearProgress()
        {
            SetProgressLabel(string.Empty, null, SystemColors.ControlText);
            // SetProgressLabel makes the label visible, so hiding it has to come after that call.
            labelProgress.Visible = false;
            progressBar.Visible = false;
        }

        private void SetProgressLabel(string text, Exception error, Color color)
        {
            m_error = error;
            labelProgress.Text = text;
            labelProgress.ForeColor = color;
            // A link only when there is an exception to open. The designer's red LinkColor then
            // keeps the error red.
            labelProgress.IsLink = error != null;
            labelProgress.ToolTipText = null;
            labelProgress.Visible = true;
        }

        private void labelProgress_Click(object sender, EventArgs e)
        {
            if (m_error != null)
            {
                new ExceptionInfo(m_error).ShowDialog(this);
            }
        }

        private void InitializeComponent()
        {
            this.statusStrip = new StatusStrip();
            this.labelInformation = new ToolStripStatusLabel();
            this.labelProgress = new ToolStripStatusLabel();
            this.progressBar = new ToolStripProgressBar();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip
            // 
            this.statusStrip.Dock = DockStyle.Fill;
            this.statusStrip.SizingGrip = false;
            this.statusStrip.Items.AddRange(new ToolStripItem[] { this.labelInformation, this.labelProgress, this.progressBar });
            // 
            // labelInformation
            // 
            this.labelInformation.Spring = true;
            this.labelInformation.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelProgress
            // 
            this.labelProgress.Visible = false;
            this.labelProgress.LinkColor = Color.Red;
            this.labelProgress.Click += new EventHandler(this.labelProgress_Click);
            // 
            // progressBar
            // 
            this.progressBar.Style = ProgressBarStyle.Marquee;
            this.progressBar.Size = new Size(120, 16);
            this.progressBar.Visible = false;
            // 
            // StatusStripBottom
            // 
            this.Controls.Add(this.statusStrip);
            this.Dock = DockStyle.Bottom;
            this.Size = new Size(600, 26);
            this.Name = "StatusStripBottom";
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
