using System;
using System.Collections.Generic;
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
    /// Ürün Teslimatı, Fiyat Gör (Offline) and Yazıcı Ayarları.
    /// </summary>
    public class TeslimTests
    {
        // ---------- Ürün Teslimatı ----------

        static List<UrunTeslim> Sevkiyat()
        {
            return FrmUrunTeslim.SevkiyatListesi(DateTime.Today.AddYears(-5), DateTime.Today.AddYears(5));
        }

        [Fact]
        public void UrunTeslimati_SevkiyatSatirlariIrsaliyeyleTeslimEdilir()
        {
            TestDb.GirisYapilmis();
            List<UrunTeslim> liste = Sevkiyat();
            Assert.NotEmpty(liste);
            liste.ForEach(m => m.Adet = m.Miktar);
            long irsaliyeOnce = Convert.ToInt64(TestDb.Erp("SELECT COUNT(*) FROM irsaliye"));

            List<List<UrunTeslim>> irsaliyeler = FrmUrunTeslim.IrsaliyeGruplari(liste);
            irsaliyeler.ForEach(IrsaliyeDal.UrunTeslimEt);

            Assert.Equal(irsaliyeOnce + irsaliyeler.Count, Convert.ToInt64(TestDb.Erp("SELECT COUNT(*) FROM irsaliye")));
            int id = Convert.ToInt32(TestDb.Erp("SELECT MAX(id) FROM irsaliye"));
            List<UrunTeslim> son = irsaliyeler.Last();
            Assert.Equal(son[0].MusteriId, Convert.ToInt32(TestDb.Erp("SELECT musteriid FROM irsaliye WHERE id = " + id)));
            Assert.Equal(son.Count, Convert.ToInt32(TestDb.Erp("SELECT COUNT(*) FROM irsaliyekalemleri WHERE irsaliyeid = " + id)));
            Assert.Equal(son.Sum(m => m.Adet), Convert.ToDecimal(TestDb.Erp("SELECT SUM(bcikanmiktar) FROM irsaliyekalemleri WHERE irsaliyeid = " + id)));
            Assert.Equal(0L, Convert.ToInt64(TestDb.Erp("SELECT COUNT(*) FROM sevkiyatfiskalemleri WHERE durum <> 3 AND id IN (" + string.Join(",", liste.Select(m => m.SevkKalemId)) + ")")));
            // Delivered lines leave the planned list.
            Assert.Empty(Sevkiyat().Where(m => liste.Any(l => l.SevkKalemId == m.SevkKalemId)));
        }

        [Fact]
        public void UrunTeslimati_KrediMusterisindeTamTeslimEdilenSatirListedenCikar()
        {
            TestDb.GirisYapilmis();
            int musteriId = Convert.ToInt32(TestDb.Erp("SELECT MIN(musteriid) FROM stokhareket WHERE kaynakmodul = 'SOZLESME'"));
            List<UrunTeslim> liste = DrarizaDal.TeslimEdilecekUrunler(musteriId);
            Assert.NotEmpty(liste);
            Assert.All(liste, m => Assert.True(m.MusteriId == musteriId && m.Miktar > 0));
            liste[0].Adet = liste[0].Miktar;

            IrsaliyeDal.UrunTeslimEt(FrmUrunTeslim.IrsaliyeGruplari(liste).Single());

            Assert.Equal(liste.Skip(1).Select(m => m.Id + ":" + m.Miktar),
                DrarizaDal.TeslimEdilecekUrunler(musteriId).Select(m => m.Id + ":" + m.Miktar));
        }

        [Fact]
        public void UrunTeslimati_SevkiyatSatiriBirKezRenksizStokDaListelenir()
        {
            TestDb.GirisYapilmis();
            // Stock 1 has two barcodes and two colours, stock 6 none.
            TestDb.Erp(@"INSERT INTO sevkiyatfisi (id, tarih, sevktarihi, subekodu, durum, olusturan) VALUES (901, '2001-01-01', '2001-01-02', 'MERKEZ', 1, 'T1@127.0.0.1');
                  INSERT INTO sevkiyatfiskalemleri (id, fisid, stokid, musteriid, stokhareketid, miktar, durum) VALUES
                  (901, 901, 1, 1, 15, 1, 0), (902, 901, 6, 1, 15, 1, 0)");

            List<UrunTeslim> liste = FrmUrunTeslim.SevkiyatListesi(new DateTime(2001, 1, 1), new DateTime(2001, 1, 1));

            Assert.Equal(new[] { 901, 902 }, liste.Select(m => m.SevkKalemId).OrderBy(m => m));
            Assert.Null(liste.Single(m => m.StokId == 6).RenkId);
        }

        [Fact]
        public void UrunTeslimati_AdetiSifirSatirlarAtlanirHerMusteriyeBirIrsaliye()
        {
            var liste = new List<UrunTeslim>
            {
                new UrunTeslim { MusteriId = 1, Adet = 2 },
                new UrunTeslim { MusteriId = 2, Adet = 0 },
                new UrunTeslim { MusteriId = 3, Adet = 1 },
                new UrunTeslim { MusteriId = 1, Adet = 1 },
            };
            List<List<UrunTeslim>> irsaliyeler = FrmUrunTeslim.IrsaliyeGruplari(liste);
            Assert.Equal(new[] { "1:2", "3:1" }, irsaliyeler.Select(m => m[0].MusteriId + ":" + m.Count));

            Assert.Empty(FrmUrunTeslim.IrsaliyeGruplari(liste.Where(m => m.Adet == 0)));
        }

        // ---------- Fiyat Gör (Offline) ----------

        static void TeraziStoku()
        {
            TestDb.Yeni();
            TestDb.Scalar("INSERT INTO stoklar (Id, Kodu, BarkodKodu, Cinsi, Birim, Carpan) VALUES (7, 'PEY01', '12345', 'Beyaz Peynir', 'KG', 1)");
            TestDb.Scalar(@"INSERT INTO fiyatlar (Id, StokId, Aciklama, FiyatCinsi, DovizKodu, AlisSatis, Tarih, Birim, Fiyat, Carpan) VALUES
                (1, 7, 'Perakende', '1', 'TL', 'S', '2024-01-01 00:00:00', 'KG', 250, 1),
                (2, 7, 'Alış', '1', 'TL', 'A', '2024-01-01 00:00:00', 'KG', 180, 1)");
        }

        [Fact]
        public void FiyatGorOffline_TeraziBarkoduStokVeFiyatlariniGosterir()
        {
            TeraziStoku();
            Program.Kullanici = new Kullanici { AlisFiyatiGor = true };

            Stok stok = LocalDal.BarkoddanStokBilgisiGetir("2712345012508");

            Assert.Equal("PEY01|Beyaz Peynir|KG", stok.Kodu + "|" + stok.Cinsi + "|" + stok.Birim);
            Assert.Equal(new[] { "S:250", "A:180" }, FrmFiyatOffline.Fiyatlar(stok.Barkodu).Select(m => m.AlisSatis + ":" + m.Tutar));
        }

        [Fact]
        public void FiyatGorOffline_AlisFiyatiYetkisizeGizliBilinmeyenBarkodBulunmaz()
        {
            TeraziStoku();
            Program.Kullanici = new Kullanici { AlisFiyatiGor = false };

            Assert.Equal(new[] { "S" }, FrmFiyatOffline.Fiyatlar("12345").Select(m => m.AlisSatis));
            Assert.Null(LocalDal.BarkoddanStokBilgisiGetir("869000000001"));
            Assert.Null(LocalDal.BarkoddanStokBilgisiGetir("2799999012508"));
        }

        // ---------- Yazıcı Ayarları ----------

        static YaziciAyar Ekrandaki(FrmYaziciAyarlar f)
        {
            return (YaziciAyar)f.Controls.OfType<PropertyGrid>().Single().SelectedObject;
        }

        [Fact]
        public void YaziciAyarlari_KaydedilipGeriOkunur()
        {
            File.Delete(FrmYaziciAyarlar.DosyaYolu);
            using (var f = new FrmYaziciAyarlar())
            {
                Assert.Null(Ekrandaki(f).Port);
                Ekrandaki(f).Port = "COM3";
                Ekrandaki(f).FaturaNoX = 120;
                f.Menu.MenuItems[0].PerformClick();
            }

            using (var f = new FrmYaziciAyarlar())
                Assert.Equal("COM3|120", Ekrandaki(f).Port + "|" + Ekrandaki(f).FaturaNoX);
        }

        [Fact]
        public void YaziciAyarlari_VazgecDosyayiBozmazYeniKayitEskisininYerineGecer()
        {
            YaziciAyar.SaveYaziciAyar(new YaziciAyar { Port = "UZUN-BIR-PORT-ADI-" + new string('X', 200), UrunAdiY = 7 }, FrmYaziciAyarlar.DosyaYolu);
            string once = File.ReadAllText(FrmYaziciAyarlar.DosyaYolu);
            using (var f = new FrmYaziciAyarlar())
            {
                Ekrandaki(f).Port = "COM9";
                f.Menu.MenuItems[1].PerformClick();
            }
            Assert.Equal(once, File.ReadAllText(FrmYaziciAyarlar.DosyaYolu));

            YaziciAyar.SaveYaziciAyar(new YaziciAyar { Port = "COM1" }, FrmYaziciAyarlar.DosyaYolu);
            YaziciAyar okunan = YaziciAyar.LoadFromFile(FrmYaziciAyarlar.DosyaYolu);
            Assert.Equal("COM1|0", okunan.Port + "|" + okunan.UrunAdiY);
        }
    }
}
