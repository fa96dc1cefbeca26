using MySql.Data.MySqlClient;

using TerminalRenkBeden.Entities;

namespace TerminalRenkBeden.Helpers
{
    /// <summary>
    /// Reads settings and counters of the ERP database on their own connection, outside any
    /// transaction the caller holds.
    /// </summary>
    public static class Drariza
    {
        /// <summary>
        /// Reserves the user's next waybill number: reads the user's waybill series and last
        /// number, stores last number + 1 as the new last number and returns the series in
        /// String1 and the reserved number in String2. An empty last number counts as 0.
        /// </summary>
        public static StringString SonIrsaliyeNo(string connString, string userCode)
        {
            using (MySqlConnection conn = new MySqlConnection(connString))
            {
                MySqlTransaction tr = null;
                try
                {
                    conn.Open();
                    // The read and the counter update share one transaction, so a failed update
                    // leaves the counter as it was.
                    tr = conn.BeginTransaction();

                    string seriNo = "";
                    string sonNo = "";
                    using (MySqlCommand cmd = new MySqlCommand("SELECT GETRUMUZVARFUNC('IRSALIYE','IrsaliyeSeriNo',@rumuz) IrsaliyeSeriNo, GETRUMUZVARFUNC('IRSALIYE','SonIrsaliyeNo',@rumuz) IrsaliyeNo", conn))
                    {
                        cmd.Transaction = tr;
                        cmd.AddParameter("rumuz", userCode);
                        MySqlDataReader dr = cmd.ExecuteReader();
                        try
                        {
                            if (dr.Read())
                            {
                                seriNo = dr.ReadString("IrsaliyeSeriNo", false);
                                sonNo = dr.ReadString("IrsaliyeNo", false);
                            }
                        }
                        finally
                        {
                            dr.Close();
                        }
                    }

                    // A non-numeric last number throws here and nothing is reserved.
                    int yeniNo = (string.IsNullOrEmpty(sonNo.Trim()) ? 0 : int.Parse(sonNo.Trim())) + 1;

                    using (MySqlCommand cmd = new MySqlCommand("CALL SETUSERVAR('IRSALIYE','SonIrsaliyeNo',@sonno,@rumuz)", conn))
                    {
                        cmd.Transaction = tr;
                        cmd.AddParameter("sonno", yeniNo);
                        cmd.AddParameter("rumuz", userCode);
                        cmd.ExecuteNonQuery();
                    }

                    tr.Commit();
                    return new StringString { String1 = seriNo, String2 = yeniNo.ToString() };
                }
                catch
                {
                    // tr is null when Open or BeginTransaction failed.
                    if (tr != null)
                        tr.Rollback();
                    throw;
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Returns the text of a general setting, matching the section without regard to case, or
        /// null when the setting is missing.
        /// </summary>
        public static string GetAppVar(string connString, string section, string key)
        {
            using (MySqlConnection conn = new MySqlConnection(connString))
            {
                try
                {
                    conn.Open();
                    using (MySqlCommand cmd = new MySqlCommand("SELECT GETMYSANTOSVARFUNC(@section,@key) deger", conn))
                    {
                        cmd.AddParameter("section", section);
                        cmd.AddParameter("key", key);
                        MySqlDataReader dr = cmd.ExecuteReader();
                        try
                        {
                            if (dr.Read())
                                return dr.ReadString("deger", true);
                            return null;
                        }
                        finally
                        {
                            dr.Close();
                        }
                    }
                }
                finally
                {
                    conn.Close();
                }
            }
        }
    }
}
