/*
 * Process-wide registry of news tickers keyed by plugin id, created lazily with double-checked
 * locking. Callers register a ticker once per id. ActivateNewsTicker stops every registered ticker
 * before starting the requested one, so through these methods at most one ticker polls at a time.
 * Lookups for unknown ids return null or do nothing.
 */
using System;
using System.Collections;

namespace Com.MelsaTo.FormsFramework.GuiConfig
{
    /// <summary>
    /// Singleton class
    /// </summary>
    public class NewsTickerManager
    {
        /// <summary>
        /// instance of the class NewsTickerManager is only created inside the method Instance
        /// </summary>
		private static volatile NewsTickerManager _instance;

        /// <summary>
        /// Dictionary for Current Plugin and NewsTicker Objects
        /// </summary>
        private Hashtable _newsTickerHt = new Hashtable();

        private NewsTickerManager()
        {
        }

        private static object _root = new Object();
 
        /// <summary>
        /// get instance of NewsTickerManager
        /// </summary>
        /// <returns></returns>
        public static NewsTickerManager Instance()
        {
            // The outer null check skips the lock once the instance exists. The inner check stops
            // two threads that both passed the outer check from creating two instances, and the
            // volatile field makes the finished object visible to other threads.
            if (_instance == null)
            {
                lock (_root)
                {
                    if (_instance == null)
                    {
                        DaltedorTrace.WriteLineInfo(typeof(NewsTickerManager), "Neue Instanz der Singleton Klasse <NewsTickerManager>");
                        _instance = new NewsTickerManager();
                    }
                }
            }
                
            return _instance;
        }

        public void AddNewsTicker(string pluginId, int checkInterval, Uri url, string backUpFileName)
        {
            // The first registration for an id wins; later calls with another URL, interval or
            // file are ignored.
            if (!_newsTickerHt.ContainsKey(pluginId))
            {
                NewsTicker newsTicker = new NewsTicker(url, checkInterval, backUpFileName);
                _newsTickerHt.Add(pluginId, newsTicker);
            }
        }

        public void ActivateNewsTicker(string pluginId)
        {
            // Stops every ticker, including the one about to be started, so an unknown id leaves
            // all tickers stopped.
            IEnumerator enumerator = _newsTickerHt.Values.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (enumerator.Current is NewsTicker)
                {
                    NewsTicker newsTicker = enumerator.Current as NewsTicker;
                    if (newsTicker != null)
                    {
                        newsTicker.Stop();
                    }
                }

            }
            if (_newsTickerHt.ContainsKey(pluginId))
            {
                NewsTicker newsTicker = _newsTickerHt[pluginId] as NewsTicker;
                if (newsTicker != null)
                {
                    newsTicker.Start();
                }
            }
        }

        public NewsTicker GetPluginNewsTicker(string pluginId)
        {
            NewsTicker newsTicker = null;
            if (_newsTickerHt.ContainsKey(pluginId))
            {
                newsTicker = _newsTickerHt[pluginId] as NewsTicker;
            }
            return newsTicker;
        }

        public void ShowBrowserPopup(string pluginId)
        {
            NewsTicker newsTicker = null;
            if (_newsTickerHt.ContainsKey(pluginId))
            {
                newsTicker = _newsTickerHt[pluginId] as NewsTicker;
                if (newsTicker != null)
                {
                    // The popup loads the page address in a browser rather than showing the
                    // downloaded Content. ShowDialog blocks until the popup closes, and the form
                    // is then disposed.
                    NewsTickerPopup popup = new NewsTickerPopup(newsTicker.Url);
                    popup.ShowDialog();
                    popup.Dispose();
                }
            }
        }

    }
}
