/*
 * Wraps a standard ProgressBar in a user control. While Continous is true, becoming visible starts
 * a BackgroundWorker that moves the value back and forth between 0 and Maximum, and hiding the
 * control cancels it. The worker thread only counts and sleeps; each new value reaches the bar
 * through ProgressChanged, and RunWorkerCompleted restarts the worker if the control was shown
 * again before the cancelled run ended.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Com.MelsaTo.FrameworkCommon.Controls.Progress
{
    /// <summary>
    /// Zusammenfassung für DaltedorProgressBar.
    /// </summary>
    public class DaltedorProgressBar : UserControl
    {
        #region Designer generated code

        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ProgressBar progressBar1;

        #endregion

        /// <summary>
        /// Read only when visibility changes and when a worker run ends, so changing it does not
        /// start or stop a running animation by itself.
        /// </summary>
        bool m_continous = true;
        /// <summary>
        /// Continous Animation moving bar yes/no
        /// </summary>
        public bool Continous
        {
            get { return m_continous; }
            set { m_continous = value; }
        }

        private BackgroundWorker backgroundWorker1;

        /// <summary>
        /// Instanciates DaltedorProgressBar-Control
        /// </summary>
        public DaltedorProgressBar()
        {
            InitializeComponent();
            progressBar1.Value = 0;
            this.VisibleChanged +=new EventHandler(DaltedorProgressBar_VisibleChanged);
            // DoWork and ProgressChanged are wired in InitializeComponent; only the completion
            // handler is attached here.
            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
        }


        /// <summary>
        /// sets or gets the maximum value of bar
        /// </summary>
        public int Maximum
        {
            get
            {
                return progressBar1.Maximum;
            }
            set
            {
                // The worker reads this bound on every pass, so changing it moves the turning
                // point of the running animation.
                progressBar1.Maximum = value;
            }
        }

        /// <summary>
        /// sets or gets the actual value of bar
        /// </summary>
        public int Value
        {
            get
            {
                return progressBar1.Value;
            }
            set
            {
                // In continuous mode the worker overwrites any value set here every 50 ms.
                progressBar1.Value = value;
            }
        }

        /// <summary>
        /// sets or gets the step of forwarding (step to value)
        /// </summary>
        public int Step
        {
            get
            {
                return progressBar1.Step;
            }
            set
            {
                progressBar1.Step = value;
            }
        }

        /// <summary>
        /// Forwards bar to value in step
        /// </summary>
        public void PerformStep()
        {
            progressBar1.PerformStep();
        }

        private void DaltedorProgressBar_VisibleChanged(object sender, EventArgs e)
        {
            if (m_continous == true)
            {

                if (this.Visible)
                {
                    // RunWorkerAsync throws while a run is active; if the cancelled run is still
                    // ending, RunWorkerCompleted starts the new one instead.
                    if (!backgroundWorker1.IsBusy)
                        backgroundWorker1.RunWorkerAsync();
                }
                else
                {
                    // Only sets CancellationPending; the loop notices it within one 50 ms pass.
                    backgroundWorker1.CancelAsync();
                }
            }
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            // Worked cycle with the designer Maximum of 50: reports 1, 2 … 50 rising, then 49 … 0
            // falling, then rising again, so one round trip is 100 reports, about five seconds.
            int percentProgress = 0;
            int step = 1;
            bool rightToLeftLayout = false;

            while (!worker.CancellationPending)
            {

                percentProgress += step;
                worker.ReportProgress(percentProgress, rightToLeftLayout);
                System.Threading.Thread.Sleep(50);

                // The value that reaches the bound is reported before the flip, so 50 still goes
                // out with the flag false and 49 is the first value sent as mirrored.
                if (percentProgress >= progressBar1.Maximum)
                {
                    rightToLeftLayout = true;
                    step = -1;
                }
                else if (percentProgress <= 0)
                {
                    rightToLeftLayout = false;
                    step = 1;
                }

                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }
            }
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            bool rightToLeftLayout = (bool)e.UserState;
            // RightToLeftLayout only takes effect when RightToLeft is Yes; while the value falls
            // the mirrored fill anchors at the right edge, so the bar seems to travel instead of
            // just shrinking.
            progressBar1.RightToLeft = RightToLeft.Yes;
            progressBar1.RightToLeftLayout = rightToLeftLayout;
            // ProgressBar.Value throws outside Minimum..Maximum; the clamp covers a Maximum
            // lowered below a value already reported.
            progressBar1.Value = Math.Max(progressBar1.Minimum, Math.Min(e.ProgressPercentage, progressBar1.Maximum));
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // shown again while the cancelled worker was still finishing
            if (m_continous && this.Visible)
                backgroundWorker1.RunWorkerAsync();
        }

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Komponenten-Designer generierter Code
        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DaltedorProgressBar));
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Maximum = 50;
            this.progressBar1.Name = "progressBar1";
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            // 
            // DaltedorProgressBar
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.progressBar1);
            this.Name = "DaltedorProgressBar";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
