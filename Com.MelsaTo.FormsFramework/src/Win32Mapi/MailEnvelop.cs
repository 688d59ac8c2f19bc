using System;

namespace Win32Mapi
{
    /// <summary>
    /// Beschreibt einen MailEnvelop
    /// </summary>
    public class MailEnvelop
    {
        /// <summary>
        /// de: Id der Email;
        /// </summary>
        public string id;

        /// <summary>
        /// Sendedatum der Email
        /// </summary>
        public DateTime date;

        /// <summary>
        /// Emailadresse des Absenders
        /// </summary>
        public string from;

        /// <summary>
        /// Betreff der Email
        /// </summary>
        public string subject;

        /// <summary>
        /// Gibt an, ob die Email noch ungelesen ist
        /// </summary>
        public bool unread;

        /// <summary>
        /// Anzahl der Anhänge der Email
        /// </summary>
        public int atts;
    }
}
