using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using TerminalRenkBeden.Entities;
using TerminalRenkBeden.Forms;
using TerminalRenkBeden.Helpers;

namespace TerminalRenkBeden
{
    /// <summary>
    /// The program's start and the state shared by every form: the logged-in user, the
    /// definitions, the parameters, the grid layouts and the licence.
    /// </summary>
    public static class Program
    {
        public const string LisansAnahtari = @"Software\DrarizaTerminal\License";
        public const string ParametreDosyasi = "params.config";
        public const string GridGorunumDosyasi = "gridgorunum.config";
        public const string SemaDosyasi = "terminal.sql";

        public static Kullanici Kullanici;
        public static Dictionary<string, string> Tanimlar;
        public static List<Parameter> Parameters;
        public static List<GridGorunum> GridGorunumAyar;
        public static string StatusMessage;
        public static bool IsDemo = true;
        public static string LicenseKey;
        public static string DeviceKey;

        [STAThread]
        public static void Main()
        {
            try
            {
                VeritabaniOlustur();
                LisansKontrol();
                AyarlariYukle();

                using (FrmGiris giris = new FrmGiris())
                {
                    if (giris.ShowDialog() != DialogResult.OK) return;
                }

                Application.Run(new FrmMain());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + (ex.InnerException != null ? Environment.NewLine + ex.InnerException.Message : ""), "Hata!");
            }
        }

        /// <summary>
        /// The device key is always computed from this device; only the licence key comes from the
        /// registry. When they do not match, the licence window is shown and the program runs as
        /// demo unless a valid key is entered there.
        /// </summary>
        public static void LisansKontrol()
        {
            DeviceKey = Crypto.GetDeviceKey();
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(LisansAnahtari))
            {
                LicenseKey = Convert.ToString(key.GetValue("LicenseKey", ""));
            }

            IsDemo = Crypto.GetLicenseKey(DeviceKey) != LicenseKey;
            if (!IsDemo) return;

            using (FrmLisans form = new FrmLisans())
            {
                IsDemo = form.ShowDialog() != DialogResult.Yes;
            }
        }

        public static void AyarlariYukle()
        {
            Parameters = SerializeConfig<List<Parameter>>.Deserialize(ParametreDosyasi);
            GridGorunumAyar = File.Exists(SerializeConfig<List<GridGorunum>>.FullPath(GridGorunumDosyasi))
                ? SerializeConfig<List<GridGorunum>>.Deserialize(GridGorunumDosyasi)
                : new List<GridGorunum>();
            Tanimlar = LocalDal.TanimlariGetir();
        }

        /// <summary>
        /// Creates the local database from the schema shipped next to the exe when it does not
        /// exist yet.
        /// </summary>
        public static void VeritabaniOlustur()
        {
            string db = new SQLiteConnectionStringBuilder(Dal.LocalConnString).DataSource;
            if (File.Exists(db)) return;

            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(File.ReadAllText(SerializeConfig<string>.FullPath(SemaDosyasi)), conn))
                {
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
