/*
 * Lets the user search Cari records and pick one from a grid. The constructor fills the key-label
 * map, and Load turns it into on-screen letter buttons that type into txtArama. Enter in the text
 * box or the Ara button runs a search through LocalDal or DrarizaDal, depending on AramaTipi, and
 * rebinds the grid through YenidenBagla. Enter, a double-click or the Seç menu stores the current
 * row in SecilenCari and closes the form. Vazgeç closes the form without setting it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TerminalRenkBeden.Entities;

namespace TerminalRenkBeden.Forms
{
    public partial class FrmCariSec : FrmBase
    {
        /// <summary>
        /// Maps each button label to the text inserted when caps is off: 26 Latin letters, 6
        /// Turkish letters and 10 digits, 42 keys in all, each of which becomes one button.
        /// </summary>
        private readonly Dictionary<string, string> _dictAlfabe = new Dictionary<string, string>();

        /// <summary>
        /// Only "Local" and "Drariza" are acted on in btnAra_Click; any other value leaves the
        /// grid unchanged.
        /// </summary>
        private string AramaTipi = "Local";

        /// <summary>
        /// True inserts the button label as it is; btn_Caps_Click flips this flag and the caps
        /// button's own label together.
        /// </summary>
        private bool _capsOn = true;

        private Cari _secilenCari;

        public FrmCariSec()
        {
            InitializeComponent();
            btnGridGorunum.Tag = gridArama;

            _dictAlfabe.Add("A", "a");
            _dictAlfabe.Add("B", "b");
            _dictAlfabe.Add("C", "c");
            _dictAlfabe.Add("D", "d");
            _dictAlfabe.Add("E", "e");
            _dictAlfabe.Add("F", "f");
            _dictAlfabe.Add("G", "g");
            _dictAlfabe.Add("H", "h");
            // "I" lowers to dotless "ı" and "İ" to "i", so lowercase input follows Turkish casing
            // and not a culture-neutral lowering.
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
            // Digits map to themselves, so the dictionary lookup in btnHarf_Click finds every
            // button label whatever the caps state.
            _dictAlfabe.Add("0", "0");
            _dictAlfabe.Add("1", "1");
            _dictAlfabe.Add("2", "2");
            _dictAlfabe.Add("3", "3");
            _dictAlfabe.Add("4", "4");
            _dictAlfabe.Add("5", "5");
            _dictAlfabe.Add("6", "6");
            _dictAlfabe.Add("7", "7");
            _dictAlfabe.Add("8", "8");
            _dictAlfabe.Add("9", "9");

            txtArama.Focus();
        }

        /// <summary>
        /// Chaining to the default constructor builds the controls and the map before AramaTipi is
        /// replaced.
        /// </summary>
        public FrmCariSec(string aramaTipi)
            : this()
        {
            AramaTipi = aramaTipi;
        }

        /// <summary>
        /// Stays null after a cancel, or when CariSec finds no valid current row.
        /// </summary>
        public Cari SecilenCari
        {
            get { return _secilenCari; }
            set { _secilenCari = value; }
        }

        private void AlfabeOlustur()
        {
            // Width comes from the primary screen, not the form; the trailing 3 leaves a right
            // margin matching the panel's left offset.
            int screenGenislik = Screen.PrimaryScreen.Bounds.Width;
            int panelGenislik = screenGenislik - panel1.Location.X - 3;

            List<string> butonListesi = new List<string>(_dictAlfabe.Keys);

            // Ceiling division: 42 keys give 6 full rows; 43 would give 7.
            int satirSayisi = (butonListesi.Count / 7) + (butonListesi.Count % 7 > 0 ? 1 : 0);
            // For example, on a 240-pixel screen the panel width is 240 - 3 - 3 = 234 and each
            // button is 33 wide.
            int butonGenislik = panelGenislik / 7;
            int butonYukseklik = 17;

            panel1.Height = satirSayisi * butonYukseklik;

            int currX = 0, currY = 0;

            foreach (string str in butonListesi)
            {
                // Wraps when the next button would overrun the panel. With the width rounded down,
                // 7 buttons fit per row (7 × 33 = 231 ≤ 234, the eighth reaches 264), which
                // matches satirSayisi.
                if (currX + butonGenislik > panelGenislik)
                {
                    currX = 0;
                    currY += butonYukseklik;

                }

                Button btn = new Button() { Text = str, Width = butonGenislik, Height = butonYukseklik, Location = new System.Drawing.Point(currX, currY) };
                btn.Click += btnHarf_Click;

                panel1.Controls.Add(btn);

                currX += butonGenislik;
            }
        }

        private void CariSec()
        {
            // Rejects a negative or out-of-range index, so an empty result leaves the form open
            // with nothing selected.
            if (gridArama.CurrentRowIndex < 0 || gridArama.CurrentRowIndex >= bsCari.Count)
                return;

            SecilenCari = (Cari)bsCari[gridArama.CurrentRowIndex];

            this.Close();
        }

        private void gridArama_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                CariSec();
        }

        private void btnAra_Click(object sender, EventArgs e)
        {
            try
            {
                if (AramaTipi == "Local")
                {
                    // Searches with the raw text as typed, including any lowercase letters from
                    // the on-screen keys.
                    YenidenBagla(gridArama, () => bsCari.DataSource = LocalDal.CariAra(txtArama.Text, false));
                }
                else if (AramaTipi == "Drariza")
                {
                    YenidenBagla(gridArama, () => bsCari.DataSource = DrarizaDal.CariAra(txtArama.Text, false));
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        private void btnHarf_Click(object sender, EventArgs e)
        {
            Button btnHarf = (Button)sender;

            string str = btnHarf.Text;

            if (!_capsOn)
            {
                // With caps off, the label is swapped for its mapped form, e.g. "I" becomes "ı".
                str = _dictAlfabe[str];
            }

            txtArama.Text += str;
            txtArama.Focus();
            // Putting the caret at the end lets further hardware typing append after the inserted
            // text.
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
            // Drops the last character; an empty box stays empty.
            txtArama.Text = txtArama.Text.Length >= 1 ? txtArama.Text.Substring(0, txtArama.Text.Length - 1) : "";
            txtArama.Focus();
            txtArama.SelectionStart = txtArama.Text.Length;
        }

        private void FrmCariSec_Load(object sender, EventArgs e)
        {
            AlfabeOlustur();
        }

        private void gridArama_CurrentCellChanged(object sender, EventArgs e)
        {
            // Highlights the whole row of the current cell, so the row CariSec will take is
            // visible.
            gridArama.Select(gridArama.CurrentRowIndex);
        }

        private void gridArama_DoubleClick(object sender, EventArgs e)
        {
            CariSec();
        }

        private void menuSec_Click(object sender, EventArgs e)
        {
            CariSec();
        }

        private void menuVazgec_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void txtArama_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter)
                return;

            // Passes null EventArgs; btnAra_Click never reads its arguments. Focus then moves to
            // the grid so a second Enter selects a row.
            btnAra_Click(this, null);

            gridArama.Focus();
        }

        private void btnGridGorunum_Click(object sender, EventArgs e)
        {
            try
            {
                GridGorunumAyarla(this, gridArama);
                GridGorunumAyarlariniYukle();
            }
            catch (Exception ex)
            {
                // Failures from either grid view call are handed to HandleException and do not
                // escape the click handler.
                HandleException(ex);
            }
        }
    }
}
