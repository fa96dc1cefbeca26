/*
 * Compares the goods received with an invoice file. The path constructor loads the file through
 * KalemleriOku into bsKalemler, which merges repeated barcodes into one line and fills the stock
 * code and name from the local stock. Each scan, from the Okut button or Enter in either box,
 * passes through btnOkut_Click to Okut. Okut adds the amount to Okunan on the matching line,
 * refreshes the grid and selects that row. Errors from loading, scanning or changing the grid view
 * go to HandleException instead of propagating.
 */
namespace TerminalRenkBeden.Forms
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using Entities;

    /// <summary>
    /// Checks the goods of an invoice against its file: the .csv holds the invoice lines as
    /// "barkod;miktar" (the shape the count writes). Each scan adds to its line's counted
    /// quantity, and the grid shows what is missing or extra per line.
    /// </summary>
    public class FrmFaturaKontrol : FrmBase
    {
        private Panel panel3;
        private Label label4;
        private Label label1;
        private TextBox txtBarkod;
        private TextBox txtMiktar;
        private Button btnOkut;
        private Panel panel1;
        private Button btnGridGorunum;
        private DataGrid gridKalemler;
        private BindingSource bsKalemler;
        private DataGridTableStyle dataGridTableStyle1;
        private DataGridTextBoxColumn dataGridTextBoxColumn1;
        private DataGridTextBoxColumn dataGridTextBoxColumn2;
        private DataGridTextBoxColumn dataGridTextBoxColumn3;
        private DataGridTextBoxColumn dataGridTextBoxColumn4;
        private DataGridTextBoxColumn dataGridTextBoxColumn5;
        private DataGridTextBoxColumn dataGridTextBoxColumn6;
        private DataGridTextBoxColumn dataGridTextBoxColumn7;
        private MenuItem menuKapat;
        private MainMenu mainMenu1;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtBarkod = new System.Windows.Forms.TextBox();
            this.txtMiktar = new System.Windows.Forms.TextBox();
            this.btnOkut = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnGridGorunum = new System.Windows.Forms.Button();
            this.bsKalemler = new System.Windows.Forms.BindingSource(this.components);
            this.gridKalemler = new System.Windows.Forms.DataGrid();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn6 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn7 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.menuKapat = new System.Windows.Forms.MenuItem();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsKalemler)).BeginInit();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.AutoScroll = true;
            this.panel3.Controls.Add(this.panel1);
            this.panel3.Controls.Add(this.btnOkut);
            this.panel3.Controls.Add(this.txtMiktar);
            this.panel3.Controls.Add(this.txtBarkod);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(238, 240);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(3, 5);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(51, 17);
            this.label4.Text = "Barkod:";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(128, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 17);
            this.label1.Text = "Miktar";
            // 
            // txtBarkod
            // 
            this.txtBarkod.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtBarkod.Location = new System.Drawing.Point(3, 24);
            this.txtBarkod.Name = "txtBarkod";
            this.txtBarkod.Size = new System.Drawing.Size(120, 19);
            this.txtBarkod.TabIndex = 1;
            this.txtBarkod.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBarkod_KeyDown);
            // 
            // txtMiktar
            // 
            this.txtMiktar.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtMiktar.Location = new System.Drawing.Point(128, 24);
            this.txtMiktar.Name = "txtMiktar";
            this.txtMiktar.Size = new System.Drawing.Size(40, 19);
            this.txtMiktar.TabIndex = 2;
            this.txtMiktar.Text = "1";
            this.txtMiktar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMiktar_KeyDown);
            // 
            // btnOkut
            // 
            this.btnOkut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOkut.BackColor = System.Drawing.Color.LawnGreen;
            this.btnOkut.Location = new System.Drawing.Point(179, 18);
            this.btnOkut.Name = "btnOkut";
            this.btnOkut.Size = new System.Drawing.Size(56, 27);
            this.btnOkut.TabIndex = 3;
            this.btnOkut.Text = "Okut";
            this.btnOkut.Click += new System.EventHandler(this.btnOkut_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.btnGridGorunum);
            this.panel1.Controls.Add(this.gridKalemler);
            this.panel1.Location = new System.Drawing.Point(3, 50);
            this.panel1.Name = "panel1";
            this.panel1.TabIndex = 4;
            this.panel1.Size = new System.Drawing.Size(232, 187);
            // 
            // btnGridGorunum
            // 
            this.btnGridGorunum.Location = new System.Drawing.Point(0, 0);
            this.btnGridGorunum.Name = "btnGridGorunum";
            this.btnGridGorunum.Size = new System.Drawing.Size(20, 20);
            this.btnGridGorunum.TabIndex = 5;
            this.btnGridGorunum.Text = "*";
            this.btnGridGorunum.Click += new System.EventHandler(this.btnGridGorunum_Click);
            // 
            // bsKalemler
            // 
            this.bsKalemler.DataSource = typeof(TerminalRenkBeden.Entities.FaturaKontrolKalem);
            // 
            // gridKalemler
            // 
            this.gridKalemler.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.gridKalemler.DataSource = this.bsKalemler;
            this.gridKalemler.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridKalemler.Location = new System.Drawing.Point(0, 0);
            this.gridKalemler.Name = "gridKalemler";
            this.gridKalemler.ReadOnly = true;
            // No new row: an empty read-only grid that allows new rows throws on entry under Mono.
            this.bsKalemler.AllowNew = false;
            this.gridKalemler.Size = new System.Drawing.Size(232, 187);
            this.gridKalemler.TabIndex = 0;
            this.gridKalemler.TableStyles.Add(this.dataGridTableStyle1);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn1);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn3);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn4);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn5);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn6);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn2);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn7);
            this.dataGridTableStyle1.MappingName = "FaturaKontrolKalem";
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.Format = "";
            this.dataGridTextBoxColumn1.HeaderText = "Barkod";
            this.dataGridTextBoxColumn1.MappingName = "Barkod";
            this.dataGridTextBoxColumn1.NullText = "";
            this.dataGridTextBoxColumn1.Width = 65;
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.Format = "";
            this.dataGridTextBoxColumn2.HeaderText = "Stok Cinsi";
            this.dataGridTextBoxColumn2.MappingName = "StokCinsi";
            this.dataGridTextBoxColumn2.NullText = "";
            this.dataGridTextBoxColumn2.Width = 100;
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.Format = "";
            this.dataGridTextBoxColumn3.HeaderText = "Fatura";
            this.dataGridTextBoxColumn3.MappingName = "Miktar";
            this.dataGridTextBoxColumn3.NullText = "";
            this.dataGridTextBoxColumn3.Width = 35;
            // 
            // dataGridTextBoxColumn4
            // 
            this.dataGridTextBoxColumn4.Format = "";
            this.dataGridTextBoxColumn4.HeaderText = "Okunan";
            this.dataGridTextBoxColumn4.MappingName = "Okunan";
            this.dataGridTextBoxColumn4.NullText = "";
            this.dataGridTextBoxColumn4.Width = 45;
            // 
            // dataGridTextBoxColumn5
            // 
            this.dataGridTextBoxColumn5.Format = "";
            this.dataGridTextBoxColumn5.HeaderText = "Eksik";
            this.dataGridTextBoxColumn5.MappingName = "Eksik";
            this.dataGridTextBoxColumn5.NullText = "";
            this.dataGridTextBoxColumn5.Width = 35;
            // 
            // dataGridTextBoxColumn6
            // 
            this.dataGridTextBoxColumn6.Format = "";
            this.dataGridTextBoxColumn6.HeaderText = "Fazla";
            this.dataGridTextBoxColumn6.MappingName = "Fazla";
            this.dataGridTextBoxColumn6.NullText = "";
            this.dataGridTextBoxColumn6.Width = 35;
            // 
            // dataGridTextBoxColumn7
            // 
            this.dataGridTextBoxColumn7.Format = "";
            this.dataGridTextBoxColumn7.HeaderText = "Stok Kodu";
            this.dataGridTextBoxColumn7.MappingName = "StokKodu";
            this.dataGridTextBoxColumn7.NullText = "";
            this.dataGridTextBoxColumn7.Width = 70;
            // 
            // menuKapat
            // 
            this.menuKapat.Text = "Kapat";
            this.menuKapat.Click += new System.EventHandler(this.menuKapat_Click);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuKapat);
            // 
            // FrmFaturaKontrol
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 240);
            this.Controls.Add(this.panel3);
            this.Menu = this.mainMenu1;
            this.Name = "FrmFaturaKontrol";
            this.Text = "Fatura Kontrol";
            this.panel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsKalemler)).EndInit();
            this.ResumeLayout(false);
        }

        public FrmFaturaKontrol()
        {
            this.InitializeComponent();
        }

        public FrmFaturaKontrol(string dosya)
            : this()
        {
            try
            {
                // KalemleriOku throws at the first bad line, so nothing is bound from a faulty
                // file. The grid stays empty and the title keeps its default.
                bsKalemler.DataSource = KalemleriOku(dosya);
                this.Text = "Fatura Kontrol - " + Path.GetFileName(dosya);
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        /// <summary>
        /// Reads "barkod;miktar" lines; blank lines are skipped and a barcode given twice makes
        /// one line with the quantities added. The quantity may use a comma or a point for
        /// decimals. The stock code and name come from the local stock by barcode (left empty
        /// when the barcode is not known there).
        /// </summary>
        public static List<FaturaKontrolKalem> KalemleriOku(string dosya)
        {
            var liste = new List<FaturaKontrolKalem>();
            // The whole file is read at once; a missing or unreadable file throws here and is
            // reported by the constructor.
            string[] satirlar = File.ReadAllLines(dosya);
            for (int i = 0; i < satirlar.Length; i++)
            {
                // Blank lines are skipped, but i still counts them, so error messages give the
                // line's real number in the file.
                if (satirlar[i].Trim().Length == 0) continue;

                string[] parca = satirlar[i].Split(';');
                double miktar;
                // Fields after the second are ignored. For example, "8690001;2,5" becomes 2.5,
                // while "8690001;" and ";3" each throw with their line number.
                if (parca.Length < 2 || parca[0].Trim().Length == 0 ||
                    !double.TryParse(parca[1].Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out miktar))
                    throw new Exception((i + 1) + ". satır okunamadı (barkod;miktar bekleniyor): " + satirlar[i]);

                string barkod = parca[0].Trim();
                // The barcode is matched exactly after trimming. The search is linear over the
                // lines built so far.
                FaturaKontrolKalem kalem = liste.FirstOrDefault(m => m.Barkod == barkod);
                if (kalem == null)
                {
                    // The local lookup runs once per distinct barcode, because a repeated barcode
                    // finds its existing line above.
                    Stok stok = LocalDal.BarkoddanStokBilgisiGetir(barkod);
                    kalem = new FaturaKontrolKalem
                    {
                        Barkod = barkod,
                        StokKodu = stok == null ? "" : stok.Kodu,
                        StokCinsi = stok == null ? "" : stok.Cinsi
                    };
                    liste.Add(kalem);
                }
                // Repeats add up: the lines "A;2" and "A;3" give a single line for A with Miktar
                // 5.
                kalem.Miktar += miktar;
            }

            return liste;
        }

        /// <summary>
        /// Adds the scanned quantity to the invoice line of the barcode, selects that line and
        /// returns it. Returns null, changing nothing, when the invoice has no line for the barcode.
        /// </summary>
        public FaturaKontrolKalem Okut(string barkod, double miktar)
        {
            // Lines from KalemleriOku have unique barcodes, so the first match is the only one.
            for (int i = 0; i < bsKalemler.Count; i++)
            {
                FaturaKontrolKalem kalem = (FaturaKontrolKalem)bsKalemler[i];
                if (kalem.Barkod != barkod) continue;

                // The count accumulates, and a negative amount lowers it, because TryParse in
                // btnOkut_Click accepts "-1".
                kalem.Okunan += miktar;
                // The item was changed directly rather than through the binding source, so the
                // grid is told to reread every item and show the new values.
                bsKalemler.ResetBindings(false);
                // This moves the grid's current row to the scanned line, so the user sees its
                // updated numbers.
                bsKalemler.Position = i;
                return kalem;
            }

            return null;
        }

        private void btnOkut_Click(object sender, EventArgs e)
        {
            double miktar;
            if (string.IsNullOrEmpty(txtBarkod.Text.Trim()))
            {
                ShowMessageBoxForError("Barkod boş bırakılamaz!");
                return;
            }
            // This parse uses the device's current culture, unlike the file reader, which accepts
            // both a comma and a point.
            if (!double.TryParse(txtMiktar.Text, out miktar))
            {
                ShowMessageBoxForError("Miktar hatalı!");
                return;
            }

            try
            {
                // An unknown barcode changes no line. The fields below are still reset, so the
                // next scan can go ahead.
                if (Okut(txtBarkod.Text.Trim(), miktar) == null)
                    ShowMessageBoxForError("Bu barkod faturada yok: " + txtBarkod.Text.Trim());

                txtMiktar.Text = "1";
                txtBarkod.Text = "";
                txtBarkod.Focus();
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        private void txtBarkod_KeyDown(object sender, KeyEventArgs e)
        {
            // The EventArgs argument is null here, which is fine because btnOkut_Click never reads
            // it.
            if (e.KeyCode == Keys.Enter)
                btnOkut_Click(this, null);
        }

        private void txtMiktar_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                btnOkut_Click(this, null);
        }

        private void menuKapat_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnGridGorunum_Click(object sender, EventArgs e)
        {
            try
            {
                // The grid view is changed and then reloaded, in this order, for gridKalemler.
                this.GridGorunumAyarla(this, this.gridKalemler);
                this.GridGorunumAyarlariniYukle();
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }
    }
}
