using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using TerminalRenkBeden.Entities;
using Xunit;

namespace TerminalRenkBeden.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Drives the licence window as a user would: a wrong key is typed and refused, then
        /// Vazgeç. The program goes on as demo and nothing is stored.
        /// </summary>
        [Fact]
        public void LisanssizCihazDemoKalirVeYanlisAnahtarReddedilir()
        {
            Registry.LocalMachine.DeleteSubKeyTree(Program.LisansAnahtari, false);
            int adim = 0;
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form acik = Application.OpenForms.Cast<Form>().LastOrDefault();
                if (acik is Forms.FrmLisans && adim == 0)
                {
                    adim = 1;
                    acik.Controls["txt_Lisans"].Text = "0000-0000-0000-0000-0000-0000-0000-0000";
                    acik.BeginInvoke((MethodInvoker)((Button)acik.Controls["btn_Onayla"]).PerformClick);
                }
                else if (adim == 1 && !(acik is Forms.FrmLisans))
                {
                    adim = 2;
                    acik.Close();
                }
                else if (adim == 2 && acik is Forms.FrmLisans)
                {
                    adim = 3;
                    ((Button)acik.Controls["btn_Vazgec"]).PerformClick();
                }
            };
            timer.Start();
            Program.LisansKontrol();
            timer.Stop();

            Assert.Equal(3, adim);
            Assert.True(Program.IsDemo);
            Assert.Equal("", Program.LicenseKey);
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Program.LisansAnahtari))
                Assert.Null(key.GetValue("LicenseKey"));
        }

        /// <summary>
        /// "Kullanıcıları Al" on a fresh device fills the user list and the definitions from the
        /// ERP; the sample user logs in with its password, a wrong password is refused.
        /// </summary>
        [Fact]
        public void KullanicilarAlinirVeSifreyleGirisYapilir()
        {
            TestDb.Yeni();
            Assert.Empty(LocalDal.KullaniciListesi());
            Assert.Empty(Program.Tanimlar);

            Forms.FrmGiris.KullanicilariIceAktar();

            Assert.Contains("T1", LocalDal.KullaniciListesi());
            Assert.Equal("18", Program.Tanimlar["Kdv4"]);
            Assert.Equal("2", Program.Tanimlar["YuvarlamaSayisi"]);
            Assert.Null(LocalDal.KullaniciGirisi("T1", "yanlis"));
            Kullanici kullanici = LocalDal.KullaniciGirisi("T1", "1234");
            Assert.Equal("MERKEZ", kullanici.Sube);
            Assert.True(kullanici.YeniSatisFat);
            Assert.Equal(1, kullanici.DefaultCariId);
        }
    }
}
