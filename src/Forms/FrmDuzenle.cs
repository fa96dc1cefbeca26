/*
 * Shows one kind of record in a read-only grid and lets the user open or delete the selected one;
 * the kind comes from the IslemTipi string. The constructor that takes the kind calls LoadGrid,
 * which picks a loader: the loader fetches the list from its DAL, binds it to bsDokuman and
 * replaces the grid's table style, and LoadGrid then sets the window title. Opening a row, by
 * double-click or the Düzenle menu, shows that kind's editor as a modal dialog and then reloads
 * the whole list. Deleting removes the record through its DAL and then drops only that row from
 * the binding source. The kind strings "Dokuman", "Eksik", "DepoFisi" and "SatisFisi" are matched
 * separately in LoadGrid, DokumanSec and menuSil, so a new kind must be added to all three.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TerminalRenkBeden.Entities;
using TerminalRenkBeden.Helpers;

namespace TerminalRenkBeden.Forms
{
    public partial class FrmDuzenle : FrmBase
    {
        public FrmDuzenle()
        {
            // The parameterless path leaves IslemTipi null, so nothing is loaded and the grid
            // stays empty unless LoadGrid runs later.
            InitializeComponent();
        }

        public FrmDuzenle(string tip)
            : this()
        {
            // IslemTipi must be set before LoadGrid, because LoadGrid and every later switch
            // choose their branch from it.
            IslemTipi = tip;
            LoadGrid();
        }

        public string IslemTipi { get; set; }

        /// <summary>
        /// Opens the current row in the editor for IslemTipi, waits for that modal dialog to close,
        /// then reloads the list so the grid shows what the editor changed.
        /// </summary>
        private void DokumanSec()
        {
            // No current item means an empty list or no selection; there is nothing to open.
            if (bsDokuman.Current == null)
                return;

            Cursor.Current = Cursors.WaitCursor;

            switch (IslemTipi)
            {
                case "Dokuman":
                    Dokuman dokuman = (Dokuman)bsDokuman.Current;

                    // This test runs on the Tip value the loader already converted with
                    // TipDonustur(…, true).
                    if (dokuman.Tip == "SATISFISI")
                    {
                        using (FrmSatisFisi form = new FrmSatisFisi(dokuman))
                            form.ShowDialog();
                    }
                    else
                    {
                        // Converts Tip back with false before FrmFlexi gets the object; this
                        // changes the bound item, but LoadGrid below replaces the list anyway.
                        dokuman.Tip = Dokuman.TipDonustur(dokuman.Tip, false);
                        using (FrmFlexi form = new FrmFlexi(dokuman))
                            form.ShowDialog();
                    }

                    break;

                case "Eksik":
                    Eksik eksik = (Eksik)bsDokuman.Current;

                    using (FrmEksik form = new FrmEksik(eksik))
                        form.ShowDialog();

                    break;

                case "DepoFisi":
                    // Each cast must match the list type that the loader for the same IslemTipi
                    // bound, or it throws.
                    DepoTransferFisi fis = (DepoTransferFisi)bsDokuman.Current;

                    using (FrmDepoTransferi form = new FrmDepoTransferi(fis))
                        form.ShowDialog();

                    break;
                case "SatisFisi":
                    Dokuman fisSatis = (Dokuman)bsDokuman.Current;
                    using (FrmSatisFisi form = new FrmSatisFisi(fisSatis))
                        form.ShowDialog();

                    break;
            }

            // Reloads after every branch, including an unmatched kind, so edits made in the dialog
            // appear in the grid.
            LoadGrid();

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// An unmatched or null IslemTipi matches no case, leaving the binding source and the title
        /// unchanged.
        /// </summary>
        private void LoadGrid()
        {
            switch (IslemTipi)
            {
                case "Dokuman":
                    LoadTableStyleForDokuman();
                    Text = "Gönderilmemiş Fatura / İrsaliye";
                    break;

                case "Eksik":
                    LoadTableStyleForEksik();
                    Text = "Gönderilmemiş Eksik Bildirimleri";
                    break;

                case "DepoFisi":
                    LoadTableStyleForDepoFisi();
                    Text = "Gönderilmemiş Depo Transfer Fişleri";
                    break;
                case "SatisFisi":
                    LoadTableStyleForSatisFisi();
                    Text = "Gönderilmemiş Satış Fişleri";
                    break;
            }
        }



        /// <summary>
        /// Every loader follows the same order: bind the list first, then build the style.
        /// GetListName needs the bound list to return the name the grid will look up.
        /// </summary>
        private void LoadTableStyleForDepoFisi()
        {
            try
            {
                bsDokuman.DataSource = DepoFisiDal.TumGonderilmemisDepoFisleriniGetir();

                DataGridTableStyle ts = new DataGridTableStyle();
                ts.GridColumnStyles.Add(new DataGridTextBoxColumn
                {
                    MappingName = "Id",
                    HeaderText = "Id",
                    Width = 30
                });

                ts.GridColumnStyles.Add(new DataGridTextBoxColumn
                {
                    MappingName = "FisNo",
                    HeaderText = "Fiş No",
                    Width = 40
                });

                ts.GridColumnStyles.Add(new DataGridTextBoxColumn
                {
                    MappingName = "GirenDepoKodu",
                    HeaderText = "Giren Depo Kodu",
                    Width = 70
                });

                ts.GridColumnStyles.Add(new DataGridTextBoxColumn
                {
                    MappingName = "CikanDepoKodu",
                    HeaderText = "Çıkan Depo Kodu",
                    Width = 70
                });

                ts.GridColumnStyles.Add(new DataGridTextBoxColumn
                {
                    MappingName = "Tarih",
                    HeaderText = "Tarih",
                    Width = 70
                });

                ts.GridColumnStyles.Add(new DataGridTextBoxColumn
                {
                    MappingName = "Sube",
                    HeaderText = "Şube",
                    Width = 70
                });

                ts.GridColumnStyles.Add(new DataGridTextBoxColumn
                {
                    MappingName = "AmbarCikisNo",
                    HeaderText = "Ambar Çık. Fiş No",
                    Width = 40
                });


                // A DataGrid applies a table style only when its MappingName equals the bound
                // list's name. Taking the name from the binding source keeps the two in step
                // whatever type the DAL returns.
                ts.MappingName = bsDokuman.GetListName(null);

                // Clearing first drops the designer's tsDokuman (mapped to "Dokuman") and any
                // style from an earlier load, so exactly one style remains.
                gridDuzenle.TableStyles.Clear();
                gridDuzenle.TableStyles.Add(ts);
            }
            catch (Exception ex)
            {
                // A failed fetch leaves the grid on its previous data source and style.
                HandleException(ex);
            }
            finally
            {
                // Repaints in every case, whether or not the load succeeded.
                Refresh();
            }
        }

        private void LoadTableStyleForDokuman()
        {
            try
            {
                BindingList<Dokuman> liste = DokumanDal.TumGonderilmemisDokumanlariGetir(DokumanTipiListeleme.SadeceFaturaIrsaliye);

                foreach (Dokuman item in liste)
                {
                    // Each item's Tip is converted with true before display; DokumanSec converts
                    // it back with false before editing in FrmFlexi.
                    item.Tip = Dokuman.TipDonustur(item.Tip, true);
                }

                bsDokuman.DataSource = liste;

                DataGridTableStyle ts = new DataGridTableStyle();
                ts.GridColumnStyles.Add(new DataGridTextBoxColumn
                {
                    MappingName = "Id",
                    HeaderText = "Id",
                    Width = 30
                });

                ts.GridColumnStyles.Add(new DataGridTextBoxColumn
                {
                    MappingName = "Cari",
                    HeaderText = "Firma",
                    Width = 100
                });

                ts.GridColumnStyles.Add(new DataGridTextBoxColumn
                {
                    MappingName = "Tip",
                    HeaderText = "Tür",
                    Width = 100
                });

                // No HeaderText is set for the Tarih column.
                ts.GridColumnStyles.Add(new DataGridTextBoxColumn
                {
                    MappingName = "Tarih",
                    Width = 70
                });

                ts.GridColumnStyles.Add(new DataGridTextBoxColumn
                {
                    MappingName = "EvrakNo",
                    HeaderText = "Evrak No",
                    Width = 70
                });

                ts.GridColumnStyles.Add(new DataGridTextBoxColumn
                {
                    MappingName = "DepoKodu",
                    HeaderText = "Depo",
                    Width = 70
                });

                ts.GridColumnStyles.Add(new DataGridTextBoxColumn
                {
                    MappingName = "SubeKodu",
                    HeaderText = "Şube",
                    Width = 70
                });


                // A column with no MappingName and no header closes the style; it binds to no
                // property.
                ts.GridColumnStyles.Add(new DataGridTextBoxColumn());

                ts.MappingName = bsDokuman.GetListName(null);

                gridDuzenle.TableStyles.Clear();
                gridDuzenle.TableStyles.Add(ts);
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

        private void LoadTableStyleForEksik()
        {
            try
            {
                bsDokuman.DataSource = EksikDal.TumGonderilmemisEksikleriGetir();

                DataGridTableStyle ts = new DataGridTableStyle();
                ts.GridColumnStyles.Add(new DataGridTextBoxColumn
                {
                    MappingName = "Id",
                    HeaderText = "Id",
                    Width = 30
                });

                ts.GridColumnStyles.Add(new DataGridTextBoxColumn
                {
                    MappingName = "Tarih",
                    HeaderText = "Tarih",
                    Width = 70
                });

                ts.GridColumnStyles.Add(new DataGridTextBoxColumn
                {
                    MappingName = "DepoKodu",
                    HeaderText = "Depo",
                    Width = 70
                });

                ts.GridColumnStyles.Add(new DataGridTextBoxColumn
                {
                    MappingName = "SubeKodu",
                    HeaderText = "Şube",
                    Width = 70
                });


                ts.MappingName = bsDokuman.GetListName(null);

                gridDuzenle.TableStyles.Clear();
                gridDuzenle.TableStyles.Add(ts);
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

        private void LoadTableStyleForSatisFisi()
        {
            try
            {
                // Sales slips reuse the Dokuman list with a different filter, and their Tip values
                // are not converted the way LoadTableStyleForDokuman converts them.
                BindingList<Dokuman> liste = DokumanDal.TumGonderilmemisDokumanlariGetir(DokumanTipiListeleme.SadeceSatisFisi);

                bsDokuman.DataSource = liste;

                DataGridTableStyle ts = new DataGridTableStyle();
                ts.GridColumnStyles.Add(new DataGridTextBoxColumn
                {
                    MappingName = "Id",
                    HeaderText = "Id",
                    Width = 30
                });

                ts.GridColumnStyles.Add(new DataGridTextBoxColumn
                {
                    MappingName = "Cari",
                    HeaderText = "Firma",
                    Width = 100
                });

                // Width 0 keeps the Tip column in the style but leaves it with no visible width.
                ts.GridColumnStyles.Add(new DataGridTextBoxColumn
                {
                    MappingName = "Tip",
                    HeaderText = "Tür",
                    Width = 0
                });

                ts.GridColumnStyles.Add(new DataGridTextBoxColumn
                {
                    MappingName = "Tarih",
                    Width = 70
                });

                ts.GridColumnStyles.Add(new DataGridTextBoxColumn
                {
                    MappingName = "EvrakNo",
                    HeaderText = "Evrak No",
                    Width = 70
                });

                ts.GridColumnStyles.Add(new DataGridTextBoxColumn
                {
                    MappingName = "DepoKodu",
                    HeaderText = "Depo",
                    Width = 70
                });

                ts.GridColumnStyles.Add(new DataGridTextBoxColumn
                {
                    MappingName = "SubeKodu",
                    HeaderText = "Şube",
                    Width = 70
                });


                ts.GridColumnStyles.Add(new DataGridTextBoxColumn());

                ts.MappingName = bsDokuman.GetListName(null);

                gridDuzenle.TableStyles.Clear();
                gridDuzenle.TableStyles.Add(ts);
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

        /// <summary>
        /// Selects the whole row under the current cell, so the highlight follows keyboard and
        /// stylus moves.
        /// </summary>
        private void gridDuzenle_CurrentCellChanged(object sender, EventArgs e)
        {
            gridDuzenle.Select(gridDuzenle.CurrentRowIndex);
        }

        private void gridDuzenle_DoubleClick(object sender, EventArgs e)
        {
            // Selects the row before opening it, so the highlight and bsDokuman.Current point at
            // the same record.
            gridDuzenle.Select(gridDuzenle.CurrentRowIndex);
            DokumanSec();
        }

        private void menuDuzenle_Click(object sender, EventArgs e)
        {
            DokumanSec();
        }

        private void menuSil_Click(object sender, EventArgs e)
        {
            // With no current item there is nothing to delete, and no prompt is shown.
            if (bsDokuman.Current == null)
                return;

            // Button2 makes "No" the default answer, so pressing Enter does not delete.
            DialogResult sonuc = MessageBox.Show("Seçtiğiniz döküman silinecek. Devam etmek istiyor musunuz?", "Dikkat!", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

            if (sonuc == DialogResult.Yes)
            {
                try
                {
                    switch (IslemTipi)
                    {
                        // Invoices and sales slips are both Dokuman objects, so they share one
                        // delete call.
                        case "Dokuman":
                        case "SatisFisi":
                            DokumanDal.DokumaniSil((Dokuman)bsDokuman.Current);
                            break;

                        case "Eksik":
                            EksikDal.EksikSil((Eksik)bsDokuman.Current);
                            break;

                        case "DepoFisi":
                            DepoFisiDal.DepoFisiSil((DepoTransferFisi)bsDokuman.Current);
                            break;
                    }

                    // The row index is read into a local before the lambda runs. If the DAL delete
                    // throws, control jumps to the catch, RemoveAt never runs and the row stays in
                    // the grid.
                    int i = gridDuzenle.CurrentRowIndex;
                    // Removes only the deleted row from the binding source instead of fetching the
                    // list again; YenidenBagla receives the grid together with the removal.
                    YenidenBagla(gridDuzenle, () => bsDokuman.RemoveAt(i));
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                }
                finally
                {
                    // Repaints whether the delete succeeded or failed.
                    Refresh();
                }
            }
        }

        private void menuVazgec_Click(object sender, EventArgs e)
        {
            // Closes the form without saving anything; edits are made in the editor dialogs, and
            // deletes are done at once.
            Close();
        }
    }
}
