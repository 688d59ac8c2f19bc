/*
 * Stacks label-and-control pairs in rows inside a collapsible group box and styles the box from
 * the GUI config. AddDaltedorControl puts each pair into Controls and into a row list. Nothing is
 * moved when a pair is added. On every paint, DrawGroupBoxItems positions each row and sets
 * Height. GetHeight computes that same height without moving anything. OnCreateControl and the
 * AutoLayout setter apply the config colours and turn collapsing off in the compact layout.
 */
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Indigo;
using Com.MelsaTo.FormsFramework.GuiConfig;




namespace Com.MelsaTo.FormsFramework.Controls
{
    public class DaltedorCollapsibleGroupBox : CollapsibleGroupBox
    {
        #region Members

        /// <summary>
        /// über den Designer hinzugefügte Components
        /// </summary>
		
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// DaltedorControls- Alle Controls auf der Seite
        /// </summary>
        private List<DaltedorControl> m_daltedorControlList = new List<DaltedorControl>();
        /// <summary>
        /// Left edge for labels, and for controls in rows that have no label.
        /// </summary>
        private int m_labelLeft = 10;
        /// <summary>
        /// Horizontal offset from LabelLeft to the control in rows that have a label.
        /// </summary>
        private int m_labelWidth = 150;
        /// <summary>
        /// Vertical gap added after each row, removed again after the last row when the height is
        /// computed.
        /// </summary>
        private int m_controlPadding = 2;
        private bool m_autoLayout = true;

        #endregion

        #region Constructor

        public DaltedorCollapsibleGroupBox()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs once, when the handle is created, so the styling here overrides designer values.
        /// Unlike the AutoLayout setter, it also sets HeaderColor.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (AutoLayout)
            {
                if (GuiConfigHelper.UseGuiConfig)
                {
                    this.BackColor = GuiConfigHelper.GetColor(GuiConfigHelper.Colors.groupbox);
                    this.HeaderColor = GuiConfigHelper.GetColor(GuiConfigHelper.Colors.groupBoxHeaderText);
                }

                if (GuiConfigHelper.IsCompactLayout())
                {
                    this.Collapsible = false;
                }
            }
        }

        /// <summary>
        /// Setting true reapplies BackColor and the compact-layout rule at once. Setting false
        /// changes nothing that was already applied.
        /// </summary>
        [DefaultValue(true)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool AutoLayout
        {
            get { return m_autoLayout; }
            set { 
                m_autoLayout = value;
                if (value) {
                    if (GuiConfigHelper.UseGuiConfig)
                    {
                        this.BackColor = GuiConfigHelper.GetColor(GuiConfigHelper.Colors.groupbox);
                    }

                    if (GuiConfigHelper.IsCompactLayout())
                    {
                        this.Collapsible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Takes effect on the next paint, when DrawGroupBoxItems recomputes positions and height.
        /// </summary>
        public int ControlPadding
        {
            get { return m_controlPadding; }
            set { m_controlPadding = value; }
        }

        public int LabelLeft
        {
            get { return m_labelLeft; }
            set { m_labelLeft = value; }
        }

        public int LabelWidth
        {
            get { return m_labelWidth; }
            set { m_labelWidth = value; }
        }

        /// <summary>
        /// Paints over the strip above the border and the four 2x2 corners with the parent's
        /// colour, then lets the base draw the box on top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (Parent != null)
            {
                // UGLY HACK FIRST: Make the area above the border use the parents control color instead of the border color
                Brush backgroundBrush = new SolidBrush(this.Parent.BackColor);
                // Top strip 6 pixels high, across the full width.
                e.Graphics.FillRectangle(backgroundBrush, new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, 6));
                int cornerSize = 2;
                e.Graphics.FillRectangle(backgroundBrush, new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y + 6, cornerSize, cornerSize));
                e.Graphics.FillRectangle(backgroundBrush, new Rectangle(this.ClientRectangle.X + this.ClientRectangle.Width - cornerSize, this.ClientRectangle.Y + 6, cornerSize, cornerSize));
                e.Graphics.FillRectangle(backgroundBrush, new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y + this.ClientRectangle.Height - cornerSize, cornerSize, cornerSize));
                e.Graphics.FillRectangle(backgroundBrush, new Rectangle(this.ClientRectangle.X + this.ClientRectangle.Width - cornerSize, this.ClientRectangle.Y + this.ClientRectangle.Height - cornerSize, cornerSize, cornerSize));
                // im classic Theme mit kompaktem Layout wird der untere Rand nicht richtig gezeichnet
                // Daher die folgende Zeile
                if (GuiConfigHelper.IsClassicTheme() && GuiConfigHelper.IsCompactLayout())
                {
                    // With the classic theme and compact layout, a 6-pixel strip at the bottom is
                    // also covered with the parent's colour.
                    e.Graphics.FillRectangle(backgroundBrush, new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y + this.ClientRectangle.Height - 6, this.ClientRectangle.Width, 6));
                }
                backgroundBrush.Dispose();
            }

            // The base draws after the fills, so its border stays visible over the background
            // patches.
            base.OnPaint(e);

            // Layout runs on every paint, so rows added after the box is shown are positioned on
            // the next repaint.
            DrawGroupBoxItems();
        }

