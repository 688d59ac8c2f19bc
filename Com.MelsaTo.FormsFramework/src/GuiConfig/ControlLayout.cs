using System.Windows.Forms;

namespace Com.MelsaTo.FormsFramework.GuiConfig
{
    /// <summary>
    /// Die Klasse wird für das Laden der ControlLayout von der Config-Datei benutzt.
    /// </summary>
    public class ControlLayout
    {
        /// <summary>
        /// Das FlatStyle, das für die Control verwendet wird.
        /// </summary> 
        private FlatStyle m_flatStyle = FlatStyle.Standard;
        /// <summary>
        /// Standard applies when the configuration does not set a value.
        /// </summary>
        public FlatStyle FlatStyle
        {
            get { return this.m_flatStyle; }
            set { this.m_flatStyle = value; }
        }

        /// <summary>
        /// Der BorderStyle, der für die Control verwendet wird.
        /// </summary>
        private BorderStyle m_borderStyleTextBox;
        /// <summary>
        /// Has no explicit default, so it holds the enum's zero value, BorderStyle.None, unless the
        /// configuration sets it.
        /// </summary>
        public BorderStyle BorderStyleTextBox
        {
            get { return this.m_borderStyleTextBox; }
            set { this.m_borderStyleTextBox = value; }
        }
    }
}
