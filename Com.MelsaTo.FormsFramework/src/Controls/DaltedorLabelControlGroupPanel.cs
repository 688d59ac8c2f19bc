/*
 * Lays out a group box's child controls as label/control rows, recomputing positions and height on
 * every paint. Labels go to the left margin, other controls to a fixed column, and only non-label
 * controls move the row down, so a label shares the row of the next visible control processed
 * after it.
 */
using System.Windows.Forms;
using System.Drawing;
using Com.MelsaTo.FormsFramework.GuiConfig;

namespace Com.MelsaTo.FormsFramework.Controls
{
    public class DaltedorLabelControlGroupPanel : GroupBox
    {
        int m_Left = 5;
        int m_controlPadding = 2;

        /// <summary>
        /// X-Koordinate vom Edit-Control
        /// </summary>
        int _editControlXLocation = 150;

        public DaltedorLabelControlGroupPanel()
        {
            // Back color comes from the GUI configuration only when that configuration is switched
            // on; otherwise the GroupBox default stays.
            if (GuiConfigHelper.UseGuiConfig)
            {
                this.BackColor = GuiConfigHelper.GetColor(GuiConfigHelper.Colors.groupbox);
            }
            // Breite des Panels auf einen Wert von 310px als Default
            this.Width = 310;// GroupBoxWidth
            this.ForeColor = Color.FromArgb(0, 70, 213);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.Parent != null)
            {
                // Covers the top 6 pixels with the parent's back color before the group box frame
                // is drawn.
                SolidBrush sb = new SolidBrush(this.Parent.BackColor);
                e.Graphics.FillRectangle(sb, new Rectangle(this.ClientRectangle.X,
                    this.ClientRectangle.Y, this.ClientRectangle.Width, 6));
                sb.Dispose();
            }
            base.OnPaint(e);
            // Layout runs after the base paint, so child positions follow the current Text and
            // visibility.
            DrawGroupBoxItems();
        }

        /// <summary>
        /// Zeichnet alle Controle zusammenrelativ zum GroupBoxRand
        /// </summary>
        protected void DrawGroupBoxItems()
        {
            // The first row starts lower when a caption is shown, to clear it.
            int firstTop = 20;
            if (string.IsNullOrEmpty(this.Text))
            {
                firstTop = 15;
            }

            int iCumulateHeight = firstTop;
            // Runs from the last child to the first; invisible children get no position and take
            // no space.
            for (int i = this.Controls.Count - 1; i >= 0; i--)
            {
                Control control = this.Controls[i];
                if (control.Visible)
                {
                    control.ForeColor = SystemColors.ControlText;
                    // relativ zum Panel
                    Point newPoint = control.Location;

                    if (control is Label)
                    {// Label Location
                        newPoint.X = this.m_Left;
                        newPoint.Y = iCumulateHeight;
                    }
                    else
                    {//Edit Control Location
                        newPoint.X = this._editControlXLocation;
                        newPoint.Y = iCumulateHeight;
                    }
                    control.Location = newPoint;
                    // Example: caption set, a label and a 20px text box give label (5,20), text
                    // box (150,20), next row at 42.
                    if (!(control is Label))
                    {
                        iCumulateHeight = iCumulateHeight + control.Height + this.m_controlPadding;
                    } 
                }
            }
            // With the example above the panel height becomes 52; with no visible controls it is
            // firstTop plus 10.
            this.Height = iCumulateHeight + 10;
        }
    }
}
