/*
 * Static holders for images, the icon and two configuration file locations shared across the
 * application. Nothing is loaded here: each value is null until some caller assigns it, and every
 * reader sees the last assigned object.
 */
using System.Drawing;
using System.IO;

namespace Com.MelsaTo.FormsFramework.GuiConfig
{
    public class ResourceManager
    {
        /// <summary>
        /// applications icon
        /// </summary>
        private static Icon m_ApplicationIcon;

        /// <summary>
        /// applications login image
        /// </summary>
        private static Image m_LoginImage;

        /// <summary>
        /// applications splash image
        /// </summary>
        private static Image m_SplashImage;

        /// <summary>
        /// applications logo image
        /// </summary>
        private static Image m_Logo;

        /// <summary>
        /// applications menu background image
        /// </summary>
        private static Image m_MenuBackGroundImage;

        /// <summary>
        /// Holds only a path description; the file is not opened or checked for existence here.
        /// </summary>
        private static FileInfo m_ProductConfig;

        private static FileInfo m_GuiConfig;

        public static Image MenuBackGroundImage
        {
            get { return m_MenuBackGroundImage; }
            set { m_MenuBackGroundImage = value; }
        }

        public static FileInfo ProductConfig
        {
            get { return m_ProductConfig; }
            set { m_ProductConfig = value; }
        }

        public static FileInfo GuiConfig
        {
            get { return m_GuiConfig; }
            set { m_GuiConfig = value; }
        }

        /// <summary>
        /// Read by NewsTickerPopup for its window icon, and null if never assigned.
        /// </summary>
        public static Icon ApplicationIcon
        {
            get { return m_ApplicationIcon; }
            set { m_ApplicationIcon = value; }
        }

        public static Image LoginImage
        {
            get { return m_LoginImage; }
            set { m_LoginImage = value; }
        }

        public static Image SplashImage
        {
            get { return m_SplashImage; }
            set { m_SplashImage = value; }
        }

        public static Image Logo
        {
            get { return m_Logo; }
            set { m_Logo = value; }
        }
    }
}
