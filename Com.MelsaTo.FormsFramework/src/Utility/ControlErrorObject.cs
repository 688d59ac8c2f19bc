using System.Windows.Forms;

namespace Com.MelsaTo.FormsFramework.Utility
{
    /// <summary>
    /// Einfaches Objekt, welches einem Property einen Fehlertext zuordnet.
    /// </summary>
    public class ControlErrorObject
    {
        /// <summary>
        /// Both values are fixed in the constructor; there are no setters.
        /// </summary>
        private string propertyName;

        /// <summary>
        /// Name des Properties
        /// </summary>
        public string PropertyName
        {
            get { return propertyName; }
        }

        private string errorText;

        /// <summary>
        /// Text, welcher in der Komponente angezeigt werden soll
        /// </summary>
        public string ErrorText
        {
            get { return errorText; }
        }

        /// <summary>
        /// Kontruktor für die Erzeugung einer Einheit zur Validierung von Forms
        /// </summary>
        /// <param name="propertyName">Name des Properties</param>
        /// <param name="errorText">entsprechender Fehlertext</param>
        public ControlErrorObject(string propertyName, string errorText)
        {
            this.propertyName = propertyName;
            this.errorText = errorText;
        }
    }
}
