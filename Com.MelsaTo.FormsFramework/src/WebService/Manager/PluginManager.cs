/*
 * Reads the plugin transactions for one plugin from the admin web service and retries recursively
 * on errors that ConnectionHelper.RetryException accepts. The retry count lives in the static
 * m_errorCounter inherited from ManagerBase, and other managers share it. When the error is not
 * retryable or the retries run out, null is returned instead of an exception.
 */
using System;
using Com.MelsaTo.FormsFramework.Constants;
using Com.MelsaTo.FormsFramework.Exceptions;
using Com.MelsaTo.FormsFramework.Forms;
using Com.MelsaTo.FormsFramework.Utility;
using Com.MelsaTo.WebService;
using Com.MelsaTo.WebService.AdminService;
using Com.MelsaTo.FrameworkCommon.WebService.Manager;

namespace Com.MelsaTo.FormsFramework.WebService.Manager
{
    /// <summary>
    /// Manager mit dem die Schnittstelle zu den PlugIn-Auswertungen erzeugt wird
    /// </summary>
    class PluginManager : ManagerBase
    {
        #region private
        private static IAdminBaseService GetAdminService()
        {
            return (IAdminBaseService)ServiceFactory.Instance().GetWebService(typeof(IAdminBaseService));
        }
        #endregion

        #region public
        /// <summary>
        /// Liest alle PlugIn-Auswertungen für geegebenes Plugin
        /// </summary>
        /// <param name="pluginId">die PluginID</param>
        public static PluginTransactionDto GetPluginTransaction(string pluginId)
        {
            DaltedorTrace.WriteLineVerbose(typeof(PluginManager), "Lese Plugin-Transaktionen. Versuch <" + (ManagerBase.m_errorCounter + 1) + "> ");

            PluginTransactionDto list = null;
            try
            {
                list = GetAdminService().getPluginTransaction(pluginId);
            }
            catch (Exception e)
            {
                DaltedorTrace.WriteLineWarning(typeof(PluginManager), "Fehler beim Lesen der Plugin-Transaktionen. Fehler: " + e.Message);
                ManagerBase.Error(e);

                // Each failed attempt with m_errorCounter at or below m_MaxRetry adds one more
                // call, so with m_MaxRetry = 3 up to five calls are made.
                if (ConnectionHelper.RetryException(e)
                    && m_errorCounter <= m_MaxRetry)
                {
                    m_errorCounter++;
                    list = GetPluginTransaction(pluginId);
                }
                else
                {
                    m_errorCounter = 0;
                    // Null here looks the same to callers as a null answer from the service.
                    list = null;
                }
            }
            // This also runs as each nested retry returns, so the shared counter is back at 0 for
            // the next manager call.
            m_errorCounter = 0;
            return list;
        }
        #endregion
    }
}
