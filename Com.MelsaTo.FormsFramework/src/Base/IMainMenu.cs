using System;
using System.Collections.Generic;
using System.Drawing;
using WeifenLuo.WinFormsUI.Docking;

namespace Com.MelsaTo.FormsFramework.Base
{
    /// <summary>
    /// The main menu on the left of the main window: entries (groups) with sub entries, each with
    /// an image and a click handler, and the plugin type that becomes active on a click. Entries
    /// and sub entries are found by their titles.
    /// </summary>
    public interface IMainMenu : IDockContent
    {
        void AddMenuEntry(string menuTitle, Image titleImage, EventHandler handler, Type pluginType);
        void AddSubMenuEntry(string menuTitle, string subMenuTitle, Image titleImage, EventHandler handler, Type pluginType);
        void AddSubMenuEntry(string menuTitle, string subMenuTitle, Image titleImage, EventHandler handler, Type pluginType, bool enabled);

        /// <summary>
        /// A sub entry that opens and closes the list of entries under it when clicked.
        /// </summary>
        void AddSubEntryCollapsible(string menuTitle, string subMenuTitle, Image titleImage, EventHandler handler, List<MainMenuEntryCollapsed> entries, Type pluginType);

        void RemoveMenuEntry(string menuTitle);
        void RemoveSubMenuEntry(string menuTitle, string subMenuTitle);

        /// <summary>
        /// Takes clicks again; the menu refuses them while a click is being handled.
        /// </summary>
        void EnableMenu();
    }
}
