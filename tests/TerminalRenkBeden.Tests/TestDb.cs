using System;
using System.Collections.Generic;
using System.IO;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using TerminalRenkBeden;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TerminalRenkBeden.Tests
{
    /// <summary>
    /// Test helper: a fresh terminal.db from the shipped schema, with the settings the start
    /// loads, and the users and definitions imported from the ERP stand-in where asked.
    /// </summary>
    public static class TestDb
    {
        public static void Yeni()
        {
            SQLiteConnection.ClearAllPools();
            File.Delete(new SQLiteConnectionStringBuilder(Dal.LocalConnString).DataSource);
            Program.VeritabaniOlustur();
            Program.AyarlariYukle();
        }

        /// <summary>
        /// Fresh database with the ERP's users and definitions, logged in as the sample user.
        /// </summary>
        public static void GirisYapilmis()
        {
            Yeni();
            Forms.FrmGiris.KullanicilariIceAktar();
            Program.Kullanici = LocalDal.KullaniciGirisi("T1", "1234");
            Assert.NotNull(Program.Kullanici);
        }

        /// <summary>
        /// Runs SQL on terminal.db with values @p0, @p1, ... and returns the first value.
        /// </summary>
        public static object Scalar(string sql, params object[] degerler)
        {
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(sql, conn))
                {
                    for (int i = 0; i < degerler.Length; i++)
                        cmd.Parameters.AddWithValue("@p" + i, degerler[i]);
                    return cmd.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Runs SQL on the ERP stand-in with values @p0, @p1, ... and returns the first value.
        /// </summary>
        public static object Erp(string sql, params object[] degerler)
        {
            using (var conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                conn.Open();
                using (var cmd = new MySqlCommand(sql, conn))
                {
                    for (int i = 0; i < degerler.Length; i++)
                        cmd.Parameters.AddWithValue("@p" + i, degerler[i]);
                    return cmd.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Calls a form's private event handler (its own or its base form's), as a click on its
        /// control or menu item does, or as a key does with the given event arguments.
        /// </summary>
        public static void Tikla(Form form, string handler, EventArgs e = null)
        {
            Type tip = form.GetType();
            while (tip.GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) == null) tip = tip.BaseType;
            tip.GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .Invoke(form, new object[] { null, e ?? EventArgs.Empty });
        }

        /// <summary>
        /// Sends a control a key press (WM_KEYDOWN) through its own key handling, as the keypad does.
        /// </summary>
        public static void TusaBas(Control kontrol, Keys tus)
        {
            Message m = Message.Create(kontrol.Handle, 0x100, (IntPtr)tus, IntPtr.Zero);
            kontrol.PreProcessMessage(ref m);
        }

        public static T Bul<T>(Form form, string ad) where T : Control
        {
            return (T)form.Controls.Find(ad, true).Single();
        }

        /// <summary>
        /// The binding source behind a form's grid (a private field of the form or its base form).
        /// </summary>
        public static BindingSource Liste(Form form, string alan)
        {
            Type tip = form.GetType();
            while (tip.GetField(alan, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) == null) tip = tip.BaseType;
            return (BindingSource)tip.GetField(alan, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).GetValue(form);
        }

        /// <summary>
        /// Runs eylem while answering the modal windows it opens as a user would: a message box
        /// gets cevap ("Yes" unless given); any other window is noted by its type name and handed
        /// to pencerede, which ends it, or else closed.
        /// </summary>
        public static List<string> Diyalogla(Action eylem, DialogResult cevap = DialogResult.Yes, Action<Form> pencerede = null)
        {
            var acilanlar = new List<string>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form ust = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (ust == null) return;
                if (ust.GetType().Name == "MessageBoxForm")
                    ust.DialogResult = cevap;
                else if (!acilanlar.Contains(ust.GetType().Name + "#" + ust.GetHashCode()))
                {
                    acilanlar.Add(ust.GetType().Name + "#" + ust.GetHashCode());
                    if (pencerede != null) pencerede(ust);
                    else ust.BeginInvoke((MethodInvoker)ust.Close);
                }
            };
            timer.Start();
            try
            {
                eylem();
            }
            finally
            {
                timer.Stop();
            }
            return acilanlar.Select(m => m.Split('#')[0]).ToList();
        }
    }
}
