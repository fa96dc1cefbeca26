using System;
using System.Collections.Generic;
using System.IO;
using System.Data.SQLite;
using TerminalRenkBeden;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TerminalRenkBeden.Tests
{
    /// <summary>
    /// Test helper: a fresh terminal.db from the shipped schema, with the settings the start
    /// loads, and the users and definitions imported from the ERP stand-in where asked.
    /// </summary>
    public static class TestDb
    {
        public static void Yeni()
        {
            SQLiteConnection.ClearAllPools();
            File.Delete(new SQLiteConnectionStringBuilder(Dal.LocalConnString).DataSource);
            Program.VeritabaniOlustur();
            Program.AyarlariYukle();
        }

        /// <summary>
        /// Fresh database with the ERP's users and definitions, logged in as the sample user.
        /// </summary>
        public static void GirisYapilmis()
        {
            Yeni();
            Forms.FrmGiris.KullanicilariIceAktar();
            Program.Kullanici = LocalDal.KullaniciGirisi("T1", "1234");
            Assert.NotNull(Program.Kullanici);
        }

        public static object Scalar(string sql)
        {
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(sql, conn))
                    return cmd.ExecuteScalar();
            }
        }
    }
}
