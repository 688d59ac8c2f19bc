using System;
using WeifenLuo.WinFormsUI.Docking;

namespace Com.MelsaTo.FormsFramework.Forms
{
    /// <summary>
    /// The info center at the bottom of the main window: a dock content whose tab pages are dock
    /// contents themselves, one per type.
    /// </summary>
    public interface IInfoContainer : IDockContent
    {
        void AddTabPage(IDaltedorDockContent tabPage);
        void RemoveTabPage(Type type);

        /// <summary>
        /// The tab page of that type, or null.
        /// </summary>
        IDaltedorDockContent GetTabPage(Type type);

        /// <summary>
        /// Hides the info center when it has no tab page left that is not hidden.
        /// </summary>
        void HideInfosIfAllHidden();

        void HideInfoCenter();
        void ShowInfoCenter();

        /// <summary>
        /// Shows or hides the info center as the user config says for the active plugin.
        /// </summary>
        void LoadSettings();

        void ShowFirstTabPage();
    }
}
