/*
 * Builds the price list once in the constructor: the prices of one direction for the barcode, kept
 * only in the line's unit, each Tutar converted to the document's KDV inclusion and each empty
 * currency filled, then bound to the grid. Seç, a double-click or Enter stores the current row in
 * Fiyat and closes the form; Vazgeç closes it without a choice.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using TerminalRenkBeden.Entities;

namespace TerminalRenkBeden.Forms
{
    /// <summary>
    /// Lists the stock's local prices of one direction ("A" purchase, "S" sales) in the line's
    /// unit and lets the user pick one. Each price is shown already brought to the document's KDV
    /// inclusion with the line's KDV rate, as the line builders in DokumanDal do. The caller reads
    /// Fiyat after the form closes; it stays null when nothing is picked.
    /// </summary>
    public class FrmFiyatSec : FrmBase
    {
        private MainMenu mainMenu1;
        private MenuItem menuSec;
        private MenuItem menuVazgec;
        private DataGrid gridFiyat;
        private BindingSource bsFiyat;
        private DataGridTableStyle dataGridTableStyle1;
        private DataGridTextBoxColumn dataGridTextBoxColumn1;
        private DataGridTextBoxColumn dataGridTextBoxColumn2;
        private DataGridTextBoxColumn dataGridTextBoxColumn3;
        private DataGridTextBoxColumn dataGridTextBoxColumn4;
        private DataGridTextBoxColumn dataGridTextBoxColumn5;
        private DataGridTextBoxColumn dataGridTextBoxColumn6;
        private System.ComponentModel.IContainer components = null;

        public Fiyat Fiyat { get; private set; }

        public FrmFiyatSec(int stokId, string barkod, string birim, string alisSatis, bool kdvDahil, double kdvOrani)
        {
            InitializeComponent();
            // An empty birim keeps prices of every unit.
            var fiyatlar = DokumanDal.FiyatlariGetir(barkod, alisSatis)
                .Where(m => string.IsNullOrEmpty(birim) || m.Birim == birim).ToList();
            foreach (var f in fiyatlar)
            {
                // Only "D" counts as KDV included; any other value, null among them, is taken as
                // excluded.
                bool fiyatKdvDahil = f.KdvDahil == "D";
                // Example with kdvOrani 20: an included 120 becomes 120 / 1.2 = 100 for a document
                // without KDV, and an excluded 100 becomes 100 * 1.2 = 120 for one with KDV, each
                // passed through Yuvarla.
                if (fiyatKdvDahil != kdvDahil)
                    f.Tutar = Yuvarla(fiyatKdvDahil ? f.Tutar / (1 + kdvOrani / 100) : f.Tutar * (1 + kdvOrani / 100));
                // An empty currency stands for the default one, as in the line builders.
                if (string.IsNullOrEmpty(f.DovizKodu)) f.DovizKodu = Program.Tanimlar["DovizKodu"];
            }
            // The converted objects themselves are bound, so the Fiyat handed back carries the
            // adjusted Tutar and currency.
            bsFiyat.DataSource = fiyatlar;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuSec = new System.Windows.Forms.MenuItem();
            this.menuVazgec = new System.Windows.Forms.MenuItem();
            this.gridFiyat = new System.Windows.Forms.DataGrid();
            this.bsFiyat = new System.Windows.Forms.BindingSource(this.components);
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn6 = new System.Windows.Forms.DataGridTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.bsFiyat)).BeginInit();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuSec);
            this.mainMenu1.MenuItems.Add(this.menuVazgec);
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
            // bsFiyat
            // 
            this.bsFiyat.DataSource = typeof(TerminalRenkBeden.Entities.Fiyat);
            // 
            // gridFiyat
            // 
            this.gridFiyat.DataSource = this.bsFiyat;
            this.gridFiyat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridFiyat.Location = new System.Drawing.Point(0, 0);
            this.gridFiyat.Name = "gridFiyat";
            this.gridFiyat.ReadOnly = true;
            // No new row: an empty read-only grid that allows new rows throws on entry under Mono.
            this.bsFiyat.AllowNew = false;
            this.gridFiyat.Size = new System.Drawing.Size(238, 240);
            this.gridFiyat.TabIndex = 0;
            this.gridFiyat.TableStyles.Add(this.dataGridTableStyle1);
            this.gridFiyat.DoubleClick += new System.EventHandler(this.menuSec_Click);
            this.gridFiyat.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridFiyat_KeyDown);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn1);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn2);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn3);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn4);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn5);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn6);
            this.dataGridTableStyle1.MappingName = "Fiyat";
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.HeaderText = "Fiyat Cinsi";
            this.dataGridTextBoxColumn1.MappingName = "FiyatCinsi";
            this.dataGridTextBoxColumn1.NullText = "";
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.HeaderText = "Fiyat";
            this.dataGridTextBoxColumn2.MappingName = "Tutar";
            this.dataGridTextBoxColumn2.NullText = "";
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.HeaderText = "Döviz";
            this.dataGridTextBoxColumn3.MappingName = "DovizKodu";
            this.dataGridTextBoxColumn3.NullText = "";
            this.dataGridTextBoxColumn3.Width = 40;
            // 
            // dataGridTextBoxColumn4
            // 
            this.dataGridTextBoxColumn4.HeaderText = "Vade";
            this.dataGridTextBoxColumn4.MappingName = "Vade";
            this.dataGridTextBoxColumn4.NullText = "";
            this.dataGridTextBoxColumn4.Width = 35;
            // 
            // dataGridTextBoxColumn5
            // 
            this.dataGridTextBoxColumn5.HeaderText = "Birim";
            this.dataGridTextBoxColumn5.MappingName = "Birim";
            this.dataGridTextBoxColumn5.NullText = "";
            // 
            // dataGridTextBoxColumn6
            // 
            this.dataGridTextBoxColumn6.HeaderText = "Açıklama";
            this.dataGridTextBoxColumn6.MappingName = "Aciklama";
            this.dataGridTextBoxColumn6.NullText = "";
            // 
            // FrmFiyatSec
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 240);
            this.Controls.Add(this.gridFiyat);
            this.Menu = this.mainMenu1;
            this.Name = "FrmFiyatSec";
            this.Text = "Fiyat Seç";
            ((System.ComponentModel.ISupportInitialize)(this.bsFiyat)).EndInit();
            this.ResumeLayout(false);
        }

        private void menuSec_Click(object sender, EventArgs e)
        {
            // Current is null when the list is empty, so Seç shows a message and Fiyat stays null.
            if (bsFiyat.Current == null)
            {
                ShowMessageBoxForError("Seçilecek fiyat yok.");
                return;
            }
            Fiyat = (Fiyat)bsFiyat.Current;
            Close();
        }

        private void gridFiyat_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the grid acts as Seç.
            if (e.KeyCode == Keys.Enter) menuSec_Click(sender, e);
        }

        private void menuVazgec_Click(object sender, EventArgs e)
        {
            // Closing here leaves Fiyat null, which the caller reads as no choice.
            Close();
        }
    }
}
