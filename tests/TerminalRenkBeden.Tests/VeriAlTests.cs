using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using TerminalRenkBeden;
using TerminalRenkBeden.Entities;
using TerminalRenkBeden.Forms;
using TerminalRenkBeden.Helpers;
using Xunit;

namespace TerminalRenkBeden.Tests
{
    /// <summary>
    /// Veri Al (FrmVeriAl's steps on their worker thread, as btnEsitle_Click starts them) and
    /// Stok Bakiye/Fiyat (FrmStokBakiye's lookup and grid layouts), against the ERP stand-in.
    /// </summary>
    public class VeriAlTests
    {
        // Runs the given steps of the form one after another, each on the form's worker thread.
        static void AdimlariCalistir(FrmVeriAl frm, params Action[] adimlar)
        {
            foreach (Action adim in adimlar)
            {
                frm.Finished = false;
                frm.ThreadStart(adim);
                Assert.True(frm.WorkerThread.Join(60000), "adım bitmedi");
                Assert.True(frm.Finished);
                Assert.False(frm.Error);
            }
        }

        static long Sayi(string sql) => Convert.ToInt64(TestDb.Scalar(sql));

        [Fact]
        public void VeriAl_TumAdimlar_TerminalDbStandIndekiVeriyiTutar()
        {
            TestDb.GirisYapilmis();
            using (var frm = new FrmVeriAl())
                AdimlariCalistir(frm, frm.MuhasebeGruplariniAktar, frm.SubeleriAktar, frm.BirimleriAktar,
                    frm.DepolariAktar, frm.StoklariAktar, frm.FiyatlariAktar, frm.CarileriAktar);

            Assert.Equal("GİYİM %10", TestDb.Scalar("SELECT Aciklama FROM muhasebegruplari WHERE Kod = 'GY10'"));
            Assert.Equal(2L, Sayi("SELECT COUNT(*) FROM subeler"));
            Assert.Equal(12m, Convert.ToDecimal(TestDb.Scalar("SELECT Carpan FROM birimler WHERE Miktar = 'KOLI'")));
            Assert.Equal("ANKARA", TestDb.Scalar("SELECT DepoSube FROM depolar WHERE DepoKodu = 'ANK01'"));
            Assert.Equal(3L, Sayi("SELECT COUNT(*) FROM barkodtipleri"));

            // One row per barcode of an active, non-service stock, with its variant and unit.
            Assert.Equal(9L, Sayi("SELECT COUNT(*) FROM stoklar"));
            Assert.Equal("MAVİ L", TestDb.Scalar("SELECT Renk || ' ' || Beden FROM stoklar WHERE BarkodKodu = '8690000000028'"));
            Assert.Equal("KOLI 12", TestDb.Scalar("SELECT Birim || ' ' || Carpan FROM stoklar WHERE BarkodKodu = '8690000000042'"));
            Assert.Equal(0L, Sayi("SELECT COUNT(*) FROM stoklar WHERE BarkodKodu IN ('8690000000097', '8690000000103')"));

            // Today's rate; every active price, a price without a unit with multiplier 1.
            Assert.Equal(34.5035m, Convert.ToDecimal(TestDb.Scalar("SELECT Kur FROM doviz WHERE DovizKodu = 'USD'")));
            Assert.Equal(19L, Sayi("SELECT COUNT(DISTINCT Id) FROM fiyatlar"));
            Assert.Equal(1m, Convert.ToDecimal(TestDb.Scalar("SELECT Carpan FROM fiyatlar WHERE Aciklama = 'Perakende' AND StokId = 2")));
            Assert.Equal(12m, Convert.ToDecimal(TestDb.Scalar("SELECT Carpan FROM fiyatlar WHERE Aciklama = 'Perakende Koli'")));

            Assert.Equal(4L, Sayi("SELECT COUNT(*) FROM cariler"));
            Assert.Equal("PERAKENDE MÜŞTERİ", TestDb.Scalar("SELECT Unvan FROM cariler WHERE Id = 1"));
        }

