namespace TerminalRenkBeden.Forms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Entities;
    using Helpers;

    /// <summary>
    /// Missing amount form
    /// </summary>
    public class FrmEksik : FrmBase
    {
        /// <summary>
        /// The depot label
        /// </summary>
        private Label depoLabel;

        /// <summary>
        /// The date label
        /// </summary>
        private Label tarihLabel;

        /// <summary>
        /// The sube CMB box
        /// </summary>
        private ComboBox cmbSube;

        /// <summary>
        /// The depot CMB box
        /// </summary>
        private ComboBox cmbDepo;

        /// <summary>
        /// The sube label
        /// </summary>
        private Label subeLabel;

        /// <summary>
        /// The date of picker
        /// </summary>
        private DateTimePicker tarihPicker;

        /// <summary>
        /// The panel3
        /// </summary>
        private Panel panel3;

        /// <summary>
        /// The miktar txt box
        /// </summary>
        private TextBox txtMiktar;

        /// <summary>
        /// The barkod txt box
        /// </summary>
        private TextBox txtBarkod;

        /// <summary>
        /// The label4
        /// </summary>
        private Label label4;

        /// <summary>
        /// The guncelle button
        /// </summary>
        private Button btnGuncelle;

        /// <summary>
        /// The label1
        /// </summary>
        private Label label1;

        /// <summary>
        /// The sil button
        /// </summary>
        private Button btnSil;

        /// <summary>
        /// The eksik data grid
        /// </summary>
        private DataGrid gridEksik;

        /// <summary>
        /// The ekle button
        /// </summary>
        private Button btnEkle;

        /// <summary>
        /// The menu save
        /// </summary>
        private MenuItem menuKaydet;

        /// <summary>
        /// The menu geri
        /// </summary>
        private MenuItem menuGeri;

        /// <summary>
        /// The main menu1
        /// </summary>
        private MainMenu mainMenu1;

        /// <summary>
        /// The binding source for kalemler
        /// </summary>
        private BindingSource bsKalemler;

        /// <summary>
        /// The data grid table style1
        /// </summary>
        private DataGridTableStyle dataGridTableStyle1;

        /// <summary>
        /// The barkod data grid text box column1
        /// </summary>
        private DataGridTextBoxColumn dataGridTextBoxColumn1;

        /// <summary>
        /// The stok cinsi data grid text box column
        /// </summary>
        private DataGridTextBoxColumn dataGridTextBoxColumn2;

        /// <summary>
        /// The miktar data grid text box column3
        /// </summary>
        private DataGridTextBoxColumn dataGridTextBoxColumn3;

        /// <summary>
        /// The birim data grid text box column4
        /// </summary>
        private DataGridTextBoxColumn dataGridTextBoxColumn4;

        /// <summary>
        /// The panel1
        /// </summary>
        private Panel panel1;

        /// <summary>
        /// The grid görünüm button
        /// </summary>
        private Button btnGridGorunum;

        /// <summary>
        /// To update Eksik entity
        /// </summary>
        private readonly Eksik _toUpdate;

        /// <summary>
        /// Barkod alınan kalem
        /// </summary>
        private Kalem _selectedKalem;

        /// <summary>
        /// Clean up
        /// </summary>
        /// <param name="disposing">TRUE if managed</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.depoLabel = new System.Windows.Forms.Label();
            this.tarihLabel = new System.Windows.Forms.Label();
            this.cmbSube = new System.Windows.Forms.ComboBox();
            this.cmbDepo = new System.Windows.Forms.ComboBox();
            this.subeLabel = new System.Windows.Forms.Label();
            this.tarihPicker = new System.Windows.Forms.DateTimePicker();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnGuncelle = new System.Windows.Forms.Button();
            this.btnSil = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnGridGorunum = new System.Windows.Forms.Button();
            this.bsKalemler = new System.Windows.Forms.BindingSource(this.components);
            this.gridEksik = new System.Windows.Forms.DataGrid();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.btnEkle = new System.Windows.Forms.Button();
            this.txtMiktar = new System.Windows.Forms.TextBox();
            this.txtBarkod = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.menuKaydet = new System.Windows.Forms.MenuItem();
            this.menuGeri = new System.Windows.Forms.MenuItem();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsKalemler)).BeginInit();
            this.SuspendLayout();
            // 
            // depoLabel
            // 
            this.depoLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.depoLabel.Location = new System.Drawing.Point(109, 5);
            this.depoLabel.Name = "depoLabel";
            this.depoLabel.Size = new System.Drawing.Size(43, 17);
            this.depoLabel.Text = "Depo:";
            // 
            // tarihLabel
            // 
            this.tarihLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.tarihLabel.Location = new System.Drawing.Point(3, 28);
            this.tarihLabel.Name = "tarihLabel";
            this.tarihLabel.Size = new System.Drawing.Size(35, 16);
            this.tarihLabel.Text = "Tarih:";
            // 
            // cmbSube
            // 
            this.cmbSube.DisplayMember = "Kodu";
            this.cmbSube.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cmbSube.Location = new System.Drawing.Point(41, 5);
            this.cmbSube.Name = "cmbSube";
            this.cmbSube.Size = new System.Drawing.Size(67, 19);
            this.cmbSube.TabIndex = 1;
            this.cmbSube.ValueMember = "Kodu";
            this.cmbSube.SelectedIndexChanged += new System.EventHandler(this.subeCmbBox_SelectedIndexChanged);
            // 
            // cmbDepo
            // 
            this.cmbDepo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbDepo.DisplayMember = "depoId";
            this.cmbDepo.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cmbDepo.Location = new System.Drawing.Point(148, 3);
            this.cmbDepo.Name = "cmbDepo";
            this.cmbDepo.Size = new System.Drawing.Size(87, 19);
            this.cmbDepo.TabIndex = 2;
            this.cmbDepo.ValueMember = "depoId";
            // 
            // subeLabel
            // 
            this.subeLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.subeLabel.Location = new System.Drawing.Point(2, 5);
            this.subeLabel.Name = "subeLabel";
            this.subeLabel.Size = new System.Drawing.Size(43, 20);
            this.subeLabel.Text = "Şube:";
            // 
            // tarihPicker
            // 
            this.tarihPicker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.tarihPicker.CustomFormat = "dd/MM/yyyy";
            this.tarihPicker.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.tarihPicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.tarihPicker.Location = new System.Drawing.Point(41, 28);
            this.tarihPicker.Name = "tarihPicker";
            this.tarihPicker.Size = new System.Drawing.Size(111, 20);
            this.tarihPicker.TabIndex = 3;
            // 
            // panel3
            // 
            this.panel3.AutoScroll = true;
            this.panel3.Controls.Add(this.btnGuncelle);
            this.panel3.Controls.Add(this.btnSil);
            this.panel3.Controls.Add(this.panel1);
            this.panel3.Controls.Add(this.btnEkle);
            this.panel3.Controls.Add(this.txtMiktar);
            this.panel3.Controls.Add(this.cmbSube);
            this.panel3.Controls.Add(this.cmbDepo);
            this.panel3.Controls.Add(this.subeLabel);
            this.panel3.Controls.Add(this.txtBarkod);
            this.panel3.Controls.Add(this.tarihPicker);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.depoLabel);
            this.panel3.Controls.Add(this.tarihLabel);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(238, 240);
            // 
            // btnGuncelle
            // 
            this.btnGuncelle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnGuncelle.Location = new System.Drawing.Point(3, 210);
            this.btnGuncelle.Name = "btnGuncelle";
            this.btnGuncelle.Size = new System.Drawing.Size(105, 27);
            this.btnGuncelle.TabIndex = 93;
            this.btnGuncelle.Text = "Güncelle";
            this.btnGuncelle.Click += new System.EventHandler(this.BtnGuncelle_Click);
            // 
            // btnSil
            // 
            this.btnSil.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSil.BackColor = System.Drawing.Color.Red;
            this.btnSil.Location = new System.Drawing.Point(134, 210);
            this.btnSil.Name = "btnSil";
            this.btnSil.Size = new System.Drawing.Size(101, 27);
            this.btnSil.TabIndex = 90;
            this.btnSil.Text = "Sil";
            this.btnSil.Click += new System.EventHandler(this.BtnSil_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.btnGridGorunum);
            this.panel1.Controls.Add(this.gridEksik);
            this.panel1.Location = new System.Drawing.Point(3, 99);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(232, 108);
            // 
            // btnGridGorunum
            // 
            this.btnGridGorunum.Location = new System.Drawing.Point(0, 0);
            this.btnGridGorunum.Name = "btnGridGorunum";
            this.btnGridGorunum.Size = new System.Drawing.Size(20, 20);
            this.btnGridGorunum.TabIndex = 86;
            this.btnGridGorunum.Text = "*";
            this.btnGridGorunum.Click += new System.EventHandler(this.btnGridGorunum_Click);
            // 
            // bsKalemler
            // 
            this.bsKalemler.DataSource = typeof(TerminalRenkBeden.Entities.Kalem);
            // 
            // gridEksik
            // 
            this.gridEksik.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.gridEksik.DataSource = this.bsKalemler;
            this.gridEksik.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridEksik.Location = new System.Drawing.Point(0, 0);
            this.gridEksik.Name = "gridEksik";
            this.gridEksik.ReadOnly = true;
            // No new row: an empty read-only grid that allows new rows throws on entry under Mono.
            this.bsKalemler.AllowNew = false;
            this.gridEksik.Size = new System.Drawing.Size(232, 108);
            this.gridEksik.TabIndex = 85;
            this.gridEksik.TableStyles.Add(this.dataGridTableStyle1);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn1);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn2);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn3);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn4);
            this.dataGridTableStyle1.MappingName = "Kalem";
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.Format = "";
            this.dataGridTextBoxColumn1.HeaderText = "Barkod";
            this.dataGridTextBoxColumn1.MappingName = "Barkod";
            this.dataGridTextBoxColumn1.NullText = "";
            this.dataGridTextBoxColumn1.Width = 80;
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.Format = "";
            this.dataGridTextBoxColumn2.HeaderText = "Stok Cinsi";
            this.dataGridTextBoxColumn2.MappingName = "StokCinsi";
            this.dataGridTextBoxColumn2.NullText = "";
            this.dataGridTextBoxColumn2.Width = 127;
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.Format = "";
            this.dataGridTextBoxColumn3.HeaderText = "Miktar";
            this.dataGridTextBoxColumn3.MappingName = "Miktar";
            this.dataGridTextBoxColumn3.NullText = "";
            this.dataGridTextBoxColumn3.Width = 40;
            // 
            // dataGridTextBoxColumn4
            // 
            this.dataGridTextBoxColumn4.Format = "";
            this.dataGridTextBoxColumn4.HeaderText = "Birim";
            this.dataGridTextBoxColumn4.MappingName = "Birim";
            this.dataGridTextBoxColumn4.NullText = "";
            this.dataGridTextBoxColumn4.Width = 40;
            // 
            // btnEkle
            // 
            this.btnEkle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEkle.BackColor = System.Drawing.Color.LawnGreen;
            this.btnEkle.Location = new System.Drawing.Point(179, 66);
            this.btnEkle.Name = "btnEkle";
            this.btnEkle.Size = new System.Drawing.Size(56, 27);
            this.btnEkle.TabIndex = 7;
            this.btnEkle.Text = "Ekle";
            this.btnEkle.Click += new System.EventHandler(this.BtnEkle_Click);
            this.btnEkle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnEkle_KeyDown);
            // 
            // txtMiktar
            // 
            this.txtMiktar.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtMiktar.Location = new System.Drawing.Point(84, 74);
            this.txtMiktar.Name = "txtMiktar";
            this.txtMiktar.Size = new System.Drawing.Size(39, 19);
            this.txtMiktar.TabIndex = 5;
            this.txtMiktar.Text = "1";
            this.txtMiktar.GotFocus += new System.EventHandler(this.miktarTxtBox_GotFocus);
            this.txtMiktar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMiktar_KeyDown);
            this.txtMiktar.LostFocus += new System.EventHandler(this.miktarTxtBox_LostFocus);
            // 
            // txtBarkod
            // 
            this.txtBarkod.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtBarkod.Location = new System.Drawing.Point(3, 74);
            this.txtBarkod.Name = "txtBarkod";
            this.txtBarkod.Size = new System.Drawing.Size(74, 19);
            this.txtBarkod.TabIndex = 4;
            this.txtBarkod.GotFocus += new System.EventHandler(this.barkodTxtBox_GotFocus);
            this.txtBarkod.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBarkod_KeyDown);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(3, 55);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(51, 19);
            this.label4.Text = "Barkod:";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(83, 55);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 22);
            this.label1.Text = "Miktar";
            // 
            // menuKaydet
            // 
            this.menuKaydet.Text = "Kaydet";
            this.menuKaydet.Click += new System.EventHandler(this.menuKaydet_Click);
            // 
            // menuGeri
            // 
            this.menuGeri.Text = "Vazgeç";
            this.menuGeri.Click += new System.EventHandler(this.menuGeri_Click);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuKaydet);
            this.mainMenu1.MenuItems.Add(this.menuGeri);
            // 
            // FrmEksik
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 240);
            this.Controls.Add(this.panel3);
            this.Menu = this.mainMenu1;
            this.Name = "FrmEksik";
            this.Text = "Eksik Bildirme";
            this.Load += new System.EventHandler(this.FrmEksik_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmEksik_Closing);
            this.panel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsKalemler)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="FrmEksik"/> class.
        /// </summary>
        public FrmEksik()
        {
            this.InitializeComponent();
            // The designer already sets "1"; the constructor sets the default quantity again after
            // initialization.
            txtMiktar.Text = "1";
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FrmEksik" /> class.
        /// </summary>
        /// <param name="d">The d.</param>
        public FrmEksik(Eksik d)
            : this()
        {
            try
            {
                _toUpdate = d;
                this.IsUpdate = true;
                // Loads the existing lines of the report being edited. If this throws, the form
                // still opens as an edit of the same report, with no lines; a save updates it.
                bsKalemler.DataSource = EksikDal.KalemleriGetir(_toUpdate.Id);
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        /// <summary>
        /// Boses the elemanlari kontrol et.
        /// </summary>
        /// <returns>
        /// Error message if form is not good for save, otherwise null
        /// </returns>
        private string BosElemanlariKontrolEt()
        {
            if (bsKalemler.Count == 0)
            {
                return "Lütfen kalem ekleyiniz.";
            }

            return null;
        }

        /// <summary>
        /// Resets the kalem defaults.
        /// </summary>
        private void ResetKalemDefaults()
        {
            this.txtMiktar.Text = "1";
            this.txtBarkod.Text = "";
        }

        /// <summary>
        /// Resets the form defaults.
        /// </summary>
        private void ResetFormDefaults()
        {
            ResetKalemDefaults();
            tarihPicker.Value = DateTime.Now;
            // Clears the lines as well as the inputs and resets the date to now.
            this.bsKalemler.Clear();
        }

        /// <summary>
        /// Updates the mode.
        /// </summary>
        private void UpdateMode()
        {
            // Edit mode hides Ekle and locks the barcode box so only the quantity of the chosen
            // line can change; the two buttons then act as commit and cancel.
            this.btnGuncelle.Text = "Kaydet";
            this.btnGuncelle.BackColor = Color.GreenYellow;
            this.btnGuncelle.ForeColor = Color.Black;
            this.btnSil.Text = "Vazgeç";
            this.btnEkle.Visible = false;
            txtBarkod.Enabled = false;
            txtMiktar.Focus();
        }

        /// <summary>
        /// Standards the mode.
        /// </summary>
        private void StandardMode()
        {
            this.btnGuncelle.Text = "Güncelle";
            this.btnGuncelle.BackColor = Color.RoyalBlue;
            this.btnGuncelle.ForeColor = Color.White;
            this.btnSil.Text = "Sil";
            this.btnEkle.Visible = true;
            txtBarkod.Enabled = true;
            // Refreshes the grid so that a quantity changed directly on the Kalem object is shown,
            // since the binding source is not told about the change.
            bsKalemler.ResetBindings(false);
            ResetKalemDefaults();
            txtBarkod.Focus();
        }

        /// <summary>
        /// Handles the KeyDown event of the txtBarkod control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void txtBarkod_KeyDown(object sender, KeyEventArgs e)
        {
            FocusCtrlOnTabOrEnter(txtMiktar, e);
        }

        /// <summary>
        /// Handles the KeyDown event of the txtMiktar control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void txtMiktar_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter on the quantity box acts as the visible action: add a new line in standard
                // mode, or commit the edit when the Ekle button is hidden by UpdateMode. Both
                // handlers are called with null event args, so they must not read e.
                if (this.btnEkle.Visible) this.BtnEkle_Click(this, null);
                else this.BtnGuncelle_Click(this, null);
            }
        }

        /// <summary>
        /// Handles the KeyDown event of the btnEkle control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void btnEkle_KeyDown(object sender, KeyEventArgs e)
        {
            // The key is always marked handled, so no key on the Ekle button reaches the default
            // handling; only Enter triggers an add.
            e.Handled = true;
            if (e.KeyCode == Keys.Enter)
                this.EkleButon();
        }

        /// <summary>
        /// Handles the CurrentCellChanged event of the dataGrid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void dataGrid_CurrentCellChanged(object sender, EventArgs e)
        {
            // Selects the whole current row so the line targeted by edit and delete is visible.
            // This handler is not attached to any event in InitializeComponent.
            gridEksik.Select(gridEksik.CurrentRowIndex);
        }

        /// <summary>
        /// Handles the GotFocus event of the miktarTxtBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void miktarTxtBox_GotFocus(object sender, EventArgs e)
        {
            txtMiktar.SelectAllText();
        }

        /// <summary>
        /// Handles the LostFocus event of the miktarTxtBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void miktarTxtBox_LostFocus(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles the GotFocus event of the barkodTxtBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void barkodTxtBox_GotFocus(object sender, EventArgs e)
        {
            txtBarkod.SelectAllText();
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the subeCmbBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void subeCmbBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The depot list depends on the selected branch and is rebuilt every time the
                // branch changes, so any earlier depot choice is lost.
                cmbDepo.DataSource = LocalDal.DepoGetirBySubeKodu((string)this.cmbSube.SelectedItem, true);
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
            finally
            {
                this.Refresh();
            }
        }

        #region Form Events

        /// <summary>
        /// FrmEksik load event
        /// </summary>
        /// <param name="sender">The sender objecy</param>
        /// <param name="e">Event parameters</param>
        private void FrmEksik_Load(object sender, EventArgs e)
        {
            cmbSube.DataSource = LocalDal.SubeKoduListesi();
            if (!this.IsUpdate)
            {
                // Items are only pre-selected if the lists contain them. For a new report the
                // user's own branch and depot are used, and the branch selection fills the depot
                // list through SelectedIndexChanged before the depot check runs.
                if (cmbSube.Items.Contains(Program.Kullanici.Sube))
                    cmbSube.SelectedItem = Program.Kullanici.Sube;

                if (cmbDepo.Items.Contains(Program.Kullanici.Depo))
                    cmbDepo.SelectedItem = Program.Kullanici.Depo;
            }
            else
            {
                // For an edit, the stored branch is selected first so that the depot list for that
                // branch is loaded before the stored depot is looked up in it.
                if (cmbSube.Items.Contains(this._toUpdate.SubeKodu))
                    cmbSube.SelectedItem = this._toUpdate.SubeKodu;

                if (cmbDepo.Items.Contains(this._toUpdate.DepoKodu))
                    cmbDepo.SelectedItem = this._toUpdate.DepoKodu;

                tarihPicker.Value = this._toUpdate.Tarih;
            }
            this.Refresh();
        }

        /// <summary>
        /// Kaydedilmemiş bilgi 
        /// çıkarken uyarsun
        /// </summary>
        /// <param name="sender">gonderen</param>
        /// <param name="e">params</param>
        private void FrmEksik_Closing(object sender, CancelEventArgs e)
        {
            // Kaydedildi is set after a successful save and CloseOverride by the Vazgeç menu item.
            // Either one skips the unsaved-data prompt.
            if (!this.Kaydedildi && !this.CloseOverride)
            {
                DialogResult cevap;
                if(this.IsUpdate)
                {
                    cevap = MessageBox.Show("Yapılan değişiklikler kaydedilmedi. Çıkmak istediğinize emin misiniz?",
                                          "Kaydedilmedi?",
                                          MessageBoxButtons.YesNo,
                                          MessageBoxIcon.Warning,
                                          MessageBoxDefaultButton.Button2);
                }
                else
                {
                    cevap = MessageBox.Show("Döküman kaydedilmedi. Çıkmak istediğinize emin misiniz?",
                                          "Kaydedilmedi?",
                                          MessageBoxButtons.YesNo,
                                          MessageBoxIcon.Warning,
                                          MessageBoxDefaultButton.Button2);
                }

                if (cevap != DialogResult.Yes)
                {
                    // Cancelling keeps the form open with its lines intact; Yes lets the closing
                    // already in progress go on.
                    e.Cancel = true;
                }
            }
        }

        #endregion

        #region Button Events

        /// <summary>
        /// Handles the Click event of the btnEkle control.
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        /// </summary>
        private void BtnEkle_Click(object sender, EventArgs e)
        {
            this.EkleButon();
        }

        /// <summary>
        /// Adds the kalem for the entered barcode and amount.
        /// </summary>
        public void EkleButon()
        {
            // In demo mode the list stops at three lines; the check runs before the barcode
            // lookup, so a fourth scan never reaches the data layer.
            if (Program.IsDemo && bsKalemler.Count >= 3)
            {
                MessageBox.Show("Demo versiyonda sadece 3 kalem eklenebilir.!", "İşlem Başarısız", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }

            if (string.IsNullOrEmpty(this.txtBarkod.Text))
            {
                MessageBox.Show("Barkod boş bırakılamaz!", "İşlem Başarısız", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // A null result means the barcode matches no stock. The previous _selectedKalem
                // has already been overwritten with null at that point, so an edit started before
                // this call has nothing left to commit.
                _selectedKalem = EksikDal.BarkoddanSatirOlustur(txtBarkod.Text, 'A');
                if (_selectedKalem == null)
                {
                    MessageBox.Show("Bu barkoda ait stok yok.", "İşlem Başarısız", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return;
                }
                else
                {
                    // A quantity of 1 from the barcode lookup is replaced by the typed amount; any
                    // other quantity the lookup returns is kept and the typed amount is ignored.
                    // For example, a lookup giving 6 stays 6 even if 2 was typed. A non-numeric
                    // amount throws and is reported by HandleException.
                    if (this._selectedKalem.Miktar == 1)
                        this._selectedKalem.Miktar = double.Parse(txtMiktar.Text);

                    YenidenBagla(gridEksik, () => bsKalemler.Add(this._selectedKalem));
                    ResetKalemDefaults();
                    this.txtBarkod.Focus();
                }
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
        /// Handles the Click event of the btnGuncelle control.
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        /// </summary>
        private void BtnGuncelle_Click(object sender, EventArgs e)
        {
            // The button text is the only edit-mode flag: "Güncelle" means pick a line to edit,
            // "Kaydet" means commit the edited quantity. Changing either label string in
            // UpdateMode or StandardMode breaks this check.
            if (this.btnGuncelle.Text != "Kaydet")
            {
                // Nothing to edit on an empty list (under Mono its grid's row is 0, not -1).
                if (bsKalemler.Count == 0) return;
                if (this.gridEksik.CurrentRowIndex > -1)
                {
                    // Loads the highlighted grid row into the edit fields; if no row is current,
                    // _selectedKalem keeps the line last added or edited, and that line is the one
                    // the later "Kaydet" click overwrites.
                    this._selectedKalem = (Kalem)bsKalemler[gridEksik.CurrentRowIndex];
                    txtMiktar.Text = _selectedKalem.Miktar.ToString();
                }

                UpdateMode();
            }
            else
            {
                // Second click of the same button, which UpdateMode relabelled "Kaydet". A
                // quantity that double.Parse cannot read is reported and the edit stays open.
                try
                {
                    _selectedKalem.Miktar = double.Parse(txtMiktar.Text);
                    StandardMode();
                }
                catch (Exception ex)
                {
                    this.HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the btnSil control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void BtnSil_Click(object sender, EventArgs e)
        {
            // Like the update button, the label decides the action: "Sil" deletes the current
            // line, while "Vazgeç" (set by UpdateMode) cancels the edit without changing the
            // quantity.
            if (this.btnSil.Text != "Vazgeç")
            {
                if (gridEksik.CurrentRowIndex < 0 || gridEksik.CurrentRowIndex >= bsKalemler.Count) return;
                Kalem kalem = (Kalem)bsKalemler[gridEksik.CurrentRowIndex];
                DialogResult cevap = MessageBox.Show("Seçili kalem Sıra : " + (gridEksik.CurrentRowIndex + 1) + " ( " + kalem.StokCinsi + " ) silinecektir. Devam etmek istiyor musunuz?",
                                                   "Dikkat!",
                                                   MessageBoxButtons.YesNo,
                                                   MessageBoxIcon.Warning,
                                                   MessageBoxDefaultButton.Button2);

                // The row index is read again after the dialog and is not stored, so the line
                // removed is whichever row is current when the user answers Yes.
                int i = gridEksik.CurrentRowIndex;
                if (cevap == DialogResult.Yes) YenidenBagla(gridEksik, () => bsKalemler.RemoveAt(i));
            }
            else
            {
                this.StandardMode();
            }
        }

        /// <summary>
        /// Handles the Click event of the menuGeri control.
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        /// </summary>
        private void menuGeri_Click(object sender, EventArgs e)
        {
            this.CloseOverride = true;
            this.Close();
        }

        /// <summary>
        /// Handles the Click event of the menuKaydet control.
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        /// </summary>
        private void menuKaydet_Click(object sender, EventArgs e)
        {
            // The only check before saving is that at least one line exists; branch, depot and
            // date are not validated.
            string hatamesaji = this.BosElemanlariKontrolEt();
            
            if (!string.IsNullOrEmpty(hatamesaji))
            {
                MessageBox.Show(hatamesaji, "Hata");
                return;
            }

            try
            {
                if (this.IsUpdate)
                {

                    // For an edit, the existing entity keeps its Id while branch, depot, date and
                    // the full line list are overwritten with what is on screen. Lines removed
                    // from the grid are simply left out of the new list.
                    _toUpdate.DepoKodu = (string)this.cmbDepo.SelectedItem;
                    _toUpdate.SubeKodu = (string)this.cmbSube.SelectedItem;
                    _toUpdate.Tarih = tarihPicker.Value;
                    // A fresh list is built so that the saved entity holds exactly the current
                    // grid lines.
                    _toUpdate.Kalemler = new System.Collections.Generic.List<Kalem>();
                    foreach (Kalem item in bsKalemler)
                    {
                        _toUpdate.Kalemler.Add(item);
                    }

                    EksikDal.EksikGuncelle(_toUpdate);
                    this.Kaydedildi = true;
                    this.Close();
                }
                else
                {
                    Eksik olusan = new Eksik();
                    // A new report stores an empty string instead of null when no branch or depot
                    // is selected; the update path above does not do this.
                    olusan.DepoKodu = string.IsNullOrEmpty((string)this.cmbDepo.SelectedItem) ? "" : (string)this.cmbDepo.SelectedItem;
                    olusan.SubeKodu = string.IsNullOrEmpty((string)this.cmbSube.SelectedItem) ? "" : (string)this.cmbSube.SelectedItem;
                    olusan.Tarih = tarihPicker.Value;
                    olusan.Kalemler = new System.Collections.Generic.List<Kalem>();
                    olusan.Kalemler.AddRange(from Kalem kalem in bsKalemler.List select kalem);
                    // Kaydedildi is set and the form closed only if the data-layer call returns;
                    // an exception leaves the form open with its lines intact.
                    EksikDal.EksikBildir(olusan);
                    this.Kaydedildi = true;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
            finally
            {
                this.Refresh();
            }
        }
        #endregion

        /// <summary>
        /// Handles the Click event of the btnGridGorunum control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnGridGorunum_Click(object sender, EventArgs e)
        {
            try
            {
                this.GridGorunumAyarla(this, this.gridEksik);
                this.GridGorunumAyarlariniYukle();
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }
    }
}
