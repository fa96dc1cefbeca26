/*
 * A stock search dialog with an on-screen letter keyboard. The letter buttons and the Caps and
 * backspace buttons edit the search text. Enter or the search button fills the grid from an
 * offline or online source, depending on IsOffline. Double-clicking a row or choosing the select
 * menu item stores the row's Stok in SecilenStok and closes the form. Cancelling closes without
 * setting it, so the caller reads SecilenStok after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TerminalRenkBeden.Entities;

namespace TerminalRenkBeden.Forms {
    public class FrmStokBul : FrmBase {
        private TextBox txtArama;
        private Button btnAra;
        private Panel panel3;
        private DataGrid gridArama;
        private Panel panel1;
        private MainMenu mainMenu1;
        private MenuItem menuSec;
        private MenuItem menuVazgec;
        private BindingSource bsStok;
        private DataGridTableStyle dataGridTableStyle1;
        private DataGridTextBoxColumn dataGridTextBoxColumn1;
        private DataGridTextBoxColumn dataGridTextBoxColumn2;
        private Panel panel2;
        private Button btnGridGorunum;
        private Button btn_Caps;
        private Button btn_Sil;
        /// <summary>
        /// Maps each upper-case letter to its lower-case form. The Turkish pairs keep dotless and
        /// dotted i apart: "I" becomes "ı" and "İ" becomes "i". The keys also become the letter
        /// button captions.
        /// </summary>
        private readonly Dictionary<string, string> _dictAlfabe = new Dictionary<string, string>();
        /// <summary>
        /// True means letters are typed as upper case. This matches the "A" caption that btn_Caps
        /// starts with.
        /// </summary>
        private bool _capsOn = true;
        private System.ComponentModel.IContainer components = null;

        public FrmStokBul() {
            InitializeComponent();
            this.AlfabeOlustur();
            this.txtArama.Focus();
        }

        /// <summary>
        /// IsOffline is only read when a search runs, so setting it after the chained constructor
        /// is soon enough.
        /// </summary>
        public FrmStokBul(bool isOffline) : this() {
            this.IsOffline = isOffline;
        }

        public bool IsOffline { get; set; }

        public Stok SecilenStok { get; set; }

        private void AddButtons() {
            // Width comes from the screen, not from panel1. panel1 sits at X = 3, so a 240-pixel
            // screen gives 240 - 3 - 3 = 234 pixels, and 234 / 7 = 33 pixels per button.
            int ekranGenislik = (Screen.PrimaryScreen.Bounds.Width - this.panel1.Location.X) - 3;
            List<string> items = this._dictAlfabe.Keys.ToList();
            // Ceiling division for seven buttons per row. With 32 letters, 32 / 7 = 4 with
            // remainder 4, so there are 5 rows and panel1 becomes 85 pixels high.
            int satirSayisi = (items.Count / 7) + (items.Count % 7 > 0 ? 1 : 0);
            int blokGenislik = ekranGenislik / 7;
            this.panel1.Height = satirSayisi * 17;
            // panel2 is moved down to just below the resized keyboard so the grid doesn't overlap
            // it.
            this.panel2.Location = new System.Drawing.Point(this.panel2.Location.X, this.panel1.Location.Y + this.panel1.Height);
            int sol = 0;
            int ustSatir = 0;
            foreach (var item in items) {
                // Because blokGenislik is ekranGenislik / 7 rounded down, seven buttons fit on a
                // row and the eighth wraps to the next 17-pixel row.
                if (sol + blokGenislik > ekranGenislik) {
                    sol = 0;
                    ustSatir = ustSatir + 17;
                }
                Button butonHarf = new Button() {
                    Text = item,
                    Width = blokGenislik,
                    Height = 17,
                    Location = new System.Drawing.Point(sol, ustSatir)
                };
                butonHarf.Click += this.btnHarf_Click;

                this.panel1.Controls.Add(butonHarf);

                sol = sol + blokGenislik;
            }
        }

        private void AlfabeOlustur() {
            _dictAlfabe.Add("A", "a");
            _dictAlfabe.Add("B", "b");
            _dictAlfabe.Add("C", "c");
            _dictAlfabe.Add("D", "d");
            _dictAlfabe.Add("E", "e");
            _dictAlfabe.Add("F", "f");
            _dictAlfabe.Add("G", "g");
            _dictAlfabe.Add("H", "h");
            _dictAlfabe.Add("I", "ı");
            _dictAlfabe.Add("J", "j");
            _dictAlfabe.Add("K", "k");
            _dictAlfabe.Add("L", "l");
            _dictAlfabe.Add("M", "m");
            _dictAlfabe.Add("N", "n");
            _dictAlfabe.Add("O", "o");
            _dictAlfabe.Add("P", "p");
            _dictAlfabe.Add("Q", "q");
            _dictAlfabe.Add("R", "r");
            _dictAlfabe.Add("S", "s");
            _dictAlfabe.Add("T", "t");
            _dictAlfabe.Add("U", "u");
            _dictAlfabe.Add("V", "v");
            _dictAlfabe.Add("W", "w");
            _dictAlfabe.Add("X", "x");
            _dictAlfabe.Add("Y", "y");
            _dictAlfabe.Add("Z", "z");
            _dictAlfabe.Add("Ç", "ç");
            _dictAlfabe.Add("Ğ", "ğ");
            _dictAlfabe.Add("Ş", "ş");
            _dictAlfabe.Add("İ", "i");
            _dictAlfabe.Add("Ö", "ö");
            _dictAlfabe.Add("Ü", "ü");
        }

        private void StokSec() {
            try {
                Cursor.Current = Cursors.WaitCursor;
                // No current row gives a negative index. The message is passed to HandleException
                // and the form stays open.
                if(this.gridArama.CurrentRowIndex < 0) throw new Exception("Lütfen bir stok seçin.");
                // The grid row index is used directly as the position in bsStok, since the grid is
                // bound to that BindingSource.
                this.SecilenStok = (Stok)this.bsStok[gridArama.CurrentRowIndex];
                // Close runs only after SecilenStok has been set.
                this.Close();
            } catch(Exception error) {
                HandleException(error);
            } finally {
                Cursor.Current = Cursors.Default;
                this.Refresh();
            }
        }

        private void btnAra_Click(object sender, EventArgs e) {
            try {
                Cursor.Current = Cursors.WaitCursor;
                if(this.IsOffline) {
                    // The lambda assigns the search result list as bsStok's new data source,
                    // inside YenidenBagla for gridArama.
                    YenidenBagla(this.gridArama, () => this.bsStok.DataSource = LocalDal.StokAraOffline(this.txtArama.Text));
                } else {
                    YenidenBagla(this.gridArama, () => this.bsStok.DataSource = DrarizaDal.StokAra(this.txtArama.Text, false));
                }
                // ResetBindings(false) makes the grid re-read the list items without treating the
                // schema as changed.
                this.bsStok.ResetBindings(false);
            } catch(Exception error) {
                HandleException(error);
            } finally {
                Cursor.Current = Cursors.Default;
                this.Refresh();
            }
        }

        private void btnHarf_Click(object sender, EventArgs e) {
            Button btnSender = (Button)sender;
            string harf = btnSender.Text;
            // Button captions are the upper-case keys, so lower-case mode looks them up. For
            // example, pressing "I" with Caps off appends "ı".
            if(!_capsOn) {
                harf = _dictAlfabe[harf];
            }
            this.txtArama.Text = this.txtArama.Text + harf;
            this.txtArama.Focus();
            // Puts the caret after the appended text so further typing continues at the end.
            this.txtArama.SelectionStart = this.txtArama.Text.Length;
        }

        private void FrmStokBul_Load(object sender, EventArgs e) {
            this.AddButtons();
        }

        private void gridArama_CurrentCellChanged(object sender, EventArgs e) {
            // Highlights the whole row of the current cell, so the row about to be chosen is
            // visible.
            gridArama.Select(gridArama.CurrentRowIndex);
        }

        private void gridArama_DoubleClick(object sender, EventArgs e) {
            this.StokSec();
        }

        private void menuSec_Click(object sender, EventArgs e) {
            this.StokSec();
        }

        private void menuVazgec_Click(object sender, EventArgs e) {
            this.Close();
        }

        private void txtArama_KeyDown(object sender, KeyEventArgs e) {
            if(e.KeyCode == Keys.Enter) {
                // Runs the same search as the button, passing null event arguments, then moves
                // focus to the grid for picking a row.
                this.btnAra_Click(this, null);
                this.gridArama.Focus();
            }
        }

        private void btnGridGorunum_Click(object sender, EventArgs e) {
            try {
                this.GridGorunumAyarla(this, this.gridArama);
                this.GridGorunumAyarlariniYukle();
            } catch(Exception error) {
                HandleException(error);
            }
        }

        private void btn_Sil_Click(object sender, EventArgs e) {
            // Removes the last character. An empty box stays empty.
            this.txtArama.Text = this.txtArama.Text.Length >= 1 ? this.txtArama.Text.Substring(0, this.txtArama.Text.Length - 1) : "";
            this.txtArama.Focus();
            this.txtArama.SelectionStart = this.txtArama.Text.Length;
        }

        private void btn_Caps_Click(object sender, EventArgs e) {
            if(this._capsOn) {
                // The caption shows the case that will be typed next.
                this.btn_Caps.Text = "a";
                this._capsOn = false;
            } else {
                this.btn_Caps.Text = "A";
                this._capsOn = true;
            }
        }

        /// <summary>
        /// Disposes the designer container, which owns bsStok, before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid columns show each Stok's Kodu and Cinsi values through dataGridTableStyle1.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.txtArama = new TextBox();
            this.btnAra = new Button();
            this.panel3 = new Panel();
            this.btn_Caps = new Button();
            this.btn_Sil = new Button();
            this.panel2 = new Panel();
            this.btnGridGorunum = new Button();
            this.bsStok = new BindingSource(this.components);
            this.gridArama = new DataGrid();
            this.dataGridTableStyle1 = new DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new DataGridTextBoxColumn();
            this.panel1 = new Panel();
            this.mainMenu1 = new MainMenu();
            this.menuSec = new MenuItem();
            this.menuVazgec = new MenuItem();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsStok)).BeginInit();
            this.SuspendLayout();
            // 
            // txtArama
            // 
            this.txtArama.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.txtArama.Location = new System.Drawing.Point(3, 5);
            this.txtArama.Name = "txtArama";
            this.txtArama.Size = new System.Drawing.Size(135, 23);
            this.txtArama.TabIndex = 2;
            this.txtArama.KeyDown += new KeyEventHandler(this.txtArama_KeyDown);
            // 
            // btnAra
            // 
            this.btnAra.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnAra.Location = new System.Drawing.Point(175, 5);
            this.btnAra.Name = "btnAra";
            this.btnAra.Size = new System.Drawing.Size(42, 23);
            this.btnAra.TabIndex = 1;
            this.btnAra.Text = "Ara";
            this.btnAra.Click += new EventHandler(this.btnAra_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btn_Caps);
            this.panel3.Controls.Add(this.btn_Sil);
            this.panel3.Controls.Add(this.panel2);
            this.panel3.Controls.Add(this.panel1);
            this.panel3.Controls.Add(this.txtArama);
            this.panel3.Controls.Add(this.btnAra);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(220, 248);
            // 
            // btn_Caps
            // 
            this.btn_Caps.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btn_Caps.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btn_Caps.Location = new System.Drawing.Point(144, 5);
            this.btn_Caps.Name = "btn_Caps";
            this.btn_Caps.Size = new System.Drawing.Size(25, 23);
            this.btn_Caps.TabIndex = 7;
            this.btn_Caps.Text = "A";
            this.btn_Caps.Click += new EventHandler(this.btn_Caps_Click);
            // 
            // btn_Sil
            // 
            this.btn_Sil.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btn_Sil.Location = new System.Drawing.Point(114, 5);
            this.btn_Sil.Name = "btn_Sil";
            this.btn_Sil.Size = new System.Drawing.Size(24, 23);
            this.btn_Sil.TabIndex = 6;
            this.btn_Sil.Text = "<-";
            this.btn_Sil.Click += new EventHandler(this.btn_Sil_Click);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panel2.Controls.Add(this.btnGridGorunum);
            this.panel2.Controls.Add(this.gridArama);
            this.panel2.Location = new System.Drawing.Point(3, 116);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(214, 129);
            // 
            // btnGridGorunum
            // 
            this.btnGridGorunum.Location = new System.Drawing.Point(0, 0);
            this.btnGridGorunum.Name = "btnGridGorunum";
            this.btnGridGorunum.Size = new System.Drawing.Size(20, 20);
            this.btnGridGorunum.TabIndex = 1;
            this.btnGridGorunum.Text = "*";
            this.btnGridGorunum.Click += new EventHandler(this.btnGridGorunum_Click);
            // 
            // bsStok
            // 
            this.bsStok.DataSource = typeof(Stok);
            // 
            // gridArama
            // 
            this.gridArama.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
            this.gridArama.DataSource = this.bsStok;
            this.gridArama.Dock = DockStyle.Fill;
            this.gridArama.Location = new System.Drawing.Point(0, 0);
            this.gridArama.Name = "gridArama";
            this.gridArama.ReadOnly = true;
            // No new row: an empty read-only grid that allows new rows throws on entry under Mono.
            this.bsStok.AllowNew = false;
            this.gridArama.Size = new System.Drawing.Size(214, 129);
            this.gridArama.TabIndex = 0;
            this.gridArama.TableStyles.Add(this.dataGridTableStyle1);
            this.gridArama.DoubleClick += new EventHandler(this.gridArama_DoubleClick);
            this.gridArama.CurrentCellChanged += new EventHandler(this.gridArama_CurrentCellChanged);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn1);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn2);
            this.dataGridTableStyle1.MappingName = "Stok";
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.Format = "";
            this.dataGridTextBoxColumn1.HeaderText = "Kodu";
            this.dataGridTextBoxColumn1.MappingName = "Kodu";
            this.dataGridTextBoxColumn1.NullText = "";
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.Format = "";
            this.dataGridTextBoxColumn2.HeaderText = "Cinsi";
            this.dataGridTextBoxColumn2.MappingName = "Cinsi";
            this.dataGridTextBoxColumn2.NullText = "";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panel1.Location = new System.Drawing.Point(3, 31);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(214, 85);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuSec);
            this.mainMenu1.MenuItems.Add(this.menuVazgec);
            // 
            // menuSec
            // 
            this.menuSec.Text = "Seç";
            this.menuSec.Click += new EventHandler(this.menuSec_Click);
            // 
            // menuVazgec
            // 
            this.menuVazgec.Text = "Vazgeç";
            this.menuVazgec.Click += new EventHandler(this.menuVazgec_Click);
            // 
            // FrmStokBul
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(220, 248);
            this.Controls.Add(this.panel3);
            this.Menu = this.mainMenu1;
            this.Name = "FrmStokBul";
            this.Text = "Stok Arama";
            this.Load += new EventHandler(this.FrmStokBul_Load);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsStok)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
