/*
 * Builds a list of stock items to print labels for and sends it to the ERP. The user types a
 * barcode, which moves focus to the count box. Pressing Enter there, or pressing Ekle, runs
 * EkleButon. EkleButon validates both inputs, fetches the stock by barcode through DrarizaDal,
 * stores the count in Stok.Carpan and adds the item to bsEtiket. Gönder hands the whole bsEtiket
 * list to DrarizaDal.EtiketYazdir and empties it only when that call succeeds. bsEtiket is the
 * only state the handlers share.
 */
namespace TerminalRenkBeden.Forms
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using Entities;
    using Helpers;

    /// <summary>
    /// Label printing: barcodes are looked up online, each with its label count (carried in
    /// Stok.Carpan), and Gönder queues the list on the ERP's label table.
    /// </summary>
    public class FrmEtiketYazdir : FrmBase
    {
        private Panel panel1;
        private Label label4;
        private TextBox txtBarkod;
        private Label label1;
        private TextBox txtAdet;
        private Button btnEkle;
        private DataGrid gridEtiket;
        private DataGridTableStyle dataGridTableStyle1;
        private DataGridTextBoxColumn dataGridTextBoxColumn1;
        private DataGridTextBoxColumn dataGridTextBoxColumn2;
        private DataGridTextBoxColumn dataGridTextBoxColumn3;
        private BindingSource bsEtiket;
        private MainMenu mainMenu1;
        private MenuItem menuGonder;
        private MenuItem menuGeri;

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
            this.panel1 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.txtBarkod = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtAdet = new System.Windows.Forms.TextBox();
            this.btnEkle = new System.Windows.Forms.Button();
            this.gridEtiket = new System.Windows.Forms.DataGrid();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.bsEtiket = new System.Windows.Forms.BindingSource(this.components);
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuGonder = new System.Windows.Forms.MenuItem();
            this.menuGeri = new System.Windows.Forms.MenuItem();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsEtiket)).BeginInit();
            this.SuspendLayout();
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(3, 5);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(48, 17);
            this.label4.Text = "Barkod:";
            // 
            // txtBarkod
            // 
            this.txtBarkod.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtBarkod.Location = new System.Drawing.Point(3, 23);
            this.txtBarkod.Name = "txtBarkod";
            this.txtBarkod.Size = new System.Drawing.Size(110, 19);
            this.txtBarkod.TabIndex = 1;
            this.txtBarkod.GotFocus += new System.EventHandler(this.txtBarkod_GotFocus);
            this.txtBarkod.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBarkod_KeyDown);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(118, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 17);
            this.label1.Text = "Adet:";
            // 
            // txtAdet
            // 
            this.txtAdet.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtAdet.Location = new System.Drawing.Point(118, 23);
            this.txtAdet.Name = "txtAdet";
            this.txtAdet.Size = new System.Drawing.Size(50, 19);
            this.txtAdet.TabIndex = 2;
            this.txtAdet.Text = "1";
            this.txtAdet.GotFocus += new System.EventHandler(this.txtAdet_GotFocus);
            this.txtAdet.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtAdet_KeyDown);
            // 
            // btnEkle
            // 
            this.btnEkle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEkle.BackColor = System.Drawing.Color.LawnGreen;
            this.btnEkle.Location = new System.Drawing.Point(179, 17);
            this.btnEkle.Name = "btnEkle";
            this.btnEkle.Size = new System.Drawing.Size(56, 27);
            this.btnEkle.TabIndex = 3;
            this.btnEkle.Text = "Ekle";
            this.btnEkle.Click += new System.EventHandler(this.btnEkle_Click);
            // 
            // bsEtiket
            // 
            this.bsEtiket.DataSource = typeof(TerminalRenkBeden.Entities.Stok);
            // 
            // gridEtiket
            // 
            this.gridEtiket.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridEtiket.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.gridEtiket.DataSource = this.bsEtiket;
            this.gridEtiket.Location = new System.Drawing.Point(3, 50);
            this.gridEtiket.Name = "gridEtiket";
            this.gridEtiket.ReadOnly = true;
            // No new row: an empty read-only grid that allows new rows throws on entry under Mono.
            this.bsEtiket.AllowNew = false;
            this.gridEtiket.Size = new System.Drawing.Size(232, 187);
            this.gridEtiket.TabIndex = 4;
            this.gridEtiket.TableStyles.Add(this.dataGridTableStyle1);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn1);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn2);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn3);
            this.dataGridTableStyle1.MappingName = "Stok";
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.HeaderText = "Barkod";
            this.dataGridTextBoxColumn1.MappingName = "Barkodu";
            this.dataGridTextBoxColumn1.NullText = "";
            this.dataGridTextBoxColumn1.Width = 80;
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.HeaderText = "Stok Cinsi";
            this.dataGridTextBoxColumn2.MappingName = "Cinsi";
            this.dataGridTextBoxColumn2.NullText = "";
            this.dataGridTextBoxColumn2.Width = 110;
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.HeaderText = "Adet";
            this.dataGridTextBoxColumn3.MappingName = "Carpan";
            this.dataGridTextBoxColumn3.NullText = "";
            this.dataGridTextBoxColumn3.Width = 40;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.txtBarkod);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.txtAdet);
            this.panel1.Controls.Add(this.btnEkle);
            this.panel1.Controls.Add(this.gridEtiket);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(238, 240);
            // 
            // menuGonder
            // 
            this.menuGonder.Text = "Gönder";
            this.menuGonder.Click += new System.EventHandler(this.menuGonder_Click);
            // 
            // menuGeri
            // 
            this.menuGeri.Text = "Vazgeç";
            this.menuGeri.Click += new System.EventHandler(this.menuGeri_Click);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuGonder);
            this.mainMenu1.MenuItems.Add(this.menuGeri);
            // 
            // FrmEtiketYazdir
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 240);
            this.Controls.Add(this.panel1);
            this.Menu = this.mainMenu1;
            this.Name = "FrmEtiketYazdir";
            this.Text = "Etiket Yazdır";
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsEtiket)).EndInit();
            this.ResumeLayout(false);
        }

        public FrmEtiketYazdir()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Looks the barcode up on the ERP and adds it to the list with the typed label count.
        /// </summary>
        private void EkleButon()
        {
            // The demo limit is checked before any input check, so with three items listed even an
            // empty barcode gets the demo message.
            if (Program.IsDemo && bsEtiket.Count >= 3)
            {
                MessageBox.Show("Demo versiyonda sadece 3 kalem eklenebilir.!", "İşlem Başarısız", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }

            if (string.IsNullOrEmpty(txtBarkod.Text))
            {
                ShowMessageBoxForError("Barkod boş bırakılamaz!");
                return;
            }

            int adet;
            // The count must be a positive whole number: "0", "-2", "1.5" and "abc" are all
            // rejected, and the text is selected so the user can retype it.
            if (!int.TryParse(txtAdet.Text, out adet) || adet <= 0)
            {
                ShowMessageBoxForError("Geçerli bir etiket adedi giriniz.");
                txtAdet.SelectAllText();
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // A null result is treated as an unknown barcode. Leaving through the early return
                // below still runs the finally block, so the cursor is restored.
                Stok stok = DrarizaDal.StokGetirBarkodla(txtBarkod.Text);
                if (stok == null)
                {
                    ShowMessageBoxForError("Bu barkoda ait stok yok.");
                    txtBarkod.SelectAllText();
                    return;
                }

                // The fetched Stok is changed in place: Carpan holds the label count, which the
                // grid shows in its Adet column (mapped to Carpan). For example, entering 4 gives
                // Carpan = 4.
                stok.Carpan = adet;
                YenidenBagla(gridEtiket, () => bsEtiket.Add(stok));
                // The count goes back to its default of 1 and the barcode box is cleared and
                // focused, ready for the next scan.
                txtAdet.Text = "1";
                txtBarkod.Text = "";
                txtBarkod.Focus();
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
            finally
            {
                // This runs on every path, so the wait cursor never stays after a failed lookup or
                // an exception.
                Cursor.Current = Cursors.Default;
            }
        }

        private void btnEkle_Click(object sender, EventArgs e)
        {
            this.EkleButon();
        }

        private void menuGonder_Click(object sender, EventArgs e)
        {
            // An empty list is refused before any ERP call is made.
            if (bsEtiket.Count == 0)
            {
                ShowMessageBoxForError("Lütfen etiket ekleyiniz.");
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The binding list is copied into a List of Stok. bsEtiket is cleared only after
                // EtiketYazdir returns, so if it throws, the list stays on screen and can be sent
                // again.
                DrarizaDal.EtiketYazdir(bsEtiket.Cast<Stok>().ToList());
                bsEtiket.Clear();
                MessageBox.Show("Etiketler yazdırma kuyruğuna gönderildi.", "Bilgi");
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

        private void menuGeri_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void txtBarkod_KeyDown(object sender, KeyEventArgs e)
        {
            // Tab or Enter in the barcode box moves to the count box; a scanner that ends its
            // input with Enter lands there.
            FocusCtrlOnTabOrEnter(txtAdet, e);
        }

        private void txtAdet_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the count box does the same as pressing Ekle.
            if (e.KeyCode == Keys.Enter) this.EkleButon();
        }

        private void txtBarkod_GotFocus(object sender, EventArgs e)
        {
            // All text is selected on focus, so the next scan or keystroke replaces the old value
            // instead of adding to it.
            txtBarkod.SelectAllText();
        }

        private void txtAdet_GotFocus(object sender, EventArgs e)
        {
            txtAdet.SelectAllText();
        }
    }
}