        [Fact]
        public void VeriAl_Stok_SayfaSinirindaHerBarkodBirKez()
        {
            TestDb.GirisYapilmis();
            // After the 9 sample rows, 4985 one-barcode stocks and one with 10 barcodes (rows 4995
            // to 5004), so that stock spans the 5000-row page boundary.
            TestDb.Erp(@"INSERT INTO stok (Id, Kodu, Cinsi, Birim, aktif) SELECT 1000 + seq, CONCAT('T', seq), 'Test', 'ADET', 1 FROM seq_1_to_4986;
INSERT INTO stokbarkodlari (StokID, BarkodKodu, BarkodTipi) SELECT 1000 + seq, CONCAT('99', seq), 'EAN13' FROM seq_1_to_4985;
INSERT INTO stokbarkodlari (StokID, BarkodKodu, BarkodTipi) SELECT 5986, CONCAT('77', seq), 'EAN13' FROM seq_1_to_10;");
            try
            {
                using (var frm = new FrmVeriAl())
                    AdimlariCalistir(frm, frm.StoklariAktar);

                Assert.Equal(9L + 4985 + 10, Sayi("SELECT COUNT(DISTINCT BarkodKodu) FROM stoklar"));
                Assert.Equal(9L + 4985 + 10, Sayi("SELECT COUNT(*) FROM stoklar"));
            }
            finally
            {
                TestDb.Erp("DELETE FROM stokbarkodlari WHERE StokID >= 1000; DELETE FROM stok WHERE Id >= 1000;");
            }
        }

        [Fact]
        public void VeriAl_KullaniciFiltreleri_VeFiltreleriDevreDisiBirak()
        {
            TestDb.GirisYapilmis();
            Program.Kullanici = LocalDal.KullaniciGirisi("T2", "5678");
            using (var frm = new FrmVeriAl())
                AdimlariCalistir(frm, frm.StoklariAktar, frm.CarileriAktar);

            // T2 sees GIYIM and KIRTASIYE stocks and Ankara customers only.
            Assert.Equal("1,3,4", TestDb.Scalar("SELECT group_concat(DISTINCT Id) FROM (SELECT Id FROM stoklar ORDER BY Id)"));
            Assert.Equal("2,4", TestDb.Scalar("SELECT group_concat(Id) FROM (SELECT Id FROM cariler ORDER BY Id)"));

            // With the override box the count and every page read all active rows.
            Assert.Equal(4, ImportDal.AlinacakCariSayisi(true));
            Assert.Equal(4, ImportDal.CarileriAl(0, 5000, true).Count);
            Assert.Equal(9, ImportDal.AlinacakStokSayisi(true));
            Assert.Equal(9, ImportDal.StoklariAl(0, 5000, true).Count);
        }

        [Fact]
        public void VeriAl_YeniStokSayisi_YalnizCihazdaAcilanStoklar()
        {
            TestDb.GirisYapilmis();
            using (var frm = new FrmVeriAl())
                AdimlariCalistir(frm, frm.StoklariAktar);
            Assert.Equal(0, ImportDal.YeniStokSayisi());

            ImportDal.StoklariSilmedenAktar(new List<Stok> { new Stok { Id = 0, Kodu = "YENI", Barkodu = "123", Yeni = true } }, 0, 1);
            Assert.Equal(1, ImportDal.YeniStokSayisi());
        }


        [Fact]
        public void StokBakiye_Barkod_DepoBakiyeleriVeFiyatlar()
        {
            TestDb.GirisYapilmis();
            using (var frm = new FrmStokBakiye())
            {
                // Before any lookup: into the empty balance grid, then back to the barcode box.
                frm.Show();
                TestDb.Bul<DataGrid>(frm, "gridBakiye").Focus();
                TestDb.Bul<TextBox>(frm, "txtBarkod").Focus();

                frm.StokId = DrarizaDal.BarkoddanStokIdGetir("8690000000028");
                frm.StokBakiyeGetir();
                frm.StokFiyatGetir();

                var bakiye = (DataTable)TestDb.Bul<DataGrid>(frm, "gridBakiye").DataSource;
                // Other tests move this stock between depots; its total and ANK01's part stay.
                Assert.Contains("ANK01 10", bakiye.Rows.Cast<DataRow>().Select(r => r["DEPOKODU"] + " " + Convert.ToDecimal(r["BAKIYE"]).ToString("0")));
                Assert.Equal(42m, bakiye.Rows.Cast<DataRow>().Sum(r => Convert.ToDecimal(r["BAKIYE"])));
                Assert.Equal("Tişört Basic", TestDb.Bul<TextBox>(frm, "textBox1").Text);

                // Moving past the last price, as the Down key does, adds no blank price.
                var fiyat = TestDb.Bul<DataGrid>(frm, "gridFiyat");
                fiyat.CurrentCell = new DataGridCell(3, 0);
                Assert.Equal(3, ((DataTable)fiyat.DataSource).DefaultView.Count);

                // A stock with no price, scanned in the barcode box after one with per-unit prices,
                // leaves the price grid and the per-unit grid empty, the latter with its columns kept;
                // tapping it then is harmless. Each grid's last row, highlighted as a tap on its
                // header does, is let go: the Down key then works in each.
                TestDb.Bul<TextBox>(frm, "txtBarkod").Select();
                BarkodOkut(frm, "8690000000035");
                var birim = TestDb.Bul<DataGrid>(frm, "gridFiyatBirim");
                Assert.NotEqual(0, ((DataTable)birim.DataSource).Rows.Count);
                var gridler = new[] { TestDb.Bul<DataGrid>(frm, "gridBakiye"), fiyat, birim };
                foreach (var grid in gridler) grid.Select(((DataTable)grid.DataSource).DefaultView.Count - 1);
                BarkodOkut(frm, "8690000000097");
                foreach (var grid in gridler) TestDb.TusaBas(grid, Keys.Down);
                fiyat.Select();
                Assert.Equal(0, ((DataTable)fiyat.DataSource).DefaultView.Count);
                Assert.Equal(0, ((DataTable)birim.DataSource).Rows.Count);
                Assert.Equal(2, birim.TableStyles[0].GridColumnStyles.Count);

                // With the ERP gone, moving through the prices by hand reports the error; the form stays up.
                BarkodOkut(frm, "8690000000035");
                frm.ConnString = new MySqlConnectionStringBuilder(frm.ConnString) { Port = 1, ConnectionTimeout = 2 }.ToString();
                Assert.Equal(new[] { "FrmError" }, TestDb.Diyalogla(() => fiyat.CurrentCell = new DataGridCell(1, 0)));
            }
        }

        [Fact]
        public void StokBakiye_AlisFiyatiGorYoksaAlisFiyatiGizli_BilinmeyenBarkodSifir()
        {
            TestDb.GirisYapilmis();
            Program.Kullanici = LocalDal.KullaniciGirisi("T2", "5678");
            Assert.Equal(0, DrarizaDal.BarkoddanStokIdGetir("0000000000000"));
            using (var frm = new FrmStokBakiye())
            {
                frm.StokId = DrarizaDal.BarkoddanStokIdGetir("8690000000028");
                frm.StokFiyatGetir();
                var fiyatlar = ((DataTable)TestDb.Bul<DataGrid>(frm, "gridFiyat").DataSource).DefaultView;
                Assert.Equal("S,S", string.Join(",", fiyatlar.Cast<DataRowView>().Select(r => r["alissatis"])));
            }
        }

        [Fact]
        public void StokBakiye_KayitliGridGorunumu_FormAcilincaUygulanir()
        {
            TestDb.GirisYapilmis();
            Program.GridGorunumAyar = new List<GridGorunum>
            {
                new GridGorunum { FormName = "FrmStokBakiye", GridName = "gridBakiye", KolonGorunum = new List<GridKolon>
                {
                    new GridKolon { FieldName = "BAKIYE", Caption = "Bakiye", Width = 50, Visible = true },
                    new GridKolon { FieldName = "DEPOKODU", Caption = "Depo", Width = 50, Visible = true },
                } },
                new GridGorunum { FormName = "FrmStokBakiye", GridName = "gridFiyat", KolonGorunum = new List<GridKolon>
                {
                    new GridKolon { FieldName = "fiyat", Caption = "Tutar", Width = 50, Visible = true },
                } },
            };
            using (var frm = new FrmStokBakiye())
            {
                frm.Show();
                frm.StokId = 1;
                frm.StokBakiyeGetir();
                frm.StokFiyatGetir();

                var bakiye = TestDb.Bul<DataGrid>(frm, "gridBakiye");
                Assert.Equal("Bakiye,Depo", string.Join(",", bakiye.TableStyles[0].GridColumnStyles.Cast<DataGridColumnStyle>().Select(c => c.HeaderText)));
                Assert.Equal("Tutar", TestDb.Bul<DataGrid>(frm, "gridFiyat").TableStyles[0].GridColumnStyles[0].HeaderText);
                Assert.Equal("Tişört Basic", TestDb.Bul<TextBox>(frm, "textBox1").Text);
                frm.Close();
            }
        }

        // Reads a barcode into Stok Bakiye/Fiyat as the Enter key in its barcode box does.
        static void BarkodOkut(FrmStokBakiye frm, string barkod)
        {
            TestDb.Bul<TextBox>(frm, "txtBarkod").Text = barkod;
            Assert.Empty(TestDb.Diyalogla(() => TestDb.Tikla(frm, "txtBarkod_KeyDown", new KeyEventArgs(Keys.Enter))));
        }

        /// <summary>
        /// A column hidden by the saved layout and the form's own hidden Cinsi column stay hidden
        /// at the next lookup, which binds new data.
        /// </summary>
        [Fact]
        public void StokBakiye_GizliKolonlarYeniAramadaGizliKalir()
        {
            TestDb.GirisYapilmis();
            Program.GridGorunumAyar = new List<GridGorunum>
            {
                new GridGorunum { FormName = "FrmStokBakiye", GridName = "gridFiyat", KolonGorunum = new List<GridKolon>
                {
                    new GridKolon { FieldName = "fiyataciklama", Caption = "Açıklama", Width = 60, Visible = true },
                    new GridKolon { FieldName = "fiyat", Caption = "Fiyat", Width = 50, Visible = false },
                } },
            };
            using (var frm = new FrmStokBakiye())
            {
                frm.Show();
                BarkodOkut(frm, "8690000000028");
                BarkodOkut(frm, "8690000000042");

                Assert.Equal(0, TestDb.Bul<DataGrid>(frm, "gridFiyat").TableStyles[0].GridColumnStyles["fiyat"].Width);
                Assert.Equal(0, TestDb.Bul<DataGrid>(frm, "gridBakiye").TableStyles[0].GridColumnStyles["Cinsi"].Width);
                frm.Close();
            }
        }

        /// <summary>
        /// The grid layout window's Kaydet takes the width still being typed in its cell: the grid
        /// gets it at once and it is saved for the next start.
        /// </summary>
        [Fact]
        public void StokBakiye_GridGorunumuKaydetAcikHucreDuzenlemesiniAlir()
        {
            TestDb.GirisYapilmis();
            string dosya = SerializeConfig<List<GridGorunum>>.FullPath(Program.GridGorunumDosyasi);
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var ayar = Application.OpenForms.OfType<FrmGridGorunum>().FirstOrDefault(f => f.Visible);
                if (ayar == null) return;
                timer.Stop();
                var kolonlar = TestDb.Bul<DataGrid>(ayar, "gridKolonlar");
                kolonlar.CurrentCell = new DataGridCell(1, 2);
                ((DataGridTextBoxColumn)kolonlar.TableStyles[0].GridColumnStyles["Width"]).TextBox.Text = "99";
                TestDb.Tikla(ayar, "menuKaydet_Click");
            };
            try
            {
                using (var frm = new FrmStokBakiye())
                {
                    frm.Show();
                    timer.Start();
                    TestDb.Tikla(frm, "btnGridGorunumBakiye_Click");
                    Assert.Equal(99, TestDb.Bul<DataGrid>(frm, "gridBakiye").TableStyles[0].GridColumnStyles["GIREN"].Width);
                    frm.Close();
                }
                Program.AyarlariYukle();
                Assert.Equal("GIREN 99", Program.GridGorunumAyar.Single().KolonGorunum.Select(m => m.FieldName + " " + m.Width).ElementAt(1));
            }
            finally
            {
                timer.Stop();
                File.Delete(dosya);
            }
        }
    }
}
