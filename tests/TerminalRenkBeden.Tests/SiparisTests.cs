using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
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

        /// <summary>
        /// An open order of the first customer dated now, one line per quantity of a stock with a
        /// single barcode (sales orders give out, purchase orders take in); returns its number.
        /// </summary>
        private static string SiparisAc(string tip, params double[] miktarlar)
        {
            string no = "TEST" + DateTime.Now.Ticks % 1000000000;
            int id = Convert.ToInt32(TestDb.Erp(@"INSERT INTO siparis (cariid, hesapkodu, unvan, siparistarihi, siparisno, geneltoplam,
                    subekodu, dovizkodu, kur, kdvdahil, vadegun, recstatus, kapali, tip)
                SELECT id, hesapkodu, unvan, NOW(), @p0, 0, @p1, 'TL', 1, 'H', 0, 'OK', 'H', @p2 FROM cari ORDER BY id LIMIT 1;
                SELECT last_insert_id();", no, Program.Kullanici.Sube, tip));
            foreach (double m in miktarlar)
                TestDb.Erp(@"INSERT INTO sipariskalemleri (siparisid, stokid, kodu, cinsi, birim, carpan, depokodu, dovizkodu, kur,
                        dovizfiyat, doviztutar, girenmiktar, cikanmiktar, teslim, kalan)
                    SELECT @p0, id, kodu, cinsi, 'ADET', 1, @p1, 'TL', 1, 10, 10 * @p2, @p3, @p4, 0, @p2 FROM stok
                    WHERE id = (SELECT stokid FROM stokbarkodlari GROUP BY stokid HAVING COUNT(*) = 1 ORDER BY stokid LIMIT 1)",
                    id, Program.Kullanici.Depo, m, tip == "V" ? m : 0, tip == "A" ? m : 0);
            return no;
        }

        /// <summary>
        /// As the main window's Sipariş buttons: the order listed and picked in FrmSiparisSuz,
        /// the closing way picked in FrmSiparisKapamaSec, and FrmFlexi opened with both. Null
        /// when the order is not among the open ones.
        /// </summary>
        private static FrmFlexi SiparisSec(string tip, string no, string buton)
        {
            Siparis siparis;
            using (var suz = new FrmSiparisSuz(tip))
            {
                suz.Show();
                TestDb.Diyalogla(() => TestDb.Tikla(suz, "btnListele_Click"));
                var bs = TestDb.Liste(suz, "bsSiparis");
                bs.Position = bs.Cast<Siparis>().ToList().FindIndex(m => m.SiparisNo == no);
                if (bs.Position < 0 || ((Siparis)bs.Current).SiparisNo != no) return null;
                TestDb.Tikla(suz, "menuSec_Click");
                siparis = suz.SecilenSiparis;
            }

            using (var sec = new FrmSiparisKapamaSec(siparis.Tip))
            {
                TestDb.Tikla(sec, buton);
                var flexi = new FrmFlexi(sec.SiparisKapamaSekli, siparis);
                flexi.Show();
                return flexi;
            }
        }

        private static List<string> Kaydet(FrmFlexi flexi)
        {
            return TestDb.Diyalogla(() => TestDb.Tikla(flexi, "menuKaydet_Click"));
        }

        [Theory]
        [InlineData("A", "btnFatura_Click", "SF")]
        [InlineData("V", "btnIrsaliye_Click", "AI")]
        public void SiparisKapama_FaturaVeyaIrsaliyeyleKapanir(string tip, string buton, string kod)
        {
            TestDb.GirisYapilmis();
            string no = SiparisAc(tip, 2, 3);
            using (FrmFlexi flexi = SiparisSec(tip, no, buton))
            {
                Assert.Equal(Dokuman.TipDonustur(kod, true) + " - Sipariş " + no, flexi.Text);
                Assert.Equal(2, TestDb.Liste(flexi, "bsDokumanRow").Count);
                Kaydet(flexi);
            }

            int id = Convert.ToInt32(TestDb.Erp("SELECT id FROM siparis WHERE siparisno = @p0", no));
            Assert.Equal(0m, Convert.ToDecimal(TestDb.Erp("SELECT SUM(kalan) FROM sipariskalemleri WHERE siparisid = @p0", id)));
            Assert.Equal(5m, Convert.ToDecimal(TestDb.Erp("SELECT SUM(teslim) FROM sipariskalemleri WHERE siparisid = @p0", id)));
            Assert.Equal("E", TestDb.Erp("SELECT kapali FROM siparis WHERE id = @p0", id));
            Assert.Null(SiparisSec(tip, no, buton));
        }

        /// <summary>
        /// A line's quantity lowered on the form (Güncelle, new quantity, Kaydet) leaves the rest
        /// of the order open; a waybill then delivers it.
        /// </summary>
        [Fact]
        public void SiparisKapama_KismiTeslimSiparisiAcikBirakir()
        {
            TestDb.GirisYapilmis();
            string no = SiparisAc("A", 2, 3);
            using (FrmFlexi flexi = SiparisSec("A", no, "btnFatura_Click"))
            {
                TestDb.Bul<TabControl>(flexi, "tabFlexi").SelectedIndex = 1;
                TestDb.Bul<DataGrid>(flexi, "gridFlexi").CurrentRowIndex = 1;
                TestDb.Diyalogla(() => TestDb.Tikla(flexi, "BtnGuncelle_Click"));
                TestDb.Bul<TextBox>(flexi, "txtMiktar").Text = "1";
                TestDb.Tikla(flexi, "BtnGuncelle_Click");
                Kaydet(flexi);
            }

            // Only the line with something left stays open, with what is left.
            using (FrmFlexi flexi = SiparisSec("A", no, "btnIrsaliye_Click"))
            {
                DokumanRow kalan = TestDb.Liste(flexi, "bsDokumanRow").Cast<DokumanRow>().Single();
                Assert.Equal(2, kalan.Miktar);
                Kaydet(flexi);
                // Earlier invoice deliveries still count.
                Assert.Equal(3m, Convert.ToDecimal(TestDb.Erp("SELECT teslim FROM sipariskalemleri WHERE id = @p0", kalan.SiparisKalemId)));
            }
            Assert.Equal("E", TestDb.Erp("SELECT kapali FROM siparis WHERE siparisno = @p0", no));
        }

        /// <summary>
        /// Demo (unlicensed, as the tests run): an order with 4 open lines is refused and nothing
        /// is written; with its highlighted last line removed (the list then tapped and moved in) it closes.
        /// </summary>
        [Fact]
        public void SiparisKapama_DemodaDorttenFazlaKalemReddedilir()
        {
            TestDb.GirisYapilmis();
            Assert.True(Program.IsDemo);
            string no = SiparisAc("A", 1, 1, 1, 1);
            long faturaOnce = Convert.ToInt64(TestDb.Erp("SELECT COUNT(*) FROM fatura"));
            using (FrmFlexi flexi = SiparisSec("A", no, "btnFatura_Click"))
            {
                Kaydet(flexi);
                Assert.Equal(faturaOnce, Convert.ToInt64(TestDb.Erp("SELECT COUNT(*) FROM fatura")));
                Assert.Equal("H", TestDb.Erp("SELECT kapali FROM siparis WHERE siparisno = @p0", no));

                TestDb.Bul<TabControl>(flexi, "tabFlexi").SelectedIndex = 1;
                var grid = TestDb.Bul<DataGrid>(flexi, "gridFlexi");
                grid.CurrentRowIndex = 3;
                TestDb.Bul<Button>(flexi, "btnSil").Select();
                TestDb.Diyalogla(() => TestDb.Tikla(flexi, "BtnSil_Click"));
                grid.Select();
                TestDb.TusaBas(grid, Keys.Down);
                Assert.Equal(3, TestDb.Liste(flexi, "bsDokumanRow").Count);
                Kaydet(flexi);
            }
            Assert.Equal(faturaOnce + 1, Convert.ToInt64(TestDb.Erp("SELECT COUNT(*) FROM fatura")));
            Assert.Equal(1m, Convert.ToDecimal(TestDb.Erp("SELECT SUM(kalan) FROM sipariskalemleri k JOIN siparis s ON s.id = k.siparisid WHERE s.siparisno = @p0", no)));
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

            // An empty file opens on an empty list, which takes a tap.
            using (var f = new FrmFaturaKontrol(Dosya()))
            {
                f.Show();
                TestDb.Bul<DataGrid>(f, "gridKalemler").Select();
                Assert.Equal(0, TestDb.Liste(f, "bsKalemler").Count);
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
