/*
 * Loads and stores shortage documents in a local SQLite database reached through
 * Dal.LocalConnString: a header row in eksikler and its lines in eksikkalemleri, tied together by
 * DokumanId. A scanned barcode is turned into one line by looking it up in stoklar. Saving,
 * updating and deleting each run inside one ReadCommitted transaction that is rolled back and
 * rethrown with a numbered message on failure. Two readers load the lines of one header and every
 * header whose Gonderildi is 0. Each method opens and closes its own connection, so calls share no
 * state and need no particular order.
 */
using System;
using System.ComponentModel;
using System.Data.SQLite;
using TerminalRenkBeden.Entities;
using TerminalRenkBeden.Helpers;

namespace TerminalRenkBeden
{
    using MySql = TerminalRenkBeden.Helpers.MySql;
    /// <summary>
    /// Holds no fields; every method builds its own SQLiteConnection, so nothing survives between
    /// calls.
    /// </summary>
    public static class EksikDal
    {
        #region BarkoddanSatirOlustur
        /// <summary>
        /// Returns null when no stoklar row matches the barcode. Database errors here are not
        /// wrapped and reach the caller as thrown.
        /// </summary>
        public static Kalem BarkoddanSatirOlustur(string barkod, char alissatis)
        {
            double miktar = 0;
            Kalem item = null;

            if (barkod.StartsWith("27") || barkod.StartsWith("28") || barkod.StartsWith("29"))
            {
                miktar = Convert.ToDouble(barkod.Substring(7, 5)) / 1000;
                barkod = barkod.Substring(2, 5);
            }
            else
                miktar = 1;

            using (SQLiteConnection cnn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    cnn.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(@"SELECT * from stoklar
                WHERE BarkodKodu = @Kodu;"
                    , cnn))
                    {
                        MySql.AddParameter(cmd, "Kodu", barkod);

                        SQLiteDataReader dr = cmd.ExecuteReader();

                        // If several rows share the barcode, each one overwrites item, so the last
                        // row read is returned.
                        while (dr.Read())
                        {
                            item = new Kalem();
                            item.StokId = MySql.ReadInt(dr, "id", false, 0);
                            item.StokKodu = MySql.ReadString(dr, "kodu", false);
                            item.StokCinsi = MySql.ReadString(dr, "cinsi", false);
                            item.Barkod = MySql.ReadString(dr, "barkodkodu", false);
                            item.Birim = MySql.ReadString(dr, "birim", false);
                            // Carpan falls back to 0 when the column cannot be read as a value.
                            // The miktar below comes from the barcode, not from the table.
                            item.Carpan = MySql.ReadDouble(dr, "carpan", true, 0d);
                            item.Miktar = miktar;
                        }
                        dr.Close();
                    }
                }
                finally
                {
                    // Closing in finally still runs if the reader throws; the using block then
                    // disposes the connection.
                    cnn.Close();
                }
            }

