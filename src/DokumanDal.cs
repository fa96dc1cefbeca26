/*
 * Reads and writes documents in the local SQLite database. A document is made of a header row in
 * dokumanlar, line rows in dokumanKalemleri and serial-number rows in dokumankalemserino, with
 * stock and price data read from stoklar and fiyatlar. The two line builders turn a barcode or a
 * stock id into a priced DokumanRow. Each one converts the price to the document's VAT mode. Save,
 * update and delete each run all their writes on one connection inside one transaction. Later, the
 * unsent-document list returns only header rows, and KalemleriGetir loads the lines and serial
 * numbers for one document id. No method keeps state between calls: each opens its own connection
 * from Dal.LocalConnString and reads settings from Program.Tanimlar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using System.Data.SQLite;
using TerminalRenkBeden.Entities;
using System.ComponentModel;
using TerminalRenkBeden.Helpers;

namespace TerminalRenkBeden
{
    using MySql = TerminalRenkBeden.Helpers.MySql;

    /// <summary>
    /// Static and without fields, so callers need no setup or call order beyond having a reachable
    /// local database and loaded Program.Tanimlar settings.
    /// </summary>
    public static class DokumanDal
    {
        /// <summary>
        /// Builds one new line from a scanned code. It finds the stock row by BarkodKodu, sets the
        /// quantity and the VAT rate for the given side, reads one price row, and converts that
        /// price to the document's VAT mode. It returns null when no stock row matches, and in that
        /// case no price query runs. fiyatCinsi narrows the price search only when it is non-empty.
        /// vade is taken but not read here.
        /// </summary>
        public static DokumanRow BarkoddanSatirOlustur(string barkod, char alissatis, string fiyatCinsi, int vade, bool dokumanKdvDahil)
        {
            DokumanRow dokumanRow = null;
            double miktar = 0;
            bool fiyatKdvDahil = false;

            // Codes starting with 27, 28 or 29 carry both the stock code and the quantity. For
            // example, "2712345012508" gives stock code "12345" and quantity 1250 / 1000 = 1.25.
            if (barkod.StartsWith("27") || barkod.StartsWith("28") || barkod.StartsWith("29"))
            {
                miktar = Convert.ToDouble(barkod.Substring(7, 5)) / 1000;
                // From here on, barkod holds only the five-digit stock code, and that is what the
                // stoklar lookup matches against.
                barkod = barkod.Substring(2, 5);
            }
            else
            {
                // Any other code counts as a single unit and is looked up whole.
                miktar = 1;
            }
            // The optional FiyatCinsi condition is appended before LIMIT so that LIMIT stays the
            // last clause of the statement.
            string sqlFiyat = @"SELECT * from fiyatlar 
                WHERE AlisSatis = @alissatis AND StokId = @stokid ";

            string fiyatCinsiSql = " AND FiyatCinsi = @fiyatcinsi";
            if (!string.IsNullOrEmpty(fiyatCinsi)) sqlFiyat += fiyatCinsiSql;
            sqlFiyat += " LIMIT 1";


            using (SQLiteConnection con = new SQLiteConnection(Dal.LocalConnString))
            {
                con.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(@"SELECT * from stoklar
                WHERE BarkodKodu = @Kodu;", con))
                {
                    MySql.AddParameter(cmd, "Kodu", barkod);
                    SQLiteDataReader dr = cmd.ExecuteReader();
                    // If several stock rows share the code, each pass replaces dokumanRow, so the
                    // last row read is the one returned.
                    while (dr.Read())
                    {
                        dokumanRow = new DokumanRow();
                        dokumanRow.StokId = MySql.ReadInt(dr, "id");
                        dokumanRow.StokKodu = MySql.ReadString(dr, "kodu");
                        dokumanRow.StokCinsi = MySql.ReadString(dr, "cinsi");
                        dokumanRow.Barkod = MySql.ReadString(dr, "barkodkodu");
                        dokumanRow.Birim = MySql.ReadString(dr, "birim");
                        dokumanRow.Carpan = MySql.ReadDouble(dr, "carpan", true);
                        dokumanRow.IskontoYuzde = MySql.ReadDouble(dr, "iskonto", true);
                        dokumanRow.AlisKdv = MySql.ReadDouble(dr, "aliskdv", true);
                        dokumanRow.SatisKdv = MySql.ReadDouble(dr, "satiskdv", true);
                        dokumanRow.SeriNoTakibi = MySql.ReadBoolean(dr, "serinotakibi");
                        // renkid is tested for DBNull first, so a missing colour becomes a null
                        // RenkId instead of going through ReadInt.
                        dokumanRow.RenkId = (dr["renkid"] == DBNull.Value) ? (int?)null : MySql.ReadInt(dr, "renkid");
                        dokumanRow.Renk = MySql.ReadString(dr, "renk");
                        dokumanRow.Beden = MySql.ReadString(dr, "beden");
                    
                        // Only 'A' picks AlisKdv as the line's rate. Every other character picks
                        // SatisKdv, and that rate drives the conversion below.
                        if (alissatis == 'A')
                        {
                            dokumanRow.KdvOrani = dokumanRow.AlisKdv;
                        }
                        else
                        {
                            dokumanRow.KdvOrani = dokumanRow.SatisKdv;
                        }
                        dokumanRow.Miktar = miktar;
                    }
                    dr.Close();
                }
                // A null row means the stock lookup found nothing. The price query is then skipped
                // and null is returned.
                if (dokumanRow != null)
                {
                    using (SQLiteCommand cmdFiyat = new SQLiteCommand(sqlFiyat, con))
                    {
                        MySql.AddParameter(cmdFiyat, "alissatis", alissatis.ToString());
                        MySql.AddParameter(cmdFiyat, "stokid", dokumanRow.StokId);
                        // This parameter is added under the same condition that appended
                        // @fiyatcinsi to the SQL, so the text and the parameters stay in step.
                        if (!string.IsNullOrEmpty(fiyatCinsi)) MySql.AddParameter(cmdFiyat, "fiyatcinsi", fiyatCinsi);
                        var dr = cmdFiyat.ExecuteReader();
                        while (dr.Read())
                        {
                            dokumanRow.Fiyat = MySql.ReadDouble(dr, "fiyat", true);
                            // Only the exact value "D" marks the stored price as VAT-inclusive.
                            // Any other value counts as VAT-exclusive.
                            fiyatKdvDahil = MySql.ReadString(dr, "kdvdahil") == "D";
                            // An empty currency on the price row falls back to the configured
                            // default DovizKodu.
                            dokumanRow.DovizKodu = string.IsNullOrEmpty(MySql.ReadString(dr, "dovizkodu"))
                                ? Program.Tanimlar["DovizKodu"]
                                : MySql.ReadString(dr, "dovizkodu");
                        }
                        dr.Close();
                    }
                    // Conversion runs only when the price's VAT mode differs from the document's.
                    // If no price row was read, fiyatKdvDahil stays false, so for a VAT-inclusive
                    // document the value already in Fiyat is multiplied up.
                    if (fiyatKdvDahil != dokumanKdvDahil)
                    {
                        if (fiyatKdvDahil)
                        {
                            // Strips VAT from an inclusive price. For example, 118 at rate 18
                            // gives 118 × (1 / 1.18) = 100. The result is rounded to
                            // YuvarlamaSayisi digits: int.Parse throws if that setting is not an
                            // integer, and Math.Round accepts only 0 to 15 digits.
                            dokumanRow.Fiyat = Math.Round(dokumanRow.Fiyat * (1 / (1 + dokumanRow.KdvOrani / 100)), int.Parse(Program.Tanimlar["YuvarlamaSayisi"]));
                        }
                        else
                        {
                            // Adds VAT to an exclusive price. For example, 100 at rate 18 gives
                            // 100 × 1.18 = 118, rounded the same way.
                            dokumanRow.Fiyat = Math.Round(dokumanRow.Fiyat * (1 + dokumanRow.KdvOrani / 100), int.Parse(Program.Tanimlar["YuvarlamaSayisi"]));
                        }
                    }
                }

                con.Close();
            }
            return dokumanRow;
        }

        /// <summary>
        /// Overwrites the stored document whose Id is d.Id. In one transaction it updates the
        /// header, deletes the old serial numbers and lines, then inserts every line in d.Kalemler
        /// again together with its serial numbers. Each reinserted line gets a new database id, and
        /// that id is written back into row.Id. Any failure rolls back all of it and the exception
        /// goes to the caller.
        /// </summary>
        public static void DokumaniGuncelle(Dokuman d)
        {
            // Declared outside try so the catch block can roll back; it stays null if Open or
            // BeginTransaction fails.
            SQLiteTransaction trans = null;
            using (var con = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    con.Open();
                    // Each command below is given this transaction, so the header update, the
                    // deletes and the inserts commit or roll back together.
                    trans = con.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);

                    // Tipi, Gonderildi and satisfisitip are not in this UPDATE, so an edit leaves
                    // them as they were. KayitTarihi is reset to date('now'), which SQLite gives
                    // as the current UTC date.
                    using (var cmd = new SQLiteCommand(@"UPDATE dokumanlar 
                SET Tarih = @Tarih,
                EvrakNo = @EvrakNo,
                DepoKodu = @DepoKodu,
                SubeKodu = @SubeKodu,
                CariId = @Cariid,
                KdvDahil = @KdvDahil,
                CariHesapKodu = @HesapKodu,
                CariUnvan = @Unvan,
                Tutar = @Tutar,
                KalemIskonto = @Kalemiskonto,
                AraToplam = @AraToplam,
                Kdv1 = @Kdv1,
                Kdv2 = @Kdv2,
                Kdv3 = @Kdv3,
                Kdv4 = @Kdv4,
                Kdv5 = @Kdv5,
                Kdv1Toplam = @Kdv1Toplam,
                Kdv2Toplam = @Kdv2Toplam,
                Kdv3Toplam = @Kdv3Toplam,
                Kdv4Toplam = @Kdv4Toplam,
                Kdv5Toplam = @Kdv5Toplam,
                ToplamKdv = @ToplamKdv,
                GenelToplam = @GenelToplam,
                KayitTarihi = date('now'),
                EvrakSeriNo = @EvrakSeriNo,
                DovizKodu = @DovizKodu,
                Kur = @Kur,
                VadeTarihi = @vadetarihi,
                VadeGun = @vadegun,
                Efatura = @efatura
                WHERE Id = @id;", con))
                    {
                        // Without this assignment the command would not be tied to trans, and a
                        // rollback might not cover it.
                        cmd.Transaction = trans;
                        MySql.AddParameter(cmd, "id", d.Id);
                        MySql.AddParameter(cmd, "Tarih", d.Tarih);
                        MySql.AddParameter(cmd, "EvrakNo", d.EvrakNo);
                        MySql.AddParameter(cmd, "DepoKodu", d.DepoKodu);
                        MySql.AddParameter(cmd, "SubeKodu", d.SubeKodu);
                        // When the document has no customer, all three customer columns are stored
                        // as NULL.
                        if (d.Cari != null)
                        {
                            MySql.AddParameter(cmd, "Cariid", d.Cari.Id);
                            MySql.AddParameter(cmd, "HesapKodu", d.Cari.HesapKodu);
                            MySql.AddParameter(cmd, "Unvan", d.Cari.Unvan);
                        }
                        else
                        {
                            MySql.AddParameter(cmd, "Cariid", DBNull.Value);
                            MySql.AddParameter(cmd, "HesapKodu", DBNull.Value);
                            MySql.AddParameter(cmd, "Unvan", DBNull.Value);
                        }


                        MySql.AddParameter(cmd, "KdvDahil", d.KdvDahil);
                        MySql.AddParameter(cmd, "Tutar", d.Tutar);
                        MySql.AddParameter(cmd, "Kalemiskonto", d.KalemIskonto);
                        MySql.AddParameter(cmd, "AraToplam", d.AraToplam);
                        // The five rates come from the current settings, not from d.Kdv1..Kdv5, so
                        // each save stores the rates in effect at save time. double.Parse throws
                        // if a setting is missing or not a number in the current culture.
                        MySql.AddParameter(cmd, "Kdv1", double.Parse(Program.Tanimlar["Kdv1"]));
                        MySql.AddParameter(cmd, "Kdv2", double.Parse(Program.Tanimlar["Kdv2"]));
                        MySql.AddParameter(cmd, "Kdv3", double.Parse(Program.Tanimlar["Kdv3"]));
                        MySql.AddParameter(cmd, "Kdv4", double.Parse(Program.Tanimlar["Kdv4"]));
                        MySql.AddParameter(cmd, "Kdv5", double.Parse(Program.Tanimlar["Kdv5"]));
                        MySql.AddParameter(cmd, "Kdv1Toplam", d.Kdv1Toplam);
                        MySql.AddParameter(cmd, "Kdv2Toplam", d.Kdv2Toplam);
                        MySql.AddParameter(cmd, "Kdv3Toplam", d.Kdv3Toplam);
                        MySql.AddParameter(cmd, "Kdv4Toplam", d.Kdv4Toplam);
                        MySql.AddParameter(cmd, "Kdv5Toplam", d.Kdv5Toplam);
                        MySql.AddParameter(cmd, "ToplamKdv", d.ToplamKdv);
                        MySql.AddParameter(cmd, "GenelToplam", d.GenelToplam);
                        MySql.AddParameter(cmd, "EvrakSeriNo", d.EvrakSeriNo);
                        MySql.AddParameter(cmd, "DovizKodu", d.DovizKodu);
                        MySql.AddParameter(cmd, "Kur", d.Kur);
                        MySql.AddParameter(cmd, "vadetarihi", d.VadeTarihi);
                        MySql.AddParameter(cmd, "vadegun", d.VadeGun);
                        MySql.AddParameter(cmd, "efatura", d.EFatura);

                        // If no header has this Id, the update changes zero rows without error,
                        // and the delete and insert steps below still run for that DokumanId.
                        cmd.ExecuteNonQuery();
                    }
                    // Old lines are deleted and reinserted instead of updated one by one, after the
                    // serial number rows linked to the old line ids.
                    using (var cmd = new SQLiteCommand("DELETE FROM dokumankalemserino WHERE dokumankalemid IN (SELECT Id FROM dokumanKalemleri WHERE DokumanId = @id)", con))
                    {
                        cmd.Transaction = trans;
                        MySql.AddParameter(cmd, "id", d.Id);
                        cmd.ExecuteNonQuery();
                    }
                    // This delete has to follow the serial-number delete, because that statement
                    // finds its rows through a subquery on this table.
                    using (var cmd = new SQLiteCommand("DELETE FROM dokumanKalemleri WHERE DokumanId = @id", con))
                    {
                        cmd.Transaction = trans;
                        MySql.AddParameter(cmd, "id", d.Id);
                        cmd.ExecuteNonQuery();
                    }

                    // An empty Kalemler list leaves the document with no lines after the deletes
                    // above.
                    foreach (var row in d.Kalemler)
                    {
                        // This column list must match the one in DokumaniKaydet field for field,
                        // because KalemleriGetir reads both kinds of rows the same way.
                        using (var cmd = new SQLiteCommand(@"INSERT INTO dokumanKalemleri 
                    (DokumanId, StokId, Miktar, Birim, Carpan, Fiyat, Tutar, 
                    Iskonto, Aratoplam, KdvToplam, GenelToplam, KdvOrani,
                    StokKodu, StokCinsi, IskontoToplam, DovizKodu, Kur, Barkod, DepoKodu, RenkId, TaksitSayisi)
                    VALUES(@dokumanid, @stokid, @miktar, @birim, @carpan, @fiyat, @tutar, 
                    @iskonto, @araToplam, @kdvToplam, @genelToplam, @kdvOrani,
                    @StokKodu, @StokCinsi, @iskontotoplam, @DovizKodu, @Kur, @barkod, @DepoKodu, @renkid, @taksitsayisi)", con))
                        {
                            cmd.Transaction = trans;
                            MySql.AddParameter(cmd, "dokumanid", d.Id);
                            MySql.AddParameter(cmd, "stokid", row.StokId);
                            MySql.AddParameter(cmd, "miktar", row.Miktar);

                            MySql.AddParameter(cmd, "birim", row.Birim);
                            MySql.AddParameter(cmd, "carpan", row.Carpan);
                            MySql.AddParameter(cmd, "fiyat", row.Fiyat);
                            MySql.AddParameter(cmd, "tutar", row.Tutar);
                            MySql.AddParameter(cmd, "iskonto", row.IskontoYuzde);
                            MySql.AddParameter(cmd, "araToplam", row.AraTop);
                            MySql.AddParameter(cmd, "kdvToplam", row.KdvTutar);
                            MySql.AddParameter(cmd, "genelToplam", row.GenelToplam);
                            MySql.AddParameter(cmd, "kdvOrani", row.KdvOrani);
                            MySql.AddParameter(cmd, "StokKodu", row.StokKodu);
                            MySql.AddParameter(cmd, "StokCinsi", row.StokCinsi);
                            MySql.AddParameter(cmd, "iskontotoplam", row.IskontoTutar);
                            MySql.AddParameter(cmd, "DovizKodu", row.DovizKodu);
                            MySql.AddParameter(cmd, "Kur", row.Kur);
                            MySql.AddParameter(cmd, "barkod", row.Barkod);
                            MySql.AddParameter(cmd, "DepoKodu", row.DepoKodu);
                            MySql.AddParameter(cmd, "renkid", row.RenkId);
                            MySql.AddParameter(cmd, "taksitsayisi", row.TaksitSayisi);

                            cmd.ExecuteNonQuery();
                        }
                        // last_insert_rowid() returns the rowid of the latest insert on this
                        // connection. It must run right after the line insert and before any
                        // serial insert, or it would return a serial row's id.
                        using (var cmd = new SQLiteCommand("SELECT last_insert_rowid();", con))
                        {
                            cmd.Transaction = trans;
                            // The id SQLite returns is a 64-bit integer. Convert.ToInt32 narrows
                            // it, and throws if it is above int.MaxValue.
                            row.Id = Convert.ToInt32(cmd.ExecuteScalar());
                        }

                        // Serial numbers are stored only for lines with tracking on. Each string
                        // in SeriNoListe is inserted as given, and duplicates are not filtered
                        // here.
                        if (row.SeriNoTakibi)
                        {

                            foreach (string s in row.SeriNoListe)
                            {
                                using (var cmd = new SQLiteCommand(@"INSERT INTO dokumankalemserino (dokumankalemid, serino) VALUES(@dokumankalemid, @serino)", con))
                                {
                                    cmd.Transaction = trans;
                                    MySql.AddParameter(cmd, "dokumankalemid", row.Id);
                                    MySql.AddParameter(cmd, "serino", s);
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                    // Commit is reached only after every statement has succeeded. An exception on
                    // any step goes to the catch instead.
                    trans.Commit();
                }
                catch (Exception)
                {
                    // trans is null only when Open or BeginTransaction failed, and then there is
                    // nothing to roll back. The bare throw passes the original exception and stack
                    // trace on unchanged.
                    if (trans != null)
                        trans.Rollback();
                    throw;
                }
                finally
                {
                    // Runs on both success and failure. The using block disposes the connection
                    // afterwards as well.
                    con.Close();

                }
            }
        }

        /// <summary>
        /// Inserts d as a new document. In one transaction it writes the header, reads its new id,
        /// then inserts every line with that id and each tracked line's serial numbers. Line ids
        /// are written back into row.Id, and any failure rolls back everything and rethrows.
        /// </summary>
        public static void DokumaniKaydet(Dokuman d)
        {
            int dokumanId;
            SQLiteTransaction trans = null;

            using (var con = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    con.Open();
                    // Read-committed isolation, the same as the update and delete methods use.
                    trans = con.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                    using (var cmd = new SQLiteCommand(@"INSERT INTO dokumanlar 
                (Tipi, Tarih, EvrakNo, DepoKodu, SubeKodu, CariId, KdvDahil, Gonderildi,
                CariHesapKodu, CariUnvan, Tutar, KalemIskonto, AraToplam, 
                Kdv1, Kdv2, Kdv3, Kdv4, Kdv5, Kdv1Toplam, Kdv2Toplam, Kdv3Toplam,
                Kdv4Toplam, Kdv5Toplam, ToplamKdv, GenelToplam, KayitTarihi, EvrakSeriNo,
                DovizKodu, Kur, VadeTarihi, VadeGun, Efatura, satisfisitip)
                VALUES(@tip, @tarih, @evrakno, @depoKodu, @subeKodu, @cariid, @kdv, @gonderildi,
                @HesapKodu, @Unvan, @Tutar, @Kalemiskonto, @AraToplam, 
                @Kdv1, @Kdv2, @Kdv3, @Kdv4, @Kdv5, @Kdv1Toplam, @Kdv2Toplam, @Kdv3Toplam,
                @Kdv4Toplam, @Kdv5Toplam, @ToplamKdv, @GenelToplam, date('now'), @EvrakSeriNo,
                @DovizKodu, @Kur, @vadetarihi, @vadegun, @efatura,@satisfisitip);", con))
                    {
                        cmd.Transaction = trans;
                        // Tip and SatisFisiTip are written only here. DokumaniGuncelle never
                        // changes them afterwards.
                        MySql.AddParameter(cmd, "tip", d.Tip);
                        MySql.AddParameter(cmd, "tarih", d.Tarih);
                        MySql.AddParameter(cmd, "evrakno", d.EvrakNo);
                        MySql.AddParameter(cmd, "satisfisitip", d.SatisFisiTip);
                        if (d.Cari != null)
                        {
                            MySql.AddParameter(cmd, "cariid", d.Cari.Id);
                            MySql.AddParameter(cmd, "HesapKodu", d.Cari.HesapKodu);
                            MySql.AddParameter(cmd, "Unvan", d.Cari.Unvan);
                        }
                        else
                        {
                            MySql.AddParameter(cmd, "cariid", DBNull.Value);
                            MySql.AddParameter(cmd, "HesapKodu", DBNull.Value);
                            MySql.AddParameter(cmd, "Unvan", DBNull.Value);
                        }
                        MySql.AddParameter(cmd, "depoKodu", d.DepoKodu);
                        MySql.AddParameter(cmd, "subeKodu", d.SubeKodu);
                        MySql.AddParameter(cmd, "kdv", d.KdvDahil);
                        // New documents are stored as not sent, which is what puts them in
                        // TumGonderilmemisDokumanlariGetir's result.
                        MySql.AddParameter(cmd, "gonderildi", false);
                        MySql.AddParameter(cmd, "Tutar", d.Tutar);
                        MySql.AddParameter(cmd, "Kalemiskonto", d.KalemIskonto);
                        MySql.AddParameter(cmd, "AraToplam", d.AraToplam);
                        // As in the update, the five rates are taken from the current settings at
                        // save time.
                        MySql.AddParameter(cmd, "Kdv1", double.Parse(Program.Tanimlar["Kdv1"]));
                        MySql.AddParameter(cmd, "Kdv2", double.Parse(Program.Tanimlar["Kdv2"]));
                        MySql.AddParameter(cmd, "Kdv3", double.Parse(Program.Tanimlar["Kdv3"]));
                        MySql.AddParameter(cmd, "Kdv4", double.Parse(Program.Tanimlar["Kdv4"]));
                        MySql.AddParameter(cmd, "Kdv5", double.Parse(Program.Tanimlar["Kdv5"]));
                        MySql.AddParameter(cmd, "Kdv1Toplam", d.Kdv1Toplam);
                        MySql.AddParameter(cmd, "Kdv2Toplam", d.Kdv2Toplam);
                        MySql.AddParameter(cmd, "Kdv3Toplam", d.Kdv3Toplam);
                        MySql.AddParameter(cmd, "Kdv4Toplam", d.Kdv4Toplam);
                        MySql.AddParameter(cmd, "Kdv5Toplam", d.Kdv5Toplam);
                        MySql.AddParameter(cmd, "ToplamKdv", d.ToplamKdv);
                        MySql.AddParameter(cmd, "GenelToplam", d.GenelToplam);
                        MySql.AddParameter(cmd, "EvrakSeriNo", d.EvrakSeriNo);
                        MySql.AddParameter(cmd, "DovizKodu", d.DovizKodu);
                        MySql.AddParameter(cmd, "Kur", d.Kur);
                        MySql.AddParameter(cmd, "vadetarihi", d.VadeTarihi);
                        MySql.AddParameter(cmd, "vadegun", d.VadeGun);
                        MySql.AddParameter(cmd, "efatura", d.EFatura);

                        cmd.ExecuteNonQuery();
                    }

                    // The header id has to be read before the lines are inserted, because each
                    // line stores it as DokumanId. No other insert may come between this read and
                    // the header insert.
                    using (var cmd = new SQLiteCommand("SELECT last_insert_rowid();", con))
                    {
                        cmd.Transaction = trans;
                        dokumanId = Convert.ToInt32(cmd.ExecuteScalar());
                    }

                    // An empty Kalemler list still commits a header with no lines.
                    foreach (var row in d.Kalemler)
                    {
                        using (var cmd = new SQLiteCommand(@"INSERT INTO dokumanKalemleri 
                    (DokumanId, StokId, Miktar, Birim, Carpan, Fiyat, Tutar, 
                    Iskonto, Aratoplam, KdvToplam, GenelToplam, KdvOrani,
                    StokKodu, StokCinsi, IskontoToplam, Barkod, DovizKodu, Kur, DepoKodu, RenkId, TaksitSayisi)
                    VALUES(@dokumanid, @stokid, @miktar, @birim, @carpan, @fiyat, @tutar, 
                    @iskonto, @araToplam, @kdvToplam, @genelToplam, @kdvOrani,
                    @StokKodu, @StokCinsi, @iskontoToplam, @barkod, @DovizKodu, @Kur, @DepoKodu, @renkid, @taksitsayisi)", con))
                        {
                            cmd.Transaction = trans;
                            MySql.AddParameter(cmd, "dokumanid", dokumanId);
                            MySql.AddParameter(cmd, "stokid", row.StokId);
                            MySql.AddParameter(cmd, "miktar", row.Miktar);

                            MySql.AddParameter(cmd, "birim", row.Birim);
                            MySql.AddParameter(cmd, "carpan", row.Carpan);
                            MySql.AddParameter(cmd, "fiyat", row.Fiyat);
                            MySql.AddParameter(cmd, "tutar", row.Tutar);
                            MySql.AddParameter(cmd, "iskonto", row.IskontoYuzde);
                            MySql.AddParameter(cmd, "araToplam", row.AraTop);
                            MySql.AddParameter(cmd, "kdvToplam", row.KdvTutar);
                            MySql.AddParameter(cmd, "genelToplam", row.GenelToplam);
                            MySql.AddParameter(cmd, "kdvOrani", row.KdvOrani);
                            MySql.AddParameter(cmd, "StokKodu", row.StokKodu);
                            MySql.AddParameter(cmd, "StokCinsi", row.StokCinsi);
                            MySql.AddParameter(cmd, "barkod", row.Barkod);
                            MySql.AddParameter(cmd, "iskontoToplam", row.IskontoTutar);
                            MySql.AddParameter(cmd, "DovizKodu", row.DovizKodu);
                            MySql.AddParameter(cmd, "Kur", row.Kur);
                            MySql.AddParameter(cmd, "DepoKodu", row.DepoKodu);
                            MySql.AddParameter(cmd, "renkid", row.RenkId);
                            MySql.AddParameter(cmd, "taksitsayisi", row.TaksitSayisi);
                            cmd.ExecuteNonQuery();
                        }
                        using (var cmd = new SQLiteCommand("SELECT last_insert_rowid();", con))
                        {
                            cmd.Transaction = trans;
                            // Each line gets its own id right after its insert, because its
                            // serial-number rows reference that id.
                            row.Id = Convert.ToInt32(cmd.ExecuteScalar());
                        }
                        if (row.SeriNoTakibi)
                        {
                            foreach (string s in row.SeriNoListe)
                            {
                                using (var cmd = new SQLiteCommand(@"INSERT INTO dokumankalemserino
                    (dokumankalemid, serino)
                    VALUES(@dokumankalemid, @serino)", con))
                                {
                                    cmd.Transaction = trans;
                                    MySql.AddParameter(cmd, "dokumankalemid", row.Id);
                                    MySql.AddParameter(cmd, "serino", s);
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }

                    }
                    // The header, lines and serial numbers become visible together only here.
                    trans.Commit();
                }
                catch (Exception)
                {
                    // trans is null only when Open or BeginTransaction failed. The bare throw
                    // keeps the original exception unchanged.
                    if (trans != null)
                        trans.Rollback();
                    throw;

                }
                finally
                {
                    con.Close();

                }

            }
        }

        /// <summary>
        /// Removes the document d.Id in one transaction: first the serial numbers of each of its
        /// lines, then the lines, then the header. On failure it rolls back and throws a new
        /// exception with a fixed message.
        /// </summary>
        public static void DokumaniSil(Dokuman d)
        {

            List<int> ids = new List<int>();
            SQLiteTransaction trans = null;

            using (var con = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    con.Open();
                    trans = con.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);

                    // The line ids are collected and the reader is disposed before any delete
                    // runs, so the deletes do not interleave with an open reader.
                    using (var cmd = new SQLiteCommand("select id from dokumanKalemleri WHERE dokumanId = @id", con))
                    {
                        cmd.Transaction = trans;
                        MySql.AddParameter(cmd, "id", d.Id);
                        using (SQLiteDataReader dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                ids.Add(MySql.ReadInt(dr, "id"));
                            }
                        }
                    }

                    // One delete runs per line id. This has the same effect as the subquery delete
                    // in DokumaniGuncelle, and a document without lines skips the loop.
                    foreach (int i in ids)
                    {
                        using (var cmd = new SQLiteCommand("DELETE FROM dokumankalemserino WHERE dokumankalemid= @id", con))
                        {
                            cmd.Transaction = trans;
                            MySql.AddParameter(cmd, "id", i);
                            cmd.ExecuteNonQuery();
                        }
                    }

                    // Lines go after their serial numbers and before the header, so no child row
                    // is left pointing at a row already removed.
                    using (var cmd = new SQLiteCommand("DELETE FROM dokumanKalemleri WHERE dokumanId = @id", con))
                    {
                        cmd.Transaction = trans;
                        MySql.AddParameter(cmd, "id", d.Id);
                        cmd.ExecuteNonQuery();
                    }

                    // If no header has this Id, every delete affects zero rows and the transaction
                    // still commits without error.
                    using (var cmd = new SQLiteCommand("DELETE FROM dokumanlar WHERE Id = @id", con))
                    {
                        cmd.Transaction = trans;
                        MySql.AddParameter(cmd, "id", d.Id);
                        cmd.ExecuteNonQuery();
                    }
                    trans.Commit();
                }
                catch (Exception ex)
                {
                    if (trans != null)
                        trans.Rollback();
                    // Unlike the save and update methods, this one replaces the exception with one
                    // carrying a fixed message. The original is kept as InnerException.
                    throw new Exception("Hata Kodu - 021 : Doküman Silinemedi!", ex);
                }
                finally
                {
                    con.Close();
                }
            }
        }

        /// <summary>
        /// Lists every price of one side for the stock whose barcode matches, ordered by price
        /// type, without any VAT conversion. Here the side is passed as a string, while the line
        /// builders take a char and call ToString().
        /// </summary>
        public static List<Fiyat> FiyatlariGetir(string barkodkodu, string alissatis)
        {
            List<Fiyat> fiyatlar = new List<Fiyat>();
            using (SQLiteConnection con = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    con.Open();

                    // The WHERE condition on stoklar.barkodkodu keeps only price rows whose joined
                    // stock row matched. GROUP BY fiyatlar.id leaves one result per price row even
                    // if the join repeats it.
                    using (var cmd = new SQLiteCommand(@"
SELECT 
fiyatlar.*,
stoklar.birim stokbirim, 
stoklar.carpan stokcarpan
from fiyatlar 
LEFT JOIN stoklar ON stoklar.id = fiyatlar.stokid
WHERE 
stoklar.barkodkodu = @barkod 
AND 
fiyatlar.AlisSatis = @alissatis
group by fiyatlar.id
order by fiyatcinsi", con))
                    {
                        MySql.AddParameter(cmd, "barkod", barkodkodu);
                        MySql.AddParameter(cmd, "alissatis", alissatis);
                        var dr = cmd.ExecuteReader();
                        while (dr.Read())
                        {
                            fiyatlar.Add(new Fiyat
                            {
                                Aciklama = MySql.ReadString(dr, "aciklama"),
                                AlisSatis = alissatis,
                                Birim = MySql.ReadString(dr, "birim"),
                                DovizKodu = MySql.ReadString(dr, "dovizkodu"),
                                FiyatCinsi = MySql.ReadString(dr, "fiyatcinsi"),
                                Tarih = MySql.ReadDateTime(dr, "tarih").Value,
                                Vade = MySql.ReadInt(dr, "vade", true),
                                Tutar = MySql.ReadDouble(dr, "fiyat", true),
                                KdvDahil = MySql.ReadString(dr, "kdvdahil"),
                                Carpan = MySql.ReadDecimal(dr, "carpan", true, 1),
                                TaksitSayisi = MySql.ReadInt(dr, "taksitsayisi", true)
                            });
                            // A price row with no unit of its own takes the stock's unit and
                            // multiplier from the joined stokbirim and stokcarpan columns.
                            if (string.IsNullOrEmpty(fiyatlar.Last().Birim))
                            {
                                fiyatlar.Last().Birim = MySql.ReadString(dr, "stokbirim");
                                fiyatlar.Last().Carpan = MySql.ReadDecimal(dr, "stokcarpan", true, 1);
                            }

                        }
                        dr.Close();
                    }
                    // The return happens inside try, but the finally block below still closes the
                    // connection first.
                    return fiyatlar;
                }
                
                finally
                {
                    con.Close();
                }
            }
        }

        /// <summary>
        /// Builds a new line by stock id, following the same steps as BarkoddanSatirOlustur. The
        /// differences: there is no decoding of weighted codes, and the quantity is always 1. It
        /// returns null when no stock row has that id. vade is taken but not read.
        /// </summary>
        public static DokumanRow IddenSatirOlustur(int id, char alissatis, string fiyatCinsi, int vade, bool dokumanKdvDahil)
        {
            DokumanRow dokumanRow = null;
            double miktar = 1;
            bool fiyatKdvDahil = false;

            string sqlFiyat = @"SELECT * from fiyatlar 
                WHERE AlisSatis = @alissatis AND StokId = @stokid ";

            string fiyatCinsiSql = " AND FiyatCinsi = @fiyatcinsi";
            if (!string.IsNullOrEmpty(fiyatCinsi)) sqlFiyat += fiyatCinsiSql;
            // The optional FiyatCinsi condition has already been added, so LIMIT lands at the end
            // of the statement.
            sqlFiyat += " LIMIT 1;";

            using (SQLiteConnection con = new SQLiteConnection(Dal.LocalConnString))
            {
                con.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(@"SELECT * from stoklar
                WHERE Id = @id;", con))
                {
                    MySql.AddParameter(cmd, "id", id);
                    SQLiteDataReader dr = cmd.ExecuteReader();
                    // If the query returns more than one row, each pass replaces dokumanRow and
                    // the last row wins.
                    while (dr.Read())
                    {
                        dokumanRow = new DokumanRow();
                        dokumanRow.StokId = MySql.ReadInt(dr, "id");
                        dokumanRow.StokKodu = MySql.ReadString(dr, "kodu");
                        dokumanRow.StokCinsi = MySql.ReadString(dr, "cinsi");
                        dokumanRow.Barkod = MySql.ReadString(dr, "barkodkodu");
                        dokumanRow.Birim = MySql.ReadString(dr, "birim");
                        dokumanRow.Carpan = MySql.ReadDouble(dr, "carpan", true);
                        dokumanRow.IskontoYuzde = MySql.ReadDouble(dr, "iskonto", true);
                        dokumanRow.AlisKdv = MySql.ReadDouble(dr, "aliskdv", true);
                        dokumanRow.SatisKdv = MySql.ReadDouble(dr, "satiskdv", true);
                        dokumanRow.SeriNoTakibi = MySql.ReadBoolean(dr, "serinotakibi");
                        dokumanRow.RenkId = (dr["renkid"] == DBNull.Value) ? null : (int?)MySql.ReadInt(dr, "renkid");
                        dokumanRow.Renk = MySql.ReadString(dr, "renk");
                        dokumanRow.Beden = MySql.ReadString(dr, "beden");
                       
                        // As in BarkoddanSatirOlustur, only 'A' picks AlisKdv, and every other
                        // character picks SatisKdv.
                        if (alissatis == 'A')
                        {
                            dokumanRow.KdvOrani = dokumanRow.AlisKdv;
                        }
                        else
                        {
                            dokumanRow.KdvOrani = dokumanRow.SatisKdv;
                        }
                        dokumanRow.Miktar = miktar;
                    }
                    dr.Close();
                }
                // The price lookup and conversion run only when a stock row was found.
                if (dokumanRow != null)
                {
                    using (SQLiteCommand cmdFiyat = new SQLiteCommand(sqlFiyat, con))
                    {
                        MySql.AddParameter(cmdFiyat, "alissatis", alissatis.ToString());
                        MySql.AddParameter(cmdFiyat, "stokid", dokumanRow.StokId);
                        if (!string.IsNullOrEmpty(fiyatCinsi)) MySql.AddParameter(cmdFiyat, "fiyatcinsi", fiyatCinsi);
                        var dr = cmdFiyat.ExecuteReader();
                        while (dr.Read())
                        {
                            dokumanRow.Fiyat = MySql.ReadDouble(dr, "fiyat", true);
                            // Only "D" counts as VAT-inclusive.
                            fiyatKdvDahil = MySql.ReadString(dr, "kdvdahil") == "D";
                            dokumanRow.DovizKodu = string.IsNullOrEmpty(MySql.ReadString(dr, "dovizkodu"))
                                ? Program.Tanimlar["DovizKodu"]
                                : MySql.ReadString(dr, "dovizkodu");
                            
                        }
                        dr.Close();
                    }
                    // Same conversion as in BarkoddanSatirOlustur: 118 inclusive at rate 18
                    // becomes 100 exclusive, and 100 exclusive becomes 118, rounded to
                    // YuvarlamaSayisi digits. With no price row, fiyatKdvDahil stays false.
                    if (fiyatKdvDahil != dokumanKdvDahil)
                    {
                        if (fiyatKdvDahil)
                        {
                            dokumanRow.Fiyat = Math.Round(dokumanRow.Fiyat * (1 / (1 + dokumanRow.KdvOrani / 100)), int.Parse(Program.Tanimlar["YuvarlamaSayisi"]));
                        }
                        else
                        {
                            dokumanRow.Fiyat = Math.Round(dokumanRow.Fiyat * (1 + dokumanRow.KdvOrani / 100), int.Parse(Program.Tanimlar["YuvarlamaSayisi"]));
                        }
                    }
                }

                con.Close();
            }
            return dokumanRow;
        }

        /// <summary>
        /// Loads the stored lines of one document as a BindingList, in id order, and fills
        /// SeriNoListe for lines with serial tracking. An unknown id gives an empty list.
        /// </summary>
        public static BindingList<DokumanRow> KalemleriGetir(int dokumanId)
        {
            BindingList<DokumanRow> kalemler = new BindingList<DokumanRow>();
            DokumanRow row = null;

            using (SQLiteConnection con = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    con.Open();

                    // The inner JOIN drops any line whose stock row is missing. It also adds
                    // serinotakibi, which the line table does not carry. ORDER BY id places any
                    // rows the join repeats next to each other.
                    using (SQLiteCommand cmd = new SQLiteCommand(@"
SELECT dokumankalemleri.*,
       stoklar.serinotakibi
  FROM dokumanKalemleri
       JOIN
       stoklar ON stoklar.id = dokumankalemleri.stokid
 WHERE dokumankalemleri.dokumanId = @id
 ORDER BY dokumankalemleri.id;
", con))
                    {
                        MySql.AddParameter(cmd, "id", dokumanId);
                        int id = 0;
                        var dr = cmd.ExecuteReader();
                        while (dr.Read())
                        {
                            row = new DokumanRow
                            {
                                Id = MySql.ReadInt(dr, "id")

                            };
                            // id holds the previous row's line id, so a repeated row from the join
                            // is skipped and each line is added once.
                            if (id == row.Id) continue;

                            id = row.Id;
                            row.StokId = MySql.ReadInt(dr, "stokid");
                            row.StokCinsi = MySql.ReadString(dr, "stokcinsi");
                            row.StokKodu = MySql.ReadString(dr, "stokkodu");
                            row.Miktar = MySql.ReadDouble(dr, "miktar");

                            row.Birim = MySql.ReadString(dr, "birim");
                            row.Carpan = MySql.ReadDouble(dr, "carpan");
                            row.Fiyat = MySql.ReadDouble(dr, "fiyat");
                            row.Tutar = MySql.ReadDouble(dr, "tutar");
                            row.IskontoYuzde = MySql.ReadDouble(dr, "iskonto");
                            row.AraTop = MySql.ReadDouble(dr, "aratoplam");
                            row.KdvTutar = MySql.ReadDouble(dr, "kdvtoplam");
                            row.GenelToplam = MySql.ReadDouble(dr, "geneltoplam");
                            row.KdvOrani = MySql.ReadDouble(dr, "kdvorani");
                            row.IskontoTutar = MySql.ReadDouble(dr, "iskontotoplam");
                            row.DovizKodu = MySql.ReadString(dr, "dovizkodu");
                            row.Kur = MySql.ReadDouble(dr, "kur");
                            row.DepoKodu = MySql.ReadString(dr, "depokodu");
                            row.Barkod = MySql.ReadString(dr, "barkod");
                            row.SeriNoTakibi = MySql.ReadBoolean(dr, "serinotakibi");
                            row.RenkId = (dr["renkid"] == DBNull.Value) ? (int?)null : MySql.ReadInt(dr, "renkid");

                            kalemler.Add(row);
                        }
                        dr.Close();
                    }

                    // Serial numbers are read in a second pass, after the line reader is closed.
                    // Only lines with tracking on cost a query.
                    foreach (var kalem in kalemler)
                    {
                        if (!kalem.SeriNoTakibi) continue;
                        using (var cmd = new SQLiteCommand(@"SELECT serino
                        FROM dokumankalemserino WHERE dokumankalemid = @id", con))
                        {
                            MySql.AddParameter(cmd, "id", kalem.Id);

                            var dr = cmd.ExecuteReader();
                            while (dr.Read())
                            {
                                kalem.SeriNoListe.Add(MySql.ReadString(dr, "serino"));
                            }
                            dr.Close();
                        }
                    }
                    return kalemler;
                }
                finally
                {
                    con.Close();
                }

            }
        }

        /// <summary>
        /// Returns the header rows of every document not yet marked as sent. The lines are not
        /// loaded: Kalemler has to be filled separately, for example with KalemleriGetir(doc.Id).
        /// </summary>
        public static BindingList<Dokuman> TumGonderilmemisDokumanlariGetir(DokumanTipiListeleme listelemeTipi)
        {
            BindingList<Dokuman> dokumanlar = new BindingList<Dokuman>();
            Dokuman doc = null;

            using (SQLiteConnection con = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    con.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(@"SELECT 
                Id, Tipi, Tarih,
                EvrakNo, SubeKodu, DepoKodu, CariId, 
                CariHesapKodu, CariUnvan, KdvDahil, EvrakSeriNo,
                KayitTarihi, Kdv1, Kdv2, Kdv3, Kdv4, Kdv5, 
                DovizKodu, Kur, Tutar, KalemIskonto, AraToplam,
                Kdv1Toplam, Kdv2Toplam, Kdv3Toplam, Kdv4Toplam, Kdv5Toplam,
                ToplamKdv, GenelToplam, VadeTarihi, VadeGun, Efatura, satisfisitip
                FROM dokumanlar WHERE Gonderildi = 0", con))
                    {
                        // The two listed cases append a filter on tipi. Any other
                        // DokumanTipiListeleme value adds nothing, so every unsent document is
                        // returned.
                        switch (listelemeTipi)
                        {
                            case DokumanTipiListeleme.SadeceFaturaIrsaliye:
                                cmd.CommandText += " AND tipi <> 'SATISFISI'";
                                break;
                            case DokumanTipiListeleme.SadeceSatisFisi:
                                cmd.CommandText += " AND tipi = 'SATISFISI'";
                                break;
                        }
                        var dr = cmd.ExecuteReader();
                        while (dr.Read())
                        {
                            doc = new Dokuman();
                            doc.Id = MySql.ReadInt(dr, "id");
                            doc.Tip = MySql.ReadString(dr, "tipi");
                            doc.Tarih = MySql.ReadDateTime(dr, "tarih").Value;
                            doc.EvrakNo = MySql.ReadString(dr, "evrakno");
                            doc.SubeKodu = MySql.ReadString(dr, "subekodu");
                            doc.DepoKodu = MySql.ReadString(dr, "depokodu");
                            // The -1 passed to ReadInt is the value checked next: when it comes
                            // back, the document gets no Cari object, which mirrors the NULL
                            // customer columns written by the save and update methods.
                            int cariid = MySql.ReadInt(dr, "cariid", true, -1);
                            if (cariid != -1)
                            {
                                doc.Cari = new Cari();
                                doc.Cari.Id = cariid;
                                doc.Cari.HesapKodu = MySql.ReadString(dr, "carihesapkodu");
                                doc.Cari.Unvan = MySql.ReadString(dr, "cariunvan");
                            }
                            doc.KdvDahil = MySql.ReadBoolean(dr, "kdvdahil");
                            doc.EvrakSeriNo = MySql.ReadString(dr, "evrakserino");
                            // Amounts are read with ReadDecimal and converted to double, while the
                            // save methods pass double values in.
                            doc.Kdv1 = Convert.ToDouble(MySql.ReadDecimal(dr, "kdv1", true));
                            doc.Kdv2 = Convert.ToDouble(MySql.ReadDecimal(dr, "kdv2", true));
                            doc.Kdv3 = Convert.ToDouble(MySql.ReadDecimal(dr, "kdv3", true));
                            doc.Kdv4 = Convert.ToDouble(MySql.ReadDecimal(dr, "kdv4", true));
                            doc.Kdv5 = Convert.ToDouble(MySql.ReadDecimal(dr, "kdv5", true));
                            doc.Kdv1Toplam = Convert.ToDouble(MySql.ReadDecimal(dr, "kdv1toplam", true));
                            doc.Kdv2Toplam = Convert.ToDouble(MySql.ReadDecimal(dr, "kdv2toplam", true));
                            doc.Kdv3Toplam = Convert.ToDouble(MySql.ReadDecimal(dr, "kdv3toplam", true));
                            doc.Kdv4Toplam = Convert.ToDouble(MySql.ReadDecimal(dr, "kdv4toplam", true));
                            doc.Kdv5Toplam = Convert.ToDouble(MySql.ReadDecimal(dr, "kdv5toplam", true));
                            doc.ToplamKdv = Convert.ToDouble(MySql.ReadDecimal(dr, "toplamkdv", true));
                            doc.DovizKodu = MySql.ReadString(dr, "dovizkodu");
                            doc.Kur = Convert.ToDouble(MySql.ReadDecimal(dr, "kur", true));
                            doc.Tutar = Convert.ToDouble(MySql.ReadDecimal(dr, "tutar", true));
                            doc.KalemIskonto = Convert.ToDouble(MySql.ReadDecimal(dr, "kalemiskonto", true));
                            doc.AraToplam = Convert.ToDouble(MySql.ReadDecimal(dr, "aratoplam", true));
                            doc.GenelToplam = Convert.ToDouble(MySql.ReadDecimal(dr, "geneltoplam", true));
                            // VadeTarihi is read with .Value, so this line assumes the stored row
                            // has a due date.
                            doc.VadeTarihi = MySql.ReadDateTime(dr, "vadetarihi").Value;
                            doc.VadeGun = MySql.ReadInt(dr, "vadegun");
                            doc.EFatura = MySql.ReadBoolean(dr, "efatura");
                            doc.SatisFisiTip = MySql.ReadString(dr, "satisfisitip");
                            dokumanlar.Add(doc);
                        }
                        dr.Close();
                    }

                    // The list holds Dokuman objects built from the header columns alone.
                    return dokumanlar;
                }
                catch
                {
                    // Rethrows unchanged, so the finally block still runs and the caller gets the
                    // original exception.
                    throw;
                }
                finally
                {
                    con.Close();
                }
            }
        }
    }
}
