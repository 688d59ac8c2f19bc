/*
 * Default field help: it inherits the shared logic from FeldhilfeAbstract, but both of its own
 * methods do nothing.
 */
using System.Windows.Forms;
using System.Xml.XPath;

using Com.MelsaTo.FormsFramework.GuiConfig;
using Com.MelsaTo.FormsFramework.Forms;

namespace Com.MelsaTo.FormsFramework.Utility.Feldhilfe
{
    internal class Feldhilfe : FeldhilfeAbstract, IFeldhilfe
    {
        /// <summary>
        /// Because this uses new rather than override, a call through the base type still runs the
        /// base version and stores the sender.
        /// </summary>
        public new void HelpRequested(object sender)
        {
        }

        public void WriteEmptyPage()
        {
        }
    }
}