        /// <summary>
        /// legt die zuletzt gespeicherten Controls in die GroupBox und richtet Sie aus
        /// </summary>
        private void DrawGroupBoxItems()
        {
            // When the box is collapsed, positions and Height are left as they are.
            if (!IsCollapsed)
            {
                // The first row starts 20 pixels from the top, below the header.
                int pos = 20;
                foreach (DaltedorControl item in m_daltedorControlList)
                {
                    // der Label der Zeile
                    if (item.Label != null)
                    {
                        Point labelPos = item.Label.Location;
                        labelPos.X = m_labelLeft;
                        labelPos.Y = pos;
                        item.Label.Location = labelPos;
                    }

                    // das Steuerelement der Zeile
                    Point cPos = item.Control.Location;
                    // With the defaults, a label sits at x 10 and its control at 10 + 150 = 160. A
                    // row without a label puts its control at x 10.
                    cPos.X = m_labelLeft;
                    if (item.Label != null)
                    {
                        cPos.X = cPos.X + m_labelWidth;
                    }
                    cPos.Y = pos;
                    item.Control.Location = cPos;

                    // Row height comes from the control only. A label taller than its control is
                    // not taken into account.
                    pos = pos + item.Control.Height + m_controlPadding;
                }

                // wenn Controls vorhanden sind Größe neu setzen
                if (m_daltedorControlList.Count > 0)
                {
                    // Example with two rows of height 21 and padding 2: pos = 20 + 23 + 23 = 66,
                    // so Height = 66 - 2 + 10 = 74.
                    Height = pos - m_controlPadding + 10;
                }
            }
        }

        /// <summary>
        /// Uses the same formula as DrawGroupBoxItems. It returns the current Height when the box
        /// is collapsed or has no rows.
        /// </summary>
        public int GetHeight()
        {
            int retVal = this.Height;
            if (!IsCollapsed)
            {
                int pos = 20;
                foreach (DaltedorControl item in m_daltedorControlList)
                {
                    pos = pos + item.Control.Height + m_controlPadding;
                }

                // wenn Controls vorhanden sind Größe neu berechnen
                if (m_daltedorControlList.Count > 0)
                {
                    retVal = pos - m_controlPadding + 10;
                }
            }

            return retVal;
        }

        /// <summary>
        /// The order of calls sets the order of the rows. The label may be null, and then the
        /// control starts at LabelLeft.
        /// </summary>
        public void AddDaltedorControl(Control label, Control control)
        {
            if (label != null)
            {
                Controls.Add(label);
            }
            Controls.Add(control);
            m_daltedorControlList.Add(new DaltedorControl(label, control));
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Frees only the designer container here. Child controls are released by the base.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }



        #endregion

        #endregion

    }

    #region DaltedorControl

    /// <summary>
    /// DaltedorControl- Ein Control und sein Label; wird von der DaltedorCollapsibleGroupBox verwendet
    /// </summary>
    class DaltedorControl
    {
        #region Members
        /// <summary>
        /// Optional label of the row. It may be null.
        /// </summary>
        private Control m_label;
        private Control m_control;
        #endregion

        #region Constructor
        /// <summary>
        /// Leaves both label and control null.
        /// </summary>
        public DaltedorControl()
        {
        }

        public DaltedorControl(Control label, Control control)
        {
            m_label = label;
            m_control = control;
        }
        #endregion

        #region Accessors
        public Control Control
        {
            get { return m_control; }
            set { m_control = value; }
        }

        public Control Label
        {
            get { return m_label; }
            set { m_label = value; }
        }
        #endregion
    }

    #endregion
}
