/*
 * Wraps two admin web service calls: fetching a plugin's price list and placing a transaction
 * order. Both follow the same pattern as the other managers here. They log the attempt and call
 * the service from GetAdminService. On an exception they log it and pass it to ManagerBase.Error.
 * They then retry recursively while ConnectionHelper allows it and the shared static counter is
 * within ManagerBase.m_MaxRetry, or otherwise reset the counter and rethrow. Every exit resets
 * ManagerBase.m_errorCounter to 0, and a null result is logged and returned rather than thrown.
 */
using System;

using Com.MelsaTo.WebService;
using Com.MelsaTo.WebService.AdminService;
using Com.MelsaTo.FrameworkCommon.WebService.Manager;

namespace Com.MelsaTo.BasisAdministration.WebService.Manager
{
    /// <summary>
    /// Der TransactionOrderManager stellt Funktionen für die Bestellung und die Verwaltung von
    /// Transaktionsverträgen zur Verfügung.
    /// </summary>
    class TransactionOrderManager : ManagerBase
    {
        #region GetAdminService

        /// <summary>
        /// Gibt den AdminService zurück
        /// </summary>
        private static IAdminBaseService GetAdminService()
        {
            // Uses the admin service interface, not the ODM one, and looks it up through
            // ServiceFactory on every call, including each retry.
            return (IAdminBaseService)ServiceFactory.Instance().GetWebService(typeof(IAdminBaseService));
        }

        #endregion

        #region GetPriceList - Holt die gültige Preisliste für ein Plugin

        /// <summary>
        /// Holt die gültige Preisliste für ein Plugin
        /// </summary>
        public static TransactionPriceListDto GetPriceList(string plugin)
        {
            DaltedorTrace.WriteLineVerbose(typeof(TransactionOrderManager), "Lese Preisliste. Versuch <" + (ManagerBase.m_errorCounter + 1).ToString() + "> ");
            // Remains null if the service returns no list, which the caller then receives after
            // the warning below.
            TransactionPriceListDto transactionPriceListDto = null;
            try
            {
                transactionPriceListDto = GetAdminService().getPriceList(plugin);
            }
            catch (Exception exception)
            {
                DaltedorTrace.WriteLineWarning(typeof(TransactionOrderManager), "Fehler beim Lesen der Preisliste. Fehler: " + exception.Message);
                ManagerBase.Error(exception);

                // Because of the <=, m_MaxRetry = 5 allows retries at counter values 0 to 5, so
                // there are seven calls at most. Only exceptions that ConnectionHelper accepts as
                // retryable are retried.
                if (ConnectionHelper.RetryException(exception) && (ManagerBase.m_errorCounter <= ManagerBase.m_MaxRetry))
                {
                    ManagerBase.m_errorCounter++;
                    // An inner success resets the counter and returns the list, which becomes this
                    // level's result. An inner rethrow bypasses this catch and reaches the caller
                    // directly.
                    transactionPriceListDto = TransactionOrderManager.GetPriceList(plugin);
                }
                else
                {
                    ManagerBase.m_errorCounter = 0;
                    throw;
                }
            }

            // Reached only on success at this level or in a nested retry.
            ManagerBase.m_errorCounter = 0;

            if (transactionPriceListDto == null)
            {
                DaltedorTrace.WriteLineWarning(typeof(TransactionOrderManager), "Keine Preisliste vorhanden!");
            }
            return transactionPriceListDto;
        }
        #endregion

        #region OrderTransactions - Ordern von Transaktionen

        /// <summary>
        /// Ordern von Transaktionen
        /// </summary>
        public static OrderResultDto OrderTransactions(ref OrderDto orderDto)
        {
            DaltedorTrace.WriteLineVerbose(typeof(TransactionOrderManager), "Bestelle Transaktionen. Versuch <" + (ManagerBase.m_errorCounter + 1).ToString() + "> ");
            OrderResultDto orderResultDto = null;
            try
            {
                // orderDto is sent as it is and is not assigned here. The ref is passed on so that
                // retries submit the same order variable.
                orderResultDto = GetAdminService().orderTransactions(orderDto);
            }
            catch (Exception exception)
            {
                DaltedorTrace.WriteLineWarning(typeof(TransactionOrderManager), "Fehler beim Bestellen von Transaktionen. Fehler: " + exception.Message);
                ManagerBase.Error(exception);

                if (ConnectionHelper.RetryException(exception) && (ManagerBase.m_errorCounter <= ManagerBase.m_MaxRetry))
                {
                    ManagerBase.m_errorCounter++;
                    // A retry sends the same order again after a retryable exception, within the
                    // same counter limit as GetPriceList.
                    orderResultDto = TransactionOrderManager.OrderTransactions(ref orderDto);
                }
                else
                {
                    ManagerBase.m_errorCounter = 0;
                    throw;
                }
            }

            ManagerBase.m_errorCounter = 0;

            // A null result means the service answered without an order result. It is logged and
            // returned as null, not treated as a failure or retried.
            if (orderResultDto == null)
            {
                DaltedorTrace.WriteLineWarning(typeof(TransactionOrderManager), "Kein Ergebnis beim Bestellen von Transaktionen vorhanden!");
            }
            return orderResultDto;
        }
        #endregion
    } // End class TransactionOrderManager
} //  End namespace Com.MelsaTo.BasisAdministration.WebService.Manager
