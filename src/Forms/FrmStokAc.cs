/*
 * Form for creating a new stock record: it gathers barcode, barcode type, stock code, description,
 * product group, unit, multiplier and the serial-number flag, then stores them as one row in the
 * local SQLite table stoklar. The constructor fills the combo boxes from LocalDal lists. The
 * barcode overload also prefills the barcode and code fields. The create menu checks the text
 * fields, builds a Stok and hands it to YeniStokAc, which runs a duplicate check, takes the next
 * Id, looks up the accounting data and inserts, all inside one transaction. Callers read
 * DialogResult, which is OK only after a row was inserted.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data.SQLite;

using TerminalRenkBeden.Entities;
using TerminalRenkBeden.Helpers;

namespace TerminalRenkBeden.Forms
{
    using MySql = TerminalRenkBeden.Helpers.MySql;

    /// <summary>
    /// Shown as a dialog, so the caller learns the outcome through DialogResult, not through a
    /// return value.
    /// </summary>
    public class FrmStokAc : FrmBase
    {
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private TextBox txtBarkod;
        private TextBox txtStokCinsi;
        private TextBox txtStokKodu;
        private ComboBox cmbBarkodTipi;
        private Label label5;
        private Panel panel1;
        private ComboBox cmbUrunGrubu;

        private MainMenu mainMenu1;
        private MenuItem menuOlustur;
        private MenuItem menuVazgec;
        private Label label7;
        private TextBox txtCarpan;
        private ComboBox cmbBirim;
        private Label label6;
        private CheckBox chck_SeriNo;
        private System.ComponentModel.IContainer components = null;

        public FrmStokAc()
        {
            InitializeComponent();
            Cursor.Current = Cursors.Default;
            // Each list comes from the local store when the form is built, so entries added later
            // appear only in a new instance of the form.
            cmbBarkodTipi.DataSource = LocalDal.BarkodTipiListesi();
            
            cmbBirim.DataSource = LocalDal.BirimListesi();            
            cmbUrunGrubu.DataSource = LocalDal.MuhasebeGrupListesi();
            // These run after InitializeComponent, so they replace the designer's DisplayMember of
            // "Id": the group shows Aciklama, while SelectedValue stays the Id that
            // menuOlustur_Click casts to int?.
            cmbUrunGrubu.DisplayMember = "Aciklama";
            cmbUrunGrubu.ValueMember = "Id";
            // The default result is Cancel, so closing the form any way other than a successful
            // create reports Cancel.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, then uses the scanned barcode as both
        /// barcode and stock code, and puts focus on the description because the other two fields
        /// are already filled.
        /// </summary>
        public FrmStokAc(String barkod):this()
        {
            txtBarkod.Text = barkod;
            txtStokKodu.Text = barkod;
            ActiveControl = txtStokCinsi;
        }

        #region métodos privados...
        /// <summary>
        /// Checks barcode, then description, then code, and reports only the first empty one.
        /// IsNullOrEmpty lets whitespace-only text pass.
        /// </summary>
        private bool CheckEmptyFields()
        {
            if (String.IsNullOrEmpty(txtBarkod.Text))
            {
                MessageBox.Show("Barkod boş bırakılamaz!", "Hata!");
                return false;
            }
            else if (String.IsNullOrEmpty(txtStokCinsi.Text))
            {
                MessageBox.Show("Stok Cinsi boş bırakılamaz!", "Hata!");
                return false;
            }
            else if (String.IsNullOrEmpty(txtStokKodu.Text))
            {
                MessageBox.Show("Stok Kodu boş bırakılamaz!", "Hata!");
                return false;
            }
            else
                return true;
        }
        /// <summary>
        /// Clears only the three text boxes; the combos, the multiplier and the checkbox keep their
        /// values.
        /// </summary>
        private void resetFormDefaults()
        {
            txtBarkod.Text = "";
            txtStokCinsi.Text = "";
            txtStokKodu.Text = "";
        }
        #endregion

        #region Eventler...
        private void FrmStokAc_Load(object sender, EventArgs e)
        {
            //ekran çözünürlüğüne ayarlama
            Width = Screen.PrimaryScreen.WorkingArea.Width;
            Height = Screen.PrimaryScreen.WorkingArea.Height;
            Top = 0;
            Left = 0;

            // Default choices are set by display text. The unit is saved from cmbBirim.Text, not
            // from SelectedValue, so whatever text is shown is what gets stored.
            cmbBarkodTipi.Text = "Ean 13";
            cmbBirim.Text = "ADET";
        }
        #region Enter lara Basınca Sonraki Contrrole Geçme... 
        /// <summary>
        /// Enter/Tab moves focus through barcode → barcode type → code → description → group,
        /// passing the next control and the key event to the FrmBase helper.
        /// </summary>
        private void txtBarkod_KeyDown(object sender, KeyEventArgs e)
        {
            FocusCtrlOnTabOrEnter(cmbBarkodTipi, e);
        }
        private void cmbBarkodTipi_KeyDown(object sender, KeyEventArgs e)
        {
            FocusCtrlOnTabOrEnter(txtStokKodu, e);
        }
        private void txtStokKodu_KeyDown(object sender, KeyEventArgs e)
        {
            FocusCtrlOnTabOrEnter(txtStokCinsi, e);
        }
        private void txtStokCinsi_KeyDown(object sender, KeyEventArgs e)
        {
            FocusCtrlOnTabOrEnter(cmbUrunGrubu, e);
        }
        #endregion
        #region Yeni Stok Aç Menü Butonu...
        /// <summary>
        /// Validation runs first; any exception, from parsing or from the database, goes to
        /// HandleException instead of leaving the form.
        /// </summary>
        private void menuOlustur_Click(object sender, EventArgs e)
        {
            try
            {
                if (CheckEmptyFields())
                {
                    //preparing product object...
                    var yeniStok = new Stok();
                    // With no group selected, SelectedValue is null and MuhGrupId stays empty, so
                    // YeniStokAc skips the group lookup.
                    yeniStok.MuhGrupId = (int?)cmbUrunGrubu.SelectedValue;
                    yeniStok.Barkodu = txtBarkod.Text;
                    // ValueMember is "Tip", so this is the type string itself, not an index.
                    yeniStok.BarkodTipi = (string)cmbBarkodTipi.SelectedValue;
                    yeniStok.Cinsi = txtStokCinsi.Text;
                    yeniStok.Kodu = txtStokKodu.Text;
                    yeniStok.Birim = cmbBirim.Text;
                    // Parses with the current culture and throws FormatException on empty or
                    // non-numeric text; the designer default "1" gives 1.0.
                    yeniStok.Carpan = Double.Parse(txtCarpan.Text);
                    yeniStok.SeriNoTakibi = chck_SeriNo.Checked;
                    //calling home-made function!... 
                    if (YeniStokAc(yeniStok) != null)
                    {
                        // A non-null return means the row was committed; null means the barcode
                        // already exists and nothing was written.
                        DialogResult = System.Windows.Forms.DialogResult.OK;
                        this.Close();
                    }
                    else
                    {
                        MessageBox.Show("Bu barkoda ait bir stok mevcut!", "Hata!");
                    }

                }
            }
            catch (Exception ex)
            {
                // This also receives the wrapped "Hata Kodu - 003" exception thrown by YeniStokAc.
                HandleException(ex);
            }
            finally
            {
                // Repaints the form after a message box or a failure.
                this.Refresh();
            }
        }
        /// <summary>
        /// database a yazilacak stok bilgilerini düzenleyip yazar.
        /// </summary>
        /// <param name="s">the product object we are creating...</param>
        public Stok YeniStokAc(Stok s)
        {
            // These defaults remain when there is no group or no matching group row: VAT 0 and
            // null account codes.
            int id = 0;
            double alisKdv = 0;
            double satisKdv = 0;
            String alisHesapKodu = null;
            String alisIadeHesapKodu = null;
            String satisIadeHesapKodu = null;
            String satisHesapKodu = null;
            String muhasebeGrupKodu = null;

            // One connection per call; all four commands below share the transaction tr.
            using (var cn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    cn.Open();
                    var tr = cn.BeginTransaction();
                    
                    // Duplicate check by barcode only; the stock code is not checked.
                    var cmd = new SQLiteCommand("SELECT * from stoklar WHERE BarkodKodu = @barkod",cn);
                    try
                    {
                        cmd.Transaction = tr;
                        
                        MySql.AddParameter(cmd, "barkod", s.Barkodu);
                        var dr = cmd.ExecuteReader();
                        // The loop acts as an if: on the first matching row it returns null before
                        // anything has been inserted.
                        while (dr.Read())
                        {
                            dr.Close();
                            return null;
                        }
                        dr.Close();
                    }
                    finally
                    {
                        if (cmd != null)
                            cmd.Dispose();
                    }
                    //get last id of stoklars
                    cmd = new SQLiteCommand("SELECT MAX(Id) from stoklar",cn);
                    try
                    {
                        cmd.Transaction = tr;
                        var dr = cmd.ExecuteReader();
                        while (dr.Read())
                        {
                            // MAX over an empty table returns one NULL row, which gives id 0 and a
                            // first Id of 1; if the highest Id is 41, the new row gets 42.
                            id = (dr[0] == DBNull.Value) ? 0 : dr.GetInt32(0);
                        }
                        dr.Close();
                    }
                    finally
                    {
                        if (cmd != null)
                            cmd.Dispose();
                    }

                    // Without a group, the account codes stay null rather than "" and both VAT
                    // rates stay 0.
                    if (s.MuhGrupId.HasValue)
                    {
                        //fetching required info from muhasebe tableS...
                        cmd = new SQLiteCommand(@"SELECT *
                    from muhasebegruplari WHERE Id = @id",cn);
                        try
                        {
                            cmd.Transaction = tr;
                            MySql.AddParameter(cmd, "id", s.MuhGrupId);
                            var dr = cmd.ExecuteReader();
                            while (dr.Read())
                            {
                                //satis kdv...
                                satisKdv = (dr["KdvOrani"] == DBNull.Value) ? 0 : Convert.ToDouble(dr["KdvOrani"]);
                                // Inside the loop, NULL columns become "" and the purchase VAT is
                                // copied from the group's single KdvOrani. If no row matches, the
                                // earlier defaults remain.
                                alisHesapKodu = dr["Alis"] == DBNull.Value ? "" : (String)dr["Alis"];
                                satisHesapKodu = dr["Satis"] == DBNull.Value ? "" : (String)dr["Satis"];
                                alisIadeHesapKodu = dr["AlisIade"] == DBNull.Value ? "" : (String)dr["AlisIade"];
                                satisIadeHesapKodu = dr["SatisIade"] == DBNull.Value ? "" : (String)dr["SatisIade"];
                                muhasebeGrupKodu = dr["Kod"] == DBNull.Value ? "" : (String)dr["Kod"];
                                //same with alis... 
                                alisKdv = satisKdv;
                            }
                            dr.Close();
                        }
                        finally
                        {
                            if (cmd != null)
                                cmd.Dispose();
                        }
                    }
                    //creating a query... 
                    cmd = new SQLiteCommand(@"INSERT INTO stoklar 
                (Id, Kodu, Cinsi, MuhasebeGrupId, AlisHesapKodu, SatisHesapKodu,
                AlisIadeHesapKodu, SatisIadeHesapKodu, AlisKdv, SatisKdv, MuhasebeGrupKodu, YeniMi,
                BarkodKodu, BarkodTipi, Birim, Carpan, serinotakibi)
                VALUES(@id, @kod, @cins, @MuhGrup,
                @AlisHesapKodu, @SatisHesapKodu,
                @AlisiadeHesapKodu, @SatisiadeHesapKodu, 
                @AlisKdv, @SatisKdv, @MuhasebeGrupKodu, 1,
                @BarkodKodu, @BarkodTipi, @birim, @carpan, @serinotakibi)",cn);
                    try
                    {
                        // YeniMi is written as the literal 1 in the SQL, not as a parameter.
                        cmd.Transaction = tr;
                        // The new Id is the MAX read above plus one, inside the same transaction.
                        MySql.AddParameter(cmd, "id", (id + 1));
                        MySql.AddParameter(cmd, "kod", s.Kodu);
                        MySql.AddParameter(cmd, "cins", s.Cinsi);
                        MySql.AddParameter(cmd, "MuhGrup", s.MuhGrupId);
                        MySql.AddParameter(cmd, "AlisHesapKodu", alisHesapKodu);
                        MySql.AddParameter(cmd, "SatisHesapKodu", satisHesapKodu);
                        MySql.AddParameter(cmd, "AlisiadeHesapKodu", alisIadeHesapKodu);
                        MySql.AddParameter(cmd, "SatisiadeHesapKodu", satisIadeHesapKodu);
                        MySql.AddParameter(cmd, "AlisKdv", alisKdv);
                        MySql.AddParameter(cmd, "SatisKdv", satisKdv);
                        MySql.AddParameter(cmd, "MuhasebeGrupKodu", muhasebeGrupKodu);
                        MySql.AddParameter(cmd, "BarkodKodu", s.Barkodu);
                        MySql.AddParameter(cmd, "BarkodTipi", s.BarkodTipi);
                        MySql.AddParameter(cmd, "birim", s.Birim);
                        MySql.AddParameter(cmd, "carpan", s.Carpan);
                        MySql.AddParameter(cmd, "serinotakibi", s.SeriNoTakibi);
                        cmd.ExecuteNonQuery();
                    }
                    finally
                    {
                        if (cmd != null)
                            cmd.Dispose();
                    }
                    // Commit happens only after the insert succeeds; an exception at any earlier
                    // step skips it.
                    tr.Commit();
                    return s;
                }
                catch (Exception ex)
                {
                    // Wraps every failure, including connection and SQL errors, with the inner
                    // exception kept for the caller's handler.
                    throw new Exception("Hata Kodu - 003: Yeni Stok Açılamadı!", ex);
                }
                finally
                {
                    // Also runs on the early duplicate return, before the transaction is
                    // committed.
                    cn.Close();
                }
            }
        }
        #endregion
        /// <summary>
        /// Sets Cancel explicitly, even though the constructor already defaults to it.
        /// </summary>
        private void menuVazgec_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }
        #endregion

        private void FrmStokAc_Activated(object sender, EventArgs e)
        {
        }

        private void cmbBirim_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        #region designer...
        /// <summary>
        /// Disposes the designer's component container, then lets the base form release its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout and event wiring. The constructor runs after this and overrides
        /// cmbUrunGrubu.DisplayMember.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbUrunGrubu = new System.Windows.Forms.ComboBox();
            this.txtBarkod = new System.Windows.Forms.TextBox();
            this.txtStokCinsi = new System.Windows.Forms.TextBox();
            this.txtStokKodu = new System.Windows.Forms.TextBox();
            this.cmbBarkodTipi = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chck_SeriNo = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtCarpan = new System.Windows.Forms.TextBox();
            this.cmbBirim = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuOlustur = new System.Windows.Forms.MenuItem();
            this.menuVazgec = new System.Windows.Forms.MenuItem();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 137);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 20);
            this.label1.Text = "Stok Kodu:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(7, 173);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 20);
            this.label2.Text = "Stok Cinsi:";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(7, 101);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(58, 20);
            this.label3.Text = "Barkod:";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(7, 65);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(83, 21);
            this.label4.Text = "Ürün Grubu:";
            // 
            // cmbUrunGrubu
            // 
            this.cmbUrunGrubu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbUrunGrubu.DisplayMember = "Id";
            this.cmbUrunGrubu.Location = new System.Drawing.Point(96, 65);
            this.cmbUrunGrubu.Name = "cmbUrunGrubu";
            this.cmbUrunGrubu.Size = new System.Drawing.Size(139, 23);
            this.cmbUrunGrubu.TabIndex = 5;
            this.cmbUrunGrubu.ValueMember = "Id";
            // 
            // txtBarkod
            // 
            this.txtBarkod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBarkod.Location = new System.Drawing.Point(96, 101);
            this.txtBarkod.Name = "txtBarkod";
            this.txtBarkod.Size = new System.Drawing.Size(139, 23);
            this.txtBarkod.TabIndex = 1;
            this.txtBarkod.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBarkod_KeyDown);
            // 
            // txtStokCinsi
            // 
            this.txtStokCinsi.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtStokCinsi.Location = new System.Drawing.Point(96, 173);
            this.txtStokCinsi.Name = "txtStokCinsi";
            this.txtStokCinsi.Size = new System.Drawing.Size(139, 23);
            this.txtStokCinsi.TabIndex = 4;
            this.txtStokCinsi.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtStokCinsi_KeyDown);
            // 
            // txtStokKodu
            // 
            this.txtStokKodu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtStokKodu.Location = new System.Drawing.Point(96, 137);
            this.txtStokKodu.Name = "txtStokKodu";
            this.txtStokKodu.Size = new System.Drawing.Size(139, 23);
            this.txtStokKodu.TabIndex = 3;
            this.txtStokKodu.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtStokKodu_KeyDown);
            // 
            // cmbBarkodTipi
            // 
            this.cmbBarkodTipi.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbBarkodTipi.DisplayMember = "Tip";
            this.cmbBarkodTipi.Location = new System.Drawing.Point(96, 6);
            this.cmbBarkodTipi.Name = "cmbBarkodTipi";
            this.cmbBarkodTipi.Size = new System.Drawing.Size(139, 23);
            this.cmbBarkodTipi.TabIndex = 2;
            this.cmbBarkodTipi.ValueMember = "Tip";
            this.cmbBarkodTipi.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbBarkodTipi_KeyDown);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(7, 6);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(83, 21);
            this.label5.Text = "Barkod Tipi:";
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.chck_SeriNo);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.txtCarpan);
            this.panel1.Controls.Add(this.cmbBirim);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.cmbBarkodTipi);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.cmbUrunGrubu);
            this.panel1.Controls.Add(this.txtStokKodu);
            this.panel1.Controls.Add(this.txtBarkod);
            this.panel1.Controls.Add(this.txtStokCinsi);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(238, 240);
            // 
            // chck_SeriNo
            // 
            this.chck_SeriNo.Location = new System.Drawing.Point(7, 202);
            this.chck_SeriNo.Name = "chck_SeriNo";
            this.chck_SeriNo.Size = new System.Drawing.Size(130, 20);
            this.chck_SeriNo.TabIndex = 17;
            this.chck_SeriNo.Text = "Seri No Takibi";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(129, 36);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(57, 20);
            this.label7.Text = "Çarpan:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtCarpan
            // 
            this.txtCarpan.Location = new System.Drawing.Point(191, 36);
            this.txtCarpan.Name = "txtCarpan";
            this.txtCarpan.Size = new System.Drawing.Size(31, 23);
            this.txtCarpan.TabIndex = 10;
            this.txtCarpan.Text = "1";
            // 
            // cmbBirim
            // 
            this.cmbBirim.DisplayMember = "Id";
            this.cmbBirim.Location = new System.Drawing.Point(60, 36);
            this.cmbBirim.Name = "cmbBirim";
            this.cmbBirim.Size = new System.Drawing.Size(63, 23);
            this.cmbBirim.TabIndex = 7;
            this.cmbBirim.ValueMember = "Id";
            this.cmbBirim.SelectedIndexChanged += new System.EventHandler(this.cmbBirim_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(7, 36);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(47, 21);
            this.label6.Text = "Birim:";
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuOlustur);
            this.mainMenu1.MenuItems.Add(this.menuVazgec);
            // 
            // menuOlustur
            // 
            this.menuOlustur.Text = "Oluştur";
            this.menuOlustur.Click += new System.EventHandler(this.menuOlustur_Click);
            // 
            // menuVazgec
            // 
            this.menuVazgec.Text = "Vazgeç";
            this.menuVazgec.Click += new System.EventHandler(this.menuVazgec_Click);
            // 
            // FrmStokAc
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 240);
            this.Controls.Add(this.panel1);
            this.Menu = this.mainMenu1;
            this.Name = "FrmStokAc";
            this.Text = "Yeni Stok Aç";
            this.Activated += new System.EventHandler(this.FrmStokAc_Activated);
            this.Load += new System.EventHandler(this.FrmStokAc_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
