/*
 * Stores the remembered logon details and logon options of the current user as binary-serialized
 * files. WriteUserLogonData encrypts the password with a passphrase and salt stored in the same
 * object. ReadUserLogonData reverses this and falls back to fixed legacy values when those fields
 * are absent. When only the older encrypted XML file exists, the reader converts it to the newer
 * format by writing it once. Both readers deserialize through LogonDataBinder, which rejects any
 * type name other than the expected one, and they return default objects when a file is missing or
 * unreadable; all write errors are swallowed.
 */
using System;
using System.Linq;
using System.Text;
using Com.MelsaTo.FrameworkCommon.Constants;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using Com.MelsaTo.WebService.AdminService;
using System.Xml;
using Com.MelsaTo.FrameworkCommon.Base.Security;
using Com.MelsaTo.FormsFramework.Utility;
using System.Windows.Forms;

namespace Com.MelsaTo.FormsFramework.Configuration
{
    /// <summary>
    /// Serialized field by field, including the backing fields of the auto-properties, so changing
    /// field names or types can stop existing files from deserializing. Password holds cipher text
    /// in the file and decrypted text in objects returned by ReadUserLogonData.
    /// </summary>
    [Serializable()]
    internal class UserLogonData
    {
        private string m_customer;
        private string m_userName;
        private string m_mandantNumber;
        private string m_password;
        private DateTime m_datum;

        public string Customer
        {
            get { return m_customer; }
            set { m_customer = value; }
        }

        public string UserName
        {
            get { return m_userName; }
            set { m_userName = value; }
        }

        public string MandantNumber
        {
            get { return m_mandantNumber; }
            set { m_mandantNumber = value; }
        }

        public string Password
        {
            get { return m_password; }
            set { m_password = value; }
        }

        public DateTime Datum
        {
            get { return m_datum; }
            set { m_datum = value; }
        }

        /// <summary>
        /// Passphrase and SaltValue are the per-user inputs for encrypting Password. They are
        /// generated on the first write and reused afterwards.
        /// </summary>
        public string Passphrase { get; set; }

        public string SaltValue { get; set; }

        /// <summary>
        /// Compared with Crypt.securityVersion; a mismatch on read triggers re-encryption and a new
        /// write.
        /// </summary>
        public string SecurityVersion { get; set; }
    }

    internal class UserLogonDataHelper
    {
        /// <summary>
        /// Allows only the expected type to be read from the stored files
        /// </summary>
        private sealed class LogonDataBinder : SerializationBinder
        {
            private readonly Type m_allowedType;

            internal LogonDataBinder(Type allowedType)
            {
                m_allowedType = allowedType;
            }

            /// <summary>
            /// Only the full type name is compared and the assembly name is ignored. Any other name
            /// throws; the reader's catch swallows the exception and returns the default object.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (m_allowedType.FullName == typeName)
                {
                    return m_allowedType;
                }
                throw new SerializationException("Unexpected type in stored logon data: " + typeName);
            }
        }

