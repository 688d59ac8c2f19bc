/*
 * Sends a client error record to the admin web service and retries by calling itself recursively
 * while the failure counts as retryable and the static m_errorCounter is within m_MaxRetry. Every
 * failure is logged and passed to Error before the retry decision.
 */
using Com.MelsaTo.FormsFramework;
using System;
using Com.MelsaTo.FrameworkCommon.WebService.Manager;
using Com.MelsaTo.WebService.AdminService;
using Com.MelsaTo.WebService;

namespace Com.MelsaTo.FormsFramework.WebService.Manager
{
    public class ErrorManager : ManagerBase
    {
        /// <summary>
        /// The as-cast yields null for any other service type, and the call on null then fails
        /// inside the try in createClientError and goes through the retry path.
        /// </summary>
        private static IAdminBaseService GetService()
        {
            return Com.MelsaTo.WebService.ServiceFactory.Instance().GetWebService(typeof(Com.MelsaTo.WebService.AdminService.IAdminBaseService)) as IAdminBaseService;
        }

        public static Com.MelsaTo.WebService.AdminService.ErrorDto createClientError(Com.MelsaTo.WebService.AdminService.ErrorDto error)
        {
            DaltedorTrace.WriteLineVerbose(typeof(ErrorManager), "Start createClientError Schreibe Client-Fehlermeldung. Versuch <" + (m_errorCounter + 1) + "> ");
            try
            {
                error = GetService().createClientError(error);
            }
            catch (System.Exception ex)
            {   // Fehler
                DaltedorTrace.WriteLineWarning(typeof(ErrorManager), "Fehler beim Schreiben der Client-Fehlermeldungen. Fehler: " + ex.Message);
                // Fehler anzeigen und Behandlung starten
                Error(ex);
                // With m_MaxRetry = 5 this allows seven attempts in all: counters 0 to 5 still
                // pass, and only the failure at 6 stops.
                if (ConnectionHelper.RetryException(ex) && m_errorCounter <= m_MaxRetry)
                {
                    // Raised before recursing so the nested call's trace shows the next attempt
                    // number.
                    m_errorCounter++;
                    error = createClientError(error);   // rekursiv weiter versuchen
                }
                else
                {
                    m_errorCounter = 0;
                }
            }
            // The innermost call already resets this, so each top-level call starts counting from
            // zero.
            m_errorCounter = 0;

            DaltedorTrace.WriteLineVerbose(typeof(ErrorManager), "Ende createClientError.");
            return error;
        }

    }
}
