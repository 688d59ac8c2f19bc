using System;
using Com.MelsaTo.FormsFramework.Constants;
using Com.MelsaTo.FormsFramework.Exceptions;
using Com.MelsaTo.FormsFramework.Utility;
using Com.MelsaTo.FormsFramework.GuiConfig;
using Com.MelsaTo.FormsFramework.Forms;
using Com.MelsaTo.WebService;
using Com.MelsaTo.WebService.LogonService;
using Com.MelsaTo.FrameworkCommon.WebService.Manager;
using System.Net.Sockets;

namespace Com.MelsaTo.FormsFramework.WebService.Manager
{
    /// <summary>
    /// Shares the retry counter m_errorCounter and limit m_MaxRetry from ManagerBase with the other
    /// managers; the counter is reset to zero after each call, whether it succeeds or finally
    /// fails.
    /// </summary>
    public class LogonManager : ManagerBase
    {
        /// <summary>
        /// Holds the result of the last successful Logon; it is null before the first logon and
        /// while a logon is running, so every accessor below throws NullReferenceException until
        /// Logon has returned.
        /// </summary>
        private static LogonDto m_logonDto = null;

        internal static LogonDto LogonDto
        {
            get
            {
                return m_logonDto;
            }
        }

        /// <summary>
        /// gibt an, ob das DaltedorScreening asp gehosted ist
        /// </summary>
        public static bool AspHosted
        {
            get
            {
                return m_logonDto.aspHosted;
            }
        }

        /// <summary>
        /// Gibt zurück, ob der Kunde über ein Guthaben verfügt. Benötigt für
        /// die Anzeige des Bestellbuttons.
        /// </summary>
        public static bool CanOrderTransactions
        {
            get
            {
                return m_logonDto.canOrderTransactions;
            }
        }

        /// <summary>
        /// Holt aus dem Logon-Dto die E-Mail-Adresse für die Supportanfragen.
        /// </summary>
        /// <returns>
        /// Support-E-Mail-Adresse wenn es eine gibt. 
        /// Daltedor-Support-E-Mail-Adresse wenn die Partner-E-Mail-Adresse nicht vorhanden ist.
        /// Ansonsten leer.
        /// </returns>
        internal static string GetSupportEMail()
        {
            //immer die Daltedor-Addresse als Fallback
            string supportMailaddress = m_logonDto.aesEmailSupport;

            // A partner address replaces the Daltedor address only when it is non-empty; otherwise the
            // Daltedor value is returned as is, and that may itself be null or empty.
            if (m_logonDto.partnerEmailSupport != null
                && m_logonDto.partnerEmailSupport != "")
            {
                supportMailaddress = m_logonDto.partnerEmailSupport;
            }

            return supportMailaddress;
        } 

        /// <summary>
        /// Holt aus dem Logon-Dto die E-Mail-Adresse für die CC-Mails bei
        /// Supportanfragen.
        /// </summary>
        /// <returns>
        /// Daltedor-Support-E-Mail-Adresse.
        /// </returns>
        internal static string GetCCSupportEMail()
        {
            return m_logonDto.aesEmailSupport;
        }

        /// <summary>
        /// Holt aus dem Logon-Dto die E-Mail-Adresse für die Feedback-Mail.
        /// </summary>
        /// <returns>
        /// Feedback-E-Mail-Adresse wenn es eine gibt. 
        /// Daltedor-Feedback-E-Mail-Adresse wenn die Partner-E-Mail-Adresse nicht vorhanden ist.
        /// Ansonsten feedback@vendor.example (Fallback).
        /// </returns>
        internal static string GetFeedbackEMail()
        {
            //immer die Daltedor-Addresse als Fallback
            string feedbackMail = m_logonDto.aesEmailFeedback;

            if (m_logonDto.partnerEmailFeedback != null
                && m_logonDto.partnerEmailFeedback != "")
            {
                feedbackMail = m_logonDto.partnerEmailFeedback;
            }

            // Unlike the support address, the feedback address is never empty: if both the partner
            // and the Daltedor value are missing, the fixed fallback is used.
            if (feedbackMail == null || feedbackMail == "")
            {
                feedbackMail = "feedback@vendor.example";
            }

            return feedbackMail;
        }

        /// <summary>
        /// Holt aus dem Logon-Dto die E-Mail-Adresse für die CC-Mail der
        /// Feedback-Mail.
        /// </summary>
        /// <returns>
        /// Daltedor-Adresse.
        /// </returns>
        internal static string GetCCFeedbackEMail()
        {
            return m_logonDto.aesEmailFeedback;
        }