        /// <summary>
        /// Writes data object into users profile
        /// </summary>
        /// <param name="data">UserData Object</param>
        internal static void WriteUserLogonData(UserLogonData data)
        {
            if (data != null)
            {
                Stream stream = null;
                try
                {
                    // The object passed in is changed: SecurityVersion is updated, a missing
                    // passphrase and salt are generated, and Password is replaced by its cipher
                    // text. A caller that keeps using the object must decrypt again.
                    if (!Crypt.securityVersion.Equals(data.SecurityVersion))
                    {
                        data.SecurityVersion = Crypt.securityVersion;
                    }
                    if (string.IsNullOrEmpty(data.Passphrase))
                    {
                        data.Passphrase = Crypt.GenerateRandomString();
                    }
                    if (string.IsNullOrEmpty(data.SaltValue))
                    {
                        data.SaltValue = Crypt.GenerateRandomString();
                    }
                    // Encryption happens before the file is opened, so a failure to create the
                    // file still leaves Password encrypted in the caller's object.
                    data.Password = Crypt.EncryptStringWithRijndael(data.Password, data.Passphrase, data.SaltValue);

                    BinaryFormatter serializer = new BinaryFormatter();
                    // FileMode.Create replaces the previous file, and FileShare.None blocks other
                    // opens until the stream closes.
                    stream = new FileStream(ApplicationConstants.m_UserDataFileName,
                                             FileMode.Create,
                                             FileAccess.Write, FileShare.None);

                    serializer.Serialize(stream, data);
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (stream != null)
                    {
                        stream.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Reads saved Userdata
        /// </summary>
        /// <returns>UserData or null</returns>
        internal static UserLogonData ReadUserLogonData()
        {
            // Starts from an empty object, which is returned unchanged when neither file exists or
            // reading fails early.
            IFormatter formatter = new BinaryFormatter { Binder = new LogonDataBinder(typeof(UserLogonData)) };
            UserLogonData data = new UserLogonData();
            Stream stream = null;

            // Older location: a text file under the roaming application data folder, used only
            // when the newer file is absent.
            string dataFileNameOld = System.IO.Path.Combine(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "ATLAS_Ausfuhr"), "userdata.dat");
            string dataFileNameNew = ApplicationConstants.m_UserDataFileName;

            try
            {
                if (System.IO.File.Exists(dataFileNameNew))
                {
                    stream = new FileStream(dataFileNameNew, FileMode.Open, FileAccess.Read, FileShare.None);
                    data = (UserLogonData)formatter.Deserialize(stream);
                    // Files written without a passphrase or salt are decrypted with the fixed
                    // legacy values from Crypt.
                    data.Password = Crypt.DecryptStringWithRijndael(data.Password, data.Passphrase ?? Crypt.m_oldPassPhrase, data.SaltValue ?? Crypt.m_oldSaltValue);
                    
                    stream.Close();

                    // Re-encrypts with the current settings. The write encrypts Password in place,
                    // so it is decrypted again for the returned object, also when the write failed.
                    if (!Crypt.securityVersion.Equals(data.SecurityVersion) && !string.IsNullOrEmpty(data.Password))
                    {
                        WriteUserLogonData(data);
                        data.Password = Crypt.DecryptStringWithRijndael(data.Password, data.Passphrase, data.SaltValue);
                    }
                }
                else if (System.IO.File.Exists(dataFileNameOld))
                {
                    StreamReader streamReader = null;

                    try
                    {
                        // Only the last line of the old file is kept; earlier lines are read and
                        // dropped. If no reader is returned, the text stays empty and no field is
                        // filled.
                        streamReader = ConfigStreamUtil.GetReaderApplicationData("userdata.dat", "ATLAS_Ausfuhr", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), System.Text.Encoding.Default, false);

                        string crypted = string.Empty;
                        string line;

                        if (streamReader != null)
                        {
                            using (streamReader)
                            {
                                while ((line = streamReader.ReadLine()) != null)
                                {
                                    crypted = line;
                                }
                            }
                        }

                        // The decrypted text is XML with a UserLogonData root. Each child element
                        // that exists fills the matching property, and missing ones stay null.
                        string uncrypted = Crypt.DecryptStringWithRijndael(crypted, Crypt.m_oldPassPhrase, Crypt.m_oldSaltValue);
                        XmlDocument doc = new XmlDocument();
                        doc.XmlResolver = null;
                        if (!string.IsNullOrEmpty(uncrypted))
                        {
                            doc.LoadXml(uncrypted);

                            XmlNode node = doc.SelectSingleNode("/UserLogonData/Customer");
                            if (node != null)
                            {
                                data.Customer = node.InnerText;
                            }

                            node = doc.SelectSingleNode("/UserLogonData/UserName");
                            if (node != null)
                            {
                                data.UserName = node.InnerText;
                            }

                            node = doc.SelectSingleNode("/UserLogonData/MandantNumber");
                            if (node != null)
                            {
                                data.MandantNumber = node.InnerText;
                            }

                            // Password is copied as stored in the XML. The write below encrypts it
                            // with the passphrase and salt read alongside, or with new random ones
                            // when those elements are missing.
                            node = doc.SelectSingleNode("/UserLogonData/Password");
                            if (node != null)
                            {
                                data.Password = node.InnerText;
                            }

                            node = doc.SelectSingleNode("/UserLogonData/PassPhrase");
                            if (node != null)
                            {
                                data.Passphrase = node.InnerText;
                            }

                            node = doc.SelectSingleNode("/UserLogonData/SaltValue");
                            if (node != null)
                            {
                                data.SaltValue = node.InnerText;
                            }

                        }
                        // This write creates the newer file, so later calls read that one instead;
                        // the old file itself is not removed. Any failure during the conversion is
                        // swallowed, and the partly filled object is returned.
                        WriteUserLogonData(data);
                        data.Password = Crypt.DecryptStringWithRijndael(data.Password, data.Passphrase ?? Crypt.m_oldPassPhrase, data.SaltValue ?? Crypt.m_oldSaltValue);
                    }
                    catch
                    {
                    }
                    finally
                    {
                        if (streamReader != null)
                        {
                            streamReader.Close();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
            return data;
        }

        /// <summary>
        /// Writes login options setting for user into users profile
        /// </summary>
        /// <param name="data">LogonOptions Object</param>
        internal static void WriteLogonOptions(LogonOptions data)
        {
            // Nothing is written for null. Otherwise the whole options object replaces the
            // previous file, and errors are swallowed.
            if (data != null)
            {
                Stream stream = null;
                try
                {
                    BinaryFormatter serializer = new BinaryFormatter();
                    stream = new FileStream(ApplicationConstants.m_LogonOptsFileName,
                                             FileMode.Create,
                                             FileAccess.Write, FileShare.None);

                    serializer.Serialize(stream, data);
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (stream != null)
                    {
                        stream.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Reads Login options setting for user.
        /// </summary>
        /// <returns>LoginOption or default settings</returns>
        internal static LogonOptions ReadLogonOptions()
        {
            // A missing file makes the FileStream constructor throw. That exception is swallowed,
            // so the defaults with both flags false are returned.
            IFormatter formatter = new BinaryFormatter { Binder = new LogonDataBinder(typeof(LogonOptions)) };
            LogonOptions data = new LogonOptions(); ;
            Stream stream = null;
            try
            {
                stream = new FileStream(ApplicationConstants.m_LogonOptsFileName,
                                          FileMode.Open,
                                          FileAccess.Read, FileShare.None);
                data = (LogonOptions)formatter.Deserialize(stream);
                stream.Close();
            }
            catch (Exception)
            {
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }

            return data;
        }
    }

    /// <summary>
    /// Both flags default to false, which is also what ReadLogonOptions returns when the file
    /// cannot be read.
    /// </summary>
    [Serializable()]
    internal class LogonOptions
    {
        private bool _useLdapAuthentification = false;
        private bool forceManualLogin = false;

        public bool ForceManualLogin
        {
            get { return forceManualLogin; }
            set { forceManualLogin = value; }
        }

        public bool UseLdapAuthentification
        {
            get { return _useLdapAuthentification; }
            set { _useLdapAuthentification = value; }
        }
    }
}
