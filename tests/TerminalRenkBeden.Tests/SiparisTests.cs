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
