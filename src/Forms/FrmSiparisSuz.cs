/*
 * Lets the user filter open orders by date range and customer, list them, and pick one. Listele
 * fills bsSiparis from DrarizaDal.SiparisListesi using the two pickers, _secilenCari and
 * _siparisTipi. Each position change of the binding source refreshes the customer title under the
 * grid. Seç, a double-click or Enter on the grid reads the current row through SeciliSiparis,
 * loads its lines with DrarizaDal.SiparisKalemleri, stores the result in SecilenSiparis and
 * closes. The binding source starts with no rows, so Seç only finds an order after Listele has
 * run.
 */
namespace TerminalRenkBeden.Forms
{
    using System;
    using System.Windows.Forms;
    using Entities;

    /// <summary>
    /// Lists the ERP's open orders of one type ("A" sales, "V" purchase) in a date range, for one
    /// customer or all, and lets the user pick one. The caller reads SecilenSiparis, which holds
    /// the picked order with its open lines, or null when nothing was picked.
    /// </summary>
    public class FrmSiparisSuz : FrmBase
    {
        private Panel panel3;
        private Label label1;
        private Label label2;
        private Label label3;
        private DateTimePicker dtBaslangic;
        private DateTimePicker dtBitis;
        private TextBox txtCari;
        private Button btnCariSec;
        private Button btnListele;
        private Label lblUnvan;
        private Panel panel1;
        private Button btnGridGorunum;
        private DataGrid gridSiparis;
        private BindingSource bsSiparis;
        private DataGridTableStyle dataGridTableStyle1;
        private DataGridTextBoxColumn dataGridTextBoxColumn1;
        private DataGridTextBoxColumn dataGridTextBoxColumn2;
        private DataGridTextBoxColumn dataGridTextBoxColumn3;
        private MenuItem menuSec;
        private MenuItem menuVazgec;
        private MainMenu mainMenu1;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Set only by the typed constructor. The parameterless one leaves it null, and Listele
        /// passes that null on as it is.
        /// </summary>
        private readonly string _siparisTipi;

        /// <summary>
        /// Null means all customers, and it is passed to SiparisListesi as the filter either way.
        /// </summary>
        private Cari _secilenCari;

