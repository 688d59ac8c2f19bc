/*
 * Static helper around one MenuStrip, the top menu bar. It must be assigned through TopMenuStrip
 * before SetVisible, AddMenuItems or AddMenuEntry are called. Plugin items carry the owning plugin
 * id in Tag, and ClearPluginMenuItems hides items tagged for other plugins when the active plugin
 * changes. WriteConfig and ReadConfig persist the checked state of the active plugin's
 * CheckOnClick items to menuConfig.bin in that plugin's resource folder, keyed by item name.
 * ItemChecked looks a state up in the table that ReadConfig returns.
 */
using System;
using System.Collections.Generic;
using Com.MelsaTo.FormsFramework.Base.Plugin;
using Com.MelsaTo.FrameworkCommon.Constants;
using System.Collections;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using System.Text;
using Com.MelsaTo.FormsFramework.Forms.Video;

namespace Com.MelsaTo.FormsFramework.Base.TopMenu
{
    public class TopMenuManager
    {
        #region Felder

        private static MenuStrip m_topMenuStrip;
        private static VideoPopup m_videoPopup;

        #endregion 
        #region Eigenschaften

        internal static MenuStrip TopMenuStrip
        {
            get { return m_topMenuStrip; }
            set { m_topMenuStrip = value; }
        }

        #endregion
        #region Methoden

        /// <summary>
        /// setzt die Sichtbarkeit von MenüTopItems ind er Topmenü-Leiste 
        /// </summary>
        /// <param name="visible"></param>
        public static void SetVisible(string menuName, bool visible)
        {
            // Only top-level items are searched. Every item whose Name matches exactly is changed,
            // not just the first, and an unknown name changes nothing.
            foreach (ToolStripItem item in m_topMenuStrip.Items)
            {
                if (item is ToolStripMenuItem)
                {
                    ToolStripMenuItem menuItem = (item) as ToolStripMenuItem;
                    if (menuItem != null && menuItem.Name.Equals(menuName))
                    {
                        menuItem.Visible = visible;
                        m_topMenuStrip.Refresh();
                    }
                }
            }
        }


        /// <summary>
        /// fügt ToolStripMenuItems einem TopItem der Topmenü-Leiste hinzu
        /// </summary>
        /// <param name="dropDownItems"></param>
        /// <param name="menuName"></param>
        public static void AddMenuItems(List<ToolStripItem> dropDownItems, string menuName)
        {
            foreach (ToolStripItem item in m_topMenuStrip.Items)
            {
                if (item is ToolStripMenuItem)
                {
                    ToolStripMenuItem menuItem = (item) as ToolStripMenuItem;
                    if (menuItem != null && menuItem.Name.Equals(menuName))
                    {
                        // The items are added to each top-level item with a matching name.
                        menuItem.DropDownItems.AddRange(dropDownItems.ToArray());
                        m_topMenuStrip.Refresh();
                    }
                }
            }
        }

        public static void AddMenuEntry(ToolStripItem menuEntry)
        {
            m_topMenuStrip.Items.Add(menuEntry);
            m_topMenuStrip.Refresh();
        }

        /// <summary>
        /// Löscht die ToolStripItems aus der Toolleiste, die außerhalb des aktiven Plugins liegen
        /// </summary>
        public static void ClearPluginMenuItems()
        {
            // Items are collected here and removed after the loop, because the Items collection
            // cannot change while it is being enumerated.
            List<ToolStripItem> removeDropDownItems = new List<ToolStripItem>();
            if (m_topMenuStrip != null)
            {
                foreach (ToolStripItem item in m_topMenuStrip.Items)
                {
                    if (item is ToolStripMenuItem)
                    {
                        ToolStripMenuItem menuItem = (item) as ToolStripMenuItem;
                        // Top-level items without a non-empty string tag are shared by all plugins
                        // and stay in place.
                        if (menuItem.Tag != null && menuItem.Tag is string && !String.IsNullOrEmpty(menuItem.Tag as string))
                        {
                            string pluginId = menuItem.Tag as string;
                            // Needs a non-null ActivePlugin; PluginLoader assigns it before this
                            // runs.
                            if (!PluginLoader.ActivePlugin.PluginId.Equals(pluginId))
                            {
                                menuItem.Visible = false;
                                removeDropDownItems.Add(menuItem);
                            }
                        }
                        // Only one level of drop-down items is checked, and this runs even when
                        // the parent item is kept. Foreign nested items are hidden and queued as
                        // well.
                        foreach (ToolStripItem dropDownItem in menuItem.DropDownItems)
                        {
                            if (dropDownItem.Tag != null && dropDownItem.Tag is string)
                            {
                                string pluginId = dropDownItem.Tag as string;
                                if (!PluginLoader.ActivePlugin.PluginId.Equals(pluginId))
                                {
                                    dropDownItem.Visible = false;
                                    removeDropDownItems.Add(dropDownItem);
                                }
                            }
                        }
                    }
                }
                foreach (ToolStripItem item in removeDropDownItems)
                {
                    m_topMenuStrip.Items.Remove(item);
                }
                m_topMenuStrip.Refresh();
            }
        }

