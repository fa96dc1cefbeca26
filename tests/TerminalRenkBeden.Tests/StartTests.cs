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
        /// The login window on a fresh device: "Kullanıcıları Al" fills the user list and the
        /// definitions from the ERP; Giriş refuses a wrong password and logs the user in with
        /// the right one.
        /// </summary>
        [Fact]
        public void KullanicilarAlinirVeSifreyleGirisYapilir()
        {
            TestDb.Yeni();
            Program.Kullanici = null;
            Assert.Empty(Program.Tanimlar);
            using (var giris = new Forms.FrmGiris())
            {
                giris.Show();
                Assert.Empty(TestDb.Bul<ComboBox>(giris, "cmbKullanici").Items);
                TestDb.Diyalogla(() => TestDb.Tikla(giris, "menuKullanicilariAl_Click"));
                Assert.Equal("18", Program.Tanimlar["Kdv4"]);
                Assert.Equal("2", Program.Tanimlar["YuvarlamaSayisi"]);

                TestDb.Bul<ComboBox>(giris, "cmbKullanici").SelectedItem = "T1";
                TestDb.Bul<TextBox>(giris, "txtSifre").Text = "yanlis";
                TestDb.Diyalogla(() => TestDb.Tikla(giris, "btnGiris_Click"));
                Assert.Null(Program.Kullanici);

                TestDb.Bul<TextBox>(giris, "txtSifre").Text = "1234";
                TestDb.Tikla(giris, "btnGiris_Click");
                Assert.Equal(DialogResult.OK, giris.DialogResult);
            }
            Assert.Equal("MERKEZ", Program.Kullanici.Sube);
            Assert.True(Program.Kullanici.YeniSatisFat);
            Assert.Equal(1, Program.Kullanici.DefaultCariId);
        }
    }
}