        /// <summary>
        /// Assigned only after SiparisKalemleri returns, so a failed load leaves whatever value it
        /// already had.
        /// </summary>
        public Siparis SecilenSiparis { get; set; }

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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.dtBaslangic = new System.Windows.Forms.DateTimePicker();
            this.dtBitis = new System.Windows.Forms.DateTimePicker();
            this.txtCari = new System.Windows.Forms.TextBox();
            this.btnCariSec = new System.Windows.Forms.Button();
            this.btnListele = new System.Windows.Forms.Button();
            this.lblUnvan = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnGridGorunum = new System.Windows.Forms.Button();
            this.bsSiparis = new System.Windows.Forms.BindingSource(this.components);
            this.gridSiparis = new System.Windows.Forms.DataGrid();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.menuSec = new System.Windows.Forms.MenuItem();
            this.menuVazgec = new System.Windows.Forms.MenuItem();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsSiparis)).BeginInit();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.AutoScroll = true;
            this.panel3.Controls.Add(this.panel1);
            this.panel3.Controls.Add(this.lblUnvan);
            this.panel3.Controls.Add(this.btnListele);
            this.panel3.Controls.Add(this.btnCariSec);
            this.panel3.Controls.Add(this.txtCari);
            this.panel3.Controls.Add(this.dtBitis);
            this.panel3.Controls.Add(this.dtBaslangic);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(238, 240);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(3, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 17);
            this.label1.Text = "Başlangıç:";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(3, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 17);
            this.label2.Text = "Bitiş:";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(3, 51);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 17);
            this.label3.Text = "Cari:";
            // 
            // dtBaslangic
            // 
            this.dtBaslangic.CustomFormat = "dd/MM/yyyy";
            this.dtBaslangic.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.dtBaslangic.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtBaslangic.Location = new System.Drawing.Point(66, 3);
            this.dtBaslangic.Name = "dtBaslangic";
            this.dtBaslangic.Size = new System.Drawing.Size(111, 20);
            this.dtBaslangic.TabIndex = 1;
            // 
            // dtBitis
            // 
            this.dtBitis.CustomFormat = "dd/MM/yyyy";
            this.dtBitis.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.dtBitis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtBitis.Location = new System.Drawing.Point(66, 26);
            this.dtBitis.Name = "dtBitis";
            this.dtBitis.Size = new System.Drawing.Size(111, 20);
            this.dtBitis.TabIndex = 2;
            // 
            // txtCari
            // 
            this.txtCari.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCari.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtCari.Location = new System.Drawing.Point(66, 49);
            this.txtCari.Name = "txtCari";
            this.txtCari.ReadOnly = true;
            this.txtCari.Size = new System.Drawing.Size(143, 19);
            this.txtCari.TabIndex = 3;
            this.txtCari.Text = "Tümü";
            // 
            // btnCariSec
            // 
            this.btnCariSec.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCariSec.Location = new System.Drawing.Point(212, 48);
            this.btnCariSec.Name = "btnCariSec";
            this.btnCariSec.Size = new System.Drawing.Size(23, 21);
            this.btnCariSec.TabIndex = 4;
            this.btnCariSec.Text = "...";
            this.btnCariSec.Click += new System.EventHandler(this.btnCariSec_Click);
            // 
            // btnListele
            // 
            this.btnListele.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnListele.BackColor = System.Drawing.Color.LawnGreen;
            this.btnListele.Location = new System.Drawing.Point(180, 3);
            this.btnListele.Name = "btnListele";
            this.btnListele.Size = new System.Drawing.Size(55, 43);
            this.btnListele.TabIndex = 5;
            this.btnListele.Text = "Listele";
            this.btnListele.Click += new System.EventHandler(this.btnListele_Click);
            // 
            // lblUnvan
            // 
            this.lblUnvan.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUnvan.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lblUnvan.Location = new System.Drawing.Point(3, 221);
            this.lblUnvan.Name = "lblUnvan";
            this.lblUnvan.Size = new System.Drawing.Size(232, 17);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.btnGridGorunum);
            this.panel1.Controls.Add(this.gridSiparis);
            this.panel1.Location = new System.Drawing.Point(3, 74);
            this.panel1.Name = "panel1";
            this.panel1.TabIndex = 6;
            this.panel1.Size = new System.Drawing.Size(232, 144);
            // 
            // btnGridGorunum
            // 
            this.btnGridGorunum.Location = new System.Drawing.Point(0, 0);
            this.btnGridGorunum.Name = "btnGridGorunum";
            this.btnGridGorunum.Size = new System.Drawing.Size(20, 20);
            this.btnGridGorunum.TabIndex = 7;
            this.btnGridGorunum.Text = "*";
            this.btnGridGorunum.Click += new System.EventHandler(this.btnGridGorunum_Click);
            // 
            // bsSiparis
            // 
            this.bsSiparis.DataSource = typeof(TerminalRenkBeden.Entities.Siparis);
            this.bsSiparis.PositionChanged += new System.EventHandler(this.bsSiparis_PositionChanged);
            // 
            // gridSiparis
            // 
            this.gridSiparis.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.gridSiparis.DataSource = this.bsSiparis;
            this.gridSiparis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSiparis.Location = new System.Drawing.Point(0, 0);
            this.gridSiparis.Name = "gridSiparis";
            this.gridSiparis.Size = new System.Drawing.Size(232, 144);
            this.gridSiparis.TabIndex = 0;
            this.gridSiparis.TableStyles.Add(this.dataGridTableStyle1);
            this.gridSiparis.DoubleClick += new System.EventHandler(this.menuSec_Click);
            this.gridSiparis.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridSiparis_KeyDown);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn1);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn2);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn3);
            this.dataGridTableStyle1.MappingName = "Siparis";
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.Format = "";
            this.dataGridTextBoxColumn1.HeaderText = "Sipariş No";
            this.dataGridTextBoxColumn1.MappingName = "SiparisNo";
            this.dataGridTextBoxColumn1.NullText = "";
            this.dataGridTextBoxColumn1.ReadOnly = true;
            this.dataGridTextBoxColumn1.Width = 80;
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.Format = "dd/MM/yyyy";
            this.dataGridTextBoxColumn2.HeaderText = "Tarih";
            this.dataGridTextBoxColumn2.MappingName = "Tarih";
            this.dataGridTextBoxColumn2.NullText = "";
            this.dataGridTextBoxColumn2.ReadOnly = true;
            this.dataGridTextBoxColumn2.Width = 70;
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.Format = "N2";
            this.dataGridTextBoxColumn3.HeaderText = "Toplam";
            this.dataGridTextBoxColumn3.MappingName = "GenelToplam";
            this.dataGridTextBoxColumn3.NullText = "";
            this.dataGridTextBoxColumn3.ReadOnly = true;
            this.dataGridTextBoxColumn3.Width = 70;
            // 
            // menuSec
            // 
            this.menuSec.Text = "Seç";
            this.menuSec.Click += new System.EventHandler(this.menuSec_Click);
            // 
            // menuVazgec
            // 
            this.menuVazgec.Text = "Vazgeç";
            this.menuVazgec.Click += new System.EventHandler(this.menuVazgec_Click);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuSec);
            this.mainMenu1.MenuItems.Add(this.menuVazgec);
            // 
            // FrmSiparisSuz
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 240);
            this.Controls.Add(this.panel3);
            this.Menu = this.mainMenu1;
            this.Name = "FrmSiparisSuz";
            this.Text = "Sipariş Seç";
            this.panel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsSiparis)).EndInit();
            this.ResumeLayout(false);
        }

        public FrmSiparisSuz()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// "A" lists sales orders, "V" purchase orders. The range starts a month back.
        /// </summary>
        public FrmSiparisSuz(string siparisTipi)
            : this()
        {
            _siparisTipi = siparisTipi;
            // Any type other than "V", null included, gets the sales title.
            this.Text = siparisTipi == "V" ? "Alış Siparişleri" : "Satış Siparişleri";
            // AddMonths clamps the day, so opening the form on the 31st after a 30-day month
            // starts the range on the 30th.
            dtBaslangic.Value = DateTime.Today.AddMonths(-1);
            dtBitis.Value = DateTime.Today;
        }

        /// <summary>
        /// A customer picked in FrmCariSec narrows the list; cancelling there lists all again.
        /// </summary>
        private void btnCariSec_Click(object sender, EventArgs e)
        {
            // SecilenCari is read inside the using block, before the dialog is disposed.
            using (FrmCariSec f = new FrmCariSec("Drariza"))
            {
                f.ShowDialog();
                _secilenCari = f.SecilenCari;
            }

            // A null pick, as after cancelling, restores the designer's default text "Tümü".
            txtCari.Text = _secilenCari == null ? "Tümü" : _secilenCari.Unvan;
        }

        private void btnListele_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Replacing the data source resets the grid. The filters used are the values
                // current at the moment of the click.
                bsSiparis.DataSource = DrarizaDal.SiparisListesi(dtBaslangic.Value, dtBitis.Value, _secilenCari, _siparisTipi);
                // The list is only picked from: no blank row to add orders.
                bsSiparis.AllowNew = false;
                // Called directly so the title label follows the new list's current row, or is
                // cleared when the list is empty.
                bsSiparis_PositionChanged(this, null);
                if (bsSiparis.Count == 0)
                    ShowMessageBoxForError("Bu aralıkta açık sipariş yok.");
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// The grid has no room for the customer, so the current order's title is shown below it.
        /// </summary>
        private void bsSiparis_PositionChanged(object sender, EventArgs e)
        {
            Siparis s = SeciliSiparis();
            lblUnvan.Text = s == null ? "" : s.Cari.Unvan;
        }

        /// <summary>
        /// The order on the grid's current row; null when the list is empty or being replaced.
        /// </summary>
        private Siparis SeciliSiparis()
        {
            int i = bsSiparis.Position;
            // Position is -1 on an empty list. With 3 rows, only positions 0 to 2 give an order,
            // and anything else gives null.
            return i >= 0 && i < bsSiparis.Count ? (Siparis)bsSiparis[i] : null;
        }

        private void gridSiparis_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter behaves like Seç, as a double-click does through the designer wiring.
            if (e.KeyCode == Keys.Enter)
                menuSec_Click(this, null);
        }

        /// <summary>
        /// Loads the picked order's open lines from the ERP and closes.
        /// </summary>
        private void menuSec_Click(object sender, EventArgs e)
        {
            Siparis s = SeciliSiparis();
            if (s == null)
            {
                ShowMessageBoxForError("Lütfen bir sipariş seçiniz.");
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                SecilenSiparis = DrarizaDal.SiparisKalemleri(s);
                // Close runs only after the lines have loaded. On an exception the form stays open
                // and the error goes through HandleException.
                this.Close();
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void menuVazgec_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnGridGorunum_Click(object sender, EventArgs e)
        {
            try
            {
                // Both calls run in order, and an exception from either is reported through
                // HandleException instead of leaving the click handler.
                this.GridGorunumAyarla(this, this.gridSiparis);
                this.GridGorunumAyarlariniYukle();
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }
    }
}
