/*
 * Sends documents held in a local SQLite store to a MySQL server, and moves locally created stock
 * items to the server. Each ...Gonder method opens its own connection and transaction and inserts
 * a header row, whose id comes from last_insert_id(). It hands that id, with the same connection
 * and transaction, to a per-line helper, may advance a document counter, marks the local record
 * sent and commits; on failure it rolls back, resets the flag and returns the error text, and null
 * means success. A document number comes back from a helper as "series/last", is incremented by
 * the caller and written back inside the same transaction. The order-closing methods add an
 * order-line recalculation after each written line and one check procedure before commit. New
 * local items are created on the server in one transaction, and only after that commit are the
 * local rows rewritten to their server ids.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using MySql.Data;
using MySql.Data.MySqlClient;
using MySqlTransaction = MySql.Data.MySqlClient.MySqlTransaction;
using System.Data;


using TerminalRenkBeden.Entities;
using TerminalRenkBeden.Helpers;

namespace TerminalRenkBeden
{
    using MySql = TerminalRenkBeden.Helpers.MySql;

    /// <summary>
    /// Holds no state of its own. Every public method either opens its own connection or works on
    /// the connection and transaction passed in. The current user's code, branch and cash box are
    /// read from Program.Kullanici, so that user has to be loaded before any method here runs.
    /// </summary>
    public static class ExportDal
    {

        /// <summary>
        /// Sends a stock transfer slip in one transaction: the depofis header, one stokhareket row
        /// per nonzero line, then the DEPOFISAFTERPOST procedure for the new header id. Returns
        /// null on success, or a message with the slip's Id and the exception text.
        /// </summary>
        public static string DepoFisiGonder(DepoTransferFisi fis)
        {
            // Declared outside the try so the catch block can reach it for the rollback.
            MySqlTransaction mt = null;
            // Id of the new depofis header. Every line row gets it as DepoFisId, and it is the
            // argument of the closing procedure.
            int di = 0;

            // One connection per call, so one call is one transaction. The helpers called below
            // get this connection and transaction rather than opening their own.
            using (var conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                try
                {
                    conn.Open();
                    mt = conn.BeginTransaction();
                    // The insert and SELECT last_insert_id() run as one batch, so ExecuteScalar
                    // returns the new header id. Tip 'T' and the OzelKod literal are the same for
                    // every slip, and KaynakModul is always "DEPO".
                    using (var mc = new MySqlCommand
                    (@"INSERT INTO depofis SET
                FisNo = @FisNo, 
                Tarih = @Tarih,
                Depoid = @DepoId,
                DepoKodu = @DepoKodu,
                Karsidepoid = @KarsiDepoId,
                KarsiDepoKodu = @KarsiDepoKodu,
                KaynakModul = @KaynakModul,
                DuzenlenmeSaati = CURTIME(),
                SubeKodu = @SubeKodu,
                ambarcikisfisno = @AmbarCikisFisNo,
                Tip = 'T', 
                OzelKod = 'ELTERMINALI',
                TeslimAlanRumuz = @TeslimAlanRumuz;Select last_insert_id();"
                , conn))
                    {
                        // A command does not join the open transaction by itself. Every command
                        // here, and every command in the helpers, sets Transaction explicitly
                        // before it runs.
                        mc.Transaction = mt;
                        MySql.AddParameter(mc, "FisNo", fis.FisNo);
                        MySql.AddParameter(mc, "Tarih", fis.Tarih);
                        // The receiving warehouse goes into Depoid/DepoKodu and the sending one
                        // into Karsidepoid/KarsiDepoKodu. FisKalemiKaydet splits the two
                        // warehouses the same way on each line.
                        MySql.AddParameter(mc, "DepoId", fis.GirenDepoId);
                        MySql.AddParameter(mc, "DepoKodu", fis.GirenDepoKodu);
                        MySql.AddParameter(mc, "KarsiDepoId", fis.CikanDepoId);
                        MySql.AddParameter(mc, "KarsiDepoKodu", fis.CikanDepoKodu);
                        MySql.AddParameter(mc, "KaynakModul", "DEPO");
                        MySql.AddParameter(mc, "SubeKodu", fis.Sube);
                        MySql.AddParameter(mc, "AmbarCikisFisNo", fis.AmbarCikisNo);
                        MySql.AddParameter(mc, "TeslimAlanRumuz", fis.TeslimAlan);
                        // The scalar from last_insert_id() becomes the int header id. Every line
                        // written below depends on it.
                        di = Convert.ToInt32(mc.ExecuteScalar());
                    }

                    foreach (Kalem kl in fis.Kalemler)
                    {
                        // A zero-quantity line writes no movement. A slip whose lines are all zero
                        // still commits a header and still runs the procedure.
                        if (kl.Miktar == 0)
                            continue;
                        else
                            FisKalemiKaydet(kl, fis, di, mt, conn);
                    }

                    // Runs after every line exists, inside the same transaction, so the procedure
                    // sees the whole slip. If it throws, the header and the lines roll back
                    // together.
                    using (var mc = new MySqlCommand("CALL DEPOFISAFTERPOST(@FisId,1,'')", conn))
                    {
                        mc.Transaction = mt;
                        MySql.AddParameter(mc, "FisId", di);
                        mc.ExecuteNonQuery();
                    }

                    // The local sent flag is set before the server commit. If Commit throws, the
                    // catch block sets it back to 0 before it rolls back.
                    LocalDal.GonderildiIsaretle(fis, 1);
                    mt.Commit();
                    // Null is the success value. Every failure path returns a non-null message
                    // instead.
                    return null;
                }
                catch (Exception e)
                {
                    try
                    {
                        // The flag is reset first: Rollback throws when Open failed (mt is
                        // null) or the connection dropped, and the inner catch returns the text.
                        LocalDal.GonderildiIsaretle(fis, 0);
                        mt.Rollback();
                        return "\n-Depo Fişi Aktarılamadı. \n Id : " + fis.Id + ".\n Nedeni :" + e.Message;
                    }
                    catch
                    {
                        // Reached when the flag reset or the rollback throws. It returns the same
                        // text, built from the original exception e and not from the one the
                        // rollback raised.
                        return "\n-Depo Fişi Aktarılamadı. \n Id : " + fis.Id + ".\n Nedeni :" + e.Message;
                    }


                }
                finally
                {
                    // Runs on every path, including the returns inside try and catch.
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Gönderilen Eksik' i sırasıyla dbteki eksikler ve eksikkalemleri tablasına 
        /// gönderip, gönderim durumunu BelgeGonderim tablosunda 0'a çeker gönderilen kısmı 1 olarak işaretler.
        /// </summary>
        /// <param name="eksik"> 
        /// Gönderilecek Eksik.
        /// </param>
        /// <returns>Hata almaorsa null değerini alırsa hata mesajını döndürür.</returns>
        public static string EksikGonder(Eksik eksik)
        {
            // The same transaction pattern as DepoFisiGonder: header, lines, then the local flag
            // before the commit.
            MySqlTransaction mt = null;
            int di = 0;

            using (var conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                try
                {
                    conn.Open();
                    mt = conn.BeginTransaction();
                    // Branch, warehouse and date come from the Eksik record, but RumuzKodu is the
                    // logged-in user's code, not a value stored on the record.
                    using (var mc = new MySqlCommand
                    (@"INSERT INTO eksikler
                (SubeKodu, DepoKodu, Tarih, RumuzKodu) 
                VALUES (@Sube, @Depo, @Tarih, @Rumuz);
                Select last_insert_id();"
                , conn))
                    {
                        mc.Transaction = mt;
                        MySql.AddParameter(mc, "Sube", eksik.SubeKodu);
                        MySql.AddParameter(mc, "Depo", eksik.DepoKodu);
                        MySql.AddParameter(mc, "Tarih", eksik.Tarih);
                        MySql.AddParameter(mc, "Rumuz", Program.Kullanici.Kodu);
                        di = Convert.ToInt32(mc.ExecuteScalar());
                    }

                    // No line is skipped here, so zero-quantity lines are inserted as well. An
                    // empty Kalemler list commits a header with no lines.
                    foreach (Kalem kl in eksik.Kalemler)
                    {
                        EksikKalemiKaydet(kl, eksik, di, mt, conn);
                    }

                    LocalDal.GonderildiIsaretle(eksik, 1);
                    mt.Commit();
                    return null;
                }
                catch (Exception e)
                {
                    try
                    {
                        LocalDal.GonderildiIsaretle(eksik, 0);
                        mt.Rollback();
                        return "\n-Eksik Aktarılamadı. \n Id : " + eksik.Id + ".\n Nedeni :" + e.Message;
                    }
                    catch
                    {
                        // Same text as the first return. It reports the original failure even when
                        // the flag reset or the rollback also threw.
                        return "\n-Eksik Aktarılamadı. \n Id : " + eksik.Id + ".\n Nedeni :" + e.Message;
                    }
                }
                finally
                {
                    conn.Close();
                }
            }

        }

        /// <summary>
        /// Inserts one Eksik line with DokumanId set to eksikId. It runs on the caller's connection
        /// and transaction and neither opens nor commits anything, so it only works between the
        /// caller's BeginTransaction and Commit. Miktar is stored as entered and is not multiplied
        /// by Carpan.
        /// </summary>
        public static void EksikKalemiKaydet(Kalem kalem, Eksik e, int eksikId, MySqlTransaction tr, MySqlConnection conn)
        {
            using (var mc = new MySqlCommand
                 (@"INSERT INTO eksikkalemleri
                (Stokid, StokKodu, StokCinsi,
                Miktar, Birim, DokumanId, Carpan)
                VALUES 
                (@Stokid, @StokKodu, @StokCinsi,
                @Miktar, @Birim, @DokumanId, @Carpan)
                ", conn))
            {
                mc.Transaction = tr;
                MySql.AddParameter(mc, "Stokid", kalem.StokId);
                MySql.AddParameter(mc, "StokKodu", kalem.StokKodu);
                MySql.AddParameter(mc, "StokCinsi", kalem.StokCinsi);
                MySql.AddParameter(mc, "Birim", kalem.Birim);
                MySql.AddParameter(mc, "Miktar", kalem.Miktar);
                MySql.AddParameter(mc, "DokumanId", eksikId);
                MySql.AddParameter(mc, "Carpan", kalem.Carpan);
                mc.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the invoice series and the last used number as "series/last". With
        /// kullaniciBazinda true they are the current user's settings (GETRUMUZVARFUNC with the
        /// user code); otherwise they are the user's branch settings (GETSUBEVARFUNC with
        /// Program.Kullanici.Sube). For example, series "A" and last number "41" give "A/41", and
        /// the caller splits on '/' and adds one.
        /// </summary>
        public static string EvrakNoGetir(bool kullaniciBazinda, MySqlTransaction tr, MySqlConnection conn)
        {
            // Stays "" when no row is read. The caller's Split('/')[1] then throws, and the whole
            // send rolls back.
            string evrakNo = "";

            if (kullaniciBazinda)
            {
                using (var mc = new MySqlCommand
                ("SELECT GETRUMUZVARFUNC('FATURA','FATURASERINO',@RumuzKodu) FaturaSeriNo, GETRUMUZVARFUNC('FATURA','SONFATURANO',@RumuzKodu) FaturaNo", conn))
                {
                    mc.Transaction = tr;
                    MySql.AddParameter(mc, "RumuzKodu", Program.Kullanici.Kodu);
                    // A MySQL connection allows only one open reader at a time, so this reader is
                    // closed before the caller's next command on the same connection.
                    MySqlDataReader mr = mc.ExecuteReader();
                    while (mr.Read())
                    {
                        // The two parts are joined even when one of them is empty. For example, an
                        // empty series with last number 41 gives "/41", which the caller turns
                        // into series "" and number 42.
                        evrakNo = MySql.ReadString(mr, "FaturaSeriNo", false) + "/" + MySql.ReadString(mr, "FaturaNo", false);
                    }
                    mr.Close();
                }
            }
            else
            {
                // Branch-level counter: the same two values, keyed by the user's branch instead of
                // the user code.
                using (var mc = new MySqlCommand("SELECT GETSUBEVARFUNC(@SubeKodu,'FATURA','FaturaSeriNo') FaturaSeriNo, GETSUBEVARFUNC(@SubeKodu,'FATURA','SonFaturaNo') FaturaNo", conn))
                {
                    mc.Transaction = tr;
                    MySql.AddParameter(mc, "SubeKodu", Program.Kullanici.Sube);
                    MySqlDataReader mr = mc.ExecuteReader();
                    while (mr.Read())
                    {
                        evrakNo = MySql.ReadString(mr, "FaturaSeriNo", false) + "/" + MySql.ReadString(mr, "FaturaNo", false);
                    }
                    mr.Close();
                }
            }
            return evrakNo;
        }

        /// <summary>
        /// Decides whether invoice numbers are counted per user. It opens and closes its own
        /// connection outside any transaction. Its result fits the kullaniciBazinda argument of
        /// FaturaGonder and SiparisKalemKapatFatura, where false selects the branch-level counter
        /// in EvrakNoGetir and FaturaNoUpdate.
        /// </summary>
        public static bool EvrakNoKullaniciBazindaMi()
        {
            bool kullBazinda = false;
            using (var conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                try
                {
                    conn.Open();
                    using (var mc = new MySqlCommand
                    (@"
                    SELECT GETRUMUZVARFUNC('FATURA','KULLANICIBAZINDAFATURANO',@RumuzKodu)", conn))
                    {
                        MySql.AddParameter(mc, "RumuzKodu", Program.Kullanici.Kodu);
                        MySqlDataReader mr = mc.ExecuteReader();
                        while (mr.Read())
                        {
                            // True only for exactly "E"; the comparison is case-sensitive, so "e"
                            // or any other text gives false. If several rows came back, the last
                            // one would decide.
                            kullBazinda = mr.GetString(0) == "E" ? true : false;
                        }
                        mr.Close();
                    }
                    return kullBazinda;
                }
                catch (Exception)
                {
                    // Any exception, such as a failed connection or a NULL value that GetString
                    // cannot read, gives false rather than an error.
                    return kullBazinda;
                }
                finally
                {
                    conn.Close();
                }

            }
        }

        /// <summary>
        /// Gönderilen Dokuman' ı sırasıyla dbteki fatura ve faturakalemleri tablasına 
        /// gönderip, gönderim durumunu BelgeGonderim tablosunda 0'a çeker gönderilen kısmı 1 olarak işaretler.
        /// </summary>
        /// <param name="dokuman">Gönderilecek fatura dokumanı.
        /// </param> <param name="kullaniciBazinda">Dönüştürülecek/gönderilecek dokuman kullanıcı bazında numara alıyor mu ?
        /// </param>
        /// <returns>Hata almaorsa null değerini alırsa hata mesajını döndürür.</returns>
        public static string FaturaGonder(Dokuman dokuman, bool kullaniciBazinda)
        {
            MySqlTransaction mt = null;
            // Id of the new fatura row. The faturatahsilat row and every line use it.
            int di = 0;
            string evr = "";
            string serino = "";
            string vergiDairesi = "";
            string vergiHesapNo = "";
            // Set only when this call took the number from the counter. Only then is the counter
            // advanced before the commit; a document that brings its own number never changes the
            // counter.
            bool no = false;

            // Drops the last character of Tip to get the movement type used below. For example,
            // "SF" gives "S" and "AIF" gives "AI". An empty Tip throws here, before the try, so
            // the exception reaches the caller instead of becoming a returned message.
            string tip = dokuman.Tip.Substring(0, dokuman.Tip.Length - 1);

            // ds becomes the invoice's RecStatus, taken from the user's setting for that tip. A
            // tip other than AI, A, SI or S leaves it empty, and then all three integration flags
            // are "H".
            string ds = "";
            if (tip == "AI")
                ds = Program.Kullanici.FaturaAlisIadeDurum;
            else if (tip == "A")
                ds = Program.Kullanici.FaturaAlisDurum;

            else if (tip == "SI")
                ds = Program.Kullanici.FaturaSatisIadeDurum;
            else if (tip == "S")
                ds = Program.Kullanici.FaturaSatisDurum;

            // Starts from the document's own series and number. Only the counter branch below can
            // replace them.
            serino = dokuman.EvrakSeriNo;
            evr = dokuman.EvrakNo;

            using (var conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                try
                {
                    conn.Open();
                    mt = conn.BeginTransaction();
                    // Only AI and S documents take a number from the counter, and only when both
                    // the number and the series are empty. A and SI documents are stored with
                    // whatever series and number they carry, even empty ones.
                    if (tip == "AI" || tip == "S")
                    {
                        if (string.IsNullOrEmpty(dokuman.EvrakNo) && string.IsNullOrEmpty(dokuman.EvrakSeriNo))
                        {
                            // Example: the counter returns "A/41", so serino becomes "A" and evr
                            // becomes "42". The header stores series "A" and number "42", and
                            // every line gets EvrakNo "A42". A last number that is not an integer
                            // makes int.Parse throw, and the send rolls back.
                            evr = EvrakNoGetir(kullaniciBazinda, mt, conn);
                            serino = evr.Split('/')[0];
                            evr = (int.Parse(evr.Split('/')[1]) + 1).ToString();
                            no = true;
                        }

                    }

                    // Copies the cari's tax office and tax number onto the invoice. If no cari row
                    // matches, both stay empty strings; if several rows came back, the last would
                    // win.
                    using (var mc1 = new MySqlCommand("SELECT VergiDairesi, VergiHesapNo from cari WHERE Id = @cariid", conn))
                    {
                        mc1.Transaction = mt;
                        MySql.AddParameter(mc1, "cariid", dokuman.Cari.Id);
                        MySqlDataReader mr1 = mc1.ExecuteReader();
                        while (mr1.Read())
                        {
                            // ToString on a NULL column yields an empty string, because
                            // DBNull.ToString returns "".
                            vergiDairesi = mr1[0].ToString();
                            vergiHesapNo = mr1[1].ToString();
                        }
                        mr1.Close();
                    }

                    // INSERT ... SELECT FROM cari copies the address columns from the cari row, so
                    // the header is only written when dokuman.Cari.Id exists in cari. senaryo
                    // takes the E-FATURA 'SABIT SENARYO' setting, or 'TEMELFATURA' when that
                    // setting is NULL or empty. The batch ends with SELECT last_insert_id() to
                    // return the new invoice id.
                    using (var mc = new MySqlCommand
                    (@"INSERT INTO fatura (FaturaNo, FaturaTarihi, CariId, HesapKodu, Unvan,
DepoKodu, DovizKodu, Kur, KdvDahil, Tutar,
KalemIskonto, AraToplam, Kdv1, Kdv2, Kdv3, Kdv4, Kdv5, 
Kdv1Toplam, Kdv2Toplam, Kdv3Toplam, Kdv4Toplam,
Kdv5Toplam, ToplamKdv, GenelToplam, DTutar,
DKalemIskonto, DAraToplam, DKdv1Toplam, DKdv2Toplam,
DKdv3Toplam, DKdv4Toplam, DKdv5Toplam, DToplamKdv,
DGenelToplam, Tip, KaynakModul, KasaKodu, kayittarihi,
DuzenlenmeSaati, RumuzKodu, SubeKodu, serino, OzelKod, RecStatus, vadetarihi, vadegun, efatura, vergidairesi, vergihesapno,
carientegreedildi, stokentegreedildi, kasaentegreedildi,
adres1, adres2, ilce, sehir, postakodu, ulke, senaryo)
  SELECT
    @FaturaNo, @FaturaTarihi, @CariId, @HesapKodu, @Unvan,
    @DepoKodu, @DovizKodu, @Kur, @KdvDahil,
    @Tutar, @KalemIskonto, @AraToplam, @Kdv1, @Kdv2, @Kdv3,
    @Kdv4, @Kdv5, @Kdv1Toplam, @Kdv2Toplam, @Kdv3Toplam,
    @Kdv4Toplam, @Kdv5Toplam, @ToplamKdv, @GenelToplam,
    @DTutar, @DKalemIskonto, @DAraToplam, @DKdv1Toplam,
    @DKdv2Toplam, @DKdv3Toplam, @DKdv4Toplam, @DKdv5Toplam, 
    @DToplamKdv, @DGenelToplam, @Tip, @KaynakModul,
    @KasaKodu, CURDATE(), CURTIME(), @RumuzKodu,
    @SubeKodu, @serino, 'ELTERMINALI',
    @RecStatus, @vadetarihi, @vadegun, @efatura, @vergidairesi, @vergihesapno, @carientegreedildi, @stokentegreedildi, @kasaentegreedildi, adres1, adres2, ilce, sehir, postakodu, ulke, 
    IF(IFNULL(GETMYSANTOSVARFUNC('E-FATURA', 'SABIT SENARYO'),'') = '', 'TEMELFATURA', GETMYSANTOSVARFUNC('E-FATURA', 'SABIT SENARYO'))
  FROM cari
  WHERE cari.id = @CariId;
                Select last_insert_id();"
                , conn))
                    {
                        mc.Transaction = mt;
                        MySql.AddParameter(mc, "FaturaNo", evr);
                        MySql.AddParameter(mc, "serino", serino);
                        MySql.AddParameter(mc, "FaturaTarihi", dokuman.Tarih);
                        MySql.AddParameter(mc, "CariId", dokuman.Cari.Id);
                        MySql.AddParameter(mc, "HesapKodu", dokuman.Cari.HesapKodu);
                        MySql.AddParameter(mc, "Unvan", dokuman.Cari.Unvan);
                        MySql.AddParameter(mc, "DepoKodu", dokuman.DepoKodu);
                        MySql.AddParameter(mc, "DovizKodu", dokuman.DovizKodu);
                        MySql.AddParameter(mc, "Kur", dokuman.Kur);
                        // True is stored as the letter "D" and false as "H"; the irsaliye headers
                        // use the same letters.
                        MySql.AddParameter(mc, "KdvDahil", dokuman.KdvDahil ? "D" : "H");
                        // Header amounts are stored twice: multiplied by Kur in the plain columns,
                        // and as entered in the D columns. For example, Tutar 100 with Kur 30
                        // stores Tutar 3000 and DTutar 100. The five VAT rates Kdv1 to Kdv5 are
                        // stored without Kur.
                        MySql.AddParameter(mc, "Tutar", dokuman.Tutar * dokuman.Kur);
                        MySql.AddParameter(mc, "KalemIskonto", dokuman.KalemIskonto * dokuman.Kur);
                        MySql.AddParameter(mc, "AraToplam", dokuman.AraToplam * dokuman.Kur);
                        MySql.AddParameter(mc, "Kdv1", dokuman.Kdv1);
                        MySql.AddParameter(mc, "Kdv2", dokuman.Kdv2);
                        MySql.AddParameter(mc, "Kdv3", dokuman.Kdv3);
                        MySql.AddParameter(mc, "Kdv4", dokuman.Kdv4);
                        MySql.AddParameter(mc, "Kdv5", dokuman.Kdv5);
                        MySql.AddParameter(mc, "Kdv1Toplam", dokuman.Kdv1Toplam * dokuman.Kur);
                        MySql.AddParameter(mc, "Kdv2Toplam", dokuman.Kdv2Toplam * dokuman.Kur);
                        MySql.AddParameter(mc, "Kdv3Toplam", dokuman.Kdv3Toplam * dokuman.Kur);
                        MySql.AddParameter(mc, "Kdv4Toplam", dokuman.Kdv4Toplam * dokuman.Kur);
                        MySql.AddParameter(mc, "Kdv5Toplam", dokuman.Kdv5Toplam * dokuman.Kur);
                        MySql.AddParameter(mc, "ToplamKdv", dokuman.ToplamKdv * dokuman.Kur);
                        MySql.AddParameter(mc, "GenelToplam", dokuman.GenelToplam * dokuman.Kur);
                        MySql.AddParameter(mc, "DTutar", dokuman.Tutar);
                        MySql.AddParameter(mc, "DKalemIskonto", dokuman.KalemIskonto);
                        MySql.AddParameter(mc, "DAraToplam", dokuman.AraToplam);
                        MySql.AddParameter(mc, "DKdv1Toplam", dokuman.Kdv1Toplam);
                        MySql.AddParameter(mc, "DKdv2Toplam", dokuman.Kdv2Toplam);
                        MySql.AddParameter(mc, "DKdv3Toplam", dokuman.Kdv3Toplam);
                        MySql.AddParameter(mc, "DKdv4Toplam", dokuman.Kdv4Toplam);
                        MySql.AddParameter(mc, "DKdv5Toplam", dokuman.Kdv5Toplam);
                        MySql.AddParameter(mc, "DToplamKdv", dokuman.ToplamKdv);
                        MySql.AddParameter(mc, "DGenelToplam", dokuman.GenelToplam);
                        MySql.AddParameter(mc, "Tip", tip);
                        MySql.AddParameter(mc, "KaynakModul", "FATURA");
                        MySql.AddParameter(mc, "KasaKodu", Program.Kullanici.Kasa);
                        MySql.AddParameter(mc, "rumuzkodu", Program.Kullanici.Kodu);
                        MySql.AddParameter(mc, "SubeKodu", dokuman.SubeKodu);
                        MySql.AddParameter(mc, "RecStatus", ds);
                        MySql.AddParameter(mc, "vadetarihi", dokuman.VadeTarihi);
                        MySql.AddParameter(mc, "vadegun", dokuman.VadeGun);
                        MySql.AddParameter(mc, "efatura", dokuman.EFatura);
                        MySql.AddParameter(mc, "vergidairesi", vergiDairesi);
                        MySql.AddParameter(mc, "vergihesapno", vergiHesapNo);
                        // All three integration flags follow RecStatus: "E" only when ds is
                        // exactly "OK", otherwise "H".
                        MySql.AddParameter(mc, "carientegreedildi", ds == "OK" ? "E" : "H");
                        MySql.AddParameter(mc, "stokentegreedildi", ds == "OK" ? "E" : "H");
                        MySql.AddParameter(mc, "kasaentegreedildi", ds == "OK" ? "E" : "H");
                        di = Convert.ToInt32(mc.ExecuteScalar());
                    }
                    // Each invoice gets one faturatahsilat row with fixed tahsilat and aciklama
                    // texts, linked by the new invoice id.
                    using (var mc = new MySqlCommand
                      ("INSERT INTO faturatahsilat SET faturaid=@faturaid, tahsilat=@tahsilat, aciklama=@aciklama", conn))
                    {
                        mc.Transaction = mt;
                        MySql.AddParameter(mc, "faturaid", di);
                        MySql.AddParameter(mc, "tahsilat", "DİĞER");
                        MySql.AddParameter(mc, "aciklama", "CARİ HESAP");
                        mc.ExecuteNonQuery();
                    }
                    // The check runs after the header and faturatahsilat rows are inserted. The
                    // throw reaches the catch, which rolls both back, so no header without lines
                    // is committed. A document whose lines all have Miktar 0 passes the check and
                    // commits with no line rows.
                    if (dokuman.Kalemler.Count == 0)
                    {
                        throw new Exception("Dökümana ilişkin kalem bulunamadı. Lütfen stokları eşleştirdiğinizden emin olun.");
                    }

                    // Each nonzero line is written with the header id, the trimmed tip and the
                    // joined number serino + evr.
                    foreach (DokumanRow kalem in dokuman.Kalemler)
                    {
                        if (kalem.Miktar == 0)
                            continue;
                        else
                            FaturaKalemiKaydet(kalem, dokuman, di, tip, mt, conn, serino + evr);
                    }
                    // Writes the number just used, such as 42, back as the last number on the same
                    // transaction. A later failure rolls the counter change back with the invoice.
                    if (no)
                        FaturaNoUpdate(kullaniciBazinda, int.Parse(evr), mt, conn);
                    // Set before Commit. The catch block resets it to 0 if anything, including
                    // Commit or the rollback, fails.
                    LocalDal.GonderildiIsaretle(dokuman, 1);
                    mt.Commit();
                    return null;
                }
                catch (Exception e)
                {
                    try
                    {
                        LocalDal.GonderildiIsaretle(dokuman, 0);
                        mt.Rollback();
                        return "\n-Dokuman Aktarılamadı. \n Id : " + dokuman.Id + ".\n Nedeni :" + e.Message;
                    }
                    catch
                    {
                        return "\n-Dokuman Aktarılamadı. \n Id : " + dokuman.Id + ".\n Nedeni :" + e.Message;
                    }


                }
                finally
                {
                    conn.Close();
                }

            }
        }

        /// <summary>
        /// Writes one invoice line as a stokhareket row and, for a serial-tracked item, one
        /// stokserihareket row per serial, all on the caller's transaction. Returns the new
        /// stokhareket id, which the serial rows point to. FaturaGonder and SiparisKapatFatura both
        /// use it.
        /// </summary>
        public static int FaturaKalemiKaydet(DokumanRow kalem, Dokuman d, int faturaId, string tip, MySqlTransaction tr, MySqlConnection conn, string evrakNo)
        {
            int kalemId = 0;

            #region Stok Hareketleri
            using (var mc = new MySqlCommand
                 (@"INSERT INTO stokhareket
                (Stokid, Kodu, Cinsi,
                Tarih, IslemTipi, EvrakNo,
                BGirenMiktar, BCikanMiktar, GirenMiktar, CikanMiktar,
                Birim, Carpan,
                Fiyat, Tutar,
                Iskonto1, IskontoTutari1,
                Kdv, KdvDahil,
                Toplamiskonto,
                AraToplam, KdvTutari, BrutGenelToplam, GenelToplam,
                DovizKODU, KUR,
                DOVIZFIYAT, DOVIZTutar,
                DOVIZIskontoTutari1, DOVIZToplamiskonto,
                DOVIZAraToplam, DOVIZKdvTutari, DOVIZBrutGenelToplam, DOVIZGenelToplam,
                TeslimTarihi, DepoKodu, FaturaID, KaynakModul,
                CariId, KasaKodu, Tip, SubeKodu, SAAT, barkodkodu, renkid, taksitsayisi, siparishareketid, siparisid, siparistipi) VALUES
                (@StokId, @Kodu, @Cinsi,
                @Tarih, @IslemTipi, @EvrakNo,
                @BGirenMiktar, @BCikanMiktar,
                @GirenMiktar, @CikanMiktar,
                @Birim, @Carpan, @Fiyat, @Tutar,
                @Iskonto1,@IskontoTutari1,
                @Kdv, @KdvDahil, @Toplamiskonto,
                @AraToplam, @KdvTutari, @BrutGenelToplam, @GenelToplam,
                @DovizKodu, @Kur, @DovizFiyat, @DovizTutar,
                @DovizIskontoTutari1, @DovizToplamiskonto, @DovizAraToplam,
                @DovizKdvTutari, @DovizBrutGenelToplam, @DovizGenelToplam,
                @TeslimTarihi, @DepoKodu, @FaturaID,
                @KaynakModul, @CariId, @KasaKodu, @Tip,
                @SubeKodu,CURTIME(),@barkodkodu, @renkid, @taksitsayisi, @siparishareketid, @siparisid, @siparistipi);Select last_insert_id();"
                , conn))
            {
                mc.Transaction = tr;
                MySql.AddParameter(mc, "StokId", kalem.StokId);
                MySql.AddParameter(mc, "Kodu", kalem.StokKodu);
                MySql.AddParameter(mc, "Cinsi", kalem.StokCinsi);
                MySql.AddParameter(mc, "Tarih", d.Tarih);
                MySql.AddParameter(mc, "IslemTipi", "FATURA");
                // The document number is the series and number joined with no separator, as the
                // header got them (the document's own, or the number assigned in FaturaGonder).
                MySql.AddParameter(mc, "EvrakNo", evrakNo);
                MySql.AddParameter(mc, "Birim", kalem.Birim);
                MySql.AddParameter(mc, "Carpan", kalem.Carpan);
                MySql.AddParameter(mc, "Fiyat", kalem.Fiyat);
                // Line amounts follow the header rule: the plain columns are multiplied by the
                // line's own Kur, and the DOVIZ columns hold the values as entered. Fiyat is
                // stored unconverted in both Fiyat and DOVIZFIYAT.
                MySql.AddParameter(mc, "Tutar", kalem.Tutar * kalem.Kur);
                MySql.AddParameter(mc, "Iskonto1", kalem.IskontoYuzde);
                MySql.AddParameter(mc, "IskontoTutari1", kalem.IskontoTutar * kalem.Kur);
                MySql.AddParameter(mc, "Kdv", kalem.KdvOrani);
                MySql.AddParameter(mc, "KdvDahil", d.KdvDahil ? "D" : "H");
                // Toplamiskonto gets the same value as IskontoTutari1, and BrutGenelToplam the
                // same value as GenelToplam.
                MySql.AddParameter(mc, "Toplamiskonto", kalem.IskontoTutar * kalem.Kur);
                MySql.AddParameter(mc, "AraToplam", kalem.AraTop * kalem.Kur);
                MySql.AddParameter(mc, "KdvTutari", kalem.KdvTutar * kalem.Kur);
                MySql.AddParameter(mc, "BrutGenelToplam", kalem.GenelToplam * kalem.Kur);
                MySql.AddParameter(mc, "GenelToplam", kalem.GenelToplam * kalem.Kur);
                MySql.AddParameter(mc, "DovizKodu", kalem.DovizKodu);
                MySql.AddParameter(mc, "Kur", kalem.Kur);
                MySql.AddParameter(mc, "DovizFiyat", kalem.Fiyat);
                MySql.AddParameter(mc, "DovizTutar", kalem.Tutar);
                MySql.AddParameter(mc, "DovizIskontoTutari1", kalem.IskontoTutar);
                MySql.AddParameter(mc, "DovizToplamiskonto", kalem.IskontoTutar);
                MySql.AddParameter(mc, "DovizAraToplam", kalem.AraTop);
                MySql.AddParameter(mc, "DovizKdvTutari", kalem.KdvTutar);
                MySql.AddParameter(mc, "DovizBrutGenelToplam", kalem.GenelToplam);
                MySql.AddParameter(mc, "DovizGenelToplam", kalem.GenelToplam);
                MySql.AddParameter(mc, "TeslimTarihi", d.Tarih);
                MySql.AddParameter(mc, "DepoKodu", d.DepoKodu);
                MySql.AddParameter(mc, "FaturaID", faturaId);
                MySql.AddParameter(mc, "KaynakModul", "FATURA");
                MySql.AddParameter(mc, "CariId", d.Cari.Id);
                MySql.AddParameter(mc, "KasaKodu", Program.Kullanici.Kasa);
                MySql.AddParameter(mc, "Tip", tip);
                MySql.AddParameter(mc, "SubeKodu", d.SubeKodu);
                MySql.AddParameter(mc, "barkodkodu", kalem.Barkod);
                MySql.AddParameter(mc, "renkid", kalem.RenkId);
                MySql.AddParameter(mc, "taksitsayisi", kalem.TaksitSayisi);
                // A SiparisKalemId or SiparisId of 0 or less is passed as null instead of its
                // number, so a line without an order carries no order reference.
                MySql.AddParameter(mc, "siparishareketid", kalem.SiparisKalemId > 0 ? (int?)kalem.SiparisKalemId : null);
                MySql.AddParameter(mc, "siparisid", d.SiparisId > 0 ? (int?)d.SiparisId : null);
                // An empty or null SiparisTip is passed as null as well.
                if (!string.IsNullOrEmpty(d.SiparisTip))
                {
                    MySql.AddParameter(mc, "siparistipi", d.SiparisTip);
                }
                else
                {
                    MySql.AddParameter(mc, "siparistipi", null);
                }

                // Direction by trimmed tip: AI and S move stock out, and every other tip moves it
                // in. The B columns hold the quantity in the line's unit and the plain columns
                // hold it times Carpan. For example, a sale with Miktar 3 and Carpan 12 gives
                // BCikanMiktar 3 and CikanMiktar 36.
                if (tip == "AI" || tip == "S")
                {
                    MySql.AddParameter(mc, "BCikanMiktar", kalem.Miktar);
                    MySql.AddParameter(mc, "BGirenMiktar", 0);
                    MySql.AddParameter(mc, "CikanMiktar", kalem.Miktar * kalem.Carpan);
                    MySql.AddParameter(mc, "GirenMiktar", 0);
                }
                else
                {
                    MySql.AddParameter(mc, "BCikanMiktar", 0);
                    MySql.AddParameter(mc, "BGirenMiktar", kalem.Miktar);
                    MySql.AddParameter(mc, "CikanMiktar", 0);
                    MySql.AddParameter(mc, "GirenMiktar", kalem.Miktar * kalem.Carpan);
                }

                // ExecuteScalar returns the batch's last_insert_id(), which the serial rows below
                // need.
                kalemId = Convert.ToInt32(mc.ExecuteScalar());
            }
            #endregion

            #region Seri no
            // Only lines flagged for serial tracking write serial rows. Each string in SeriNoListe
            // becomes one row keyed by the item and this movement id, and its tip is the first
            // character of the full document Tip.
            if (kalem.SeriNoTakibi)
                foreach (string s in kalem.SeriNoListe)
                {
                    using (var mc = new MySqlCommand
                    (@"INSERT INTO stokserihareket
                (stokid,shid,serino,tip) VALUES
                (@stokid, @shid, @serino,
                @tip);", conn))
                    {
                        mc.Transaction = tr;
                        MySql.AddParameter(mc, "stokid", kalem.StokId);
                        MySql.AddParameter(mc, "shid", kalemId);
                        MySql.AddParameter(mc, "serino", s);
                        MySql.AddParameter(mc, "tip", d.Tip[0]);
                        mc.ExecuteNonQuery();
                    }
                }
            #endregion

            return kalemId;
        }

        /// <summary>
        /// Passes sonNo to SETUSERVAR with the user code, or to SETSUBEVAR with the user's branch,
        /// under the same setting names EvrakNoGetir reads. For example, it receives 42 after the
        /// caller turned "A/41" into 42. It runs on the caller's transaction.
        /// </summary>
        public static void FaturaNoUpdate(bool kullaniciBazinda, int sonNo, MySqlTransaction tr, MySqlConnection conn)
        {
            if (kullaniciBazinda)
            {
                using (var mc = new MySqlCommand
                (@"CALL SETUSERVAR('FATURA','SONFATURANO',@SonFaturaNo,@Rumuz)", conn))
                {
                    mc.Transaction = tr;
                    MySql.AddParameter(mc, "Rumuz", Program.Kullanici.Kodu);
                    MySql.AddParameter(mc, "SonFaturaNo", sonNo);
                    mc.ExecuteNonQuery();
                }
            }
            else
            {
                using (var mc = new MySqlCommand
                (@"CALL SETSUBEVAR(@Sube,'FATURA','SONFATURANO',@SonFaturaNo)", conn))
                {
                    mc.Transaction = tr;
                    MySql.AddParameter(mc, "Sube", Program.Kullanici.Sube);
                    MySql.AddParameter(mc, "SonFaturaNo", sonNo);
                    mc.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Writes one transfer-slip line as a stokhareket row on the caller's transaction. Every
        /// row is an incoming movement into the receiving warehouse, with the sending warehouse as
        /// its counterpart. For example, Miktar 2 with Carpan 6 gives BGirenMiktar 2 and
        /// GirenMiktar 12. It returns no id and writes no serial rows.
        /// </summary>
        public static void FisKalemiKaydet(Kalem kalem, DepoTransferFisi fis, int fisId, MySqlTransaction tr, MySqlConnection conn)
        {

            #region Stok Hareketleri
            using (var mc = new MySqlCommand
                 (@"INSERT INTO stokhareket
                (Stokid, Kodu, Cinsi,
                Tarih, IslemTipi, EvrakNo,
                BGirenMiktar, BCikanMiktar, GirenMiktar, CikanMiktar,
                Birim, Carpan,
                TeslimTarihi, TeslimEdildi,DepoID,
                DepoKodu, KaynakModul, Tip, karsiDepoId,
                karsiDepoKodu, DepoFisId, SubeKodu, SAAT, HareketTipi, Aciklama, Kdv, OzelKod, barkodkodu, renkid) VALUES
                (@StokId, @Kodu, @Cinsi,
                @Tarih, @IslemTipi, @EvrakNo,
                @BGirenMiktar, @BCikanMiktar, @GirenMiktar, @CikanMiktar,
                @Birim, @Carpan,
                @TeslimTarihi, @TeslimEdildi, @DepoID,
                @DepoKodu, @KaynakModul, @Tip, @KarsiDepoId,
                @KarsiDepoKodu, @DepoFisId, @SubeKodu, CURTIME(), @HareketTipi, @Aciklama, @Kdv, 'ELTERMINALI',@barkodkodu, @renkid )"
                , conn))
            {
                mc.Transaction = tr;
                MySql.AddParameter(mc, "StokId", kalem.StokId);
                MySql.AddParameter(mc, "Kodu", kalem.StokKodu);
                MySql.AddParameter(mc, "Cinsi", kalem.StokCinsi);
                MySql.AddParameter(mc, "Tarih", fis.Tarih);
                MySql.AddParameter(mc, "IslemTipi", "FIS");
                // EvrakNo is the slip's own FisNo; transfer slips never take a number from a
                // counter.
                MySql.AddParameter(mc, "EvrakNo", fis.FisNo);
                MySql.AddParameter(mc, "Birim", kalem.Birim);
                MySql.AddParameter(mc, "Carpan", kalem.Carpan);
                MySql.AddParameter(mc, "TeslimTarihi", fis.Tarih);
                MySql.AddParameter(mc, "TeslimEdildi", "E");
                MySql.AddParameter(mc, "DepoID", fis.GirenDepoId);
                MySql.AddParameter(mc, "DepoKodu", fis.GirenDepoKodu);
                MySql.AddParameter(mc, "KaynakModul", "DEPO");
                MySql.AddParameter(mc, "Tip", "T");
                MySql.AddParameter(mc, "KarsiDepoId", fis.CikanDepoId);
                MySql.AddParameter(mc, "KarsiDepoKodu", fis.CikanDepoKodu);
                MySql.AddParameter(mc, "DepoFisId", fisId);
                MySql.AddParameter(mc, "SubeKodu", fis.Sube);
                MySql.AddParameter(mc, "HareketTipi", "S");
                // The description reads receiver, then sender. For example, GirenDepoKodu "D2" and
                // CikanDepoKodu "D1" give "D2 <- D1 (Depo Transferi)".
                MySql.AddParameter(mc, "Aciklama", fis.GirenDepoKodu + " <- " + fis.CikanDepoKodu + " (Depo Transferi)");
                // The line's VAT rate is the item's SatisKdv. No price or amount column is written
                // for a transfer line.
                MySql.AddParameter(mc, "Kdv", kalem.SatisKdv);
                MySql.AddParameter(mc, "barkodkodu", kalem.Barkod);
                MySql.AddParameter(mc, "BCikanMiktar", 0);
                MySql.AddParameter(mc, "BGirenMiktar", kalem.Miktar);
                MySql.AddParameter(mc, "CikanMiktar", 0);
                MySql.AddParameter(mc, "GirenMiktar", kalem.Miktar * kalem.Carpan);
                MySql.AddParameter(mc, "renkid", kalem.RenkId);
                mc.ExecuteNonQuery();
            }
            #endregion
        }

        /// <summary>
        /// Sends an irsaliye header and its lines in one transaction, and returns null or the
        /// failure text as FaturaGonder does. It differs in four ways: numbers come from the
        /// irsaliye counter; no cari tax data is read; no faturatahsilat row is written; and it has
        /// no empty-lines check. The lines go to irsaliyekalemleri, not stokhareket.
        /// </summary>
        public static string IrsaliyeGonder(Dokuman dokuman, bool kullaniciBazinda)
        {
            MySqlTransaction mt = null;
            int di = 0;
            string evr = "";
            string serino = "";
            bool no = false;
            // Same trimming as FaturaGonder: the last character of Tip is dropped, so "SI" gives
            // "S".
            string tip = dokuman.Tip.Substring(0, dokuman.Tip.Length - 1);

            serino = dokuman.EvrakSeriNo;
            evr = dokuman.EvrakNo;

            using (var conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                try
                {
                    conn.Open();
                    mt = conn.BeginTransaction();

                    // Numbering as in FaturaGonder, but from IrsaliyeNoGetir. For example, "B/7"
                    // gives series "B" and number "8". Only AI and S documents with neither their
                    // own number nor series take one.
                    if (tip == "AI" || tip == "S")
                    {
                        if (string.IsNullOrEmpty(dokuman.EvrakNo) && string.IsNullOrEmpty(dokuman.EvrakSeriNo))
                        {
                            evr = IrsaliyeNoGetir(kullaniciBazinda, mt, conn);
                            serino = evr.Split('/')[0];
                            evr = (int.Parse(evr.Split('/')[1]) + 1).ToString();
                            no = true;
                        }

                    }

                    // The address columns come through INSERT ... SELECT FROM cari, so the header
                    // is written only if the cari row exists. sevktarihi is set to the document
                    // date.
                    using (var mc = new MySqlCommand
                    (@"INSERT INTO irsaliye (irsaliyeNo, irsaliyeTarihi,
                CariId, HesapKodu, Unvan,
                DepoKodu, KasaKodu, SubeKodu, RumuzKodu,
                DovizKodu, Kur, KdvDahil,
                Tutar, KalemIskonto, AraToplam,
                Kdv1, Kdv2, Kdv3, Kdv4, Kdv5,
                Kdv1Toplam, Kdv2Toplam, Kdv3Toplam, Kdv4Toplam, Kdv5Toplam, 
                ToplamKdv, GenelToplam,
                DTutar, DKalemIskonto, DAraToplam,
                DKdv1Toplam, DKdv2Toplam, DKdv3Toplam, DKdv4Toplam,DKdv5Toplam,
                DToplamKdv, DGenelToplam,
                Tip, KaynakModul, serino,
                sevktarihi, DuzenlenmeSaati, OzelKod, VadeGun, VadeTarihi,
adres1, adres2, ilce, sehir, postakodu, ulke)
  SELECT
    @IrsaliyeNo, @IrsaliyeTarihi,
                @CariId, @HesapKodu, @Unvan,
                @DepoKodu, @KasaKodu, @SubeKodu, @RumuzKodu,
                @DovizKodu, @Kur, @KdvDahil,
                @Tutar, @KalemIskonto, @AraToplam,
                @Kdv1, @Kdv2, @Kdv3, @Kdv4, @Kdv5, 
                @Kdv1Toplam, @Kdv2Toplam, @Kdv3Toplam,@Kdv4Toplam,@Kdv5Toplam,
                @ToplamKdv, @GenelToplam,
                @DTutar, @DKalemIskonto, @DAraToplam,
                @DKdv1Toplam, @DKdv2Toplam, @DKdv3Toplam,
                @DKdv4Toplam, @DKdv5Toplam, 
                @DToplamKdv, @DGenelToplam,
                @Tip, @KaynakModul, @serino,
                @sevktarihi, CURTIME(), 'ELTERMINALI', @vadegun , @vadetarihi, adres1, adres2, ilce, sehir, postakodu, ulke
  FROM cari
  WHERE cari.id = @CariId;
                Select last_insert_id();"
                , conn))
                    {
                        mc.Transaction = mt;
                        MySql.AddParameter(mc, "IrsaliyeTarihi", dokuman.Tarih);
                        MySql.AddParameter(mc, "CariId", dokuman.Cari.Id);
                        MySql.AddParameter(mc, "HesapKodu", dokuman.Cari.HesapKodu);
                        MySql.AddParameter(mc, "Unvan", dokuman.Cari.Unvan);
                        MySql.AddParameter(mc, "DepoKodu", dokuman.DepoKodu);
                        MySql.AddParameter(mc, "KasaKodu", Program.Kullanici.Kasa);
                        MySql.AddParameter(mc, "SubeKodu", dokuman.SubeKodu);
                        MySql.AddParameter(mc, "RumuzKodu", Program.Kullanici.Kodu);
                        MySql.AddParameter(mc, "DovizKodu", dokuman.DovizKodu);
                        MySql.AddParameter(mc, "Kur", dokuman.Kur);
                        MySql.AddParameter(mc, "KdvDahil", dokuman.KdvDahil ? "D" : "H");
                        MySql.AddParameter(mc, "Tutar", dokuman.Tutar * dokuman.Kur);
                        MySql.AddParameter(mc, "KalemIskonto", dokuman.KalemIskonto * dokuman.Kur);
                        MySql.AddParameter(mc, "AraToplam", dokuman.AraToplam * dokuman.Kur);
                        MySql.AddParameter(mc, "Kdv1", dokuman.Kdv1);
                        MySql.AddParameter(mc, "Kdv2", dokuman.Kdv2);
                        MySql.AddParameter(mc, "Kdv3", dokuman.Kdv3);
                        MySql.AddParameter(mc, "Kdv4", dokuman.Kdv4);
                        MySql.AddParameter(mc, "Kdv5", dokuman.Kdv5);
                        MySql.AddParameter(mc, "Kdv1Toplam", dokuman.Kdv1Toplam * dokuman.Kur);
                        MySql.AddParameter(mc, "Kdv2Toplam", dokuman.Kdv2Toplam * dokuman.Kur);
                        MySql.AddParameter(mc, "Kdv3Toplam", dokuman.Kdv3Toplam * dokuman.Kur);
                        MySql.AddParameter(mc, "Kdv4Toplam", dokuman.Kdv4Toplam * dokuman.Kur);
                        MySql.AddParameter(mc, "Kdv5Toplam", dokuman.Kdv5Toplam * dokuman.Kur);
                        MySql.AddParameter(mc, "ToplamKdv", dokuman.ToplamKdv * dokuman.Kur);
                        MySql.AddParameter(mc, "GenelToplam", dokuman.GenelToplam * dokuman.Kur);
                        MySql.AddParameter(mc, "DTutar", dokuman.Tutar);
                        MySql.AddParameter(mc, "DKalemIskonto", dokuman.KalemIskonto);
                        MySql.AddParameter(mc, "DAraToplam", dokuman.AraToplam);
                        MySql.AddParameter(mc, "DKdv1Toplam", dokuman.Kdv1Toplam);
                        MySql.AddParameter(mc, "DKdv2Toplam", dokuman.Kdv2Toplam);
                        MySql.AddParameter(mc, "DKdv3Toplam", dokuman.Kdv3Toplam);
                        MySql.AddParameter(mc, "DKdv4Toplam", dokuman.Kdv4Toplam);
                        MySql.AddParameter(mc, "DKdv5Toplam", dokuman.Kdv5Toplam);
                        MySql.AddParameter(mc, "DToplamKdv", dokuman.ToplamKdv);
                        MySql.AddParameter(mc, "DGenelToplam", dokuman.GenelToplam);
                        MySql.AddParameter(mc, "Tip", tip);
                        MySql.AddParameter(mc, "KaynakModul", "IRSALIYE");
                        MySql.AddParameter(mc, "sevktarihi", dokuman.Tarih);
                        MySql.AddParameter(mc, "vadetarihi", dokuman.VadeTarihi);
                        MySql.AddParameter(mc, "vadegun", dokuman.VadeGun);
                        MySql.AddParameter(mc, "IrsaliyeNo", evr);
                        MySql.AddParameter(mc, "serino", serino);
                        di = Convert.ToInt32(mc.ExecuteScalar());
                    }
                    // Zero-quantity lines are skipped. With no empty-lines check here, a document
                    // without lines commits a header alone.
                    foreach (DokumanRow kalem in dokuman.Kalemler)
                    {
                        if (kalem.Miktar == 0)
                            continue;
                        else
                            IrsaliyeKalemiKaydet(kalem, dokuman, di, tip, mt, conn, serino + evr);
                    }
                    // Advances the irsaliye counter only when this call took the number, on the
                    // same transaction as the header.
                    if (no)
                        IrsaliyeNoUpdate(kullaniciBazinda, int.Parse(evr), mt, conn);
                    LocalDal.GonderildiIsaretle(dokuman, 1);
                    mt.Commit();
                    return null;
                }
                catch (Exception e)
                {
                    try
                    {
                        LocalDal.GonderildiIsaretle(dokuman, 0);
                        mt.Rollback();
                        return "\n-Dokuman Aktarılamadı. \n Id : " + dokuman.Id + ".\n Nedeni :" + e.Message;
                    }
                    catch
                    {
                        return "\n-Dokuman Aktarılamadı. \n Id : " + dokuman.Id + ".\n Nedeni :" + e.Message;
                    }
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Writes one line as an irsaliyekalemleri row, plus serial rows keyed by irsaliyekalemid,
        /// on the caller's transaction. Amounts and direction follow FaturaKalemiKaydet. The row
        /// has no BrutGenelToplam, TeslimTarihi or KasaKodu and always carries HareketTipi 'S'. The
        /// new id is used only for the serial rows and is not returned.
        /// </summary>
        public static void IrsaliyeKalemiKaydet(DokumanRow kalem, Dokuman d, int irsaliyeId, string tip, MySqlTransaction tr, MySqlConnection conn, string evrakNo)
        {

            int kalemId = 0;
            #region Stok Hareketleri
            using (var mc = new MySqlCommand
                 (@"INSERT INTO irsaliyekalemleri
                (Stokid, Kodu, Cinsi,
                Tarih, IslemTipi, EvrakNo,
                BGirenMiktar, BCikanMiktar, GirenMiktar, CikanMiktar,
                Birim, Carpan,
                Fiyat, Tutar,
                Iskonto1, IskontoTutari1,
                Kdv, KdvDahil,
                Toplamiskonto,
                AraToplam, KdvTutari, GenelToplam,
                DovizKODU, KUR,
                DOVIZFIYAT, DOVIZTutar,
                DOVIZIskontoTutari1, DOVIZToplamiskonto,
                DOVIZAraToplam, DOVIZKdvTutari, DOVIZGenelToplam,
                DepoKodu, IrsaliyeID, KaynakModul,
                CariId, Tip, SubeKodu, SAAT, OzelKod, HareketTipi, barkodkodu, renkid, siparishareketid, siparisid, taksitsayisi) VALUES
                (@StokId, @Kodu, @Cinsi,
                @Tarih, @IslemTipi, @EvrakNo,
                @BGirenMiktar, @BCikanMiktar,
                @GirenMiktar, @CikanMiktar,
                @Birim, @Carpan, @Fiyat, @Tutar,
                @Iskonto1,@IskontoTutari1,
                @Kdv, @KdvDahil, @Toplamiskonto,
                @AraToplam, @KdvTutari, @GenelToplam,
                @DovizKodu, @Kur, @DovizFiyat, @DovizTutar,
                @DovizIskontoTutari1, @DovizToplamiskonto, @DovizAraToplam,
                @DovizKdvTutari, @DovizGenelToplam, @DepoKodu, @IrsaliyeID,
                @KaynakModul, @CariId, @Tip,
                @SubeKodu,CURTIME(), 'ELTERMINALI', 'S', @barkodkodu,@renkid,@siparishareketid, @siparisid, @taksitsayisi);Select last_insert_id();"
                , conn))
            {
                mc.Transaction = tr;
                MySql.AddParameter(mc, "StokId", kalem.StokId);
                MySql.AddParameter(mc, "Kodu", kalem.StokKodu);
                MySql.AddParameter(mc, "Cinsi", kalem.StokCinsi);
                MySql.AddParameter(mc, "Tarih", d.Tarih);
                MySql.AddParameter(mc, "IslemTipi", "IRSALIYE");
                MySql.AddParameter(mc, "EvrakNo", evrakNo);
                MySql.AddParameter(mc, "Birim", kalem.Birim);
                MySql.AddParameter(mc, "Carpan", kalem.Carpan);
                MySql.AddParameter(mc, "Fiyat", kalem.Fiyat);
                MySql.AddParameter(mc, "Tutar", kalem.Tutar * kalem.Kur);
                MySql.AddParameter(mc, "Iskonto1", kalem.IskontoYuzde);
                MySql.AddParameter(mc, "IskontoTutari1", kalem.IskontoTutar * kalem.Kur);
                MySql.AddParameter(mc, "Kdv", kalem.KdvOrani);
                MySql.AddParameter(mc, "KdvDahil", d.KdvDahil ? "D" : "H");
                MySql.AddParameter(mc, "Toplamiskonto", kalem.IskontoTutar * kalem.Kur);
                MySql.AddParameter(mc, "AraToplam", kalem.AraTop * kalem.Kur);
                MySql.AddParameter(mc, "KdvTutari", kalem.KdvTutar * kalem.Kur);
                MySql.AddParameter(mc, "GenelToplam", kalem.GenelToplam * kalem.Kur);
                MySql.AddParameter(mc, "DovizKodu", kalem.DovizKodu);
                MySql.AddParameter(mc, "Kur", kalem.Kur);
                MySql.AddParameter(mc, "DovizFiyat", kalem.Fiyat);
                MySql.AddParameter(mc, "DovizTutar", kalem.Tutar);
                MySql.AddParameter(mc, "DovizIskontoTutari1", kalem.IskontoTutar);
                MySql.AddParameter(mc, "DovizToplamiskonto", kalem.IskontoTutar);
                MySql.AddParameter(mc, "DovizAraToplam", kalem.AraTop);
                MySql.AddParameter(mc, "DovizKdvTutari", kalem.KdvTutar);
                MySql.AddParameter(mc, "DovizGenelToplam", kalem.GenelToplam);
                MySql.AddParameter(mc, "DepoKodu", d.DepoKodu);
                MySql.AddParameter(mc, "IrsaliyeID", irsaliyeId);
                MySql.AddParameter(mc, "KaynakModul", "IRSALIYE");
                MySql.AddParameter(mc, "CariId", d.Cari.Id);
                MySql.AddParameter(mc, "Tip", tip);
                MySql.AddParameter(mc, "SubeKodu", d.SubeKodu);
                MySql.AddParameter(mc, "barkodkodu", kalem.Barkod);
                MySql.AddParameter(mc, "renkid", kalem.RenkId);
                // siparishareketid is the link SiparisKapatKalemDuzenle sums over in
                // irsaliyekalemleri. A value of 0 or less is passed as null.
                MySql.AddParameter(mc, "siparishareketid", kalem.SiparisKalemId > 0 ? (int?)kalem.SiparisKalemId : null);
                MySql.AddParameter(mc, "siparisid", d.SiparisId > 0 ? (int?)d.SiparisId : null);
                MySql.AddParameter(mc, "taksitsayisi", kalem.TaksitSayisi);

                // AI and S go out, and every other tip comes in. For example, tip "A" with Miktar
                // 5 and Carpan 1 gives BGirenMiktar 5 and GirenMiktar 5.
                if (tip == "AI" || tip == "S")
                {
                    MySql.AddParameter(mc, "BCikanMiktar", kalem.Miktar);
                    MySql.AddParameter(mc, "BGirenMiktar", 0);
                    MySql.AddParameter(mc, "CikanMiktar", kalem.Miktar * kalem.Carpan);
                    MySql.AddParameter(mc, "GirenMiktar", 0);
                }
                else
                {
                    MySql.AddParameter(mc, "BCikanMiktar", 0);
                    MySql.AddParameter(mc, "BGirenMiktar", kalem.Miktar);
                    MySql.AddParameter(mc, "CikanMiktar", 0);
                    MySql.AddParameter(mc, "GirenMiktar", kalem.Miktar * kalem.Carpan);
                }

                kalemId = Convert.ToInt32(mc.ExecuteScalar());
            }
            #endregion

            #region Seri no
            if (kalem.SeriNoTakibi)
                foreach (string s in kalem.SeriNoListe)
                {
                    using (var mc = new MySqlCommand
                    (@"INSERT INTO stokserihareket
                (stokid,irsaliyekalemid,serino,tip) VALUES
                (@stokid, @irsaliyekalemid, @serino,
                @tip);", conn))
                    {
                        mc.Transaction = tr;
                        MySql.AddParameter(mc, "stokid", kalem.StokId);
                        MySql.AddParameter(mc, "irsaliyekalemid", kalemId);
                        MySql.AddParameter(mc, "serino", s);
                        // Tip is the first character of the full document Tip, turned into a
                        // one-character string.
                        MySql.AddParameter(mc, "tip", d.Tip[0].ToString());
                        mc.ExecuteNonQuery();
                    }
                }
            #endregion

        }

        /// <summary>
        /// The irsaliye counterpart of EvrakNoGetir. It returns "series/last" from the user-level
        /// or branch-level irsaliye settings, or "" when no row is read, which makes the caller's
        /// Split('/')[1] throw and roll back.
        /// </summary>
        public static string IrsaliyeNoGetir(bool kullaniciBazinda, MySqlTransaction tr, MySqlConnection conn)
        {
            string evrakNo = "";

            if (kullaniciBazinda)
            {
                using (var mc = new MySqlCommand
                ("SELECT GETRUMUZVARFUNC('IRSALIYE','IrsaliyeSeriNo',@RumuzKodu) IrsaliyeSeriNo, GETRUMUZVARFUNC('IRSALIYE','SonIrsaliyeNo',@RumuzKodu) IrsaliyeNo", conn))
                {
                    mc.Transaction = tr;
                    MySql.AddParameter(mc, "RumuzKodu", Program.Kullanici.Kodu);
                    MySqlDataReader mr = mc.ExecuteReader();
                    while (mr.Read())
                    {
                        evrakNo = MySql.ReadString(mr, "IrsaliyeSeriNo", false) + "/" + MySql.ReadString(mr, "IrsaliyeNo", false);
                    }
                    mr.Close();
                }
            }
            else
            {
                using (var mc = new MySqlCommand("SELECT GETSUBEVARFUNC(@SubeKodu,'IRSALIYE','IrsaliyeSeriNo') IrsaliyeSeriNo, GETSUBEVARFUNC(@SubeKodu,'IRSALIYE','SonIrsaliyeNo') IrsaliyeNo", conn))
                {
                    mc.Transaction = tr;
                    MySql.AddParameter(mc, "SubeKodu", Program.Kullanici.Sube);
                    MySqlDataReader mr = mc.ExecuteReader();
                    while (mr.Read())
                    {
                        evrakNo = MySql.ReadString(mr, "IrsaliyeSeriNo", false) + "/" + MySql.ReadString(mr, "IrsaliyeNo", false);
                    }
                    mr.Close();
                }
            }
            return evrakNo;

        }

        /// <summary>
        /// Same rule as EvrakNoKullaniciBazindaMi, for the irsaliye setting: true only for exactly
        /// "E", and false for any other value, for no row, or on any exception.
        /// </summary>
        public static bool IrsaliyeNoKullaniciBazindaMi()
        {
            bool kullBazinda = false;
            using (var conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                try
                {
                    conn.Open();
                    using (var mc = new MySqlCommand
                    ("SELECT GETRUMUZVARFUNC('IRSALIYE','KULLANICIBAZINDAIRSALIYENO',@RumuzKodu)", conn))
                    {
                        MySql.AddParameter(mc, "RumuzKodu", Program.Kullanici.Kodu);
                        MySqlDataReader mr = mc.ExecuteReader();
                        while (mr.Read())
                        {
                            kullBazinda = mr.GetString(0) == "E" ? true : false;
                        }
                        mr.Close();
                    }
                    return kullBazinda;
                }
                catch (Exception)
                {
                    return kullBazinda;
                }
                finally
                {
                    conn.Close();
                }

            }
        }

        /// <summary>
        /// Writes sonNo back as SonIrsaliyeNo, at user level with the user code or at branch level
        /// with the user's branch, on the caller's transaction.
        /// </summary>
        public static void IrsaliyeNoUpdate(bool kullaniciBazinda, int sonNo, MySqlTransaction tr, MySqlConnection conn)
        {
            if (kullaniciBazinda)
            {
                using (var mc = new MySqlCommand
                (@"CALL SETUSERVAR('IRSALIYE','SonIrsaliyeNo',@SonIrsaliyeNo,@Rumuz)", conn))
                {
                    mc.Transaction = tr;
                    MySql.AddParameter(mc, "Rumuz", Program.Kullanici.Kodu);
                    MySql.AddParameter(mc, "SonIrsaliyeNo", sonNo);
                    mc.ExecuteNonQuery();
                }
            }
            else
            {
                using (var mc = new MySqlCommand
                (@"CALL SETSUBEVAR(@Sube,'IRSALIYE','SonIrsaliyeNo',@SonIrsaliyeNo)", conn))
                {
                    mc.Transaction = tr;
                    MySql.AddParameter(mc, "Sube", Program.Kullanici.Sube);
                    MySql.AddParameter(mc, "SonIrsaliyeNo", sonNo);
                    mc.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Sends a sales slip to terminal_satisfisi and its lines to terminal_satisfiskalem in one
        /// transaction. It sets the local flag before the commit and returns null or the failure
        /// text, as the other senders do. It takes no number from a counter and stores no VAT: all
        /// rates and VAT totals are 0.
        /// </summary>
        public static string SatisFisiGonder(Dokuman dokuman)
        {
            MySqlTransaction mt = null;
            int di = 0;

            using (var conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                try
                {
                    conn.Open();
                    mt = conn.BeginTransaction();
                    using (var mc = new MySqlCommand
                    (@"INSERT INTO terminal_satisfisi 
                (tarih, cariid, hesapkodu, unvan,
                depokodu, dovizkodu, kur, kdvdahil, tutar,
                kalemiskonto, aratoplam, Kdv1, Kdv2, Kdv3, Kdv4, Kdv5,
                Kdv1Toplam, Kdv2Toplam, Kdv3Toplam,
                Kdv4Toplam, Kdv5Toplam, 
                ToplamKdv, GenelToplam, kasakodu, RumuzKodu, SubeKodu, tip) VALUES
                (@tarih, @cariid, @hesapkodu, @unvan,
                @depokodu, @dovizkodu, @kur, @kdvdahil,
                @tutar, @kalemiskonto, @aratoplam, @Kdv1, @Kdv2, @Kdv3,   
                @Kdv4, @Kdv5, @Kdv1Toplam, @Kdv2Toplam, @Kdv3Toplam,
                @Kdv4Toplam, @Kdv5Toplam, @ToplamKdv, @GenelToplam,
                @KasaKodu,@RumuzKodu,@SubeKodu,@tip);
                Select last_insert_id();"
                , conn))
                    {
                        mc.Transaction = mt;
                        MySql.AddParameter(mc, "tarih", dokuman.Tarih);
                        // With no cari, the user's DefaultCariId is used, and hesapkodu and unvan
                        // are passed as DBNull.Value.
                        if (dokuman.Cari != null)
                        {
                            MySql.AddParameter(mc, "cariid", dokuman.Cari.Id);
                            MySql.AddParameter(mc, "hesapkodu", dokuman.Cari.HesapKodu);
                            MySql.AddParameter(mc, "unvan", dokuman.Cari.Unvan);
                        }
                        else
                        {
                            MySql.AddParameter(mc, "cariid", Program.Kullanici.DefaultCariId);
                            MySql.AddParameter(mc, "hesapkodu", DBNull.Value);
                            MySql.AddParameter(mc, "unvan", DBNull.Value);
                        }

                        MySql.AddParameter(mc, "depokodu", dokuman.DepoKodu);
                        MySql.AddParameter(mc, "dovizkodu", dokuman.DovizKodu);
                        MySql.AddParameter(mc, "kur", dokuman.Kur);
                        // kdvdahil is passed as the bool itself, not as the "D"/"H" letter the
                        // invoice and irsaliye headers use.
                        MySql.AddParameter(mc, "kdvdahil", dokuman.KdvDahil);
                        MySql.AddParameter(mc, "tutar", dokuman.Tutar * dokuman.Kur);
                        MySql.AddParameter(mc, "kalemiskonto", dokuman.KalemIskonto * dokuman.Kur);
                        MySql.AddParameter(mc, "Kdv1", 0);
                        MySql.AddParameter(mc, "Kdv2", 0);
                        MySql.AddParameter(mc, "Kdv3", 0);
                        MySql.AddParameter(mc, "Kdv4", 0);
                        MySql.AddParameter(mc, "Kdv5", 0);
                        MySql.AddParameter(mc, "Kdv1Toplam", 0);
                        MySql.AddParameter(mc, "Kdv2Toplam", 0);
                        MySql.AddParameter(mc, "Kdv3Toplam", 0);
                        MySql.AddParameter(mc, "Kdv4Toplam", 0);
                        MySql.AddParameter(mc, "Kdv5Toplam", 0);
                        MySql.AddParameter(mc, "ToplamKdv", 0);
                        // Both totals are the discounted amount times Kur. For example, Tutar 100,
                        // KalemIskonto 10 and Kur 1 give 90 for each. The document's own AraToplam
                        // and GenelToplam are not used.
                        MySql.AddParameter(mc, "GenelToplam", (dokuman.Tutar - dokuman.KalemIskonto) * dokuman.Kur);
                        MySql.AddParameter(mc, "aratoplam", (dokuman.Tutar - dokuman.KalemIskonto) * dokuman.Kur);
                        MySql.AddParameter(mc, "KasaKodu", Program.Kullanici.Kasa);
                        MySql.AddParameter(mc, "RumuzKodu", Program.Kullanici.Kodu);
                        MySql.AddParameter(mc, "SubeKodu", dokuman.SubeKodu);
                        // tip comes from SatisFisiTip, not from trimming Tip.
                        MySql.AddParameter(mc, "tip", dokuman.SatisFisiTip);
                        di = Convert.ToInt32(mc.ExecuteScalar());

                    }

                    // Zero-quantity lines are skipped. There is no empty-lines check, so a slip
                    // without lines commits a header alone.
                    foreach (DokumanRow kalem in dokuman.Kalemler)
                    {
                        if (kalem.Miktar == 0)
                            continue;
                        else
                            SatisFisKalemiKaydet(kalem, dokuman, di, mt, conn);
                    }

                    LocalDal.GonderildiIsaretle(dokuman, 1);
                    mt.Commit();
                    return null;
                }
                catch (Exception e)
                {
                    try
                    {
                        LocalDal.GonderildiIsaretle(dokuman, 0);
                        mt.Rollback();
                        return "\n-Satış Fişi Aktarılamadı. \n Id : " + dokuman.Id + ".\n Nedeni :" + e.Message;
                    }
                    catch
                    {
                        return "\n-Satış Fişi Aktarılamadı. \n Id : " + dokuman.Id + ".\n Nedeni :" + e.Message;
                    }


                }
                finally
                {
                    conn.Close();
                }

            }
        }

        /// <summary>
        /// Writes one sales-slip line on the caller's transaction. Every line is outgoing and
        /// carries no VAT, and its totals are recomputed as Tutar minus IskontoTutar. The inserted
        /// id is read but not returned.
        /// </summary>
        public static void SatisFisKalemiKaydet(DokumanRow kalem, Dokuman d, int satisFisId, MySqlTransaction tr, MySqlConnection conn)
        {
            int kalemId = 0;

            #region Stok Hareketleri
            using (var mc = new MySqlCommand
                 (@"INSERT INTO terminal_satisfiskalem
                (Stokid, Kodu, Cinsi,
                Tarih, BCikanMiktar, CikanMiktar,
                Birim, Carpan,
                Fiyat, Tutar,
                Iskonto1, IskontoTutari1,
                Kdv, KdvDahil,
                Toplamiskonto,
                AraToplam, KdvTutari, BrutGenelToplam, GenelToplam,
                DovizKODU, KUR,
                DOVIZFIYAT, DOVIZTutar,
                DOVIZIskontoTutari1, DOVIZToplamiskonto,
                DOVIZAraToplam, DOVIZKdvTutari, DOVIZBrutGenelToplam, DOVIZGenelToplam,
                DepoKodu, satisfisid, KasaKodu, SubeKodu, barkodkodu) VALUES
                (@StokId, @Kodu, @Cinsi,
                @Tarih,  @BCikanMiktar, @CikanMiktar,
                @Birim, @Carpan, @Fiyat, @Tutar,
                @Iskonto1,@IskontoTutari1,
                @Kdv, @KdvDahil, @Toplamiskonto,
                @AraToplam, @KdvTutari, @BrutGenelToplam, @GenelToplam,
                @DovizKodu, @Kur, @DovizFiyat, @DovizTutar,
                @DovizIskontoTutari1, @DovizToplamiskonto, @DovizAraToplam,
                @DovizKdvTutari, @DovizBrutGenelToplam, @DovizGenelToplam,
                @DepoKodu, @satisfisid,
                @KasaKodu, @SubeKodu,@barkodkodu );Select last_insert_id();"
                , conn))
            {
                mc.Transaction = tr;
                MySql.AddParameter(mc, "StokId", kalem.StokId);
                MySql.AddParameter(mc, "Kodu", kalem.StokKodu);
                MySql.AddParameter(mc, "Cinsi", kalem.StokCinsi);
                MySql.AddParameter(mc, "Tarih", d.Tarih);
                MySql.AddParameter(mc, "Birim", kalem.Birim);
                MySql.AddParameter(mc, "Carpan", kalem.Carpan);
                MySql.AddParameter(mc, "Fiyat", kalem.Fiyat);
                MySql.AddParameter(mc, "Tutar", kalem.Tutar * kalem.Kur);
                MySql.AddParameter(mc, "Iskonto1", kalem.IskontoYuzde);
                MySql.AddParameter(mc, "IskontoTutari1", kalem.IskontoTutar * kalem.Kur);
                MySql.AddParameter(mc, "Kdv", 0);
                MySql.AddParameter(mc, "KdvDahil", d.KdvDahil);
                MySql.AddParameter(mc, "Toplamiskonto", kalem.IskontoTutar * kalem.Kur);
                // For example, Tutar 50, IskontoTutar 5 and Kur 2 store 90 in AraToplam,
                // BrutGenelToplam and GenelToplam, and 45 in the matching DOVIZ columns.
                MySql.AddParameter(mc, "AraToplam", (kalem.Tutar - kalem.IskontoTutar) * kalem.Kur);
                MySql.AddParameter(mc, "KdvTutari", 0);
                MySql.AddParameter(mc, "BrutGenelToplam", (kalem.Tutar - kalem.IskontoTutar) * kalem.Kur);
                MySql.AddParameter(mc, "GenelToplam", (kalem.Tutar - kalem.IskontoTutar) * kalem.Kur);
                MySql.AddParameter(mc, "DovizKodu", kalem.DovizKodu);
                MySql.AddParameter(mc, "Kur", kalem.Kur);
                MySql.AddParameter(mc, "DovizFiyat", kalem.Fiyat);
                MySql.AddParameter(mc, "DovizTutar", kalem.Tutar);
                MySql.AddParameter(mc, "DovizIskontoTutari1", kalem.IskontoTutar);
                MySql.AddParameter(mc, "DovizToplamiskonto", kalem.IskontoTutar);
                MySql.AddParameter(mc, "DovizAraToplam", kalem.Tutar - kalem.IskontoTutar);
                MySql.AddParameter(mc, "DovizKdvTutari", 0);
                MySql.AddParameter(mc, "DovizBrutGenelToplam", kalem.Tutar - kalem.IskontoTutar);
                MySql.AddParameter(mc, "DovizGenelToplam", kalem.Tutar - kalem.IskontoTutar);
                MySql.AddParameter(mc, "DepoKodu", d.DepoKodu);
                MySql.AddParameter(mc, "satisfisid", satisFisId);
                MySql.AddParameter(mc, "KasaKodu", Program.Kullanici.Kasa);
                MySql.AddParameter(mc, "SubeKodu", d.SubeKodu);
                MySql.AddParameter(mc, "barkodkodu", kalem.Barkod);
                // Only outgoing columns exist here: BCikanMiktar is Miktar, and CikanMiktar is
                // Miktar times Carpan.
                MySql.AddParameter(mc, "BCikanMiktar", kalem.Miktar);
                MySql.AddParameter(mc, "CikanMiktar", kalem.Miktar * kalem.Carpan);
                kalemId = Convert.ToInt32(mc.ExecuteScalar());

            }
            #endregion
        }

        /// <summary>
        /// Dbye kaydedilmiş stok datasını local sqlite db'ye aktarır.
        /// </summary>
        /// <param name="remoteStok">
        /// Güncellenecek stok nesnesi
        /// </param>
        public static void YeniStoguLocaldeGuncelle(int eskiStokId, Stok remoteStok)
        {
            // Local transaction: the item row and the three line tables change together or not at
            // all.
            System.Data.SQLite.SQLiteTransaction st = null;

            using (var conn = new System.Data.SQLite.SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    st = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                    // Finds the item row by its old local id and replaces that Id with the server
                    // id, so afterwards no local row answers to eskiStokId. YeniMi becomes 0, so
                    // the row is no longer read as new.
                    using (var sc = new System.Data.SQLite.SQLiteCommand(@"
                UPDATE stoklar 
                SET Id = @yeniid,
                Kodu = @kodu,
                Cinsi = @cinsi,
                MuhasebeGrupId = @muhgrupid,
                AlisHesapKodu = @aliskodu,
                SatisHesapKodu = @satiskodu,
                AlisIadeHesapKodu = @alisiadekodu,
                SatisIadeHesapKodu = @satisiadekodu,
                Iskonto = @iskonto,
                AlisKdv = @aliskdv,
                SatisKdv = @satiskdv,
                MuhasebeGrupKodu = @muhgrupkodu,
                BarkodKodu = @barkodkodu,
                BarkodTipi = @barkodtipi,
                UpdateTime = @updatetime,
                Birim = @birim,
                Carpan = @carpan, 
                YeniMi = 0 WHERE Id = @eskiid", conn))
                    {
                        sc.Transaction = st;
                        MySql.AddParameter(sc, "yeniid", remoteStok.Id);
                        MySql.AddParameter(sc, "kodu", remoteStok.Kodu);
                        MySql.AddParameter(sc, "cinsi", remoteStok.Cinsi);
                        MySql.AddParameter(sc, "muhgrupid", remoteStok.MuhGrupId);
                        MySql.AddParameter(sc, "aliskodu", remoteStok.AlisMuhHesapKodu);
                        MySql.AddParameter(sc, "satiskodu", remoteStok.SatisMuhHesapKodu);
                        MySql.AddParameter(sc, "alisiadekodu", remoteStok.AlisIadeMuhHesapKodu);
                        MySql.AddParameter(sc, "satisiadekodu", remoteStok.SatisIadeMuhHesapKodu);
                        MySql.AddParameter(sc, "iskonto", remoteStok.Iskonto);
                        MySql.AddParameter(sc, "aliskdv", remoteStok.AlisKdv);
                        MySql.AddParameter(sc, "satiskdv", remoteStok.SatisKdv);
                        MySql.AddParameter(sc, "muhgrupkodu", remoteStok.MuhGrupKodu);
                        MySql.AddParameter(sc, "barkodkodu", remoteStok.Barkodu);
                        MySql.AddParameter(sc, "barkodtipi", remoteStok.BarkodTipi);
                        MySql.AddParameter(sc, "updatetime", DrarizaDal.ServerTime());
                        MySql.AddParameter(sc, "birim", remoteStok.Birim);
                        MySql.AddParameter(sc, "carpan", remoteStok.Carpan);
                        MySql.AddParameter(sc, "eskiid", eskiStokId);
                        sc.ExecuteNonQuery();
                    }

                    // Local document lines that pointed at the old id are moved to the server id
                    // and take the server code, name, unit and factor. The next two commands do
                    // the same for the Eksik and transfer-slip lines.
                    using (var sc = new System.Data.SQLite.SQLiteCommand(@"
                UPDATE dokumankalemleri SET 
                StokId = @stokid,
                StokKodu = @stokkodu,
                StokCinsi = @stokcinsi,
                Birim = @birim, 
                Carpan = @carpan WHERE StokId = @eskistokid", conn))
                    {
                        sc.Transaction = st;
                        MySql.AddParameter(sc, "stokid", remoteStok.Id);
                        MySql.AddParameter(sc, "stokkodu", remoteStok.Kodu);
                        MySql.AddParameter(sc, "stokcinsi", remoteStok.Cinsi);
                        MySql.AddParameter(sc, "birim", remoteStok.Birim);
                        MySql.AddParameter(sc, "carpan", remoteStok.Carpan);
                        MySql.AddParameter(sc, "eskistokid", eskiStokId);
                        sc.ExecuteNonQuery();
                    }

                    using (var sc = new System.Data.SQLite.SQLiteCommand(@"
                UPDATE eksikkalemleri SET 
                StokId = @stokid,
                StokKodu = @stokkodu,
                StokCinsi = @stokcinsi,
                Birim = @birim, 
                Carpan = @carpan WHERE StokId = @eskistokid", conn))
                    {
                        sc.Transaction = st;
                        MySql.AddParameter(sc, "stokid", remoteStok.Id);
                        MySql.AddParameter(sc, "stokkodu", remoteStok.Kodu);
                        MySql.AddParameter(sc, "stokcinsi", remoteStok.Cinsi);
                        MySql.AddParameter(sc, "birim", remoteStok.Birim);
                        MySql.AddParameter(sc, "carpan", remoteStok.Carpan);
                        MySql.AddParameter(sc, "eskistokid", eskiStokId);
                        sc.ExecuteNonQuery();
                    }

                    using (var sc = new System.Data.SQLite.SQLiteCommand(@"
                UPDATE depofiskalemleri SET 
                StokId = @stokid,
                StokKodu = @stokkodu,
                StokCinsi = @stokcinsi,
                Birim = @birim, 
                Carpan = @carpan WHERE StokId = @eskistokid", conn))
                    {
                        sc.Transaction = st;
                        MySql.AddParameter(sc, "stokid", remoteStok.Id);
                        MySql.AddParameter(sc, "stokkodu", remoteStok.Kodu);
                        MySql.AddParameter(sc, "stokcinsi", remoteStok.Cinsi);
                        MySql.AddParameter(sc, "birim", remoteStok.Birim);
                        MySql.AddParameter(sc, "carpan", remoteStok.Carpan);
                        MySql.AddParameter(sc, "eskistokid", eskiStokId);
                        sc.ExecuteNonQuery();
                    }
                    // Commit is the last step; any failure before it reaches the catch with
                    // nothing applied.
                    st.Commit();
                }
                catch (Exception)
                {
                    // Rolls back, then throws a fixed coded message in place of the original
                    // exception, so the cause is not passed on.
                    st.Rollback();
                    throw new Exception("Hata Kodu - 042 : Stok Durumu (Yeni) Güncellenemedi!");
                }
                finally
                {
                    conn.Close();
                }

            }

        }

        /// <summary>
        /// Pushes every local item still marked YeniMi = 1 to the server. It reads them all from
        /// SQLite and closes that connection, then creates them in one server transaction and
        /// commits. Only then does it rewrite each local record through YeniStoguLocaldeGuncelle.
        /// It returns true on success and throws on failure; with no new items it commits an empty
        /// transaction and returns true.
        /// </summary>
        public static bool YeniStoklariJBIdaAc()
        {
            List<Stok> yeniStoklar = new List<Stok>();
            // Declared outside the server block so the catch can reach it. It stays null if Open
            // or BeginTransaction fails, and the null check in the catch covers that case.
            MySqlTransaction tr = null;

            using (var conn = new System.Data.SQLite.SQLiteConnection(Dal.LocalConnString))
            {
                try
                {


                    conn.Open();

                    #region Yeni Stoklari Okuma

                    using (var sc = new System.Data.SQLite.SQLiteCommand(@"SELECT * from stoklar  WHERE YeniMi = 1", conn))
                    {
                        System.Data.SQLite.SQLiteDataReader sqr = sc.ExecuteReader();
                        while (sqr.Read())
                        {
                            // A NULL numeric column becomes 0, a NULL MuhGrupId becomes null, and
                            // a NULL UpdateTime becomes DateTime.MinValue. Text columns go through
                            // ToString, which gives "" for NULL. Id keeps the local id, which the
                            // later local update uses as eskiStokId.
                            yeniStoklar.Add(new Stok
                            {
                                AlisIadeMuhHesapKodu = sqr["AlisIadeHesapKodu"].ToString(),
                                AlisKdv = sqr["AlisKdv"] == DBNull.Value ? 0 : Convert.ToDouble(sqr["AlisKdv"]),
                                AlisMuhHesapKodu = sqr["AlisHesapKodu"].ToString(),
                                BarkodTipi = sqr["BarkodTipi"].ToString(),
                                Barkodu = sqr["BarkodKodu"].ToString(),
                                Birim = sqr["Birim"].ToString(),
                                Carpan = sqr["Carpan"] == DBNull.Value ? 0 : Convert.ToDouble(sqr["Carpan"]),
                                Cinsi = sqr["Cinsi"].ToString(),
                                Id = sqr["Id"] == DBNull.Value ? 0 : Convert.ToInt32(sqr["Id"]),
                                Iskonto = sqr["Iskonto"] == DBNull.Value ? 0 : Convert.ToDouble(sqr["Iskonto"]),
                                Kodu = sqr["Kodu"].ToString(),
                                MuhGrupId = sqr["MuhasebeGrupId"] == DBNull.Value ? (int?)null : Convert.ToInt32(sqr["MuhasebeGrupId"]),
                                MuhGrupKodu = sqr["MuhasebeGrupKodu"].ToString(),
                                SatisIadeMuhHesapKodu = sqr["SatisIadeHesapKodu"].ToString(),
                                SatisKdv = sqr["SatisKdv"] == DBNull.Value ? 0 : Convert.ToDouble(sqr["SatisKdv"]),
                                SatisMuhHesapKodu = sqr["SatisHesapKodu"].ToString(),
                                UpdateTime = sqr["UpdateTime"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(sqr["UpdateTime"]),
                                Yeni = true,
                            });
                        }

                        sqr.Close();
                    }
                    #endregion

                }
                catch
                {
                    // Any local read error becomes this fixed message. Nothing has been sent to
                    // the server at this point.
                    throw new Exception("Yeni Stoklar Aktarılırken SQL'den Okunamadı!");
                }
                finally
                {
                    // The SQLite connection closes before the server work starts, so it is not
                    // held open during the server transaction.
                    conn.Close();
                }
            }



            using (var conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                try
                {
                    conn.Open();
                    tr = conn.BeginTransaction();

                    #region yeni Stok Oluşturma

                    // Each item's local record is rewritten only after the server commit, so a
                    // later item's failure leaves every item new on the device.
                    var olusanlar = new List<KeyValuePair<int, Stok>>();
                    // Arguments are evaluated left to right, so the key is s.Id before
                    // YeniStokOlustur overwrites it on the same object with the server id. For
                    // example, local id 3 and server id 812 give the pair (3, item with Id 812).
                    foreach (Stok s in yeniStoklar)
                        olusanlar.Add(new KeyValuePair<int, Stok>(s.Id, YeniStokOlustur(s, tr, conn)));

                    #endregion

                    // Commits first and only then touches local data. If rewriting one local item
                    // throws after this point, the server items stay committed and the exception
                    // reaches the caller.
                    tr.Commit();
                    foreach (var o in olusanlar)
                        YeniStoguLocaldeGuncelle(o.Key, o.Value);
                    return true;
                }
                catch
                {
                    // tr is null when the connection or transaction could not be opened; there is
                    // nothing to roll back then.
                    if (tr != null)
                        tr.Rollback();
                    // Rethrows the original exception unchanged.
                    throw;
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Creates one item on the server, or reuses an existing item that already has the same
        /// barcode, and returns the resulting item, for the caller to rewrite the local record
        /// to the server id and fields.
        /// </summary>
        public static Stok YeniStokOlustur(Stok s, MySqlTransaction tr, MySqlConnection conn)
        {
            // Server id of the item: the id found by barcode, or the id of the newly inserted row.
            // 0 means no barcode match.
            int i = 0;
            string birim = "";
            string carpan = "";

            #region default birim/çarpan okuma
            // Reads the server's default unit and factor, falling back to "ADET" and "1" when a
            // setting is NULL. A new stok row gets these defaults; the terminal's own unit goes on
            // the barcode row and, if it differs, into a unit row.
            using (MySqlCommand mc = new MySqlCommand(@"
                SELECT 
                GETMYSANTOSVARFUNC('STOK','defaultbirim'), 
                GETMYSANTOSVARFUNC('STOK','defaultcarpan') ", conn))
            {
                mc.Transaction = tr;

                MySqlDataReader mr = mc.ExecuteReader();
                while (mr.Read())
                {
                    birim = mr[0] == DBNull.Value ? "ADET" : MySql.Utf(mr[0].ToString());
                    carpan = mr[1] == DBNull.Value ? "1" : mr[1].ToString();
                }
                mr.Close();
            }
            #endregion

            // Looks the barcode up on the server. If several items share it, the last row read
            // wins, and a NULL StokId counts as no match.
            using (MySqlCommand mc = new MySqlCommand(@"
                SELECT StokId
                From stokbarkodlari
                WHERE BarkodKodu = @barkod", conn))
            {
                mc.Transaction = tr;
                MySql.AddParameter(mc, "barkod", s.Barkodu);
                MySqlDataReader mr = mc.ExecuteReader();
                while (mr.Read())
                {
                    i = mr["StokId"] == DBNull.Value ? 0 : Convert.ToInt32(mr["StokId"]);
                }
                mr.Close();
            }

            // No match: the item is created. Otherwise the existing server item is read and
            // returned, and nothing is inserted.
            if (i == 0)
            {
                #region Ekleme

                // The stok row takes the server's default unit and factor, not the terminal's, and
                // the item's SatisKdv goes into Kdv. CreateUser and UpdateUser are the user id
                // with a fixed suffix.
                using (MySqlCommand mc = new MySqlCommand(@"
                INSERT INTO stok 
                (Kodu, Cinsi, Kdv, AlisKdv, Iskonto,
                AlisHesapKodu, AlisIadeHesapKodu, SatisHesapKodu, SatisIadeHesapKodu, 
                Birim, Carpan, CreateTime, UpdateTime, CreateUser, UpdateUser) 
                VALUES
                (@Kodu, @Cinsi, @Kdv, @AlisKdv, @Iskonto,
                @AlisKodu, @AlisiadeKodu, @SatisKodu, @SatisiadeKodu, 
                @birim, @carpan, NOW(), NOW(), @user, @user);
                Select last_insert_id();", conn))
                {
                    mc.Transaction = tr;
                    MySql.AddParameter(mc, "Kodu", s.Kodu);
                    MySql.AddParameter(mc, "Cinsi", s.Cinsi);
                    MySql.AddParameter(mc, "Kdv", s.SatisKdv);
                    MySql.AddParameter(mc, "AlisKdv", s.AlisKdv);
                    MySql.AddParameter(mc, "Iskonto", s.Iskonto);
                    MySql.AddParameter(mc, "AlisKodu", s.AlisMuhHesapKodu);
                    MySql.AddParameter(mc, "AlisiadeKodu", s.AlisIadeMuhHesapKodu);
                    MySql.AddParameter(mc, "SatisKodu", s.SatisMuhHesapKodu);
                    MySql.AddParameter(mc, "SatisiadeKodu", s.SatisIadeMuhHesapKodu);
                    MySql.AddParameter(mc, "birim", birim);
                    // The factor setting is text parsed with double.Parse. A value that is not a
                    // number in the current culture throws, and the caller's whole transaction
                    // rolls back.
                    MySql.AddParameter(mc, "carpan", double.Parse(carpan));
                    MySql.AddParameter(mc, "user", Program.Kullanici.UserID + "@elterminali");
                    i = Convert.ToInt32(mc.ExecuteScalar());
                }

                // The accounting-group row is added only when the local item has a group id.
                if (s.MuhGrupId != null)
                {
                    using (MySqlCommand mc = new MySqlCommand(@"   
                INSERT INTO stokmuhgrup 
                (StokId, GrupId, StokKodu, GrupKodu) VALUES
                (@StokId, @GrupId, @StokKodu, @GrupKodu)", conn))
                    {
                        mc.Transaction = tr;
                        MySql.AddParameter(mc, "StokId", i);
                        MySql.AddParameter(mc, "GrupId", s.MuhGrupId.Value);
                        MySql.AddParameter(mc, "StokKodu", s.Kodu);
                        MySql.AddParameter(mc, "GrupKodu", s.MuhGrupKodu);
                        mc.ExecuteNonQuery();
                    }
                }

                // The barcode row carries the terminal's unit s.Birim, not the default unit.
                using (MySqlCommand mc = new MySqlCommand(@"
                INSERT INTO stokbarkodlari 
                (StokId, BarkodKodu, BarkodTipi, Birim) VALUES
                (@StokId, @BarkodKodu, @BarkodTipi, @birim)", conn))
                {
                    mc.Transaction = tr;
                    MySql.AddParameter(mc, "StokId", i);
                    MySql.AddParameter(mc, "BarkodKodu", s.Barkodu);
                    MySql.AddParameter(mc, "BarkodTipi", s.BarkodTipi);
                    MySql.AddParameter(mc, "birim", s.Birim);
                    mc.ExecuteNonQuery();
                }

                // When the terminal's unit differs from the default, a unit row maps it to the
                // terminal's factor. For example, default "ADET" with s.Birim "KOLI" and Carpan 12
                // adds (new id, "KOLI", 12). The comparison is case-sensitive, and an equal unit
                // adds no row.
                if (s.Birim != birim)
                {
                    using (MySqlCommand mc = new MySqlCommand(@"
                INSERT INTO stokbirimtablosu 
                (StokId, Birim, Carpan) VALUES
                (@stokid, @birim, @carpan)", conn))
                    {
                        mc.Transaction = tr;
                        MySql.AddParameter(mc, "stokid", i);
                        MySql.AddParameter(mc, "birim", s.Birim);
                        MySql.AddParameter(mc, "carpan", s.Carpan);
                        mc.ExecuteNonQuery();
                    }
                }






                // The caller keeps the local id for the local update, which looks rows up by it
                // after the server commit.
                s.Id = i;
                return s;

                #endregion
            }
            else
            {
                // An existing item is built from the server row. If the join returns no row it
                // stays null, and null is returned.
                Stok estok = null;
                #region DBdende okuma
                // The unit table is joined on the barcode's unit, or on any unit row when the
                // barcode has no unit. birim and carpan prefer the barcode and unit-table values
                // and fall back to the stok row. Every barcode of the item is joined, so with
                // several barcodes the last row read wins.
                using (MySqlCommand mc = new MySqlCommand(@"
                SELECT 
                stok.Kodu, stok.Cinsi, stok.Kdv, stok.AlisKdv, stok.Iskonto,
                stok.AlisHesapKodu, stok.AlisIadeHesapKodu, stok.SatisHesapKodu, 
                stok.SatisIadeHesapKodu, stokbarkodlari.BarkodKodu, 
                stokbarkodlari.BarkodTipi,
                stokmuhgrup.grupid MuhasebeGrupId, stokmuhgrup.grupkodu MuhasebeGrupKodu,
                ifnull(stokbarkodlari.birim, stok.birim) birim,
                ifnull(stokbirimtablosu.carpan, stok.carpan) carpan from stok
                LEFT JOIN stokmuhgrup ON stok.Id = stokmuhgrup.stokid
                JOIN stokbarkodlari ON (stok.Id = stokbarkodlari.stokID)
                LEFT JOIN stokbirimtablosu ON (if(ifnull(stokbarkodlari.birim, '') = '',1, ifnull(stokbirimtablosu.birim, '') = ifnull(stokbarkodlari.birim, ''))
                AND stokbirimtablosu.stokid = stokbarkodlari.stokID)
                WHERE stok.Id = @StokId;", conn))
                {
                    mc.Transaction = tr;
                    MySql.AddParameter(mc, "StokId", i);
                    MySqlDataReader mr = mc.ExecuteReader();

                    while (mr.Read())
                    {
                        // A NULL text column becomes "" and a NULL MuhGrupId becomes 0, not null.
                        // The unit falls back to "ADET" and the factor to 1, and Yeni is false for
                        // a reused item.
                        estok = new Stok
                        {
                            Id = i,
                            Kodu = mr["Kodu"] == DBNull.Value ? "" : (string)mr["Kodu"],
                            Cinsi = mr["Cinsi"] == DBNull.Value ? "" : (string)mr["Cinsi"],
                            MuhGrupId = mr["MuhasebeGrupId"] == DBNull.Value ? 0 : Convert.ToInt32(mr["MuhasebeGrupId"]),
                            AlisMuhHesapKodu = mr["AlisHesapKodu"] == DBNull.Value ? "" : (string)mr["AlisHesapKodu"],
                            SatisMuhHesapKodu = mr["SatisHesapKodu"] == DBNull.Value ? "" : (string)mr["SatisHesapKodu"],
                            AlisIadeMuhHesapKodu = mr["AlisIadeHesapKodu"] == DBNull.Value ? "" : (string)mr["AlisIadeHesapKodu"],
                            SatisIadeMuhHesapKodu = mr["SatisIadeHesapKodu"] == DBNull.Value ? "" : (string)mr["SatisIadeHesapKodu"],
                            Iskonto = mr["Iskonto"] == DBNull.Value ? 0 : Convert.ToDouble(mr["Iskonto"]),
                            AlisKdv = mr["AlisKdv"] == DBNull.Value ? 0 : Convert.ToDouble(mr["AlisKdv"]),
                            SatisKdv = mr["Kdv"] == DBNull.Value ? 0 : Convert.ToDouble(mr["Kdv"]),
                            BarkodTipi = mr["BarkodTipi"] == DBNull.Value ? "" : (string)mr["BarkodTipi"],
                            Barkodu = mr["BarkodKodu"] == DBNull.Value ? "" : (string)mr["BarkodKodu"],
                            MuhGrupKodu = mr["MuhasebeGrupKodu"] == DBNull.Value ? "" : (string)mr["MuhasebeGrupKodu"],
                            Yeni = false,
                            Birim = mr["birim"] == DBNull.Value ? "ADET" : (string)mr["birim"],
                            Carpan = mr["carpan"] == DBNull.Value ? 1 : Convert.ToDouble(mr["carpan"]),
                        };
                    }
                    mr.Close();
                }
                #endregion

                // Returns the server's values and id, so the caller rewrites the local item to the
                // existing server item.
                return estok;
            }
        }

        #region Sipariş Kapatma

        /// <summary>
        /// Gönderilen Dokuman' ı kullanılan fatura ve faturakalemleri tablasına gönderip,
        /// sipariş alınan stokların değerleri sipariş tablosunda düzenler.
        /// </summary>
        /// <param name="dokuman">Gönderilecek fatura dokumanı.
        /// </param> <param name="kullaniciBazinda">Dönüştürülecek/gönderilecek dokuman kullanıcı bazında numara alıyor mu ?
        /// </param>
        /// <returns>Hata almaorsa null değerini alırsa hata mesajını döndürür.</returns>
        public static string SiparisKapatFatura(Dokuman dokuman, bool kullaniciBazinda, Siparis siparis)
        {
            MySqlTransaction mt = null;
            int di = 0;
            string evr = "";
            string serino = "";
            bool no = false;
            // Same trimming and RecStatus choice as FaturaGonder. The full Tip is still needed
            // later by the order-line methods.
            string tip = dokuman.Tip.Substring(0, dokuman.Tip.Length - 1);
            string ds = "";
            if (tip == "AI")
                ds = Program.Kullanici.FaturaAlisIadeDurum;
            else if (tip == "A")
                ds = Program.Kullanici.FaturaAlisDurum;
            else if (tip == "SI")
                ds = Program.Kullanici.FaturaSatisIadeDurum;
            else if (tip == "S")
                ds = Program.Kullanici.FaturaSatisDurum;

            serino = dokuman.EvrakSeriNo;
            evr = dokuman.EvrakNo;

            using (var conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                try
                {
                    conn.Open();
                    mt = conn.BeginTransaction();
                    // Numbering as in FaturaGonder: only AI and S documents with neither their own
                    // number nor series take one from the counter.
                    if (tip == "AI" || tip == "S")
                    {
                        if (string.IsNullOrEmpty(dokuman.EvrakNo) && string.IsNullOrEmpty(dokuman.EvrakSeriNo))
                        {
                            evr = EvrakNoGetir(kullaniciBazinda, mt, conn);
                            serino = evr.Split('/')[0];
                            evr = (int.Parse(evr.Split('/')[1]) + 1).ToString();
                            no = true;
                        }

                    }


                    // The same header insert as FaturaGonder, except that the tax office and
                    // number come from the Siparis argument rather than from the cari table.
                    using (var mc = new MySqlCommand
                                (@"INSERT INTO fatura
                (FaturaNo, FaturaTarihi, CariId, HesapKodu, Unvan,
                DepoKodu, DovizKodu, Kur, KdvDahil, Tutar,
                KalemIskonto, AraToplam, Kdv1, Kdv2, Kdv3, Kdv4, Kdv5,
                Kdv1Toplam, Kdv2Toplam, Kdv3Toplam, Kdv4Toplam,
                Kdv5Toplam, ToplamKdv, GenelToplam, DTutar,
                DKalemIskonto, DAraToplam, DKdv1Toplam, DKdv2Toplam,
                DKdv3Toplam, DKdv4Toplam, DKdv5Toplam, DToplamKdv,
                DGenelToplam, Tip, KaynakModul, KasaKodu, kayittarihi,
                DuzenlenmeSaati, RumuzKodu, SubeKodu, serino, OzelKod, RecStatus, vadetarihi, vadegun, efatura, vergidairesi, vergihesapno,
carientegreedildi,stokentegreedildi,kasaentegreedildi,
adres1, adres2, ilce, sehir, postakodu, ulke, senaryo)
               SELECT @FaturaNo, @FaturaTarihi, @CariId, @HesapKodu, @Unvan,
                @DepoKodu, @DovizKodu, @Kur, @KdvDahil,
                @Tutar, @KalemIskonto, @AraToplam, @Kdv1, @Kdv2, @Kdv3,   
                @Kdv4, @Kdv5, @Kdv1Toplam, @Kdv2Toplam, @Kdv3Toplam,
                @Kdv4Toplam, @Kdv5Toplam, @ToplamKdv, @GenelToplam,
                @DTutar, @DKalemIskonto, @DAraToplam, @DKdv1Toplam,
                @DKdv2Toplam, @DKdv3Toplam, @DKdv4Toplam, @DKdv5Toplam,   
                @DToplamKdv, @DGenelToplam, @Tip, @KaynakModul,
                @KasaKodu, CURDATE(), CURTIME(), @RumuzKodu,    
                @SubeKodu, @serino, 'ELTERMINALI', @RecStatus, @vadetarihi, @vadegun, @efatura, @vergidairesi, @vergihesapno, @carientegreedildi,@stokentegreedildi,@kasaentegreedildi,
adres1, adres2, ilce, sehir, postakodu, ulke, IF(IFNULL(GETMYSANTOSVARFUNC('E-FATURA', 'SABIT SENARYO'),'') = '', 'TEMELFATURA', GETMYSANTOSVARFUNC('E-FATURA', 'SABIT SENARYO'))
  FROM cari
  WHERE cari.id = @CariId;
                Select last_insert_id();"
                , conn))
                    {
                        mc.Transaction = mt;
                        MySql.AddParameter(mc, "FaturaNo", evr);
                        MySql.AddParameter(mc, "serino", serino);
                        MySql.AddParameter(mc, "FaturaTarihi", dokuman.Tarih);
                        MySql.AddParameter(mc, "CariId", dokuman.Cari.Id);
                        MySql.AddParameter(mc, "HesapKodu", dokuman.Cari.HesapKodu);
                        MySql.AddParameter(mc, "Unvan", dokuman.Cari.Unvan);
                        MySql.AddParameter(mc, "DepoKodu", dokuman.DepoKodu);
                        MySql.AddParameter(mc, "DovizKodu", dokuman.DovizKodu);
                        MySql.AddParameter(mc, "Kur", dokuman.Kur);
                        MySql.AddParameter(mc, "KdvDahil", dokuman.KdvDahil ? "D" : "H");
                        MySql.AddParameter(mc, "Tutar", dokuman.Tutar * dokuman.Kur);
                        MySql.AddParameter(mc, "KalemIskonto", dokuman.KalemIskonto * dokuman.Kur);
                        MySql.AddParameter(mc, "AraToplam", dokuman.AraToplam * dokuman.Kur);
                        MySql.AddParameter(mc, "Kdv1", dokuman.Kdv1);
                        MySql.AddParameter(mc, "Kdv2", dokuman.Kdv2);
                        MySql.AddParameter(mc, "Kdv3", dokuman.Kdv3);
                        MySql.AddParameter(mc, "Kdv4", dokuman.Kdv4);
                        MySql.AddParameter(mc, "Kdv5", dokuman.Kdv5);
                        MySql.AddParameter(mc, "Kdv1Toplam", dokuman.Kdv1Toplam * dokuman.Kur);
                        MySql.AddParameter(mc, "Kdv2Toplam", dokuman.Kdv2Toplam * dokuman.Kur);
                        MySql.AddParameter(mc, "Kdv3Toplam", dokuman.Kdv3Toplam * dokuman.Kur);
                        MySql.AddParameter(mc, "Kdv4Toplam", dokuman.Kdv4Toplam * dokuman.Kur);
                        MySql.AddParameter(mc, "Kdv5Toplam", dokuman.Kdv5Toplam * dokuman.Kur);
                        MySql.AddParameter(mc, "ToplamKdv", dokuman.ToplamKdv * dokuman.Kur);
                        MySql.AddParameter(mc, "GenelToplam", dokuman.GenelToplam * dokuman.Kur);
                        MySql.AddParameter(mc, "DTutar", dokuman.Tutar);
                        MySql.AddParameter(mc, "DKalemIskonto", dokuman.KalemIskonto);
                        MySql.AddParameter(mc, "DAraToplam", dokuman.AraToplam);
                        MySql.AddParameter(mc, "DKdv1Toplam", dokuman.Kdv1Toplam);
                        MySql.AddParameter(mc, "DKdv2Toplam", dokuman.Kdv2Toplam);
                        MySql.AddParameter(mc, "DKdv3Toplam", dokuman.Kdv3Toplam);
                        MySql.AddParameter(mc, "DKdv4Toplam", dokuman.Kdv4Toplam);
                        MySql.AddParameter(mc, "DKdv5Toplam", dokuman.Kdv5Toplam);
                        MySql.AddParameter(mc, "DToplamKdv", dokuman.ToplamKdv);
                        MySql.AddParameter(mc, "DGenelToplam", dokuman.GenelToplam);
                        MySql.AddParameter(mc, "Tip", tip);
                        MySql.AddParameter(mc, "KaynakModul", "FATURA");
                        MySql.AddParameter(mc, "KasaKodu", Program.Kullanici.Kasa);
                        MySql.AddParameter(mc, "rumuzkodu", Program.Kullanici.Kodu);
                        MySql.AddParameter(mc, "SubeKodu", dokuman.SubeKodu);
                        MySql.AddParameter(mc, "RecStatus", ds);
                        MySql.AddParameter(mc, "vadetarihi", dokuman.VadeTarihi);
                        MySql.AddParameter(mc, "vadegun", dokuman.VadeGun);
                        MySql.AddParameter(mc, "efatura", dokuman.EFatura);
                        MySql.AddParameter(mc, "vergidairesi", siparis.VergiDairesi);
                        MySql.AddParameter(mc, "vergihesapno", siparis.VergiNo);
                        MySql.AddParameter(mc, "carientegreedildi", ds == "OK" ? "E" : "H");
                        MySql.AddParameter(mc, "stokentegreedildi", ds == "OK" ? "E" : "H");
                        MySql.AddParameter(mc, "kasaentegreedildi", ds == "OK" ? "E" : "H");
                        di = Convert.ToInt32(mc.ExecuteScalar());
                    }
                    using (var mc = new MySqlCommand
                    ("INSERT INTO faturatahsilat SET faturaid=@faturaid, tahsilat=@tahsilat, aciklama=@aciklama", conn))
                    {
                        mc.Transaction = mt;
                        MySql.AddParameter(mc, "faturaid", di);
                        MySql.AddParameter(mc, "tahsilat", "DIGER");
                        MySql.AddParameter(mc, "aciklama", "CARİ HESAP");
                        mc.ExecuteNonQuery();
                    }
                    // The throw rolls back the header and the faturatahsilat row already inserted.
                    if (dokuman.Kalemler.Count == 0)
                    {
                        throw new Exception("Dökümana ilişkin kalem bulunamadı.");
                    }
                    else
                    {
                        foreach (DokumanRow kalem in dokuman.Kalemler)
                        {
                            if (kalem.Miktar == 0)
                                continue;
                            else
                            {
                                // The line row is inserted before its order line is recomputed, so
                                // the sum in SiparisKapatKalemDuzenle already counts the row just
                                // written in this transaction.
                                FaturaKalemiKaydet(kalem, dokuman, di, tip, mt, conn, serino + evr);
                                SiparisKapatKalemDuzenle(kalem, dokuman, di, tip, mt, conn);
                            }
                        }
                        if (no)
                            FaturaNoUpdate(kullaniciBazinda, int.Parse(evr), mt, conn);
                        // Runs once, after all lines and the counter update, with the full Tip and
                        // the new invoice id.
                        SiparisKalemleriKontrol(dokuman.Tip, di, mt, conn);
                        // The order-closing methods never set or reset the local sent flag; only
                        // the server transaction is committed or rolled back.
                        mt.Commit();
                        return null;
                    }

                }
                catch (Exception e)
                {
                    try
                    {
                        mt.Rollback();
                        // This message has no document Id, unlike the messages of the ...Gonder
                        // methods.
                        return "\n-Sipariş kapatılamadı. \n Nedeni :" + e.Message;
                    }
                    catch
                    {
                        return "\n-Sipariş kapatılamadı. \n Nedeni :" + e.Message;
                    }


                }
                finally
                {
                    conn.Close();
                }

            }
        }

        /// <summary>
        /// Gönderilen Dokuman' ı kullanılan irsaliye ve irsaliyekalemleri tablasına 
        /// gönderip, sipariş alınan stokların değerleri sipariş tablosunda düzenler.
        /// </summary>
        /// <param name="dokuman">Gönderilecek irsaliye dokumanı.
        /// </param> <param name="kullaniciBazinda">Dönüştürülecek/gönderilecek dokuman kullanıcı bazında numara alıyor mu ?
        /// </param>
        /// <returns>Hata almaorsa null değerini alırsa hata mesajını döndürür.</returns>
        public static string SiparisKapatIrsaliye(Dokuman dokuman, bool kullaniciBazinda, Siparis siparis)
        {
            MySqlTransaction mt = null;
            int di = 0;
            string evr = "";
            string serino = "";
            bool no = false;
            // Trimmed tip as in the other senders, e.g. "SI" gives "S".
            string tip = dokuman.Tip.Substring(0, dokuman.Tip.Length - 1);

            serino = dokuman.EvrakSeriNo;
            evr = dokuman.EvrakNo;

            using (var conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                try
                {
                    conn.Open();
                    mt = conn.BeginTransaction();

                    // Numbering as in IrsaliyeGonder: only AI and S documents with neither their
                    // own number nor series take one.
                    if (tip == "AI" || tip == "S")
                    {
                        if (string.IsNullOrEmpty(dokuman.EvrakNo) && string.IsNullOrEmpty(dokuman.EvrakSeriNo))
                        {
                            evr = IrsaliyeNoGetir(kullaniciBazinda, mt, conn);
                            serino = evr.Split('/')[0];
                            evr = (int.Parse(evr.Split('/')[1]) + 1).ToString();
                            no = true;
                        }

                    }

                    // Like the IrsaliyeGonder header, but it also stores vergidairesi and
                    // vergihesapno from the Siparis argument.
                    using (var mc = new MySqlCommand
                    (@"INSERT INTO irsaliye
                (irsaliyeNo, irsaliyeTarihi,
                CariId, HesapKodu, Unvan,
                vergidairesi, vergihesapno,
                DepoKodu, KasaKodu, SubeKodu, RumuzKodu,
                DovizKodu, Kur, KdvDahil,
                Tutar, KalemIskonto, AraToplam,
                Kdv1, Kdv2, Kdv3, Kdv4, Kdv5,
                Kdv1Toplam, Kdv2Toplam, Kdv3Toplam, Kdv4Toplam, Kdv5Toplam, 
                ToplamKdv, GenelToplam,
                DTutar, DKalemIskonto, DAraToplam,
                DKdv1Toplam, DKdv2Toplam, DKdv3Toplam,
                DKdv4Toplam, DKdv5Toplam, 
                DToplamKdv, DGenelToplam,
                Tip, KaynakModul, serino,
                sevktarihi, DuzenlenmeSaati, OzelKod, VadeGun, VadeTarihi,
adres1, adres2, ilce, sehir, postakodu, ulke) 

                SELECT @IrsaliyeNo, @IrsaliyeTarihi,
                @CariId, @HesapKodu, @Unvan,
                @vergidairesi, @vergihesapno,
                @DepoKodu, @KasaKodu, @SubeKodu, @RumuzKodu,
                @DovizKodu, @Kur, @KdvDahil,
                @Tutar, @KalemIskonto, @AraToplam,
                @Kdv1, @Kdv2, @Kdv3, @Kdv4, @Kdv5,
                @Kdv1Toplam, @Kdv2Toplam, @Kdv3Toplam,
                @Kdv4Toplam, @Kdv5Toplam, 
                @ToplamKdv, @GenelToplam,
                @DTutar, @DKalemIskonto, @DAraToplam,
                @DKdv1Toplam, @DKdv2Toplam, @DKdv3Toplam,
                @DKdv4Toplam, @DKdv5Toplam, 
                @DToplamKdv, @DGenelToplam,
                @Tip, @KaynakModul, @serino,
                @sevktarihi, CURTIME(), 'ELTERMINALI', @vadegun , @vadetarihi, adres1, adres2, ilce, sehir, postakodu, ulke
  FROM cari
  WHERE cari.id = @CariId;
                Select last_insert_id();"
                , conn))
                    {
                        mc.Transaction = mt;
                        MySql.AddParameter(mc, "IrsaliyeTarihi", dokuman.Tarih);
                        MySql.AddParameter(mc, "CariId", dokuman.Cari.Id);
                        MySql.AddParameter(mc, "HesapKodu", dokuman.Cari.HesapKodu);
                        MySql.AddParameter(mc, "vergidairesi", siparis.VergiDairesi);
                        MySql.AddParameter(mc, "vergihesapno", siparis.VergiNo);
                        MySql.AddParameter(mc, "Unvan", dokuman.Cari.Unvan);
                        MySql.AddParameter(mc, "DepoKodu", dokuman.DepoKodu);
                        MySql.AddParameter(mc, "KasaKodu", Program.Kullanici.Kasa);
                        MySql.AddParameter(mc, "SubeKodu", dokuman.SubeKodu);
                        MySql.AddParameter(mc, "RumuzKodu", Program.Kullanici.Kodu);
                        MySql.AddParameter(mc, "DovizKodu", dokuman.DovizKodu);
                        MySql.AddParameter(mc, "Kur", dokuman.Kur);
                        MySql.AddParameter(mc, "KdvDahil", dokuman.KdvDahil ? "D" : "H");
                        MySql.AddParameter(mc, "Tutar", dokuman.Tutar * dokuman.Kur);
                        MySql.AddParameter(mc, "KalemIskonto", dokuman.KalemIskonto * dokuman.Kur);
                        MySql.AddParameter(mc, "AraToplam", dokuman.AraToplam * dokuman.Kur);
                        MySql.AddParameter(mc, "Kdv1", dokuman.Kdv1);
                        MySql.AddParameter(mc, "Kdv2", dokuman.Kdv2);
                        MySql.AddParameter(mc, "Kdv3", dokuman.Kdv3);
                        MySql.AddParameter(mc, "Kdv4", dokuman.Kdv4);
                        MySql.AddParameter(mc, "Kdv5", dokuman.Kdv5);
                        MySql.AddParameter(mc, "Kdv1Toplam", dokuman.Kdv1Toplam * dokuman.Kur);
                        MySql.AddParameter(mc, "Kdv2Toplam", dokuman.Kdv2Toplam * dokuman.Kur);
                        MySql.AddParameter(mc, "Kdv3Toplam", dokuman.Kdv3Toplam * dokuman.Kur);
                        MySql.AddParameter(mc, "Kdv4Toplam", dokuman.Kdv4Toplam * dokuman.Kur);
                        MySql.AddParameter(mc, "Kdv5Toplam", dokuman.Kdv5Toplam * dokuman.Kur);
                        MySql.AddParameter(mc, "ToplamKdv", dokuman.ToplamKdv * dokuman.Kur);
                        MySql.AddParameter(mc, "GenelToplam", dokuman.GenelToplam * dokuman.Kur);
                        MySql.AddParameter(mc, "DTutar", dokuman.Tutar);
                        MySql.AddParameter(mc, "DKalemIskonto", dokuman.KalemIskonto);
                        MySql.AddParameter(mc, "DAraToplam", dokuman.AraToplam);
                        MySql.AddParameter(mc, "DKdv1Toplam", dokuman.Kdv1Toplam);
                        MySql.AddParameter(mc, "DKdv2Toplam", dokuman.Kdv2Toplam);
                        MySql.AddParameter(mc, "DKdv3Toplam", dokuman.Kdv3Toplam);
                        MySql.AddParameter(mc, "DKdv4Toplam", dokuman.Kdv4Toplam);
                        MySql.AddParameter(mc, "DKdv5Toplam", dokuman.Kdv5Toplam);
                        MySql.AddParameter(mc, "DToplamKdv", dokuman.ToplamKdv);
                        MySql.AddParameter(mc, "DGenelToplam", dokuman.GenelToplam);
                        MySql.AddParameter(mc, "Tip", tip);
                        MySql.AddParameter(mc, "KaynakModul", "IRSALIYE");
                        MySql.AddParameter(mc, "sevktarihi", dokuman.Tarih);
                        MySql.AddParameter(mc, "vadetarihi", dokuman.VadeTarihi);
                        MySql.AddParameter(mc, "vadegun", dokuman.VadeGun);
                        MySql.AddParameter(mc, "IrsaliyeNo", evr);
                        MySql.AddParameter(mc, "serino", serino);
                        di = Convert.ToInt32(mc.ExecuteScalar());
                    }
                    // Unlike IrsaliyeGonder, an empty line list throws, and the header rolls back.
                    if (dokuman.Kalemler.Count == 0)
                    {
                        throw new Exception("Dökümana ilişkin kalem bulunamadı.");
                    }
                    else
                    {
                        foreach (DokumanRow kalem in dokuman.Kalemler)
                        {
                            if (kalem.Miktar == 0)
                                continue;
                            else
                            {
                                // The irsaliye line is inserted first, so the recalculation right
                                // after it sums a set that already includes this line.
                                IrsaliyeKalemiKaydet(kalem, dokuman, di, tip, mt, conn, serino + evr);
                                SiparisKapatKalemDuzenle(kalem, dokuman, di, tip, mt, conn);
                            }
                        }
                        if (no)
                            IrsaliyeNoUpdate(kullaniciBazinda, int.Parse(evr), mt, conn);
                        // Checks once, with the full Tip and the new irsaliye id, after every line
                        // and the counter update.
                        SiparisKalemleriKontrol(dokuman.Tip, di, mt, conn);
                        mt.Commit();
                        return null;
                    }
                }
                catch (Exception e)
                {
                    try
                    {
                        mt.Rollback();
                        return "\n-Sipariş kapatılamadı. \n Nedeni :" + e.Message;
                    }
                    catch
                    {
                        return "\n-Sipariş kapatılamadı. \n Nedeni :" + e.Message;
                    }
                }
                finally
                {
                    conn.Close();
                }
            }

        }

        /// <summary>
        /// Recomputes one order line's delivered quantity (Teslim) and remaining quantity (Kalan)
        /// from the movements recorded so far. The full document type picks the formula, and
        /// kalem.SiparisKalemId is used as the order line id.
        /// </summary>
        public static void SiparisKapatKalemDuzenle(DokumanRow kalem, Dokuman d, int fatOrIrsId, string tip, MySqlTransaction tr, MySqlConnection conn)
        {
            #region Sipariş Faturası
            // For SF and AF, Teslim is recomputed from the stokhareket rows of this order line
            // whose KaynakModul is FATURA or IRSALIYE and whose HareketTipi is S or SM. Each row
            // counts GirenMiktar when positive, otherwise CikanMiktar. Kalan is the ordered
            // quantity, chosen the same way, minus that sum. For example, an order of CikanMiktar
            // 10 with matching rows of 4 and 3 gives Teslim 7 and Kalan 3; with no matching rows,
            // IFNULL gives Teslim 0 and Kalan 10.
            if (d.Tip == "SF" || d.Tip == "AF")
            {
                // The procedure call and the update are one command text, so both run on this
                // transaction, the call first.
                using (var mc = new MySqlCommand(@" call `SetTrgSwc`(-1);

  update `sipariskalemleri` set
  `sipariskalemleri`.`Teslim` =  
    ifnull( (select sum(if(`stokhareket`.`GirenMiktar` > 0, `stokhareket`.`GirenMiktar`, `stokhareket`.`CikanMiktar`) ) from `stokhareket`
       where `stokhareket`.`siparishareketid` = `sipariskalemleri`.`Id` and (`stokhareket`.kaynakmodul='FATURA' or `stokhareket`.kaynakmodul='IRSALIYE')
          and (stokhareket.harekettipi = 'S' or stokhareket.harekettipi = 'SM') ), 0),
       
  `sipariskalemleri`.`Kalan` = if(`sipariskalemleri`.`GirenMiktar` > 0, `sipariskalemleri`.`GirenMiktar`, `sipariskalemleri`.`CikanMiktar`) -
    ifnull( (select sum(if(`stokhareket`.`GirenMiktar` > 0, `stokhareket`.`GirenMiktar`, `stokhareket`.`CikanMiktar`) ) from `stokhareket`
       where `stokhareket`.`siparishareketid` = `sipariskalemleri`.`Id` and (`stokhareket`.kaynakmodul='FATURA' or `stokhareket`.kaynakmodul='IRSALIYE')
          and (stokhareket.harekettipi = 'S' or stokhareket.harekettipi = 'SM') ), 0)

  where
    `sipariskalemleri`.`Id` = @sipkalemid;", conn))
                {
                    mc.Transaction = tr;
                    // The order line id comes from the document line, not from fatOrIrsId.
                    MySql.AddParameter(mc, "sipkalemid", kalem.SiparisKalemId);
                    mc.ExecuteNonQuery();
                }
            }
            #endregion

            #region Sipariş İrsaliyesi
            // For SI and AI, Teslim sums every irsaliyekalemleri row linked to the order line,
            // plus the FATURA or IRSALIYE stokhareket rows with HareketTipi S or SM and no
            // IrsaliyeStokHareketID. A second statement then takes Kalan from the Teslim just
            // written. For example, irsaliye lines of 6 and an unlinked invoice movement of 2
            // against an order of 10 give Teslim 8 and Kalan 2. Any other Tip changes nothing.
            if (d.Tip == "SI" || d.Tip == "AI")
            {
                using (var mc = new MySqlCommand(@" call settrgswc(-1);

update sipariskalemleri set 
sipariskalemleri.teslim = 
  ifnull( (select sum( if(stokhareket.girenmiktar > 0, stokhareket.girenmiktar, stokhareket.cikanmiktar) ) from `irsaliyekalemleri` as stokhareket where stokhareket.siparishareketid = sipariskalemleri.id), 0) +
  ifnull( (select sum( if(stokhareket.girenmiktar > 0, stokhareket.girenmiktar, stokhareket.cikanmiktar) ) from stokhareket where stokhareket.siparishareketid = sipariskalemleri.id
     and isnull(`stokhareket`.`IrsaliyeStokHareketID`) and (`stokhareket`.kaynakmodul='FATURA' or `stokhareket`.kaynakmodul='IRSALIYE') and (stokhareket.harekettipi = 'S' or stokhareket.harekettipi = 'SM') ), 0)
where sipariskalemleri.id = @sipkalemid;

update sipariskalemleri set 
  sipariskalemleri.kalan = if(sipariskalemleri.girenmiktar > 0, sipariskalemleri.girenmiktar, sipariskalemleri.cikanmiktar) - sipariskalemleri.teslim
where sipariskalemleri.id = @sipkalemid;", conn))
                    {
                        mc.Transaction = tr;
                        MySql.AddParameter(mc, "sipkalemid", kalem.SiparisKalemId);
                        mc.ExecuteNonQuery();
                    }
            }
            #endregion

        }

        /// <summary>
        /// Calls SIPARISKALEMLERIKONTROL with the new document id and 'F' for SF or AF, or 'I' for
        /// SI or AI; any other type calls nothing. It runs on the caller's transaction, and each
        /// order-closing method calls it once, after all its lines.
        /// </summary>
        public static void SiparisKalemleriKontrol(string tip, int fatOrIrsId, MySqlTransaction tr, MySqlConnection conn)
        {
            #region Sipariş Faturası
            if (tip == "SF" || tip == "AF")
            {
                using (var mc = new MySqlCommand(@"CALL SIPARISKALEMLERIKONTROL(@faturaid,'F');
", conn))
                {
                    mc.Transaction = tr;
                    MySql.AddParameter(mc, "faturaid", fatOrIrsId);
                    mc.ExecuteNonQuery();
                }
            }
            #endregion

            #region Sipariş İrsaliyesi
            else if (tip == "SI" || tip == "AI")
            {
                using (var mc = new MySqlCommand(@"CALL SIPARISKALEMLERIKONTROL(@faturaid,'I');
", conn))
                {
                    mc.Transaction = tr;
                    MySql.AddParameter(mc, "faturaid", fatOrIrsId);
                    mc.ExecuteNonQuery();
                }
            }
            #endregion
        }

        #endregion
    }
}
