/*
 * Wraps three ODM web service calls (plugin product packages, a package order and customer
 * details) in one shared retry pattern. Each public method logs the attempt number and calls the
 * service obtained through GetOdmService. On an exception it logs it and passes it to
 * ManagerBase.Error, then either calls itself again to retry or resets the counter and rethrows.
 * The attempt count lives in the static ManagerBase.m_errorCounter, which the other manager
 * classes in this namespace share, so every exit path sets it back to 0 and the next operation
 * starts at the first attempt. A null service result is logged as a warning and returned, not
 * retried.
 */
using System;

using Com.MelsaTo.WebService;
using Com.MelsaTo.WebService.OdmService;
using Com.MelsaTo.FrameworkCommon.WebService.Manager;

namespace Com.MelsaTo.BasisAdministration.WebService.Manager
{
    /// <summary>
    /// Der ProductOrderManager stellt Funktionen für die Bestellung von Produktpaketen und
    /// das Lesen von Kundendaten zur Verfügung.
    /// </summary>
    class ProductOrderManager : ManagerBase
    {
        #region GetOdmService

        /// <summary>
        /// Gibt den ODM-Service zurück
        /// </summary>
        private static IOdmService GetOdmService()
        {
            // The service is looked up through ServiceFactory on every call, so each retry level
            // fetches it again instead of keeping a reference.
            return (IOdmService)ServiceFactory.Instance().GetWebService(typeof(IOdmService));
        }

        #endregion

        #region GetProductPackages - Auflistung der Produktpakete für ein Plugin

        /// <summary>
        /// Holt die Auflistung der Produktpakete für ein Plugin
        /// </summary>
        public static PluginSpec GetProductPackages(string partnerNo, string pluginName)
        {
            // The attempt shown is counter + 1, so the first call logs 1 and the last permitted
            // retry logs 7.
            DaltedorTrace.WriteLineVerbose(typeof(TransactionOrderManager), "Lese Produktpakete. Versuch <" + (ManagerBase.m_errorCounter + 1).ToString() + "> ");
            // Stays null if the service returns nothing, and the caller then receives null after
            // the warning below.
            PluginSpec productList = null;
            try
            {
                productList = GetOdmService().getPluginDetails(partnerNo, pluginName);
            }
            catch (Exception exception)
            {
                DaltedorTrace.WriteLineWarning(typeof(TransactionOrderManager), "Fehler beim Lesen der Produktpakete. Fehler: " + exception.Message);
                ManagerBase.Error(exception);

                // Because of the <=, m_MaxRetry = 5 permits retries at counter values 0 to 5,
                // which means seven calls at most. Only exceptions that
                // ConnectionHelper.RetryException accepts are retried.
                if (ConnectionHelper.RetryException(exception) && (ManagerBase.m_errorCounter <= ManagerBase.m_MaxRetry))
                {
                    ManagerBase.m_errorCounter++;
                    // The recursive call runs inside the catch block, so an exception it rethrows
                    // is not caught here again and passes straight up through every level to the
                    // original caller. On success, its result becomes this level's result.
                    productList = ProductOrderManager.GetProductPackages(partnerNo, pluginName);
                }
                else
                {
                    // Reset before rethrowing so that a later, unrelated call starts counting at
                    // attempt 1 instead of inheriting this failure's count.
                    ManagerBase.m_errorCounter = 0;
                    throw;
                }
            }

            // Reached after a success at this level or after a successful nested retry, which has
            // already reset the counter, so outer levels also leave it at 0.
            ManagerBase.m_errorCounter = 0;

            // A null result counts as no data rather than an error: it is logged but neither
            // retried nor thrown.
            if (productList == null)
            {
                DaltedorTrace.WriteLineWarning(typeof(TransactionOrderManager), "Keine Produktpakete vorhanden!");
            }
            return productList;
        }

        #endregion

        #region Order - Bestellung eines Produktpakets

        /// <summary>
        /// Bestellung eines Produktpakets
        /// </summary>
        public static void Order(string partnerNo, ref ProductOrder productOrderDto)
        {
            // The order returns nothing, so success shows only as the absence of an exception.
            DaltedorTrace.WriteLineVerbose(typeof(TransactionOrderManager), "Bestelle Produktpaket. Versuch <" + (ManagerBase.m_errorCounter + 1).ToString() + "> ");
            try
            {
                // productOrderDto is handed to the service as it is and is not assigned in this
                // method. The ref only passes the same variable on to the recursive retry.
                GetOdmService().order(partnerNo, productOrderDto);
            }
            catch (Exception exception)
            {
                DaltedorTrace.WriteLineWarning(typeof(TransactionOrderManager), "Fehler beim Bestellen eines Produktpakets. Fehler: " + exception.Message);
                ManagerBase.Error(exception);

                if (ConnectionHelper.RetryException(exception) && (ManagerBase.m_errorCounter <= ManagerBase.m_MaxRetry))
                {
                    ManagerBase.m_errorCounter++;
                    // Each retry passes the same ref variable, so every attempt sends the same
                    // order object.
                    ProductOrderManager.Order(partnerNo, ref productOrderDto);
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

        #region GetCustomerData - Die Daten eines Kunden/Partners

        /// <summary>
        /// Die Daten eines Kunden/Partners
        /// </summary>
        public static CustomerDetails GetCustomerData(string partnerNo, string daltedorCustomerNo)
        {
            DaltedorTrace.WriteLineVerbose(typeof(TransactionOrderManager), "Lese Kundendaten. Versuch <" + (ManagerBase.m_errorCounter + 1).ToString() + "> ");
            CustomerDetails customerDetails = null;
            try
            {
                // Same retry-and-reset pattern as GetProductPackages, with the partner number and
                // customer number forwarded unchanged on each attempt.
                customerDetails = GetOdmService().getCustomerDetails(partnerNo, daltedorCustomerNo);
            }
            catch (Exception exception)
            {
                DaltedorTrace.WriteLineWarning(typeof(TransactionOrderManager), "Fehler beim Lesen der Kundendaten. Fehler: " + exception.Message);
                ManagerBase.Error(exception);

                if (ConnectionHelper.RetryException(exception) && (ManagerBase.m_errorCounter <= ManagerBase.m_MaxRetry))
                {
                    ManagerBase.m_errorCounter++;
                    customerDetails = ProductOrderManager.GetCustomerData(partnerNo, daltedorCustomerNo);
                }
                else
                {
                    ManagerBase.m_errorCounter = 0;
                    throw;
                }
            }

            ManagerBase.m_errorCounter = 0;

            if (customerDetails == null)
            {
                DaltedorTrace.WriteLineWarning(typeof(TransactionOrderManager), "Keine Kundendaten vorhanden!");
            }
            return customerDetails;
        }
        #endregion
    } // End class ProductOrderManager
} //  End namespace Com.MelsaTo.BasisAdministration.WebService.Manager