        /// <summary>
        /// Retries itself recursively while ConnectionHelper.RetryException accepts the error.
        /// Because the check is m_errorCounter &lt;= m_MaxRetry, up to m_MaxRetry + 2 attempts can
        /// be made in total, i.e. 7 attempts for m_MaxRetry = 5.
        /// </summary>
        internal static LogonDto Logon()
        {
            DaltedorTrace.WriteLineVerbose(typeof(LogonManager), "Logon. Versuch <" + (ManagerBase.m_errorCounter + 1) + "> ");

            // Services are disposed first so that each attempt starts from newly created web
            // service instances rather than reusing one left over from an earlier session.
            ServiceFactory.Instance().DisposeServices();
            // Cleared before the call so that a failed attempt leaves no stale profile behind for
            // the accessors.
            m_logonDto = null;
            try
            {
                m_logonDto = ((ILogonBaseService)ServiceFactory.Instance().GetWebService(typeof(ILogonBaseService), false)).logonWithLanguage(GuiConfigHelper.CultureInfo.TwoLetterISOLanguageName);
                m_errorCounter = 0;
            }
            catch (Exception e)
            {
                DaltedorTrace.WriteLineWarning(typeof(LogonManager), "Fehler beim Logon. Fehler: " + e.Message);
                LogonManager.Error(e);

                if (ConnectionHelper.RetryException(e)
                    && m_errorCounter <= m_MaxRetry)
                {
                    m_errorCounter++;
                    // The recursive call either returns a valid DTO or throws, so its result
                    // replaces the null left by this failed attempt.
                    m_logonDto = Logon();
                }
                else
                {
                    m_errorCounter = 0;
                    // The error is mapped by matching text in the message: "401" means bad
                    // credentials, a SocketException as the inner exception means the server
                    // cannot be reached, and "407"/"502" mean a proxy error. The order decides
                    // which mapping wins when several match, and anything else is rethrown
                    // unchanged.
                    if (e.Message.Contains("401"))
                    {
                        throw new DaltedorServerBadCredentialsException(MessageConstants.GetMessage(MessageConstants.LoginMessage.Userdaten_Fehler), e.StackTrace);
                    }
                    if (e.InnerException is System.Net.Sockets.SocketException)
                    {
                        throw new DaltedorServerNotAvailableException(MessageConstants.GetMessage(MessageConstants.LoginMessage.Server_Nicht_Erreichbar), e.StackTrace);
                    }
                    if (e.Message.Contains("407") || e.Message.Contains("502"))
                    {
                        throw new DaltedorServerProxyException(MessageConstants.GetMessage(MessageConstants.LoginMessage.Server_Proxy_Fehler), e.StackTrace);
                    }
                    throw;
                }
            }

            m_errorCounter = 0;
            // These checks run only after a successful call. The licence and connect-user cases
            // come before the general exceptionDto check so that the client can show its special
            // dialog; both read exceptionDto and so assume the server fills it in those cases.
            if (!m_logonDto.hasValidLicenceKey)
            {
                //Ausnahme für die Anzeige des Lizenzkeydialogs im Client. 
                throw new DaltedorServerLicenseMissingException(m_logonDto.exceptionDto.message, m_logonDto.exceptionDto.stack);
            }
            if (m_logonDto.connectUser)
            {
                //Ausnahme für die Anzeige des Userverbindungsdialogs im Client. 
                throw new DaltedorServerConnectUserException(m_logonDto.exceptionDto.message, m_logonDto.exceptionDto.stack);
            }
            if (m_logonDto.exceptionDto != null)
            {
                throw new DaltedorServerException(m_logonDto.exceptionDto.message, m_logonDto.exceptionDto.stack);
            }
            return m_logonDto;
        }

        /// <summary>
        /// Uses the same recursive retry scheme as Logon, but rethrows the original exception
        /// without mapping it.
        /// </summary>
        internal static void LogOff()
        {
            DaltedorTrace.WriteLineVerbose(typeof(LogonManager), "Logoff. Versuch <" + (ManagerBase.m_errorCounter + 1) + "> ");

            try
            {
                ((ILogonBaseService)ServiceFactory.Instance().GetWebService(typeof(ILogonBaseService), false)).logoff();
                m_errorCounter = 0;
            }
            catch (Exception e)
            {
                DaltedorTrace.WriteLineWarning(typeof(LogonManager), "Fehler beim Logoff. Fehler: " + e.Message);
                LogonManager.Error(e);

                if (ConnectionHelper.RetryException(e)
                    && m_errorCounter <= m_MaxRetry)
                {
                    m_errorCounter++;
                    LogOff();
                }
                else
                {
                    m_errorCounter = 0;
                    throw;
                }
            }
            m_errorCounter = 0;
        }

        /// <summary>
        /// Unlike Logon, this call uses GetWebService without the extra false argument.
        /// </summary>
        internal static void SaveLicenceKey(string licenceKey)
        {
            DaltedorTrace.WriteLineVerbose(typeof(LogonManager), "Speichern Lizenzkey. Versuch <" + (ManagerBase.m_errorCounter + 1) + "> ");

            try
            {
                Com.MelsaTo.WebService.LogonService.ExceptionDto badLicenceBody = ((ILogonBaseService)ServiceFactory.Instance().GetWebService(typeof(ILogonBaseService))).saveLicenceKey(licenceKey);
                // A non-null ExceptionDto means the server rejected the key. It is raised as
                // DaltedorServerException, and the catch below passes it on directly, so a rejected key
                // is never retried.
                if (badLicenceBody != null)
                {
                    //server exception mit behandeln
                    throw new DaltedorServerException(badLicenceBody.message, badLicenceBody.stack);
                }
            }
            catch (DaltedorServerException)
            {
                //Serverexception weiterleiten
                throw;
            }
            catch (Exception ex)
            {
                DaltedorTrace.WriteLineWarning(typeof(LogonManager), "Fehler beim Speichern des Lizenzkeys. Fehler: " + ex.Message);
                LogonManager.Error(ex);

                if (ConnectionHelper.RetryException(ex)
                    && m_errorCounter <= m_MaxRetry)
                {
                    m_errorCounter++;
                    LogonManager.SaveLicenceKey(licenceKey);
                }
                else
                {
                    m_errorCounter = 0;
                    // "throw ex" resets the stack trace, so the caller sees the throw site here
                    // rather than the original failure.
                    throw ex;
                }
            }
            m_errorCounter = 0;
        }
    }
}
