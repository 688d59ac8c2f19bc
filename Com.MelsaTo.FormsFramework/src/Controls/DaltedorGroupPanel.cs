using System.Windows.Forms;
using System.Drawing;

namespace Com.MelsaTo.FormsFramework.Controls
{
  /// <summary>
  /// Implementierung eines neues GroupBoxen-Steuerelements,
  /// welches sich selbstständig anordnet in der vertikalen Richtung.
  /// </summary>
  public class DaltedorGroupPanel : GroupBox
  {
    /// <summary>
    /// Position vom linken Rand
    /// </summary>
    private int m_Left = 5;

    /// <summary>
    /// Abstand zwischen den Zeilen
    /// </summary>
    private int m_controlPadding = 2;

    /// <summary>
    /// Standardkonstruktor
    /// </summary>
    public DaltedorGroupPanel()
      : base()
    {
      if (Com.MelsaTo.FormsFramework.GuiConfig.GuiConfigHelper.UseGuiConfig)
      {
        this.BackColor = Com.MelsaTo.FormsFramework.GuiConfig.GuiConfigHelper.GetColor(Com.MelsaTo.FormsFramework.GuiConfig.GuiConfigHelper.Colors.groupbox);
      }
      this.Width = 310;

      this.ForeColor = Color.FromArgb(0, 70, 213);
    }
    #region Overridden Methods
    /// <summary>
    /// Zeichnet das GroupBox Steuerelement neu.
    /// </summary>
    /// <param name="e">The <see cref="PaintEventArgs"/> instance containing the event data.</param>
    protected override void OnPaint(PaintEventArgs e)
    {
      //Umrandung an der oberen Linie txwischen Anzeigetext und Rahmen
      if (Parent != null)
      {
        // A 6-pixel band in the parent's colour is painted before the frame. It hides the frame
        // line between the caption and the border.
        Brush b = new SolidBrush(Parent.BackColor);
        e.Graphics.FillRectangle(b, new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, 6));
        b.Dispose();
      }
      base.OnPaint(e);
      //Neue Anordnung der untergeordneten Controls
      DrawGroupBoxItems();
    }


    #endregion Overridden Methods

    #region Private Methods
    /// <summary>
    /// Legt die Positionen der untergeordneten Steuerelemente fest.
    /// </summary>
    protected void DrawGroupBoxItems()
    {
      // The first row's top: 20 leaves room for the caption, 15 is used without one.
      int firstTop = 20;
      if (string.IsNullOrEmpty(this.Text))
      {
        firstTop = 15;
      }
      int currentTop = firstTop;
      // Visible children are stacked in Controls order at x = 5, two pixels apart. Hidden ones
      // take no space.
      foreach (Control item in Controls)
      {
        if (item.Visible)
        {
          // ForeColor is inherited by child controls, so they would otherwise take the blue of the
          // box.
          item.ForeColor = SystemColors.ControlText;
          Point itemLocation = item.Location;
          itemLocation.X = m_Left;
          itemLocation.Y = currentTop;
          item.Location = itemLocation;

          currentTop += item.Height + m_controlPadding;
        }
      }
      // Two 20-pixel controls under a caption sit at 20 and 42. currentTop ends at 64, so the
      // height is 74. This runs on every paint.
      this.Height = currentTop + 10;
    }

    #endregion Private Methods
  }
}
