/*
 * Whichever loader the user picks last (chosen customer or date range) is kept in _yukle and fills
 * bsUrun, which gridUrun shows. Picking a row puts that line's quantity into txtAdet. The Adet
 * button or Enter checks the typed quantity and stores it on the line. Delivering groups the lines
 * with a quantity, writes each group in turn and then reruns the kept loader. Without a load the
 * list is empty, so delivering stops at the zero-groups message and never calls a null _yukle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TerminalRenkBeden.Entities;

namespace TerminalRenkBeden.Forms
{
    /// <summary>
    /// Delivers goods: lists a credit customer's undelivered contract lines or the planned
    /// shipment lines of a date range, takes the delivered quantity of each line and writes one
    /// sales waybill per customer.
    /// </summary>
    public class FrmUrunTeslim : FrmBase
    {
        private Panel panel3;
        private Button btnMusteri;
        private Label lblMusteri;
        private DateTimePicker dtBaslangic;
        private DateTimePicker dtBitis;
        private Button btnSevkiyat;
        private Panel panel1;
        private Button btnGridGorunum;
        private DataGrid gridUrun;
        private BindingSource bsUrun;
        private DataGridTableStyle dataGridTableStyle1;
        private DataGridTextBoxColumn dataGridTextBoxColumn1;
        private DataGridTextBoxColumn dataGridTextBoxColumn2;
        private DataGridTextBoxColumn dataGridTextBoxColumn3;
        private DataGridTextBoxColumn dataGridTextBoxColumn4;
        private DataGridTextBoxColumn dataGridTextBoxColumn5;
        private TextBox txtAdet;
        private Button btnAdet;
        private MainMenu mainMenu1;
        private MenuItem menuTeslimEt;
        private MenuItem menuVazgec;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Reloads the current list (customer or date range) after a delivery.
        /// </summary>
        private Func<List<UrunTeslim>> _yukle;

        public FrmUrunTeslim()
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
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnMusteri = new System.Windows.Forms.Button();
            this.lblMusteri = new System.Windows.Forms.Label();
            this.dtBaslangic = new System.Windows.Forms.DateTimePicker();
            this.dtBitis = new System.Windows.Forms.DateTimePicker();
            this.btnSevkiyat = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnGridGorunum = new System.Windows.Forms.Button();
            this.gridUrun = new System.Windows.Forms.DataGrid();
            this.bsUrun = new System.Windows.Forms.BindingSource(this.components);
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.txtAdet = new System.Windows.Forms.TextBox();
            this.btnAdet = new System.Windows.Forms.Button();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuTeslimEt = new System.Windows.Forms.MenuItem();
            this.menuVazgec = new System.Windows.Forms.MenuItem();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsUrun)).BeginInit();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnMusteri);
            this.panel3.Controls.Add(this.lblMusteri);
            this.panel3.Controls.Add(this.dtBaslangic);
            this.panel3.Controls.Add(this.dtBitis);
            this.panel3.Controls.Add(this.btnSevkiyat);
            this.panel3.Controls.Add(this.panel1);
            this.panel3.Controls.Add(this.txtAdet);
            this.panel3.Controls.Add(this.btnAdet);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(238, 240);
            // 
            // btnMusteri
            // 
            this.btnMusteri.Location = new System.Drawing.Point(3, 3);
            this.btnMusteri.Name = "btnMusteri";
            this.btnMusteri.Size = new System.Drawing.Size(90, 23);
            this.btnMusteri.TabIndex = 0;
            this.btnMusteri.Text = "Müşteri Seç";
            this.btnMusteri.Click += new System.EventHandler(this.btnMusteri_Click);
            // 
            // lblMusteri
            // 
            this.lblMusteri.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMusteri.Location = new System.Drawing.Point(96, 3);
            this.lblMusteri.Name = "lblMusteri";
            this.lblMusteri.Size = new System.Drawing.Size(139, 23);
            // 
            // dtBaslangic
            // 
            this.dtBaslangic.CustomFormat = "dd/MM/yyyy";
            this.dtBaslangic.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtBaslangic.Location = new System.Drawing.Point(3, 29);
            this.dtBaslangic.Name = "dtBaslangic";
            this.dtBaslangic.Size = new System.Drawing.Size(84, 20);
            this.dtBaslangic.TabIndex = 1;
            // 
            // dtBitis
            // 
            this.dtBitis.CustomFormat = "dd/MM/yyyy";
            this.dtBitis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtBitis.Location = new System.Drawing.Point(90, 29);
            this.dtBitis.Name = "dtBitis";
            this.dtBitis.Size = new System.Drawing.Size(84, 20);
            this.dtBitis.TabIndex = 2;
            // 
            // btnSevkiyat
            // 
            this.btnSevkiyat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSevkiyat.Location = new System.Drawing.Point(177, 28);
            this.btnSevkiyat.Name = "btnSevkiyat";
            this.btnSevkiyat.Size = new System.Drawing.Size(58, 23);
            this.btnSevkiyat.TabIndex = 3;
            this.btnSevkiyat.Text = "Sevkiyat";
            this.btnSevkiyat.Click += new System.EventHandler(this.btnSevkiyat_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.btnGridGorunum);
            this.panel1.Controls.Add(this.gridUrun);
            this.panel1.Location = new System.Drawing.Point(3, 54);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(232, 153);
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
            // bsUrun
            // 
            this.bsUrun.DataSource = typeof(TerminalRenkBeden.Entities.UrunTeslim);
            // 
            // gridUrun
            // 
            this.gridUrun.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.gridUrun.DataSource = this.bsUrun;
            this.gridUrun.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridUrun.Location = new System.Drawing.Point(0, 0);
            this.gridUrun.Name = "gridUrun";
            this.gridUrun.ReadOnly = true;
            // No new row: an empty read-only grid that allows new rows throws on entry under Mono.
            this.bsUrun.AllowNew = false;
            this.gridUrun.Size = new System.Drawing.Size(232, 153);
            this.gridUrun.TabIndex = 4;
            this.gridUrun.TableStyles.Add(this.dataGridTableStyle1);
            this.gridUrun.CurrentCellChanged += new System.EventHandler(this.gridUrun_CurrentCellChanged);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn1);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn2);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn3);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn4);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn5);
            this.dataGridTableStyle1.MappingName = "UrunTeslim";
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.Format = "";
            this.dataGridTextBoxColumn1.HeaderText = "Kodu";
            this.dataGridTextBoxColumn1.MappingName = "StokKodu";
            this.dataGridTextBoxColumn1.NullText = "";
            this.dataGridTextBoxColumn1.Width = 50;
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.Format = "";
            this.dataGridTextBoxColumn2.HeaderText = "Cinsi";
            this.dataGridTextBoxColumn2.MappingName = "StokCinsi";
            this.dataGridTextBoxColumn2.NullText = "";
            this.dataGridTextBoxColumn2.Width = 80;
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.Format = "";
            this.dataGridTextBoxColumn3.HeaderText = "Kalan";
            this.dataGridTextBoxColumn3.MappingName = "Miktar";
            this.dataGridTextBoxColumn3.NullText = "";
            this.dataGridTextBoxColumn3.Width = 40;
            // 
            // dataGridTextBoxColumn4
            // 
            this.dataGridTextBoxColumn4.Format = "";
            this.dataGridTextBoxColumn4.HeaderText = "Teslim";
            this.dataGridTextBoxColumn4.MappingName = "Adet";
            this.dataGridTextBoxColumn4.NullText = "";
            this.dataGridTextBoxColumn4.Width = 40;
            // 
            // dataGridTextBoxColumn5
            // 
            this.dataGridTextBoxColumn5.Format = "";
            this.dataGridTextBoxColumn5.HeaderText = "Müşteri";
            this.dataGridTextBoxColumn5.MappingName = "MusteriAdi";
            this.dataGridTextBoxColumn5.NullText = "";
            this.dataGridTextBoxColumn5.Width = 80;
            // 
            // txtAdet
            // 
            this.txtAdet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtAdet.Location = new System.Drawing.Point(3, 212);
            this.txtAdet.Name = "txtAdet";
            this.txtAdet.Size = new System.Drawing.Size(84, 23);
            this.txtAdet.TabIndex = 6;
            this.txtAdet.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtAdet_KeyDown);
            // 
            // btnAdet
            // 
            this.btnAdet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdet.Location = new System.Drawing.Point(90, 211);
            this.btnAdet.Name = "btnAdet";
            this.btnAdet.Size = new System.Drawing.Size(145, 25);
            this.btnAdet.TabIndex = 7;
            this.btnAdet.Text = "Teslim Adedi Gir";
            this.btnAdet.Click += new System.EventHandler(this.btnAdet_Click);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuTeslimEt);
            this.mainMenu1.MenuItems.Add(this.menuVazgec);
            // 
            // menuTeslimEt
            // 
            this.menuTeslimEt.Text = "Teslim Et";
            this.menuTeslimEt.Click += new System.EventHandler(this.menuTeslimEt_Click);
            // 
            // menuVazgec
            // 
            this.menuVazgec.Text = "Vazgeç";
            this.menuVazgec.Click += new System.EventHandler(this.menuVazgec_Click);
            // 
            // FrmUrunTeslim
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 240);
            this.Controls.Add(this.panel3);
            this.Menu = this.mainMenu1;
            this.Name = "FrmUrunTeslim";
            this.Text = "Ürün Teslimatı";
            this.panel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsUrun)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The lines with a delivered quantity, one list per customer and contract: each list is one
        /// waybill, since IrsaliyeDal.UrunTeslimEt takes the customer and the contract's address
        /// from the list's first line.
        /// </summary>
        public static List<List<UrunTeslim>> IrsaliyeGruplari(IEnumerable<UrunTeslim> liste)
        {
            // Lines with Adet 0 are dropped and groups follow the order in which each key first
            // appears. For example, Adet 2 and 5 for customer A contract 1, Adet 0 for A contract
            // 1, and Adet 3 for A contract 2 give two lists of two lines and one line. Empty input
            // gives an empty list.
            return liste.Where(m => m.Adet > 0).GroupBy(m => new { m.MusteriId, m.SozlesmeId }).Select(g => g.ToList()).ToList();
        }

        /// <summary>
        /// A shipment line comes once per barcode of its colour, so it is kept once.
        /// </summary>
        public static List<UrunTeslim> SevkiyatListesi(DateTime baslangic, DateTime bitis)
        {
            // Only the first line of each SevkKalemId survives, so three rows sharing one shipment
            // line become one, in first-seen order.
            return DrarizaDal.UrunTeslimatListesi(baslangic, bitis).GroupBy(m => m.SevkKalemId).Select(g => g.First()).ToList();
        }

        private void Yukle(Func<List<UrunTeslim>> yukle, bool bosUyar = true)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Stored before the load runs, so it stays set even if the load throws, and
                // delivery can rerun the same query.
                _yukle = yukle;
                // The loader's result becomes the binding source's data inside the YenidenBagla
                // call for gridUrun.
                YenidenBagla(gridUrun, () => bsUrun.DataSource = _yukle());
                // Reloads after delivery pass false, so a list emptied by delivery gives no
                // warning.
                if (bosUyar && bsUrun.Count == 0)
                    ShowMessageBoxForError("Teslim edilecek ürün bulunamadı.");
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                gridUrun.Refresh();
            }
        }

        private void btnMusteri_Click(object sender, EventArgs e)
        {
            Cari cari;
            using (FrmKrediMusteriSec f = new FrmKrediMusteriSec())
            {
                f.ShowDialog();
                cari = f.SelectedCari;
            }
            // A dialog closed without a choice leaves the label and the current list as they were.
            if (cari == null) return;

            lblMusteri.Text = cari.Unvan;
            // The closure captures cari, so a reload after delivery re-queries the same customer
            // and stamps the name again.
            Yukle(() =>
            {
                List<UrunTeslim> liste = DrarizaDal.TeslimEdilecekUrunler(cari.Id);
                liste.ForEach(m => m.MusteriAdi = cari.Unvan);
                return liste;
            });
        }

        private void btnSevkiyat_Click(object sender, EventArgs e)
        {
            // A shipment list can hold several customers, whose names show in the Müşteri column.
            lblMusteri.Text = "";
            // The dates are copied now, so a reload after delivery uses this range even if the
            // pickers have changed since.
            DateTime baslangic = dtBaslangic.Value, bitis = dtBitis.Value;
            Yukle(() => SevkiyatListesi(baslangic, bitis));
        }

        private void gridUrun_CurrentCellChanged(object sender, EventArgs e)
        {
            // Guards against an index outside the list, as when the list is empty or shorter after
            // a reload.
            if (gridUrun.CurrentRowIndex < 0 || gridUrun.CurrentRowIndex >= bsUrun.Count) return;
            gridUrun.Select(gridUrun.CurrentRowIndex);
            UrunTeslim urun = (UrunTeslim)bsUrun[gridUrun.CurrentRowIndex];
            // Offers the remaining quantity until a delivered quantity is set.
            txtAdet.Text = (urun.Adet > 0 ? urun.Adet : urun.Miktar).ToString();
        }

        private void btnAdet_Click(object sender, EventArgs e)
        {
            if (gridUrun.CurrentRowIndex < 0 || gridUrun.CurrentRowIndex >= bsUrun.Count)
            {
                ShowMessageBoxForError("Listeden bir ürün seçiniz.");
                return;
            }
            decimal adet;
            // Zero passes, which clears a line so IrsaliyeGruplari leaves it out. For example,
            // with Miktar 10, entering 0 clears the line, 12 is refused below, and -1 is refused
            // here.
            if (!decimal.TryParse(txtAdet.Text, out adet) || adet < 0)
            {
                ShowMessageBoxForError("Geçerli bir adet giriniz.");
                return;
            }
            UrunTeslim urun = (UrunTeslim)bsUrun[gridUrun.CurrentRowIndex];
            if (adet > urun.Miktar)
            {
                ShowMessageBoxForError("Teslim adedi kalan miktardan (" + urun.Miktar + ") büyük olamaz.");
                return;
            }
            urun.Adet = adet;
            // Makes the bound grid reread the item, so the Teslim column shows the value set on
            // the object.
            bsUrun.ResetBindings(false);
            gridUrun.Refresh();
        }

        private void txtAdet_KeyDown(object sender, KeyEventArgs e)
        {
            // Passing null is harmless because btnAdet_Click reads neither argument.
            if (e.KeyCode == Keys.Enter)
                btnAdet_Click(this, null);
        }

        private void menuTeslimEt_Click(object sender, EventArgs e)
        {
            // Takes every bound line in list order, not only the selected row.
            List<List<UrunTeslim>> irsaliyeler = IrsaliyeGruplari(bsUrun.List.Cast<UrunTeslim>());
            if (irsaliyeler.Count == 0)
            {
                ShowMessageBoxForError("Teslim edilecek ürün seçilmedi: teslim adetleri 0.");
                return;
            }
            // Demo: at most 3 lines per document, as in the other forms.
            if (Program.IsDemo && irsaliyeler.Any(m => m.Count > 3))
            {
                ShowMessageBoxForError("Demo versiyonda bir irsaliyeye sadece 3 kalem eklenebilir.!");
                return;
            }
            // The question gives the group count, e.g. "2 satış irsaliyesi" for two groups, and
            // any answer but Yes cancels before anything is written.
            if (AskQuestion(irsaliyeler.Count + " satış irsaliyesi yazılacak. Devam etmek istiyor musunuz?", "Ürün Teslimatı", MessageBoxDefaultButton.Button1) != DialogResult.Yes)
                return;

            // Counts finished waybills, so a failure message can tell how many were written before
            // it.
            int yazilan = 0;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                foreach (List<UrunTeslim> kalemler in irsaliyeler)
                {
                    // A throw here ends the loop, so later groups are not attempted.
                    IrsaliyeDal.UrunTeslimEt(kalemler);
                    yazilan++;
                }
                Cursor.Current = Cursors.Default;
                MessageBox.Show(yazilan + " satış irsaliyesi yazıldı, " + irsaliyeler.Sum(m => m.Count) + " kalem teslim edildi.", "Ürün Teslimatı");
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                // Each waybill commits on its own, so the ones before the failure are written.
                if (yazilan > 0)
                    MessageBox.Show(yazilan + " satış irsaliyesi yazıldı, sonrakiler yazılamadı.", "Ürün Teslimatı");
                HandleException(ex);
            }
            // Runs after both success and failure, so the grid shows the data as it now stands,
            // without the empty-list warning.
            Yukle(_yukle, false);
        }

        private void btnGridGorunum_Click(object sender, EventArgs e)
        {
            try
            {
                GridGorunumAyarla(this, gridUrun);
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
