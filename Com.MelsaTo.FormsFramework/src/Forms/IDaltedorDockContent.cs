using WeifenLuo.WinFormsUI.Docking;

namespace Com.MelsaTo.FormsFramework.Forms
{
    /// <summary>
    /// A window the main window places in its dock panel: document, navigation, info, assistant or
    /// tool box. Every content of the panel implements it.
    /// </summary>
    public interface IDaltedorDockContent : IDockContent
    {
        /// <summary>
        /// Called when the content becomes the active document.
        /// </summary>
        void ActivateDocument();
    }
}
