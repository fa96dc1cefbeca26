/*
 * Form for entering a depot transfer slip, either a new one or an unsent one being edited. The
 * constructor that takes a slip loads its lines into bsKalemler and sets IsUpdate. Load then fills
 * the branch, depot and receiver combos, and either copies the slip header into the controls or
 * preselects the user's branch and depot. Scanned barcodes become Kalem lines through DepoFisiDal
 * and are merged into a matching line or appended. Güncelle and Sil double as Kaydet and Vazgeç in
 * a quantity-edit mode, which is flagged by the Ekle button being hidden. Kaydet checks the lines
 * and depots, builds the slip and saves or updates it; Closing asks for confirmation unless the
 * slip was saved or the menu's Vazgeç was used.
 */
namespace TerminalRenkBeden.Forms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Entities;
    using Helpers;

    /// <summary>
    /// Depot transfer slip: header (slip no, warehouse exit no, date, branch, outgoing and
    /// incoming depot, receiver) and lines entered by barcode. Opened empty for a new slip, or
    /// with an unsent slip from Düzenle.
    /// </summary>
    public class FrmDepoTransferi : FrmBase
    {
        private Panel panel3;
        private Label label2;
        private TextBox txtFisNo;
        private Label label3;
        private TextBox txtAmbarCikisNo;
        private Label tarihLabel;
        private DateTimePicker tarihPicker;
        private Label subeLabel;
        private ComboBox cmbSube;
        private Label label5;
        private ComboBox cmbCikanDepo;
        private Label label6;
        private ComboBox cmbGirenDepo;
        private Label label7;
        private ComboBox cmbTeslimAlan;
        private Label label4;
        private TextBox txtBarkod;
        private Label label1;
        private TextBox txtMiktar;
        private Button btnEkle;
        private Panel panel1;
        private Button btnGridGorunum;
        private DataGrid gridKalemler;
        private DataGridTableStyle dataGridTableStyle1;
        private DataGridTextBoxColumn dataGridTextBoxColumn1;
        private DataGridTextBoxColumn dataGridTextBoxColumn2;
        private DataGridTextBoxColumn dataGridTextBoxColumn3;
        private DataGridTextBoxColumn dataGridTextBoxColumn4;
        private BindingSource bsKalemler;
        private Button btnGuncelle;
        private Button btnSil;
        private MainMenu mainMenu1;
        private MenuItem menuKaydet;
        private MenuItem menuGeri;

        /// <summary>
        /// The slip being edited (null for a new slip)
        /// </summary>
        private readonly DepoTransferFisi _toUpdate;

        /// <summary>
        /// The line picked for editing
        /// </summary>
        private Kalem _selectedKalem;

        /// <summary>
        /// Required designer variable.
        /// </summary>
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
            this.label2 = new System.Windows.Forms.Label();
            this.txtFisNo = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtAmbarCikisNo = new System.Windows.Forms.TextBox();
            this.tarihLabel = new System.Windows.Forms.Label();
            this.tarihPicker = new System.Windows.Forms.DateTimePicker();
            this.subeLabel = new System.Windows.Forms.Label();
            this.cmbSube = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbCikanDepo = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbGirenDepo = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cmbTeslimAlan = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtBarkod = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtMiktar = new System.Windows.Forms.TextBox();
            this.btnEkle = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnGridGorunum = new System.Windows.Forms.Button();
            this.gridKalemler = new System.Windows.Forms.DataGrid();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.bsKalemler = new System.Windows.Forms.BindingSource(this.components);
            this.btnGuncelle = new System.Windows.Forms.Button();
            this.btnSil = new System.Windows.Forms.Button();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuKaydet = new System.Windows.Forms.MenuItem();
            this.menuGeri = new System.Windows.Forms.MenuItem();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsKalemler)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(2, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 17);
            this.label2.Text = "Fiş No:";
            // 
            // txtFisNo
            // 
            this.txtFisNo.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtFisNo.Location = new System.Drawing.Point(48, 3);
            this.txtFisNo.Name = "txtFisNo";
            this.txtFisNo.Size = new System.Drawing.Size(66, 19);
            this.txtFisNo.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(117, 5);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 17);
            this.label3.Text = "Ambar Ç.:";
            // 
            // txtAmbarCikisNo
            // 
            this.txtAmbarCikisNo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAmbarCikisNo.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtAmbarCikisNo.Location = new System.Drawing.Point(170, 3);
            this.txtAmbarCikisNo.Name = "txtAmbarCikisNo";
            this.txtAmbarCikisNo.Size = new System.Drawing.Size(65, 19);
            this.txtAmbarCikisNo.TabIndex = 2;
            // 
            // tarihLabel
            // 
            this.tarihLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.tarihLabel.Location = new System.Drawing.Point(2, 27);
            this.tarihLabel.Name = "tarihLabel";
            this.tarihLabel.Size = new System.Drawing.Size(45, 17);
            this.tarihLabel.Text = "Tarih:";
            // 
            // tarihPicker
            // 
            this.tarihPicker.CustomFormat = "dd/MM/yyyy";
            this.tarihPicker.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.tarihPicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.tarihPicker.Location = new System.Drawing.Point(48, 25);
            this.tarihPicker.Name = "tarihPicker";
            this.tarihPicker.Size = new System.Drawing.Size(90, 20);
            this.tarihPicker.TabIndex = 3;
            // 
            // subeLabel
            // 
            this.subeLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.subeLabel.Location = new System.Drawing.Point(141, 27);
            this.subeLabel.Name = "subeLabel";
            this.subeLabel.Size = new System.Drawing.Size(36, 17);
            this.subeLabel.Text = "Şube:";
            // 
            // cmbSube
            // 
            this.cmbSube.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbSube.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSube.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cmbSube.Location = new System.Drawing.Point(178, 25);
            this.cmbSube.Name = "cmbSube";
            this.cmbSube.Size = new System.Drawing.Size(57, 19);
            this.cmbSube.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label5.Location = new System.Drawing.Point(2, 50);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(45, 17);
            this.label5.Text = "Çıkan:";
            // 
            // cmbCikanDepo
            // 
            this.cmbCikanDepo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCikanDepo.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cmbCikanDepo.Location = new System.Drawing.Point(48, 48);
            this.cmbCikanDepo.Name = "cmbCikanDepo";
            this.cmbCikanDepo.Size = new System.Drawing.Size(66, 19);
            this.cmbCikanDepo.TabIndex = 5;
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label6.Location = new System.Drawing.Point(117, 50);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(52, 17);
            this.label6.Text = "Giren:";
            // 
            // cmbGirenDepo
            // 
            this.cmbGirenDepo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbGirenDepo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGirenDepo.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cmbGirenDepo.Location = new System.Drawing.Point(170, 48);
            this.cmbGirenDepo.Name = "cmbGirenDepo";
            this.cmbGirenDepo.Size = new System.Drawing.Size(65, 19);
            this.cmbGirenDepo.TabIndex = 6;
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label7.Location = new System.Drawing.Point(2, 73);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(70, 17);
            this.label7.Text = "Teslim Alan:";
            // 
            // cmbTeslimAlan
            // 
            this.cmbTeslimAlan.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbTeslimAlan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTeslimAlan.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cmbTeslimAlan.Location = new System.Drawing.Point(72, 71);
            this.cmbTeslimAlan.Name = "cmbTeslimAlan";
            this.cmbTeslimAlan.Size = new System.Drawing.Size(163, 19);
            this.cmbTeslimAlan.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(2, 96);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(45, 17);
            this.label4.Text = "Barkod:";
            // 
            // txtBarkod
            // 
            this.txtBarkod.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtBarkod.Location = new System.Drawing.Point(48, 94);
            this.txtBarkod.Name = "txtBarkod";
            this.txtBarkod.Size = new System.Drawing.Size(80, 19);
            this.txtBarkod.TabIndex = 8;
            this.txtBarkod.GotFocus += new System.EventHandler(this.txtBarkod_GotFocus);
            this.txtBarkod.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBarkod_KeyDown);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(131, 96);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(22, 17);
            this.label1.Text = "Ad:";
            // 
            // txtMiktar
            // 
            this.txtMiktar.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtMiktar.Location = new System.Drawing.Point(154, 94);
            this.txtMiktar.Name = "txtMiktar";
            this.txtMiktar.Size = new System.Drawing.Size(36, 19);
            this.txtMiktar.TabIndex = 9;
            this.txtMiktar.Text = "1";
            this.txtMiktar.GotFocus += new System.EventHandler(this.txtMiktar_GotFocus);
            this.txtMiktar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMiktar_KeyDown);
            // 
            // btnEkle
            // 
            this.btnEkle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEkle.BackColor = System.Drawing.Color.LawnGreen;
            this.btnEkle.Location = new System.Drawing.Point(193, 92);
            this.btnEkle.Name = "btnEkle";
            this.btnEkle.Size = new System.Drawing.Size(42, 23);
            this.btnEkle.TabIndex = 10;
            this.btnEkle.Text = "Ekle";
            this.btnEkle.Click += new System.EventHandler(this.btnEkle_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.btnGridGorunum);
            this.panel1.Controls.Add(this.gridKalemler);
            this.panel1.Location = new System.Drawing.Point(3, 118);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(232, 89);
            // 
            // btnGridGorunum
            // 
            this.btnGridGorunum.Location = new System.Drawing.Point(0, 0);
            this.btnGridGorunum.Name = "btnGridGorunum";
            this.btnGridGorunum.Size = new System.Drawing.Size(20, 20);
            this.btnGridGorunum.TabIndex = 12;
            this.btnGridGorunum.Text = "*";
            this.btnGridGorunum.Click += new System.EventHandler(this.btnGridGorunum_Click);
            // 
            // bsKalemler
            // 
            this.bsKalemler.DataSource = typeof(TerminalRenkBeden.Entities.Kalem);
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
            this.gridKalemler.Size = new System.Drawing.Size(232, 89);
            this.gridKalemler.TabIndex = 11;
            this.gridKalemler.TableStyles.Add(this.dataGridTableStyle1);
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
            this.dataGridTextBoxColumn1.HeaderText = "Barkod";
            this.dataGridTextBoxColumn1.MappingName = "Barkod";
            this.dataGridTextBoxColumn1.NullText = "";
            this.dataGridTextBoxColumn1.Width = 80;
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.HeaderText = "Stok Cinsi";
            this.dataGridTextBoxColumn2.MappingName = "StokCinsi";
            this.dataGridTextBoxColumn2.NullText = "";
            this.dataGridTextBoxColumn2.Width = 127;
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.HeaderText = "Miktar";
            this.dataGridTextBoxColumn3.MappingName = "Miktar";
            this.dataGridTextBoxColumn3.NullText = "";
            this.dataGridTextBoxColumn3.Width = 40;
            // 
            // dataGridTextBoxColumn4
            // 
            this.dataGridTextBoxColumn4.HeaderText = "Birim";
            this.dataGridTextBoxColumn4.MappingName = "Birim";
            this.dataGridTextBoxColumn4.NullText = "";
            this.dataGridTextBoxColumn4.Width = 40;
            // 
            // btnGuncelle
            // 
            this.btnGuncelle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnGuncelle.BackColor = System.Drawing.Color.RoyalBlue;
            this.btnGuncelle.ForeColor = System.Drawing.Color.White;
            this.btnGuncelle.Location = new System.Drawing.Point(3, 210);
            this.btnGuncelle.Name = "btnGuncelle";
            this.btnGuncelle.Size = new System.Drawing.Size(105, 27);
            this.btnGuncelle.TabIndex = 13;
            this.btnGuncelle.Text = "Güncelle";
            this.btnGuncelle.Click += new System.EventHandler(this.btnGuncelle_Click);
            // 
            // btnSil
            // 
            this.btnSil.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSil.BackColor = System.Drawing.Color.Red;
            this.btnSil.Location = new System.Drawing.Point(134, 210);
            this.btnSil.Name = "btnSil";
            this.btnSil.Size = new System.Drawing.Size(101, 27);
            this.btnSil.TabIndex = 14;
            this.btnSil.Text = "Sil";
            this.btnSil.Click += new System.EventHandler(this.btnSil_Click);
            // 
            // panel3
            // 
            this.panel3.AutoScroll = true;
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.txtFisNo);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.txtAmbarCikisNo);
            this.panel3.Controls.Add(this.tarihLabel);
            this.panel3.Controls.Add(this.tarihPicker);
            this.panel3.Controls.Add(this.subeLabel);
            this.panel3.Controls.Add(this.cmbSube);
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.cmbCikanDepo);
            this.panel3.Controls.Add(this.label6);
            this.panel3.Controls.Add(this.cmbGirenDepo);
            this.panel3.Controls.Add(this.label7);
            this.panel3.Controls.Add(this.cmbTeslimAlan);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Controls.Add(this.txtBarkod);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.txtMiktar);
            this.panel3.Controls.Add(this.btnEkle);
            this.panel3.Controls.Add(this.panel1);
            this.panel3.Controls.Add(this.btnGuncelle);
            this.panel3.Controls.Add(this.btnSil);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(238, 240);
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
            // FrmDepoTransferi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 240);
            this.Controls.Add(this.panel3);
            this.Menu = this.mainMenu1;
            this.Name = "FrmDepoTransferi";
            this.Text = "Depo Transferi";
            this.Load += new System.EventHandler(this.FrmDepoTransferi_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmDepoTransferi_Closing);
            this.panel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsKalemler)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// New slip
        /// </summary>
        public FrmDepoTransferi()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Edits an unsent slip; its lines are loaded here, the header on Load.
        /// </summary>
        public FrmDepoTransferi(DepoTransferFisi fis)
            : this()
        {
            try
            {
                _toUpdate = fis;
                // IsUpdate makes Load copy the header from _toUpdate and makes Kaydet update this
                // slip instead of inserting a new one.
                this.IsUpdate = true;
                bsKalemler.DataSource = DepoFisiDal.KalemleriGetir(fis.Id);
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        private void FrmDepoTransferi_Load(object sender, EventArgs e)
        {
            try
            {
                // Data sources are set before any SelectedItem below, because a combo can only
                // select an item that is already in its list.
                cmbSube.DataSource = LocalDal.SubeKoduListesi();
                // Each depot combo gets its own call; two combos bound to one list object would
                // share a single current position, so picking an outgoing depot would also move
                // the incoming one.
                cmbCikanDepo.DataSource = LocalDal.DepoKoduListesi(null);
                cmbGirenDepo.DataSource = LocalDal.DepoKoduListesi(null);
                cmbTeslimAlan.DataSource = LocalDal.RumuzListesi();

                if (this.IsUpdate)
                {
                    txtFisNo.Text = _toUpdate.FisNo;
                    txtAmbarCikisNo.Text = _toUpdate.AmbarCikisNo;
                    // An unset date stays as DateTime.MinValue, which lies below the picker's
                    // allowed range, so in that case the picker keeps its default date.
                    if (_toUpdate.Tarih != DateTime.MinValue) tarihPicker.Value = _toUpdate.Tarih;
                    cmbSube.SelectedItem = _toUpdate.Sube;
                    cmbCikanDepo.SelectedItem = _toUpdate.CikanDepoKodu;
                    cmbGirenDepo.SelectedItem = _toUpdate.GirenDepoKodu;
                    cmbTeslimAlan.SelectedItem = _toUpdate.TeslimAlan;
                }
                else
                {
                    // A new slip goes out of the user's own depot by default.
                    cmbSube.SelectedItem = Program.Kullanici.Sube;
                    cmbCikanDepo.SelectedItem = Program.Kullanici.Depo;
                }
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        private void FrmDepoTransferi_Closing(object sender, CancelEventArgs e)
        {
            // The question is asked only when the slip was not saved and the close did not come
            // from the Vazgeç menu; any answer other than Yes keeps the form open.
            if (!this.Kaydedildi && !this.CloseOverride &&
                AskQuestion("Fiş kaydedilmedi. Çıkmak istediğinize emin misiniz?", "Kaydedilmedi?", MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                e.Cancel = true;
            }
        }

        private void btnEkle_Click(object sender, EventArgs e)
        {
            this.EkleButon();
        }

        /// <summary>
        /// Adds the line for the scanned barcode. A weighed-item label (27/28/29) brings its own
        /// quantity; otherwise the typed quantity is used.
        /// </summary>
        private void EkleButon()
        {
            // The check counts lines, not quantities, so at three lines even a scan that would
            // only add to an existing line is refused.
            if (Program.IsDemo && bsKalemler.Count >= 3)
            {
                ShowMessageBoxForError("Demo versiyonda sadece 3 kalem eklenebilir.!");
                return;
            }

            if (string.IsNullOrEmpty(this.txtBarkod.Text))
            {
                ShowMessageBoxForError("Barkod boş bırakılamaz!");
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // A null result means the barcode matched no stock; the text is then selected so
                // the next scan replaces it.
                Kalem kalem = DepoFisiDal.BarkoddanSatirOlustur(txtBarkod.Text, 'A');
                if (kalem == null)
                {
                    ShowMessageBoxForError("Bu barkoda ait stok yok.");
                    txtBarkod.SelectAllText();
                    return;
                }

                // A line that comes back with quantity 1 takes the typed quantity, and any other
                // quantity comes from the label and is kept. For example, typing 5 and scanning a
                // plain barcode gives 5. A non-numeric entry throws here and ends up in
                // HandleException, so no line is added.
                if (kalem.Miktar == 1)
                    kalem.Miktar = double.Parse(txtMiktar.Text);

                // Unless each scan is to be a new line, the quantity goes onto the line of the same
                // stock, colour and unit.
                Kalem ayniKalem = GetParamBoolean("AyniKalemdeYeniSatir") ? null : bsKalemler.Cast<Kalem>().FirstOrDefault(m => m.StokId == kalem.StokId && m.RenkId == kalem.RenkId && m.Birim == kalem.Birim);
                // No match, or the parameter asks for a new row per scan: the new line is
                // appended, and the change is made through YenidenBagla with the grid.
                if (ayniKalem == null)
                    YenidenBagla(gridKalemler, () => bsKalemler.Add(kalem));
                else
                {
                    // The existing object is changed in place, for example 2 plus 3 scanned gives
                    // 5; the list itself does not change, so ResetBindings is needed to redraw the
                    // grid.
                    ayniKalem.Miktar += kalem.Miktar;
                    bsKalemler.ResetBindings(false);
                }
                // The quantity goes back to 1 and the barcode box is cleared, so the next scan
                // starts fresh.
                ResetKalemDefaults();
                this.txtBarkod.Focus();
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
        /// "Güncelle" picks the current line for a new quantity; the same button, relabelled
        /// "Kaydet", commits it.
        /// </summary>
        private void btnGuncelle_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.btnEkle.Visible)
                {
                    // With an empty grid CurrentRowIndex can be -1, and reading bsKalemler with it
                    // would throw.
                    if (gridKalemler.CurrentRowIndex < 0 || gridKalemler.CurrentRowIndex >= bsKalemler.Count) return;
                    _selectedKalem = (Kalem)bsKalemler[gridKalemler.CurrentRowIndex];
                    txtMiktar.Text = _selectedKalem.Miktar.ToString();
                    UpdateMode(true);
                }
                else
                {
                    // _selectedKalem is the same object that is held in bsKalemler, so this
                    // changes the line directly. If the number cannot be parsed, an exception is
                    // raised before UpdateMode runs, and the form stays in edit mode.
                    _selectedKalem.Miktar = double.Parse(txtMiktar.Text);
                    UpdateMode(false);
                }
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        /// <summary>
        /// "Sil" deletes the current line; in edit mode the button reads "Vazgeç" and cancels.
        /// </summary>
        private void btnSil_Click(object sender, EventArgs e)
        {
            // A hidden Ekle button marks edit mode; here Sil acts as Vazgeç and leaves the picked
            // line unchanged.
            if (!this.btnEkle.Visible)
            {
                UpdateMode(false);
                return;
            }

            // The row index is read once and used both in the 1-based number shown in the question
            // and in RemoveAt.
            int i = gridKalemler.CurrentRowIndex;
            if (i < 0 || i >= bsKalemler.Count) return;
            Kalem kalem = (Kalem)bsKalemler[i];
            if (AskQuestion("Seçili kalem Sıra : " + (i + 1) + " ( " + kalem.StokCinsi + " ) silinecektir. Devam etmek istiyor musunuz?", "Dikkat!", MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                YenidenBagla(gridKalemler, () => bsKalemler.RemoveAt(i));
        }

        private void menuGeri_Click(object sender, EventArgs e)
        {
            this.CloseOverride = true;
            this.Close();
        }

        private void menuKaydet_Click(object sender, EventArgs e)
        {
            // The combo items are read as strings; nothing selected gives null, which the check
            // below rejects.
            string cikan = (string)cmbCikanDepo.SelectedItem;
            string giren = (string)cmbGirenDepo.SelectedItem;
            if (bsKalemler.Count == 0)
            {
                ShowMessageBoxForError("Lütfen kalem ekleyiniz.");
                return;
            }

            // A transfer needs two different depots; the same code on both sides is refused before
            // anything is saved.
            if (string.IsNullOrEmpty(cikan) || string.IsNullOrEmpty(giren) || cikan == giren)
            {
                ShowMessageBoxForError("Çıkan ve giren depo seçilmeli ve farklı olmalıdır.");
                return;
            }

            try
            {
                // When editing, the loaded slip object is reused so that its Id reaches
                // DepoTransferFisiGuncelle.
                DepoTransferFisi fis = this.IsUpdate ? _toUpdate : new DepoTransferFisi();
                fis.FisNo = txtFisNo.Text;
                fis.AmbarCikisNo = txtAmbarCikisNo.Text;
                fis.Tarih = tarihPicker.Value;
                // An unselected branch or receiver is stored as an empty string rather than null.
                fis.Sube = (string)cmbSube.SelectedItem ?? "";
                fis.CikanDepoKodu = cikan;
                fis.GirenDepoKodu = giren;
                fis.TeslimAlan = (string)cmbTeslimAlan.SelectedItem ?? "";
                // Copies the current lines into a new list, so the saved slip does not hold the
                // binding source.
                fis.Kalemler = bsKalemler.Cast<Kalem>().ToList();

                if (this.IsUpdate)
                    DepoFisiDal.DepoTransferFisiGuncelle(fis);
                else
                    DepoFisiDal.DepoTransferFisiKaydet(fis);

                // Kaydedildi is set before Close so that the Closing handler does not ask again.
                this.Kaydedildi = true;
                this.Close();
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        private void btnGridGorunum_Click(object sender, EventArgs e)
        {
            try
            {
                // Both calls run in this order on the line grid, and an exception from either goes
                // to HandleException.
                this.GridGorunumAyarla(this, this.gridKalemler);
                this.GridGorunumAyarlariniYukle();
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        private void ResetKalemDefaults()
        {
            this.txtMiktar.Text = "1";
            this.txtBarkod.Text = "";
        }

        /// <summary>
        /// Edit mode locks the barcode and hides Ekle so only the picked line's quantity changes.
        /// </summary>
        private void UpdateMode(bool duzenle)
        {
            // In edit mode Güncelle reads Kaydet, Sil reads Vazgeç, Ekle is hidden and the barcode
            // is locked, so only the picked line's quantity can change.
            this.btnGuncelle.Text = duzenle ? "Kaydet" : "Güncelle";
            this.btnGuncelle.BackColor = duzenle ? Color.GreenYellow : Color.RoyalBlue;
            this.btnGuncelle.ForeColor = duzenle ? Color.Black : Color.White;
            this.btnSil.Text = duzenle ? "Vazgeç" : "Sil";
            this.btnEkle.Visible = !duzenle;
            txtBarkod.Enabled = !duzenle;
            if (duzenle)
            {
                txtMiktar.Focus();
                return;
            }

            // On leaving edit mode the grid is refreshed to show a changed quantity, and the
            // inputs are reset for the next scan.
            bsKalemler.ResetBindings(false);
            ResetKalemDefaults();
            txtBarkod.Focus();
        }

        private void txtBarkod_KeyDown(object sender, KeyEventArgs e)
        {
            // The key goes to FocusCtrlOnTabOrEnter with the quantity box as its target.
            FocusCtrlOnTabOrEnter(txtMiktar, e);
        }

        private void txtMiktar_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) return;
            // Enter in the quantity box adds a line in normal mode and commits the edit in edit
            // mode; the handler ignores its null event arguments.
            if (this.btnEkle.Visible) this.EkleButon();
            else this.btnGuncelle_Click(this, null);
        }

        private void txtBarkod_GotFocus(object sender, EventArgs e)
        {
            // Selecting all text on focus lets the next scan or keystroke replace the old value.
            txtBarkod.SelectAllText();
        }

        private void txtMiktar_GotFocus(object sender, EventArgs e)
        {
            txtMiktar.SelectAllText();
        }
    }
}
