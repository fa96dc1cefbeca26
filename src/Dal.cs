/*
 * Builds the program's two connection strings: a SQLite one for a database file beside the
 * executable, and a MySQL one read from an XML settings file. The static constructor fills both
 * once, on the first use of the class. With a debugger attached, the SQLite string points at a
 * test file and the MySQL string is built from fixed values instead of the file. Any failure while
 * reading the file is shown in a message box, and the MySQL string is then null.
 */
using System;
using System.Data.SQLite;
using MySql.Data.MySqlClient;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using TerminalRenkBeden.Entities;
using TerminalRenkBeden.Helpers;

namespace TerminalRenkBeden
{
    public static class Dal
    {
        /// <summary>
        /// Set once by the static constructor from GetMySqlConnStringFromXml, so it is null when
        /// that method failed.
        /// </summary>
        public static string DrarizaConnString = "";

        public static string LocalConnString = "";

        static Dal()
        {
            // Location gives the executable's folder, so the database files are expected next to
            // it.
            string userDir = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            LocalConnString = "Data Source=" + Path.Combine(userDir, "terminal.db") + ";Version=3;";

            // The debug check runs after the normal assignment and overwrites it, so under a
            // debugger the code never opens the regular database file.
            if (Debugger.IsAttached)
                LocalConnString = "Data Source=" + Path.Combine(userDir, "terminaltest.db") + ";Version=3;";

            DrarizaConnString = GetMySqlConnStringFromXml();
        }

        /// <summary>
        /// Every exception in the file path is caught, shown and turned into a null return: a
        /// missing file, malformed XML, a missing node or value attribute, or a port that
        /// uint.Parse rejects.
        /// </summary>
        public static string GetMySqlConnStringFromXml()
        {
            if (Debugger.IsAttached)
            {
                MySqlConnectionStringBuilder connString = new MySqlConnectionStringBuilder
                {
                    Server = "203.0.113.10",
                    Database = "demodb",
                    Port = 4112,
                    UserID = "drariza",
                    Password = "PASSWORD_PLACEHOLDER",
                    CharacterSet = "latin1",
                    DefaultCommandTimeout = 14440,
                    AllowUserVariables = true
                };

                return connString.ToString();
            }

            try
            {
                string file = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "jbibaglanti.xml");

                // The path goes in as the inner exception, so the catch shows the path as the
                // message body and the coded text as the caption.
                if (!File.Exists(file))
                    throw new Exception("Hata Kodu - 016: Dosya Okunamadı!", new FileNotFoundException(file));

                XmlDocument doc = new XmlDocument();
                doc.Load(file);

                XmlElement root = doc.DocumentElement;
                // Settings are matched by position, not by name: the first child of the root must
                // hold five elements, in the order server, user, password, port and database, each
                // with a value attribute.
                XmlNodeList nodeList = root.ChildNodes.Item(0).ChildNodes;

                string server = nodeList.Item(0).Attributes["value"].Value;
                string uid = nodeList.Item(1).Attributes["value"].Value;
                string pass = nodeList.Item(2).Attributes["value"].Value;
                string port = nodeList.Item(3).Attributes["value"].Value;
                string db = nodeList.Item(4).Attributes["value"].Value;

                // The port is not checked here; an empty or non-numeric port fails later in
                // uint.Parse and ends in the catch.
                if (string.IsNullOrEmpty(server) || string.IsNullOrEmpty(uid) || string.IsNullOrEmpty(db) || string.IsNullOrEmpty(pass))
                {
                    throw new Exception("Bağlantı ayarlarınız eksik. Lütfen yönetim panelinden ayarlarınızı kontrol edin.");
                }

                MySqlConnectionStringBuilder connString = new MySqlConnectionStringBuilder
                {
                    Server = server,
                    Database = db,
                    Port = uint.Parse(port),
                    UserID = uid,
                    Password = pass,
                    CharacterSet = "latin1",
                    DefaultCommandTimeout = 14440,
                    AllowUserVariables = true
                };

                return connString.ToString();
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                    MessageBox.Show(ex.InnerException.Message, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                else
                    MessageBox.Show(ex.Message, "Hata!", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }

            return null;
        }
    }
}
