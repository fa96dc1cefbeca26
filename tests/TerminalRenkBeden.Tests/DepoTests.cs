using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using TerminalRenkBeden.Entities;
using TerminalRenkBeden.Forms;
using Xunit;

namespace TerminalRenkBeden.Tests
{
    /// <summary>
    /// Depo / Sayım tab: transfer slip, count file, shortage report, label queue, and the
    /// barcode rules they rest on.
    /// </summary>
    public class DepoTests
    {
        /// <summary>
        /// Logged in, with branches, depots and stocks taken from the ERP as Veri Al does.
        /// </summary>
        private static void VeriAlinmis()
        {
            TestDb.GirisYapilmis();
            ImportDal.SubeleriAktar(ImportDal.SubeleriAl());
            ImportDal.DepolariAktar(ImportDal.DepolariAl());
            var stoklar = ImportDal.StoklariAl(0, 5000, true);
            ImportDal.StoklariSilmedenAktar(stoklar, 0, stoklar.Count);
        }

        private static string Barkod(int sira = 0)
        {
            return (string)TestDb.Scalar("SELECT BarkodKodu FROM stoklar WHERE BarkodKodu NOT LIKE '2%' ORDER BY Id, BarkodKodu LIMIT 1 OFFSET @p0", sira);
        }

        /// <summary>
        /// Types the barcode and the quantity into the form's boxes and presses its add button,
        /// answering any message.
        /// </summary>
        private static void Ekle(Form form, string barkod, string miktar, string miktarKutusu = "txtMiktar", string buton = "btnEkle_Click")
        {
            TestDb.Bul<TextBox>(form, "txtBarkod").Text = barkod;
            TestDb.Bul<TextBox>(form, miktarKutusu).Text = miktar;
            TestDb.Diyalogla(() => TestDb.Tikla(form, buton));
        }

        private static void VeriGonder()
        {
            using (var gonder = new FrmVeriGonder())
                TestDb.Tikla(gonder, "btnVeriGonder_Click");
        }

        /// <summary>
        /// A slip entered on FrmDepoTransferi: a repeated scan adds to its line, the incoming
        /// depot must differ from the outgoing one, and Veri Gönder sends it.
        /// </summary>
        [Fact]
        public void DepoTransferi_KaydedilirVeGonderilir()
        {
            VeriAlinmis();
            var fisNo = "T" + DateTime.Now.Ticks % 100000000;
            using (var form = new FrmDepoTransferi())
            {
                form.Show();
                // On the empty list Sil and Güncelle do nothing.
                foreach (var buton in new[] { "btnSil_Click", "btnGuncelle_Click" })
                    Assert.Empty(TestDb.Diyalogla(() => TestDb.Tikla(form, buton)));
                TestDb.Bul<TextBox>(form, "txtFisNo").Text = fisNo;
                Ekle(form, Barkod(), "1");
                Ekle(form, Barkod(), "2");
                Assert.Equal(3d, TestDb.Liste(form, "bsKalemler").Cast<Kalem>().Single().Miktar);

                // The outgoing depot is the user's; the incoming one is still the same.
                var cikan = (string)TestDb.Bul<ComboBox>(form, "cmbCikanDepo").SelectedItem;
                Assert.Equal(Program.Kullanici.Depo, cikan);
                TestDb.Bul<ComboBox>(form, "cmbGirenDepo").SelectedItem = cikan;
                TestDb.Diyalogla(() => TestDb.Tikla(form, "menuKaydet_Click"));
                Assert.Empty(DepoFisiDal.TumGonderilmemisDepoFisleriniGetir());

                TestDb.Bul<ComboBox>(form, "cmbGirenDepo").SelectedItem = "MRK02";
                TestDb.Tikla(form, "menuKaydet_Click");
            }
            Assert.Single(DepoFisiDal.TumGonderilmemisDepoFisleriniGetir());
            VeriGonder();

            Assert.Empty(DepoFisiDal.TumGonderilmemisDepoFisleriniGetir());
            var fisId = TestDb.Erp("SELECT Id FROM depofis WHERE FisNo = @p0 AND DepoKodu = @p1 AND KarsiDepoKodu = @p2", fisNo, "MRK02", Program.Kullanici.Depo);
            Assert.NotNull(fisId);
            Assert.Equal(3d, Convert.ToDouble(TestDb.Erp("SELECT SUM(BGirenMiktar) FROM stokhareket WHERE DepoFisId = @p0", fisId)));
        }

