using System.Windows.Forms;

namespace Com.MelsaTo.FormsFramework.Controls
{
    /// <summary>
    /// A plugin's tool strip, put above the dock panel while the plugin is active.
    /// </summary>
    public interface IMenuToolStrip
    {
        ToolStrip ToolStrip { get; }
        void ConfigureGui();
    }
}
