namespace Com.MelsaTo.FormsFramework.GuiConfig
{
    /// <summary>
    /// Farben welche im Programm verwendet werden.
    /// </summary>
    public class Colors
    {
        /// <summary>
        /// Farbe für den Symbolbereich einer Toolbar.
        /// </summary>
        private string m_toolbar;
        /// <summary>
        /// Kept separate from Menustrip and Statusstrip so each strip can be coloured on its own.
        /// </summary>
        public string Toolbar
        {
            get { return this.m_toolbar; }
            set { this.m_toolbar = value; }
        }

        /// <summary>
        /// Farbe für den Symbolbereich der Menustrip.
        /// </summary>
        private string m_menustrip;
        public string Menustrip
        {
            get { return this.m_menustrip; }
            set { this.m_menustrip = value; }
        }

        /// <summary>
        /// Farbe für den Symbolbereich der Statusstrip.
        /// </summary>
        private string m_statusstrip;
        public string Statusstrip
        {
            get { return this.m_statusstrip; }
            set { this.m_statusstrip = value; }
        }

        /// <summary>
        /// Farbe für den Content.
        /// </summary>
        private string m_content;
        public string Content
        {
            get { return this.m_content; }
            set { this.m_content = value; }
        }

        /// <summary>
        /// Farbe für das Groupbox.
        /// </summary>
        private string m_groupbox;
        public string Groupbox
        {
            get { return this.m_groupbox; }
            set { this.m_groupbox = value; }
        }
        
        /// <summary>
        /// Farbe für das Datagrid.
        /// </summary>
        private string m_datagrid;
        public string Datagrid
        {
            get { return this.m_datagrid; }
            set { this.m_datagrid = value; }
        }

        /// <summary>
        /// Farbe der Groupbox-Header-Texte
        /// </summary>
        private string m_groupBoxHeaderText;
        /// <summary>
        /// This colour is for header text, unlike Groupbox, which is for the box itself.
        /// </summary>
        public string GroupBoxHeaderText
        {
            get { return this.m_groupBoxHeaderText; }
            set { this.m_groupBoxHeaderText = value; }
        }
    }
}
