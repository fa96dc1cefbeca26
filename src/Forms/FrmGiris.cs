/*
 * Login form: on load it fills a drop-down list with the local users, checks the chosen name and
 * typed password through LocalDal, and on success stores the user in Program.Kullanici and closes
 * with DialogResult.OK. The import menu reads users and definitions through ImportDal, rewrites
 * the local store, refreshes Program.Tanimlar and reloads the list. Çıkış closes with Cancel. Each
 * handler that can fail passes the exception to HandleException instead of letting it leave the
 * form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TerminalRenkBeden.Entities;

namespace TerminalRenkBeden.Forms
{
    /// <summary>
    /// Login: the user picks a terminal user and types its password. "Kullanıcıları Al" fetches
    /// the users and the definitions from the ERP database, as a fresh device has none.
    /// </summary>
    public class FrmGiris : FrmBase
    {
        private MainMenu mainMenu1;
        private MenuItem menuKullanicilariAl;
        private MenuItem menuCikis;
        private Label lblKullanici;
        private ComboBox cmbKullanici;
        private Label lblSifre;
        private TextBox txtSifre;
        private Button btnGiris;

        private System.ComponentModel.IContainer components = null;

        public FrmGiris()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the local users and definitions with those of the ERP database. Both are read
        /// before the old ones are deleted, so a failed read leaves the device as it was.
        /// </summary>
        public static void KullanicilariIceAktar()
        {
            var kullanicilar = ImportDal.KullanicilariAl();
            var tanimlar = ImportDal.TanimlariAl();

            DeleteDal.ClearUsersAndTanimlar();
            ImportDal.KullanicilariAktar(kullanicilar);
            ImportDal.TanimlariAktar(tanimlar);
            // The import time recorded is the device clock at this moment.
            ImportDal.UpdateTimeGuncelle(DateTime.Now);
            // Reloaded from the local store just written, so Program.Tanimlar matches the imported
            // definitions.
            Program.Tanimlar = LocalDal.TanimlariGetir();
        }

        private void KullaniciListesiniYukle()
        {
            // Rebinding the data source reloads the list. With the DropDownList style the user can
            // only choose a listed name, so cmbKullanici.Text is always one of these entries or
            // empty.
            cmbKullanici.DataSource = LocalDal.KullaniciListesi();
        }

        private void FrmGiris_Load(object sender, EventArgs e)
        {
            try
            {
                KullaniciListesiniYukle();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        private void menuKullanicilariAl_Click(object sender, EventArgs e)
        {
            try
            {
                // The wait cursor stays until the finally block resets it, also when the import
                // throws.
                Cursor.Current = Cursors.WaitCursor;
                KullanicilariIceAktar();
                // Reloaded after the import so the list shows the newly imported users.
                KullaniciListesiniYukle();
                MessageBox.Show("Kullanıcılar alındı.");
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void btnGiris_Click(object sender, EventArgs e)
        {
            try
            {
                Kullanici kullanici = LocalDal.KullaniciGirisi(cmbKullanici.Text, txtSifre.Text);
                // A null result is the only failed-login case; the form stays open for another
                // try.
                if (kullanici == null)
                {
                    ShowMessageBoxForError("Kullanıcı adı veya şifre hatalı!");
                    // Selecting the password lets the next typing replace it.
                    txtSifre.SelectAll();
                    txtSifre.Focus();
                    return;
                }

                // Other forms read the logged-in user from here; FrmSayim, for example, takes
                // SayimdaElleAdet from it.
                Program.Kullanici = kullanici;
                // OK tells whoever showed this form that login succeeded; menuCikis sets Cancel
                // for the other outcome.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        private void txtSifre_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the password box submits like the login button, with the same checks and
            // messages.
            if (e.KeyCode == Keys.Enter) btnGiris_Click(sender, e);
        }

        private void menuCikis_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            mainMenu1 = new MainMenu();
            menuKullanicilariAl = new MenuItem();
            menuCikis = new MenuItem();
            lblKullanici = new Label();
            cmbKullanici = new ComboBox();
            lblSifre = new Label();
            txtSifre = new TextBox();
            btnGiris = new Button();
            SuspendLayout();
            // 
            // menuKullanicilariAl
            // 
            menuKullanicilariAl.Text = "Kullanıcıları Al";
            menuKullanicilariAl.Click += new EventHandler(menuKullanicilariAl_Click);
            // 
            // menuCikis
            // 
            menuCikis.Text = "Çıkış";
            menuCikis.Click += new EventHandler(menuCikis_Click);
            // 
            // mainMenu1
            // 
            mainMenu1.MenuItems.Add(menuKullanicilariAl);
            mainMenu1.MenuItems.Add(menuCikis);
            // 
            // lblKullanici
            // 
            lblKullanici.Location = new Point(14, 20);
            lblKullanici.Name = "lblKullanici";
            lblKullanici.Size = new Size(100, 20);
            lblKullanici.Text = "Kullanıcı";
            // 
            // cmbKullanici
            // 
            cmbKullanici.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbKullanici.Location = new Point(14, 43);
            cmbKullanici.Name = "cmbKullanici";
            cmbKullanici.Size = new Size(216, 23);
            cmbKullanici.TabIndex = 0;
            // 
            // lblSifre
            // 
            lblSifre.Location = new Point(14, 76);
            lblSifre.Name = "lblSifre";
            lblSifre.Size = new Size(100, 20);
            lblSifre.Text = "Şifre";
            // 
            // txtSifre
            // 
            txtSifre.Location = new Point(14, 99);
            txtSifre.Name = "txtSifre";
            txtSifre.PasswordChar = '*';
            txtSifre.Size = new Size(216, 23);
            txtSifre.TabIndex = 1;
            txtSifre.KeyDown += new KeyEventHandler(txtSifre_KeyDown);
            // 
            // btnGiris
            // 
            btnGiris.Location = new Point(158, 137);
            btnGiris.Name = "btnGiris";
            btnGiris.Size = new Size(72, 20);
            btnGiris.TabIndex = 2;
            btnGiris.Text = "Giriş";
            btnGiris.Click += new EventHandler(btnGiris_Click);
            // 
            // FrmGiris
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoScroll = true;
            ClientSize = new Size(238, 240);
            Controls.Add(btnGiris);
            Controls.Add(txtSifre);
            Controls.Add(lblSifre);
            Controls.Add(cmbKullanici);
            Controls.Add(lblKullanici);
            Menu = mainMenu1;
            Name = "FrmGiris";
            Text = "Giriş";
            Load += new EventHandler(FrmGiris_Load);
            ResumeLayout(false);
        }
    }
}
