using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using TerminalRenkBeden.Entities;
using TerminalRenkBeden.Forms;
using TerminalRenkBeden.Helpers;
using Xunit;

namespace TerminalRenkBeden.Tests
{
    /// <summary>
    /// Documents: invoices and waybills (FrmFlexi), the sales slip (FrmSatisFisi), sending them
    /// (Veri Gönder, the slip's "send now"), and the pricing, numbering and failure rules.
    /// </summary>
    public class BelgeTests
    {
        /// <summary>
        /// Logged in, with branches, depots, currencies, accounting groups and stocks taken from
        /// the ERP as Veri Al does, and one sales and one purchase price per stock.
        /// </summary>
        private static void VeriAlinmis()
        {
            TestDb.GirisYapilmis();
            ImportDal.SubeleriAktar(ImportDal.SubeleriAl());
            ImportDal.DepolariAktar(ImportDal.DepolariAl());
            ImportDal.DovizleriAktar(ImportDal.DovizleriAl());
            ImportDal.MuhasebeGruplariniAktar(ImportDal.MuhasebeGruplariniAl());
            var stoklar = ImportDal.StoklariAl(0, 5000, true);
            ImportDal.StoklariSilmedenAktar(stoklar, 0, stoklar.Count);
            // Sales price 120 with KDV, purchase price 100 without, in TL.
            TestDb.Scalar(@"INSERT INTO fiyatlar (StokId, FiyatCinsi, DovizKodu, AlisSatis, Tarih, Fiyat, KdvDahil)
                SELECT DISTINCT Id, 'PERAKENDE', 'TL', 'S', date('now'), 120, 'D' FROM stoklar UNION ALL
                SELECT DISTINCT Id, 'A1', 'TL', 'A', date('now'), 100, 'H' FROM stoklar");
        }

        private static string Barkod(int stokId)
        {
            return (string)TestDb.Scalar("SELECT BarkodKodu FROM stoklar WHERE Id = @p0 ORDER BY BarkodKodu LIMIT 1", stokId);
        }

        /// <summary>
        /// Enters a line on the Kalemler tab as the user does: the barcode with Enter, the
        /// quantity, Ekle.
        /// </summary>
        private static void Okut(FrmSatisFisi form, string barkod, double miktar)
        {
            TestDb.Bul<TabControl>(form, "tabFlexi").SelectedIndex = 1;
            TestDb.Bul<TextBox>(form, "txtBarkod").Text = barkod;
            TestDb.Diyalogla(() =>
            {
                TestDb.Tikla(form, "txtBarkod_KeyPress", new KeyPressEventArgs('\r'));
                TestDb.Bul<TextBox>(form, "txtMiktar").Text = miktar.ToString();
                TestDb.Tikla(form, "BtnEkle_Click");
            });
        }

        /// <summary>
        /// The form opened from the main window, with the customer picked as FrmCariSec hands it
        /// back (none for the slip's default customer).
        /// </summary>
        private static T Ac<T>(T form, Cari cari) where T : FrmSatisFisi
        {
            form.Show();
            typeof(FrmSatisFisi).GetProperty("SecilenCari", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, cari);
            return form;
        }

        /// <summary>
        /// One line scanned on the form, then Kaydet, its questions answered with cevap.
        /// </summary>
        private static void Kaydet(FrmSatisFisi form, Cari cari, string barkod, double miktar, DialogResult cevap = DialogResult.Yes)
        {
            using (Ac(form, cari))
            {
                Okut(form, barkod, miktar);
                TestDb.Diyalogla(() => TestDb.Tikla(form, "menuKaydet_Click"), cevap);
            }
        }

        private static List<Dokuman> Gonderilmemis()
        {
            return DokumanDal.TumGonderilmemisDokumanlariGetir(DokumanTipiListeleme.Tumu).ToList();
        }

        [Fact]
        public void FaturaVeIrsaliye_CihazdaAcilanStokOnceGider()
        {
            VeriAlinmis();
            string barkod = "869" + (DateTime.Now.Ticks % 10000000000).ToString("D10");
            // The first has no accounting group; the second's code is too long for the ERP.
            using (var stokAc = new FrmStokAc())
            {
                Assert.NotNull(stokAc.YeniStokAc(new Stok { Kodu = "Y" + barkod, Cinsi = "Cihazda Açılan", Barkodu = barkod, BarkodTipi = "EAN13", Birim = "ADET", Carpan = 1 }));
                Assert.NotNull(stokAc.YeniStokAc(new Stok { Kodu = new string('U', 31), Cinsi = "Uzun Kodlu", Barkodu = "9" + barkod, BarkodTipi = "EAN13", Birim = "ADET", Carpan = 1, MuhGrupId = 1 }));
            }
            // Veri Gönder fails on the second and leaves both new on the device; without it the
            // first goes.
            using (var gonder = new FrmVeriGonder())
                TestDb.Diyalogla(() => TestDb.Tikla(gonder, "btnVeriGonder_Click"));
            Assert.Equal(2L, TestDb.Scalar("SELECT COUNT(*) FROM stoklar WHERE YeniMi = 1"));
            TestDb.Scalar("DELETE FROM stoklar WHERE BarkodKodu = @p0", "9" + barkod);

            // The supplier is an e-invoice user, the customer is not.
            Cari tedarikci = DrarizaDal.CariAra("320.01.001", true).Single();
            Cari musteri = DrarizaDal.CariAra("120.01.002", true).Single();
            // The invoice also takes a TV with its serial number.
            using (var form = Ac(new FrmFlexi("AF"), tedarikci))
            {
                Okut(form, barkod, 2);
                TestDb.Bul<TextBox>(form, "txtBarkod").Text = Barkod(6);
                TestDb.Diyalogla(() => TestDb.Tikla(form, "txtBarkod_KeyPress", new KeyPressEventArgs('\r')), DialogResult.Yes,
                    seri => { ((FrmSeriNo)seri).SeriNoEkle("TV1"); TestDb.Tikla(seri, "menuTamam_Click"); });
                TestDb.Diyalogla(() => TestDb.Tikla(form, "BtnEkle_Click"));
                TestDb.Diyalogla(() => TestDb.Tikla(form, "menuKaydet_Click"));
            }
            Kaydet(new FrmFlexi("SI"), musteri, Barkod(3), 4);
            // Düzenle ▸ Düzenle ▸ Kaydet with no change keeps the invoice's e-invoice flag and
            // the TV's one serial number.
            using (var duzenle = new FrmDuzenle("Dokuman"))
            {
                duzenle.Show();
                var liste = TestDb.Liste(duzenle, "bsDokuman");
                liste.Position = liste.Cast<Dokuman>().ToList().FindIndex(m => m.Cari.Id == tedarikci.Id);
                TestDb.Diyalogla(() => TestDb.Tikla(duzenle, "menuDuzenle_Click"), DialogResult.Yes, form => TestDb.Tikla(form, "menuKaydet_Click"));
            }
            Assert.Equal(1L, TestDb.Scalar("SELECT COUNT(*) FROM dokumankalemserino"));
            int irsaliyeNo = Convert.ToInt32(TestDb.Erp("SELECT GETRUMUZVARFUNC('IRSALIYE','SonIrsaliyeNo',@p0)", Program.Kullanici.Kodu));

            // Veri Gönder as the user runs it.
            using (var gonder = new FrmVeriGonder())
                TestDb.Tikla(gonder, "btnVeriGonder_Click");

            Assert.Empty(Gonderilmemis());
            // The stock now has its ERP id locally, and the invoice line carries that id. The
            // stock is taken off the ERP again so the sample stock list stays as it was.
            int erpStokId = Convert.ToInt32(TestDb.Erp("SELECT StokId FROM stokbarkodlari WHERE BarkodKodu = @p0", barkod));
            Assert.Equal(0L, TestDb.Erp("SELECT COUNT(*) FROM stokmuhgrup WHERE StokId = @p0", erpStokId));
            TestDb.Erp("DELETE FROM stokbarkodlari WHERE StokId = @p0; DELETE FROM stokmuhgrup WHERE StokId = @p0; DELETE FROM stokbirimtablosu WHERE StokId = @p0; DELETE FROM stok WHERE Id = @p0", erpStokId);
            Assert.Equal(0, Convert.ToInt32(TestDb.Scalar("SELECT YeniMi FROM stoklar WHERE BarkodKodu = @p0", barkod)));
            int faturaId = Convert.ToInt32(TestDb.Erp("SELECT MAX(Id) FROM fatura WHERE FaturaNo = '' AND Tip = 'A' AND CariId = @p0", tedarikci.Id));
            Assert.Equal(1, Convert.ToInt32(TestDb.Erp("SELECT efatura FROM fatura WHERE Id = @p0", faturaId)));
            Assert.Equal(erpStokId, Convert.ToInt32(TestDb.Erp("SELECT StokId FROM stokhareket WHERE FaturaID = @p0", faturaId)));
            Assert.Equal(2m, Convert.ToDecimal(TestDb.Erp("SELECT GirenMiktar FROM stokhareket WHERE FaturaID = @p0", faturaId)));
            // The sales waybill took the user's next number.
            Assert.Equal(4m, Convert.ToDecimal(TestDb.Erp(@"SELECT SUM(k.CikanMiktar) FROM irsaliye i JOIN irsaliyekalemleri k ON k.IrsaliyeID = i.Id
                WHERE i.IrsaliyeNo = @p0 AND i.CariId = @p1", (irsaliyeNo + 1).ToString(), musteri.Id)));
        }

        [Fact]
        public void SatisFisi_KaydedilipHemenGonderilir()
        {
            VeriAlinmis();
            // An earlier slip kept for Veri Gönder ("No"); then Kaydet and "Yes" to sending it now
            // sends only the one just saved.
            using (var form = Ac(new FrmSatisFisi(), null))
            {
                // A tap on the empty list, a 9 typed into the line's price, then the current row
                // moved past the last line as the Down key does: the line is saved as scanned and
                // no blank line is added.
                TestDb.Bul<TabControl>(form, "tabFlexi").SelectedIndex = 1;
                var grid = TestDb.Bul<DataGrid>(form, "gridFlexi");
                grid.Select();
                Okut(form, Barkod(3), 1);
                var kolonlar = grid.TableStyles[0].GridColumnStyles;
                grid.CurrentCell = new DataGridCell(0, kolonlar.IndexOf(kolonlar["Fiyat"]));
                var hucre = ((DataGridTextBoxColumn)kolonlar["Fiyat"]).TextBox;
                typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(hucre, new object[] { Message.Create(hucre.Handle, 0x0102 /* WM_CHAR */, (IntPtr)'9', IntPtr.Zero) });
                grid.CurrentCell = new DataGridCell(1, 0);
                TestDb.Diyalogla(() => TestDb.Tikla(form, "menuKaydet_Click"), DialogResult.No);
            }
            Kaydet(new FrmSatisFisi(), null, Barkod(3), 3);

            var kalem = DokumanDal.KalemleriGetir(Gonderilmemis().Single().Id).Single();
            Assert.Equal("1 100", kalem.Miktar + " " + kalem.Fiyat);
            Assert.Equal(1L, TestDb.Scalar("SELECT COUNT(*) FROM dokumanlar"));
            Assert.Equal(1L, TestDb.Scalar("SELECT COUNT(*) FROM dokumankalemleri"));
            // No customer: the user's default customer; 3 x 100 without KDV.
            int id = Convert.ToInt32(TestDb.Erp("SELECT MAX(id) FROM terminal_satisfisi"));
            Assert.Equal(Program.Kullanici.DefaultCariId, Convert.ToInt32(TestDb.Erp("SELECT cariid FROM terminal_satisfisi WHERE id = @p0", id)));
            Assert.Equal(300m, Convert.ToDecimal(TestDb.Erp("SELECT geneltoplam FROM terminal_satisfisi WHERE id = @p0", id)));
            Assert.Equal(3m, Convert.ToDecimal(TestDb.Erp("SELECT SUM(CikanMiktar) FROM terminal_satisfiskalem WHERE satisfisid = @p0", id)));

            // A line moved to a USD price with Güncelle takes the USD rate, and a stock at 5% KDV
            // (none of the five rates) is saved.
            TestDb.Scalar("UPDATE stoklar SET SatisKdv = 5 WHERE Id = 4");
            TestDb.Scalar("INSERT INTO fiyatlar (Id, StokId, FiyatCinsi, DovizKodu, AlisSatis, Tarih, Fiyat, KdvDahil) VALUES (99, 3, 'USD', 'USD', 'S', date('now'), 5, 'H')");
            using (var form = Ac(new FrmSatisFisi(), null))
            {
                Okut(form, Barkod(3), 2);
                TestDb.Tikla(form, "BtnGuncelle_Click");
                TestDb.Diyalogla(() => TestDb.Tikla(form, "btnFiyatSec_Click"), DialogResult.Yes, f =>
                {
                    var fiyatlar = TestDb.Liste(f, "bsFiyat");
                    fiyatlar.Position = fiyatlar.Cast<Fiyat>().ToList().FindIndex(m => m.DovizKodu == "USD");
                    TestDb.Tikla(f, "menuSec_Click");
                });
                TestDb.Diyalogla(() => TestDb.Tikla(form, "BtnGuncelle_Click"));
                Okut(form, Barkod(4), 1);
                TestDb.Diyalogla(() => TestDb.Tikla(form, "menuKaydet_Click"), DialogResult.No);
            }
            double usd = Convert.ToDouble(LocalDal.DovizListesi().Single(m => m.DovizKodu == "USD").Kur);
            Assert.Equal(new[] { "USD:" + usd, "TL:1" }, DokumanDal.KalemleriGetir(Gonderilmemis().Last().Id).Select(m => m.DovizKodu + ":" + m.Kur));
        }

        [Fact]
        public void CariRisk_SatisBelgelerindeLimitiAsanMusteriSorulur()
        {
            VeriAlinmis();
            // Limit 500 with 750 owed is over the limit; limit 10000 with 8000 owed is not.
            Cari asan = DrarizaDal.CariAra("320.01.002", true).Single();
            Cari gecen = DrarizaDal.CariAra("120.01.002", true).Single();

            // "No" to the question: sales to the customer over its limit are not saved.
            Kaydet(new FrmFlexi("SF"), asan, Barkod(3), 1, DialogResult.No);
            Kaydet(new FrmFlexi("SI"), asan, Barkod(3), 1, DialogResult.No);
            Kaydet(new FrmSatisFisi(), asan, Barkod(3), 1, DialogResult.No);
            Assert.Empty(Gonderilmemis());

            // No question for a customer within its limit, for purchases and for returns.
            Kaydet(new FrmFlexi("SF"), gecen, Barkod(3), 1, DialogResult.No);
            Kaydet(new FrmFlexi("AF"), asan, Barkod(3), 1, DialogResult.No);
            Kaydet(new FrmFlexi("SII"), asan, Barkod(3), 1, DialogResult.No);
            Assert.Equal(new[] { "SF", "AF", "SII" }, Gonderilmemis().Select(m => m.Tip));
        }

        /// <summary>
        /// With "Aynı Kalemde Yeni Satır Oluştur" off (as shipped) a scan of a stock, colour and
        /// unit already on a line adds to that line; with it on every scan is a new line.
        /// </summary>
        [Fact]
        public void AyniKalem_ParametreKapaliykenMiktarSatiraEklenir()
        {
            VeriAlinmis();
            Parameter ayniKalem = Program.Parameters.Single(m => m.Name == "AyniKalemdeYeniSatir");
            try
            {
                using (var form = Ac(new FrmFlexi("SI"), null))
                {
                    // Stock 1 in two colours.
                    Okut(form, "8690000000011", 1);
                    Okut(form, "8690000000011", 2);
                    Okut(form, "8690000000028", 1);
                    var satirlar = TestDb.Liste(form, "bsDokumanRow").Cast<DokumanRow>().ToList();
                    Assert.Equal(new[] { "8690000000011:3", "8690000000028:1" }, satirlar.Select(m => m.Barkod + ":" + m.Miktar));
                    Assert.Equal(3 * satirlar[1].GenelToplam, satirlar[0].GenelToplam, 2);

                    ayniKalem.Value = "True";
                    Okut(form, "8690000000028", 1);
                    Assert.Equal(3, TestDb.Liste(form, "bsDokumanRow").Count);
                }
            }
            finally
            {
                ayniKalem.Value = "False";
            }
        }

        [Fact]
        public void Fiyat_KdvDahilHaricVeAlisSatisYonu()
        {
            VeriAlinmis();
            string barkod = Barkod(1);
            double satisKdv = Convert.ToDouble(TestDb.Scalar("SELECT SatisKdv FROM stoklar WHERE Id = @p0", 1));

            // A price with KDV goes without it into a KDV-excluded document, and stays as it is
            // in a KDV-included one; a price without KDV gets it added.
            Assert.Equal(Math.Round(120 / (1 + satisKdv / 100), 2), DokumanDal.BarkoddanSatirOlustur(barkod, 'S', "", 0, false).Fiyat);
            Assert.Equal(120, DokumanDal.BarkoddanSatirOlustur(barkod, 'S', "", 0, true).Fiyat);
            Assert.Equal(Math.Round(100 * (1 + satisKdv / 100), 2), DokumanDal.BarkoddanSatirOlustur(barkod, 'A', "", 0, true).Fiyat);

            // Purchases take the purchase rate, sales the sales rate; KDV dahil takes it out of
            // the amount: 118 at 18% is 100 net and 18 KDV.
            var row = new DokumanRow { Tutar = 118, AlisKdv = 8, SatisKdv = 18 };
            using (var fis = new FrmSatisFisi())
            {
                fis.FiyatHesapla(row, true);
                Assert.Equal(new double[] { 18, 100, 18, 118 }, new[] { row.KdvOrani, row.AraTop, row.KdvTutar, row.GenelToplam });
            }
            using (var alis = new FrmFlexi("AIF"))
            {
                alis.FiyatHesapla(row, false);
                Assert.Equal(new[] { 8, 118, 9.44, 127.44 }, new[] { row.KdvOrani, row.AraTop, row.KdvTutar, row.GenelToplam });
            }
        }

        [Fact]
        public void FaturaNumarasi_KullaniciVeyaSubeSayacindan()
        {
            VeriAlinmis();
            Cari musteri = DrarizaDal.CariAra("120.01.002", true).Single();
            Func<string> sonFatura = () => (string)TestDb.Erp("SELECT CONCAT(serino, '/', FaturaNo) FROM fatura ORDER BY Id DESC LIMIT 1");
            Func<bool, int> sayac = kullanici => Convert.ToInt32(kullanici
                ? TestDb.Erp("SELECT GETRUMUZVARFUNC('FATURA','SONFATURANO',@p0)", Program.Kullanici.Kodu)
                : TestDb.Erp("SELECT GETSUBEVARFUNC(@p0,'FATURA','SonFaturaNo')", Program.Kullanici.Sube));
            Assert.True(ExportDal.EvrakNoKullaniciBazindaMi());

            foreach (bool kullaniciBazinda in new[] { true, false })
            {
                int once = sayac(kullaniciBazinda), digerOnce = sayac(!kullaniciBazinda);
                Kaydet(new FrmFlexi("SF"), musteri, Barkod(3), 1);
                var d = Gonderilmemis().Single();
                d.Kalemler = DokumanDal.KalemleriGetir(d.Id).ToList();
                Assert.Null(ExportDal.FaturaGonder(d, kullaniciBazinda));
                Assert.Equal((kullaniciBazinda ? "T1F" : "MF") + "/" + (once + 1), sonFatura());
                Assert.Equal((kullaniciBazinda ? "T1F" : "MF") + (once + 1), TestDb.Erp("SELECT EvrakNo FROM stokhareket ORDER BY Id DESC LIMIT 1"));
                Assert.Equal(once + 1, sayac(kullaniciBazinda));
                Assert.Equal(digerOnce, sayac(!kullaniciBazinda));
            }

            // A number typed on the document is kept and no counter moves.
            int kullaniciSayaci = sayac(true);
            using (var form = Ac(new FrmFlexi("SF"), musteri))
            {
                TestDb.Bul<TextBox>(form, "txtEvrakSeriNo").Text = "EL";
                TestDb.Bul<TextBox>(form, "txtEvrakNo").Text = "77";
                Okut(form, Barkod(3), 1);
                TestDb.Tikla(form, "menuKaydet_Click");
            }
            var elle = Gonderilmemis().Single();
            elle.Kalemler = DokumanDal.KalemleriGetir(elle.Id).ToList();
            Assert.Null(ExportDal.FaturaGonder(elle, true));
            Assert.Equal("EL/77", sonFatura());
            Assert.Equal(kullaniciSayaci, sayac(true));
        }

        [Fact]
        public void Gonderim_HataVerenBelgeGonderilmemisKalir()
        {
            VeriAlinmis();
            Cari musteri = DrarizaDal.CariAra("120.01.002", true).Single();
            int faturaSayisi = Convert.ToInt32(TestDb.Erp("SELECT COUNT(*) FROM fatura"));
            Kaydet(new FrmFlexi("SF"), musteri, Barkod(3), 1);
            var d = Gonderilmemis().Single();

            // The ERP cannot be reached.
            string erp = Dal.DrarizaConnString;
            Dal.DrarizaConnString = new MySqlConnectionStringBuilder(erp) { Port = 1, ConnectionTimeout = 2 }.ConnectionString;
            try
            {
                d.Kalemler = DokumanDal.KalemleriGetir(d.Id).ToList();
                Assert.Contains("Id : " + d.Id, ExportDal.FaturaGonder(d, true));
            }
            finally
            {
                Dal.DrarizaConnString = erp;
            }
            Assert.Single(Gonderilmemis());

            // The ERP refuses it part way (no lines): what was written is rolled back.
            d.Kalemler = new List<DokumanRow>();
            Assert.NotNull(ExportDal.FaturaGonder(d, true));
            Assert.Single(Gonderilmemis());
            Assert.Equal(faturaSayisi, Convert.ToInt32(TestDb.Erp("SELECT COUNT(*) FROM fatura")));
        }

        [Fact]
        public void SeriNo_BaskaKalemdeVeyaListedeOlanReddedilir()
        {
            using (var form = new FrmSeriNo(new List<string>()) { MevcutSeriNolar = new List<string> { "A1" } })
            {
                Assert.NotNull(form.SeriNoEkle("A1"));
                Assert.Null(form.SeriNoEkle("B1"));
                Assert.NotNull(form.SeriNoEkle("B1"));
                Assert.NotNull(form.SeriNoEkle(" "));
                // Not confirmed with Tamam: nothing is handed back.
                Assert.Null(form.SeriNoList);
            }
        }

        [Fact]
        public void SiparisKapama_AcikKalemKalanMiktarIcinFiyatlanir()
        {
            TestDb.GirisYapilmis();
            // Ordered 5 at 10 (Tutar 50, 20% discount), 2 still open; purchase rate 8, sales 18.
            var kalem = new DokumanRow { SiparisKalemId = 7, Fiyat = 10, Miktar = 2, Tutar = 50, IskontoYuzde = 20, AlisKdv = 8, SatisKdv = 18, KdvOrani = 18 };
            var siparis = new Siparis { Id = 3, Tip = "V", Cari = new Cari { Id = 3 }, KdvDahil = false, VadeGun = 45, Kalemler = new List<DokumanRow> { kalem } };
            using (new FrmFlexi("AF", siparis))
                Assert.Equal(new[] { 20, 4, 16, 8, 1.28 }, new[] { kalem.Tutar, kalem.IskontoTutar, kalem.AraTop, kalem.KdvOrani, kalem.KdvTutar });
        }
    }
}
