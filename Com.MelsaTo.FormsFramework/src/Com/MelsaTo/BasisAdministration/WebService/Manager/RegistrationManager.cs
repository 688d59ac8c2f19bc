/*
 * Wraps three ODM web service operations for plugins: listing the available plugins, registering
 * one, and activating it with a code. Every method follows one pattern. It logs the attempt and
 * calls the service from GetOdmService. On failure it logs the exception and reports it via
 * ManagerBase.Error, then either retries by calling itself or resets the counter and rethrows. The
 * retry count is the static ManagerBase.m_errorCounter, which is shared with the other managers in
 * this namespace, so each method returns it to 0 on both success and final failure. Null results
 * from the list and activation calls are logged as warnings and returned to the caller.
 */
using System;

using Com.MelsaTo.WebService;
using Com.MelsaTo.WebService.OdmService;
using Com.MelsaTo.FrameworkCommon.WebService.Manager;

namespace Com.MelsaTo.BasisAdministration.WebService.Manager
{
    /// <summary>
    /// Der RegistrationManager stellt Funktionen für die Registrierung und die Aktivierung von
    /// Plugins zur Verfügung.
    /// </summary>
    class RegistrationManager : ManagerBase
    {
        #region GetOdmService

        /// <summary>
        /// Gibt den ODM-Service zurück
        /// </summary>
        private static IOdmService GetOdmService()
        {
            // Resolved on each call, including each recursive retry, through the ServiceFactory
            // singleton and cast to the ODM interface.
            return (IOdmService)ServiceFactory.Instance().GetWebService(typeof(IOdmService));
        }

        #endregion

        #region GetPlugins - Holt die Auflistung aller verfügbaren Plugin-Produkte

        /// <summary>
        /// Holt die Auflistung aller verfügbaren Plugin-Produkte
        /// </summary>
        public static Plugin[] GetPlugins(string partnerNo)
        {
            // The logged attempt number is counter + 1, so a nested retry logs the incremented
            // value, for example 2 for the first retry.
            DaltedorTrace.WriteLineVerbose(typeof(TransactionOrderManager), "Holen der Plugins. Versuch <" + (ManagerBase.m_errorCounter + 1).ToString() + "> ");
            Plugin[] plugins = null;
            try
            {
                // The second argument is always passed as true here, and partnerNo is forwarded
                // unchanged.
                plugins = GetOdmService().getPlugins(partnerNo, true);
            }
            catch (Exception exception)
            {
                DaltedorTrace.WriteLineWarning(typeof(TransactionOrderManager), "Fehler beim Holen der Plugins. Fehler: " + exception.Message);
                ManagerBase.Error(exception);

                // A retry happens only for exceptions ConnectionHelper classifies as retryable,
                // and only while the counter is at most m_MaxRetry. Because of the <=, m_MaxRetry
                // = 5 allows retries at counter values 0 to 5, so there are up to seven calls in
                // total.
                if (ConnectionHelper.RetryException(exception) && (ManagerBase.m_errorCounter <= ManagerBase.m_MaxRetry))
                {
                    ManagerBase.m_errorCounter++;
                    // Called from inside the catch, so if the nested attempt finally rethrows, the
                    // exception leaves every enclosing level without being caught again.
                    plugins = RegistrationManager.GetPlugins(partnerNo);
                }
                else
                {
                    // Resetting before the throw makes the next operation, in this or another
                    // manager, start at attempt 1.
                    ManagerBase.m_errorCounter = 0;
                    throw;
                }
            }

            ManagerBase.m_errorCounter = 0;

            // An empty answer is not an error here, so the caller receives null and must handle
            // it.
            if (plugins == null)
            {
                DaltedorTrace.WriteLineWarning(typeof(TransactionOrderManager), "Keine Plugins vorhanden!");
            }
            return plugins;
        }

        #endregion

        #region Register - Registrieren eines Plugins

        /// <summary>
        /// Registrieren eines Plugins
        /// </summary>
        public static void Register(string partnerNo, string pluginName, ref RegistrationDetails registrationDto)
        {
            // Register returns nothing. The caller learns of a failure only through the rethrown
            // exception, once retries are used up or the exception is not retryable.
            DaltedorTrace.WriteLineVerbose(typeof(TransactionOrderManager), "Registrierung durchführen. Versuch <" + (ManagerBase.m_errorCounter + 1).ToString() + "> ");
            try
            {
                GetOdmService().register(partnerNo, pluginName, registrationDto);
            }
            catch (Exception exception)
            {
                DaltedorTrace.WriteLineWarning(typeof(TransactionOrderManager), "Fehler bei der Registrierung. Fehler: " + exception.Message);
                ManagerBase.Error(exception);

                if (ConnectionHelper.RetryException(exception) && (ManagerBase.m_errorCounter <= ManagerBase.m_MaxRetry))
                {
                    ManagerBase.m_errorCounter++;
                    // The ref parameter is forwarded so that every retry sends the same
                    // registrationDto variable, and this method never assigns to it.
                    RegistrationManager.Register(partnerNo, pluginName, ref registrationDto);
                }
                else
                {
                    ManagerBase.m_errorCounter = 0;
                    throw;
                }
            }

            ManagerBase.m_errorCounter = 0;
        }

        #endregion

        #region Activate - Aktvierung eines Plugins

        /// <summary>
        /// Aktvierung bzw. Bestätigung der E-Mail-Adresse eines Plugins
        /// </summary>
        public static LoginDetails Activate(string partnerNo, string activationCode)
        {
            DaltedorTrace.WriteLineVerbose(typeof(TransactionOrderManager), "Aktvierung durchführen. Versuch <" + (ManagerBase.m_errorCounter + 1).ToString() + "> ");
            LoginDetails pluginUserInfoDto = null;
            try
            {
                // On success the service's login details are returned. A null reply means
                // activation was not possible and is reported by the warning below rather than by
                // an exception.
                pluginUserInfoDto = GetOdmService().activate(partnerNo, activationCode);
            }
            catch (Exception exception)
            {
                DaltedorTrace.WriteLineWarning(typeof(TransactionOrderManager), "Fehler bei der Aktvierung. Fehler: " + exception.Message);
                ManagerBase.Error(exception);

                if (ConnectionHelper.RetryException(exception) && (ManagerBase.m_errorCounter <= ManagerBase.m_MaxRetry))
                {
                    ManagerBase.m_errorCounter++;
                    // Activation is retried with the same code and under the same counter limit as
                    // the other calls.
                    pluginUserInfoDto = RegistrationManager.Activate(partnerNo, activationCode);
                }
                else
                {
                    ManagerBase.m_errorCounter = 0;
                    throw;
                }
            }

            ManagerBase.m_errorCounter = 0;

            if (pluginUserInfoDto == null)
            {
                DaltedorTrace.WriteLineWarning(typeof(TransactionOrderManager), "Keine Aktivierung möglich!");
            }
            return pluginUserInfoDto;
        }
        #endregion
    } // End class RegistrationManager
} //  End namespace Com.MelsaTo.BasisAdministration.WebService.Manager
