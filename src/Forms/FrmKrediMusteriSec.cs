/*
 * Lets the user search credit customers and pick one, returning it through SelectedCari. Text is
 * typed directly or with an on-screen letter pad, and the pad can switch between upper and lower
 * case. The constructor fills the letter table, and the Load handler later builds one button per
 * letter from it. Searching rebinds the grid to the result of DrarizaDal.KrediMusterileriAra, and
 * Sec closes the form with the chosen row. Choosing Vazgeç closes the form without setting a
 * result.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TerminalRenkBeden.Entities;

namespace TerminalRenkBeden.Forms
{
    public class FrmKrediMusteriSec : FrmBase
    {
        private TextBox txtArama;
        private Button btnAra;
        private Panel panel3;
        private DataGrid gridArama;
        private Panel panel1;
        private MainMenu mainMenu1;
        private MenuItem menuSec;
        private MenuItem menuVazgec;
        private Button btn_Sil;
        private Button btn_Caps;
        private BindingSource bsMusteri;
        private DataGridTableStyle dataGridTableStyle1;
        private DataGridTextBoxColumn dataGridTextBoxColumn1;
        private DataGridTextBoxColumn dataGridTextBoxColumn2;
        private DataGridTextBoxColumn dataGridTextBoxColumn3;
        private DataGridTextBoxColumn dataGridTextBoxColumn4;
        private Panel panel2;
        private Button btnGridGorunum;
        private System.ComponentModel.IContainer components = null;

        readonly Dictionary<string, string> _dictAlfabe = new Dictionary<string, string>();
        /// <summary>
        /// Starts true to match the initial "A" label on btn_Caps, and both are flipped together in
        /// btn_Caps_Click.
        /// </summary>
        bool _capsOn = true;
        /// <summary>
        /// Stays null unless Sec finds a valid row, so callers must treat null as a cancelled or
        /// empty choice.
        /// </summary>
        Cari _seciliCari;

        public FrmKrediMusteriSec()
        {
            // Must run first, because every control field used below is created here.
            InitializeComponent();
            txtArama.Focus();
            // Fills _dictAlfabe before Load fires, since AddButtons builds the letter pad from its
            // keys.
            AlfabeOlustur();
        }

        public Cari SelectedCari
        {
            get { return _seciliCari; }
            set { _seciliCari = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Every letter button added at run time goes into panel1, whose designer height of 85 is
        /// reset by AddButtons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtArama = new System.Windows.Forms.TextBox();
            this.btnAra = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnGridGorunum = new System.Windows.Forms.Button();
            this.bsMusteri = new System.Windows.Forms.BindingSource(this.components);
            this.gridArama = new System.Windows.Forms.DataGrid();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.btn_Caps = new System.Windows.Forms.Button();
            this.btn_Sil = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuSec = new System.Windows.Forms.MenuItem();
            this.menuVazgec = new System.Windows.Forms.MenuItem();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsMusteri)).BeginInit();
            this.SuspendLayout();
            // 
            // txtArama
            // 
            this.txtArama.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtArama.Location = new System.Drawing.Point(3, 5);
            this.txtArama.Name = "txtArama";
            this.txtArama.Size = new System.Drawing.Size(143, 23);
            this.txtArama.TabIndex = 2;
            this.txtArama.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtArama_KeyDown);
            // 
            // btnAra
            // 
            this.btnAra.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAra.Location = new System.Drawing.Point(182, 5);
            this.btnAra.Name = "btnAra";
            this.btnAra.Size = new System.Drawing.Size(53, 23);
            this.btnAra.TabIndex = 1;
            this.btnAra.Text = "Ara";
            this.btnAra.Click += new System.EventHandler(this.btnAra_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panel2);
            this.panel3.Controls.Add(this.btn_Caps);
            this.panel3.Controls.Add(this.btn_Sil);
            this.panel3.Controls.Add(this.panel1);
            this.panel3.Controls.Add(this.txtArama);
            this.panel3.Controls.Add(this.btnAra);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(238, 240);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.btnGridGorunum);
            this.panel2.Controls.Add(this.gridArama);
            this.panel2.Location = new System.Drawing.Point(3, 117);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(232, 120);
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
            // bsMusteri
            // 
            this.bsMusteri.DataSource = typeof(TerminalRenkBeden.Entities.Cari);
            // 
            // gridArama
            // 
            this.gridArama.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.gridArama.DataSource = this.bsMusteri;
            this.gridArama.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridArama.Location = new System.Drawing.Point(0, 0);
            this.gridArama.Name = "gridArama";
            this.gridArama.ReadOnly = true;
            // No new row: an empty read-only grid that allows new rows throws on entry under Mono.
            this.bsMusteri.AllowNew = false;
            this.gridArama.Size = new System.Drawing.Size(232, 120);
            this.gridArama.TabIndex = 0;
            this.gridArama.TableStyles.Add(this.dataGridTableStyle1);
            this.gridArama.DoubleClick += new System.EventHandler(this.gridArama_DoubleClick);
            this.gridArama.CurrentCellChanged += new System.EventHandler(this.gridArama_CurrentCellChanged);
            this.gridArama.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridArama_KeyDown);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn1);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn2);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn3);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn4);
            this.dataGridTableStyle1.MappingName = "Cari";
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.Format = "";
            this.dataGridTextBoxColumn1.HeaderText = "Kodu";
            this.dataGridTextBoxColumn1.MappingName = "HesapKodu";
            this.dataGridTextBoxColumn1.NullText = "";
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.Format = "";
            this.dataGridTextBoxColumn2.HeaderText = "Unvan";
            this.dataGridTextBoxColumn2.MappingName = "Unvan";
            this.dataGridTextBoxColumn2.NullText = "";
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.Format = "";
            this.dataGridTextBoxColumn3.HeaderText = "Tc / Vergi No";
            this.dataGridTextBoxColumn3.MappingName = "VergiHesapNo";
            this.dataGridTextBoxColumn3.NullText = "";
            // 
            // dataGridTextBoxColumn4
            // 
            this.dataGridTextBoxColumn4.Format = "";
            this.dataGridTextBoxColumn4.HeaderText = "Vergi D.";
            this.dataGridTextBoxColumn4.MappingName = "VergiDairesi";
            this.dataGridTextBoxColumn4.NullText = "";
            // 
            // btn_Caps
            // 
            this.btn_Caps.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Caps.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btn_Caps.Location = new System.Drawing.Point(151, 5);
            this.btn_Caps.Name = "btn_Caps";
            this.btn_Caps.Size = new System.Drawing.Size(25, 23);
            this.btn_Caps.TabIndex = 5;
            this.btn_Caps.Text = "A";
            this.btn_Caps.Click += new System.EventHandler(this.btn_Caps_Click);
            // 
            // btn_Sil
            // 
            this.btn_Sil.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Sil.Location = new System.Drawing.Point(122, 5);
            this.btn_Sil.Name = "btn_Sil";
            this.btn_Sil.Size = new System.Drawing.Size(24, 23);
            this.btn_Sil.TabIndex = 3;
            this.btn_Sil.Text = "<-";
            this.btn_Sil.Click += new System.EventHandler(this.btn_Sil_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Location = new System.Drawing.Point(3, 31);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(232, 85);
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
            // FrmKrediMusteriSec
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 240);
            this.Controls.Add(this.panel3);
            this.Menu = this.mainMenu1;
            this.Name = "FrmKrediMusteriSec";
            this.Text = "Müşteri Arama";
            this.Load += new System.EventHandler(this.FrmKrediMusteriSec_Load);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsMusteri)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Yardimci Metodlar

        void AddButtons()
        {
            int width = Screen.PrimaryScreen.Bounds.Width;
            // With a 240-pixel screen and panel1 at X = 3, this gives 234 usable pixels, and each
            // key is 234 / 7 = 33 pixels wide.
            int lengthPixel = width - panel1.Location.X - 3;

            List<string> alphabeticallyList = _dictAlfabe.Keys.ToList();

            int maxAlphabeticallyChar = 7;

            // Ceiling division: the 32 letters give 32 / 7 = 4 with remainder 4, so there are 5
            // rows and the panel height is 5 * 17 = 85.
            int count = ((alphabeticallyList.Count / maxAlphabeticallyChar) + (alphabeticallyList.Count % maxAlphabeticallyChar > 0 ? 1 : 0));
            int lengthPerAlphabeticallyKey = lengthPixel / maxAlphabeticallyChar;

            // userpanel height
            panel1.Height = (count) * 17;
            gridArama.Location = new System.Drawing.Point(gridArama.Location.X, panel1.Location.Y + panel1.Height);
            int left = 0;
            int top = 0;
            // Buttons appear in the dictionary's key order, and each shows the uppercase form,
            // which btnHarf_Click uses as the lookup key.
            foreach (string alph in alphabeticallyList)
            {
                // Wraps after seven keys: left reaches 7 * 33 = 231, and 231 + 33 > 234 starts a
                // new 17-pixel row. This matches the row count above only while the per-row limit
                // and width agree.
                if (left + lengthPerAlphabeticallyKey > lengthPixel)
                {
                    left = 0;
                    top += 17;
                }
                var btn = new Button();
                btn.Text = alph;
                btn.Width = lengthPerAlphabeticallyKey;
                btn.Height = 17;
                btn.Location = new System.Drawing.Point(left, top);
                btn.Click += new EventHandler(btnHarf_Click);
                this.panel1.Controls.Add(btn);
                left += lengthPerAlphabeticallyKey;
            }
        }

        /// <summary>
        /// Holds 32 upper-to-lower pairs. Dictionary.Add throws on a duplicate key, so this must
        /// run only once per form.
        /// </summary>
        void AlfabeOlustur()
        {
            _dictAlfabe.Add("A", "a");
            _dictAlfabe.Add("B", "b");
            _dictAlfabe.Add("C", "c");
            _dictAlfabe.Add("D", "d");
            _dictAlfabe.Add("E", "e");
            _dictAlfabe.Add("F", "f");
            _dictAlfabe.Add("G", "g");
            _dictAlfabe.Add("H", "h");
            // Turkish casing is kept explicit: "I" lowers to dotless "ı" and "İ" (further down) to
            // dotted "i", so culture-invariant ToLower can't replace this table.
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

        /// <summary>
        /// Both Enter in the grid and double-click lead here. CurrentRowIndex is -1 when the grid
        /// has no rows, and the range check also covers an index left over from an earlier, longer
        /// result list.
        /// </summary>
        void Sec()
        {
            int index = gridArama.CurrentRowIndex;
            if (index < 0 || index >= bsMusteri.Count)
                return;

            Cari cari = (Cari)bsMusteri[index];
            if (cari == null)
                return;

            SelectedCari = cari;
            this.Close();
        }
        #endregion
        #region Olaylar

        private void btnAra_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Grid'e bind
                YenidenBagla(gridArama, () => bsMusteri.DataSource = DrarizaDal.KrediMusterileriAra(txtArama.Text));
            }
            catch (Exception ex)
            {
                // Errors are reported here and never leave the click handler, and the finally
                // block still restores the cursor.
                HandleException(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                gridArama.Refresh();
                this.Refresh();
            }
        }

        private void btnHarf_Click(object sender, EventArgs e)
        {
            Button x = (Button)sender;
            string harf = x.Text;
            if (!_capsOn)
            {
                // Shown mode only changes what is appended, so a lowercase key such as "I" adds
                // the dotless "ı" from the table.
                harf = _dictAlfabe[harf];
            }
            txtArama.Text += harf;
            txtArama.Focus();
            // Moves the caret to the end so the next pad key or hardware key continues after the
            // added letter.
            txtArama.SelectionStart = txtArama.Text.Length;
        }

        private void btn_Caps_Click(object sender, EventArgs e)
        {
            if (_capsOn)
            {
                btn_Caps.Text = "a";
                _capsOn = false;
            }
            else
            {
                btn_Caps.Text = "A";
                _capsOn = true;
            }
        }

        private void btn_Sil_Click(object sender, EventArgs e)
        {
            // Drops one character from the end, and an empty box stays empty instead of calling
            // Substring with a length of -1.
            txtArama.Text = txtArama.Text.Length >= 1 ? txtArama.Text.Substring(0, txtArama.Text.Length - 1) : "";
            txtArama.Focus();
            txtArama.SelectionStart = txtArama.Text.Length;
        }

        private void FrmKrediMusteriSec_Load(object sender, EventArgs e)
        {
            AddButtons();
        }

        private void gridArama_CurrentCellChanged(object sender, EventArgs e)
        {
            // Highlights the whole row of the current cell, so the row that Sec will take is
            // visible.
            gridArama.Select(gridArama.CurrentRowIndex);
        }

        private void gridArama_DoubleClick(object sender, EventArgs e)
        {
            Sec();
        }

        private void gridArama_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                Sec();
        }

        private void menuSec_Click(object sender, EventArgs e)
        {
            Sec();
        }

        private void menuVazgec_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void txtArama_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Passes null for the event arguments, which btnAra_Click does not read. Focus
                // then moves to the grid, so the next Enter selects a row through
                // gridArama_KeyDown.
                btnAra_Click(this, null);
                gridArama.Focus();
            }
        }

        #endregion

        private void btnGridGorunum_Click(object sender, EventArgs e)
        {
            try
            {
                // Passes the form and grid to the FrmBase layout helper before reloading saved
                // view settings. Either failure goes to HandleException.
                GridGorunumAyarla(this, gridArama);
                GridGorunumAyarlariniYukle();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

    }

}
