/*
 * Static facade that forwards every main menu addition and removal to one shared IMainMenu. Each
 * public method dereferences the field directly, so the internal Menu property must be assigned
 * before any of them is called; otherwise the call ends in a NullReferenceException.
 */
using System.Drawing;
using System;

namespace Com.MelsaTo.FormsFramework.Base
{
    public static class MainMenuManager
    {
        /// <summary>
        /// Starts null, and only the Menu setter in this class assigns it.
        /// </summary>
        private static IMainMenu m_Menu = null;
        
        internal static IMainMenu Menu
        {
            get { return m_Menu; }
            set { m_Menu = value; }
        }

        public static void AddMainMenuEntry(string menuTitle, Image titleImage, EventHandler handler, Type pluginType)
        {
            m_Menu.AddMenuEntry(menuTitle, titleImage, handler, pluginType);
        }

        public static void AddMainMenuSubEntry(string menuTitle, string subMenuTitle, Image titleImage, EventHandler handler, Type pluginType)
        {
            m_Menu.AddSubMenuEntry(menuTitle, subMenuTitle, titleImage, handler, pluginType);
        }

        /// <summary>
        /// Same as the overload above, but also passes the enabled flag through.
        /// </summary>
        public static void AddMainMenuSubEntry(string menuTitle, string subMenuTitle, Image titleImage, EventHandler handler, Type pluginType, bool enabled)
        {
            m_Menu.AddSubMenuEntry(menuTitle, subMenuTitle, titleImage, handler, pluginType, enabled);
        }

        public static void AddMainMenuSubEntryCollapsible(string menuTitle, string subMenuTitle, Image titleImage, EventHandler handler, System.Collections.Generic.List<MainMenuEntryCollapsed> entries, Type pluginType)
        {
            // The list of collapsed entries is passed through unchanged, together with the handler
            // for the sub-entry itself.
            m_Menu.AddSubEntryCollapsible(menuTitle, subMenuTitle, titleImage, handler, entries, pluginType);
        }

        public static void RemoveMainMenuEntry(string menuTitle)
        {
            m_Menu.RemoveMenuEntry(menuTitle);
        }

        public static void RemoveMainMenuSubEntry(string menuTitle, string subMenuTitle) 
        {
            m_Menu.RemoveSubMenuEntry(menuTitle, subMenuTitle);
        }

    }
}
