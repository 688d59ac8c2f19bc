using System;

namespace Win32Mapi
{
    /// <summary>
    /// Beschreibt einen Anhang zu einer Mail
    /// </summary>
    public class MailAttach
    {
        /// <summary>
        /// Position im Array 
        /// </summary>
        public int position;

        /// <summary>
        /// Fileposition
        /// </summary>
        public string path;

        /// <summary>
        /// Filename
        /// </summary>
        public string name;
    }
}
