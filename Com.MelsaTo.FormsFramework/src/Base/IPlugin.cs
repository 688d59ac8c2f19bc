using System;

namespace Com.MelsaTo.FormsFramework.Base
{
    /// <summary>
    /// A plugin as the loader and the main window see it. PluginLoader fills the identity and the
    /// licence data, registers the plugin with the main window and switches its tool strip, top
    /// menu, info tab and news ticker in when one of its documents becomes active.
    /// </summary>
    public interface IPlugin
    {
        string PluginId { get; set; }
        string PluginName { get; set; }
        string PluginVersion { get; set; }

        /// <summary>
        /// From the licence: 1 and 2 are billed per transaction (the counter shows), 0 is not.
        /// </summary>
        Int32 InvoiceType { get; set; }
        Boolean DemoMode { get; set; }
        String[] ModuleList { get; set; }

        string AssemblyFileName { get; set; }
        string AssemblyPath { get; set; }
        string ReleaseInfoFile { get; set; }

        bool IsInfoCenterVisible { get; }

        void Register(Forms.IFormContainer container);
        void Unregister();
        void CreateToolStrip(Forms.IFormContainer container);
        void CreateTopMenuEntries();
        void ShowDefaultInfoCenterTab();
        void StartNewsTicker();
    }
}
