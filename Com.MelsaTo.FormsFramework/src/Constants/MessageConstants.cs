/*
 * Registers the German texts of the framework's message enums with the catalogue base.
 * MessageConstantsAbstract calls AddMessages once, on a new instance, at the first GetMessage, and
 * keeps the filled dictionary for all later lookups. A member given no text here is shown by its
 * name instead.
 */
using System;
using System.Collections.Generic;

namespace Com.MelsaTo.FormsFramework.Constants
{
	/// <summary>
	/// The messages of the framework's dialogs.
	/// </summary>
	public class MessageConstants : MessageConstantsAbstract<MessageConstants>
	{
		public enum EmailMessage
		{
			Mail_OK
		}

		public enum FehlerMessage
		{
			Caption,
			MussFeldLeer,
			MussFeldLeerList
		}

		/// <summary>
		/// Each member needs an entry in AddMessages below, or the dialog shows its bare name, such
		/// as "Host_Leer".
		/// </summary>
		public enum LoginMessage
		{
			Alle_Felder_Fuellen,
			Allgemeiner_Fehler,
			Host_Leer,
			Keine_Mandanten,
			Lizenz_Eingeben,
			Server_Nicht_Erreichbar,
			Server_Proxy_Fehler,
			Userdaten_Fehler,
			Verbingung_Lesen,
			WebService_Erreichbar,
			WebService_Nicht_Erreichbar
		}

		/// <summary>
		/// Dictionary.Add throws on a duplicate key, so registering one member twice fails at the
		/// first lookup. Members of different enums never collide, even with the same number,
		/// because boxed enums compare their type as well.
		/// </summary>
		protected override void AddMessages(Dictionary<Enum, string> messages)
		{
			messages.Add(EmailMessage.Mail_OK, "Die E-Mail wurde erfolgreich versendet.");
			messages.Add(FehlerMessage.Caption, "Fehler");
			messages.Add(FehlerMessage.MussFeldLeer, "Bitte füllen Sie das Pflichtfeld aus.");
			// The text ends with a line break, so the field names a caller appends start on the
			// next line.
			messages.Add(FehlerMessage.MussFeldLeerList, "Bitte füllen Sie die folgenden Pflichtfelder aus:" + Environment.NewLine);
			messages.Add(LoginMessage.Alle_Felder_Fuellen, "Bitte füllen Sie alle Felder aus.");
			messages.Add(LoginMessage.Allgemeiner_Fehler, "Bei der Anmeldung ist ein Fehler aufgetreten.");
			messages.Add(LoginMessage.Host_Leer, "Bitte geben Sie in den Verbindungseinstellungen einen Server an.");
			messages.Add(LoginMessage.Keine_Mandanten, "Für diesen Benutzer ist kein Mandant vorhanden.");
			messages.Add(LoginMessage.Lizenz_Eingeben, "Bitte geben Sie einen gültigen Lizenzschlüssel ein.");
			messages.Add(LoginMessage.Server_Nicht_Erreichbar, "Der Server ist nicht erreichbar.");
			messages.Add(LoginMessage.Server_Proxy_Fehler, "Fehler beim Verbindungsaufbau über den Proxy.");
			messages.Add(LoginMessage.Userdaten_Fehler, "Kunde, Benutzer oder Passwort ist falsch.");
			messages.Add(LoginMessage.Verbingung_Lesen, "Fehler beim Lesen der Verbindungseinstellungen.");
			messages.Add(LoginMessage.WebService_Erreichbar, "Der Server ist erreichbar.");
			messages.Add(LoginMessage.WebService_Nicht_Erreichbar, "Der Server ist nicht erreichbar. Bitte prüfen Sie die Verbindungseinstellungen.");
		}
	}
}
