/*
 * Copies reference data from the MySQL database into the local SQLite file. Each table has a
 * reader that builds entity objects and a writer that inserts them. Customers, stock rows and
 * prices can be large, so their readers take an offset and a page size, and the Alinacak...Sayisi
 * counts give the totals a caller pages against; the matching writers insert each page inside one
 * transaction. The smaller tables are read whole and inserted row by row. Every method opens and
 * closes its own connection and reports progress through the shared Program.StatusMessage, and the
 * customer and stock reads need Program.Kullanici already loaded because its filter text becomes
 * part of their SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MySql.Data.MySqlClient;
using System.Data.SQLite;
using TerminalRenkBeden.Helpers;
using TerminalRenkBeden.Entities;
using System.Windows.Forms;

namespace TerminalRenkBeden
{
    using MySql = TerminalRenkBeden.Helpers.MySql;
    /// <summary>
    /// Static data-access helpers for the sync. Each ...Al method reads from the central MySQL
    /// database through Dal.DrarizaConnString. Each ...Aktar method writes into the local SQLite
    /// database through Dal.LocalConnString. Every failure is rethrown as an Exception carrying a
    /// "Hata Kodu" text, with the driver error kept as the inner exception.
    /// </summary>
    public static class ImportDal
    {
        /// <summary>
        /// Counts the active customers that CarileriAl pages through. Pass the same overrideFilter
        /// to both so the total and the pages cover the same rows; a mismatch makes a paging loop
        /// stop early or ask for empty pages.
        /// </summary>
        public static int AlinacakCariSayisi(bool overrideFilter)
        {
            // This line runs before the try, so a null CariAramaFilter throws a
            // NullReferenceException without a Hata Kodu. The text is appended directly after
            // "WHERE aktif", so a stored filter must continue that clause, for example by starting
            // with AND. Any double-quoted literal in it reaches MySQL single-quoted.
            string filter = Program.Kullanici.CariAramaFilter.Replace("\"", "'");
            // With overrideFilter set, the user's filter is dropped and every active customer is
            // counted.
            if (overrideFilter)
                filter = "";

            int res = 0;
            // Each method builds a fresh connection from the shared connection string. The
            // explicit Close in finally and the using disposal both end it, so nothing stays open
            // between calls.
            using (var conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                try
                {
                    conn.Open();
                    using (var cmd = new MySqlCommand("SELECT COUNT(*) from cari WHERE aktif " + filter, conn))
                    {
                        // COUNT(*) returns exactly one row, so this loop runs once and leaves that
                        // count in res.
                        var dr = cmd.ExecuteReader();
                        while (dr.Read())
                        {
                            res = dr.GetInt32(0);
                        }
                    }
                    // The return happens inside try, but the finally block still closes the
                    // connection before the value reaches the caller.
                    return res;
                }
                catch (Exception ex)
                {
                    // The driver error stays available as InnerException. A caller that shows only
                    // Message sees just this code and text. Code 036 is also used by the other two
                    // counts and by StoklariAl, so only the text tells them apart.
                    throw new Exception("Hata Kodu - 036 : Cari Sayısı Alınamadı!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Counts the rows FiyatlariAl will page through. The FROM, joins and WHERE repeat that
        /// query, so the total equals the sum of its pages, and the two must be changed together.
        /// Because stokbarkodlari is inner-joined, a price counts once per barcode of its stock.
        /// One price on a stock with three barcodes adds 3, and a price whose stock has no barcode
        /// adds nothing.
        /// </summary>
        public static int AlinacakFiyatSayisi()
        {
            int res = 0;
            using (var conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                try
                {
                    conn.Open();
                    // Unit join: when the price has no unit (null or blank), IF yields 0 and no
                    // stokbirimtablosu row can match. Otherwise a unit row matches only if it has
                    // the same stock id and the same unit name. For example, a price with unit X
                    // on stock 7 joins the row with stokid 7 and birim X. As a LEFT JOIN it never
                    // drops a price, but two matching unit rows would count that price twice.
                    using (var cmd = new MySqlCommand(@"SELECT COUNT(*)
FROM fiyatlar
       JOIN stokbarkodlari
            ON fiyatlar.stokId = stokbarkodlari.stokID
       LEFT JOIN stokbirimtablosu ON
  (if(ifnull(fiyatlar.birim, '') = '', 0, ifnull(stokbirimtablosu.birim, '') = ifnull(fiyatlar.birim, ''))
    AND stokbirimtablosu.stokid = fiyatlar.stokID)
where fiyatlar.aktif", conn))
                    {
                        var dr = cmd.ExecuteReader();
                        while (dr.Read())
                        {
                            res = dr.GetInt32(0);
                        }
                    }
                    return res;
                }
                catch (Exception ex)
                {
                    throw new Exception("Hata Kodu - 036 : Fiyat Sayısı Alınamadı!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Counts the rows StoklariAl pages through, using the same joins, WHERE and filter
        /// handling, so both need the same overrideFilter. The count is per barcode: a stock with
        /// two barcodes counts 2, and one with none is not counted. Stocks whose stoktipi is 2 are
        /// excluded, while a null stoktipi is kept.
        /// </summary>
        public static int AlinacakStokSayisi(bool overrideFilter)
        {
            int res = 0;
            // As in the customer count, a null StokAramaFilter throws here, outside the try and
            // without a Hata Kodu. The filter follows the stoktipi condition, so it must start
            // with a connective such as AND. Because both stock queries carry the same joins, a
            // filter may name columns of stok, stokmuhgrup, stokbarkodlari, stokrenkler or
            // stokbirimtablosu and behaves alike in the count and the fetch.
            var filter = Program.Kullanici.StokAramaFilter.Replace("\"", "'");
            if (overrideFilter)
                filter = "";
            using (var conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                try
                {
                    conn.Open();
                    using (var cmd = new MySqlCommand(@"SELECT COUNT(*) from stok
                    LEFT JOIN stokmuhgrup
                        ON stok.Id = stokmuhgrup.stokid
                    JOIN stokbarkodlari
                        ON stok.Id = stokbarkodlari.stokID
                    LEFT JOIN stokrenkler
                        ON stokrenkler.id = stokbarkodlari.renkid
                    LEFT JOIN stokbirimtablosu ON
                        (if(ifnull(stokbarkodlari.birim, '') = '', 0 , ifnull(stokbirimtablosu.birim, '') = ifnull(stokbarkodlari.birim, ''))
                        AND stokbirimtablosu.stokid = stokbarkodlari.stokID)
                    WHERE stok.aktif AND ( stok.stoktipi<>2 OR stok.stoktipi IS NULL) " + filter, conn))
                    {
                        var dr = cmd.ExecuteReader();
                        while (dr.Read())
                        {
                            res = dr.GetInt32(0);
                        }
                    }
                    return res;
                }
                catch (Exception ex)
                {
                    throw new Exception("Hata Kodu - 036 : Stok Sayısı Alınamadı!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Inserts each barcode type with its own command and no transaction, so SQLite commits
        /// every insert by itself. A failure part way leaves the rows already inserted in place and
        /// surfaces as code 048.
        /// </summary>
        public static void BarkodTipleriniAktar(Dictionary<int, string> tipler)
        {
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    foreach (var tip in tipler)
                    {
                        using (var cmd = new SQLiteCommand(@"INSERT INTO barkodtipleri 
                    (Id, Tip) VALUES
                    (@id, @tip)", conn))
                        {
                            cmd.AddParameter("id", tip.Key);
                            cmd.AddParameter("tip", tip.Value);
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("Hata Kodu - 048 : Barkod Tipleri Aktarılamadı!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Builds a map from type id to type name over the active barcode types. Dictionary.Add
        /// throws on a repeated id, so duplicate ids reach the caller as code 030 instead of one
        /// value silently winning.
        /// </summary>
        public static Dictionary<int, string> BarkodTipleriniAl()
        {
            var dic = new Dictionary<int, string>();
            using (var conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                try
                {
                    conn.Open();
                    using (var cmd = new MySqlCommand(@"SELECT 
                    Id, BarkodTipi FROM barkodtipleri WHERE aktif", conn))
                    {
                        // MySqlCommand.CommandTimeout is in seconds, so this query may run for up
                        // to four hours before the driver gives up.
                        cmd.CommandTimeout = 14400;
                        var dr = cmd.ExecuteReader();
                        while (dr.Read())
                        {
                            int id = MySql.ReadInt(dr, "id");
                            string barkod = MySql.ReadString(dr, "barkodtipi");
                            
                            // Each row's id becomes the key; the order of entries follows the
                            // reader and is not otherwise defined.
                            dic.Add(id, barkod);
                        }
                    }
                    return dic;
                }
                catch (Exception ex)
                {
                    throw new Exception("Hata Kodu - 030 : Barkod Tipleri Alınamadı!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Inserts the units one row at a time without a transaction. The unit name in Ad is stored
        /// in the Miktar column and the multiplier in Carpan; the column list and VALUES pair by
        /// position.
        /// </summary>
        public static void BirimleriAktar(List<Birim> liste)
        {
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    foreach (var b in liste)
                    {
                        using (var cmd = new SQLiteCommand(@"INSERT INTO birimler 
                    (Id, Miktar, Carpan)
                    VALUES(@id, @miktar, @carpan)", conn))
                        {
                            cmd.AddParameter("id", b.Id);
                            cmd.AddParameter("miktar", b.Ad);
                            cmd.AddParameter("carpan", b.Carpan);
                            cmd.ExecuteNonQuery();
                        }
                        // The position comes from IndexOf, which returns the first equal entry.
                        // With distinct entries, the third unit of ten shows "3 / 10". If an equal
                        // entry appears earlier in the list, a later one reports that earlier
                        // position.
                        var index = liste.IndexOf(b)+1;
                        var count = liste.Count;
                        Program.StatusMessage = index + " / " + count + " birim aktarıldı.";
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("Hata Kodu - 042 : Birimler Aktarılamadı!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Reads every active unit into memory in one query. The counter i counts rows read so far,
        /// so the status is a running total with no denominator.
        /// </summary>
        public static List<Birim> BirimleriAl()
        {
            var lst = new List<Birim>();
            using (var conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                Birim tmp;
                try
                {
                    conn.Open();
                    using (var cmd = new MySqlCommand(@"SELECT 
                Id, Birim, Carpan from stokbirimler
                WHERE aktif", conn))
                    {
                        var dr = cmd.ExecuteReader();
                        var i = 1;
                        while (dr.Read())
                        {
                            tmp = new Birim();
                            tmp.Id = MySql.ReadInt(dr, "id");
                            tmp.Ad = MySql.ReadString(dr, "birim");
                            tmp.Carpan = MySql.ReadDouble(dr, "carpan");

                            lst.Add(tmp);

                            // The status is updated once per row while the reader is still open.
                            Program.StatusMessage = (i++) + " birim alındı.";
                        }
                    }
                    return lst;
                }
                catch (Exception ex)
                {
                    throw new Exception("Hata Kodu - 035 : Birimler Alınamadı!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Inserts one page of customers using one transaction and one reusable command. The INSERT
        /// names no columns, so the placeholders must follow the local cariler column order: id,
        /// hesapkodu, unvan, muafiyet, iskonto, stokfiyatkodu, efatura, vergidairesi, vergino,
        /// adres, il, ilce. There is no catch block, so a failure here reaches the caller as the
        /// raw SQLite exception without a Hata Kodu.
        /// </summary>
        public static void CarileriAktar(List<Cari> liste, int offset, int total)
        {
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    // Any exception before Commit leaves the using block with the transaction
                    // uncommitted, and disposing it rolls the page back. A page is therefore
                    // stored whole or not at all.
                    using (var t = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                    {
                        using (var cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = "INSERT INTO cariler VALUES ($id,$hesapkodu,$unvan,$muafiyet,$iskonto,$stokfiyatkodu,$efatura,$vergidairesi,$vergino,$adres,$il,$ilce)";

                            // Each parameter is created once and only its Value changes per row.
                            // The names must match the $ placeholders exactly; the order in which
                            // they are added does not matter because SQLite binds them by name.
                            var pId = cmd.CreateParameter();
                            pId.ParameterName = "$id";
                            cmd.Parameters.Add(pId);

                            var pHesapKodu = cmd.CreateParameter();
                            pHesapKodu.ParameterName = "$hesapkodu";
                            cmd.Parameters.Add(pHesapKodu);

                            var pUnvan = cmd.CreateParameter();
                            pUnvan.ParameterName = "$unvan";
                            cmd.Parameters.Add(pUnvan);

                            var pMuafiyet = cmd.CreateParameter();
                            pMuafiyet.ParameterName = "$muafiyet";
                            cmd.Parameters.Add(pMuafiyet);

                            var pIskonto = cmd.CreateParameter();
                            pIskonto.ParameterName = "$iskonto";
                            cmd.Parameters.Add(pIskonto);

                            var pFiyatKodu = cmd.CreateParameter();
                            pFiyatKodu.ParameterName = "$stokfiyatkodu";
                            cmd.Parameters.Add(pFiyatKodu);

                            var pEFatura = cmd.CreateParameter();
                            pEFatura.ParameterName = "$efatura";
                            cmd.Parameters.Add(pEFatura);

                            var pVergiDairesi = cmd.CreateParameter();
                            pVergiDairesi.ParameterName = "$vergidairesi";
                            cmd.Parameters.Add(pVergiDairesi);

                            var pVergiNo = cmd.CreateParameter();
                            pVergiNo.ParameterName = "$vergino";
                            cmd.Parameters.Add(pVergiNo);

                            var pAdres = cmd.CreateParameter();
                            pAdres.ParameterName = "$adres";
                            cmd.Parameters.Add(pAdres);

                            var pIl = cmd.CreateParameter();
                            pIl.ParameterName = "$il";
                            cmd.Parameters.Add(pIl);

                            var pIlce = cmd.CreateParameter();
                            pIlce.ParameterName = "$ilce";
                            cmd.Parameters.Add(pIlce);

                            // Every row reuses the same command text, and the Value assignments
                            // below overwrite the previous customer's values before each execute.
                            foreach (var c in liste)
                            {
                                pAdres.Value = c.Adres;
                                pEFatura.Value = c.EfaturaKullanicisi;
                                pHesapKodu.Value = c.HesapKodu;
                                pId.Value = c.Id;
                                pIl.Value = c.Il;
                                pIlce.Value = c.Ilce;
                                pIskonto.Value = c.Iskonto;
                                pMuafiyet.Value = c.Muafiyet;
                                pFiyatKodu.Value = c.StokFiyatKodu;
                                pUnvan.Value = c.Unvan;
                                pVergiDairesi.Value = c.VergiDairesi;
                                pVergiNo.Value = c.VergiHesapNo;

                                cmd.ExecuteNonQuery();
                            }

                            // Commit comes only after every row in the list has been inserted; an
                            // empty list commits an empty transaction.
                            t.Commit();
                        }
                    }
                    // The status shows offset and total exactly as the caller passes them. Whether
                    // offset counts rows before or after this page is up to the caller.
                    Program.StatusMessage = offset + " / " + total + " cari aktarıldı.";

                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Reads one page of active customers. "LIMIT offset,maxRow" skips offset rows and returns
        /// at most maxRow rows. For example, offset 2000 with maxRow 1000 returns rows 2001 to
        /// 3000. Rows are ordered by id, so the pages follow one another.
        /// </summary>
        public static List<Cari> CarileriAl(int offset, int maxRow, bool overrideFilter)
        {
            // Same raw-SQL filter and override as in AlinacakCariSayisi.
            var filter = Program.Kullanici.CariAramaFilter.Replace("\"", "'");
            if (overrideFilter)
                filter = "";
            var lst = new List<Cari>();
            using (var conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                Cari tmp;
                try
                {
                    conn.Open();
                    // The MySQL column is spelled Muhafiyet and is read into the Muafiyet
                    // property. The filter sits before ORDER BY and LIMIT, and offset and maxRow
                    // are ints, so they enter the text only as digits. Ordering by the unique Id
                    // keeps consecutive pages from overlapping while the data is unchanged.
                    using (var cmd = new MySqlCommand(@"SELECT 
                Id, HesapKodu, Unvan, Muhafiyet, IskontoOrani, StokFiyatKodu, efaturakullanicisi, vergidairesi, vergihesapno,sehir,ilce,adres1 from cari WHERE aktif " + filter + " ORDER BY Id LIMIT " + offset + "," + maxRow, conn))
                    {
                        var dr = cmd.ExecuteReader();
                        var i = 1;
                        while (dr.Read())
                        {
                            tmp = new Cari();
                            tmp.Id = MySql.ReadInt(dr, "id");
                            tmp.HesapKodu = MySql.ReadString(dr, "hesapkodu");
                            tmp.Unvan = MySql.ReadString(dr, "unvan");
                            tmp.Iskonto = MySql.ReadDouble(dr, "iskontoorani");
                            tmp.Muafiyet = MySql.ReadInt(dr, "muhafiyet");
                            tmp.StokFiyatKodu = MySql.ReadString(dr, "stokfiyatkodu");
                            tmp.VergiDairesi = MySql.ReadString(dr, "vergidairesi");
                            tmp.VergiHesapNo = MySql.ReadString(dr, "vergihesapno");
                            tmp.Adres = MySql.ReadString(dr, "adres1");
                            tmp.Il = MySql.ReadString(dr, "sehir");
                            tmp.Ilce = MySql.ReadString(dr, "ilce");
                            // efaturakullanicisi is read as a boolean and later written into the
                            // efatura column by CarileriAktar.
                            tmp.EfaturaKullanicisi = MySql.ReadBoolean(dr, "efaturakullanicisi");
                            lst.Add(tmp);

                            // Here i restarts at 1 on every page, so the status shows the position
                            // within this page. FiyatlariAl and StoklariAl add the offset instead.
                            Program.StatusMessage = (i++) + " cari alındı.";
                        }
                    }
                    return lst;
                }
                catch (Exception ex)
                {
                    throw new Exception("Hata Kodu - 039 : Cariler Alınamadı!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Inserts the depots one row at a time without a transaction. Kodu is stored in DepoKodu
        /// and SubeKodu in DepoSube.
        /// </summary>
        public static void DepolariAktar(List<Depo> liste)
        {
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    foreach (var b in liste)
                    {
                        using (var cmd = new SQLiteCommand(@"INSERT INTO depolar 
                    (Id, DepoKodu ,DepoSube)
                    VALUES(@id, @kodu, @sube)", conn))
                        {
                            cmd.AddParameter("id", b.Id);
                            cmd.AddParameter("kodu", b.Kodu);
                            cmd.AddParameter("sube", b.SubeKodu);
                            cmd.ExecuteNonQuery();
                        }
                    // The progress position uses IndexOf as in BirimleriAktar: the second depot of
                    // five shows "2 / 5".
                    var index = liste.IndexOf(b) + 1;
                    var count = liste.Count;
                    Program.StatusMessage = index + " / " + count + " depo aktarıldı.";
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("Hata Kodu - 040 : Depolar Aktarılamadı!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Reads every active depot into memory. The status shows how many depots have been read so
        /// far.
        /// </summary>
        public static List<Depo> DepolariAl()
        {
            var lst = new List<Depo>();
            using (var conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                Depo tmp;
                try
                {
                    conn.Open();
                    using (var cmd = new MySqlCommand(@"SELECT 
                Id, DepoKodu, SubeKodu from depolar
                WHERE aktif", conn))
                    {
                        var dr = cmd.ExecuteReader();
                        var i = 1;
                        while (dr.Read())
                        {
                            tmp = new Depo();
                            tmp.Id = MySql.ReadInt(dr, "id");
                            tmp.Kodu = MySql.ReadString(dr, "depokodu");
                            tmp.SubeKodu = MySql.ReadString(dr, "subekodu");
                            lst.Add(tmp);

                            Program.StatusMessage = (i++) + " depo alındı.";
                        }
                    }
                    return lst;
                }
                catch (Exception ex)
                {
                    // Code 034 is also raised by DovizleriAl; only the message text distinguishes
                    // the two.
                    throw new Exception("Hata Kodu - 034 : Depolar Alınamadı!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Writes each currency code with its rate, one autocommitted insert per entry. The
        /// dictionary keys are unique, so a code appears at most once per call. Code 040 on failure
        /// is shared with DepolariAktar.
        /// </summary>
        public static void DovizleriAktar(Dictionary<string, decimal> liste)
        {
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    foreach (var b in liste)
                    {
                        using (var cmd = new SQLiteCommand(@"INSERT INTO doviz 
                    (dovizkodu, kur)
                    VALUES(@dovizkodu, @kur)", conn))
                        {
                            cmd.AddParameter("dovizkodu", b.Key);
                            cmd.AddParameter("kur", b.Value);
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("Hata Kodu - 040 : Dövizler Aktarılamadı!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Returns one rate per active currency. The innermost query finds each code's latest
        /// tarih, and joining it back to kurlar keeps only the rows on that date. The inner JOIN to
        /// dovizler drops currencies that have no kurlar row at all. IFNULL maps only a null
        /// merkezbankasisatis on the latest row to 0. For example, USD rows on two days yield the
        /// later day's value. GROUP BY dovizkodu leaves one row per code, so dic.Add below never
        /// meets a repeated key.
        /// </summary>
        public static Dictionary<string, decimal> DovizleriAl()
        {
            var dic = new Dictionary<string, decimal>();
            using (var conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                try
                {
                    conn.Open();
                    using (var cmd = new MySqlCommand(@"SELECT
  dovizler.dovizkodu,
  IFNULL(kur.merkezbankasisatis,0) fiyat
FROM dovizler
  JOIN (SELECT
      a.*
    FROM kurlar a
      INNER JOIN (SELECT dovizkodu,
          MAX(tarih) mxdate
        FROM kurlar
        GROUP BY dovizkodu) b
        ON a.dovizkodu = b.dovizkodu
        AND a.tarih = b.mxdate) AS kur

    ON kur.dovizkodu = dovizler.dovizkodu
WHERE dovizler.aktif group by dovizkodu
", conn))
                    {
                        var dr = cmd.ExecuteReader();
                        while (dr.Read())
                        {
                            // The rate is read as a decimal, and the same decimal is passed on
                            // unchanged to DovizleriAktar.
                            dic.Add(MySql.ReadString(dr, "dovizkodu"),
                                MySql.ReadDecimal(dr, "fiyat"));
                        }
                    }
                    return dic;
                }
                catch (Exception ex)
                {
                    throw new Exception("Hata Kodu - 034 : Dövizler Alınamadı!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Inserts one page of prices using one transaction and one reusable command. This INSERT
        /// lists its columns, so VALUES pairs with that list rather than with the table's physical
        /// order. Like CarileriAktar it has no catch, so failures arrive without a Hata Kodu.
        /// </summary>
        public static void FiyatlariAktar(List<Fiyat> liste, int offset, int total)
        {
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    // As with the customer writer, an exception before Commit disposes the
                    // uncommitted transaction, rolling back the whole page.
                    using (var t = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                    {
                        using (var cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = "INSERT INTO fiyatlar (aciklama,stokid,fiyatcinsi,dovizkodu,alissatis,tarih,birim,vade,fiyat,id,kdvdahil,carpan,taksitsayisi) VALUES ($aciklama,$stokid,$fiyatcinsi,$dovizkodu,$alissatis,$tarih,$birim,$vade,$fiyat,$id,$kdvdahil,$carpan, $taksitsayisi)";

                            var pAciklama = cmd.CreateParameter();
                            pAciklama.ParameterName = "$aciklama";
                            cmd.Parameters.Add(pAciklama);

                            var pStokId = cmd.CreateParameter();
                            pStokId.ParameterName = "$stokid";
                            cmd.Parameters.Add(pStokId);

                            var pFiyatCinsi = cmd.CreateParameter();
                            pFiyatCinsi.ParameterName = "$fiyatcinsi";
                            cmd.Parameters.Add(pFiyatCinsi);

                            var pDovizKodu = cmd.CreateParameter();
                            pDovizKodu.ParameterName = "$dovizkodu";
                            cmd.Parameters.Add(pDovizKodu);

                            var pAlisSatis = cmd.CreateParameter();
                            pAlisSatis.ParameterName = "$alissatis";
                            cmd.Parameters.Add(pAlisSatis);

                            var pTarih = cmd.CreateParameter();
                            pTarih.ParameterName = "$tarih";
                            cmd.Parameters.Add(pTarih);

                            var pBirim = cmd.CreateParameter();
                            pBirim.ParameterName = "$birim";
                            cmd.Parameters.Add(pBirim);

                            var pVade = cmd.CreateParameter();
                            pVade.ParameterName = "$vade";
                            cmd.Parameters.Add(pVade);

                            var pFiyat = cmd.CreateParameter();
                            pFiyat.ParameterName = "$fiyat";
                            cmd.Parameters.Add(pFiyat);

                            var pId = cmd.CreateParameter();
                            pId.ParameterName = "$id";
                            cmd.Parameters.Add(pId);

                            var pKdv = cmd.CreateParameter();
                            pKdv.ParameterName = "$kdvdahil";
                            cmd.Parameters.Add(pKdv);

                            var pCarpan = cmd.CreateParameter();
                            pCarpan.ParameterName = "$carpan";
                            cmd.Parameters.Add(pCarpan);

                            var pTaksitSayisi = cmd.CreateParameter();
                            pTaksitSayisi.ParameterName = "$taksitsayisi";
                            cmd.Parameters.Add(pTaksitSayisi);

                            // A price repeated once per barcode by FiyatlariAl is inserted once
                            // per repetition with the same Id value.
                            foreach (var f in liste)
                            {
                                pAciklama.Value = f.Aciklama;
                                pAlisSatis.Value = f.AlisSatis;
                                pBirim.Value = f.Birim;
                                pDovizKodu.Value = f.DovizKodu;
                                pFiyatCinsi.Value = f.FiyatCinsi;
                                pId.Value = f.Id;
                                pKdv.Value = f.KdvDahil;
                                pStokId.Value = f.StokId;
                                pTarih.Value = f.Tarih;
                                pFiyat.Value = f.Tutar;
                                pVade.Value = f.Vade;
                                pCarpan.Value = f.Carpan;
                                pTaksitSayisi.Value = f.TaksitSayisi;

                                cmd.ExecuteNonQuery();
                            }

                            // Commit runs only after the last row; the status line below is
                            // reached only if it succeeded.
                            t.Commit();

                        }
                    }

                    // As in CarileriAktar, offset and total are shown as given by the caller.
                    Program.StatusMessage = offset + " / " + total + " fiyat aktarıldı.";
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Reads one page of prices; prices take no user filter, matching AlinacakFiyatSayisi. The
        /// query repeats the count's joins, so a price appears once per barcode of its stock.
        /// Ordering by fiyatlar.id and then BarkodKodu gives each repeated row a fixed place, so
        /// LIMIT offset,maxRow pages follow one another: offset 0 and 500 with maxRow 500 cover
        /// rows 1 to 1000.
        /// </summary>
        public static List<Fiyat> FiyatlariAl(int offset, int maxRow)
        {
            var lst = new List<Fiyat>();
            using (var conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                Fiyat tmp;
                try
                {
                    conn.Open();
                    using (var cmd = new MySqlCommand(@"SELECT fiyatlar.*, stokbirimtablosu.carpan
FROM fiyatlar
       JOIN stokbarkodlari
            ON fiyatlar.stokId = stokbarkodlari.stokID
       LEFT JOIN stokbirimtablosu ON
  (if(ifnull(fiyatlar.birim, '') = '', 0, ifnull(stokbirimtablosu.birim, '') = ifnull(fiyatlar.birim, ''))
    AND stokbirimtablosu.stokid = fiyatlar.stokID)
where fiyatlar.aktif " +" ORDER BY fiyatlar.id, stokbarkodlari.BarkodKodu LIMIT "+ offset + ","+ maxRow, conn))
                    {
                        // Four hours, in seconds, as in BarkodTipleriniAl; the paged price query
                        // can be slow because of the joins.
                        cmd.CommandTimeout = 14400;
                        var dr = cmd.ExecuteReader();
                        var i = 1;
                        while (dr.Read())
                        {
                            tmp = new Fiyat();
                            tmp.Id = MySql.ReadInt(dr, "id");
                            tmp.Aciklama = MySql.ReadString(dr, "aciklama");
                            tmp.StokId = MySql.ReadInt(dr, "stokid");
                            tmp.FiyatCinsi = MySql.ReadString(dr, "fiyatcinsi");
                            tmp.DovizKodu = MySql.ReadString(dr, "dovizkodu");
                            tmp.AlisSatis = MySql.ReadString(dr, "alissatis");
                            // A null tarih becomes DateTime.MinValue, so the property is never
                            // left unset. The helper is called twice, once for the check and once
                            // for the value.
                            tmp.Tarih = MySql.ReadDateTime(dr, "tarih") == null ? DateTime.MinValue : MySql.ReadDateTime(dr, "tarih").Value;
                            tmp.Birim = MySql.ReadString(dr, "birim");
                            tmp.Vade = MySql.ReadInt(dr, "vade");
                            // The MySQL column fiyat is stored in the Tutar property, and
                            // FiyatlariAktar writes it back into a column named fiyat.
                            tmp.Tutar = MySql.ReadDouble(dr, "fiyat");
                            // A price without a unit row has no multiplier: it counts as 1, the local column's default.
                            tmp.Carpan = MySql.ReadDecimal(dr, "carpan", true, 1);
                            // A null or empty kdvdahil becomes "D". Otherwise the raw column is
                            // cast to String, so a column type that is not text would throw
                            // InvalidCastException, which is reported as code 039.
                            tmp.KdvDahil = String.IsNullOrEmpty(MySql.ReadString(dr, "kdvdahil"))? "D" : (String) dr["KdvDahil"];
                            tmp.TaksitSayisi = MySql.ReadInt(dr, "taksitsayisi");
                            lst.Add(tmp);

                            // Adding offset makes the status show the absolute row position: with
                            // offset 2000, the first row of the page shows "2001 fiyat alındı."
                            Program.StatusMessage = (offset+i++) + " fiyat alındı.";
                        }
                    }
                    return lst;
                }
                catch (Exception ex)
                {
                    throw new Exception("Hata Kodu - 039 : Fiyatlar Alınamadı!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Inserts one users row per user with separate autocommitted commands. The column list and
        /// VALUES list pair by position: RumuzKodu takes Kodu, DepoKodu takes Depo, KasaKodu takes
        /// Kasa and SubeKodu takes Sube. A change to either list must keep the two aligned.
        /// </summary>
        public static void KullanicilariAktar(List<Kullanici> liste)
        {
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    foreach (var m in liste)
                    {
                        using (var cmd = new SQLiteCommand(@"INSERT INTO users
                    (UserID, RumuzKodu, DepoKodu, KasaKodu, 
                    SubeKodu, Sifre, StokSatisFiyatKodu, 
                    TerminalKullanicisi, StokAramaFilter, CariAramaFilter,
                    StokGrupKodu1, StokGrupKodu2, StokGrupKodu3,
                    StokGrupKodu4, StokGrupKodu5, StokGrupKodu6,
                    StokGrupKodu7, StokGrupKodu8, StokGrupKodu9,
                    StokGrupKodu10, AlisFaturaDurum, AlisIadeFaturaDurum,
                    SatisFaturaDurum, SatisIadeFaturaDurum,
                    YeniAlisFat, YeniAlisIadeFat, YeniSatisFat, YeniSatisIadeFat,
                    YeniAlisIrs, YeniAlisIadeIrs, YeniSatisIrs, YeniSatisIadeIrs,
                    AlisFiyatiGor, BosCariId, SayimdaElleAdet)
                    VALUES(@Userid, @RumuzKodu, @Depo, @Kasa, 
                    @Sube, @Sifre, @StokSatisFiyatKodu,
                    @TerminalKullanicisi, @StokAramaFilter, @CariAramaFilter,
                    @StokGrupKodu1, @StokGrupKodu2, @StokGrupKodu3,
                    @StokGrupKodu4, @StokGrupKodu5, @StokGrupKodu6,
                    @StokGrupKodu7, @StokGrupKodu8, @StokGrupKodu9,
                    @StokGrupKodu10, @AlisFaturaDurum, @AlisiadeFaturaDurum,
                    @SatisFaturaDurum, @SatisiadeFaturaDurum,
                    @yenialisfat, @yenialisiadefat, @yenisatisfat, @yenisatisiadefat,
                    @yenialisirs, @yenialisiadeirs, @yenisatisirs, @yenisatisiadeirs,
                    @alisfiyatigor, @boscariid, @sayimdaelleadet)", conn))
                        {
                            cmd.AddParameter("Userid", m.UserID);
                            cmd.AddParameter("RumuzKodu", m.Kodu);
                            cmd.AddParameter("Depo", m.Depo);
                            cmd.AddParameter("Kasa", m.Kasa);
                            cmd.AddParameter("Sube", m.Sube);
                            cmd.AddParameter("Sifre", m.Sifre);
                            cmd.AddParameter("StokSatisFiyatKodu", m.StokSatisFiyatKodu);
                            cmd.AddParameter("TerminalKullanicisi", m.TerminalKullanicisiMi);
                            cmd.AddParameter("StokAramaFilter", m.StokAramaFilter);
                            cmd.AddParameter("CariAramaFilter", m.CariAramaFilter);
                            // StokGrupKodu entries 0 to 9 go to columns StokGrupKodu1 to
                            // StokGrupKodu10. An array with fewer than ten slots throws
                            // IndexOutOfRangeException, which is rethrown as code 049.
                            cmd.AddParameter("StokGrupKodu1", m.StokGrupKodu[0]);
                            cmd.AddParameter("StokGrupKodu2", m.StokGrupKodu[1]);
                            cmd.AddParameter("StokGrupKodu3", m.StokGrupKodu[2]);
                            cmd.AddParameter("StokGrupKodu4", m.StokGrupKodu[3]);
                            cmd.AddParameter("StokGrupKodu5", m.StokGrupKodu[4]);
                            cmd.AddParameter("StokGrupKodu6", m.StokGrupKodu[5]);
                            cmd.AddParameter("StokGrupKodu7", m.StokGrupKodu[6]);
                            cmd.AddParameter("StokGrupKodu8", m.StokGrupKodu[7]);
                            cmd.AddParameter("StokGrupKodu9", m.StokGrupKodu[8]);
                            cmd.AddParameter("StokGrupKodu10", m.StokGrupKodu[9]);
                            cmd.AddParameter("AlisFaturaDurum", m.FaturaAlisDurum);
                            cmd.AddParameter("AlisiadeFaturaDurum", m.FaturaAlisIadeDurum);
                            cmd.AddParameter("SatisFaturaDurum", m.FaturaSatisDurum);
                            cmd.AddParameter("SatisiadeFaturaDurum", m.FaturaSatisIadeDurum);
                            cmd.AddParameter("yenialisfat", m.YeniAlisFat);
                            cmd.AddParameter("yenialisiadefat", m.YeniAlisIadeFat);
                            cmd.AddParameter("yenisatisfat", m.YeniSatisFat);
                            cmd.AddParameter("yenisatisiadefat", m.YeniSatisIadeFat);
                            cmd.AddParameter("yenialisirs", m.YeniAlisIrs);
                            cmd.AddParameter("yenialisiadeirs", m.YeniAlisIadeIrs);
                            cmd.AddParameter("yenisatisirs", m.YeniSatisIrs);
                            cmd.AddParameter("yenisatisiadeirs", m.YeniSatisIadeIrs);
                            cmd.AddParameter("alisfiyatigor", m.AlisFiyatiGor);
                            // DefaultCariId is a nullable int, so a user without a default
                            // customer is passed with no value here.
                            cmd.AddParameter("boscariid", m.DefaultCariId);
                            cmd.AddParameter("sayimdaelleadet", m.SayimdaElleAdet);
                            cmd.ExecuteNonQuery();
                        }
                    }
                    // This status is set once, after every user has been inserted.
                    Program.StatusMessage = "Kullanıcılar aktarıldı.";
                }
                catch (Exception ex)
                {
                    throw new Exception("Hata Kodu - 049 : Kullanıcılar Aktarılamadı!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Reads each active rumuzlar row whose UserID is neither null nor empty. Most per-user
        /// settings are computed in the SELECT by stored SQL functions and are read back by their
        /// column aliases. Some take Kodu and others take UserID, so a change must keep each
        /// function's argument as shown.
        /// </summary>
        public static List<Kullanici> KullanicilariAl()
        {
            var lst = new List<Kullanici>();
            Kullanici tmp;
            MySqlDataReader dr = null;
            using (var conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                try
                {
                    conn.Open();
                    using (var cmd = new MySqlCommand(@"SELECT 
                Id, UserID, Kodu, SubeKodu, 
                GETRUMUZVARFUNC('DEPO','DEPOKODU',Kodu) DepoKodu,
                GETRUMUZVARFUNC('STOK','GRUPKODU1',Kodu) GrupKodu1,
                GETRUMUZVARFUNC('STOK','GRUPKODU2',Kodu) GrupKodu2,
                GETRUMUZVARFUNC('STOK','GRUPKODU3',Kodu) GrupKodu3,
                GETRUMUZVARFUNC('STOK','GRUPKODU4',Kodu) GrupKodu4,
                GETRUMUZVARFUNC('STOK','GRUPKODU5',Kodu) GrupKodu5,
                GETRUMUZVARFUNC('STOK','GRUPKODU6',Kodu) GrupKodu6,
                GETRUMUZVARFUNC('STOK','GRUPKODU7',Kodu) GrupKodu7,
                GETRUMUZVARFUNC('STOK','GRUPKODU8',Kodu) GrupKodu8,
                GETRUMUZVARFUNC('STOK','GRUPKODU9',Kodu) GrupKodu9,
                GETRUMUZVARFUNC('STOK','GRUPKODU10',Kodu) GrupKodu10,
                GETRUMUZVARFUNC('FATURA','ALIS FATURASI DURUMU',Kodu) AlisFaturaDurum,
                GETRUMUZVARFUNC('FATURA','ALIS IADE FATURASI DURUMU',Kodu) AlisIadeFaturaDurum,
                GETRUMUZVARFUNC('FATURA','SATIS FATURASI DURUMU',Kodu) SatisFaturaDurum,
                GETRUMUZVARFUNC('FATURA','SATIS IADE FATURASI DURUMU',Kodu) SatisIadeFaturaDurum,
                CHECKUSERCAN2('FATURA','YENI ALIS FATURASI',UserID) YeniAlisFat,
                CHECKUSERCAN2('FATURA','YENI ALIS IADE FATURASI',UserID) YeniAlisIadeFat,
                CHECKUSERCAN2('FATURA','YENI SATIS FATURASI',UserID) YeniSatisFat,
                CHECKUSERCAN2('FATURA','YENI SATIS IADE FATURASI',UserID) YeniSatisIadeFat,
                CHECKUSERCAN2('IRSALIYE','YENI ALIS IRSALIYESI',UserID) YeniAlisIrs,
                CHECKUSERCAN2('IRSALIYE','YENI ALIS IADE IRSALIYESI',UserID) YeniAlisIadeIrs,
                CHECKUSERCAN2('IRSALIYE','YENI SATIS IRSALIYESI',UserID) YeniSatisIrs,
                CHECKUSERCAN2('IRSALIYE','YENI SATIS IADE IRSALIYESI',UserID) YeniSatisIadeIrs,
                CHECKUSERCAN2('STOK','ALIS FIYATLARINI GOR',UserID) AlisFiyatiGor,
                CHECKUSERCAN2('SAYIM','EL TERMINALI SAYIMDA ELLE ADET GIREBILIR',UserID) SayimdaElleAdet,
                GETRUMUZVARFUNC('KASA','KASAKODU',Kodu) KASA,
                GETRUMUZVARFUNC('ELTERMINALI','KULLANICI',Kodu) KULLANICI,
                GETRUMUZVARFUNC('ELTERMINALI','SIFRE',Kodu) SIFRE,
                GETRUMUZVARFUNC('STOK','ARAMA FILTER', Kodu) STOKARAMAFILTER,
                GETRUMUZVARFUNC('CARI','ARAMA FILTER', Kodu) CARIARAMAFILTER,
                GETSUBEVARFUNC(SubeKodu,'STOK','StokSatisFiyatKodu') FIYATKODU,
                GETKASAKODUVARFUNC(GETRUMUZVARFUNC('KASA','KASAKODU',Kodu),'CARI','DEFAULT CARIID') DEFAULTCARIID
                From rumuzlar WHERE IFNULL(UserID,'') <> '' AND aktif;", conn))
                    {
                        // dr is declared outside the using so it can be closed explicitly after
                        // the loop.
                        dr = cmd.ExecuteReader();
                        while (dr.Read())
                        {
                            tmp = new Kullanici();
                            tmp.Id = MySql.ReadInt(dr, "id");
                            tmp.UserID  = MySql.ReadString(dr, "userid");
                            tmp.Kodu = MySql.ReadString(dr, "kodu");
                            tmp.Sube = MySql.ReadString(dr, "subekodu");
                            tmp.Depo = MySql.ReadString(dr, "depokodu");
                            // The ten group codes fill slots 0 to 9 of StokGrupKodu, which must
                            // already hold at least ten entries.
                            tmp.StokGrupKodu[0] = MySql.ReadString(dr, "grupkodu1");
                            tmp.StokGrupKodu[1] = MySql.ReadString(dr, "grupkodu2");
                            tmp.StokGrupKodu[2] = MySql.ReadString(dr, "grupkodu3");
                            tmp.StokGrupKodu[3] = MySql.ReadString(dr, "grupkodu4");
                            tmp.StokGrupKodu[4] = MySql.ReadString(dr, "grupkodu5");
                            tmp.StokGrupKodu[5] = MySql.ReadString(dr, "grupkodu6");
                            tmp.StokGrupKodu[6] = MySql.ReadString(dr, "grupkodu7");
                            tmp.StokGrupKodu[7] = MySql.ReadString(dr, "grupkodu8");
                            tmp.StokGrupKodu[8] = MySql.ReadString(dr, "grupkodu9");
                            tmp.StokGrupKodu[9] = MySql.ReadString(dr, "grupkodu10");
                            tmp.FaturaAlisDurum = MySql.ReadString(dr, "alisfaturadurum");
                            tmp.FaturaAlisIadeDurum = MySql.ReadString(dr, "alisiadefaturadurum");
                            tmp.FaturaSatisDurum = MySql.ReadString(dr, "satisfaturadurum");
                            tmp.FaturaSatisIadeDurum = MySql.ReadString(dr, "satisiadefaturadurum");
                            tmp.YeniAlisFat = MySql.ReadBoolean(dr, "yenialisfat");
                            tmp.YeniAlisIadeFat = MySql.ReadBoolean(dr, "yenialisiadefat");
                            tmp.YeniSatisFat = MySql.ReadBoolean(dr, "yenisatisfat");
                            tmp.YeniSatisIadeFat = MySql.ReadBoolean(dr, "yenisatisiadefat");
                            tmp.YeniAlisIrs = MySql.ReadBoolean(dr, "yenialisirs");
                            tmp.YeniAlisIadeIrs = MySql.ReadBoolean(dr, "yenialisiadeirs");
                            tmp.YeniSatisIrs = MySql.ReadBoolean(dr, "yenisatisirs");
                            tmp.YeniSatisIadeIrs = MySql.ReadBoolean(dr, "yenisatisiadeirs");
                            tmp.AlisFiyatiGor = MySql.ReadBoolean(dr, "alisfiyatigor");
                            tmp.SayimdaElleAdet = MySql.ReadBoolean(dr, "sayimdaelleadet");
                            tmp.Kasa = MySql.ReadString(dr, "kasa");
                            tmp.Sifre = MySql.ReadString(dr, "sifre");
                            tmp.StokSatisFiyatKodu = MySql.ReadString(dr, "fiyatkodu");
                            // The flag is true only for the exact text "E"; C# string equality is
                            // case-sensitive, so "e" or a null value gives false.
                            tmp.TerminalKullanicisiMi = MySql.ReadString(dr, "KULLANICI") == "E";
                            tmp.StokAramaFilter = MySql.ReadString(dr, "stokaramafilter");
                            tmp.CariAramaFilter = MySql.ReadString(dr, "cariaramafilter");
                            // An empty or null value gives a null DefaultCariId. Otherwise
                            // int.Parse runs, so "12" becomes 12, and text such as "12a" throws
                            // FormatException, rethrown as code 027.
                            tmp.DefaultCariId = String.IsNullOrEmpty(MySql.ReadString(dr, "defaultcariid", true)) ? 
                                new int?() : int.Parse(MySql.ReadString(dr, "defaultcariid"));
                            lst.Add(tmp);
                        }
                        dr.Close();
                    }
                    return lst;
                }
                catch (Exception ex)
                {
                    throw new Exception("Hata Kodu - 027 : Kullanıcılar Alınamadı!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Returns the LastUpdateTime stored in the local tanimlar table. If several rows exist,
        /// the last one read wins. An empty table or a null value gives DateTime.MinValue.
        /// UpdateTimeGuncelle writes this value.
        /// </summary>
        public static DateTime LastUpdateTime()
        {
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                // lup is the result for an empty table, since the loop below then never assigns
                // it.
                DateTime lup = DateTime.MinValue;
                try
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand("SELECT LastUpdateTime from tanimlar", conn))
                    {
                        var dr = cmd.ExecuteReader();
                        while (dr.Read())
                        {
                            // The same MySql helper is used here on a SQLite reader; a null column
                            // gives DateTime.MinValue.
                            lup = MySql.ReadDateTime(dr, "lastupdatetime") == null ? DateTime.MinValue : MySql.ReadDateTime(dr, "lastupdatetime").Value;
                        }
                    }

                    return lup;
                }
                catch (Exception ex)
                {
                    throw new Exception("Hata Kodu - 007 : Last Upda Time Alınamadı! ", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Inserts the accounting groups one row at a time without a transaction. KdvMiktar is
        /// stored in the KdvOrani column; the other fields keep their names.
        /// </summary>
        public static void MuhasebeGruplariniAktar(List<MuhasebeGrubu> liste)
        {
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    foreach (var m in liste)
                    {
                        using (var cmd = new SQLiteCommand(@"INSERT INTO muhasebegruplari
                    (Id, Aciklama, KdvOrani, Kod, Alis, Satis, AlisIade, SatisIade)
                    VALUES(@id, @aciklama, @kdv, @kod, @alis, @satis, @alisiade, @satisiade)", conn))
                        {
                            cmd.AddParameter("id", m.Id);
                            cmd.AddParameter("aciklama", m.Aciklama);
                            cmd.AddParameter("kdv", m.KdvMiktar);
                            cmd.AddParameter("kod", m.Kod);
                            cmd.AddParameter("alis", m.Alis);
                            cmd.AddParameter("satis", m.Satis);
                            cmd.AddParameter("alisiade", m.AlisIade);
                            cmd.AddParameter("satisiade", m.SatisIade);
                            cmd.ExecuteNonQuery();
                        }
                        // Progress position via IndexOf, as in the other row-by-row writers.
                        var index = liste.IndexOf(m)+1;
                        var count = liste.Count;
                        Program.StatusMessage = index + " / " + count + " grup aktarıldı.";
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("Hata Kodu - 038 : Muhasebe Grupları Aktarılamadı!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Unlike the other small readers, this query has no aktif condition, so inactive groups
        /// are read as well.
        /// </summary>
        public static List<MuhasebeGrubu> MuhasebeGruplariniAl()
        {
            var lst = new List<MuhasebeGrubu>();
            MuhasebeGrubu tmp;
            using (var conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                try
                {
                    conn.Open();
                    using (var cmd = new MySqlCommand(@"SELECT 
                id, aciklama, alis, satis, alisiade, satisiade, kod, kdv 
                FROM stokmuhgruptanimi", conn))
                    {
                        var dr = cmd.ExecuteReader();
                        var i = 1;
                        while (dr.Read())
                        {
                            tmp = new MuhasebeGrubu();
                            tmp.Id = MySql.ReadInt(dr, "id");
                            tmp.Aciklama = MySql.ReadString(dr, "aciklama");
                            // kdv is read as an integer before being stored as KdvMiktar.
                            tmp.KdvMiktar = MySql.ReadInt(dr, "kdv");
                            tmp.Kod = MySql.ReadString(dr, "kod");
                            tmp.Alis = MySql.ReadString(dr, "alis");
                            tmp.Satis = MySql.ReadString(dr, "satis");
                            tmp.AlisIade = MySql.ReadString(dr, "alisiade");
                            tmp.SatisIade = MySql.ReadString(dr, "satisiade");
                            lst.Add(tmp);
                            Program.StatusMessage = (i++) + " grup alındı.";
                        }
                    }
                    return lst;
                }
                catch (Exception ex)
                {
                    throw new Exception("Hata Kodu - 026 : Muhasebe Grupları Alınamadı!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Reads one page of stock rows, one per barcode, with the same joins, WHERE and filter
        /// handling as AlinacakStokSayisi. Ordering by stok.id and then BarkodKodu keeps
        /// consecutive LIMIT pages in sequence. The unit is the barcode's own unit if set,
        /// otherwise the stock's. The multiplier is the matching unit-table row's, otherwise the
        /// stock's. For example, a barcode with unit X on stock 5, whose unit row holds 12, gets
        /// carpan 12, and a barcode with no unit gets stock.carpan.
        /// </summary>
        public static List<Stok> StoklariAl(int offset, int maxRow, bool overrideFilter)
        {
            Stok stk;
            var lst = new List<Stok>();
            var filter = Program.Kullanici.StokAramaFilter.Replace("\"", "'");
            if (overrideFilter)
                filter = "";
            using (var conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                try
                {
                    conn.Open();
                    using (var cmd = new MySqlCommand(@"SELECT 
                    stok.id STOKID, 
                    stok.Kodu STOKKODU,
                    stok.Cinsi STOKCINSI,
                    stok.AlisKdv ALISKDV,
                    stok.Kdv SATISKDV,
                    stok.Iskonto ISKONTO, 
                    stok.AlisHesapKodu ALISKODU,
                    stok.AlisIadeHesapKodu ALISIADEKODU,
                    stok.SatisHesapKodu SATISKODU, 
                    stok.SatisIadeHesapKodu SATISIADEKODU,
                    stok.UpdateTime UPDATETIME,
                    stokmuhgrup.grupid MUHGRUPID,
                    stokmuhgrup.grupkodu MUHGRUPKODU,
                    stokbarkodlari.BarkodKodu,
                    stokbarkodlari.barkodtipi,
                    stok.SeriNoTakibi,
                    stokbarkodlari.renkid,
                    stokrenkler.renkadi,
                    stokrenkler.beden,
                    ifnull(stokbarkodlari.birim, stok.birim) birim,
                    ifnull(stokbirimtablosu.carpan, stok.carpan) carpan from stok
                    LEFT JOIN stokmuhgrup 
                        ON stok.Id = stokmuhgrup.stokid
                    JOIN stokbarkodlari 
                        ON stok.Id = stokbarkodlari.stokID
                    LEFT JOIN stokrenkler
                        ON stokrenkler.id = stokbarkodlari.renkid
                    LEFT JOIN stokbirimtablosu ON 
                        (if(ifnull(stokbarkodlari.birim, '') = '', 0 , ifnull(stokbirimtablosu.birim, '') = ifnull(stokbarkodlari.birim, '')) 
                        AND stokbirimtablosu.stokid = stokbarkodlari.stokID)
                    WHERE stok.aktif AND ( stok.stoktipi<>2 OR stok.stoktipi IS NULL) " + filter + " ORDER BY stok.id, stokbarkodlari.BarkodKodu LIMIT " + offset + "," + maxRow, conn))
                    {
                        // Debug.WriteLine is compiled only when DEBUG is defined and writes the
                        // full query, filter included, to the attached debug listeners.
                        System.Diagnostics.Debug.WriteLine(cmd.CommandText);
                        cmd.CommandTimeout = 14400;
                        var dr = cmd.ExecuteReader();
                        var i = 1;
                        while (dr.Read())
                        {
                            stk = new Stok();
                            stk.Id = MySql.ReadInt(dr, "stokid");
                            stk.Kodu = MySql.ReadString(dr, "stokkodu");
                            stk.Cinsi = MySql.ReadString(dr, "stokcinsi");
                            stk.AlisKdv = MySql.ReadDouble(dr, "aliskdv");
                            stk.SatisKdv = MySql.ReadDouble(dr, "satiskdv");
                            stk.Iskonto = MySql.ReadDouble(dr, "iskonto");
                            stk.AlisMuhHesapKodu = MySql.ReadString(dr, "aliskodu");
                            stk.AlisIadeMuhHesapKodu = MySql.ReadString(dr, "alisiadekodu");
                            stk.SatisMuhHesapKodu = MySql.ReadString(dr, "satiskodu");
                            stk.SatisIadeMuhHesapKodu = MySql.ReadString(dr, "satisiadekodu");
                            // stokmuhgrup is left-joined, so muhgrupid and muhgrupkodu are null
                            // for a stock with no stokmuhgrup row.
                            stk.MuhGrupId = MySql.ReadInt(dr, "muhgrupid", true);
                            stk.MuhGrupKodu = MySql.ReadString(dr, "muhgrupkodu");
                            stk.BarkodTipi = MySql.ReadString(dr, "barkodtipi");
                            stk.Barkodu = MySql.ReadString(dr, "barkodkodu");
                            // A null UpdateTime is replaced with the moment this row is read, so
                            // such stocks carry the time of the sync rather than a stored time.
                            stk.UpdateTime = (dr["UPDATETIME"] == DBNull.Value) ? DateTime.Now : MySql.ReadDateTime(dr, "updatetime").Value;
                            // When neither the unit row nor the stock supplies a multiplier, 1 is
                            // used.
                            stk.Carpan = MySql.ReadDouble(dr, "carpan", true, 1d);
                            stk.Birim = MySql.ReadString(dr, "birim");
                            stk.SeriNoTakibi = MySql.ReadBoolean(dr, "serinotakibi");
                            // RenkId stays null for a barcode without a color id. renkadi and
                            // beden below are null whenever no stokrenkler row matches.
                            stk.RenkId = (dr["renkid"] != DBNull.Value) ? (int?)MySql.ReadInt(dr, "renkid", false, 0) : null;
                            stk.Renk = MySql.ReadString(dr, "renkadi");
                            stk.Beden = MySql.ReadString(dr, "beden");
                            // Status numbering adds offset, so it shows the absolute row position
                            // across pages.
                            Program.StatusMessage = (offset+i++) + " stok alındı.";
                            lst.Add(stk);
                        }
                    }
                    return lst;
                }
                catch (Exception ex)
                {
                    throw new Exception("Hata Kodu - 036 : Stoklar Alınamadı!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Inserts one page of stock rows in a transaction, issuing inserts only. The VALUES list
        /// has no column names, so its 22 placeholders must match the stoklar column count and
        /// order: id, kodu, barkodu, cinsi, muhgrupid, four account codes, iskonto, aliskdv,
        /// satiskdv, yeni, muhgrupkodu, barkodtipi, updatetime, birim, carpan, serinotakibi,
        /// renkid, renkadi, beden.
        /// </summary>
        public static void StoklariSilmedenAktar(List<Stok> liste, int offset, int total)
        {
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    // If any row fails, the uncommitted transaction is disposed and rolled back.
                    // The catch below then wraps the error as code 044, so the page is either
                    // stored whole or not at all.
                    using (var t = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                    {
                        using (var cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = "INSERT INTO stoklar VALUES ($id,$kodu,$barkodu,$cinsi,$muhgrupid,$alismuhkod,$satismuhkod,$alisiademuhkod,$satisiademuhkod,$iskonto,$aliskdv,$satiskdv,$yeni,$muhgrupkodu,$barkodtipi,$updatetime,$birim,$carpan,$serinotakibi,$renkid, $renkadi,$beden)";

                            var pKodu = cmd.CreateParameter();
                            pKodu.ParameterName = "$kodu";
                            cmd.Parameters.Add(pKodu);

                            var pCinsi = cmd.CreateParameter();
                            pCinsi.ParameterName = "$cinsi";
                            cmd.Parameters.Add(pCinsi);

                            var pMuhGrupId = cmd.CreateParameter();
                            pMuhGrupId.ParameterName = "$muhgrupid";
                            cmd.Parameters.Add(pMuhGrupId);

                            var pAlisMuhKod = cmd.CreateParameter();
                            pAlisMuhKod.ParameterName = "$alismuhkod";
                            cmd.Parameters.Add(pAlisMuhKod);

                            var pSatisMuhKod = cmd.CreateParameter();
                            pSatisMuhKod.ParameterName = "$satismuhkod";
                            cmd.Parameters.Add(pSatisMuhKod);

                            var pAlisIadeMuhKod = cmd.CreateParameter();
                            pAlisIadeMuhKod.ParameterName = "$alisiademuhkod";
                            cmd.Parameters.Add(pAlisIadeMuhKod);

                            var pSatisIadeMuhkod = cmd.CreateParameter();
                            pSatisIadeMuhkod.ParameterName = "$satisiademuhkod";
                            cmd.Parameters.Add(pSatisIadeMuhkod);

                            var pIskonto = cmd.CreateParameter();
                            pIskonto.ParameterName = "$iskonto";
                            cmd.Parameters.Add(pIskonto);

                            var pAlisKdv = cmd.CreateParameter();
                            pAlisKdv.ParameterName = "$aliskdv";
                            cmd.Parameters.Add(pAlisKdv);

                            var pSatisKdv = cmd.CreateParameter();
                            pSatisKdv.ParameterName = "$satiskdv";
                            cmd.Parameters.Add(pSatisKdv);

                            var pYeni = cmd.CreateParameter();
                            pYeni.ParameterName = "$yeni";
                            cmd.Parameters.Add(pYeni);

                            var pMuhGrupKod = cmd.CreateParameter();
                            pMuhGrupKod.ParameterName = "$muhgrupkodu";
                            cmd.Parameters.Add(pMuhGrupKod);

                            var pBarkodu = cmd.CreateParameter();
                            pBarkodu.ParameterName = "$barkodu";
                            cmd.Parameters.Add(pBarkodu);

                            var pBarkodTipi = cmd.CreateParameter();
                            pBarkodTipi.ParameterName = "$barkodtipi";
                            cmd.Parameters.Add(pBarkodTipi);

                            var pId = cmd.CreateParameter();
                            pId.ParameterName = "$id";
                            cmd.Parameters.Add(pId);

                            var pBirim = cmd.CreateParameter();
                            pBirim.ParameterName = "$birim";
                            cmd.Parameters.Add(pBirim);

                            var pCarpan = cmd.CreateParameter();
                            pCarpan.ParameterName = "$carpan";
                            cmd.Parameters.Add(pCarpan);

                            var pDt = cmd.CreateParameter();
                            pDt.ParameterName = "$updatetime";
                            cmd.Parameters.Add(pDt);

                            var pSerNo = cmd.CreateParameter();
                            pSerNo.ParameterName = "$serinotakibi";
                            cmd.Parameters.Add(pSerNo);

                            var pRenkId = cmd.CreateParameter();
                            pRenkId.ParameterName = "$renkid";
                            cmd.Parameters.Add(pRenkId);

                            var pRenkAdi = cmd.CreateParameter();
                            pRenkAdi.ParameterName = "$renkadi";
                            cmd.Parameters.Add(pRenkAdi);

                            var pBeden = cmd.CreateParameter();
                            pBeden.ParameterName = "$beden";
                            cmd.Parameters.Add(pBeden);

                            foreach (var s in liste)
                            {
                                pAlisIadeMuhKod.Value = s.AlisIadeMuhHesapKodu;
                                pAlisKdv.Value = s.AlisKdv;
                                pAlisMuhKod.Value = s.AlisMuhHesapKodu;
                                pBarkodTipi.Value = s.BarkodTipi;
                                pBarkodu.Value = s.Barkodu;
                                pBirim.Value = s.Birim;
                                pCarpan.Value = s.Carpan;
                                pCinsi.Value = s.Cinsi;
                                pId.Value = s.Id;
                                pIskonto.Value = s.Iskonto;
                                pKodu.Value = s.Kodu;
                                pMuhGrupId.Value = s.MuhGrupId;
                                pMuhGrupKod.Value = s.MuhGrupKodu;
                                pSatisIadeMuhkod.Value = s.SatisIadeMuhHesapKodu;
                                pSatisKdv.Value = s.SatisKdv;
                                pSatisMuhKod.Value = s.SatisMuhHesapKodu;
                                pSerNo.Value = s.SeriNoTakibi;
                                pDt.Value = s.UpdateTime;
                                // Yeni is not set by StoklariAl, so the value written here is
                                // whatever the Stok object already holds.
                                pYeni.Value = s.Yeni;
                                pRenkId.Value = s.RenkId;
                                pRenkAdi.Value = s.Renk;
                                pBeden.Value = s.Beden;

                                cmd.ExecuteNonQuery();
                            }

                            t.Commit();
                        }
                    }
                    // The status is set only after Commit succeeds and shows offset and total as
                    // the caller gives them.
                    Program.StatusMessage = offset + " / " + total + " stok aktarıldı.";
                }
                catch (Exception ex)
                {
                    throw new Exception("Hata Kodu - 044 : Stoklar Aktarılamadı!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Inserts the branches one autocommitted row at a time, with the Id and Kodu columns only.
        /// </summary>
        public static void SubeleriAktar(List<Sube> liste)
        {
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    foreach (var b in liste)
                    {
                        using (var cmd = new SQLiteCommand(@"INSERT INTO subeler 
                    (Id, Kodu)
                    VALUES(@id, @kodu)", conn))
                        {
                            cmd.AddParameter("id", b.Id);
                            cmd.AddParameter("kodu", b.Kodu);
                            cmd.ExecuteNonQuery();
                        }
                    // Progress position via IndexOf, as in the other row-by-row writers.
                    var index = liste.IndexOf(b) + 1;
                    var count = liste.Count;
                    Program.StatusMessage = index + " / " + count + " şube aktarıldı.";
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("Hata Kodu - 041 : Şubeler Aktarılamadı!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Reads every active branch; the SubeKodu column is stored as Kodu.
        /// </summary>
        public static List<Sube> SubeleriAl()
        {
            var lst = new List<Sube>();
            using (var conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                Sube tmp;
                try
                {
                    conn.Open();
                    using (var cmd = new MySqlCommand(@"SELECT 
                Id, SubeKodu from subeler 
                WHERE aktif", conn))
                    {
                        var dr = cmd.ExecuteReader();
                        var i = 1;
                        while (dr.Read())
                        {
                            tmp = new Sube();
                            tmp.Id = MySql.ReadInt(dr, "id");
                            tmp.Kodu = MySql.ReadString(dr, "subekodu");
                            lst.Add(tmp);

                            Program.StatusMessage = (i++) + " şube alındı.";
                        }
                    }
                    return lst;
                }
                catch (Exception ex)
                {
                    throw new Exception("Hata Kodu - 037 : Şubeler Alınamadı!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Inserts one tanimlar row from the ten keys that TanimlariAl produces. A missing key
        /// throws KeyNotFoundException and bad text throws FormatException; both are reported as
        /// code 045. A row is added without touching existing ones, and UpdateTimeGuncelle then
        /// sets LastUpdateTime on it.
        /// </summary>
        public static void TanimlariAktar(Dictionary<string, string> tanimlar)
        {
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand(@"
insert into tanimlar (kdv1,kdv2,kdv3,kdv4,kdv5,kdvdahil,dovizkodu,dovizkuru,urunbazlivade,yuvarlamasayisi)
values (@kdv1,@kdv2,@kdv3,@kdv4,@kdv5,@kdvdahil,@dovizkodu,@dovizkuru,@urunbazlivade,@yuvarlamasayisi)
", conn))
                    {
                        // double.Parse uses the current culture, the same culture TanimlariAl's
                        // ToString used. A value written as "18,5" in a comma culture therefore
                        // reads back as 18.5 on the same machine.
                        cmd.AddParameter("kdv1", double.Parse(tanimlar["Kdv1"]));
                        cmd.AddParameter("kdv2", double.Parse(tanimlar["Kdv2"]));
                        cmd.AddParameter("kdv3", double.Parse(tanimlar["Kdv3"]));
                        cmd.AddParameter("kdv4", double.Parse(tanimlar["Kdv4"]));
                        cmd.AddParameter("kdv5", double.Parse(tanimlar["Kdv5"]));
                        // YuvarlamaSayisi was written as an integer string and is read back as a
                        // double: "2" becomes 2.0.
                        cmd.AddParameter("yuvarlamasayisi", double.Parse(tanimlar["YuvarlamaSayisi"]));
                        cmd.AddParameter("kdvdahil", tanimlar["KdvDahil"]);
                        cmd.AddParameter("dovizkodu", tanimlar["DovizKodu"]);
                        cmd.AddParameter("dovizkuru", double.Parse(tanimlar["DovizKuru"]));
                        // bool.Parse accepts only "True" or "False" (ignoring case and surrounding
                        // spaces), and those are the only two values TanimlariAl writes for this
                        // key.
                        cmd.AddParameter("urunbazlivade", bool.Parse(tanimlar["UrunBazliVade"]));
                        cmd.ExecuteNonQuery();
                    }
                    Program.StatusMessage = "Tanımlar aktarıldı.";
                }
                catch (Exception ex)
                {
                    throw new Exception("Hata Kodu - 045 : Tanımlar Aktarılamadı!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Reads the general settings into a string dictionary for TanimlariAktar. The SELECT has
        /// no FROM, so it yields exactly one row and each Add below runs once, without duplicate
        /// keys.
        /// </summary>
        public static Dictionary<string, string> TanimlariAl()
        {
            var lst = new Dictionary<string, string>();
            using (var conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                try
                {
                    conn.Open();
                    using (var cmd = new MySqlCommand(@"SELECT 
                    GETMYSANTOSVARFUNC('GENEL','Kdv1') Kdv1,
                    GETMYSANTOSVARFUNC('GENEL','Kdv2') Kdv2,
                    GETMYSANTOSVARFUNC('GENEL','Kdv3') Kdv3,
                    GETMYSANTOSVARFUNC('GENEL','Kdv4') Kdv4,
                    GETMYSANTOSVARFUNC('GENEL','Kdv5') Kdv5,
                    GETMYSANTOSVARFUNC('GENEL','DEFAULTDOVIZKODU') DOVIZKODU,
                    GETMYSANTOSVARFUNC('GENEL','URUN BAZINDA VADE HESAPLA') URUNBAZLIVADE,
                    GETMYSANTOSVARFUNC('GENEL','Kurus Yuvarlama Hanesi') YuvarlamaSayisi,
                    GETMYSANTOSVARFUNC('GENEL','defaultkdvdahilharic') KDVDAHIL,
                    GETKURFUNC2(GETMYSANTOSVARFUNC('GENEL','DEFAULTDOVIZKODU'),'SS',NOW()) DovizKuru; ", conn))
                    {
                        var dr = cmd.ExecuteReader();
                        while (dr.Read())
                        {
                            // Numbers are turned into text with the current culture, which
                            // TanimlariAktar relies on when parsing them back.
                            lst.Add("Kdv1", MySql.ReadDouble(dr, "kdv1").ToString());
                            lst.Add("Kdv2", MySql.ReadDouble(dr, "kdv2").ToString());
                            lst.Add("Kdv3", MySql.ReadDouble(dr, "kdv3").ToString());
                            lst.Add("Kdv4", MySql.ReadDouble(dr, "kdv4").ToString());
                            lst.Add("Kdv5", MySql.ReadDouble(dr, "kdv5").ToString());
                            // The rounding setting is read as an integer, so "2" is stored as the
                            // text "2".
                            lst.Add("YuvarlamaSayisi", MySql.ReadInt(dr, "YuvarlamaSayisi").ToString());
                            lst.Add("DovizKodu", MySql.ReadString(dr, "dovizkodu"));
                            lst.Add("KdvDahil", MySql.ReadString(dr, "kdvdahil"));
                            // A null value gives "False", the value "H" gives "False", and any
                            // other value gives "True". The result is always text that bool.Parse
                            // in TanimlariAktar accepts.
                            lst.Add("UrunBazliVade", dr["URUNBAZLIVADE"] == DBNull.Value ? "False" : MySql.ReadString(dr, "urunbazlivade") == "H" ? "False" : "True");
                            // DovizKuru comes from GETKURFUNC2 for the default currency code at
                            // the server's current time.
                            lst.Add("DovizKuru", MySql.ReadDouble(dr, "dovizkuru").ToString());
                        }
                        dr.Close();
                    }
                    return lst;
                }
                catch (Exception ex)
                {
                    throw new Exception("Hata Kodu - 032 : Tanımlar Alınamadı!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// The UPDATE has no WHERE, so every tanimlar row gets the same LastUpdateTime. On an empty
        /// table it changes nothing and raises no error, and LastUpdateTime then keeps returning
        /// DateTime.MinValue. Run TanimlariAktar first. Code 045 on failure is shared with
        /// TanimlariAktar.
        /// </summary>
        public static void UpdateTimeGuncelle(DateTime dt)
        {
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand("UPDATE tanimlar SET LastUpdateTime = @LastUpdateTime", conn))
                    {
                        cmd.AddParameter("LastUpdateTime", dt);
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("Hata Kodu - 045: Last Update Time Güncellenemedi!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Counts local stoklar rows whose YeniMi column is 1.
        /// </summary>
        public static int YeniStokSayisi()
        {
            var cnt = 0;
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand("SELECT COUNT(*) from stoklar WHERE YeniMi = 1", conn))
                    {
                        // SQLite returns COUNT(*) as a 64-bit integer, and Convert.ToInt32 narrows
                        // it to an int.
                        cnt = System.Convert.ToInt32(cmd.ExecuteScalar());
                    }

                    return cnt;
                }
                catch (Exception ex)
                {
                    throw new Exception("Hata Kodu - 046: Yeni Stok Sayısı Alınamadı!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }
    }
}