        /// <summary>
        /// Sayım as the user opens it: a new count file from "Yeni Sayım", then "Eski Sayıma Devam
        /// Et" on it. In demo the file's lines count towards the 3 lines, so the continued count
        /// takes one more.
        /// </summary>
        [Fact]
        public void Sayim_OkutulanlarDosyayaYazilir()
        {
            VeriAlinmis();
            Program.Kullanici.SayimdaElleAdet = false;
            var dosya = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sayim.csv");
            File.Delete(dosya);
            var satirlar = new[] { Barkod(0) + ";1", Barkod(1) + ";1", Barkod(2) + ";1" };
            using (var sec = new FrmSayimSec())
            {
                // The name is typed without its extension.
                Sayim(sec, "btnYeni_Click", "sayim", Barkod(0), Barkod(1));
                Assert.Equal(satirlar.Take(2), File.ReadAllLines(dosya));
                Sayim(sec, "btnEski_Click", dosya, Barkod(2), Barkod(3));
                Assert.Equal(satirlar, File.ReadAllLines(dosya));
            }
        }

        /// <summary>
        /// Presses FrmSayimSec's button, types ad into the file window, scans the barcodes in the
        /// count form and closes it.
        /// </summary>
        private static void Sayim(FrmSayimSec sec, string buton, string ad, params string[] barkodlar)
        {
            TestDb.Diyalogla(() => TestDb.Tikla(sec, buton), DialogResult.Yes, pencere =>
            {
                if (!(pencere is FrmSayim))
                {
                    pencere.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = ad;
                    pencere.AcceptButton.PerformClick();
                    return;
                }
                foreach (var barkod in barkodlar)
                {
                    TestDb.Bul<TextBox>(pencere, "txtBarkod").Text = barkod;
                    TestDb.Diyalogla(((FrmSayim)pencere).BarkodOku);
                }
                TestDb.Tikla(pencere, "menuKapat_Click");
            });
        }

        [Fact]
        public void EksikBildirme_KaydedilirVeGonderilir()
        {
            VeriAlinmis();
            var onceki = Convert.ToInt32(TestDb.Erp("SELECT COALESCE(MAX(Id), 0) FROM eksikler"));
            using (var form = new FrmEksik())
            {
                form.Show();
                // On the empty list Sil and Güncelle do nothing.
                foreach (var buton in new[] { "BtnSil_Click", "BtnGuncelle_Click" })
                    Assert.Empty(TestDb.Diyalogla(() => TestDb.Tikla(form, buton)));
                Ekle(form, Barkod(), "2", buton: "BtnEkle_Click");

                // An edited quantity that is no number is reported; the edit stays open.
                TestDb.Tikla(form, "BtnGuncelle_Click");
                TestDb.Bul<TextBox>(form, "txtMiktar").Text = "üç";
                Assert.Equal(new[] { "FrmError" }, TestDb.Diyalogla(() => TestDb.Tikla(form, "BtnGuncelle_Click")));
                TestDb.Bul<TextBox>(form, "txtMiktar").Text = "3";
                TestDb.Tikla(form, "BtnGuncelle_Click");
                TestDb.Tikla(form, "menuKaydet_Click");
            }
            VeriGonder();

            Assert.Empty(EksikDal.TumGonderilmemisEksikleriGetir());
            var eksikId = TestDb.Erp("SELECT Id FROM eksikler WHERE Id > @p0 AND DepoKodu = @p1 AND RumuzKodu = @p2", onceki, Program.Kullanici.Depo, Program.Kullanici.Kodu);
            Assert.Equal(3d, Convert.ToDouble(TestDb.Erp("SELECT Miktar FROM eksikkalemleri WHERE DokumanId = @p0", eksikId)));
        }

        /// <summary>
        /// Labels are added with their counts and queued by Gönder; in demo a fourth line is
        /// refused.
        /// </summary>
        [Fact]
        public void EtiketYazdir_KuyrugaYazilir()
        {
            TestDb.GirisYapilmis();
            var onceki = Convert.ToInt32(TestDb.Erp("SELECT COUNT(*) FROM terminaletiketyazdirma"));
            using (var form = new FrmEtiketYazdir())
            {
                form.Show();
                Ekle(form, "YOKBARKOD", "1", "txtAdet");
                foreach (var barkod in new[] { "8690000000011", "8690000000035", "8690000000059", "8690000000066" })
                    Ekle(form, barkod, "4", "txtAdet");
                Assert.Equal(3, TestDb.Liste(form, "bsEtiket").Count);
                TestDb.Diyalogla(() => TestDb.Tikla(form, "menuGonder_Click"));
            }

            Assert.Equal(onceki + 3, Convert.ToInt32(TestDb.Erp("SELECT COUNT(*) FROM terminaletiketyazdirma")));
            Assert.Equal(4, Convert.ToInt32(TestDb.Erp("SELECT adet FROM terminaletiketyazdirma WHERE barkod = @p0 AND kullanici = @p1 ORDER BY 1 DESC LIMIT 1", "8690000000035", Program.Kullanici.Kodu)));
        }

