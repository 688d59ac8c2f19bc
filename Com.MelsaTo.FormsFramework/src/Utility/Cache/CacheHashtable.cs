/*
 * A serializable holder that pairs a Hashtable with a DateTime. Both can be replaced through their
 * properties, and the date keeps a fixed early default until a caller assigns one.
 */
using System;
using System.Collections;

namespace Com.MelsaTo.FormsFramework.Utility.Cache
{
    #region CacheUtility

    [Serializable]
    public class CacheHashtable
    {
        #region Instanzvariablen

        private Hashtable m_ht = new Hashtable();
        /// <summary>
        /// Nothing in this class updates this value; only a caller assigning DateTime changes it.
        /// </summary>
        private DateTime m_dateTime = new DateTime(1900, 01, 01);

        #endregion

        #region Properties

        public Hashtable Ht
        {
            get { return m_ht; }
            // The setter replaces the whole table, so a null assigned here is returned as is.
            set { m_ht = value; }
        }

        public DateTime DateTime
        {
            get { return m_dateTime; }
            set { m_dateTime = value; }
        }

        #endregion
    }

    #endregion
}