        /// <summary>
        /// Schreibt die Cofigurationen der Menüleiste in eine Datei
        /// </summary>
        public static void WriteConfig(List<ToolStripItem> menuList)
        {
            // A null or empty list writes nothing and keeps any existing file.
            if (menuList != null && menuList.Count > 0)
            {
                Hashtable htCheckedMenu = new Hashtable();
                // Only items tagged with the active plugin's id and with CheckOnClick set end up
                // in the table.
                FillToolStripMenuItemHashtable(htCheckedMenu, menuList);
                //  Wegschreiben der Konfiguration des TopMenu im GUI
                using (Stream stream = new FileStream(Path.Combine(Path.Combine(ApplicationConstants.m_ApplicationResources,
                                                     Base.PluginLoader.ActivePlugin.PluginId), "menuConfig.bin"),
                                         FileMode.Create,
                                         FileAccess.Write, FileShare.None))
                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    // The layout is an Int32 count followed by pairs of a length-prefixed UTF-8
                    // name and a one-byte bool; ReadConfig reads back in the same order.
                    // FileMode.Create truncates any older file. The folder is the one
                    // PluginAbstract.Register creates for the plugin id.
                    writer.Write(htCheckedMenu.Count);
                    foreach (DictionaryEntry entry in htCheckedMenu)
                    {
                        writer.Write(Convert.ToString(entry.Key));
                        writer.Write((bool)entry.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Liest die Cofigurationen der Menüleiste aus einer Datei
        /// </summary>
        public static Hashtable ReadConfig()
        {

            // Any failure, such as a missing or truncated file, leaves an empty table, including
            // the entries read before the error.
            Hashtable htCheckedMenu = new Hashtable();
            //  Lesen der Konfiguration des TopMenu im GUI

            try
            {
                using (Stream stream = new FileStream(Path.Combine(Path.Combine(ApplicationConstants.m_ApplicationResources,
                                        Base.PluginLoader.ActivePlugin.PluginId), "menuConfig.bin"),
                                        FileMode.Open,
                                        FileAccess.Read, FileShare.Read))
                using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
                {
                    int count = reader.ReadInt32();
                    for (int i = 0; i < count; i++)
                    {
                        string name = reader.ReadString();
                        bool isChecked = reader.ReadBoolean();
                        // The indexer is used, so a repeated name keeps its last value.
                        htCheckedMenu[name] = isChecked;
                    }
                }
            }
            catch
            {
                htCheckedMenu.Clear();
            }
            return htCheckedMenu;
        }

        /// <summary>
        /// Durchläuft rekursiv die einzelnen Menüpunkte und fügt jedes ToolStripMenuItem als einen Eintrag
        /// in der übergebene Hashtable ein
        /// </summary>
        /// <param name="ht"></param>
        /// <param name="menuList"></param>
        public static Hashtable FillToolStripMenuItemHashtable(Hashtable ht, List<ToolStripItem> menuList)
        {


            // Recursion only descends into items tagged with the active plugin id, so nested items
            // also need that tag to be saved.
            foreach (ToolStripItem menuItem in menuList)
            {
                if (menuItem.Tag != null && menuItem.Tag is string)
                {
                    string pluginid = menuItem.Tag as string;
                    if (PluginLoader.ActivePlugin.PluginId.Equals(pluginid) &&
                        menuItem is ToolStripMenuItem)
                    {
                        ToolStripMenuItem topMenuItem = menuItem as ToolStripMenuItem;
                        // The first occurrence of a name wins. Items without CheckOnClick are not
                        // stored, but their sub-items are still visited.
                        if (!ht.ContainsKey(topMenuItem.Name) && topMenuItem.CheckOnClick)
                            ht.Add(topMenuItem.Name, topMenuItem.Checked);

                        if (topMenuItem.HasDropDownItems)
                        {
                            List<ToolStripItem> subMenuItems = new List<ToolStripItem>();
                            foreach (ToolStripItem subItem in topMenuItem.DropDownItems)
                            {
                                subMenuItems.Add(subItem);
                            }

                            // The same table is passed down and returned, so the reassignment
                            // keeps the same object.
                            ht = FillToolStripMenuItemHashtable(ht, subMenuItems);
                        }
                    }
                }
            }
            return ht;
         
        }

        /// <summary>
        /// Prüft, ob ein Item der übergebenen Hashtable als checked gesetzt ist
        /// </summary>
        /// <param name="ht"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        public static bool ItemChecked(Hashtable ht, ToolStripMenuItem item)
        {
            bool retVal = false;
            try
            {
                // A name that is missing from the table gives null, and a value that is not a bool
                // is treated as unchecked.
                object o = ht[item.Name];
                if (o is bool)
                {
                    retVal = (bool)o;
                }
            }
            catch
            {
                // A null table or item, or a null name, ends up here and gives false.
                retVal = false;
            }
            return retVal;
        }
        #endregion
    }

}