            return item;
        }
        #endregion

        #region EksikBildir
        /// <summary>
        /// Only the header's date and codes plus its line list are used; e.Id is not read or set,
        /// and the generated id stays inside this method.
        /// </summary>
        public static void EksikBildir(Eksik e)
        {
            int id;

            using (SQLiteConnection cnn = new SQLiteConnection(Dal.LocalConnString))
            {
                SQLiteTransaction dbTran = null;

                try
                {
                    cnn.Open();
                    // Header and lines are written in one transaction, so a failure on any line
                    // leaves no partial document behind.
                    dbTran = cnn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);

                    using (SQLiteCommand cmd = new SQLiteCommand(@"INSERT INTO eksikler
                (DepoKodu, SubeKodu, Tarih)
                VALUES(@depoKodu, @subeKodu, @tarih);", cnn))
                    {
                        // SQLiteCommand does not pick up the connection's transaction by itself,
                        // so every command here is given dbTran explicitly.
                        cmd.Transaction = dbTran;
                        MySql.AddParameter(cmd, "tarih", e.Tarih);
                        MySql.AddParameter(cmd, "depoKodu", e.DepoKodu);
                        MySql.AddParameter(cmd, "subeKodu", e.SubeKodu);

                        cmd.ExecuteNonQuery();
                    }

                    // last_insert_rowid() is tracked per connection and reports the most recent
                    // insert. It must run on this same connection right after the header insert.
                    // Run after the line inserts, it would return the last line's rowid instead.
                    using (SQLiteCommand cmd = new SQLiteCommand("SELECT last_insert_rowid();", cnn))
                    {
                        cmd.Transaction = dbTran;
                        id = Convert.ToInt32(cmd.ExecuteScalar());
                    }

                    // An empty Kalemler still commits a header with no lines. A null Kalemler
                    // throws here and rolls back the header insert.
                    foreach (Kalem item in e.Kalemler)
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(@"INSERT INTO eksikkalemleri 
                    (StokId, StokKodu, StokCinsi, Miktar, Birim, DokumanId, Carpan, Barkod)
                    VALUES (@Stokid, @StokKodu, @StokCinsi, @Miktar, @Birim, @Dokumanid, @carpan, @barkod)", cnn))
                        {
                            cmd.Transaction = dbTran;
                            MySql.AddParameter(cmd, "Stokid", item.StokId);
                            MySql.AddParameter(cmd, "StokKodu", item.StokKodu);
                            MySql.AddParameter(cmd, "StokCinsi", item.StokCinsi);
                            MySql.AddParameter(cmd, "Miktar", item.Miktar);
                            MySql.AddParameter(cmd, "Birim", item.Birim);
                            // Every line points at the header id just read, which is how
                            // KalemleriGetir finds them later.
                            MySql.AddParameter(cmd, "Dokumanid", id);
                            MySql.AddParameter(cmd, "carpan", item.Carpan);
                            MySql.AddParameter(cmd, "barkod", item.Barkod);

                            cmd.ExecuteNonQuery();
                        }
                    }

                    dbTran.Commit();
                }
                catch (Exception err)
                {
                    // dbTran is still null when Open or BeginTransaction itself failed, and then
                    // there is nothing to roll back.
                    if (dbTran != null)
                        dbTran.Rollback();
                    // The original exception is kept as the inner exception under error code 023.
                    throw new Exception("Hata Kodu - 023 : Eksik Kaydedilemedi!", err);
                }
                finally
                {
                    cnn.Close();
                }
            }
        }
        #endregion

        #region EksikGuncelle
        /// <summary>
        /// Rewrites the header and replaces its lines wholesale rather than diffing them. The
        /// affected row count is never checked, so an Id with no header row updates nothing but
        /// still gets its lines deleted and reinserted.
        /// </summary>
        public static void EksikGuncelle(Eksik item)
        {
            using (SQLiteConnection cnn = new SQLiteConnection(Dal.LocalConnString))
            {
                SQLiteTransaction dbTran = null;

                try
                {
                    cnn.Open();
                    dbTran = cnn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);

                    using (SQLiteCommand cmd = new SQLiteCommand(@"UPDATE eksikler 
                SET Tarih = @Tarih,
                DepoKodu = @DepoKodu,
                SubeKodu = @SubeKodu WHERE Id = @id"
                    , cnn))
                    {
                        cmd.Transaction = dbTran;
                        MySql.AddParameter(cmd, "id", item.Id);
                        MySql.AddParameter(cmd, "Tarih", item.Tarih);
                        MySql.AddParameter(cmd, "DepoKodu", item.DepoKodu);
                        MySql.AddParameter(cmd, "SubeKodu", item.SubeKodu);

                        cmd.ExecuteNonQuery();
                    }

                    // Removing every existing line first means lines dropped from item.Kalemler
                    // disappear. Lines that are kept get new row ids when they are reinserted
                    // below.
                    using (SQLiteCommand cmd = new SQLiteCommand(@"DELETE FROM eksikkalemleri WHERE DokumanId = @id"
                        , cnn))
                    {
                        cmd.Transaction = dbTran;
                        MySql.AddParameter(cmd, "id", item.Id);
                        cmd.ExecuteNonQuery();
                    }

                    // Lines are linked by item.Id, not by g.ParentId or g.Id, so any Id a line
                    // already carries is ignored.
                    foreach (Kalem g in item.Kalemler)
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(@"INSERT INTO eksikkalemleri 
                    (DokumanId, StokId, Miktar, Birim, StokKodu, StokCinsi, Carpan, Barkod)
                    VALUES(@dokumanid, @stokid, @miktar, @birim, @StokKodu, @StokCinsi, @carpan, @barkod)", cnn))
                        {
                            cmd.Transaction = dbTran;
                            MySql.AddParameter(cmd, "dokumanid", item.Id);
                            MySql.AddParameter(cmd, "stokid", g.StokId);
                            MySql.AddParameter(cmd, "miktar", g.Miktar);
                            MySql.AddParameter(cmd, "birim", g.Birim);
                            MySql.AddParameter(cmd, "StokKodu", g.StokKodu);
                            MySql.AddParameter(cmd, "StokCinsi", g.StokCinsi);
                            MySql.AddParameter(cmd, "carpan", g.Carpan);
                            MySql.AddParameter(cmd, "barkod", g.Barkod);
                            cmd.ExecuteNonQuery();
                        }
                    }

                    dbTran.Commit();
                }
                catch (Exception err)
                {
                    if (dbTran != null)
                        dbTran.Rollback();
                    throw new Exception("Hata Kodu - 024 : Eksik Güncellenemedi!", err);
                }
                finally
                {
                    cnn.Close();
                }
            }
        }
        #endregion

        #region EksikSil
        /// <summary>
        /// Only e.Id is used. An Id that matches nothing deletes zero rows and still commits
        /// without error.
        /// </summary>
        public static void EksikSil(Eksik e)
        {
            using (SQLiteConnection cnn = new SQLiteConnection(Dal.LocalConnString))
            {
                SQLiteTransaction dbTran = null;

                try
                {
                    cnn.Open();
                    dbTran = cnn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);

                    // Lines are removed before their header, so no line is ever left pointing at a
                    // missing header, even mid-transaction.
                    using (SQLiteCommand cmd = new SQLiteCommand(@"DELETE FROM eksikkalemleri WHERE dokumanId = @id", cnn))
                    {
                        cmd.Transaction = dbTran;
                        MySql.AddParameter(cmd, "id", e.Id);
                        cmd.ExecuteNonQuery();
                    }

                    using (SQLiteCommand cmd = new SQLiteCommand(@"DELETE FROM eksikler WHERE Id = @id", cnn))
                    {
                        cmd.Transaction = dbTran;
                        MySql.AddParameter(cmd, "id", e.Id);
                        cmd.ExecuteNonQuery();
                    }

                    dbTran.Commit();
                }
                catch (Exception err)
                {
                    if (dbTran != null)
                        dbTran.Rollback();
                    throw new Exception("Hata Kodu - 029 : Eksik Silinemedi!", err);
                }
                finally
                {
                    cnn.Close();
                }
            }
        }
        #endregion

        #region KalemleriGetir
        /// <summary>
        /// With no matching rows the result is an empty list, not null. Any failure is wrapped
        /// under error code 031.
        /// </summary>
        public static BindingList<Kalem> KalemleriGetir(int eksikId)
        {
            BindingList<Kalem> list = new BindingList<Kalem>();
            Kalem item = null;

            using (SQLiteConnection cnn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    cnn.Open();

                    // SELECT * is read by column name below, so column order in eksikkalemleri
                    // does not matter.
                    using (SQLiteCommand cmd = new SQLiteCommand(@"SELECT *
                from eksikkalemleri 
                WHERE dokumanId = @id", cnn))
                    {
                        MySql.AddParameter(cmd, "id", eksikId);

                        SQLiteDataReader dr = cmd.ExecuteReader();

                        while (dr.Read())
                        {
                            item = new Kalem();
                            item.Id = MySql.ReadInt(dr, "id", false, 0);
                            item.StokId = MySql.ReadInt(dr, "stokid", false, 0);
                            item.StokKodu = MySql.ReadString(dr, "stokkodu", false);
                            item.StokCinsi = MySql.ReadString(dr, "stokcinsi", false);
                            item.Miktar = MySql.ReadDouble(dr, "miktar", true, 0d);
                            item.Birim = MySql.ReadString(dr, "birim", false);
                            item.Carpan = MySql.ReadDouble(dr, "carpan", true, 0d);
                            // ParentId is taken from the argument rather than read back from the
                            // DokumanId column.
                            item.ParentId = eksikId;
                            item.Barkod = MySql.ReadString(dr, "barkod", false);
                            list.Add(item);
                        }
                        dr.Close();
                    }
                    // The return sits inside try, and the finally below still closes the
                    // connection before the list reaches the caller.
                    return list;
                }
                catch (Exception e)
                {
                    throw new Exception("Hata Kodu - 031 : Eksik Kalemleri Getirilemedi!", e);
                }
                finally
                {
                    cnn.Close();
                }
            }
        }
        #endregion

        #region TumGonderilmemisEksikleriGetir
        /// <summary>
        /// Only headers are loaded; each Eksik's Kalemler is left as the Eksik constructor sets it
        /// and must be filled through KalemleriGetir.
        /// </summary>
        public static BindingList<Eksik> TumGonderilmemisEksikleriGetir()
        {
            BindingList<Eksik> list = new BindingList<Eksik>();
            Eksik item = null;

            using (SQLiteConnection cnn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    cnn.Open();

                    // Gonderildi is never written by the methods here, so which rows match depends
                    // on how that column is set elsewhere.
                    using (SQLiteCommand cmd = new SQLiteCommand(@"SELECT 
                Id, SubeKodu, DepoKodu, Tarih from 
                eksikler WHERE Gonderildi = 0", cnn))
                    {
                        SQLiteDataReader dr = cmd.ExecuteReader();

                        while (dr.Read())
                        {
                            item = new Eksik();
                            item.Id = MySql.ReadInt(dr, "id", true, 0);
                            item.SubeKodu = MySql.ReadString(dr, "subekodu", true);
                            item.DepoKodu = MySql.ReadString(dr, "depokodu", true);
                            // ReadDateTime returns a nullable value. A row whose date reads as
                            // null makes .Value throw, which aborts the whole list under error
                            // code 025.
                            item.Tarih = MySql.ReadDateTime(dr, "tarih").Value;
                            list.Add(item);
                        }
                        dr.Close();
                    }
                    return list;
                }
                catch (Exception e)
                {
                    throw new Exception("Hata Kodu - 025 : Gönderilmemiş Eksikler Okunamadı!", e);
                }
                finally
                {
                    cnn.Close();
                }
            }

        }
        #endregion

    }


}
