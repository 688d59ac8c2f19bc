/*
 * Keeps a registry of field-help instances keyed by runtime type name, plus one active instance.
 * ActivateFeldhife switches the active instance to a registered one, and DeactivateFeldhife asks
 * the active one to write its empty page and then clears it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.Xml.XPath;

using Com.MelsaTo.FormsFramework.Utility.Feldhilfe;
using Com.MelsaTo.FormsFramework.GuiConfig;
using Com.MelsaTo.FormsFramework.Forms;

namespace Com.MelsaTo.FormsFramework.Utility.Feldhilfe
{
    /// <summary>
    /// Dies ist die Managerklasse für die Feldhilfe. Sie verwaltet die Liste der bekannten Feldhilfen.
    /// </summary>
    public static class FeldhilfeManager
    {
        /// <summary>
        /// Null means no active help, but the getter then creates a default Feldhilfe, so
        /// deactivation lasts only until the next read.
        /// </summary>
        private static IFeldhilfe m_feldHilfe = null;

        /// <summary>
        /// Liefert die aktive Feldhilfe.
        /// </summary>
        public static IFeldhilfe FeldHilfe
        {
            get 
            {
                if (m_feldHilfe == null)
                {
                    m_feldHilfe = new Feldhilfe();
                }
                return m_feldHilfe;
            }
        }

        public static void AddFeldhilfe(IFeldhilfe feldhilfe)
        {
            // The key is the full runtime type name, so registering another instance of the same
            // type replaces the earlier one.
            if (_feldhilfeHt.ContainsKey(feldhilfe.GetType().ToString()))
            {
                _feldhilfeHt.Remove(feldhilfe.GetType().ToString());
            }
            _feldhilfeHt.Add(feldhilfe.GetType().ToString(), feldhilfe);
        }

        public static void ActivateFeldhife(Type feldhilfeType)
        {
            IFeldhilfe feldhilfe = null;
            // The exact runtime type must be passed here; a base type or interface yields a
            // different key, and the active help becomes null.
            if (_feldhilfeHt.ContainsKey(feldhilfeType.ToString()))
            {
                feldhilfe = _feldhilfeHt[feldhilfeType.ToString()] as IFeldhilfe;
                feldhilfe.SuppressHelpRequest = false;
            }
            // Ist der Typ nicht bekannt, wird die aktive Feldhilfe auf null gesetzt.
            m_feldHilfe = feldhilfe;
        }

        public static void DeactivateFeldhife()
        {
            if (m_feldHilfe != null)
            {
                m_feldHilfe.WriteEmptyPage();
            }
            m_feldHilfe = null;
        }

        /// <summary>
        /// Static initializers run before any static member is used, so this table is ready
        /// although it is declared last.
        /// </summary>
        private static Hashtable _feldhilfeHt = new Hashtable();
    }
}
