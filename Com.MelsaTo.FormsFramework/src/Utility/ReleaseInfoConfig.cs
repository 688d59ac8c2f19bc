/*
 * Holds a plugin's release information: its identifier, version, a flag to suppress it on the next
 * startup, and a hash value. Each is a plain get/set property over a private field with no
 * validation.
 */
using System;

namespace Com.MelsaTo.FormsFramework.Utility
{
    /// <summary>
    /// Konfigurationsdaten zu den Release-Informationen eines Plugins
    /// </summary>
    public class ReleaseInfoConfig
    {
        private string _pluginId;
        private string _version;
        /// <summary>
        /// A new instance starts with this flag false and the strings null until they are set.
        /// </summary>
        private bool _suppressOnNextStartup;
        private string _hashValue;

        public string PluginId
        {
            set
            {
                _pluginId = value;
            }
            get
            {
                return _pluginId;
            }
        }
        public string Version
        {
            set
            {
                _version = value;
            }
            get
            {
                return _version;
            }
        }
        public bool SuppressOnNextStartup
        {
            set
            {
                _suppressOnNextStartup = value;
            }
            get
            {
                return _suppressOnNextStartup;
            }
        }
        public string HashValue
        {
            get
            {
                return _hashValue;
            }
            set
            {
                _hashValue = value;
            }
        }
    }
}
