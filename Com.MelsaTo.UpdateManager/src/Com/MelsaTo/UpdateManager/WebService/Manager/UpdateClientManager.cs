/*
 * Checks the server for a newer version of a client module and downloads its update archive.
 * Before each IUpdateService call it maps the module's file name to a CLIENT_UPDATE_ID. A download
 * is accepted only if its signature verifies against the public key held in the assembly
 * resources. Both methods follow the retry pattern of the other managers. Failures are traced and
 * passed to Error, and retryable ones lead to a recursive call. The counter inherited from
 * ManagerBase is reset on success and before the final rethrow.
 */
using System;
using Com.MelsaTo.WebService;
using Com.MelsaTo.WebService.UpdateService;
using Com.MelsaTo.FrameworkCommon.WebService.Manager;
using Com.MelsaTo.FrameworkCommon.Security;

namespace Com.MelsaTo.UpdateManager.WebService.Manager
{
    /// <summary>
    /// Class for updating module for clients.
    /// </summary>
    internal class UpdateClientManager : ManagerBase
    {
        private static IUpdateService GetUpdateService()
        {
            return (IUpdateService)ServiceFactory.Instance().GetWebService(typeof(IUpdateService));
        }

        /// <summary>
        /// Maps a file name to a module id by case-sensitive prefix match, and the first match
        /// wins. A name with no known prefix yields NONE, which is still sent to the server.
        /// StartsWith(string) compares using the current culture.
        /// </summary>
        private static CLIENT_UPDATE_ID getClientUpdateId(string fileName)
        {
            if ((fileName.StartsWith("Aes"))) return CLIENT_UPDATE_ID.AES;
            if ((fileName.StartsWith("ApplicationManager"))) return CLIENT_UPDATE_ID.APPLICATION_MANAGER;
            if ((fileName.StartsWith("AusfuhrPortal"))) return CLIENT_UPDATE_ID.AUSFUHR_PORTAL;
            if ((fileName.StartsWith("BasisAdministration"))) return CLIENT_UPDATE_ID.BASIS_ADMINISTRATION;
            if ((fileName.StartsWith("EdecEvvAdmin"))) return CLIENT_UPDATE_ID.EDEC_EVV_ADMIN;
            // Must stay after the EdecEvvAdmin check. A name such as EdecEvvAdmin.config also
            // starts with Edec and would otherwise map to EDEC.
            if ((fileName.StartsWith("Edec"))) return CLIENT_UPDATE_ID.EDEC;
            if ((fileName.StartsWith("EmailNotify"))) return CLIENT_UPDATE_ID.EMAIL_NOTIFY;
            if ((fileName.StartsWith("ExportControl"))) return CLIENT_UPDATE_ID.EXPORT_CONTROL;
            if ((fileName.StartsWith("FormularOne"))) return CLIENT_UPDATE_ID.FORM1;
            if ((fileName.StartsWith("SanScreen"))) return CLIENT_UPDATE_ID.SANSCREEN;
            if ((fileName.StartsWith("Experium"))) return CLIENT_UPDATE_ID.EXPERIUM;
            return CLIENT_UPDATE_ID.NONE;
        }

        /// <summary>
        /// Check for client update
        /// </summary>
        ///<param name="assemblyConfigFileName">Name of assembly for which the version should be checked</param>
        ///<param name="version">Version for which the update should be checked</param>
        /// <returns>Update information for the client module.</returns>
        internal static UpdateInfo CheckForClientUpdate(string assemblyConfigFileName, string version)
        {
            DaltedorTrace.WriteLineVerbose(typeof(UpdateClientManager), "Prüfe auf Updates für Version <" + version + ">. Versuch <" + (m_errorCounter + 1) + "> ");

            UpdateInfo updateInfo = new UpdateInfo();
            updateInfo.clientUpdate = false;

            try
            {
                // The version string goes to the server unchanged. Only the file name is turned
                // into an id.
                updateInfo = GetUpdateService().checkForClientModuleUpdateViaId(getClientUpdateId(assemblyConfigFileName), version);
            }
            catch (Exception ex)
            {
                DaltedorTrace.WriteLineWarning(typeof(UpdateClientManager), "Fehler bei der Prüfung auf Updates! Fehler: " + ex.Message);
                Error(ex);

                // Retries while the counter is at most m_MaxRetry. With m_MaxRetry 5 that allows
                // seven calls in total before the last exception is rethrown.
                if (ConnectionHelper.RetryException(ex) && m_errorCounter <= m_MaxRetry)
                {
                    m_errorCounter++;
                    updateInfo = CheckForClientUpdate(assemblyConfigFileName, version);
                }
                else
                {
                    m_errorCounter = 0;
                    throw;
                }
            }

            m_errorCounter = 0;
            return updateInfo;
        }

        /// <summary>
        /// Load update of client modules from server.
        /// </summary>
        /// <returns>Update files for client module</returns>
        internal static byte[] GetClientUpdate(string assemblyZipFileName)
        {
            DaltedorTrace.WriteLineVerbose(typeof(UpdateClientManager), "Lade Update für <" + assemblyZipFileName + "> herunter. Versuch <" + (m_errorCounter + 1) + "> ");

            byte[] updateByte = null;

            try
            {
                SignedFile sf = GetUpdateService().getNewClientVersionZipFileViaId(getClientUpdateId(assemblyZipFileName));
                // The signature is checked over exactly the bytes received. A failed check throws,
                // and the catch below handles that like any other error. Whether the archive is
                // then fetched again depends on RetryException accepting this exception.
                if (false == new FileSignatureValidator(Properties.Resources.publicNet).verifySignature(sf.signature, sf.data))
                {
                    throw new Exception("Die heruntergeladene Update-Datei ist nicht valide, da die Signaturprüfung fehlschlug.");
                }
                // Only data that passed the signature check is handed to the caller.
                updateByte = sf.data;
            }
            catch (Exception ex)
            {
                DaltedorTrace.WriteLineWarning(typeof(UpdateClientManager), "Fehler beim Herunterladen des Updates! Fehler: " + ex.Message);
                Error(ex);

                if (ConnectionHelper.RetryException(ex) && m_errorCounter <= m_MaxRetry)
                {
                    m_errorCounter++;
                    updateByte = GetClientUpdate(assemblyZipFileName);
                }
                else
                {
                    m_errorCounter = 0;
                    throw;
                }
            }

            m_errorCounter = 0;
            return updateByte;
        }
    }
}
