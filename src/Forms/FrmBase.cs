using System;
using System.Threading;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using TerminalRenkBeden.Entities;

namespace TerminalRenkBeden.Forms
{
    public partial class FrmBase : Form
    {
        public bool Error = false;
        public bool Finished = false;
        public Thread WorkerThread;
		protected bool CloseOverride = false;
		protected bool IsUpdate = false;
        protected bool Kaydedildi = false;


		public FrmBase()
		{
			InitializeComponent();

            this.WindowState = FormWindowState.Maximized;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		public void FocusCtrlOnTabOrEnter(Control c, KeyEventArgs e)
        {
            if (e != null)
            {
                // Every key is marked handled, not only Enter and Tab.
                e.Handled = true;
                if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab) c.Focus();
            }
        }

		public bool GetParamBoolean(string paramName)
		{
			// bool.Parse accepts only "True" or "False", ignoring case. Any other text throws.
			return bool.Parse(Program.Parameters.FirstOrDefault(m => m.Name == paramName).Value);
		}

		/// <summary>
		/// Runs a change of a grid's list with the grid unbound, then binds it afresh: under Mono a
		/// read-only DataGrid fails when its bound list goes from empty to filled, and keeps its
		/// current row past the end when the last row is removed. A fresh binding puts the grid's
		/// current row back to 0, so it is set to the list's position again.
		/// </summary>
		protected static void YenidenBagla(DataGrid grid, Action degisiklik)
		{
			object kaynak = grid.DataSource;
			SecimiKaldir(grid);
			grid.DataSource = null;
			try
			{
				degisiklik();
			}
			finally
			{
				grid.DataSource = kaynak;
				BindingManagerBase liste = grid.BindingContext[kaynak, grid.DataMember];
				if (liste.Count > 0) grid.CurrentRowIndex = liste.Position;
			}
		}

		/// <summary>
		/// Unselects a grid's highlighted rows while its rows still exist. Call it before the grid is
		/// bound afresh: under Mono binding keeps the highlighted row numbers, and the next tap or
		/// arrow key then unselects one past the end of a shorter list.
		/// </summary>
		protected static void SecimiKaldir(DataGrid grid)
		{
			int adet = grid.BindingContext[grid.DataSource, grid.DataMember].Count;
			for (int r = 0; r < adet; r++) grid.UnSelect(r);
		}

		public void GridGorunumAyarla(Form form, DataGrid grid)
		{
			using (FrmGridGorunum frmGrid = new FrmGridGorunum(form, grid))
			{
				frmGrid.ShowDialog();
			}
		}
		
		public void GridGorunumAyarlariniYukle()
		{
            if (Program.GridGorunumAyar == null) return;

			// Saved layouts are matched by the form's Name, which each derived form sets in its
			// designer.
			List<GridGorunum> gridAyarlar = Program.GridGorunumAyar.Where(m => m.FormName == this.Name).ToList();
			if (gridAyarlar.Any())
			{
				var controls = GetAll(this, typeof(DataGrid)).ToList();
				foreach (GridGorunum ayar in gridAyarlar)
				{
					DataGrid grid = (DataGrid)controls.FirstOrDefault(m => m.Name == ayar.GridName);
					if (grid == null) continue;
					
					List<DataGridColumnStyle> columns = new List<DataGridColumnStyle>();
					
					foreach (GridKolon kolon in ayar.KolonGorunum)
					{
						// A field name listed twice in the layout adds the same column style
						// twice.
						foreach (DataGridColumnStyle col in grid.TableStyles[0].GridColumnStyles)
						{
							if (col.MappingName == kolon.FieldName)
							{
								columns.Add(col);
								DataGridColumnStyle column = columns[columns.Count - 1];
								column.HeaderText = kolon.Caption;
								column.Width = kolon.Width;
								
								// A width of 0 hides the column while keeping it in the grid, so
								// it can be shown again later (Mono resets a width of -1 when the
								// grid binds new data).
								if (!kolon.Visible) column.Width = 0;
							}
						}
					}
					
					// The styles are cleared and re-added in saved-layout order, so the grid shows
					// columns in that order. Any column with no saved entry is dropped from the
					// grid.
					grid.TableStyles[0].GridColumnStyles.Clear();
					foreach (DataGridColumnStyle col in columns)
                    {
                        grid.TableStyles[0].GridColumnStyles.Add(col);
                    }
                }
            }
        }
		
		public void HandleException(Exception ex)
		{
			List<Exception> output = new List<Exception>
			{
				ex
			};
			
			// Walks the inner-exception chain outermost first, so the dialog lists the thrown
			// error before its causes.
			while (ex.InnerException != null)
			{
				output.Add(ex.InnerException);
				ex = ex.InnerException;
			}
			string message = string.Join($"{Environment.NewLine}{Environment.NewLine}", output.Select(m => $@"Hata : {m.Message}{Environment.NewLine}Stack Trace : {m.StackTrace}").ToArray());
			
			using (FrmError form = new FrmError(message))
			{
				form.ShowDialog();
			}
        }
		
		public void ShowMessageBoxForError(string error)
        {
            MessageBox.Show(error, "İşlem Başarısız!", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
        }
		
		public DialogResult AskQuestion(string question, string caption, MessageBoxDefaultButton btn)
        {
            return MessageBox.Show(question, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, btn);
        }
		
		public void ThreadStart(Action target)
		{
			ThreadStart myThreadDelegate = new ThreadStart(target);
			WorkerThread = new Thread(myThreadDelegate);
			WorkerThread.IsBackground = true;
			WorkerThread.Start();
		}
		
		public void UpdateControlText(Control c, string text)
        {
            c.Text = text;
            // Lets the new text repaint while the UI thread is still busy with a long step.
            Application.DoEvents();
        }

        public double Yuvarla(double sayi)
        {
            // The digit count comes from the settings. For example, with 2, 3.14159 becomes 3.14.
            return Math.Round(sayi, int.Parse(Program.Tanimlar["YuvarlamaSayisi"]));
        }
		
		IEnumerable<Control> GetAll(Control control, Type type)
		{
			var controls = control.Controls.Cast<Control>();
			var list = (controls as IList<Control>) ?? controls.ToList();
			// Searches the whole control tree, children's descendants first. The match is on the
			// exact type, so subclasses of DataGrid are not found.
			return list.SelectMany(ctrl => GetAll(ctrl, type)).Concat(list).Where(c => c.GetType() == type);
		}

        private void FrmBase_Load(object sender, EventArgs e)
        {
            // Mono draws no caption on a button lower than its font needs; the forms' 20 pixel
            // buttons get a font that fits.
            foreach (Control button in GetAll(this, typeof(Button)))
                if (button.Height < 24) button.Font = new System.Drawing.Font(button.Font.FontFamily, 7f);
            GridGorunumAyarlariniYukle();
        }
	}
}
