/*
 * Drives entry of a sales slip on a small form with four tabs: the header (customer, branch,
 * depot, date, slip type), the lines, the currency rates and the totals. A line is built from a
 * barcode scan or a stock search through DokumanDal and held in _currentRow. The Add, Update and
 * price-picker handlers share that row, and FiyatHesapla prices it. Finished lines live in
 * bsDokumanRow, which the grid shows. Save copies the header and the lines into a new or edited
 * Dokuman, with totals from DokumanTutarHesapla, and menuKaydet_Click can then send it. Line rates
 * are read from the rate text boxes that TabKurDoldur builds, while the totals tab uses _dovizler.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TerminalRenkBeden.Entities;
using TerminalRenkBeden.Helpers;
using System.IO;
using System.Xml.Linq;
using System.Linq;
using System.Net;
using System.Globalization;

namespace TerminalRenkBeden.Forms
{
    public partial class FrmSatisFisi : TerminalRenkBeden.Forms.FrmBase
    {
        /// <summary>
        /// The rate list loaded in the constructor. The field is readonly, so btn_DovizKaydet_Click
        /// refills this same instance in place, and btn_TcmbKurGetir_Click changes the Kur of its
        /// items. It decides whether a line's currency is known and supplies the divisor for the
        /// chosen-currency totals.
        /// </summary>
        private readonly List<Doviz> _dovizler;
        /// <summary>
        /// The document being edited. Only the Dokuman constructor sets it; for a new slip it stays
        /// null and IsUpdate is not set here. Save writes the header and the lines back onto this
        /// object.
        /// </summary>
        protected readonly Dokuman _toUpdate;
        /// <summary>
        /// The line being entered or edited. It is set by a barcode scan, a stock search or Update
        /// on a grid row, and ResetKalemDefaults sets it back to null. In update mode it is the
        /// same object as the grid row, so every field written to it changes that row directly.
        /// </summary>
        private DokumanRow _currentRow;

        /// <summary>
        /// What FrmFlexi changes for invoices and waybills: the price and KDV direction ('A'
        /// purchase, 'S' sales), the document's name in the closing prompt, and whether prices
        /// include KDV. A sales slip is always 'S' and KDV excluded.
        /// </summary>
        protected char AlisSatis = 'S';
        protected string BelgeAdi = "Satış fişi";
        /// <summary>
        /// Passed to FiyatHesapla, to the row builders in DokumanDal and to the price picker, so
        /// all of them price with the same KDV rule.
        /// </summary>
        protected virtual bool BelgeKdvDahil { get { return false; } }
        /// <summary>
        /// When true, each Add makes a new grid line. When false, BtnEkle_Click adds the quantity
        /// to an existing line with the same StokId, RenkId and Birim.
        /// </summary>
        protected virtual bool AyniKalemdeYeniSatir { get { return true; } }

        /// <summary>
        /// Builds the rate tab here rather than in Load, so the rate text boxes already exist
        /// before any line is added.
        /// </summary>
        public FrmSatisFisi()
        {
            InitializeComponent();
            Cursor.Current = Cursors.Default;
            txtCari.Focus();
            
            // The same list feeds the rate text boxes, the currency checks on scanned lines and
            // the totals in a chosen currency.
            _dovizler = LocalDal.DovizListesi();
            TabKurDoldur();
        }

        /// <summary>
        /// Runs the parameterless constructor first, so the controls and the rate tab exist before
        /// the saved lines are loaded into them. _toUpdate and IsUpdate are set before
        /// KalemleriGetir, so a failed load still leaves the form in edit mode, with the error
        /// passed to HandleException.
        /// </summary>
        public FrmSatisFisi(Dokuman d)
            : this()
        {
            try
            {
                _toUpdate = d;
                IsUpdate = true;
                // Set to false so that closing the form asks for confirmation until a save
                // succeeds.
                Kaydedildi = false;
                // The grid now shows the returned list. The header fields come from _toUpdate
                // later, in FrmSatisFisi_Load.
                bsDokumanRow.DataSource = DokumanDal.KalemleriGetir(_toUpdate.Id);
                // Saved lines keep only their rate, so repricing an edited line reads it from here.
                foreach (DokumanRow kalem in bsDokumanRow) kalem.AlisKdv = kalem.SatisKdv = kalem.KdvOrani;
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        protected Cari SecilenCari { get; set; }
        /// <summary>
        /// Read by txt_KurKeyPress, which compares only the first character of the culture's
        /// decimal separator.
        /// </summary>
        readonly string _decimalSeperator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Converts every row to the base currency by multiplying by its Kur and sums, so a 10 USD
        /// row at Kur 30 adds 300 to each header total. A row's KDV goes into the bucket of the
        /// configured rate Kdv1..Kdv5 its KdvOrani equals exactly, as the same double.
        /// </summary>
        public void DokumanTutarHesapla(Dokuman dokuman)
        {
            dokuman.Tutar = dokuman.Kalemler.Sum(m => m.Tutar * m.Kur);
            dokuman.AraToplam = dokuman.Kalemler.Sum(m => m.AraTop * m.Kur);
            dokuman.KalemIskonto = dokuman.Kalemler.Sum(m => m.IskontoTutar * m.Kur);
            dokuman.GenelToplam = dokuman.Kalemler.Sum(m => m.GenelToplam * m.Kur);
            dokuman.ToplamKdv = dokuman.Kalemler.Sum(m => m.KdvTutar * m.Kur);
            // The five configured rates are parsed in the current culture. A missing or unparsable
            // value throws out of this method, and so out of Save. The array always has five
            // entries, so bucket indexes 0 to 4 exist.
            double[] kdvOranlari = { double.Parse(Program.Tanimlar["Kdv1"]), double.Parse(Program.Tanimlar["Kdv2"]), double.Parse(Program.Tanimlar["Kdv3"]), double.Parse(Program.Tanimlar["Kdv4"]), double.Parse(Program.Tanimlar["Kdv5"]) };
            double[] kdvToplamlari = new double[kdvOranlari.Length];
            foreach (var kalem in dokuman.Kalemler)
            {
                // A zero rate would add nothing to any bucket, so skipping it also keeps a
                // configured 0 from collecting rows.
                if (kalem.KdvOrani == 0) continue;
                // Matching is exact double equality, so a row rate of 18.0 finds a configured "18"
                // but never 17.99. The bucket index follows the Kdv1..Kdv5 order; a rate that is
                // none of them goes into no bucket either.
                int kdvIndex = Array.IndexOf(kdvOranlari, kalem.KdvOrani);
                if (kdvIndex < 0) continue;
                kdvToplamlari[kdvIndex] += (kalem.KdvTutar * kalem.Kur);
            }
            // Buckets keep the Kdv1..Kdv5 order. For example, with Kdv2 configured as "20", a row
            // at rate 20 with KdvTutar 18 and Kur 1 ends up in Kdv2Toplam.
            dokuman.Kdv1Toplam = kdvToplamlari[0];
            dokuman.Kdv2Toplam = kdvToplamlari[1];
            dokuman.Kdv3Toplam = kdvToplamlari[2];
            dokuman.Kdv4Toplam = kdvToplamlari[3];
            dokuman.Kdv5Toplam = kdvToplamlari[4];
        }

        /// <summary>
        /// Fills the row's discount, net, VAT and gross from Tutar, IskontoYuzde and the row's KDV
        /// rate for the form's direction (SatisKdv, or AlisKdv for purchases). With VAT excluded:
        /// Tutar 100, discount 10%, KDV 20 gives IskontoTutar 10, AraTop 90, KdvTutar 18,
        /// GenelToplam 108. KdvOrani is set to that rate so the document totals can bucket the row.
        /// </summary>
        public void FiyatHesapla(DokumanRow dk, bool kdvDahil)
        {
            // 'A' takes the purchase rate. Any other value, including the default 'S', takes the
            // sales rate.
            double kdv = AlisSatis == 'A' ? dk.AlisKdv : dk.SatisKdv;
            if (!kdvDahil)
            {
                dk.IskontoTutar = Yuvarla(dk.Tutar * dk.IskontoYuzde / 100);
                dk.AraTop = dk.Tutar - dk.IskontoTutar;
                dk.KdvTutar = Yuvarla(dk.AraTop * kdv / 100);
                dk.KdvOrani = kdv;
                dk.GenelToplam = dk.AraTop + dk.KdvTutar;
            }
            else
            {
                // Prices that include KDV are stripped of it first. Tutar 120 at KDV 20 gives
                // tutarKdvsiz 100. A 10% discount then gives IskontoTutar 10, AraTop 90, KdvTutar
                // 18 and GenelToplam 108. In this branch KdvTutar is not passed through Yuvarla.
                double tutarKdvsiz = Yuvarla(dk.Tutar / (1 + kdv / 100));
                dk.IskontoTutar = Yuvarla(tutarKdvsiz * dk.IskontoYuzde / 100);
                dk.AraTop = tutarKdvsiz - dk.IskontoTutar;
                dk.KdvTutar = dk.AraTop * kdv / 100;
                dk.KdvOrani = kdv;
                dk.GenelToplam = dk.AraTop + dk.KdvTutar;
            }
        }

        /// <summary>
        /// Returns a message to show, or null when the slip may be saved. Save shows the message
        /// and stops. Derived forms can override this to add their own checks. The base check fails
        /// only on a slip with no lines.
        /// </summary>
        protected virtual string BosElemanlariKontrolEt()
        {
            if (this.bsDokumanRow.Count == 0)
                return "Lütfen kalem ekleyiniz.";

            return null;
        }

        /// <summary>
        /// Builds the rates from what is typed in the rate text boxes now, so an edited rate that
        /// has not been saved still applies to lines added or changed afterwards. Only TextBoxes
        /// are read, because OfType skips the labels. The code comes from the Doviz put in Tag by
        /// TabKurDoldur. The text is parsed in the current culture, so empty or non-numeric text
        /// throws to the calling handler.
        /// </summary>
        private List<Doviz> DokumanDovizListesi()
        {
            return panel_DovizKur.Controls.OfType<TextBox>().Select(m =>
            {

                return new Doviz
                {
                    DovizKodu = ((Doviz)m.Tag).DovizKodu,
                    Kur = Convert.ToDecimal(m.Text)
                };
            }).ToList();
        }

        /// <summary>
        /// Clears the line entry fields and drops _currentRow. It also makes the quantity editable
        /// again after a serial-tracked line had locked it. The stock description box and the depot
        /// and currency selections are left as they are.
        /// </summary>
        private void ResetKalemDefaults()
        {
            txtMiktar.ReadOnly = false;
            txtMiktar.Text = "";
            txtIskonto.Text = "";
            txtFiyat.Text = "";
            txtBarkod.Text = "";
            _currentRow = null;
        }

        /// <summary>
        /// Sets what the document type decides: for a sales slip Tip "SATISFISI", its slip type,
        /// and KdvDahil false, which matches the rows being priced with FiyatHesapla(..., false).
        /// </summary>
        protected virtual void BaslikDoldur(Dokuman d)
        {
            // Runs after the common header fields are set, so an override may overwrite any of
            // them.
            d.KdvDahil = false;
            d.Tip = "SATISFISI";
            d.SatisFisiTip = cmb_FisTipi.Text;
        }

        /// <summary>
        /// A new document from the header fields and the given rows, with its totals.
        /// </summary>
        protected Dokuman YeniDokuman(List<DokumanRow> kalemler)
        {
            // The header currency and rate come from Program.Tanimlar, not from the rate tab.
            // Depot and branch become empty strings when nothing is selected.
            Dokuman dokuman = new Entities.Dokuman
            {
                Cari = SecilenCari,
                DovizKodu = Program.Tanimlar["DovizKodu"],
                Kur = double.Parse(Program.Tanimlar["DovizKuru"]),
                DepoKodu = string.IsNullOrEmpty((string)cmbDepo.SelectedItem) ? "" : (string)cmbDepo.SelectedItem,
                SubeKodu = string.IsNullOrEmpty((string)cmbSube.SelectedItem) ? "" : (string)cmbSube.SelectedItem,
                Tarih = tarihPicker.Value
            };
            // The order matters: header fields first, then the type-specific fields, then the
            // lines. Totals are computed last because they read dokuman.Kalemler.
            BaslikDoldur(dokuman);

            dokuman.Kalemler = new List<DokumanRow>();
            dokuman.Kalemler.AddRange(kalemler);

            DokumanTutarHesapla(dokuman);
            return dokuman;
        }

        /// <summary>
        /// Saves a new receipt or overwrites the one being edited. Returns false when the form is
        /// not complete (BosElemanlariKontrolEt). Data errors are rethrown to the caller.
        /// </summary>
        protected bool Save()
        {
            // Takes a snapshot of the grid's rows before validation. Both save paths use this same
            // list.
            var kalemler = bsDokumanRow.List.Cast<DokumanRow>().ToList();

            var errorMsg = BosElemanlariKontrolEt();
            if (!string.IsNullOrEmpty(errorMsg))
            {
                MessageBox.Show(errorMsg, "Hata", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            try
            {
                // Edit path. Customer, depot, branch and date are copied from the controls, but
                // the document's DovizKodu and Kur are not touched, unlike YeniDokuman.
                if (IsUpdate)
                {
                    _toUpdate.Cari = SecilenCari;
                    _toUpdate.DepoKodu = string.IsNullOrEmpty((string)cmbDepo.SelectedItem) ? "" : (string)cmbDepo.SelectedItem;
                    _toUpdate.SubeKodu = string.IsNullOrEmpty((string)cmbSube.SelectedItem) ? "" : (string)cmbSube.SelectedItem;
                    _toUpdate.Tarih = tarihPicker.Value;
                    BaslikDoldur(_toUpdate);
                    // Replaces the stored lines with the grid's current list, so additions, edits
                    // and deletions all go to DokumaniGuncelle together.
                    _toUpdate.Kalemler = new List<DokumanRow>();
                    _toUpdate.Kalemler.AddRange(kalemler);
                    DokumanTutarHesapla(_toUpdate);
                    DokumanDal.DokumaniGuncelle(_toUpdate);
                    Kaydedildi = true;
                }
                else
                {
                    DokumanDal.DokumaniKaydet(YeniDokuman(kalemler));
                    Kaydedildi = true;
                }
                return true;
            }
            catch
            {
                // Exceptions from here reach menuKaydet_Click, which passes them to
                // HandleException and still closes the form in its finally block.
                throw;
            }
        }

        /// <summary>
        /// Copies the entry boxes into _currentRow and prices it. Numbers are parsed in the current
        /// culture. An empty quantity throws with its own message, an empty or invalid price throws
        /// from double.Parse, and an empty discount counts as 0. For example, Fiyat 12.5 and Miktar
        /// 4 give Tutar 50 before FiyatHesapla runs.
        /// </summary>
        private void SelectedKalemHesapla()
        {
            if (string.IsNullOrEmpty(txtMiktar.Text))
            {
                throw new Exception("Miktar boş bırakılamaz.");
            }

            _currentRow.Fiyat = double.Parse(txtFiyat.Text);
            _currentRow.Miktar = double.Parse(txtMiktar.Text);
            _currentRow.IskontoYuzde = string.IsNullOrEmpty(txtIskonto.Text) ? 0 : Yuvarla(double.Parse(txtIskonto.Text));
            _currentRow.Tutar = _currentRow.Fiyat * _currentRow.Miktar;
            FiyatHesapla(_currentRow, BelgeKdvDahil);
        }

        /// <summary>
        /// Returns to add mode. BtnGuncelle_Click and BtnSil_Click choose what to do by comparing
        /// button text with "Kaydet" and "Vazgeç", so these texts and the ones in UpdateMode must
        /// stay equal to those strings. ResetBindings redraws any fields changed on the edited row.
        /// </summary>
        private void StandardMode()
        {
            btnGuncelle.Text = "Güncelle";
            btnGuncelle.BackColor = Color.RoyalBlue;
            btnGuncelle.ForeColor = Color.White;
            btnSil.Text = "Sil";
            btnEkle.Visible = true;
            txtBarkod.Enabled = true;
            bsDokumanRow.ResetBindings(false);
            ResetKalemDefaults();
            txtBarkod.Focus();
        }

        /// <summary>
        /// Adds one label and one text box per rate. Rows start at y 10 and are 30 px apart, with
        /// the box 100 px to the right of the label. The third currency (i = 2), for example, sits
        /// at y 70 with its box at x 102. Each box's Tag holds its Doviz, which DokumanDovizListesi
        /// reads back.
        /// </summary>
        private void TabKurDoldur()
        {
            Point labelStartPos = new Point(2, 10);
            int aradakiMesafe = 30;
            int elemanMesafe = 100;

            panel_DovizKur.Controls.Clear();
            for (int i = 0; i < _dovizler.Count; i++)
            {
                Doviz d = _dovizler[i];
                panel_DovizKur.Controls.Add(new Label
                {
                    Text = d.DovizKodu,
                    Location = new Point(labelStartPos.X, (labelStartPos.Y + (aradakiMesafe * i))),
                });

                // Kur is shown with the current culture's ToString, so the text matches the
                // separator that txt_KurKeyPress accepts and that Convert.ToDecimal parses.
                TextBox txt = new TextBox
                {
                    Text = d.Kur.ToString(),
                    Location = new Point(labelStartPos.X + elemanMesafe, (labelStartPos.Y + (aradakiMesafe * i))),
                    Tag = d
                };
                txt.KeyPress += new KeyPressEventHandler(txt_KurKeyPress);
                panel_DovizKur.Controls.Add(txt);
            }
        }

        private void tarihPicker_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Hides Add, so Enter in the quantity box goes to BtnGuncelle_Click instead. Disables the
        /// barcode box, so no new scan can replace _currentRow while a line is being edited.
        /// </summary>
        private void UpdateMode()
        {
            btnGuncelle.Text = "Kaydet";
            btnGuncelle.BackColor = Color.GreenYellow;
            btnGuncelle.ForeColor = Color.Black;
            btnSil.Text = "Vazgeç";
            btnEkle.Visible = false;
            txtBarkod.Enabled = false;
            txtMiktar.Focus();
        }

        void BtnEkle_Click(object sender, EventArgs e)
        {
            // In demo mode the slip is limited to three lines. The check runs before anything is
            // parsed.
            if (Program.IsDemo && bsDokumanRow.Count >= 3)
            {
                MessageBox.Show("Demo versiyonda sadece 3 kalem eklenebilir.!", "İşlem Başarısız", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Counts characters, separators included. "1234.56" has 7 characters and passes, while
            // "12345678" is refused.
            if (txtMiktar.Text.Length > 7)
            {
                MessageBox.Show("Miktar en fazla 7 haneli olabilir.", "İşlem Başarısız", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                SelectedKalemHesapla();
                // The line's depot and currency come from the line combos, with empty strings when
                // nothing is selected.
                _currentRow.DepoKodu = (cmbKalemDepo.SelectedItem == null) ? "" : cmbKalemDepo.SelectedItem.ToString();
                _currentRow.DovizKodu = (cmb_Doviz.SelectedItem == null) ? "" : cmb_Doviz.SelectedItem.ToString();

                var doviz = DokumanDovizListesi().FirstOrDefault(m => m.DovizKodu == _currentRow.DovizKodu);
                // The line's rate comes from the rate text boxes. A currency with no box gets rate
                // 1.
                _currentRow.Kur = (doviz == null) ? 1 : Convert.ToDouble(doviz.Kur);

                // Unless each scan is to be a new line, the quantity goes onto the line of the same
                // stock, colour and unit.
                var ayniKalem = AyniKalemdeYeniSatir ? null : bsDokumanRow.Cast<DokumanRow>().FirstOrDefault(m => m.StokId == _currentRow.StokId && m.RenkId == _currentRow.RenkId && m.Birim == _currentRow.Birim);
                if (ayniKalem == null)
                    YenidenBagla(gridFlexi, () => this.bsDokumanRow.Add(_currentRow));
                else
                {
                    ayniKalem.Miktar += _currentRow.Miktar;
                    // The merged line keeps its own Fiyat and discount, gains the new serials, and
                    // is repriced. A line with Fiyat 10 and Miktar 2 that receives 3 more ends
                    // with Miktar 5 and Tutar 50.
                    ayniKalem.SeriNoListe.AddRange(_currentRow.SeriNoListe);
                    ayniKalem.Tutar = ayniKalem.Fiyat * ayniKalem.Miktar;
                    FiyatHesapla(ayniKalem, BelgeKdvDahil);
                    bsDokumanRow.ResetBindings(false);
                }
                ResetKalemDefaults();
                btnEkle.Enabled = false;
                // After the line is stored, focus goes back to the barcode box, ready for the next
                // scan.
                this.SelectNextControl(tarihPicker, true, true, true, true);
                txtBarkod.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnEkle_KeyDown(object sender, KeyEventArgs e)
        {
            // Every key is marked handled, so only Enter has an effect on the button.
            e.Handled = true;

            if (e.KeyCode == Keys.Enter)
            {
                BtnEkle_Click(this, null);
            }
        }

        private void btnFiyatSec_Click(object sender, EventArgs e)
        {
            // The picker needs a line's stock and unit, so it does nothing before a scan or
            // search.
            if (_currentRow == null) return;

            using (FrmFiyatSec _FrmFiyatSec = new FrmFiyatSec(_currentRow.StokId, _currentRow.Barkod, _currentRow.Birim, AlisSatis.ToString(), BelgeKdvDahil, _currentRow.KdvOrani))
            {
                _FrmFiyatSec.ShowDialog();
                var secilenFiyat = _FrmFiyatSec.Fiyat;

                // A chosen price goes only into txtFiyat, and it takes effect when the line is
                // added or saved through SelectedKalemHesapla. Vade is written straight to the
                // row, and the currency combo follows the price's currency.
                if (secilenFiyat != null)
                {
                    txtFiyat.Text = secilenFiyat.Tutar.ToString();
                    _currentRow.Vade = secilenFiyat.Vade;
                    cmb_Doviz.SelectedItem = secilenFiyat.DovizKodu;
                }
            }
        }

        void BtnGuncelle_Click(object sender, EventArgs e)
        {
            try
            {
                if (btnGuncelle.Text != "Kaydet")
                {
                    // When the grid has no current row, only the mode switches, and the entry
                    // boxes keep their contents.
                    if (gridFlexi.CurrentRowIndex > -1)
                    {
                        _currentRow = (DokumanRow)bsDokumanRow[gridFlexi.CurrentRowIndex];
                        // For a serial-tracked line the quantity equals the serial count, so the
                        // quantity box is locked. If the dialog returns no list, the old serials
                        // and quantity stay.
                        if (_currentRow.SeriNoTakibi)
                        {
                            txtMiktar.ReadOnly = true;
                            using (FrmSeriNo _FrmSeriNo = new FrmSeriNo(_currentRow.SeriNoListe))
                            {
                                _FrmSeriNo.ShowDialog();
                                if (_FrmSeriNo.SeriNoList != null)
                                {
                                    _currentRow.Miktar = _FrmSeriNo.SeriNoList.Count;
                                    _currentRow.SeriNoListe = _FrmSeriNo.SeriNoList.ToList();
                                }
                            }
                        }

                        txtMiktar.Text = _currentRow.Miktar.ToString();
                        txtFiyat.Text = _currentRow.Fiyat.ToString();
                        txtIskonto.Text = _currentRow.IskontoYuzde.ToString();
                        cmbKalemDepo.SelectedItem = _currentRow.DepoKodu;
                        cmb_Doviz.SelectedItem = _currentRow.DovizKodu;
                    }
                    UpdateMode();
                }
                else
                {
                    // The row stays in bsDokumanRow the whole time. Only its fields change, and
                    // StandardMode resets the bindings so the grid redraws it. A row moved to
                    // another currency takes that currency's rate, as a new row does.
                    if (_currentRow.DovizKodu != (string)cmb_Doviz.SelectedItem)
                    {
                        var doviz = DokumanDovizListesi().FirstOrDefault(m => m.DovizKodu == (string)cmb_Doviz.SelectedItem);
                        _currentRow.Kur = (doviz == null) ? 1 : Convert.ToDouble(doviz.Kur);
                    }
                    // Written before SelectedKalemHesapla, so the currency and rate are set on the
                    // row even if parsing then throws.
                    _currentRow.DovizKodu = (string)cmb_Doviz.SelectedItem;
                    SelectedKalemHesapla();
                    _currentRow.DepoKodu = (cmbKalemDepo.SelectedItem == null) ? "" : cmbKalemDepo.SelectedItem.ToString();
                    StandardMode();
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        void BtnSil_Click(object sender, EventArgs e)
        {
            try
            {
                if (btnSil.Text != "Vazgeç")
                {
                    // The row comes from the grid's current index. The confirmation defaults to
                    // No, and the index is captured before the removal runs.
                    DokumanRow kalem = (DokumanRow)bsDokumanRow[gridFlexi.CurrentRowIndex];
                    var response = MessageBox.Show("Seçili kalem Sıra : " + (gridFlexi.CurrentRowIndex + 1) + " ( " + kalem.StokCinsi + " ) silinecektir. Devam etmek istiyor musunuz?", "Dikkat!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                    int i = gridFlexi.CurrentRowIndex;
                    if (response == DialogResult.Yes)
                        YenidenBagla(gridFlexi, () => bsDokumanRow.RemoveAt(i));
                }
                else
                {
                    // Cancelling resets only the entry boxes. Serial changes made when update mode
                    // was entered have already been written to the row, and they stay.
                    StandardMode();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btn_CariTemizle_Click(object sender, EventArgs e)
        {
            // With no customer, later scans fall back to the user's sales price code and to the
            // row's own discount.
            SecilenCari = null;
            txtCari.Text = null;
        }

        private void btn_DovizKaydet_Click(object sender, EventArgs e)
        {
            try
            {
                // Reads the boxes before anything is stored, so a bad rate text aborts the whole
                // save. Each line's Kur is then reset from the new rates, with 1 for unknown
                // codes. FiyatHesapla does not read Kur, so the new rate takes effect in the
                // totals that multiply by Kur.
                var yeniDoviz = DokumanDovizListesi();
                LocalDal.DovizListesiGuncelle(yeniDoviz);
                _dovizler.Clear();
                _dovizler.AddRange(yeniDoviz);
                foreach (DokumanRow kalem in bsDokumanRow)
                {
                    var doviz = _dovizler.FirstOrDefault(m => m.DovizKodu == kalem.DovizKodu);
                    kalem.Kur = Convert.ToDouble(doviz == null ? 1m : doviz.Kur);
                    FiyatHesapla(kalem, BelgeKdvDahil);
                }

                MessageBox.Show("İşlem başarılı.");
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        private void btn_StokBul_Click(object sender, EventArgs e)
        {
            try
            {
                using (FrmStokBul _FrmStokBul = new FrmStokBul(true))
                {
                    _FrmStokBul.ShowDialog();
                    Cursor.Current = Cursors.WaitCursor;

                    Stok secilenStok = _FrmStokBul.SecilenStok;
                    if (secilenStok != null)
                    {
                        string fKodu = string.Empty;

                        // The price code is chosen in this order: the customer's own code, then
                        // for sales the user's sales code, then empty. A purchase form with no
                        // customer code gets an empty code.
                        if (SecilenCari == null || string.IsNullOrEmpty(SecilenCari.StokFiyatKodu))
                        {
                            if (AlisSatis == 'S' && !string.IsNullOrEmpty(Program.Kullanici.StokSatisFiyatKodu))
                            {
                                fKodu = Program.Kullanici.StokSatisFiyatKodu;
                            }
                        }
                        else
                        {
                            fKodu = SecilenCari.StokFiyatKodu;
                        }

                        // A missing customer passes 0 as the exemption.
                        _currentRow = DokumanDal.IddenSatirOlustur(secilenStok.Id, AlisSatis, fKodu, SecilenCari == null ? 0 : SecilenCari.Muafiyet, BelgeKdvDahil);
                        if (_currentRow.SeriNoTakibi)
                        {
                            using (FrmSeriNo _FrmSeriNo = new FrmSeriNo(_currentRow))
                            {
                                // The serial dialog receives every serial already on the slip. An
                                // empty or cancelled selection abandons the line.
                                _FrmSeriNo.MevcutSeriNolar = bsDokumanRow.List.Cast<DokumanRow>().SelectMany(m => m.SeriNoListe).ToList();
                                _FrmSeriNo.ShowDialog();
                                if (_FrmSeriNo.SeriNoList == null || _FrmSeriNo.SeriNoList.Count == 0)
                                {
                                    ResetKalemDefaults();
                                    return;
                                }

                                txtMiktar.ReadOnly = true;
                                _currentRow.Miktar = _FrmSeriNo.SeriNoList.Count;
                                _currentRow.SeriNoListe = _FrmSeriNo.SeriNoList.ToList();
                            }
                        }

                        txtBarkod.Text = _currentRow.Barkod;
                        textBox1.Text = _currentRow.StokCinsi;
                        txtFiyat.Text = _currentRow.Fiyat.ToString();
                        txtIskonto.Text = _currentRow.IskontoYuzde.ToString();
                        // A positive customer discount replaces the discount the row came with.
                        if (SecilenCari != null && SecilenCari.Iskonto > 0)
                            txtIskonto.Text = SecilenCari.Iskonto.ToString();

                        // When the row's currency has no rate, the combo moves to a "TL" or "TRL"
                        // entry if one exists. Otherwise the combo keeps its current selection.
                        if (_dovizler.Any(m => m.DovizKodu == _currentRow.DovizKodu))
                        {
                            cmb_Doviz.SelectedItem = _currentRow.DovizKodu;
                        }
                        else
                        {
                            var doviz = _dovizler.FirstOrDefault(m => m.DovizKodu == "TL" || m.DovizKodu == "TRL");
                            if (doviz != null)
                                cmb_Doviz.SelectedItem = doviz.DovizKodu;
                        }

                        // A stock search always fills in the row's quantity, while a barcode scan
                        // does so only for some prefixes or for serial-tracked lines.
                        txtMiktar.Text = _currentRow.Miktar.ToString();
                        btnEkle.Enabled = true;
                        txtMiktar.Focus();
                    }
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                Refresh();
            }
        }

        private void btn_TcmbKurGetir_Click(object sender, EventArgs e)
        {
            try
            {
                // The feed uses '.' as its decimal separator in any culture, so parsing uses this
                // format and not the current one.
                var ci = new NumberFormatInfo { NumberDecimalSeparator = "." };

                var request = WebRequest.Create("http://www.tcmb.gov.tr/kurlar/today.xml");
                string xmlStr;
                using (var response = request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    xmlStr = reader.ReadToEnd();
                }

                var xdoc = XDocument.Parse(xmlStr);
                foreach (var doviz in _dovizler)
                {
                    try
                    {
                        // A currency is matched by the CurrencyCode attribute and its
                        // BanknoteSelling value is taken. Codes absent from the feed keep their
                        // rate. A malformed entry throws a message naming the code and stops the
                        // loop, so rates already read stay changed in _dovizler while the text
                        // boxes are not rebuilt.
                        var item = xdoc.Descendants("Currency").FirstOrDefault(m => m.Attribute("CurrencyCode").Value == doviz.DovizKodu);
                        if (item != null)
                        {
                            doviz.Kur = Convert.ToDecimal(item.Element("BanknoteSelling").Value, ci);
                        }
                    }
                    catch
                    {
                        throw new Exception(doviz.DovizKodu + " kodlu döviz bilgisi bulunamadı veya okunamadı.");
                    }
                }
                // The fetched rates are only in memory and in the text boxes. They are stored, and
                // applied to the lines, only by btn_DovizKaydet_Click.
                TabKurDoldur();
                MessageBox.Show("Değişikliklerin etkili olması için lütfen Kaydet tuşuna basınız.");
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        void cariSecBtn_Click(object sender, System.EventArgs e)
        {
            // Cari seç
            using (FrmCariSec _FrmCariSec = new FrmCariSec())
            {
                _FrmCariSec.ShowDialog();
                // The dialog's result replaces the current customer, but the text box is updated
                // only when that result is not null.
                SecilenCari = _FrmCariSec.SecilenCari;
            }

            if (SecilenCari != null)
            {
                txtCari.Text = SecilenCari.Unvan;
                cmbSube.Focus();
            }
        }

        void cmbDepo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the header depot moves the line depot combo to the same value.
            cmbKalemDepo.SelectedItem = cmbDepo.SelectedItem;
        }

        void cmbSube_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Replaces the header depot list with the depots of the chosen branch.
                cmbDepo.DataSource = LocalDal.DepoGetirBySubeKodu((string)cmbSube.SelectedItem, true);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                Refresh();
            }
        }

        void cmb_DovizToplam_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each line is converted to the base currency through its Kur, summed, then divided by
            // the chosen currency's rate from _dovizler. For example, 10 USD at 30 plus 150 TL at
            // 1 gives 450, which at an EUR rate of 45 shows as 10.00 EUR. A zero rate throws, and
            // HandleException reports it.
            var kalemler = bsDokumanRow.List.Cast<DokumanRow>();
            try
            {
                string val = (string)cmb_DovizToplam.SelectedItem;

                var dovizKodlari = kalemler.GroupBy(m => m.DovizKodu).Select(m => m.Key).ToList();
                decimal genelAraToplam = 0;
                decimal genelGenelToplam = 0;
                for (int i = 0; i < dovizKodlari.Count(); i++)
                {
                    var doviz = dovizKodlari[i];
                    genelAraToplam += Convert.ToDecimal(kalemler.Where(m => m.DovizKodu == doviz).Sum(m => m.AraTop * m.Kur));
                    genelGenelToplam += Convert.ToDecimal(kalemler.Where(m => m.DovizKodu == doviz).Sum(m => m.GenelToplam * m.Kur));
                }

                var secilenKur = _dovizler.FirstOrDefault(m => m.DovizKodu == val);
                if (secilenKur == null)
                {
                    throw new Exception("Seçilen döviz koduna ait kur bilgisi bulunamadı.");
                }
                lbl_AraToplamDoviz.Text = (genelAraToplam / secilenKur.Kur).ToString("F2") + " " + secilenKur.DovizKodu;
                lbl_GenelToplamDoviz.Text = (genelGenelToplam / secilenKur.Kur).ToString("F2") + " " + secilenKur.DovizKodu;
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        void FrmSatisFisi_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Asks only when nothing has been saved and the close did not come from the Vazgeç
            // menu. The default answer is No.
            if (!Kaydedildi && !CloseOverride)
            {
                var q = MessageBox.Show(BelgeAdi + " kaydedilmedi. Çıkmak istediğinize emin misiniz?", "Kaydedilmedi?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                // Yes lets the closing already in progress go on.
                if (q != DialogResult.Yes)
                {
                    e.Cancel = true;
                }
            }
        }

        void FrmSatisFisi_Load(object sender, EventArgs e)
        {
            // Both currency combos are filled from the stored rate list, each with its own list of
            // codes.
            cmb_Doviz.DataSource = LocalDal.DovizListesi().Select(m => m.DovizKodu).ToList();
            cmb_DovizToplam.DataSource = LocalDal.DovizListesi().Select(m => m.DovizKodu).ToList();
            cmbSube.DataSource = LocalDal.SubeKoduListesi();
            // Both depot combos start with the full depot list. A later branch change replaces
            // only the header depot list.
            cmbKalemDepo.DataSource = cmbDepo.DataSource = LocalDal.DepoKoduListesi(null);
            // A new slip preselects the user's branch and depot if they are in the lists. An
            // edited slip restores the document's branch, depot, customer, date and slip type
            // instead.
            if (!IsUpdate)
            {
                if (cmbSube.Items.Contains(Program.Kullanici.Sube)) cmbSube.SelectedItem = Program.Kullanici.Sube;
                if (cmbDepo.Items.Contains(Program.Kullanici.Depo)) cmbDepo.SelectedItem = Program.Kullanici.Depo;
            }

            else
            {
                if (cmbSube.Items.Contains(_toUpdate.SubeKodu)) cmbSube.SelectedItem = _toUpdate.SubeKodu;
                if (cmbDepo.Items.Contains(_toUpdate.DepoKodu)) cmbDepo.SelectedItem = _toUpdate.DepoKodu;

                SecilenCari = _toUpdate.Cari;
                txtCari.Text = _toUpdate.Cari == null ? "" : _toUpdate.Cari.Unvan;
                tarihPicker.Value = _toUpdate.Tarih;
                cmb_FisTipi.SelectedItem = _toUpdate.SatisFisiTip;
            }
            Refresh();
        }

        private void gridFlexi_CurrentCellChanged(object sender, EventArgs e)
        {
            // Selects the whole row whenever the current cell moves, which makes the row that
            // Update and Delete act on visible.
            gridFlexi.Select(gridFlexi.CurrentRowIndex);
        }

        void menuCikis_Click(object sender, System.EventArgs e)
        {
            // Skips the unsaved-changes prompt in FrmSatisFisi_Closing.
            CloseOverride = true;
            this.Close();
        }

        protected bool CariRiskKontrol()
        {
            // Checked only when a customer is selected. Returning false tells the caller not to
            // save.
            if (SecilenCari != null && !DrarizaDal.CariRiskLimitKontrol(SecilenCari))
            {
                var r = MessageBox.Show("Cari risk limiti aşılmış durumda. Satışa devam etmek istediğinize emin misiniz?", "Uyarı", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if(r == DialogResult.Yes)
                    return true;

                return false;
            }
            return true;
        }

        protected virtual void menuKaydet_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Declining here still ends in the finally block below, which closes the form on
                // every path, including a refused or failed save. If nothing was saved, the
                // closing prompt then appears.
                if (!CariRiskKontrol())
                {
                    return;
                }

                if (Save())
                {
                    var x = MessageBox.Show("Bu satış fişini hemen göndermek ister misiniz?", "Uyarı", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                    if (x == DialogResult.Yes)
                    {
                        // mySql serverına bağlıyız
                        try
                        {
                            // A connection probe. Any failure is replaced with one fixed message.
                            DrarizaDal.ServerTime();
                        }
                        catch
                        {
                            throw new Exception("MySql bağlantısı kurulamadı");
                        }

                        // The document to send is the one edited, or else the last unsent sales
                        // receipt: ids only grow, so the one just saved comes last in this list.
                        var dokumanlar = DokumanDal.TumGonderilmemisDokumanlariGetir(TerminalRenkBeden.Helpers.DokumanTipiListeleme.SadeceSatisFisi);
                        var dokuman = dokumanlar.Last(m => !IsUpdate || m.Id == _toUpdate.Id);
                        // dokumanin kalemlerini çekiyoruz
                        dokuman.Kalemler = DokumanDal.KalemleriGetir(dokuman.Id).ToList();
                        // A non-empty result is treated as an error message and rethrown.
                        var sonuc = ExportDal.SatisFisiGonder(dokuman);

                        if (!string.IsNullOrEmpty(sonuc))
                        {
                            throw new Exception(sonuc);
                        }

                        // Runs only after a successful send.
                        DeleteDal.ClearDokumanlar();
                    }
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            finally
            {
                Close();
            }
        }

        void menuYeniStok_Click(object sender, System.EventArgs e)
        {
            // Opens the new-stock form with whatever barcode is currently typed.
            using (FrmStokAc _FrmStokAc = new FrmStokAc(txtBarkod.Text))
            {
                _FrmStokAc.ShowDialog();
            }
        }

        private void tabFlexi_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the totals tab rebuilds anything. Its labels list sums per line currency
            // without conversion, in five blocks, each with one 30 px row per currency. With two
            // currencies the block headers sit at y 10, 70, 130, 190 and 250, and the values sit
            // at x 102.
            var kalemler = bsDokumanRow.List.Cast<DokumanRow>().ToList();
            Point labelStartPos = new Point(2, 10);
            int aradakiMesafe = 30;
            int elemanMesafe = 100;

            Point labelTutarStartPos = labelStartPos;
            Point labelIskontoTutarStartPos = labelStartPos;
            Point labelAraTopStartPos = labelStartPos;
            Point labelToplamKdvStartPos = labelStartPos;
            Point labelGenelToplamStartPos = labelStartPos;

            if (tabFlexi.SelectedIndex == tabFlexi.TabPages.IndexOf(tab_Toplam))
            {
                panel_Toplam.Controls.Clear();

                var dovizKodlari = kalemler.GroupBy(m => m.DovizKodu).Select(m => m.Key).ToList();
                int aradakiDovizSayisi = dovizKodlari.Count;
                labelIskontoTutarStartPos.Y += aradakiDovizSayisi * aradakiMesafe;
                labelAraTopStartPos.Y = labelIskontoTutarStartPos.Y + (aradakiDovizSayisi * aradakiMesafe);
                labelToplamKdvStartPos.Y = labelAraTopStartPos.Y + (aradakiDovizSayisi * aradakiMesafe);
                labelGenelToplamStartPos.Y = labelToplamKdvStartPos.Y + (aradakiDovizSayisi * aradakiMesafe);

                panel_Toplam.Controls.Add(new Label
                {
                    Text = "Tutar",
                    Location = labelTutarStartPos,
                    Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8f, FontStyle.Bold)
                });

                panel_Toplam.Controls.Add(new Label
                {
                    Text = "İsk. Tutar",
                    Location = labelIskontoTutarStartPos,
                    Font = new Font(FontFamily.GenericSansSerif, 8f, FontStyle.Bold)
                });

                panel_Toplam.Controls.Add(new Label
                {
                    Text = "Ara Toplam",
                    Location = labelAraTopStartPos,
                    Font = new Font(FontFamily.GenericSansSerif, 8f, FontStyle.Bold)
                });

                panel_Toplam.Controls.Add(new Label
                {
                    Text = "Toplam Kdv",
                    Location = labelToplamKdvStartPos,
                    Font = new Font(FontFamily.GenericSansSerif, 8f, FontStyle.Bold)
                });

                panel_Toplam.Controls.Add(new Label
                {
                    Text = "Genel Toplam",
                    Location = labelGenelToplamStartPos,
                    Font = new Font(FontFamily.GenericSansSerif, 8f, FontStyle.Bold)
                });

                for (int i = 0; i < aradakiDovizSayisi; i++)
                {
                    string doviz = dovizKodlari[i];
                    var tutarAll = kalemler.Where(m => m.DovizKodu == doviz).Sum(m => m.Tutar);
                    var iskontoTutar = kalemler.Where(m => m.DovizKodu == doviz).Sum(m => m.IskontoTutar);
                    var araToplam = kalemler.Where(m => m.DovizKodu == doviz).Sum(m => m.AraTop);
                    var kdvTutar = kalemler.Where(m => m.DovizKodu == doviz).Sum(m => m.KdvTutar);
                    var genelToplam = kalemler.Where(m => m.DovizKodu == doviz).Sum(m => m.GenelToplam);

                    panel_Toplam.Controls.Add(new Label
                    {
                        Text = tutarAll.ToString("F2") + " " + doviz,
                        Location = new Point(labelTutarStartPos.X + elemanMesafe, (labelTutarStartPos.Y + (aradakiMesafe * i))),
                    });

                    panel_Toplam.Controls.Add(new Label
                    {
                        Text = iskontoTutar.ToString("F2") + " " + doviz,
                        Location = new Point(labelIskontoTutarStartPos.X + elemanMesafe, (labelIskontoTutarStartPos.Y + (aradakiMesafe * i))),
                    });

                    panel_Toplam.Controls.Add(new Label
                    {
                        Text = araToplam.ToString("F2") + " " + doviz,
                        Location = new Point(labelAraTopStartPos.X + elemanMesafe, (labelAraTopStartPos.Y + (aradakiMesafe * i))),
                    });

                    panel_Toplam.Controls.Add(new Label
                    {
                        Text = kdvTutar.ToString("F2") + " " + doviz,
                        Location = new Point(labelToplamKdvStartPos.X + elemanMesafe, (labelToplamKdvStartPos.Y + (aradakiMesafe * i))),
                    });

                    panel_Toplam.Controls.Add(new Label
                    {
                        Text = genelToplam.ToString("F2") + " " + doviz,
                        Location = new Point(labelGenelToplamStartPos.X + elemanMesafe, (labelGenelToplamStartPos.Y + (aradakiMesafe * i))),
                    });
                }

                panel_Toplam.Refresh();

                // Also refreshes the chosen-currency totals, so they match the lines as they are
                // now.
                cmb_DovizToplam_SelectedIndexChanged(null, null);
            }
        }

        private void txtBarkod_GotFocus(object sender, EventArgs e)
        {
            txtBarkod.SelectAllText();
        }

        private void txtBarkod_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Every key other than Enter is ignored here.
            if (e.KeyChar == (char)Keys.Enter)
            {
                if (string.IsNullOrEmpty(txtBarkod.Text))
                {
                    MessageBox.Show("Barkod boş bırakılamaz!", "İşlem Başarısız", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    string fKodu = string.Empty;

                    if (SecilenCari == null || string.IsNullOrEmpty(SecilenCari.StokFiyatKodu))
                    {
                        if (AlisSatis == 'S' && !string.IsNullOrEmpty(Program.Kullanici.StokSatisFiyatKodu))
                        {
                            fKodu = Program.Kullanici.StokSatisFiyatKodu;
                        }
                    }
                    else
                    {
                        fKodu = SecilenCari.StokFiyatKodu;
                    }

                    // A null row means the barcode matched no stock. The user can open the
                    // new-stock form, but no line is created either way.
                    _currentRow = DokumanDal.BarkoddanSatirOlustur(txtBarkod.Text, AlisSatis, fKodu, SecilenCari == null ? 0 : SecilenCari.Muafiyet, BelgeKdvDahil);
                    if (_currentRow == null)
                    {
                        var dr = MessageBox.Show("Bu barkoda ait stok yok. Yeni stok açmak ister misiniz?", "İşlem Başarısız", MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                        if (dr == DialogResult.Yes)
                        {
                            using (FrmStokAc _FrmStokAc = new FrmStokAc(txtBarkod.Text))
                            {
                                _FrmStokAc.ShowDialog();
                            }
                        }
                        return;
                    }

                    if (_currentRow.SeriNoTakibi)
                    {
                        using (FrmSeriNo _FrmSeriNo = new FrmSeriNo(_currentRow))
                        {
                            _FrmSeriNo.MevcutSeriNolar = bsDokumanRow.List.Cast<DokumanRow>().SelectMany(m => m.SeriNoListe).ToList();
                            _FrmSeriNo.ShowDialog();
                            if (_FrmSeriNo.SeriNoList == null || _FrmSeriNo.SeriNoList.Count == 0)
                            {
                                ResetKalemDefaults();
                                return;
                            }

                            txtMiktar.ReadOnly = true;
                            _currentRow.Miktar = _FrmSeriNo.SeriNoList.Count;
                            _currentRow.SeriNoListe = _FrmSeriNo.SeriNoList.ToList();
                            txtMiktar.Text = _currentRow.Miktar.ToString();
                        }
                    }

                    textBox1.Text = _currentRow.StokCinsi;
                    txtFiyat.Text = _currentRow.Fiyat.ToString();
                    txtIskonto.Text = _currentRow.IskontoYuzde.ToString();
                    if (SecilenCari != null && SecilenCari.Iskonto > 0)
                        txtIskonto.Text = SecilenCari.Iskonto.ToString();

                    if (_dovizler.Any(m => m.DovizKodu == _currentRow.DovizKodu))
                    {
                        cmb_Doviz.SelectedItem = _currentRow.DovizKodu;
                    }
                    else
                    {
                        var doviz = _dovizler.FirstOrDefault(m => m.DovizKodu == "TL" || m.DovizKodu == "TRL");
                        if (doviz != null)
                            cmb_Doviz.SelectedItem = doviz.DovizKodu;
                    }

                    // Only barcodes starting with 27, 28 or 29 get the quantity of the row built
                    // from the barcode. For other barcodes the quantity box keeps its text.
                    if (txtBarkod.Text.StartsWith("27", StringComparison.CurrentCulture) || txtBarkod.Text.StartsWith("28", StringComparison.CurrentCulture) || txtBarkod.Text.StartsWith("29", StringComparison.CurrentCulture))
                    {
                        txtMiktar.Text = _currentRow.Miktar.ToString();
                    }

                    btnEkle.Enabled = true;
                    txtMiktar.Focus();
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                    Refresh();
                }
            }
            else
                return;
        }

        void txtCari_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // The customer box is read-only, so Enter is the keyboard route to the customer
            // picker.
            if (e.KeyCode == Keys.Enter) cariSecBtn_Click(this, null);
        }

        void txtFiyat_GotFocus(object sender, EventArgs e)
        {
            txtFiyat.SelectAllText();
        }

        void txtFiyat_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Price, then discount, then quantity. Enter in the quantity box finishes the line.
            FocusCtrlOnTabOrEnter(txtIskonto, e);
        }

        void txtIskonto_GotFocus(object sender, EventArgs e)
        {
            txtIskonto.SelectAllText();
        }

        void txtIskonto_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            FocusCtrlOnTabOrEnter(txtMiktar, e);
        }

        void txtMiktar_GotFocus(object sender, EventArgs e)
        {
            txtMiktar.SelectAllText();
        }

        void txtMiktar_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) return;

            // btnEkle.Visible is the mode flag: visible means add mode, and hidden means update
            // mode, as set by StandardMode and UpdateMode.
            if (btnEkle.Visible)
                BtnEkle_Click(this, null);
            else
                BtnGuncelle_Click(this, null);
        }

        void txtMiktar_TextChanged(object sender, EventArgs e)
        {
        }

        private void txt_KurKeyPress(object sender, KeyPressEventArgs e)
        {
            // Accepts only digits, control keys and the culture's decimal separator, so a minus
            // sign or a group separator cannot be typed into a rate.
            if (e.KeyChar != _decimalSeperator[0] && !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void btnGridGorunum_Click(object sender, System.EventArgs e)
        {

            try
            {
                // Opens the grid view settings, then loads the saved settings back into the grid.
                GridGorunumAyarla(this, gridFlexi);
                GridGorunumAyarlariniYukle();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }
    }
}
