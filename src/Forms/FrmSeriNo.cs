/*
 * Collects unique serial numbers for one document line. Enter in the text box passes the text to
 * SeriNoEkle, Sil removes the selected entry, and the list box is the only store until Tamam
 * copies it into SeriNoList. MevcutSeriNolar must be set before typing starts, or the check
 * against other lines cannot see their numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TerminalRenkBeden.Entities;

namespace TerminalRenkBeden.Forms
{
    /// <summary>
    /// Serial numbers of one serial-tracked line, scanned or typed one by one. A number already on
    /// another line (MevcutSeriNolar) or already in this list is refused. The caller reads
    /// SeriNoList after the form closes: null when the user cancels, the list (possibly empty)
    /// after Tamam.
    /// </summary>
    public class FrmSeriNo : FrmBase
    {
        private MainMenu mainMenu1;
        private MenuItem menuTamam;
        private MenuItem menuVazgec;
        private Label label1;
        private TextBox txtSeriNo;
        private Button btnSil;
        private ListBox lstSeriNo;
        private Label lblStok;

        public List<string> MevcutSeriNolar { get; set; }
        public List<string> SeriNoList { get; private set; }

        public FrmSeriNo()
        {
            InitializeComponent();
            // Starts empty so SeriNoEkle can call Contains at once. A caller replaces it with the
            // numbers already used on other lines.
            MevcutSeriNolar = new List<string>();
        }

        /// <summary>
        /// A new line: starts with the numbers the line already carries, usually none.
        /// </summary>
        public FrmSeriNo(DokumanRow row)
            : this(row.SeriNoListe)
        {
            lblStok.Text = row.StokCinsi;
        }

        /// <summary>
        /// An existing line: starts with its numbers, which the user may add to or remove.
        /// </summary>
        public FrmSeriNo(List<string> seriNolar)
            : this()
        {
            // A null list gives an empty start. The given numbers bypass SeriNoEkle, so duplicates
            // among them are added as they are.
            foreach (string s in seriNolar ?? new List<string>())
                lstSeriNo.Items.Add(s);
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuTamam = new System.Windows.Forms.MenuItem();
            this.menuVazgec = new System.Windows.Forms.MenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.txtSeriNo = new System.Windows.Forms.TextBox();
            this.btnSil = new System.Windows.Forms.Button();
            this.lstSeriNo = new System.Windows.Forms.ListBox();
            this.lblStok = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuTamam);
            this.mainMenu1.MenuItems.Add(this.menuVazgec);
            // 
            // menuTamam
            // 
            this.menuTamam.Text = "Tamam";
            this.menuTamam.Click += new System.EventHandler(this.menuTamam_Click);
            // 
            // menuVazgec
            // 
            this.menuVazgec.Text = "Vazgeç";
            this.menuVazgec.Click += new System.EventHandler(this.menuVazgec_Click);
            // 
            // lblStok
            // 
            this.lblStok.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStok.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lblStok.Location = new System.Drawing.Point(3, 3);
            this.lblStok.Name = "lblStok";
            this.lblStok.Size = new System.Drawing.Size(232, 18);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(3, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 18);
            this.label1.Text = "Seri No:";
            // 
            // txtSeriNo
            // 
            this.txtSeriNo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSeriNo.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtSeriNo.Location = new System.Drawing.Point(55, 24);
            this.txtSeriNo.Name = "txtSeriNo";
            this.txtSeriNo.Size = new System.Drawing.Size(140, 19);
            this.txtSeriNo.TabIndex = 0;
            this.txtSeriNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSeriNo_KeyDown);
            // 
            // btnSil
            // 
            this.btnSil.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSil.Location = new System.Drawing.Point(199, 24);
            this.btnSil.Name = "btnSil";
            this.btnSil.Size = new System.Drawing.Size(36, 20);
            this.btnSil.TabIndex = 2;
            this.btnSil.Text = "Sil";
            this.btnSil.Click += new System.EventHandler(this.btnSil_Click);
            // 
            // lstSeriNo
            // 
            this.lstSeriNo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lstSeriNo.Location = new System.Drawing.Point(3, 49);
            this.lstSeriNo.Name = "lstSeriNo";
            this.lstSeriNo.Size = new System.Drawing.Size(232, 186);
            this.lstSeriNo.TabIndex = 1;
            // 
            // FrmSeriNo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 240);
            this.Controls.Add(this.lblStok);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtSeriNo);
            this.Controls.Add(this.btnSil);
            this.Controls.Add(this.lstSeriNo);
            this.Menu = this.mainMenu1;
            this.Name = "FrmSeriNo";
            this.Text = "Seri Numaraları";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Adds one number; returns why it was refused (empty, already in this list or on another
        /// line), or null when added.
        /// </summary>
        public string SeriNoEkle(string seriNo)
        {
            // Trimming first makes " A1 " and "A1" the same number, and blank input becomes the
            // empty case.
            seriNo = (seriNo ?? "").Trim();
            if (seriNo.Length == 0)
                return "Seri no boş bırakılamaz.";
            // The comparison is exact and case-sensitive, so "a1" is accepted next to "A1".
            if (lstSeriNo.Items.Contains(seriNo) || MevcutSeriNolar.Contains(seriNo))
                return seriNo + " seri numarası zaten girilmiş.";
            lstSeriNo.Items.Add(seriNo);
            return null;
        }

        private void txtSeriNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) return;
            string hata = SeriNoEkle(txtSeriNo.Text);
            if (hata != null) ShowMessageBoxForError(hata);
            // The box is cleared whether or not the number was refused, ready for the next scan.
            txtSeriNo.Text = "";
            txtSeriNo.Focus();
        }

        private void btnSil_Click(object sender, EventArgs e)
        {
            if (lstSeriNo.SelectedIndex > -1) lstSeriNo.Items.RemoveAt(lstSeriNo.SelectedIndex);
        }

        private void menuTamam_Click(object sender, EventArgs e)
        {
            // A new list is built from the current items. Until this runs, SeriNoList stays null.
            SeriNoList = lstSeriNo.Items.Cast<string>().ToList();
            Close();
        }

        private void menuVazgec_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