        /// <summary>
        /// Weighed-item labels (27/28/29): digits 2-6 are the stock's barcode, digits 7-11 the
        /// quantity in thousandths; other barcodes are one unit; unknown ones find nothing.
        /// </summary>
        [Fact]
        public void Barkodlar_TeraziEtiketiDuzVeBilinmeyen()
        {
            TestDb.Yeni();
            TestDb.Scalar("INSERT INTO stoklar (Id, Kodu, BarkodKodu, Cinsi, Birim, Carpan) VALUES (7, 'PEYNIR', '12345', 'Beyaz Peynir', 'KG', 1), (8, 'SU', '8690001', 'Su', 'AD', 1)");

            var tartili = DepoFisiDal.BarkoddanSatirOlustur("2812345012504", 'A');
            Assert.Equal(("PEYNIR", 1.25), (tartili.StokKodu, tartili.Miktar));
            Assert.Equal(1d, DepoFisiDal.BarkoddanSatirOlustur("8690001", 'A').Miktar);
            Assert.Null(DepoFisiDal.BarkoddanSatirOlustur("8690009", 'A'));

            var sayim = LocalDal.SayimBarkodKontrol("2912345002000");
            Assert.Equal(("PEYNIR", "Beyaz Peynir"), (sayim.String1, sayim.String2));
            Assert.Equal("SU", LocalDal.SayimBarkodKontrol("8690001").String1);
            Assert.Equal("", LocalDal.SayimBarkodKontrol("8690009").String1);
        }

        /// <summary>
        /// Düzenle: the slip is rewritten with its new header and only the lines left on screen (the
        /// first one deleted);
        /// the outgoing depot stays the counter depot.
        /// </summary>
        [Fact]
        public void DepoTransferi_GuncellemeKalemleriYenidenYazar()
        {
            TestDb.GirisYapilmis();
            TestDb.Scalar("INSERT INTO depolar (Id, DepoKodu, DepoSube) VALUES (1, 'D1', 'S'), (2, 'D2', 'S'), (3, 'D3', 'S')");
            TestDb.Scalar("INSERT INTO stoklar (Id, Kodu, BarkodKodu, Cinsi, Birim, Carpan) VALUES (8, 'SU', '8690001', 'Su', 'AD', 1), (9, 'CAY', '8690002', 'Çay', 'AD', 1)");
            DepoFisiDal.DepoTransferFisiKaydet(new DepoTransferFisi
            {
                FisNo = "1", Tarih = DateTime.Today, CikanDepoKodu = "D1", GirenDepoKodu = "D2",
                Kalemler = new[] { DepoFisiDal.BarkoddanSatirOlustur("8690001", 'A'), DepoFisiDal.BarkoddanSatirOlustur("8690002", 'A') }.ToList()
            });

            var fis = DepoFisiDal.TumGonderilmemisDepoFisleriniGetir().Single();
            using (var form = new FrmDepoTransferi(fis))
            {
                form.Show();
                TestDb.Diyalogla(() => TestDb.Tikla(form, "btnSil_Click"));
                TestDb.Bul<ComboBox>(form, "cmbGirenDepo").SelectedItem = "D3";
                TestDb.Tikla(form, "menuKaydet_Click");
            }

            var yeni = DepoFisiDal.TumGonderilmemisDepoFisleriniGetir().Single();
            Assert.Equal(("D1", 1, "D3", 3), (yeni.CikanDepoKodu, yeni.CikanDepoId, yeni.GirenDepoKodu, yeni.GirenDepoId));
            Assert.Equal(new[] { "CAY" }, DepoFisiDal.KalemleriGetir(fis.Id).Select(k => k.StokKodu));
        }

        /// <summary>
        /// With the ERP out of reach the sender returns its error text (Veri Gönder lists it and
        /// goes on) and the slip stays unsent.
        /// </summary>
        [Fact]
        public void DepoFisiGonder_ErpYoksaHataDonerFisGonderilmemisKalir()
        {
            TestDb.GirisYapilmis();
            TestDb.Scalar("INSERT INTO depofisleri (FisNo, DepoKodu, KarsiDepoKodu) VALUES ('1', 'D2', 'D1')");
            var fis = DepoFisiDal.TumGonderilmemisDepoFisleriniGetir().Single();
            fis.Kalemler = DepoFisiDal.KalemleriGetir(fis.Id);
            var asil = Dal.DrarizaConnString;
            try
            {
                Dal.DrarizaConnString = new MySqlConnectionStringBuilder(asil) { Port = 1, ConnectionTimeout = 2 }.ToString();
                Assert.Contains("Depo Fişi Aktarılamadı", ExportDal.DepoFisiGonder(fis));
            }
            finally
            {
                Dal.DrarizaConnString = asil;
            }

            Assert.Single(DepoFisiDal.TumGonderilmemisDepoFisleriniGetir());
        }
    }
}
