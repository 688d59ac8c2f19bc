using System;
using System.Xml;
using System.Xml.XPath;
using System.Windows.Forms;
using System.IO;

using Com.MelsaTo.FormsFramework.GuiConfig;
using Com.MelsaTo.FormsFramework.Forms;

namespace Com.MelsaTo.FormsFramework.Utility.Feldhilfe
{
    /// <summary>
    /// Die Klasse bietet die Standardalgorithmen für die Feldhilfe.
    /// </summary>
    public abstract class FeldhilfeAbstract
    {
        private bool _suppressHelpRequest;

        /// <summary>
        /// Gibt an ob Feldhilfe angezeigt werden soll.
        /// </summary>
        public bool SuppressHelpRequest
        {
            get { return _suppressHelpRequest; }
            set { _suppressHelpRequest = value; }
        }

        private bool _initialized;

        /// <summary>
        /// Gibt an ob die Feldhilfe bereits im System verwendet wurde.
        /// </summary>
        public bool Initialized
        {
            get { return _initialized; }
            set { _initialized = value; }
        }

        private string _lastFile = "";
        private object _lastControl;

        /// <summary>
        /// Prüft ob schon ein Feldhilfecontrol existiert, wenn nein wird einmalig dieses gebildet.
        /// </summary>
        private Control _displayControl;
        /// <summary>
        /// In compact layout this is a popup owned here, created on first use and recreated after
        /// disposal. Otherwise it is the info center tab's browser, fetched on every access. If
        /// that tab is not found, the previously held control is returned unchanged.
        /// </summary>
        protected virtual Control DisplayControl
        {
            get
            {
                if (GuiConfigHelper.IsCompactLayout())
                {
                    if ((_displayControl == null) || (_displayControl.IsDisposed))
                    {
                        _displayControl = new FeldhilfePopup();
                    }
                }
                else
                {
                    InfoCenterFeldhilfe infoCenterFeldhilfe = Base.InfoCenterManager.GetTabPage(typeof(InfoCenterFeldhilfe)) as InfoCenterFeldhilfe;
                    if (infoCenterFeldhilfe != null)
                    {
                        _displayControl = infoCenterFeldhilfe.GetWebBrowser();
                    }
                }
                return _displayControl;
            }
        }

        /// <summary>
        /// Ermittelt den zugehörigen Wert zum spezifizierten Node im XPath Ausdruck.
        /// </summary>
        /// <param name="nodeName">Name des Knotens.</param>
        /// <param name="iterator">XPath Ausdruck.</param>
        /// <returns>Den zum Knoten gehörenden Wert, oder null.</returns>
        protected virtual string GetNodeValue(string nodeName, XPathNodeIterator iterator)
        {
            XPathNavigator node = null;

            string wert = null;

            // The node is looked up relative to the iterator's current node, so the caller must
            // have positioned the iterator first.
            node = iterator.Current.SelectSingleNode(nodeName);
            if (node != null)
            {
                wert = node.Value;
                if (wert != null)
                {
                    // The placeholders turn into HTML markup and entities, so the result is meant
                    // to be written raw, for example through WriteElement.
                    wert = wert.Replace("<newline>", "<br />");
                    wert = wert.Replace("<less>", "&lt;");
                    wert = wert.Replace("<greater>", "&gt;");
                }
            }

            return wert;
        }

        /// <summary>
        /// Schreibt, falls der übergebene Wert nicht leer ist, den angegebenen Elementnamen und den Wert in den XmlWriter.
        /// </summary>
        /// <param name="writer">XmlWriter.</param>
        /// <param name="elemName">Elementname.</param>
        /// <param name="value">Value.</param>
        protected virtual void WriteElement(System.Xml.XmlTextWriter writer, string elemName, string value)
        {
            // A null or empty value writes no element at all.
            if (!string.IsNullOrEmpty(value))
            {
                writer.WriteStartElement(elemName);
                // WriteRaw does not escape the value. It must already be well-formed markup, or
                // the output document is broken.
                writer.WriteRaw(value);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Zeigt die Datei im Feldhilfe-Control an.
        /// </summary>
        /// <param name="fileName">Dateiname (mit komplettem Pfad).</param>
        protected virtual void Show(string fileName)
        {
            // The file is remembered even when nothing is displayed, so ShowLastHelpRequested can
            // show it later.
            _lastFile = fileName;
            if ((DisplayControl != null) && (DisplayControl is WebBrowser) && (!DisplayControl.IsDisposed))
            {
                ((WebBrowser)DisplayControl).Url = new System.Uri(fileName);
            }
            else if ((DisplayControl != null) && (DisplayControl is FeldhilfePopup) && (!DisplayControl.IsDisposed) && (DisplayControl.Visible))
            {
                (_displayControl as FeldhilfePopup).Show(_lastFile);
            }
        }

        /// <summary>
        /// Zeigt die die zuletzt angewählte Feldhilfe bei Ansichtswechsel (Nur Compact Layout) an.
        /// </summary>
        public virtual void ShowLastHelpRequested()
        {
            // Runs only after Initialized has been set, while the last file still exists, and when
            // the held control is a popup. A disposed popup still passes the type test and is
            // recreated below.
            if (_initialized
                && File.Exists(_lastFile)
                && (_displayControl is FeldhilfePopup))
            {
                if ((_displayControl == null) || (_displayControl.IsDisposed))
                {
                    _displayControl = new FeldhilfePopup();
                }
                FeldhilfePopup popup = _displayControl as FeldhilfePopup;
                popup.Show(_lastFile);
                if (popup.WindowState == FormWindowState.Minimized)
                {
                    popup.WindowState = FormWindowState.Normal;
                }
            }
        }

        /// <summary>
        /// Merkt sich das Control, von dem die Feldhilfe angefordert wurde.
        /// </summary>
        /// <param name="sender">Null oder snderControl des Events.</param>
        public virtual void HelpRequested(object sender)
        {
            _lastControl = sender;
        }

        /// <summary>
        /// Setzt den Focus auf das Form des Control von dem die Anfrage kam (hohlt die Anwendung aus dem Menü nach vorne).
        /// </summary>
        private void FocusControl()
        {
            if (_lastControl != null
                && _lastControl is Control)
            {
                Control c = _lastControl as Control;
                c.FindForm().Focus();
                c.Focus();
            }
        }
    }
}
