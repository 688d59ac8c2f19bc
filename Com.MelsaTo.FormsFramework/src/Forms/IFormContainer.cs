using System;
using System.Windows.Forms;

namespace Com.MelsaTo.FormsFramework.Forms
{
    /// <summary>
    /// The main window as plugins see it: shows, finds and hides contents per dock area (documents
    /// in the middle, navigation left, infos at the bottom, assistants auto-hidden right, tool
    /// boxes auto-hidden left) and carries the plugin's tool strip. One content per type is kept.
    /// </summary>
    public interface IFormContainer
    {
        IDaltedorDockContent GetContent(Type type);
        void ShowContent(IDaltedorDockContent content);
        void HideContent(IDaltedorDockContent content);
        void CloseContent(IDaltedorDockContent content);
        void HideContents();

        /// <summary>
        /// The content of that type in any area, or null.
        /// </summary>
        IDaltedorDockContent GetForm(Type type);

        /// <summary>
        /// Keeps a content without showing it; a second content of the same type throws.
        /// </summary>
        void AddForm(IDaltedorDockContent content);

        void ShowNavigation(IDaltedorDockContent content);
        IDaltedorDockContent GetNavigation(Type type);
        void HideNavigation(IDaltedorDockContent content);
        void HideNavigations();

        void ShowInfo(IDaltedorDockContent content);
        IDaltedorDockContent GetInfo(Type type);
        void HideInfo(IDaltedorDockContent content);
        void HideInfos();

        void ShowAssistant(IDaltedorDockContent content, Boolean isInitializing);
        IDaltedorDockContent GetAssistant(Type type);
        void HideAssistant(IDaltedorDockContent content);
        void HideAssistants();

        void ShowToolBox(IDaltedorDockContent content, Boolean isInitializing);
        IDaltedorDockContent GetToolBox(Type type);
        void HideToolBox(IDaltedorDockContent content);
        void HideToolBoxes();

        IDaltedorDockContent ActiveContent { get; }

        /// <summary>
        /// Puts the plugin's tool strip above the dock panel, with the transaction counter.
        /// </summary>
        void SetToolStrip(ToolStrip toolStrip);

        /// <summary>
        /// Puts the framework's own tool strip back.
        /// </summary>
        void SetDefaultToolStrip();

        /// <summary>
        /// Validates the active control of the window.
        /// </summary>
        Boolean Validate();

        /// <summary>
        /// Asks the server again for the active plugin's available transactions.
        /// </summary>
        void UpdateToolStripTransactionCounter();
    }
}
