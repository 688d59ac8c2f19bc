/*
 * Light yellow strip that shows one hint at a time from a list. It has back and forward links, a
 * counter such as "2 / 5", and a button that grows the panel to fit the whole hint or shrinks it
 * back to one 25-pixel row. Its state is the list, the index of the shown hint and whether the
 * panel is expanded. Paging and a new list go through SetHintText, which re-expands the panel to
 * fit the new hint while it is expanded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using MultiLang;

namespace Com.MelsaTo.FormsFramework.Controls
{
    public class HintPanel : UserControl
    {

        public List<string> PlausiHintList
        {
            get
            {
                return _plausiHintList;
            }
            // A new list resets the index and shows its first hint, so it must hold at least one
            // entry. Null clears the list but leaves the last hint and counter on screen.
            set
            {
                if (value != null)
                {
                    _plausiHintList = value;
                    _plausiHintIndex = 0;
                    SetHintText();   
                } 
                else
                {
                    _plausiHintList = null;
                }
            }
        }


        private bool _expanded;
        private int _plausiHintIndex;
        private List<string> _plausiHintList;

        private IContainer components;
        private Panel panelHints;
        private FlowLayoutPanel flowLayoutPanelHint;
        private Label labelHint;
        private Panel panel1;
        private Label label1;
        private Label labelCounter;
        private Button buttonExpand;
        private LinkLabel linkLabelForw;
        private LinkLabel linkLabelBack;

        public HintPanel()
        {
            InitializeComponent();
            // Places the navigation controls at fixed points, overriding the locations applied
            // from the resources.
            linkLabelBack.Location = new Point(314, 4);
            linkLabelForw.Location = new Point(342, 4);
            labelCounter.Location = new Point(374, 5);
            buttonExpand.Location = new Point(427, 1);
            labelHint.Text = string.Empty;
        }

        private void buttonMore_Click(object sender, EventArgs e)
        {
            if (!_expanded)
            {
                buttonExpand.Text = ml.ml_string(248, "Weniger");
                Expand();
            }
            else
            {
                buttonExpand.Text = ml.ml_string(233, "Mehr");
                Collapse();
            }

            _expanded = !_expanded;
        }

        private void linkLabelForw_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

            if (this._plausiHintList != null && this._plausiHintList.Count >= 1)
            {
                // Forward stops at the last hint. With three hints at index 2, the index becomes 3
                // and is clamped back to 2, so the text stays the same.
                _plausiHintIndex++;
                if (_plausiHintIndex > _plausiHintList.Count - 1)
                {
                    _plausiHintIndex = _plausiHintList.Count - 1;
                }

                SetHintText();
            }
        }

        private void linkLabelBack_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Back stops at the first hint; there is no wrap to the end. Without hints there is
            // nothing to page.
            if (this._plausiHintList == null || this._plausiHintList.Count == 0)
            {
                return;
            }
            _plausiHintIndex--;
            if (_plausiHintIndex < 0)
            {
                _plausiHintIndex = 0;
            }

            SetHintText();

        }



        private void SetHintText()
        {
           
            // Caps the flow panel 10 pixels narrower than the hint panel so a long hint wraps
            // inside it.
            Size size = flowLayoutPanelHint.MaximumSize;
            size.Width = panelHints.Width-10;

            flowLayoutPanelHint.MaximumSize = size;
            
            labelHint.Text = _plausiHintList[_plausiHintIndex];
            SetCounterText();

            if (_expanded)
            {
                Expand();
            }
        }

        private void SetCounterText()
        {
            // The index is zero-based, and the sum is taken before the string is joined, so index
            // 0 of 3 hints reads "1 / 3".
            labelCounter.Text = _plausiHintIndex + 1 +" / "+ _plausiHintList.Count;
        }

        private void Expand()
        {
            this.TopLevelControl.SuspendLayout();
            // Grows in 10-pixel steps with a 10 ms pause each, blocking the UI thread, until the
            // panel is at least 45 pixels taller than the label. A 40-pixel label gives a target
            // of 85, reached from 25 in six steps. A panel that is already tall enough is not
            // shrunk.
            int absHeight = this.labelHint.Height+45;
            while (panelHints.Height < absHeight)
            {
                panelHints.Height += 10;
                Thread.Sleep(10);
            }
            this.TopLevelControl.ResumeLayout();
        }

        private void Collapse()
        {
            // Shrinks in 10-pixel steps to 25 pixels, and panelHints.MinimumSize clamps the last
            // step: 80 goes 70, …, 30, then 25. If a step leaves the height unchanged, the loop
            // stops instead of spinning.
            int absHeight = 25;
            int lastHeight = panelHints.Height;
            while (panelHints.Height > absHeight)
            {
                panelHints.Height -= 10;
                if (panelHints.Height == lastHeight)
                {
                    break;
                }
                lastHeight = panelHints.Height;
                Thread.Sleep(10);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// panel1 is a fixed 25-pixel row holding the counter, the links and the button, and
        /// panelHints cannot go below that height.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(HintPanel));
            this.panelHints = new System.Windows.Forms.Panel();
            this.flowLayoutPanelHint = new System.Windows.Forms.FlowLayoutPanel();
            this.labelHint = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.labelCounter = new System.Windows.Forms.Label();
            this.buttonExpand = new System.Windows.Forms.Button();
            this.linkLabelForw = new System.Windows.Forms.LinkLabel();
            this.linkLabelBack = new System.Windows.Forms.LinkLabel();
            this.panelHints.SuspendLayout();
            this.flowLayoutPanelHint.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelHints
            // 
            this.panelHints.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.panelHints.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelHints.Controls.Add(this.flowLayoutPanelHint);
            this.panelHints.Controls.Add(this.panel1);
            resources.ApplyResources(this.panelHints, "panelHints");
            this.panelHints.MinimumSize = new System.Drawing.Size(2, 25);
            this.panelHints.Name = "panelHints";
            // 
            // flowLayoutPanelHint
            // 
            resources.ApplyResources(this.flowLayoutPanelHint, "flowLayoutPanelHint");
            this.flowLayoutPanelHint.Controls.Add(this.labelHint);
            this.flowLayoutPanelHint.Name = "flowLayoutPanelHint";
            // 
            // labelHint
            // 
            resources.ApplyResources(this.labelHint, "labelHint");
            this.labelHint.Name = "labelHint";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.labelCounter);
            this.panel1.Controls.Add(this.buttonExpand);
            this.panel1.Controls.Add(this.linkLabelForw);
            this.panel1.Controls.Add(this.linkLabelBack);
            this.panel1.MaximumSize = new System.Drawing.Size(0, 25);
            this.panel1.MinimumSize = new System.Drawing.Size(0, 25);
            this.panel1.Name = "panel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // labelCounter
            // 
            resources.ApplyResources(this.labelCounter, "labelCounter");
            this.labelCounter.Name = "labelCounter";
            // 
            // buttonExpand
            // 
            resources.ApplyResources(this.buttonExpand, "buttonExpand");
            this.buttonExpand.BackColor = System.Drawing.SystemColors.Control;
            this.buttonExpand.Name = "buttonExpand";
            this.buttonExpand.UseVisualStyleBackColor = false;
            this.buttonExpand.Click += new System.EventHandler(this.buttonMore_Click);
            // 
            // linkLabelForw
            // 
            this.linkLabelForw.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.linkLabelForw, "linkLabelForw");
            this.linkLabelForw.DisabledLinkColor = System.Drawing.SystemColors.ControlText;
            this.linkLabelForw.LinkColor = System.Drawing.SystemColors.ControlText;
            this.linkLabelForw.Name = "linkLabelForw";
            this.linkLabelForw.TabStop = true;
            this.linkLabelForw.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
            this.linkLabelForw.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelForw_LinkClicked);
            // 
            // linkLabelBack
            // 
            this.linkLabelBack.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.linkLabelBack, "linkLabelBack");
            this.linkLabelBack.DisabledLinkColor = System.Drawing.SystemColors.ControlText;
            this.linkLabelBack.LinkColor = System.Drawing.SystemColors.ControlText;
            this.linkLabelBack.Name = "linkLabelBack";
            this.linkLabelBack.TabStop = true;
            this.linkLabelBack.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
            this.linkLabelBack.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelBack_LinkClicked);
            // 
            // HintPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelHints);
            this.MinimumSize = new System.Drawing.Size(500, 25);
            this.Name = "HintPanel";
            this.panelHints.ResumeLayout(false);
            this.panelHints.PerformLayout();
            this.flowLayoutPanelHint.ResumeLayout(false);
            this.flowLayoutPanelHint.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
