/*
 * Pulls data from ImportDal into local tables. The Eşitle button runs the steps in a fixed order:
 * accounting groups, then branches, units and depots, then stock, prices and customer accounts. A
 * step runs only when its checkbox is ticked and no earlier step has set Error. Each step is
 * started through ThreadStart, and ControlUi then polls the shared Finished flag and animates that
 * step's label. Every worker method sets Error in its catch and Finished in its finally, so
 * ControlUi's wait ends whether the step succeeds or throws.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using TerminalRenkBeden.Entities;
using System.Threading;

namespace TerminalRenkBeden.Forms
{
	public partial class FrmVeriAl : FrmBase
	{
		public FrmVeriAl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clears the units table before importing, so a rerun does not duplicate rows. Progress
		/// for this step is shown on lblSube, shared with branches and depots.
		/// </summary>
		public void BirimleriAktar()
		{
			try
			{
				DeleteDal.ClearBirimler();
				ImportDal.BirimleriAktar(ImportDal.BirimleriAl());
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
		/// Wraps CariAktar so customer import gets the same Error and Finished handling as the
		/// other steps.
		/// </summary>
		public void CarileriAktar()
		{
			try
			{
				CariAktar();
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
		/// Waits until Finished is true, cycling the label through one to three dots and refreshing
		/// the status label after every 300 ms sleep. Finished is only checked once per pass, so a
		/// step can take up to about 900 ms extra to register as done.
		/// </summary>
		public void ControlUi(Control c)
		{
			while (!Finished)
			{
				UpdateControlText(c, "Alınıyor.");
				UpdateControlText(lblStatusMessage, Program.StatusMessage);

				Thread.Sleep(300);

				UpdateControlText(c, "Alınıyor..");
				UpdateControlText(lblStatusMessage, Program.StatusMessage);

				Thread.Sleep(300);

				UpdateControlText(c, "Alınıyor...");
				UpdateControlText(lblStatusMessage, Program.StatusMessage);

				Thread.Sleep(300);
			}

			// The label reads success only when Error is unset; a failed or stopped step leaves it
			// blank.
			if (!Error) c.Text = "Başarılı!";
			else c.Text = "";
			Application.DoEvents();
		}

		public void DepolariAktar()
		{
			try
			{
				DeleteDal.ClearDepolar();
				ImportDal.DepolariAktar(ImportDal.DepolariAl());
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

		public void FiyatlariAktar()
		{
			try
			{
				// The price table is recreated and currencies are reloaded before any price chunk
				// is imported.
				DeleteDal.DropAndCreateFiyatTable();
				DeleteDal.ClearDovizler();
				ImportDal.DovizleriAktar(ImportDal.DovizleriAl());

				// Fiyatlar 5000 lik parçalara bölünerek alınıyor çünkü aynı anda bütün fiyatları alınca Out of Memory problemi oluşuyordu.

				int rowNumberStart = 0;
				int bolunecekSayi = 5000;
				int alinacakFiyatSayisi = ImportDal.AlinacakFiyatSayisi();
				// Example: 12,345 prices gives 2 full chunks read at offsets 0 and 5000, plus a
				// remainder of 2,345.
				int islemBolunmeSonu = alinacakFiyatSayisi / bolunecekSayi;
				int islemBolunmeSonuKalan = alinacakFiyatSayisi % bolunecekSayi;

				for (int i = 0; i < islemBolunmeSonu; i++)
				{
					List<Fiyat> islenecekFiyatlar = ImportDal.FiyatlariAl(rowNumberStart, bolunecekSayi);
					ImportDal.FiyatlariAktar(islenecekFiyatlar, rowNumberStart, alinacakFiyatSayisi);
					islenecekFiyatlar.Clear();

					rowNumberStart = rowNumberStart + bolunecekSayi;
				}

				if (islemBolunmeSonuKalan > 0)
				{
					// The remainder starts where the full chunks ended; in the example that is
					// offset 10,000, the same value rowNumberStart holds after the loop.
					List<Fiyat> islenecekFiyatlar = ImportDal.FiyatlariAl(islemBolunmeSonu * bolunecekSayi, islemBolunmeSonuKalan);
					ImportDal.FiyatlariAktar(islenecekFiyatlar, rowNumberStart, alinacakFiyatSayisi);
					islenecekFiyatlar.Clear();
				}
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

		public void MuhasebeGruplariniAktar()
		{
			try
			{
				DeleteDal.ClearMuhasebeGruplari();
				ImportDal.MuhasebeGruplariniAktar(ImportDal.MuhasebeGruplariniAl());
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

		public void StoklariAktar()
		{
			try
			{
				DeleteDal.ClearBarkodTipleri();
				ImportDal.BarkodTipleriniAktar(ImportDal.BarkodTipleriniAl());

				// Only read through Invoke when called off the checkbox's owning thread; otherwise
				// it stays false.
				bool overrideFilter = false;

				if (chckOverrideFilter.InvokeRequired) chckOverrideFilter.Invoke(new Action(() => overrideFilter = chckOverrideFilter.Checked));

				DeleteDal.DropAndCreateStokTable();
				int rowNumberStart = 0;
				int bolunecekSayi = 5000;
				// The count uses the same filter as StoklariAl, so the chunk offsets match the
				// rows that will actually be fetched.
				int alinacakStokSayisi = ImportDal.AlinacakStokSayisi(overrideFilter);
				Debug.WriteLine(alinacakStokSayisi);
				int islemBolunmeSonu = alinacakStokSayisi / bolunecekSayi;
				int islemBolunmeSonuKalan = alinacakStokSayisi % bolunecekSayi;

				for (int i = 0; i < islemBolunmeSonu; i++)
				{
					var islenecekStoklar = ImportDal.StoklariAl(rowNumberStart, bolunecekSayi, overrideFilter);
					ImportDal.StoklariSilmedenAktar(islenecekStoklar, rowNumberStart, alinacakStokSayisi);
					islenecekStoklar.Clear();

					rowNumberStart = rowNumberStart + bolunecekSayi;
				}

				if (islemBolunmeSonuKalan > 0)
				{
					// Starts at the first row after the last full chunk, with overrideFilter
					// passed through as in the loop.
					var islenecekStoklar = ImportDal.StoklariAl(islemBolunmeSonu * bolunecekSayi, bolunecekSayi, overrideFilter);
					ImportDal.StoklariSilmedenAktar(islenecekStoklar, rowNumberStart, alinacakStokSayisi);
					islenecekStoklar.Clear();
				}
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

		public void SubeleriAktar()
		{
			try
			{
				DeleteDal.ClearSubeler();
				ImportDal.SubeleriAktar(ImportDal.SubeleriAl());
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

		void CariAktar()
		{
			bool overrideFilter = false;

			// Same filter read as in StoklariAktar; the value is then used both for the count and
			// for every chunk fetch.
			if (chckOverrideFilter.InvokeRequired) chckOverrideFilter.Invoke(new Action(() => overrideFilter = chckOverrideFilter.Checked));

			DeleteDal.DropAndCreateCariTable();
			int rowNumberStart = 0;
			int bolunecekSayi = 5000;
			int alinacakCariSayisi = ImportDal.AlinacakCariSayisi(overrideFilter);
			int islemBolunmeSonu = alinacakCariSayisi / bolunecekSayi;
			int islemBolunmeSonuKalan = alinacakCariSayisi % bolunecekSayi;

			for (int i = 0; i < islemBolunmeSonu; i++)
			{
				var islenecekCariler = ImportDal.CarileriAl(rowNumberStart, bolunecekSayi, overrideFilter);
				ImportDal.CarileriAktar(islenecekCariler, rowNumberStart, alinacakCariSayisi);
				islenecekCariler.Clear();

				rowNumberStart = rowNumberStart + bolunecekSayi;
			}

			if (islemBolunmeSonuKalan > 0)
			{
				var islenecekCariler = ImportDal.CarileriAl(islemBolunmeSonu * bolunecekSayi, islemBolunmeSonuKalan, overrideFilter);
				ImportDal.CarileriAktar(islenecekCariler, rowNumberStart, alinacakCariSayisi);
				islenecekCariler.Clear();
			}
		}

		/// <summary>
		/// The button doubles as a stop control: its text is "Durdur" while steps are running.
		/// </summary>
		void btnEsitle_Click(object sender, EventArgs e)
		{
			if (btnEsitle.Text == "Durdur")
			{
				// Aborts the current worker and marks Error, so every later step is skipped.
				WorkerThread.Abort();
				Error = true;
			}
			else
			{
				btnEsitle.Text = "Durdur";

				Cursor.Current = Cursors.WaitCursor;

				if (chckMuhasebeGrubu.Checked)
				{
					// Muhasebe Grupları
					if (!Error)
					{
						// Must be reset before each start, or ControlUi would return at once on
						// the flag left by the previous step.
						Finished = false;
						ThreadStart(MuhasebeGruplariniAktar);
						ControlUi(lblMuhGrup);
					}
				}

				if (chckSube.Checked)
				{
					// Şubeler
					if (!Error)
					{
						Finished = false;
						ThreadStart(SubeleriAktar);
						ControlUi(lblSube);
					}

					// Birimler
					if (!Error)
					{
						Finished = false;
						ThreadStart(BirimleriAktar);
						ControlUi(lblSube);
					}

					// Depolar
					if (!Error)
					{
						Finished = false;
						ThreadStart(DepolariAktar);
						ControlUi(lblSube);
					}
				}

				// Stoklar
				if (chckStok.Checked)
				{
					if (!Error)
					{
						Finished = false;
						ThreadStart(StoklariAktar);
						ControlUi(lblStok);
					}
				}

				// Fiyatlar
				if (chckFiyat.Checked)
				{
					if (!Error)
					{
						Finished = false;
						ThreadStart(FiyatlariAktar);
						ControlUi(lblFiyat);
					}
				}

				// Cariler
				if (chckCari.Checked)
				{
					if (!Error)
					{
						Finished = false;
						ThreadStart(CarileriAktar);
						ControlUi(lblCari);
					}
				}

				// The form closes only when every ticked step finished without Error.
				if (!Error)
				{
					MessageBox.Show("İşlem başarıyla tamamlandı!");
					UpdateControlText(lblStatusMessage, "İşlem tamamlandı!");
					Close();
				}
			}

			btnEsitle.Text = "Eşitlemeye Başla";

			Cursor.Current = Cursors.Default;

			// Cleared at the end so that the next click starts with all steps eligible again.
			Error = false;
		}

		void FrmVeriAl_Load(object sender, EventArgs e)
		{
			try
			{
				// A positive count of new stock items blocks stock import for this session. The
				// shown message warns that the terminal's newly created stock would otherwise be
				// deleted.
				if (ImportDal.YeniStokSayisi() > 0)
				{
					// Unticked as well: the click handler runs every ticked step.
					chckStok.Checked = false;
					chckStok.Enabled = false;

					MessageBox.Show("Lütfen önce Veri Gönderin , daha sonra veri alın. Aksi takdirde terminalde yeni açılmış stoklar silinecektir.",
										"Uyarı",
										MessageBoxButtons.OK,
										MessageBoxIcon.Warning,
										MessageBoxDefaultButton.Button1);
				}
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}
			finally
			{
				// Runs even when the count check throws, so the form is redrawn either way.
				Refresh();
			}
		}

		void menuVazgec_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
