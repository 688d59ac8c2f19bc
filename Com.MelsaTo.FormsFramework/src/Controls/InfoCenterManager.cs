/*
 * Forwards tab page, visibility and settings calls from anywhere in the program to one shared
 * IInfoContainer held in a static field.
 */
using System;
using Com.MelsaTo.FormsFramework.Forms;

namespace Com.MelsaTo.FormsFramework.Base
{
    /// <summary>
    /// Static pass-through to InfoContainer. InfoContainer must be set before any of these methods
    /// is called, or they throw NullReferenceException.
    /// </summary>
    public static class InfoCenterManager
    {
        /// <summary>
        /// One container serves the whole process, and setting InfoContainer again replaces it for
        /// all later calls.
        /// </summary>
        private static IInfoContainer m_infoContainer;

        /// <summary>
        /// Internal, so only this assembly can assign the container, while other code uses the
        /// public methods.
        /// </summary>
        internal static IInfoContainer InfoContainer
        {
            get { return InfoCenterManager.m_infoContainer; }
            set { InfoCenterManager.m_infoContainer = value; }
        }

        public static void AddTabPage(IDaltedorDockContent tabPage)
        {
            m_infoContainer.AddTabPage(tabPage);
        }

        /// <summary>
        /// Tab pages are removed and looked up by their type, not by instance.
        /// </summary>
        public static void RemoveTabPage(Type tabPageType)
        {
            m_infoContainer.RemoveTabPage(tabPageType);
        }

        public static IDaltedorDockContent GetTabPage(Type tabPageType)
        {
            return m_infoContainer.GetTabPage(tabPageType);
        }

        /// <summary>
        /// Passes to HideInfosIfAllHidden, so the container decides when nothing is left to show.
        /// </summary>
        public static void HideInfoCenterIfNoTab()
        {
            m_infoContainer.HideInfosIfAllHidden();
        }

        public static void HideInfoCenter()
        {
            m_infoContainer.HideInfoCenter();
        }

        public static void ShowInfoCenter()
        {
            m_infoContainer.ShowInfoCenter();
        }

        public static void LoadSettings()
        {
            m_infoContainer.LoadSettings();
        }

    }
}
