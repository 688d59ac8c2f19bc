using System;
using System.Windows.Forms;
using System.Collections;


namespace Com.MelsaTo.FormsFramework.Utility
{
	/// <summary>
	/// Statische Klasse, die die Key-Eingabe verarbeitet und über EventHandler bekanntmacht
	/// </summary>
	public class KeyPressHandler
	{
		#region Member
		#region Key-Event handling
		//The HashTable which stores all registered handlers for certain keys
		private static Hashtable m_keyEventHandlerHT = new Hashtable();
		#endregion
		#endregion

		#region Operations
		#region Initialize
		/// <summary>
		/// Die Initialisierung
		/// </summary>
		internal static void Initialize()
		{
			// This drops every registered shortcut.
			m_keyEventHandlerHT.Clear();
		}
		#endregion

		#region EventHandling
		/// <summary>
		/// Registriert einen Event-Handler für ein definierten Shortcut-Wert
		/// </summary>
		/// <param name="keyShortcut">Der registrierte Shortcut</param>
		/// <param name="handler">Event-Handler, der bei Auftreten des Shortcut aufgerufen wird</param>
		public static void RegisterEventHandler(Keys keyShortcut, EventHandler handler)
		{
			// The old handler is removed first, so registering again replaces it instead of making
			// Hashtable.Add throw.
			RemoveHandler(keyShortcut);
			m_keyEventHandlerHT.Add(keyShortcut, handler);
		}

		/// <summary>
		/// Entfernt einen registrierten Event-Handler
		/// </summary>
		/// <param name="keyShortcut">Der deregistrierte Shortcut</param>
		public static void RemoveHandler(Keys keyShortcut)
		{
			if (m_keyEventHandlerHT.ContainsKey(keyShortcut))
			{
				m_keyEventHandlerHT.Remove(keyShortcut);
			}
		}

		/// <summary>
		/// Eventhandler für 'KeyDown'-Events.
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Argumente</param>
		internal static void KeyDown(object sender, KeyEventArgs e)
		{
			//Searching for registered handler
			EventHandler handler = (EventHandler)m_keyEventHandlerHT[e.KeyData];
			// The lookup key is KeyData, which includes modifier flags, so a handler for Keys.S
			// does not fire on Ctrl+S. Handlers receive null for sender and arguments, and
			// e.Handled is left unchanged.
			if (handler != null)
			{
				//Invoke handler found
				handler(null, null);
			}
		}
		#endregion

		#endregion
	}
}
