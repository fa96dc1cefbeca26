/*
 * Extension helpers shared by MySQL and SQLite data access. Strings bound to MySQL parameters pass
 * through Latin1, and strings read from non-SQLite readers pass through Utf. Six Turkish letters
 * are therefore swapped for Latin-1 characters on the way in and restored on the way out, while
 * SQLite values are left unchanged in both directions. The Read helpers turn DBNull into a default
 * value chosen per call.
 */
using MySql.Data.MySqlClient;
using System;
using System.Data;
using System.Data.Common;
using System.Xml.Serialization;
using System.Data.SQLite;


namespace TerminalRenkBeden.Helpers
{
    public static class MySql
    {
        /// <summary>
        /// Reverses Latin1 by mapping Ý, Þ, Ð, ð, ý and þ back to İ, Ş, Ğ, ğ, ı and ş. For example,
        /// a stored "ÞEKER" reads back as "ŞEKER".
        /// </summary>
        public static string Utf(this string str)
        {
            str = str.Replace('Ý', 'İ').Replace('Þ', 'Ş').Replace('Ð', 'Ğ').Replace('ð', 'ğ').Replace('ý', 'ı').Replace('þ', 'ş');
            return str;
        }
        public static string Latin1(this string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                str = str.Replace('İ', 'Ý').Replace('Ş', 'Þ').Replace('Ğ', 'Ð').Replace('ğ', 'ð').Replace('ı', 'ý').Replace('ş', 'þ');
                return str;
            }
            else
                return str;
        }
        /// <summary>
        /// Adds a parameter named "@" plus paramName. Only MySQL string values get the Latin1
        /// conversion, SQLite gets strings unchanged, and a command of any other type gets no
        /// parameter at all.
        /// </summary>
        public static void AddParameter(this DbCommand cmd, string paramName, object paramValue)
        {
            MySqlCommand mkcmd = cmd as MySqlCommand;
            SQLiteCommand sqlitecmd = cmd as SQLiteCommand;
            if (paramValue is string)
            {
                string str = Convert.ToString(paramValue);
                if (mkcmd != null)
                {
                    mkcmd.Parameters.AddWithValue("@" + paramName, str.Latin1());
                }
                if (sqlitecmd != null)
                {
                    sqlitecmd.Parameters.AddWithValue("@" + paramName, str);
                }
            }
            else
            {
                if (mkcmd != null)
                {
                    mkcmd.Parameters.AddWithValue("@" + paramName, paramValue);
                }
                if (sqlitecmd != null)
                {
                    sqlitecmd.Parameters.AddWithValue("@" + paramName, paramValue);
                }
            }
        }
        /// <summary>
        /// Uses the same "@" naming as AddParameter, but passes strings to MySQL without the Latin1
        /// conversion.
        /// </summary>
        public static void AddParameterUtf(this MySqlCommand cmd, string paramName, object paramValue)
        {
            if (paramValue is string)
            {
                cmd.Parameters.AddWithValue("@" + paramName, Convert.ToString(paramValue));
            }
            else
                cmd.Parameters.AddWithValue("@" + paramName, paramValue);
        }

        /// <summary>
        /// Compares column names ordinally and ignoring case, so "KOD" matches a column named
        /// "Kod". The Read helpers below index columns by name directly.
        /// </summary>
        public static bool ColumnExists(this IDataReader reader, string columnName)
        {
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (reader.GetName(i).Equals(columnName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// DBNull reads as false, and any other value goes through Convert.ToBoolean.
        /// </summary>
        public static bool ReadBoolean(this IDataReader reader, string columnName)
        {
            return (reader[columnName] == DBNull.Value) ? false : Convert.ToBoolean(reader[columnName]);
        }

        /// <summary>
        /// With isNullable true, a DBNull yields nullValue, which defaults to 0. With isNullable
        /// false, the value goes straight to Convert, which throws on DBNull. ReadDouble, ReadInt
        /// and ReadLong follow the same rule.
        /// </summary>
        public static decimal ReadDecimal(this IDataReader reader, string columnName, bool isNullable = true, decimal nullValue = 0)
        {
            return isNullable ? ((reader[columnName] == DBNull.Value) ? nullValue : Convert.ToDecimal(reader[columnName]))
                : (Convert.ToDecimal(reader[columnName]));
        }

        public static double ReadDouble(this IDataReader reader, string columnName, bool isNullable = true, double nullValue = 0)
        {
            return isNullable ? ((reader[columnName] == DBNull.Value) ? nullValue : Convert.ToDouble(reader[columnName]))
                : (Convert.ToDouble(reader[columnName]));
        }

        public static int ReadInt(this IDataReader reader, string columnName, bool isNullable = true, int nullValue = 0)
        {
            return isNullable ? ((reader[columnName] == DBNull.Value) ? nullValue : Convert.ToInt32(reader[columnName]))
                : (Convert.ToInt32(reader[columnName]));
        }

        public static long ReadLong(this IDataReader reader, string columnName, bool isNullable = true, long nullValue = 0)
        {
            return isNullable ? ((reader[columnName] == DBNull.Value) ? nullValue : Convert.ToInt64(reader[columnName]))
                : (Convert.ToInt64(reader[columnName]));
        }

        /// <summary>
        /// Reads a scalar string
        /// </summary>
        /// <param name="reader">IDataReader</param>
        /// <param name="columnName">Source column name</param>
        /// <returns>String fetched</returns>
        public static string ReadString(this IDataReader reader, string columnName, bool returnNullIfNull = false)
        {
            // DBNull gives null only when returnNullIfNull is set, and otherwise comes back as
            // DBNull's empty ToString text. SQLite values are returned as read, and values from
            // any other reader pass through Utf.
            if (reader[columnName] == DBNull.Value && returnNullIfNull) { return null; }
            else if (reader is SQLiteDataReader)
            {
                return reader[columnName].ToString();
            }
            else
                return reader[columnName].ToString().Utf();
        }

        /// <summary>
        /// Reads scalar datetime
        /// </summary>
        /// <param name="reader">IDataReader</param>
        /// <param name="columnName">Source column name</param>
        /// <returns>DateTime value</returns>
        public static DateTime? ReadDateTime(this IDataReader reader, string columnName)
        {
            // DBNull maps to a null DateTime? rather than to a default date.
            return reader[columnName] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(reader[columnName]);
        }

    }
}
