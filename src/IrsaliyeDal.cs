/*
 * Turns a list of delivered products into a dispatch note (irsaliye) with its line items, all
 * written to MySQL inside one transaction. UrunTeslimEt gets a series and number, then runs helper
 * steps in a fixed order: read defaults from database functions, fill customer and contract
 * addresses, build items from stock movement rows, insert the header, insert the items, write the
 * link tables, update shipment slip lines and call a stored procedure. The single Irsaliye object
 * is the shared state. Each step reads fields that earlier steps set, so the order matters. Any
 * exception rolls the transaction back and is rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;
using System.Linq;
using System.Windows.Forms;
using TerminalRenkBeden.Entities;
using TerminalRenkBeden.Enums;
using TerminalRenkBeden.Helpers;


namespace TerminalRenkBeden
{
    public static class IrsaliyeDal
    {
        /// <summary>
        /// Entry point. First() throws on an empty list before any database work starts. Customer,
        /// contract and rate date come from the first element only, so all elements are treated as
        /// one customer's delivery.
        /// </summary>
        public static void UrunTeslimEt(List<UrunTeslim> urunListe)
        {
            var ilk = urunListe.First();
            var irsaliye = new Irsaliye();
            // Runs before the connection and transaction below exist, so this lookup is not
            // covered by the rollback. String1 becomes the series and String2 the number.
            var irsSayac = Drariza.SonIrsaliyeNo(Dal.DrarizaConnString, Program.Kullanici.Kodu);
            irsaliye.SeriNo = irsSayac.String1;
            irsaliye.IrsaliyeNo = irsSayac.String2;
            irsaliye.KdvDahil = Drariza.GetAppVar(Dal.DrarizaConnString, "genel", "defaultkdvdahilharic");
            irsaliye.Tarih = DateTime.Now;
            irsaliye.RumuzKodu = Program.Kullanici.Kodu;
            // An empty or null setting falls back to "H". The item pricing branches compare
            // against "H" and "D", so this value must be set before IrsaliyeKalemleriniDoldur
            // runs.
            if (string.IsNullOrEmpty(irsaliye.KdvDahil)) irsaliye.KdvDahil = "H";

            using (MySqlConnection cnn = new MySqlConnection(Dal.DrarizaConnString))
            {
                try
                {
                    cnn.Open();
                    using (MySqlTransaction tr = cnn.BeginTransaction())
                    {
                        try
                        {
                            // The rate date is the first product's Tarih when it has a value,
                            // otherwise now. It is only bound to @tarih for GETKURFUNC.
                            IrsaliyeSabitleriniDoldur(tr, irsaliye, ilk.Tarih.HasValue ? ilk.Tarih.Value : DateTime.Now);
                            MusteriBilgileriniDoldur(tr, irsaliye, ilk.MusteriId, ilk.SozlesmeId);
                            // Must follow the two calls above. Item building reads the header's
                            // KdvDahil, DovizKodu, Kur, DepoKodu, Unvan and the integration flags
                            // that those calls fill in.
                            IrsaliyeKalemleriniDoldur(tr, urunListe, irsaliye);
                            // Sets irsaliye.Id from last_insert_id. Every later step writes that
                            // Id into its rows.
                            IrsaliyeTablosunaKaydet(tr, irsaliye);
                            // Sets each kalem.Id. The contract link tables on the next two lines
                            // store those ids, so they must run after this call.
                            IrsaliyeKalemleriTablosunaKaydet(tr, irsaliye);
                            SozlesmeIrsaliyeKalemTablosunaKaydet(tr, irsaliye);
                            SozlesmeFaturaKalemleriTablosunaKaydet(tr, irsaliye);
                            SevkFisiBagTablosunaKaydet(tr, irsaliye);
                            // The stored procedure runs last, inside the same transaction, so it
                            // sees every row inserted above.
                            Tamamla(tr, irsaliye.Id);
                            tr.Commit();
                        }
                        catch (Exception)
                        {
                            // Undoes every insert and update made through this transaction. The
                            // bare throw rethrows the same exception with its original stack
                            // trace.
                            tr.Rollback();
                            throw;
                        }
                    }
                }
                finally
                {
                    // Runs whether or not an exception escapes. The using block would also dispose
                    // the connection.
                    cnn.Close();
                }
            }
        }

        /// <summary>
        /// Reads tax rates, cash, depot and branch codes, currency, exchange rate, integration
        /// flags and special code in one query built from server-side functions. The user's cash
        /// code is used unless it is null or empty; in that case the invoice default cash code is
        /// used. A SELECT without FROM yields exactly one row, so the if below reads it once. The
        /// rate is computed for the given date using the default currency code.
        /// </summary>
        private static void IrsaliyeSabitleriniDoldur(MySqlTransaction tr, Irsaliye irsaliye, DateTime tarih)
        {
            using (var cmd = new MySqlCommand(@"
                            SELECT 
                            -- GETRUMUZKODUFUNC() rumuzkodu,
                            GETMYSANTOSVARFUNC('GENEL','KDV1') kdv1,
                            GETMYSANTOSVARFUNC('GENEL','KDV2') kdv2,
                            GETMYSANTOSVARFUNC('GENEL','KDV3') kdv3,
                            GETMYSANTOSVARFUNC('GENEL','KDV4') kdv4,
                            GETMYSANTOSVARFUNC('GENEL','KDV5') kdv5,
                            IF(IFNULL(GETRUMUZVARFUNC('KASA','KASAKODU',@rumuzkodu),'') = '',GETMYSANTOSVARFUNC('fatura','faturakasakodu'),GETRUMUZVARFUNC('KASA','KASAKODU',@rumuzkodu)) kasakodu, 
                            GETRUMUZVARFUNC('DEPO','DEPOKODU',@rumuzkodu) depokodu, 
                            GETSUBEKODUFUNC() subekodu, 
                            GETMYSANTOSVARFUNC('genel','DefaultDovizKodu') dovizkodu,
                            GETKURFUNC(GETMYSANTOSVARFUNC('genel','DefaultDovizKodu'),@tarih) kur,
                            GETRUMUZVARFUNC('FATURA','FATURAMUHASEBEENTEGRASYONU',@rumuzkodu) muhasebeentegreedildi,
                            GETRUMUZVARFUNC('FATURA','FATURASTOKENTEGRASYONU',@rumuzkodu) stokentegreedildi,
                            GETRUMUZVARFUNC('FATURA','FATURACARIENTEGRASYONU',@rumuzkodu) carientegreedildi,
                            GETMYSANTOSVARFUNC('muhasebe','DefaultEntegrasyon') entegrekodu,
                            GETRUMUZVARFUNC('IRSALIYE','OZELKOD',@rumuzkodu) ozelkod", tr.Connection))
            {
                // Without this assignment the command would not join the open transaction.
                cmd.Transaction = tr;
                cmd.AddParameter("rumuzkodu", Program.Kullanici.Kodu);
                cmd.AddParameter("tarih", tarih);
                using (MySqlDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.Read())
                    {
                        irsaliye.Kdv1 = rdr.ReadDecimal("kdv1");
                        irsaliye.Kdv2 = rdr.ReadDecimal("kdv2");
                        irsaliye.Kdv3 = rdr.ReadDecimal("kdv3");
                        irsaliye.Kdv4 = rdr.ReadDecimal("kdv4");
                        irsaliye.Kdv5 = rdr.ReadDecimal("kdv5");
                        irsaliye.KasaKodu = rdr.ReadString("kasakodu");
                        irsaliye.DepoKodu = rdr.ReadString("depokodu");
                        irsaliye.SubeKodu = rdr.ReadString("subekodu");
                        irsaliye.DovizKodu = rdr.ReadString("dovizkodu");
                        irsaliye.Kur = rdr.ReadDecimal("kur", true, 1);
                        irsaliye.MuhasebeEntegreEdildi = rdr.ReadString("muhasebeentegreedildi");
                        irsaliye.StokEntegreEdildi = rdr.ReadString("stokentegreedildi");
                        irsaliye.CariEntegreEdildi = rdr.ReadString("carientegreedildi");
                        irsaliye.EntegreKodu = rdr.ReadString("entegrekodu");
                        irsaliye.OzelKod = rdr.ReadString("ozelkod");
                    }
                }
            }
        }

        /// <summary>
        /// Inserts the header row with fixed type 'S', source module 'SOZLESME', and closed and
        /// printed flags set to 'H'. The same Tarih fills the document, due and shipment dates and
        /// the edit time. The INSERT and SELECT run as two statements in one command. The INSERT
        /// returns no result set, so ExecuteScalar returns the SELECT's value. last_insert_id is
        /// tracked per connection, so inserts made by other connections do not change it.
        /// </summary>
        private static void IrsaliyeTablosunaKaydet(MySqlTransaction tr, Irsaliye irsaliye)
        {

            using (var cmd = new MySqlCommand(@"
                            INSERT INTO irsaliye SET 
                            tip = 'S',
                            kaynakmodul='SOZLESME',
                            kapali = 'H', 
                            yazdirildi = 'H', 
                            serino = @serino, 
                            irsaliyeno = @irsaliyeno, 
                            irsaliyetarihi = @tarih, 
                            vadetarihi = @tarih,
                            sevktarihi = @tarih, 
                            duzenlenmesaati = @saat, 
                            kdvdahil = @kdvdahil, 
                            kdv1 = @kdv1,
                            kdv2 = @kdv2,
                            kdv3 = @kdv3,
                            kdv4 = @kdv4,
                            kdv5 = @kdv5,
                            kasakodu = @kasakodu, 
                            depokodu = @depokodu, 
                            subekodu = @subekodu, 
                            rumuzkodu = @rumuzkodu, 
                            dovizkodu = @dovizkodu,
                            kur = @kur,
                            muhasebeentegreedildi=@muhasebeentegre,
                            stokentegreedildi=@stokentegre,
                            carientegreedildi=@carientegre,
                            entegrekodu=@entegrekodu,
                            ozelkod = @ozelkod,
                            
                            musteriid=@musteriid,
                            unvan = @unvan,
                            vergidairesi = @vergidairesi,
                            vergihesapno = @vergino,
                            adres1 = @adres1,
                            adres2 = @adres2,
                            ilce = @ilce,
                            sehir = @sehir,
                            postakodu = @postakodu,
                            sevkAdres1 = @sevkadres1,
                            sevkAdres2 = @sevkadres2,   
                            sevkilce = @sevkilce,
                            sevksehir = @sevksehir,
                            sevkpostakodu = @sevkpostakodu,

                            tutar = @tutar,
                            iskonto1 = @iskontotutari,      
                            kalemiskonto = @iskontotutari,
                            aratoplam = @aratoplam,
                            kdv1toplam = @kdv1toplam,
                            kdv2toplam = @kdv2toplam,
                            kdv3toplam = @kdv3toplam,
                            kdv4toplam = @kdv4toplam,
                            kdv5toplam = @kdv5toplam,
                            toplamkdv = @toplamkdv,
                            geneltoplam = @geneltoplam,
                            dtutar = @dtutar,
                            diskonto1 = @diskontotutari,
                            dkalemiskonto = @diskontotutari,
                            daratoplam = @daratoplam,
                            dkdv1toplam = @dkdv1toplam,
                            dkdv2toplam = @dkdv2toplam,
                            dkdv3toplam = @dkdv3toplam,
                            dkdv4toplam = @dkdv4toplam,
                            dkdv5toplam = @dkdv5toplam,
                            dtoplamkdv = @dtoplamkdv,
                            dgeneltoplam = @dgeneltoplam;

                            select last_insert_id();", tr.Connection))
            {
                cmd.Transaction = tr;
                cmd.AddParameter("serino", irsaliye.SeriNo);
                cmd.AddParameter("irsaliyeno", irsaliye.IrsaliyeNo);
                cmd.AddParameter("tarih", irsaliye.Tarih);
                cmd.AddParameter("saat", irsaliye.Tarih);
                cmd.AddParameter("kdvdahil", irsaliye.KdvDahil);
                cmd.AddParameter("kdv1", irsaliye.Kdv1);
                cmd.AddParameter("kdv2", irsaliye.Kdv2);
                cmd.AddParameter("kdv3", irsaliye.Kdv3);
                cmd.AddParameter("kdv4", irsaliye.Kdv4);
                cmd.AddParameter("kdv5", irsaliye.Kdv5);
                cmd.AddParameter("kasakodu", irsaliye.KasaKodu);
                cmd.AddParameter("depokodu", irsaliye.DepoKodu);
                cmd.AddParameter("subekodu", irsaliye.SubeKodu);
                cmd.AddParameter("rumuzkodu", irsaliye.RumuzKodu);
                cmd.AddParameter("dovizkodu", irsaliye.DovizKodu);
                cmd.AddParameter("kur", irsaliye.Kur);
                cmd.AddParameter("muhasebeentegre", irsaliye.MuhasebeEntegreEdildi);
                cmd.AddParameter("stokentegre", irsaliye.StokEntegreEdildi);
                cmd.AddParameter("carientegre", irsaliye.CariEntegreEdildi);
                cmd.AddParameter("entegrekodu", irsaliye.EntegreKodu);
                cmd.AddParameter("ozelkod", irsaliye.OzelKod);

                cmd.AddParameter("musteriid", irsaliye.MusteriId);
                cmd.AddParameter("unvan", irsaliye.Unvan);
                cmd.AddParameter("vergidairesi", irsaliye.VergiDairesi);
                cmd.AddParameter("vergino", irsaliye.VergiNo);
                cmd.AddParameter("adres1", irsaliye.Adres1);
                cmd.AddParameter("adres2", irsaliye.Adres2);
                cmd.AddParameter("ilce", irsaliye.Ilce);
                cmd.AddParameter("sehir", irsaliye.Sehir);
                cmd.AddParameter("postakodu", irsaliye.PostaKodu);
                cmd.AddParameter("sevkadres1", irsaliye.SevkAdres1);
                cmd.AddParameter("sevkadres2", irsaliye.SevkAdres2);
                cmd.AddParameter("sevkilce", irsaliye.SevkIlce);
                cmd.AddParameter("sevksehir", irsaliye.SevkSehir);
                cmd.AddParameter("sevkpostakodu", irsaliye.SevkPostaKodu);

                cmd.AddParameter("tutar", irsaliye.Tutar);
                cmd.AddParameter("iskontooran", irsaliye.IskontoOrani);
                // This one value is bound to both the iskonto1 and kalemiskonto columns.
                cmd.AddParameter("iskontotutari", irsaliye.IskontoTutar);
                cmd.AddParameter("aratoplam", irsaliye.AraToplam);
                cmd.AddParameter("kdv1toplam", irsaliye.Kdv1Tutar);
                cmd.AddParameter("kdv2toplam", irsaliye.Kdv2Tutar);
                cmd.AddParameter("kdv3toplam", irsaliye.Kdv3Tutar);
                cmd.AddParameter("kdv4toplam", irsaliye.Kdv4Tutar);
                cmd.AddParameter("kdv5toplam", irsaliye.Kdv5Tutar);
                cmd.AddParameter("toplamkdv", irsaliye.KdvTutar);
                cmd.AddParameter("geneltoplam", irsaliye.GenelToplam);
                cmd.AddParameter("dtutar", irsaliye.DovizTutar);
                cmd.AddParameter("diskontotutari", irsaliye.DovizIskontoTutar);
                cmd.AddParameter("daratoplam", irsaliye.DovizAraToplam);
                cmd.AddParameter("dkdv1toplam", irsaliye.DovizKdv1Tutar);
                cmd.AddParameter("dkdv2toplam", irsaliye.DovizKdv2Tutar);
                cmd.AddParameter("dkdv3toplam", irsaliye.DovizKdv3Tutar);
                cmd.AddParameter("dkdv4toplam", irsaliye.DovizKdv4Tutar);
                cmd.AddParameter("dkdv5toplam", irsaliye.DovizKdv5Tutar);
                cmd.AddParameter("dtoplamkdv", irsaliye.DovizKdvTutar);
                cmd.AddParameter("dgeneltoplam", irsaliye.DovizGenelToplam);

                // last_insert_id comes back as an unsigned 64-bit number; it is narrowed to int
                // here.
                irsaliye.Id = Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// Fills customer identity and addresses from the customer row, then lets the contract's
        /// e-commerce detail row override them. On the header, only MusteriId is set, and only when
        /// a customer row is found. If no row matches, the customer fields keep whatever values
        /// they had.
        /// </summary>
        private static void MusteriBilgileriniDoldur(MySqlTransaction tr, Irsaliye irsaliye, int musteriId, int sozlesmeId)
        {
            var cnn = tr.Connection;
            using (var cmd = new MySqlCommand("Select * from kredimusterileri where id = @id", cnn))
            {
                cmd.Transaction = tr;
                cmd.AddParameter("id", musteriId);
                using (var rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        irsaliye.MusteriId = musteriId;
                        irsaliye.Unvan = rdr.ReadString("unvan");
                        string vergidairesi = rdr.ReadString("vergidairesi");
                        string kimlikno = rdr.ReadString("kimlikno");
                        string vergihesapno = rdr.ReadString("vergihesapno");
                        // The tax account number wins over the identity number. If both are blank
                        // after trimming, VergiNo is left unchanged.
                        if (!string.IsNullOrEmpty(vergihesapno.Trim())) irsaliye.VergiNo = vergihesapno;
                        else if (!string.IsNullOrEmpty(kimlikno.Trim())) irsaliye.VergiNo = kimlikno;
                        // A blank tax office is replaced by the configured fallback setting's
                        // value.
                        irsaliye.VergiDairesi = string.IsNullOrEmpty(vergidairesi.Trim()) ? Drariza.GetAppVar(Dal.DrarizaConnString, "FATURA", "VergiDairesi Bossa Yaz") : vergidairesi;
                        if (Drariza.GetAppVar(Dal.DrarizaConnString, "pesin/taksitli satis", "faturaadresi") == "I")
                        {
                            irsaliye.Adres1 = rdr.ReadString("issemt") + " " + rdr.ReadString("ismahalle") + " " + rdr.ReadString("isadres1");
                            irsaliye.Adres2 = rdr.ReadString("isadres2");
                            irsaliye.Ilce = rdr.ReadString("isilce");
                            irsaliye.Sehir = rdr.ReadString("issehir");
                            irsaliye.PostaKodu = rdr.ReadString("ispostakodu");
                        }
                        else
                        {
                            irsaliye.Adres1 = rdr.ReadString("evsemt") + " " + rdr.ReadString("evmahalle") + " " + rdr.ReadString("evadres1");
                            irsaliye.Adres2 = rdr.ReadString("evadres2");
                            irsaliye.Ilce = rdr.ReadString("evilce");
                            irsaliye.Sehir = rdr.ReadString("evsehir");
                            irsaliye.PostaKodu = rdr.ReadString("evpostakodu");
                        }
                        // The same rule, under its own setting, chooses the delivery address.
                        // Billing and delivery can therefore come from different sources.
                        if (Drariza.GetAppVar(Dal.DrarizaConnString, "pesin/taksitli satis", "faturateslimatadresi") == "I")
                        {
                            irsaliye.SevkAdres1 = rdr.ReadString("issemt") + " " + rdr.ReadString("ismahalle") + " " + rdr.ReadString("isadres1");
                            irsaliye.SevkAdres2 = rdr.ReadString("isadres2");
                            irsaliye.SevkIlce = rdr.ReadString("isilce");
                            irsaliye.SevkSehir = rdr.ReadString("issehir");
                            irsaliye.SevkPostaKodu = rdr.ReadString("ispostakodu");
                        }
                        else
                        {
                            irsaliye.SevkAdres1 = rdr.ReadString("evsemt") + " " + rdr.ReadString("evmahalle") + " " + rdr.ReadString("evadres1");
                            irsaliye.SevkAdres2 = rdr.ReadString("evadres2");
                            irsaliye.SevkIlce = rdr.ReadString("evilce");
                            irsaliye.SevkSehir = rdr.ReadString("evsehir");
                            irsaliye.SevkPostaKodu = rdr.ReadString("evpostakodu");
                        }
                    }
                }
            }
            // Runs only after the first reader is closed by its using block, because a MySQL
            // connection serves one open reader at a time. Only the first detail row is used.
            using (var cmd = new MySqlCommand("select * from sozlesmeeticaretdetay where sozlesmeid = @sozlesmeid", cnn))
            {
                cmd.AddParameter("sozlesmeid", sozlesmeId);
                using (var rdr = cmd.ExecuteReader())
                {
                    if (rdr.Read())
                    {
                        string faturaunvan = rdr.ReadString("faturaunvan");
                        string teslimatadres1 = rdr.ReadString("teslimatadres1");
                        // A non-empty invoice title replaces the billing address, tax office and
                        // tax number, even if those detail columns are empty. Unvan and PostaKodu
                        // keep the customer's values.
                        if (!string.IsNullOrEmpty(faturaunvan))
                        {
                            string faturasemt = rdr.ReadString("faturasemt");
                            string faturamahalle = rdr.ReadString("faturamahalle");
                            string faturaadres1 = rdr.ReadString("faturaadres1");
                            irsaliye.Adres1 = faturasemt + " " + faturamahalle + " " + faturaadres1;
                            irsaliye.Adres2 = rdr.ReadString("faturaadres2");
                            irsaliye.Ilce = rdr.ReadString("faturailce");
                            irsaliye.Sehir = rdr.ReadString("faturasehir");
                            irsaliye.VergiDairesi = rdr.ReadString("faturavergidairesi");
                            irsaliye.VergiNo = rdr.ReadString("faturavergino");
                        }
                        if (!string.IsNullOrEmpty(teslimatadres1))
                        {
                            string teslimatsemt = rdr.ReadString("teslimatsemt");
                            string teslimatmahalle = rdr.ReadString("teslimatmahalle");
                            irsaliye.SevkAdres1 = teslimatsemt + " " + teslimatmahalle + " " + teslimatadres1;
                            irsaliye.SevkAdres2 = rdr.ReadString("teslimatadres2");
                            irsaliye.SevkIlce = rdr.ReadString("teslimatilce");
                            irsaliye.SevkSehir = rdr.ReadString("teslimatsehir");
                            irsaliye.SevkTeslimAlan = rdr.ReadString("teslimatunvan");
                            irsaliye.SevkTelefon = rdr.ReadString("teslimattelefon");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Writes one row per item linking the new item id, the contract item id, the contract,
        /// customer and stock. The shipped amount is in base units: 3 delivered at Carpan 12 gives
        /// 36.
        /// </summary>
        private static void SozlesmeFaturaKalemleriTablosunaKaydet(MySqlTransaction tr, Irsaliye irsaliye)
        {
            foreach (var kalem in irsaliye.Kalemler)
            {
                using (var cmd = new MySqlCommand(@"INSERT INTO sozlesmefaturakalemleri SET
                        irskalemid =@irsaliyekalemid, 
                        sozkalemid =@sozlesmekalemid , 
                        sozlesmeid=@sozlesmeid, 
                        musteriid=@musteriid,  
                        sevkedilen=@cikan,
                        stokid=@stokid, 
                        irsaliyeid=@irsaliyeid", tr.Connection))
                {
                    cmd.AddParameter("irsaliyekalemid", kalem.Id);
                    cmd.AddParameter("sozlesmekalemid", kalem.SozlesmeKalemId);
                    cmd.AddParameter("cikan", kalem.SiparisMiktar * kalem.Carpan);
                    cmd.AddParameter("sozlesmeid", kalem.SozlesmeId);
                    cmd.AddParameter("musteriid", kalem.MusteriId);
                    cmd.AddParameter("stokid", kalem.StokId);
                    cmd.AddParameter("irsaliyeid", irsaliye.Id);
                    cmd.Transaction = tr;
                    cmd.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// One row per item records the movement as outgoing only. giren is always 0 and cikan is
        /// the base-unit quantity. PosId and BankaId are null when the source movement held 0.
        /// </summary>
        private static void SozlesmeIrsaliyeKalemTablosunaKaydet(MySqlTransaction tr, Irsaliye irsaliye)
        {
            foreach (var kalem in irsaliye.Kalemler)
            {
                using (var cmd = new MySqlCommand(@"INSERT INTO sozlesmeirsaliyekalem SET
                        irsaliyekalemid =@irsaliyekalemid, 
                        sozlesmekalemid =@sozlesmekalemid , 
                        giren=@giren, 
                        cikan=@cikan, 
                        sozlesmeid=@sozlesmeid, 
                        musteriid=@musteriid, 
                        stokid=@stokid, 
                        irsaliyeid=@irsaliyeid, 
                        posid=@posid, 
                        bankaid=@bankaid", tr.Connection))
                {
                    cmd.AddParameter("irsaliyekalemid", kalem.Id);
                    cmd.AddParameter("sozlesmekalemid", kalem.SozlesmeKalemId);
                    cmd.AddParameter("giren", 0);
                    cmd.AddParameter("cikan", kalem.SiparisMiktar * kalem.Carpan);
                    cmd.AddParameter("sozlesmeid", kalem.SozlesmeId);
                    cmd.AddParameter("musteriid", kalem.MusteriId);
                    cmd.AddParameter("stokid", kalem.StokId);
                    cmd.AddParameter("irsaliyeid", irsaliye.Id);
                    cmd.AddParameter("posid", kalem.PosId);
                    cmd.AddParameter("bankaid", kalem.BankaId);
                    cmd.Transaction = tr;
                    cmd.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// For each item, inserts a link from its shipment slip to the dispatch note. It then marks
        /// that slip line with the IRSALIYE status and a delivery time from
        /// DrarizaDal.ServerTime(). Two items from one slip produce two link rows, each with its
        /// own slip line id.
        /// </summary>
        private static void SevkFisiBagTablosunaKaydet(MySqlTransaction tr, Irsaliye irsaliye)
        {
            foreach (var kalem in irsaliye.Kalemler)
            {
                using (var cmd = new MySqlCommand(@"INSERT INTO sevkfisibag SET
                        fisid =@fisid, 
                        irsaliyeid =@irsaliyeid , 
                        sevkkalemid=@sevkkalemid", tr.Connection))
                {
                    cmd.AddParameter("fisid", kalem.SevkFisId);
                    cmd.AddParameter("irsaliyeid", irsaliye.Id);
                    cmd.AddParameter("sevkkalemid", kalem.SevkKalemId);
                    cmd.Transaction = tr;
                    cmd.ExecuteNonQuery();
                }
                using (var cmd = new MySqlCommand(@"UPDATE sevkiyatfiskalemleri SET
                        durum =@durum,
                        teslimsaati = @teslimsaati
                        where id =@kalemid", tr.Connection))
                {
                    cmd.AddParameter("durum", (int)SevkFisDurumu.IRSALIYE);
                    cmd.AddParameter("teslimsaati", DrarizaDal.ServerTime());
                    cmd.AddParameter("kalemid", kalem.SevkKalemId);
                    cmd.Transaction = tr;
                    cmd.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// Calls the database's post-processing procedure with the new id and a literal 1. Its
        /// effects live in the database and are covered by the same transaction.
        /// </summary>
        private static void Tamamla(MySqlTransaction tr, int irsaliyeId)
        {
            using (var cmd = new MySqlCommand("CALL IrsaliyeAfterPost(@irsaliyeid,1)", tr.Connection))
            {
                cmd.AddParameter("irsaliyeid", irsaliyeId);
                cmd.Transaction = tr;
                cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Inserts one stock movement row per item with fixed types 'IRSALIYE' and 'S'. The item's
        /// Tl-suffixed amounts feed the local columns and the plain amounts feed the DOVIZ columns.
        /// Each new row id is stored in kalem.Id for the link tables written afterwards.
        /// </summary>
        private static void IrsaliyeKalemleriTablosunaKaydet(MySqlTransaction tr, Irsaliye irsaliye)
        {
            foreach (var kalem in irsaliye.Kalemler)
            {
                using (var cmd = new MySqlCommand(@"INSERT INTO irsaliyekalemleri SET
                        Stokid =@stokid, 
                        Kodu =@kodu, 
                        Cinsi =@cinsi, 
                        Tarih =@tarih, 
                        IslemTipi ='IRSALIYE', 
                        Aciklama =@aciklama, 
                        EvrakNo =@evrakno, 
                        BGirenMiktar =@bgirenmiktar, 
                        BCikanMiktar =@bcikanmiktar, 
                        Birim =@birim, 
                        Carpan =@carpan, 
                        GirenMiktar =@girenmiktar, 
                        CikanMiktar =@cikanmiktar, 
                        Fiyat =@fiyat, 
                        Tutar =@tutar, 
                        Iskonto1 =@iskonto1, 
                        IskontoTutari1 =@iskontotutari1, 
                        Kdv =@kdv, 
                        KdvDahil =@kdvdahil, 
                        Toplamiskonto =@toplamiskonto, 
                        AraToplam =@aratoplam, 
                        KdvTutari =@kdvtutari, 
                        GenelToplam =@geneltoplam, 
                        DovizKODU =@dovizkodu, 
                        KUR =@kur, 
                        DOVIZFIYAT =@dovizfiyat, 
                        DOVIZTutar =@doviztutar, 
                        DOVIZIskontoTutari1 =@doviziskontotutari1, 
                        DOVIZToplamiskonto =@doviztoplamiskonto, 
                        DOVIZAraToplam =@dovizaratoplam, 
                        DOVIZKdvTutari =@dovizkdvtutari, 
                        DOVIZGenelToplam =@dovizgeneltoplam, 
                        DepoKodu =@depokodu, 
                        IrsaliyeID =@irsaliyeid, 
                        OzelKod =@ozelkod, 
                        Aciklama1 =@aciklama1, 
                        Aciklama2 =@aciklama2, 
                        Aciklama3 =@aciklama3, 
                        KaynakModul ='IRSALIYE', 
                        Tip ='S', 
                        Saat =@saat, 
                        SubeKodu =@subekodu, 
                        EntegreKodu =@entegrekodu, 
                        musteriid =@musteriid, 
                        RumuzKodu =@rumuzkodu, 
                        HareketTipi =@harekettipi, 
                        renkid =@renkid, 
                        odemetipi=@odemetipi; SELECT last_insert_id()", tr.Connection))
                {
                    cmd.AddParameter("stokid", kalem.StokId);
                    cmd.AddParameter("kodu", kalem.StokKodu);
                    cmd.AddParameter("cinsi", kalem.StokCinsi);
                    cmd.AddParameter("tarih", irsaliye.Tarih);
                    cmd.AddParameter("aciklama", kalem.Aciklama);
                    // The document number is series and number joined with no separator, e.g. "A"
                    // and "000123" give "A000123".
                    cmd.AddParameter("evrakno", irsaliye.SeriNo + irsaliye.IrsaliyeNo);
                    cmd.AddParameter("bgirenmiktar", kalem.GirenMiktar);
                    // The B-prefixed quantity is in the item's own unit. CikanMiktar below is
                    // converted to base units by Carpan, e.g. 4 at Carpan 6 gives 24.
                    cmd.AddParameter("bcikanmiktar", kalem.SiparisMiktar);
                    cmd.AddParameter("girenmiktar", kalem.GirenMiktar);
                    cmd.AddParameter("cikanmiktar", kalem.SiparisMiktar * kalem.Carpan);
                    cmd.AddParameter("birim", kalem.Birim);
                    cmd.AddParameter("carpan", kalem.Carpan);
                    cmd.AddParameter("fiyat", kalem.FiyatTl);
                    cmd.AddParameter("tutar", kalem.TutarTl);
                    cmd.AddParameter("iskonto1", kalem.IskontoOran);
                    cmd.AddParameter("iskontotutari1", kalem.IskontoTutarTl);
                    cmd.AddParameter("kdv", kalem.Kdv);
                    cmd.AddParameter("kdvdahil", kalem.KdvDahil);
                    // The same local discount amount fills both the single-discount and
                    // total-discount columns.
                    cmd.AddParameter("toplamiskonto", kalem.IskontoTutarTl);
                    cmd.AddParameter("aratoplam", kalem.AraToplamTl);
                    cmd.AddParameter("kdvtutari", kalem.KdvTutariTl);
                    cmd.AddParameter("geneltoplam", kalem.GenelToplamTl);
                    cmd.AddParameter("dovizkodu", kalem.DovizKodu);
                    cmd.AddParameter("kur", kalem.Kur);
                    cmd.AddParameter("dovizfiyat", kalem.Fiyat);
                    cmd.AddParameter("doviztutar", kalem.Tutar);
                    cmd.AddParameter("doviziskontotutari1", kalem.IskontoTutar);
                    cmd.AddParameter("doviztoplamiskonto", kalem.IskontoTutar);
                    cmd.AddParameter("dovizaratoplam", kalem.AraToplam);
                    cmd.AddParameter("dovizkdvtutari", kalem.KdvTutari);
                    cmd.AddParameter("dovizgeneltoplam", kalem.GenelToplam);
                    cmd.AddParameter("depokodu", kalem.DepoKodu);
                    cmd.AddParameter("irsaliyeid", irsaliye.Id);
                    cmd.AddParameter("ozelkod", kalem.OzelKod);
                    cmd.AddParameter("aciklama1", kalem.Aciklama1);
                    cmd.AddParameter("aciklama2", kalem.Aciklama2);
                    cmd.AddParameter("aciklama3", kalem.Aciklama3);
                    cmd.AddParameter("saat", irsaliye.Tarih);
                    cmd.AddParameter("subekodu", kalem.SubeKodu);
                    cmd.AddParameter("entegrekodu", irsaliye.EntegreKodu);
                    // Customer comes from the header here, while the contract link tables use each
                    // item's own MusteriId.
                    cmd.AddParameter("musteriid", irsaliye.MusteriId);
                    cmd.AddParameter("rumuzkodu", irsaliye.RumuzKodu);
                    cmd.AddParameter("harekettipi", kalem.HareketTipi);
                    cmd.AddParameter("renkid", kalem.RenkId);
                    cmd.AddParameter("odemetipi", kalem.OdemeTipi);
                    cmd.Transaction = tr;
                    kalem.Id = Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
        }
        /// <summary>
        /// Builds one item per delivered product from the stock movement row whose id is the
        /// product's Id. If no row is found, that product is skipped and no item is created.
        /// Amounts on the source row cover its full quantity (bcikanmiktar). They are scaled to the
        /// delivered Adet and converted between VAT-inclusive and VAT-exclusive forms when the
        /// header and the row differ. Division by a zero source quantity throws and rolls back the
        /// whole delivery.
        /// </summary>
        private static void IrsaliyeKalemleriniDoldur(MySqlTransaction tr, List<UrunTeslim> urunler, Irsaliye irsaliye)
        {
            irsaliye.Kalemler = new List<IrsaliyeKalem>();
            foreach (var urun in urunler)
            {
                using (var cmd = new MySqlCommand("SELECT * from stokhareket where id = @id", tr.Connection))
                {
                    cmd.AddParameter("id", urun.Id);
                    cmd.Transaction = tr;
                    using (var rdr = cmd.ExecuteReader())
                    {
                        if (rdr.Read())
                        {
                            // Renk, bank and POS ids stored as 0 become null. The discount rate is
                            // total discount over amount times 100, e.g. 20 / 200 * 100 = 10, and
                            // it is 0 when the amount is 0. SozlesmeKalemId takes the movement id,
                            // and CikanMiktar keeps the original quantity as the scaling divisor.
                            var k = new IrsaliyeKalem
                            {
                                StokId = rdr.ReadInt("stokid"),
                                RenkId = rdr.ReadInt("renkid") != 0 ? (int?)rdr.ReadInt("renkid") : null,
                                BankaId = rdr.ReadInt("bankaid") != 0 ? (int?)rdr.ReadInt("bankaid") : null,
                                PosId = rdr.ReadInt("posid") != 0 ? (int?)rdr.ReadInt("posid") : null,
                                StokKodu = rdr.ReadString("kodu"),
                                StokCinsi = rdr.ReadString("cinsi"),
                                Aciklama = rdr.ReadString("aciklama"),
                                KdvDahil = rdr.ReadString("kdvdahil"),
                                GirenMiktar = rdr.ReadDecimal("bgirenmiktar"),
                                Aciklama1 = rdr.ReadString("aciklama1"),
                                Aciklama2 = rdr.ReadString("aciklama2"),
                                Aciklama3 = rdr.ReadString("aciklama3"),
                                Birim = rdr.ReadString("birim"),
                                Carpan = rdr.ReadDecimal("carpan"),
                                DovizKodu = rdr.ReadString("dovizkodu"),
                                Kur = rdr.ReadDecimal("kur", true, 1),
                                Kdv = rdr.ReadDecimal("kdv"),
                                OzelKod = rdr.ReadString("ozelkod"),
                                OdemeTipi = rdr.ReadString("odemetipi"),
                                CikanMiktar = rdr.ReadDecimal("bcikanmiktar"),
                                Otv = rdr.ReadDecimal("otv"),
                                SozlesmeId = rdr.ReadInt("sozlesmeid"),
                                MusteriId = rdr.ReadInt("musteriid"),
                                SubeKodu = rdr.ReadString("subekodu"),
                                DepoKodu = rdr.ReadString("depokodu"),
                                IskontoOran = (rdr.ReadDecimal("tutar") == 0) ? 0 : (rdr.ReadDecimal("toplamiskonto") / rdr.ReadDecimal("tutar")) * 100,
                                SiparisMiktar = urun.Adet,
                                SozlesmeKalemId = urun.Id,
                                SevkFisId = urun.SevkFisId,
                                SevkKalemId = urun.SevkKalemId
                            };
                            // When this setting is "E", the header's depot replaces the depot from
                            // the movement row.
                            if (Drariza.GetAppVar(Dal.DrarizaConnString, "PESIN/TAKSITLI SATIS", "Depo Kodunu Faturadan Al") == "E")
                                k.DepoKodu = irsaliye.DepoKodu;
                            // Item currency and rate are overwritten by the header's values, so
                            // the ones read from the row only survive in the initializer. The
                            // description falls back to the customer title when the header has
                            // none.
                            k.Aciklama = !string.IsNullOrEmpty(irsaliye.Aciklama) ? irsaliye.Aciklama : irsaliye.Unvan;
                            k.DovizKodu = irsaliye.DovizKodu;
                            k.Kur = irsaliye.Kur;
                            // Header is VAT-exclusive but the row is inclusive. Example: gross
                            // 1180 for 10 units at Kdv 18, delivering 4, gives GenelToplam 472 and
                            // AraToplam 472 / 1.18 = 400. doviztutar 1180 gives Tutar 400 and
                            // Fiyat 100. The discount is set only when the source had one.
                            if (irsaliye.KdvDahil == "H" && k.KdvDahil == "D")
                            {
                                var birim = rdr.ReadDecimal("dovizbrutgeneltoplam") / k.CikanMiktar;
                                k.GenelToplam = birim * k.SiparisMiktar;
                                k.AraToplam = k.GenelToplam / (1 + (k.Kdv / 100));
                                var tutar = rdr.ReadDecimal("doviztutar") / k.CikanMiktar;
                                tutar = tutar * k.SiparisMiktar;
                                k.Tutar = tutar / (1 + (k.Kdv / 100));
                                k.Fiyat = k.Tutar / k.SiparisMiktar;
                                if (rdr.ReadDecimal("doviztoplamiskonto") > 0) k.IskontoTutar = k.Tutar - k.AraToplam;
                            }
                            else if (irsaliye.KdvDahil == "D" && k.KdvDahil == "H")
                            {
                                decimal birim = rdr.ReadDecimal("dovizbrutgeneltoplam");
                                birim = birim / k.CikanMiktar;
                                birim = birim * k.SiparisMiktar;
                                decimal iskonto = rdr.ReadDecimal("doviztoplamiskonto");
                                k.GenelToplam = birim;
                                k.AraToplam = birim / (1 + (k.Kdv / 100));
                                k.IskontoTutar = iskonto / k.CikanMiktar * k.SiparisMiktar;
                                k.IskontoTutar = k.IskontoTutar * (1 + (k.Kdv * 0.01m));
                                k.Tutar = k.GenelToplam + k.IskontoTutar;
                                k.Fiyat = k.Tutar / k.SiparisMiktar;
                            }
                            else
                            {
                                k.Tutar = rdr.ReadDecimal("doviztutar") / k.CikanMiktar * k.SiparisMiktar;
                                k.Fiyat = rdr.ReadDecimal("dovizfiyat");
                                k.IskontoTutar = rdr.ReadDecimal("doviztoplamiskonto") / k.CikanMiktar * k.SiparisMiktar;
                                k.GenelToplam = rdr.ReadDecimal("dovizbrutgeneltoplam") / k.CikanMiktar * k.SiparisMiktar;
                                k.AraToplam = rdr.ReadDecimal("dovizaratoplam") / k.CikanMiktar * k.SiparisMiktar;
                            }
                            // From here the item carries the header's mode, and that value is
                            // written to its KdvDahil column.
                            k.KdvDahil = irsaliye.KdvDahil;
                            // VAT is the gap between gross and net, e.g. 472 - 400 = 72. A zero or
                            // negative rate forces VAT to 0 and gross equal to net.
                            if (k.Kdv > 0)
                            {
                                k.KdvTutari = k.GenelToplam - k.AraToplam;
                            }
                            else
                            {
                                k.KdvTutari = 0;
                                k.GenelToplam = k.AraToplam;
                            }
                            // "S" when stock integration is "E", plus "M" when accounting
                            // integration is "E". The result is "", "S", "M" or "SM".
                            k.HareketTipi = irsaliye.StokEntegreEdildi == "E" ? "S" : "";
                            if (irsaliye.MuhasebeEntegreEdildi == "E")
                                k.HareketTipi += "M";
                            irsaliye.Kalemler.Add(k);
                        }
                    }
                }
            }
        }
    }
}
