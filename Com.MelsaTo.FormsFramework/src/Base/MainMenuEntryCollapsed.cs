/*
 * Holds the sub-menu title, image and click handler for one entry inside a collapsible main menu
 * sub-entry.
 */
using System;
using System.Drawing;

namespace Com.MelsaTo.FormsFramework.Base
{
    public class MainMenuEntryCollapsed
    {

        #region Eigenschaften
        public String SubMenuTitle { get; set; }
        public Image TitleImage { get; set; }
        public EventHandler Handler { get; set; }
        #endregion
    }
}
