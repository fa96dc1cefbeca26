/*
 * Reads and updates the terminal's local SQLite database. Every public method opens its own
 * SQLiteConnection from Dal.LocalConnString and runs one query or a batch of updates. Query
 * results are mapped onto entity objects or plain lists through the reader helpers, and the
 * connection is closed in a finally block before the method returns. No connection, command,
 * transaction or cache is kept between calls, so the methods can be called in any order, and each
 * one sees the database as it is at that moment. Lookups give empty collections, null or empty
 * strings when nothing matches, while the marking and currency methods write back to the same
 * file.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.ComponentModel;
using TerminalRenkBeden.Entities;
using TerminalRenkBeden.Helpers;

namespace TerminalRenkBeden
{
    /// <summary>
    /// The class has no fields, so it holds no state between calls. Callers need nothing set up
    /// beyond a usable Dal.LocalConnString, and two calls never share a connection or a
    /// transaction.
    /// </summary>
    public static class LocalDal
    {
        /// <summary>
        /// Barkoddan stok bilgisini getirir
        /// </summary>
        /// <param name="barkod"></param>
        /// <returns></returns>
        public static Stok BarkoddanStokBilgisiGetir(string barkod)
        {
            // Codes starting with 27, 28 or 29 are cut down to the five characters after the
            // two-digit prefix before the lookup. For example, 2712345678901 is looked up as
            // 12345. Every other code is looked up exactly as scanned. A null barkod throws
            // NullReferenceException at the first StartsWith.
            if (barkod.StartsWith("27", StringComparison.CurrentCulture) ||
                barkod.StartsWith("28", StringComparison.CurrentCulture)
                || barkod.StartsWith("29", StringComparison.CurrentCulture))
            {
                // Substring(2, 5) needs at least seven characters, so a short code with one of
                // these prefixes, such as 2712, throws ArgumentOutOfRangeException before any
                // database work. Because barkod itself is reassigned, the shortened value is what
                // ends up in the returned Stok.Barkodu.
                barkod = barkod.Substring(2, 5);
            }
            // Each call opens a fresh connection. The finally below closes it even when the method
            // returns from inside the reader block, and the using disposes it afterwards.
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    using (var cmn = new SQLiteCommand(
                        "SELECT Kodu, Cinsi, birim, carpan, serinotakibi from stoklar\r\n                " +
                        "WHERE BarkodKodu = @barkod;"
                        , conn))
                    {
                        // The scanned value is bound as the @barkod parameter and is not placed in
                        // the SQL text, so the statement stays the same whatever characters the
                        // scan holds.
                        cmn.AddParameter("barkod", barkod);
                        using (var reader = cmn.ExecuteReader())
                        {
                            // Only the first row read is used. If several stock rows share a
                            // BarkodKodu, the rest are ignored, and the query has no ORDER BY, so
                            // which row comes first is up to SQLite.
                            if (reader.Read())
                            {
                                // Barkodu gets the possibly shortened code. A scan of
                                // 2812345000000 therefore returns a Stok whose Barkodu is 12345,
                                // not the full scan. Carpan passes 0d as the fallback value to the
                                // helper.
                                return new Stok()
                                {
                                    Barkodu = barkod,
                                    Kodu = reader.ReadString("kodu"),
                                    Cinsi = reader.ReadString("cinsi"),
                                    Birim = reader.ReadString("birim"),
                                    Carpan = reader.ReadDouble("carpan", true, 0d),
                                    SeriNoTakibi = reader.ReadBoolean("serinotakibi")
                                };
                            }
                            reader.Close();
                            // No match gives null rather than an empty Stok, so the result must be
                            // checked before its members are used.
                            return null;
                        }
                    }
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Barkod Tipleri Listesi Getirir
        /// </summary>
        /// <returns></returns>
        public static List<string> BarkodTipiListesi()
        {
            // The list is created before the query, so an empty barkodtipleri table returns an
            // empty list, never null.
            var liste = new List<string>();
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    using (var cmn = new SQLiteCommand("SELECT tip FROM barkodtipleri", conn))
                    {
                        // Each row adds its tip value in the order SQLite returns it. There is no
                        // ORDER BY or DISTINCT, so a value stored twice appears twice.
                        var reader = cmn.ExecuteReader();
                        while (reader.Read())
                        {
                            liste.Add(reader.ReadString("tip"));
                        }
                        reader.Close();
                    }
                    return liste;
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Birim Listesi Getirir
        /// </summary>
        /// <returns></returns>
        public static List<string> BirimListesi()
        {
            // Works the same way as BarkodTipiListesi, but over birimler. Each row's miktar column
            // is read as a string, in table order with duplicates kept, and an empty table gives
            // an empty list.
            var liste = new List<string>();
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    using (var cmn = new SQLiteCommand("SELECT miktar FROM birimler", conn))
                    {
                        var reader = cmn.ExecuteReader();
                        while (reader.Read())
                        {
                            liste.Add(reader.ReadString("miktar"));
                        }
                        reader.Close();
                    }
                    return liste;
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Cari arama
        /// </summary>
        /// <param name="keyword"></param>
        /// <returns></returns>
        public static BindingList<Cari> CariAra(string keyword, bool closeConn)
        {
            // A BindingList is returned so the result can be bound straight to a list control.
            // Rows arrive sorted by HesapKodu and then Unvan, as the ORDER BY requires.
            var sourceList = new BindingList<Cari>();
            Cari ctm = null;
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    using (var cmn = new SQLiteCommand(
                        "SELECT \r\n                   Id, HesapKodu, Unvan, Muafiyet, Iskonto, StokFiyatKodu, EFaturaKullanicisi\r\n                   FROM cariler " +
                        "\r\n                   WHERE HesapKodu LIKE @keyword OR Unvan LIKE @keyword ORDER BY hesapkodu, unvan", conn))
                    {
                        // The keyword is wrapped in % on both sides, so it matches anywhere inside
                        // HesapKodu or Unvan. A keyword of 12 finds both 120.01 and A12. An empty
                        // keyword becomes %%, which matches every row where either column is not
                        // null, and a null keyword interpolates as empty and acts the same. A % or
                        // _ typed by the user works as a LIKE wildcard, and SQLite LIKE ignores
                        // case for ASCII letters.
                        cmn.AddParameter("keyword", $"%{keyword}%");
                        var reader = cmn.ExecuteReader();
                        while (reader.Read())
                        {
                            // A new Cari is created for each row, so every list entry is a
                            // separate object holding its own row's values.
                            ctm = new Cari();
                            ctm.Id = reader.ReadInt("id", true);
                            ctm.HesapKodu = reader.ReadString("hesapkodu");
                            ctm.Unvan = reader.ReadString("unvan");
                            // Muafiyet and Iskonto pass 0 and 0d to the helpers as fallback
                            // values. Id passes none, and the text and boolean columns use the
                            // helpers' own handling.
                            ctm.Muafiyet = reader.ReadInt("muafiyet", true, 0);
                            ctm.Iskonto = reader.ReadDouble("iskonto", true, 0d);
                            ctm.StokFiyatKodu = reader.ReadString("stokfiyatkodu");
                            ctm.EfaturaKullanicisi = reader.ReadBoolean("efaturakullanicisi");
                            sourceList.Add(ctm);
                        }
                        reader.Close();
                    }
                    return sourceList;
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Depo kodu getirir
        /// </summary>
        /// <returns></returns>
        public static List<string> DepoGetirBySubeKodu(string subeKodu, bool closeConn)
        {
            var liste = new List<string>();
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    using (var cmn = new SQLiteCommand("SELECT depoKodu \r\n                   " +
                        "FROM depolar WHERE depoSube = @deposube;", conn))
                    {
                        // A null or empty subeKodu is bound as an empty string. The query then
                        // returns only depots whose depoSube is exactly empty, not every depot.
                        // DepoKoduListesi treats an empty branch the opposite way.
                        cmn.AddParameter("deposube", string.IsNullOrEmpty(subeKodu) ? "" : subeKodu);
                        var reader = cmn.ExecuteReader();
                        while (reader.Read())
                        {
                            liste.Add(reader.ReadString("depokodu"));
                        }
                        reader.Close();
                    }
                    return liste;
                }
                catch
                {
                    // Rethrows the exception unchanged, keeping its stack trace. The finally still
                    // closes the connection.
                    throw;
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Depo kodu listesi
        /// </summary>
        /// <param name="sube"></param>
        /// <returns></returns>
        public static List<string> DepoKoduListesi(string sube)
        {
            var liste = new List<string>();
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    using (var cmn = new SQLiteCommand("SELECT depokodu FROM depolar",
                    conn))
                    {
                        // With no sube, no WHERE clause is added and every depot code is returned.
                        // With a sube, the clause is appended to the command text before it runs,
                        // and the parameter is added only in that case. For example, an empty sube
                        // lists all depolar rows, while sube 01 lists only rows whose deposube is
                        // 01.
                        if (!string.IsNullOrEmpty(sube))
                        {
                            cmn.CommandText += "  WHERE deposube = @sube;";
                            cmn.AddParameter("sube", sube);
                        }
                        var reader = cmn.ExecuteReader();
                        while (reader.Read())
                        {
                            liste.Add(reader.ReadString("depokodu"));
                        }
                        reader.Close();
                    }
                    return liste;
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Doviz Listesi Getirir
        /// </summary>
        /// <returns></returns>
        public static List<Doviz> DovizListesi()
        {
            var liste = new List<Doviz>();
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    // Each doviz row becomes one Doviz in table order, with Kur read as a decimal
                    // and 0m passed to the helper as the fallback.
                    using (var cmn = new SQLiteCommand("SELECT dovizkodu, kur FROM doviz", conn))
                    {
                        var reader = cmn.ExecuteReader();
                        while (reader.Read())
                        {
                            liste.Add(new Doviz
                            {
                                DovizKodu = reader.ReadString("dovizkodu"),
                                Kur = reader.ReadDecimal("kur", true, 0m)
                            });
                        }
                        reader.Close();
                    }
                    return liste;
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Doviz Listesine göre güncelleme Yapar
        /// </summary>
        /// <param name="liste"></param>
        public static void DovizListesiGuncelle(List<Doviz> liste)
        {
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    // All updates run inside one ReadCommitted transaction, so the rates are
                    // written together. If any UPDATE throws, Commit is never reached, and
                    // disposing the uncommitted transaction rolls back the updates already run.
                    using (var scope = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                    {
                        // Each currency gets its own command and UPDATE. A DovizKodu with no row
                        // in doviz updates nothing and raises no error, so this method never adds
                        // currencies. A null liste throws NullReferenceException, and an empty one
                        // commits a transaction with no changes.
                        foreach (var doviz in liste)
                        {
                            using (var cmn = new SQLiteCommand("UPDATE doviz SET kur=@kur where dovizkodu = @dovizkodu", conn))
                            {
                                cmn.AddParameter("kur", doviz.Kur);
                                cmn.AddParameter("dovizkodu", doviz.DovizKodu);
                                cmn.ExecuteNonQuery();
                            }
                        }
                        scope.Commit();
                    }
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Gönderildi işaretler nesneyi
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="value"></param>
        public static void GonderildiIsaretle(object obj, int value)
        {
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    // The table is chosen from the runtime type of obj: eksikler for Eksik,
                    // dokumanlar for Dokuman, depofisleri for DepoTransferFisi. In each case
                    // Gonderildi is set to value on the row with the object's Id. Any other type,
                    // or null, matches no branch, so the method returns after only opening and
                    // closing the connection. An Id with no row updates nothing and raises no
                    // error.
                    if (obj is Eksik)
                    {
                        using (var cmn = new SQLiteCommand("UPDATE eksikler " +
                                "SET Gonderildi = @value " +
                             "WHERE Id = @id", conn))
                        {
                            cmn.AddParameter("id", ((Eksik)obj).Id);
                            cmn.AddParameter("value", value);
                            cmn.ExecuteNonQuery();
                        }
                    }
                    else if (obj is Dokuman)
                    {
                        using (var cmn = new SQLiteCommand("UPDATE dokumanlar " +
                                "SET Gonderildi = @value " +
                             "WHERE Id = @id", conn))
                        {
                            cmn.AddParameter("id", ((Dokuman)obj).Id);
                            cmn.AddParameter("value", value);
                            cmn.ExecuteNonQuery();
                        }
                    }
                    else if (obj is DepoTransferFisi)
                    {
                        using (var cmn = new SQLiteCommand("UPDATE depofisleri " +
                                "SET Gonderildi = @value " +
                             "WHERE Id = @id", conn))
                        {
                            cmn.AddParameter("id", ((DepoTransferFisi)obj).Id);
                            cmn.AddParameter("value", value);
                            cmn.ExecuteNonQuery();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure here, including a failed Open, is rethrown as a general
                    // Exception with error code 004 and the original exception as InnerException.
                    throw new Exception("Hata Kodu - 004: Nesne Gönderildi İşaretlenemedi!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Kullanici Girisi
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="sifre"></param>
        /// <returns>Kullanici döndürür </returns>
        public static Kullanici KullaniciGirisi(string userID, string sifre)
        {
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                // kullanici stays null unless some users row matches both UserID and Sifre, so a
                // null return means the login failed.
                Kullanici kullanici = null;
                try
                {
                    conn.Open();
                    // Both values are bound as parameters and compared by plain equality against
                    // the stored UserID and Sifre columns. Nothing is done to them before the
                    // comparison.
                    using (var cmn = new SQLiteCommand("SELECT \r\n" +
                        "                    RumuzKodu, DepoKodu, KasaKodu, SubeKodu, \r\n" +
                        "                    StokSatisFiyatKodu, TerminalKullanicisi,\r\n" +
                        "                    StokAramaFilter, CariAramaFilter,\r\n" +
                        "                    StokGrupKodu1, StokGrupKodu2, StokGrupKodu3,\r\n" +
                        "                    StokGrupKodu4, StokGrupKodu5, StokGrupKodu6,\r\n" +
                        "                    StokGrupKodu7, StokGrupKodu8, StokGrupKodu9,\r\n" +
                        "                    StokGrupKodu10, AlisFaturaDurum, AlisIadeFaturaDurum,\r\n" +
                        "                    SatisFaturaDurum, SatisIadeFaturaDurum,\r\n" +
                        "                    YeniAlisFat, YeniAlisIadeFat, YeniSatisFat, YeniSatisIadeFat,\r\n" +
                        "                    YeniAlisIrs, YeniAlisIadeIrs, YeniSatisIrs, YeniSatisIadeIrs,\r\n" +
                        "                    AlisFiyatiGor, BosCariId, SayimdaElleAdet\r\n" +
                        "                    FROM users \r\n" +
                        "                    WHERE UserID = @id \r\n" +
                        "                    AND Sifre = @sifre", conn))
                    {
                        cmn.AddParameter("id", userID);
                        cmn.AddParameter("sifre", sifre);
                        var reader = cmn.ExecuteReader();
                        // Because a while loop is used, if several users rows matched, each new
                        // row replaces the previous Kullanici and the last one read is returned.
                        while (reader.Read())
                        {
                            kullanici = new Kullanici();
                            // UserID comes from the argument, not from the row, since the SELECT
                            // does not return it.
                            kullanici.UserID = userID;
                            kullanici.Kodu = reader.ReadString("rumuzkodu");
                            kullanici.Depo = reader.ReadString("depokodu");
                            kullanici.Kasa = reader.ReadString("kasakodu");
                            kullanici.Sube = reader.ReadString("subekodu");
                            kullanici.StokSatisFiyatKodu = reader.ReadString("stoksatisfiyatkodu");
                            kullanici.TerminalKullanicisiMi = reader.ReadBoolean("terminalkullanicisi");
                            kullanici.StokAramaFilter = reader.ReadString("StokAramaFilter");
                            kullanici.CariAramaFilter = reader.ReadString("CariAramaFilter");
                            // These ten assignments need StokGrupKodu to exist on the new
                            // Kullanici with at least ten slots. If it does not, they throw
                            // NullReferenceException or IndexOutOfRangeException, and the login
                            // fails with that exception.
                            kullanici.StokGrupKodu[0] = reader.ReadString("StokGrupKodu1");
                            kullanici.StokGrupKodu[1] = reader.ReadString("StokGrupKodu2");
                            kullanici.StokGrupKodu[2] = reader.ReadString("StokGrupKodu3");
                            kullanici.StokGrupKodu[3] = reader.ReadString("StokGrupKodu4");
                            kullanici.StokGrupKodu[4] = reader.ReadString("StokGrupKodu5");
                            kullanici.StokGrupKodu[5] = reader.ReadString("StokGrupKodu6");
                            kullanici.StokGrupKodu[6] = reader.ReadString("StokGrupKodu7");
                            kullanici.StokGrupKodu[7] = reader.ReadString("StokGrupKodu8");
                            kullanici.StokGrupKodu[8] = reader.ReadString("StokGrupKodu9");
                            kullanici.StokGrupKodu[9] = reader.ReadString("StokGrupKodu10");
                            // Each invoice status falls back to OK when its column is null or
                            // empty, and otherwise uses the stored text as is. The column is read
                            // twice, once for the test and once for the value.
                            kullanici.FaturaAlisDurum = string.IsNullOrEmpty(reader.ReadString("AlisFaturaDurum")) ? "OK" : reader.ReadString("AlisFaturaDurum");
                            kullanici.FaturaAlisIadeDurum = string.IsNullOrEmpty(reader.ReadString("AlisIadeFaturaDurum")) ? "OK" : reader.ReadString("AlisIadeFaturaDurum");
                            kullanici.FaturaSatisDurum = string.IsNullOrEmpty(reader.ReadString("SatisFaturaDurum")) ? "OK" : reader.ReadString("SatisFaturaDurum");
                            kullanici.FaturaSatisIadeDurum = string.IsNullOrEmpty(reader.ReadString("SatisIadeFaturaDurum")) ? "OK" : reader.ReadString("SatisIadeFaturaDurum");
                            kullanici.YeniAlisFat = reader.ReadBoolean("YeniAlisFat");
                            kullanici.YeniAlisIadeFat = reader.ReadBoolean("YeniAlisIadeFat");
                            kullanici.YeniSatisFat = reader.ReadBoolean("YeniSatisFat");
                            kullanici.YeniSatisIadeFat = reader.ReadBoolean("YeniSatisIadeFat");
                            kullanici.YeniAlisIrs = reader.ReadBoolean("YeniAlisIrs");
                            kullanici.YeniAlisIadeIrs = reader.ReadBoolean("YeniAlisIadeIrs");
                            kullanici.YeniSatisIrs = reader.ReadBoolean("YeniSatisIrs");
                            kullanici.YeniSatisIadeIrs = reader.ReadBoolean("YeniSatisIadeIrs");
                            kullanici.AlisFiyatiGor = reader.ReadBoolean("AlisFiyatiGor");
                            kullanici.SayimdaElleAdet = reader.ReadBoolean("SayimdaElleAdet");
                            // The BosCariId column fills DefaultCariId. No fallback value is
                            // passed to the helper here.
                            kullanici.DefaultCariId = reader.ReadInt("BosCariId", true);
                        }
                        reader.Close();
                    }
                    return kullanici;
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Kullanici Listesi Getirir
        /// </summary>
        /// <returns></returns>
        public static List<string> KullaniciListesi()
        {
            var liste = new List<string>();
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    // SQLite has no separate boolean type, so WHERE terminalkullanicisi keeps rows
                    // whose value is non-zero and leaves out rows holding 0 or NULL.
                    using (var cmn = new SQLiteCommand("SELECT userid FROM users " +
                        "WHERE terminalkullanicisi;", conn))
                    {
                        var reader = cmn.ExecuteReader();
                        while (reader.Read())
                        {
                            liste.Add(reader.ReadString("userid"));
                        }
                        reader.Close();
                    }
                    return liste;
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Rumuz Listesi Getirir
        /// </summary>
        /// <returns></returns>
        public static List<string> RumuzListesi()
        {
            var liste = new List<string>();
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    // Uses the same terminal-user filter as KullaniciListesi but returns
                    // rumuzkodu. Neither query has an ORDER BY, so row order is whatever SQLite
                    // returns.
                    using (var cmn = new SQLiteCommand("SELECT rumuzkodu FROM users " +
                        "WHERE terminalkullanicisi;", conn))
                    {
                        var reader = cmn.ExecuteReader();
                        while (reader.Read())
                        {
                            liste.Add(reader.ReadString("rumuzkodu"));
                        }
                        reader.Close();
                    }
                    return liste;
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Muhasebe Grup Listesi Getirir
        /// </summary>
        /// <returns></returns>
        public static List<MuhasebeGrubu> MuhasebeGrupListesi()
        {
            var liste = new List<MuhasebeGrubu>();
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    using (var cmn = new SQLiteCommand(
                        "SELECT id, aciklama FROM muhasebegruplari",
                        conn))
                    {
                        var reader = cmn.ExecuteReader();
                        while (reader.Read())
                        {
                            // Each muhasebegruplari row becomes one MuhasebeGrubu with its id and
                            // aciklama, in table order. An empty table gives an empty list.
                            liste.Add(new MuhasebeGrubu
                            {
                                Aciklama = reader.ReadString("aciklama"),
                                Id = reader.ReadInt("id", true)
                            });
                        }
                        reader.Close();
                    }
                    return liste;
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Okutulan stoğu döndürür
        /// </summary>
        /// <param name="barkod"></param>
        /// <returns></returns>
        public static StringString SayimBarkodKontrol(string barkod)
        {
            // These defaults are what is returned when no stock matches. An unknown barcode
            // therefore gives empty String1 and String2, not null.
            int stokId = 0;
            string cinsi = "";
            string stokkodu = "";
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    // Applies the same 27/28/29 rule as BarkoddanStokBilgisiGetir. Such codes are
                    // looked up by the five characters after the prefix, so 2812345000000 searches
                    // for 12345. A code with that prefix shorter than seven characters makes
                    // Substring throw. The two branches differ only in the value bound to @barkod.
                    if (barkod.StartsWith("27", StringComparison.CurrentCulture) ||
                        barkod.StartsWith("28", StringComparison.CurrentCulture)
                        || barkod.StartsWith("29", StringComparison.CurrentCulture))
                    {
                        using (var cmn = new SQLiteCommand("\r\n                select Id, Cinsi,Kodu from stoklar" +
                            "\r\n                WHERE BarkodKodu = @barkod", conn))
                        {
                            cmn.AddParameter("barkod", barkod.Substring(2, 5));
                            var reader = cmn.ExecuteReader();
                            // If several rows share the barcode, each one overwrites the locals,
                            // and the values from the last row read are returned.
                            while (reader.Read())
                            {
                                stokId = reader.ReadInt("id", true);
                                cinsi = reader.ReadString("cinsi");
                                stokkodu = reader.ReadString("kodu");
                            }
                            reader.Close();
                        }
                    }
                    else
                    {
                        using (var cmn = new SQLiteCommand("\r\n                select Id, Cinsi,kodu from stoklar" +
                            "\r\n                WHERE BarkodKodu = @barkod", conn))
                        {
                            cmn.AddParameter("barkod", barkod);
                            var reader = cmn.ExecuteReader();
                            while (reader.Read())
                            {
                                stokId = reader.ReadInt("id", true);
                                cinsi = reader.ReadString("cinsi");
                                stokkodu = reader.ReadString("kodu");
                            }
                            reader.Close();
                        }
                    }
                    // Only two values leave the method: String1 holds the stock Kodu and String2
                    // holds Cinsi.
                    return new StringString { String1 = stokkodu, String2 = cinsi };
                }
                catch
                {
                    throw;
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Yerel veritabanında stok kodu veya cinsine göre arama
        /// </summary>
        /// <param name="keyword"></param>
        /// <returns></returns>
        public static BindingList<Stok> StokAraOffline(string keyword)
        {
            var sourceList = new BindingList<Stok>();
            Stok stk = null;
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    using (var cmn = new SQLiteCommand(
                        "\r\nSELECT id, kodu, cinsi FROM stoklar WHERE kodu LIKE @keyword OR cinsi LIKE @keyword", conn))
                    {
                        // Matches anywhere inside kodu or cinsi, in the same way as CariAra. An
                        // empty keyword returns every row with a non-null kodu or cinsi. There is
                        // no ORDER BY, so results come in SQLite's order.
                        cmn.AddParameter("keyword", $"%{keyword}%");
                        var reader = cmn.ExecuteReader();
                        while (reader.Read())
                        {
                            // Only Id, Kodu and Cinsi are filled in. Every other Stok property
                            // keeps its default value.
                            stk = new Stok();
                            stk.Id = reader.ReadInt("id", true);
                            stk.Kodu = reader.ReadString("kodu");
                            stk.Cinsi = reader.ReadString("cinsi");
                            sourceList.Add(stk);
                        }
                        reader.Close();
                    }
                    return sourceList;
                }
                catch
                {
                    throw;
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Sube Kodu Listesi
        /// </summary>
        /// <returns></returns>
        public static List<string> SubeKoduListesi()
        {
            var liste = new List<string>();
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    // Returns the kodu of every subeler row in table order. An empty table gives
                    // an empty list.
                    using (var cmn = new SQLiteCommand("SELECT kodu FROM subeler",
                    conn))
                    {
                        var reader = cmn.ExecuteReader();
                        while (reader.Read())
                        {
                            liste.Add(reader.ReadString("kodu"));
                        }
                        reader.Close();
                    }
                    return liste;
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Programdaki genel tanımları getirir
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> TanimlariGetir()
        {
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    // The dictionary is created inside the try, so on failure the caller gets no
                    // partly filled result. An empty tanimlar table returns an empty dictionary,
                    // and then reading any key by indexer throws KeyNotFoundException.
                    Dictionary<string, string> dct = new Dictionary<string, string>();
                    conn.Open();
                    using (var cmnd = new SQLiteCommand(
                        "\r\nSELECT Kdv1, Kdv2, Kdv3, Kdv4, Kdv5, DovizKodu, KdvDahil, DovizKuru, UrunBazliVade, YuvarlamaSayisi from tanimlar;\r\n", conn))
                    {
                        var reader = cmnd.ExecuteReader();
                        // tanimlar is read as a single settings row. A second row would repeat the
                        // keys, Dictionary.Add would throw ArgumentException, and the catch below
                        // would turn that into error 005.
                        while (reader.Read())
                        {
                            // Numbers are stored as text through ToString(), which uses the
                            // current culture. A Kdv1 of 18.5 is stored as 18,5 under a Turkish
                            // culture, so reading it back needs the same culture.
                            dct.Add("Kdv1", reader.ReadDouble("Kdv1", true, 0d).ToString());
                            dct.Add("Kdv2", reader.ReadDouble("Kdv2", true, 0d).ToString());
                            dct.Add("Kdv3", reader.ReadDouble("Kdv3", true, 0d).ToString());
                            dct.Add("Kdv4", reader.ReadDouble("Kdv4", true, 0d).ToString());
                            dct.Add("Kdv5", reader.ReadDouble("Kdv5", true, 0d).ToString());
                            dct.Add("DovizKodu", reader.ReadString("DovizKodu"));
                            dct.Add("KdvDahil", reader.ReadString("KdvDahil"));
                            dct.Add("DovizKuru", reader.ReadDouble("DovizKuru", true, 0d).ToString());
                            // UrunBazliVade is stored as the text True or False.
                            dct.Add("UrunBazliVade", reader.ReadBoolean("UrunBazliVade").ToString());
                            // ReadInt gets false and a fallback of 2 here, unlike the other
                            // numeric reads, which pass true and 0.
                            dct.Add("YuvarlamaSayisi", reader.ReadInt("YuvarlamaSayisi", false, 2).ToString());
                        }
                        reader.Close();
                    }
                    return dct;
                }
                catch (Exception ex)
                {
                    // Wraps any failure in a general Exception with error code 005, keeping the
                    // original exception as InnerException.
                    throw new Exception("Hata Kodu - 005: Tanımlar Okunamadı", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }
    }
}
