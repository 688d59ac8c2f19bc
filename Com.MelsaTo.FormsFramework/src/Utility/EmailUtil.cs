/*
 * Stores mail settings as an encrypted XML file and sends mail either through MAPI or through
 * SMTP. ReadSavedSettings decrypts and deserializes the file at m_sFileName, and saveMailSettings
 * serializes and encrypts with the same pass phrase and salt, so the two must stay in step.
 * sendSMTPMail reads those settings again on every call to get the server and credentials, while
 * sendMapiMail uses none of them. Both send methods report a failure by throwing
 * DaltedorMailSendException.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Win32Mapi;
using System.IO;
using Com.MelsaTo.FormsFramework.Exceptions;
using Com.MelsaTo.FrameworkCommon.Constants;
using Com.MelsaTo.FrameworkCommon.Base.Security;
using System.Net.Mail;
using System.Net;
using MultiLang;

namespace Com.MelsaTo.FormsFramework.Utility
{
	class EmailUtil
	{
		/// <summary>
		/// Path shared by the read and save methods. It is set once when the type is initialized.
		/// </summary>
		static string m_sFileName = ApplicationConstants.m_EmailSettingsFile;

		/// <summary>
		/// Liest die gespeicherten Daten aus der Datei und gibt sie als EamilSettingItem zurück
		/// </summary>
		/// <returns>Mail-Username und Mail-Password aus der Datei</returns>
		public static EmailSettingItem ReadSavedSettings()
		{
			EmailSettingItem seItem = new EmailSettingItem();
			// A missing file returns the freshly constructed item, never null.
			if (File.Exists(m_sFileName))
			{
				// Decryption must use the same pass phrase and salt as saveMailSettings, or the
				// stored XML cannot be read back.
				string sSettingsXml = Crypt.DecryptStringWithRijndael(File.ReadAllText(m_sFileName, Encoding.Default), Crypt.m_oldPassPhrase, Crypt.m_oldSaltValue);
				// An empty decryption result skips deserialization and keeps the default item.
				if (sSettingsXml != string.Empty)
				{
					seItem = (EmailSettingItem)XMLUtil.DeserializeFromXmlString(sSettingsXml, typeof(EmailSettingItem), System.Text.Encoding.Default);
				}
			}
			return seItem;
		}
		/// <summary>
		/// Speichert die Mail-Settings
		/// </summary>
		/// <param name="settingItem"></param>
		public static void saveMailSettings(EmailSettingItem settingItem)
		{
			// Serialize, then encrypt, which mirrors the decrypt-then-deserialize order in
			// ReadSavedSettings. This runs before the try, so its exceptions reach the caller.
			string encryptedSettings = Crypt.EncryptStringWithRijndael(XMLUtil.SerializeToXmlString(settingItem, Encoding.Default), Crypt.m_oldPassPhrase, Crypt.m_oldSaltValue);

			try
			{
				StreamWriter swMail = ConfigStreamUtil.GetWriterApplicationData(m_sFileName, null, ApplicationConstants.m_ApplicationPath, Encoding.Default);
				// The using block disposes the writer after the single encrypted line is written.
				using(swMail)
				{
					swMail.WriteLine(encryptedSettings);
				}
			}
			catch (FieldAccessException fae)
			{
				// Permission and IO failures are only logged as warnings. The caller gets no
				// exception and the settings stay unsaved.
				DaltedorTrace.WriteLineWarning(typeof(EmailUtil), ml.ml_string(183, "Keine Rechte um die Datei") + @" <> " + m_sFileName + ml.ml_string(112, @"zu löschen! Fehler: ") + fae.Message);
			}
			catch (IOException ioe)
			{
				DaltedorTrace.WriteLineWarning(typeof(EmailUtil), ml.ml_string(113, @"Beim Zugriff auf die Datei <") + m_sFileName + ml.ml_string(114, @"> ist ein Fehler aufgetreten! Fehler: ") + ioe.Message);
			}
		}
		/// <summary>
		/// Versendet eine Mail per MAPI
		/// </summary>
		/// <param name="mailAdressList">Liste der Mail-Adressen</param>
		/// <param name="mailAdressCCList">List der CC-Mail-Adresse</param>
		/// <param name="subject">Betreff der Mail</param>
		/// <param name="message">Nachricht der Mail</param>
		public static void sendMapiMail(List<string> mailAdressList, List<string> mailAdressCCList, string subject, string message, string attachmentFileName)
		{
			Win32Mapi.Mapi oMAPI = new Mapi();

			//MAPI - Login
			if (!oMAPI.Logon(new System.IntPtr(0)))
			{
				// The MAPI error detail goes only to the console. The exception carries the
				// localized message.
				string strError = ml.ml_string(115, "Der Login in MAPI ist fehlgeschlagen");
				System.Console.WriteLine(strError + ": " + oMAPI.Error());
				throw new DaltedorMailSendException(strError);
			}

			//Empfänger-Adresse (und nur die) initialisieren
			if (mailAdressList != null)
			{
				foreach (string recip in mailAdressList)
				{
					// The third argument is false for the To list and true for the CC list below,
					// which keeps the two lists apart.
					oMAPI.AddRecip(recip, null, false);
				}
			}
			if (mailAdressCCList != null)
			{
				foreach (string recipCC in mailAdressCCList)
				{
					oMAPI.AddRecip(recipCC, null, true);
				}
			}
			// A null, empty or missing attachment path sends the mail without an attachment and
			// without any error.
			if (!String.IsNullOrEmpty(attachmentFileName) && File.Exists(attachmentFileName))
			{
				oMAPI.Attach(attachmentFileName);
			}

			// On failure, the MAPI error text becomes the exception message.
			if (!oMAPI.Send(subject, message))
			{
				DaltedorTrace.WriteLineError(typeof(EmailUtil), ml.ml_string(116, @"Email an Support konnte nicht versendet werden!"));
				throw new DaltedorMailSendException(oMAPI.Error());
			}
			else
			{
				oMAPI.Logoff();
			}
		}
		/// <summary>
		/// Versendet eine Email über SMTP. 
		/// </summary>
		/// <param name="userEmail">Adresse vom Benutzer</param>
		/// <param name="mailAdressList">Liste der Mail-Adressen</param>
		/// <param name="mailAdressCCList">List der CC-Mail-Adresse</param>
		/// <param name="subject">Betreff der Mail</param>
		/// <param name="message">Nachricht der Mail</param>
		public static void sendSMTPMail(string userEmail, List<string> mailAdressList, List<string> mailAdressCCList, string subject, string message, string attachmentFileName)
		{
			// Settings are read from the file on every send. With no file, the server and
			// credentials are whatever a new EmailSettingItem holds.
			EmailSettingItem seIt = ReadSavedSettings();
			// The port is fixed at 25.
			SmtpClient sc = new SmtpClient(seIt.SMTPServer, 25);
			// Explicit credentials are used only when both user and password are non-null, and
			// empty strings count as set. Otherwise the current user's default credentials apply.
			if(seIt.SMTPUser != null && seIt.SMTPPassword != null)
			{
				sc.Credentials = new NetworkCredential(seIt.SMTPUser, seIt.SMTPPassword);
				sc.UseDefaultCredentials = false;
			}
			else
			{
				sc.UseDefaultCredentials = true;
			}
			MailMessage mm = new MailMessage();
			// MailAddress throws for a null or malformed sender or recipient before any sending is
			// attempted.
			mm.From = new MailAddress(userEmail);
			if (mailAdressList != null)
			{
				foreach (string r in mailAdressList)
				{
					mm.To.Add(new MailAddress(r));
				}
			}
			if (mailAdressCCList != null)
			{
				foreach (string rCC in mailAdressCCList)
				{
					mm.CC.Add(new MailAddress(rCC));
				}
			}

			mm.Body = message;
			mm.IsBodyHtml = true;
			mm.Subject = subject;

			if (!String.IsNullOrEmpty(attachmentFileName) && File.Exists(attachmentFileName))
			{
				//Copy file because the SmtpClient throws an exception if File is still open in other client (e.g. Word or Excel)
				File.Copy(attachmentFileName, attachmentFileName + ".cpy", true);
				// The copy gets ".cpy" appended to the full name, so "report.xlsx" becomes
				// "report.xlsx.cpy". An earlier copy of the same name is overwritten.
				mm.Attachments.Add(new System.Net.Mail.Attachment(attachmentFileName + ".cpy"));
			}

			try
			{
				sc.Send(mm);
			}
			catch (Exception e)
			{
				// Any send exception is wrapped, and only its message is kept.
				DaltedorTrace.WriteLineError(typeof(EmailUtil), ml.ml_string(117, @"Email an Support konnte nicht versendet werden! Fehler: ") + e.Message);
				throw new DaltedorMailSendException(e.Message);
			}
			// Disposing the message releases the attachment's open handle on the copy, which must
			// happen before the copy can be deleted below.
			mm.Dispose();
            if (File.Exists(attachmentFileName + ".cpy"))
            {
                File.Delete(attachmentFileName + ".cpy");
            }
		}
	}
}
