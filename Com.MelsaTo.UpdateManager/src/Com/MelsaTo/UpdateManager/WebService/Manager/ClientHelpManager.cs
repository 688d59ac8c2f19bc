/*
 * Fetches a plugin's help file and asks whether a newer help version exists, both through the
 * IUpdateService proxy obtained from ServiceFactory. Each public method calls the service. On an
 * exception it traces a warning and passes the exception to the inherited Error. When
 * ConnectionHelper.RetryException accepts the exception, the method calls itself again. The
 * attempt count is kept in m_errorCounter, a static field inherited from ManagerBase, so the other
 * ManagerBase subclasses share it. It is reset to 0 both on success and before the final rethrow.
 */
using System;
using Com.MelsaTo.WebService;
using Com.MelsaTo.WebService.UpdateService;
using Com.MelsaTo.FrameworkCommon.WebService.Manager;

namespace Com.MelsaTo.UpdateManager.WebService.Manager
{
    /// <summary>
    /// Class for help handling.
    /// </summary>
    public class ClientHelpManager : ManagerBase
    {
        /// <summary>
        /// Looks the proxy up on every call instead of keeping it, so each retry goes through
        /// ServiceFactory again.
        /// </summary>
        private static IUpdateService GetUpdateService()
        {
            return (IUpdateService)ServiceFactory.Instance().GetWebService(typeof(IUpdateService));
        }

        /// <summary>
        /// Load current help for client module from server.
        /// </summary>
        ///<param name="pluginId">Plugin id</param>
        ///<param name="twoLetterISOLanguageName">Two letter ios language name (c.E. "de")</param>
        ///<param name="isCompact">Compact mode</param>
        /// <returns>Help file data</returns>
        public static ClientHelpPluginDto GetClientHelp(string pluginId, string twoLetterISOLanguageName, bool isCompact)
        {
            DaltedorTrace.WriteLineVerbose(typeof(ClientHelpManager), "Lese Hilfe von Server. Versuch <" + (m_errorCounter + 1) + "> ");

            ClientHelpPluginDto clientHelp = null;

            try
            {
                clientHelp = GetUpdateService().getClientHelp(pluginId, twoLetterISOLanguageName, isCompact);
            }
            catch (Exception ex)
            {
                DaltedorTrace.WriteLineWarning(typeof(ClientHelpManager), "Fehler beim Lesen der Hilfe vom Server! Fehler: " + ex.Message);
                Error(ex);

                // With m_MaxRetry 5, the counter climbs 0 to 6 over six failures. The seventh
                // failure sees 6 > 5 and rethrows, so at most m_MaxRetry + 2 calls are made. An
                // error that RetryException rejects is rethrown at once.
                if (ConnectionHelper.RetryException(ex) && m_errorCounter <= m_MaxRetry)
                {
                    m_errorCounter++;
                    // The retry runs inside this catch block. If it finally fails, its rethrow
                    // passes straight out through this frame, because an exception raised in a
                    // catch block is not caught by the same try.
                    clientHelp = GetClientHelp(pluginId, twoLetterISOLanguageName, isCompact);
                }
                else
                {
                    m_errorCounter = 0;
                    // throw; keeps the original stack trace. The counter is cleared first so the
                    // next call starts counting from the beginning.
                    throw;
                }
            }

            // Every frame of a successful retry chain passes here, so the shared counter is back
            // at 0 before the result reaches the caller.
            m_errorCounter = 0;
            return clientHelp;
        }

        /// <summary>Prüft auf neue Version der Hilfe auf Server</summary>
        ///<param name="pluginId">Plugin id</param>
        ///<param name="clientHelpVersion">Aktuelle Version der Hilfe auf dem Rechner</param>
        ///<param name="twoLetterISOLanguageName">Two letter ios language name (c.E. "de")</param>
        ///<param name="isCompact">Compact mode</param>
        public static bool IsNewClientHelpAvailable(string pluginId, long clientHelpVersion, string twoLetterISOLanguageName, bool isCompact)
        {
            DaltedorTrace.WriteLineVerbose(typeof(ClientHelpManager), "Pruefung auf neue Version der Hilfe auf Server. Versuch <" + (m_errorCounter + 1) + "> ");

            bool clientHelpAvailable = false;

            try
            {
                clientHelpAvailable = GetUpdateService().isNewClientHelpAvailable(pluginId, clientHelpVersion, twoLetterISOLanguageName, isCompact);
            }
            catch (Exception ex)
            {
                DaltedorTrace.WriteLineWarning(typeof(ClientHelpManager), "Fehler bei Pruefung auf neue Version der Hilfe auf Server. Fehler: " + ex.Message);
                Error(ex);

                // Same retry rule and worked count as in GetClientHelp.
                if (ConnectionHelper.RetryException(ex) && m_errorCounter <= m_MaxRetry)
                {
                    m_errorCounter++;
                    clientHelpAvailable = IsNewClientHelpAvailable(pluginId, clientHelpVersion, twoLetterISOLanguageName, isCompact);
                }
                else
                {
                    m_errorCounter = 0;
                    throw;
                }
            }

            m_errorCounter = 0;
            return clientHelpAvailable;
        }
    }
}
