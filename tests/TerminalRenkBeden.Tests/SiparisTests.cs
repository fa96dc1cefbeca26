using System;
using System.IO;
using System.Linq;
using MySql.Data.MySqlClient;
using TerminalRenkBeden.Entities;
using TerminalRenkBeden.Forms;
using Xunit;

namespace TerminalRenkBeden.Tests
{
    /// <summary>
    /// Sipariş kapama (order picked from the ERP, closed by an invoice or a waybill) and Fatura
    /// Kontrol (an invoice's "barkod;miktar" file checked against scans).
    /// </summary>
    public class SiparisTests
    {
        // ---- Sipariş kapama ----

        private static object Erp(string sql, params object[] ad_deger)
        {
            using (var conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                conn.Open();
                using (var cmd = new MySqlCommand(sql, conn))
                {
                    for (int i = 0; i < ad_deger.Length; i += 2)
                        cmd.Parameters.AddWithValue((string)ad_deger[i], ad_deger[i + 1]);
                    return cmd.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// An open order of the first customer dated now, one line per quantity of a stock with a
        /// single barcode (sales orders give out, purchase orders take in); returns its number.
        /// </summary>
        private static string SiparisAc(string tip, params double[] miktarlar)
        {
            string no = "TEST" + DateTime.Now.Ticks % 1000000000;
            int id = Convert.ToInt32(Erp(@"INSERT INTO siparis (cariid, hesapkodu, unvan, siparistarihi, siparisno, geneltoplam,
                    subekodu, dovizkodu, kur, kdvdahil, vadegun, recstatus, kapali, tip)
                SELECT id, hesapkodu, unvan, NOW(), @no, 0, @sube, 'TL', 1, 'H', 0, 'OK', 'H', @tip FROM cari ORDER BY id LIMIT 1;
                SELECT last_insert_id();", "no", no, "sube", Program.Kullanici.Sube, "tip", tip));
            foreach (double m in miktarlar)
                Erp(@"INSERT INTO sipariskalemleri (siparisid, stokid, kodu, cinsi, birim, carpan, depokodu, dovizkodu, kur,
                        dovizfiyat, doviztutar, girenmiktar, cikanmiktar, teslim, kalan)
                    SELECT @id, id, kodu, cinsi, 'ADET', 1, @depo, 'TL', 1, 10, 10 * @m, @giren, @cikan, 0, @m FROM stok
                    WHERE id = (SELECT stokid FROM stokbarkodlari GROUP BY stokid HAVING COUNT(*) = 1 ORDER BY stokid LIMIT 1)",
                    "id", id, "depo", Program.Kullanici.Depo, "m", m, "giren", tip == "V" ? m : 0, "cikan", tip == "A" ? m : 0);
            return no;
        }

        /// <summary>
        /// The order as FrmSiparisSuz hands it on: from the open-order list, with its open lines.
        /// </summary>
        private static Siparis SiparisGetir(string tip, string no)
        {
            Siparis s = DrarizaDal.SiparisListesi(DateTime.Today, DateTime.Today, null, tip).SingleOrDefault(m => m.SiparisNo == no);
            return s == null ? null : DrarizaDal.SiparisKalemleri(s);
        }

        /// <summary>
        /// Closes the order as FrmFlexi's order mode does: a document of the chosen code filled
        /// from the order, its lines carrying the order line ids.
        /// </summary>
        private static string Kapat(string kod, Siparis s)
        {
            var d = new Dokuman
            {
                Tip = kod, Tarih = DateTime.Now, VadeTarihi = DateTime.Now, EvrakSeriNo = "T", EvrakNo = s.SiparisNo,
                Cari = s.Cari, SubeKodu = s.SubeKodu, DepoKodu = Program.Kullanici.Depo, DovizKodu = s.DovizKodu,
                Kur = s.Kur, KdvDahil = s.KdvDahil, SiparisId = s.Id, SiparisTip = s.Tip, Kalemler = s.Kalemler
            };
            return kod.EndsWith("F") ? ExportDal.SiparisKapatFatura(d, false, s) : ExportDal.SiparisKapatIrsaliye(d, false, s);
        }

        [Theory]
        [InlineData("A", "SF")]
        [InlineData("V", "AI")]
        public void SiparisKapama_FaturaVeyaIrsaliyeyleKapanir(string tip, string kod)
        {
            TestDb.GirisYapilmis();
            string no = SiparisAc(tip, 2, 3);
            Siparis s = SiparisGetir(tip, no);
            Assert.Equal(2, s.Kalemler.Count);

            Assert.Null(Kapat(kod, s));

            Assert.Equal(0m, Convert.ToDecimal(Erp("SELECT SUM(kalan) FROM sipariskalemleri WHERE siparisid = @id", "id", s.Id)));
            Assert.Equal(5m, Convert.ToDecimal(Erp("SELECT SUM(teslim) FROM sipariskalemleri WHERE siparisid = @id", "id", s.Id)));
            Assert.Equal("E", Erp("SELECT kapali FROM siparis WHERE id = @id", "id", s.Id));
            Assert.Null(SiparisGetir(tip, no));
        }

        [Fact]
        public void SiparisKapama_KismiTeslimSiparisiAcikBirakir()
        {
            TestDb.GirisYapilmis();
            string no = SiparisAc("A", 2, 3);
            Siparis s = SiparisGetir("A", no);
            s.Kalemler[1].Miktar = 1;
            Assert.Null(Kapat("SF", s));

            // Only the line with something left stays open, with what is left.
            s = SiparisGetir("A", no);
            Assert.Equal(2, s.Kalemler.Single().Miktar);
            Assert.Equal("H", Erp("SELECT kapali FROM siparis WHERE id = @id", "id", s.Id));

            // A waybill delivers the rest: earlier invoice deliveries still count.
            Assert.Null(Kapat("SI", s));
            Assert.Equal(3m, Convert.ToDecimal(Erp("SELECT teslim FROM sipariskalemleri WHERE id = @id", "id", s.Kalemler[0].SiparisKalemId)));
            Assert.Equal("E", Erp("SELECT kapali FROM siparis WHERE id = @id", "id", s.Id));
        }

        [Fact]
        public void SiparisKapama_KalemsizBelgeHicbirSeyYazmaz()
        {
            TestDb.GirisYapilmis();
            Siparis s = SiparisGetir("A", SiparisAc("A", 2));
            s.Kalemler.Clear();

            Assert.Contains("Sipariş kapatılamadı", Kapat("SF", s));
            Assert.Equal(0L, Convert.ToInt64(Erp("SELECT COUNT(*) FROM fatura WHERE faturano = @no", "no", s.SiparisNo)));
            Assert.NotNull(SiparisGetir("A", s.SiparisNo));
        }

        // ---- Fatura Kontrol ----

        private static string Dosya(params string[] satirlar)
        {
            string dosya = Path.Combine(Path.GetTempPath(), "faturakontrol-test.csv");
            File.WriteAllLines(dosya, satirlar);
            return dosya;
        }

        [Fact]
        public void FaturaKontrol_CsvOkutmalarlaKarsilastirilir()
        {
            TestDb.Yeni();
            TestDb.Scalar("INSERT INTO stoklar (Id, Kodu, BarkodKodu, Cinsi) VALUES (1, 'STK-1', '8690001', 'Gömlek')");

            using (var f = new FrmFaturaKontrol(Dosya("8690001;2", "8690002;1")))
            {
                FaturaKontrolKalem kalem = f.Okut("8690001", 1);
                Assert.Equal("Gömlek", kalem.StokCinsi);
                Assert.Equal(1, kalem.Eksik);

                f.Okut("8690001", 2);
                Assert.Equal(0, kalem.Eksik);
                Assert.Equal(1, kalem.Fazla);

                Assert.Null(f.Okut("8690099", 1));
            }
        }

        [Fact]
        public void FaturaKontrol_DosyaKurallari()
        {
            TestDb.Yeni();

            // A barcode given twice is one line; comma or point decimals; blank lines skipped;
            // a barcode unknown to the local stock keeps an empty name.
            var kalemler = FrmFaturaKontrol.KalemleriOku(Dosya("8690003;1,5", "", "8690003;2.5"));
            Assert.Equal(4, kalemler.Single().Miktar);
            Assert.Equal("", kalemler[0].StokCinsi);

            // A line that is not "barkod;miktar" names its line number.
            var ex = Assert.Throws<Exception>(() => FrmFaturaKontrol.KalemleriOku(Dosya("8690003;1", "8690004")));
            Assert.Contains("2. satır", ex.Message);
        }
    }
}
