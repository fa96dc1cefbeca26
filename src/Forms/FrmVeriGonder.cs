/*
 * Runs a two-stage upload of unsent records when the button is clicked. DokumanlariOlustur loads
 * all unsent documents, eksik records and depot transfer slips, with their line items, into the
 * three lists. DokumanlariGonder then walks those lists and hands each record to the matching
 * ExportDal call, counting successes and failures. Each stage is started through ThreadStart while
 * the click handler loops on the UI thread until the stage sets Finished, redrawing the progress
 * text every 300 ms. The shared Error flag decides whether the later stage runs, and it is cleared
 * at the end of each click.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using TerminalRenkBeden.Entities;
using TerminalRenkBeden.Helpers;

namespace TerminalRenkBeden.Forms
{
    public partial class FrmVeriGonder : FrmBase
    {
        /// <summary>
        /// These lists are assigned only by DokumanlariOlustur and are read by DokumanlariGonder,
        /// so sending must follow a successful load in the same click.
        /// </summary>
        private List<Dokuman> _dokumanlar;
        private List<Eksik> _eksikler;
        private List<DepoTransferFisi> _depofisleri;

        /// <summary>
        /// Both flags are read from ExportDal at the start of each send run and passed to every
        /// FaturaGonder or IrsaliyeGonder call in that run.
        /// </summary>
        private bool _faturaNoKullaniciBazinda = false;
        private bool _irsaliyeNoKullaniciBazinda = false;

        /// <summary>
        /// The worker stage writes these counts and the click handler's polling loop reads them to
        /// show live progress.
        /// </summary>
        private int _totalCount;
        private int _sendCount;
        private int _errorCount;

        public FrmVeriGonder()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Every ExportDal call returns null on success or an error text on failure. Each error
        /// text is appended to hatalimesajlar exactly as returned, with no separator added, and
        /// counted in _errorCount.
        /// </summary>
        void DokumanlariGonder()
        {
            try
            {
                _faturaNoKullaniciBazinda = ExportDal.EvrakNoKullaniciBazindaMi();
                _irsaliyeNoKullaniciBazinda = ExportDal.IrsaliyeNoKullaniciBazindaMi();

                _sendCount = 0;
                _errorCount = 0;
                string hatalimesajlar = "";

                foreach (Dokuman dokuman in _dokumanlar)
                {
                    string error;
                    switch (dokuman.Tip)
                    {
                        // A Tip that matches none of the cases is neither sent nor counted, so
                        // _sendCount plus _errorCount can end below _totalCount.
                        case "SIF":
                        case "AIF":
                        case "SF":
                        case "AF":
                            error = ExportDal.FaturaGonder(dokuman, _faturaNoKullaniciBazinda);

                            if (error == null) { _sendCount++; }
                            // hata var...
                            else
                            {
                                hatalimesajlar += error;
                                _errorCount++;
                            }
                            break;

                        case "SII":
                        case "AII":
                        case "SI":
                        case "AI":
                            error = ExportDal.IrsaliyeGonder(dokuman, _irsaliyeNoKullaniciBazinda);

                            // hata var..
                            if (error != null)
                            {
                                hatalimesajlar += error;
                                _errorCount++;
                            }
                            else
                            {
                                _sendCount++;
                            }

                            break;
                        case "SATISFISI":
                            error = ExportDal.SatisFisiGonder(dokuman);
                            if (error == null)
                            {
                                _sendCount++;
                            }
                            else
                            {
                                hatalimesajlar += error;
                                _errorCount++;
                            }
                            break;
                    }

                }
                foreach (Eksik eksik in _eksikler)
                {
                    string error = ExportDal.EksikGonder(eksik);
                    if (error == null) { _sendCount++; }
                    else
                    {
                        hatalimesajlar += error;
                        _errorCount++;
                    }
                }
                foreach (DepoTransferFisi depoFisi in _depofisleri)
                {
                    string error = ExportDal.DepoFisiGonder(depoFisi);
                    if (error == null) { _sendCount++; }
                    else
                    {
                        hatalimesajlar += error;
                        _errorCount++;
                    }


                }

                // One failed record does not stop the rest. Once every record has been tried, all
                // collected messages are shown together in a single box.
                if (_errorCount > 0)
                {
                    Error = true;
                    MessageBox.Show(hatalimesajlar, "Hatalar", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }

            }
            catch (Exception ex)
            {
                // An exception skips every record still left. The counters keep the values they
                // had reached.
                Error = true;
                HandleException(ex);
            }
            finally
            {
                // Setting Finished here in finally is what ends the click handler's wait loop,
                // whether the stage succeeded or threw.
                Finished = true;
                WorkerThread.Abort();
            }
        }

        /// <summary>
        /// Calls ExportDal.YeniStoklariJBIdaAc first and then fetches the three unsent collections.
        /// It then fills each record's Kalemler with a separate query per record.
        /// </summary>
        void DokumanlariOlustur()
        {
            try
            {
                ExportDal.YeniStoklariJBIdaAc();
                _totalCount = 0;
                _eksikler = EksikDal.TumGonderilmemisEksikleriGetir().ToList();
                _dokumanlar = DokumanDal.TumGonderilmemisDokumanlariGetir(DokumanTipiListeleme.Tumu).ToList();
                _depofisleri = DepoFisiDal.TumGonderilmemisDepoFisleriniGetir().ToList();
                foreach (Dokuman dokuman in _dokumanlar)
                {
                    dokuman.Kalemler = DokumanDal.KalemleriGetir(dokuman.Id).ToList();
                }
                foreach (Eksik eksik in _eksikler)
                {
                    eksik.Kalemler = EksikDal.KalemleriGetir(eksik.Id).ToList();
                }
                foreach (DepoTransferFisi fis in _depofisleri)
                {
                    fis.Kalemler = DepoFisiDal.KalemleriGetir(fis.Id).ToList();
                }
                // For example, 3 documents, 2 eksik records and 1 depot slip give a _totalCount of
                // 6. If any fetch throws, _totalCount stays at the 0 set above.
                _totalCount = (_dokumanlar.Count + _eksikler.Count + _depofisleri.Count);
            }
            catch (Exception ex)
            {
                Error = true;
                HandleException(ex);
            }
            finally
            {
                Finished = true;
                WorkerThread.Abort();
            }
        }

        /// <summary>
        /// Runs the load stage and then the send stage, blocking the UI thread in a polling loop on
        /// Finished for each one. The button stays disabled until both stages are done.
        /// </summary>
        private void btnVeriGonder_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            btnVeriGonder.Enabled = false;

            label1.Visible = false;
            label2.Visible = false;
            label3.Visible = false;
            chckOlusturma.Visible = false;
            chckGonderme.Visible = false;

            if (!Error)
            {
                // Finished must be cleared before the stage starts, or the loop below would exit
                // at once.
                Finished = false;
                ThreadStart(() => { DokumanlariOlustur(); });
                chckOlusturma.Visible = true;

                // Each pass cycles through one to three dots in 300 ms steps. Finished is checked
                // only between full passes, so the loop can run up to about 900 ms after the stage
                // ends.
                while (!Finished)
                {
                    UpdateControlText(chckOlusturma, "Dökümanlar Oluşturuluyor.");
                    Thread.Sleep(300);
                    UpdateControlText(chckOlusturma, "Dökümanlar Oluşturuluyor..");
                    Thread.Sleep(300);
                    UpdateControlText(chckOlusturma, "Dökümanlar Oluşturuluyor...");
                    Thread.Sleep(300);
                }
                chckOlusturma.Checked = true;
                UpdateControlText(chckOlusturma, _totalCount.ToString() + " döküman oluşturuldu...");
            }


            // DokumanlariOlustur sets Error when it throws, so a failed load skips sending
            // entirely.
            if (!Error)
            {
                Finished = false;
                ThreadStart(() => { DokumanlariGonder(); });
                label1.Visible = true;
                label2.Visible = true;
                label3.Visible = true;
                chckGonderme.Visible = true;

                // The counters are redrawn at every step, so the totals climb on screen while
                // records are being sent.
                while (!Finished)
                {
                    UpdateControlText(chckGonderme, "Dökümanlar Gönderiliyor.");
                    UpdateControlText(label1, "Toplam : " + _totalCount + " döküman");
                    UpdateControlText(label2, _sendCount + " gönderildi.");
                    UpdateControlText(label3, _errorCount + " hata oluştu.");
                    Thread.Sleep(300);

                    UpdateControlText(chckGonderme, "Dökümanlar Gönderiliyor..");
                    UpdateControlText(label1, "Toplam : " + _totalCount + " döküman");
                    UpdateControlText(label2, _sendCount + " gönderildi.");
                    UpdateControlText(label3, _errorCount + " hata oluştu.");
                    Thread.Sleep(300);

                    UpdateControlText(chckGonderme, "Dökümanlar Gönderiliyor...");
                    UpdateControlText(label1, "Toplam : " + _totalCount + " döküman");
                    UpdateControlText(label2, _sendCount + " gönderildi.");
                    UpdateControlText(label3, _errorCount + " hata oluştu.");
                    Thread.Sleep(300);
                }

                chckGonderme.Checked = true;
                UpdateControlText(chckGonderme, "Dökümanlar gönderildi.");
            }

            // The final counts are written once more because the loop may exit before drawing the
            // last increments. This also shows them when the stages were skipped.
            UpdateControlText(label1, "Toplam : " + _totalCount + " döküman");
            UpdateControlText(label2, _sendCount + " gönderildi.");
            UpdateControlText(label3, _errorCount + " hata oluştu.");
            btnVeriGonder.Enabled = true;
            Cursor.Current = Cursors.Default;

            // Clearing Error lets the next click run both stages again.
            Error = false;
        }

        private void menuVazgec_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
