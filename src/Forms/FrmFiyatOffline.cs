/*
 * Looks up a barcode entered with Enter or Tab in the local store, fills the code, name and unit
 * labels from the found stock, and binds its prices to the grid through Fiyatlar. Fiyatlar reads
 * the sale prices and appends the purchase prices when the signed-in user's AlisFiyatiGor flag is
 * set. The small grid button applies and reloads the grid layout settings through the base form,
 * and Vazgeç closes the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TerminalRenkBeden.Entities;

namespace TerminalRenkBeden.Forms
{
    /// <summary>
    /// Price lookup from the local database only: a scanned barcode (scale barcodes included)
    /// shows the stock's code, name and unit with its local prices.
    /// </summary>
    public class FrmFiyatOffline : FrmBase
    {
        private TextBox txtBarkod;
        private Label lblKodu;
        private Label lblCinsi;
        private Label lblBirim;
        private Panel panel3;
        private Panel panel1;
        private Button btnGridGorunum;
        private DataGrid gridFiyat;
        private BindingSource bsFiyat;
        private DataGridTableStyle dataGridTableStyle1;
        private DataGridTextBoxColumn dataGridTextBoxColumn1;
        private DataGridTextBoxColumn dataGridTextBoxColumn2;
        private DataGridTextBoxColumn dataGridTextBoxColumn3;
        private DataGridTextBoxColumn dataGridTextBoxColumn4;
        private DataGridTextBoxColumn dataGridTextBoxColumn5;
        private MainMenu mainMenu1;
        private MenuItem menuVazgec;
        private System.ComponentModel.IContainer components = null;

        public FrmFiyatOffline()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtBarkod = new System.Windows.Forms.TextBox();
            this.lblKodu = new System.Windows.Forms.Label();
            this.lblCinsi = new System.Windows.Forms.Label();
            this.lblBirim = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnGridGorunum = new System.Windows.Forms.Button();
            this.gridFiyat = new System.Windows.Forms.DataGrid();
            this.bsFiyat = new System.Windows.Forms.BindingSource(this.components);
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuVazgec = new System.Windows.Forms.MenuItem();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsFiyat)).BeginInit();
            this.SuspendLayout();
            // 
            // txtBarkod
            // 
            this.txtBarkod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBarkod.Location = new System.Drawing.Point(3, 5);
            this.txtBarkod.Name = "txtBarkod";
            this.txtBarkod.Size = new System.Drawing.Size(232, 23);
            this.txtBarkod.TabIndex = 0;
            this.txtBarkod.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBarkod_KeyDown);
            // 
            // lblKodu
            // 
            this.lblKodu.Location = new System.Drawing.Point(3, 31);
            this.lblKodu.Name = "lblKodu";
            this.lblKodu.Size = new System.Drawing.Size(232, 18);
            this.lblKodu.Text = "Kodu:";
            // 
            // lblCinsi
            // 
            this.lblCinsi.Location = new System.Drawing.Point(3, 49);
            this.lblCinsi.Name = "lblCinsi";
            this.lblCinsi.Size = new System.Drawing.Size(232, 18);
            this.lblCinsi.Text = "Cinsi:";
            // 
            // lblBirim
            // 
            this.lblBirim.Location = new System.Drawing.Point(3, 67);
            this.lblBirim.Name = "lblBirim";
            this.lblBirim.Size = new System.Drawing.Size(232, 18);
            this.lblBirim.Text = "Birim:";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panel1);
            this.panel3.Controls.Add(this.lblBirim);
            this.panel3.Controls.Add(this.lblCinsi);
            this.panel3.Controls.Add(this.lblKodu);
            this.panel3.Controls.Add(this.txtBarkod);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(238, 240);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.btnGridGorunum);
            this.panel1.Controls.Add(this.gridFiyat);
            this.panel1.Location = new System.Drawing.Point(3, 88);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(232, 149);
            this.panel1.TabIndex = 1;
            // 
            // btnGridGorunum
            // 
            this.btnGridGorunum.Location = new System.Drawing.Point(0, 0);
            this.btnGridGorunum.Name = "btnGridGorunum";
            this.btnGridGorunum.Size = new System.Drawing.Size(20, 20);
            this.btnGridGorunum.TabIndex = 2;
            this.btnGridGorunum.Text = "*";
            this.btnGridGorunum.Click += new System.EventHandler(this.btnGridGorunum_Click);
            // 
            // bsFiyat
            // 
            this.bsFiyat.DataSource = typeof(TerminalRenkBeden.Entities.Fiyat);
            // 
            // gridFiyat
            // 
            this.gridFiyat.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.gridFiyat.DataSource = this.bsFiyat;
            this.gridFiyat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridFiyat.Location = new System.Drawing.Point(0, 0);
            this.gridFiyat.Name = "gridFiyat";
            this.gridFiyat.ReadOnly = true;
            // No new row: an empty read-only grid that allows new rows throws on entry under Mono.
            this.bsFiyat.AllowNew = false;
            this.gridFiyat.Size = new System.Drawing.Size(232, 149);
            this.gridFiyat.TabIndex = 1;
            this.gridFiyat.TableStyles.Add(this.dataGridTableStyle1);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn1);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn2);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn3);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn4);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn5);
            this.dataGridTableStyle1.MappingName = "Fiyat";
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.Format = "";
            this.dataGridTextBoxColumn1.HeaderText = "Açıklama";
            this.dataGridTextBoxColumn1.MappingName = "Aciklama";
            this.dataGridTextBoxColumn1.NullText = "";
            this.dataGridTextBoxColumn1.Width = 80;
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.Format = "";
            this.dataGridTextBoxColumn2.HeaderText = "Fiyat";
            this.dataGridTextBoxColumn2.MappingName = "Tutar";
            this.dataGridTextBoxColumn2.NullText = "";
            this.dataGridTextBoxColumn2.Width = 55;
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.Format = "";
            this.dataGridTextBoxColumn3.HeaderText = "Birim";
            this.dataGridTextBoxColumn3.MappingName = "Birim";
            this.dataGridTextBoxColumn3.NullText = "";
            this.dataGridTextBoxColumn3.Width = 40;
            // 
            // dataGridTextBoxColumn4
            // 
            this.dataGridTextBoxColumn4.Format = "";
            this.dataGridTextBoxColumn4.HeaderText = "Döviz";
            this.dataGridTextBoxColumn4.MappingName = "DovizKodu";
            this.dataGridTextBoxColumn4.NullText = "";
            this.dataGridTextBoxColumn4.Width = 35;
            // 
            // dataGridTextBoxColumn5
            // 
            this.dataGridTextBoxColumn5.Format = "";
            this.dataGridTextBoxColumn5.HeaderText = "A/S";
            this.dataGridTextBoxColumn5.MappingName = "AlisSatis";
            this.dataGridTextBoxColumn5.NullText = "";
            this.dataGridTextBoxColumn5.Width = 25;
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuVazgec);
            // 
            // menuVazgec
            // 
            this.menuVazgec.Text = "Vazgeç";
            this.menuVazgec.Click += new System.EventHandler(this.menuVazgec_Click);
            // 
            // FrmFiyatOffline
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 240);
            this.Controls.Add(this.panel3);
            this.Menu = this.mainMenu1;
            this.Name = "FrmFiyatOffline";
            this.Text = "Fiyat Gör (Offline)";
            this.panel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsFiyat)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The local prices of the stock stored under this barcode: sale prices, then purchase
        /// prices only for a user allowed to see them (as FrmStokBakiye filters online).
        /// </summary>
        public static List<Fiyat> Fiyatlar(string barkodKodu)
        {
            // Sale prices are read first, so any purchase rows appear below them in the grid.
            List<Fiyat> liste = DokumanDal.FiyatlariGetir(barkodKodu, "S");
            // Program.Kullanici is read on each call, so the rule follows whichever user is signed
            // in at that moment.
            if (Program.Kullanici.AlisFiyatiGor)
                liste.AddRange(DokumanDal.FiyatlariGetir(barkodKodu, "A"));
            return liste;
        }

        private void txtBarkod_KeyDown(object sender, KeyEventArgs e)
        {
            // Other keys pass through unhandled; Tab starts the lookup just as Enter does.
            if (e.KeyCode != Keys.Enter && e.KeyCode != Keys.Tab) return;
            // Only null or empty text is refused here; text of spaces goes on to the lookup as
            // typed, untrimmed.
            if (string.IsNullOrEmpty(txtBarkod.Text))
            {
                ShowMessageBoxForError("Barkod boş bırakılamaz!");
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                Stok stok = LocalDal.BarkoddanStokBilgisiGetir(txtBarkod.Text);
                lblKodu.Text = "Kodu: " + (stok == null ? "" : stok.Kodu);
                lblCinsi.Text = "Cinsi: " + (stok == null ? "" : stok.Cinsi);
                lblBirim.Text = "Birim: " + (stok == null ? "" : stok.Birim);
                // With no matching stock, an empty list replaces the previous prices so old rows
                // do not stay next to the cleared labels; prices are read by the stock's own
                // Barkodu, not by the typed text.
                YenidenBagla(gridFiyat, () => bsFiyat.DataSource = stok == null ? new List<Fiyat>() : Fiyatlar(stok.Barkodu));
                if (stok == null)
                    ShowMessageBoxForError("Bu barkoda ait stok yok!");
                // The box is cleared only when the lookup did not throw, so after an error the
                // barcode stays for another try.
                txtBarkod.Text = "";
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                // Runs after an exception too, so the wait cursor never remains set.
                Cursor.Current = Cursors.Default;
                gridFiyat.Refresh();
            }
        }

        private void btnGridGorunum_Click(object sender, EventArgs e)
        {
            try
            {
                // The layout step runs before the saved settings are loaded again.
                GridGorunumAyarla(this, gridFiyat);
                GridGorunumAyarlariniYukle();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        private void menuVazgec_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
