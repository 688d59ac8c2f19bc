using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Win32Mapi
{
    /// <summary>
    /// Sends a mail through the default mail client over Simple MAPI (MAPI32.DLL): Logon, then
    /// AddRecip and Attach, then Send, then Logoff. Where there is no MAPI mail client (no
    /// MAPI32.DLL), Logon and Send return false and Error tells why.
    /// </summary>
    public class Mapi
    {
        #region Simple MAPI

        private const int MAPI_LOGON_UI = 0x1;
        private const int MAPI_TO = 1;
        private const int MAPI_CC = 2;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiMessage
        {
            public int reserved;
            public string subject;
            public string noteText;
            public string messageType;
            public string dateReceived;
            public string conversationID;
            public int flags;
            public IntPtr originator;
            public int recipCount;
            public IntPtr recips;
            public int fileCount;
            public IntPtr files;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct MapiRecipDesc
        {
            public int reserved;
            public int recipClass;
            public string name;
            public string address;
            public int eIDSize;
            public IntPtr entryID;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct MapiFileDesc
        {
            public int reserved;
            public int flags;
            public int position;
            public string path;
            public string name;
            public IntPtr type;
        }

        [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
        private static extern int MAPILogon(IntPtr hwnd, string profileName, string password, int flags, int reserved, ref IntPtr session);

        [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
        private static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flags, int reserved);

        [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
        private static extern int MAPILogoff(IntPtr session, IntPtr hwnd, int flags, int reserved);

        #endregion

        private IntPtr m_session = IntPtr.Zero;
        private IntPtr m_hwnd = IntPtr.Zero;
        private int m_lastError;
        /// <summary>
        /// Set when MAPI itself could not be called; it then replaces the text of m_lastError.
        /// </summary>
        private string m_callError;
        private readonly List<MapiRecipDesc> m_recips = new List<MapiRecipDesc>();
        private readonly List<MailAttach> m_attachs = new List<MailAttach>();

        /// <summary>
        /// Opens a MAPI session (the mail client may ask for its profile).
        /// </summary>
        /// <param name="hwnd">Owner window of MAPI's dialogs, or zero.</param>
        public bool Logon(IntPtr hwnd)
        {
            m_hwnd = hwnd;
            m_session = IntPtr.Zero;
            return Call(() => MAPILogon(hwnd, null, null, MAPI_LOGON_UI, 0, ref m_session));
        }

        /// <summary>
        /// Adds a recipient; without an address the name (an e-mail address) is sent as SMTP
        /// address.
        /// </summary>
        public void AddRecip(string name, string addr, bool cc)
        {
            MapiRecipDesc recip = new MapiRecipDesc();
            recip.recipClass = cc ? MAPI_CC : MAPI_TO;
            recip.name = name;
            recip.address = addr ?? "SMTP:" + name;
            m_recips.Add(recip);
        }

        /// <summary>
        /// Adds a file to send along.
        /// </summary>
        public void Attach(string path)
        {
            MailAttach attach = new MailAttach();
            attach.position = -1;
            attach.path = path;
            attach.name = Path.GetFileName(path);
            m_attachs.Add(attach);
        }

        /// <summary>
        /// Sends the mail to the recipients added so far, with the attached files, and then
        /// forgets both.
        /// </summary>
        public bool Send(string subject, string text)
        {
            MapiMessage message = new MapiMessage();
            message.subject = subject;
            message.noteText = text;
            message.recipCount = m_recips.Count;
            message.recips = ToMemory(m_recips);
            List<MapiFileDesc> files = new List<MapiFileDesc>();
            foreach (MailAttach attach in m_attachs)
            {
                MapiFileDesc file = new MapiFileDesc();
                file.position = attach.position;
                file.path = attach.path;
                file.name = attach.name;
                files.Add(file);
            }
            message.fileCount = files.Count;
            message.files = ToMemory(files);
            try
            {
                return Call(() => MAPISendMail(m_session, m_hwnd, message, 0, 0));
            }
            finally
            {
                FreeMemory<MapiRecipDesc>(message.recips, m_recips.Count);
                FreeMemory<MapiFileDesc>(message.files, files.Count);
                m_recips.Clear();
                m_attachs.Clear();
            }
        }

        /// <summary>
        /// Closes the session opened by Logon.
        /// </summary>
        public void Logoff()
        {
            if (m_session != IntPtr.Zero)
            {
                Call(() => MAPILogoff(m_session, m_hwnd, 0, 0));
                m_session = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Why the last call failed.
        /// </summary>
        public string Error()
        {
            if (m_callError != null)
            {
                return m_callError;
            }
            switch (m_lastError)
            {
                case 0: return "OK";
                case 1: return "Abbruch durch den Benutzer";
                case 3: return "Anmeldung beim Mailprogramm fehlgeschlagen";
                case 5: return "Nicht genügend Speicher";
                case 9: return "Zu viele Empfänger";
                case 11: return "Anhang nicht gefunden";
                case 12: return "Anhang konnte nicht geöffnet werden";
                case 14: return "Unbekannter Empfänger";
                case 15: return "Ungültiger Empfänger";
                case 25: return "Mehrdeutiger Empfänger";
                default: return "MAPI-Fehler " + m_lastError;
            }
        }

        /// <summary>
        /// Runs one MAPI call; true when it answered success. A missing MAPI32.DLL (or entry) is
        /// a failure, not an exception.
        /// </summary>
        private bool Call(Func<int> mapiCall)
        {
            m_callError = null;
            try
            {
                m_lastError = mapiCall();
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
                m_lastError = -1;
                m_callError = "MAPI ist nicht verfügbar: " + e.Message;
            }
            return m_lastError == 0;
        }

        private static IntPtr ToMemory<T>(List<T> items)
        {
            if (items.Count == 0)
            {
                return IntPtr.Zero;
            }
            int size = Marshal.SizeOf(typeof(T));
            IntPtr memory = Marshal.AllocHGlobal(size * items.Count);
            for (int i = 0; i < items.Count; i++)
            {
                Marshal.StructureToPtr(items[i], new IntPtr(memory.ToInt64() + i * size), false);
            }
            return memory;
        }

        private static void FreeMemory<T>(IntPtr memory, int count)
        {
            if (memory != IntPtr.Zero)
            {
                int size = Marshal.SizeOf(typeof(T));
                for (int i = 0; i < count; i++)
                {
                    Marshal.DestroyStructure(new IntPtr(memory.ToInt64() + i * size), typeof(T));
                }
                Marshal.FreeHGlobal(memory);
            }
        }
    }
}
