using System;
using Com.MelsaTo.WebService;
using Com.MelsaTo.FormsFramework.Forms;
using Com.MelsaTo.FormsFramework.Utility;
using Com.MelsaTo.WebService.AdminService;
using Com.MelsaTo.FrameworkCommon.WebService.Manager;

namespace Com.MelsaTo.FormsFramework.WebService.Manager
{
    /// <summary>
    /// Doc : 3.4.3 (Usercache)
    /// Diese Klasse verwaltet UserInformationen für das Programm. Device- und Client-Cache
    /// </summary>
    public class UserCacheManager : ManagerBase
    {
        /// <summary>
        /// UserCache
        /// </summary>
        private static UserDto m_userCache = null;
        
        /// <summary>
        /// gibt den Base-WebService zurück
        /// </summary>
        /// <returns></returns>
        private static IAdminBaseService GetAdminService()
        {
            return (IAdminBaseService)ServiceFactory.Instance().GetWebService(typeof(IAdminBaseService));
        }

        /// <summary>
        /// liefert das gecachte UserProfile weiter. Werte werden für die Retry beachtet.
        /// </summary>
        /// <returns></returns>
        public static UserDto GetUserProfile()
        {
            // The profile is loaded from the server only once; later calls return the cached
            // object until the process ends, because nothing shown here resets m_userCache.
            if (m_userCache == null)
            {
                try
                {
                    m_userCache = GetAdminService().getUser();
                }
                catch (Exception e)
                {
                    DaltedorTrace.WriteLineWarning(typeof(UserCacheManager), "Fehler beim Lesen der Userdaten. Fehler: " + e.Message);

                    if (ConnectionHelper.RetryException(e)
                        && m_errorCounter <= m_MaxRetry)
                    {
                        m_errorCounter++;
                        m_userCache = GetUserProfile();
                    }
                    else
                    {
                        m_errorCounter = 0;
                        // Retry and error handling follow the same scheme as LogonManager.
                        throw e;
                    }
                }
                m_errorCounter = 0;
            }

            return m_userCache;
        }

        /// <summary>
        /// Löscht den User vom Server.  
        /// Wird für die Rücknahme des UserSelection-Happens beim SimpleScreening benötigt.
        /// </summary>
        public static void RemoveUserFromServerCache()
        {
            try
            {
                // Errors are only logged and retried; after the final failure the method returns
                // normally, so the caller cannot tell whether the server cache was cleared.
                GetAdminService().removeUserFromCache();
            }
            catch (Exception e)
            {
                DaltedorTrace.WriteLineWarning(typeof(UserCacheManager), "Fehler beim Löschen des ServerUserCache. Fehler: " + e.Message);

                if (ConnectionHelper.RetryException(e)
                    && m_errorCounter <= m_MaxRetry)
                {
                    m_errorCounter++;
                    RemoveUserFromServerCache();
                }
                else
                {
                    m_errorCounter = 0;
                }
            }
            m_errorCounter = 0;
        }
    }
}
