/*
 * Count screen writing to a writer owned by the caller. The constructor counts the lines already
 * in the file; then each Enter in the barcode box, or in the quantity box when quantity entry is
 * enabled, runs BarkodOku. BarkodOku checks the quantity, looks the barcode up through LocalDal,
 * appends a line, flushes, and puts the scan on top of the in-memory list. The grid shows only
 * this session's scans, while the demo limit also counts the file's earlier lines.
 */
namespace TerminalRenkBeden.Forms
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Entities;
    using Helpers;

    /// <summary>
    /// Count screen: every accepted scan is written at once as "barkod;miktar" to the count file
    /// that FrmSayimSec opened, and listed on screen. The quantity is 1 per scan unless the user
    /// may type it (SayimdaElleAdet).
    /// </summary>
    public class FrmSayim : FrmBase
    {
        private Panel panel1;
        private Label label4;
        private TextBox txtBarkod;
        private Label label1;
        private TextBox txtMiktar;
        private Label lblStok;
        private DataGrid gridSayim;
        private DataGridTableStyle dataGridTableStyle1;
        private DataGridTextBoxColumn dataGridTextBoxColumn1;
        private DataGridTextBoxColumn dataGridTextBoxColumn2;
        private DataGridTextBoxColumn dataGridTextBoxColumn3;
        private DataGridTextBoxColumn dataGridTextBoxColumn4;
        private BindingSource bsSayim;
        private MainMenu mainMenu1;
        private MenuItem menuKapat;

        /// <summary>
        /// The count file's writer; FrmSayimSec closes it after this form returns.
        /// </summary>
        private readonly StreamWriter _sw;
        /// <summary>
        /// Number of lines the file held when the form opened; added to bsSayim.Count, it gives the
        /// total for the demo limit.
        /// </summary>
        private int _dosyadakiSatir;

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
            this.txtMiktar = new System.Windows.Forms.TextBox();
            this.lblStok = new System.Windows.Forms.Label();
            this.gridSayim = new System.Windows.Forms.DataGrid();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.bsSayim = new System.Windows.Forms.BindingSource(this.components);
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuKapat = new System.Windows.Forms.MenuItem();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsSayim)).BeginInit();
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
            this.txtBarkod.Location = new System.Drawing.Point(52, 3);
            this.txtBarkod.Name = "txtBarkod";
            this.txtBarkod.Size = new System.Drawing.Size(100, 19);
            this.txtBarkod.TabIndex = 1;
            this.txtBarkod.GotFocus += new System.EventHandler(this.txtBarkod_GotFocus);
            this.txtBarkod.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBarkod_KeyDown);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(156, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 17);
            this.label1.Text = "Miktar:";
            // 
            // txtMiktar
            // 
            this.txtMiktar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMiktar.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtMiktar.Location = new System.Drawing.Point(197, 3);
            this.txtMiktar.Name = "txtMiktar";
            this.txtMiktar.Size = new System.Drawing.Size(38, 19);
            this.txtMiktar.TabIndex = 2;
            this.txtMiktar.Text = "1";
            this.txtMiktar.GotFocus += new System.EventHandler(this.txtMiktar_GotFocus);
            this.txtMiktar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMiktar_KeyDown);
            // 
            // lblStok
            // 
            this.lblStok.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStok.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lblStok.Location = new System.Drawing.Point(3, 26);
            this.lblStok.Name = "lblStok";
            this.lblStok.Size = new System.Drawing.Size(232, 32);
            // 
            // bsSayim
            // 
            this.bsSayim.DataSource = typeof(TerminalRenkBeden.Entities.Kalem);
            // 
            // gridSayim
            // 
            this.gridSayim.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridSayim.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.gridSayim.DataSource = this.bsSayim;
            this.gridSayim.Location = new System.Drawing.Point(3, 61);
            this.gridSayim.Name = "gridSayim";
            this.gridSayim.ReadOnly = true;
            // No new row: an empty read-only grid that allows new rows throws on entry under Mono.
            this.bsSayim.AllowNew = false;
            this.gridSayim.Size = new System.Drawing.Size(232, 176);
            this.gridSayim.TabIndex = 3;
            this.gridSayim.TableStyles.Add(this.dataGridTableStyle1);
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
            this.dataGridTextBoxColumn2.HeaderText = "Stok Kodu";
            this.dataGridTextBoxColumn2.MappingName = "StokKodu";
            this.dataGridTextBoxColumn2.NullText = "";
            this.dataGridTextBoxColumn2.Width = 60;
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.HeaderText = "Stok Cinsi";
            this.dataGridTextBoxColumn3.MappingName = "StokCinsi";
            this.dataGridTextBoxColumn3.NullText = "";
            this.dataGridTextBoxColumn3.Width = 100;
            // 
            // dataGridTextBoxColumn4
            // 
            this.dataGridTextBoxColumn4.HeaderText = "Miktar";
            this.dataGridTextBoxColumn4.MappingName = "Miktar";
            this.dataGridTextBoxColumn4.NullText = "";
            this.dataGridTextBoxColumn4.Width = 40;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.txtBarkod);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.txtMiktar);
            this.panel1.Controls.Add(this.lblStok);
            this.panel1.Controls.Add(this.gridSayim);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(238, 240);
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
            // FrmSayim
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 240);
            this.Controls.Add(this.panel1);
            this.Menu = this.mainMenu1;
            this.Name = "FrmSayim";
            this.Text = "Sayım";
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsSayim)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Counts into the open writer of fileName (new or continued count).
        /// </summary>
        public FrmSayim(StreamWriter sw, string fileName)
        {
            this.InitializeComponent();
            _sw = sw;
            // A continued count already has lines; the demo limit counts them too. A new count's
            // file is empty and held without sharing, so it is not read.
            if (sw.BaseStream.Length > 0)
                using (var sr = new StreamReader(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                    while (sr.ReadLine() != null) _dosyadakiSatir++;
            this.Text = "Sayım - " + Path.GetFileName(fileName);
            // With SayimdaElleAdet off the quantity box is disabled, so every scan uses its
            // default "1".
            txtMiktar.Enabled = Program.Kullanici.SayimdaElleAdet;
        }

        /// <summary>
        /// Looks the scanned barcode up and, if it is a known stock, writes "barkod;miktar" to the
        /// count file at once and lists the scan. An unknown barcode writes nothing.
        /// </summary>
        public void BarkodOku()
        {
            string barkod = txtBarkod.Text.Trim();
            // An empty or all-space barcode does nothing and shows no message.
            if (barkod.Length == 0) return;

            // Checked before anything is written. Example: 2 lines in the file plus 1 scan this
            // session gives 3, so the next scan is refused.
            if (Program.IsDemo && _dosyadakiSatir + bsSayim.Count >= 3)
            {
                MessageBox.Show("Demo versiyonda sadece 3 kalem eklenebilir.!", "İşlem Başarısız", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }

            try
            {
                double miktar;
                // Parsing uses the current culture; "2" is accepted, while "0", "-1" or "abc" are
                // refused.
                if (!double.TryParse(txtMiktar.Text, out miktar) || miktar <= 0)
                {
                    ShowMessageBoxForError("Geçerli bir miktar giriniz.");
                    txtMiktar.SelectAllText();
                    return;
                }

                StringString stok = LocalDal.SayimBarkodKontrol(barkod);
                // An empty stock code means no stock for this barcode; String1 is shown as the
                // stock code and String2 as its name.
                if (string.IsNullOrEmpty(stok.String1))
                {
                    lblStok.Text = "";
                    ShowMessageBoxForError("Bu barkoda ait stok yok.");
                    txtBarkod.SelectAllText();
                    return;
                }

                // The quantity uses double's default formatting in the current culture, e.g. 2
                // becomes "2".
                _sw.WriteLine(barkod + ";" + miktar);
                // Flushing after each line gets the scan into the file even if the program stops
                // before the writer is closed.
                _sw.Flush();

                lblStok.Text = stok.String1 + " - " + stok.String2;
                // Inserting at index 0 puts the newest scan on top; setting Position to 0 on the
                // next line selects it.
                YenidenBagla(gridSayim, () => bsSayim.Insert(0, new Kalem { Barkod = barkod, StokKodu = stok.String1, StokCinsi = stok.String2, Miktar = miktar }));
                bsSayim.Position = 0;
                // Resets to 1 for the next scan, also when the quantity box is enabled.
                txtMiktar.Text = "1";
                // Selecting the barcode lets the next scan overwrite it.
                txtBarkod.SelectAllText();
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
            }
        }

        private void txtBarkod_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) return;
            // With quantity entry on, Enter moves to the quantity box and Enter there records the
            // scan; with it off, Enter records at once with quantity 1.
            if (txtMiktar.Enabled) txtMiktar.SelectAllText();
            else BarkodOku();
        }

        private void txtMiktar_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) BarkodOku();
        }

        private void txtBarkod_GotFocus(object sender, EventArgs e)
        {
            txtBarkod.SelectAllText();
        }

        private void txtMiktar_GotFocus(object sender, EventArgs e)
        {
            txtMiktar.SelectAllText();
        }

        private void menuKapat_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
