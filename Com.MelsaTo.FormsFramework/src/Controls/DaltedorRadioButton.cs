/*
 * Radio button that carries a string Value for callers to read and, when
 * GuiConfigHelper.UseGuiConfig is set, takes its FlatStyle from the configured control layout at
 * construction.
 */
using System.Windows.Forms;
using Com.MelsaTo.FormsFramework.GuiConfig;

namespace Com.MelsaTo.FormsFramework.Controls
{
    public class DaltedorRadioButton : RadioButton
    {
        private string m_value;

        /// <summary>
        /// Der vom Radiobutton zu liefernde Wert.
        /// </summary>
        public string Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        public DaltedorRadioButton()
        {
            if (GuiConfigHelper.UseGuiConfig)
            {
                this.FlatStyle = (System.Windows.Forms.FlatStyle)GuiConfigHelper.GetControlLayout(GuiConfigHelper.ControlLayout.flatStyle);
            }
        }
    }
}
