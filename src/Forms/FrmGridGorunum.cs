/*
 * Edits one grid's column layout. The constructor builds a list of GridKolon rows from the saved
 * layout for this form and grid or, when none is saved, from the grid's first table style. The
 * user edits captions, widths and visibility in gridKolonlar and reorders rows with the up and
 * down buttons. Saving replaces the matching entry in Program.GridGorunumAyar, serializes the
 * whole list to Program.GridGorunumDosyasi, and asks the owning form, if it is a FrmBase, to apply
 * the layouts again. Vazgeç closes without writing the file.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TerminalRenkBeden.Entities;

namespace TerminalRenkBeden.Forms
{
    /// <summary>
    /// Lets the user change the captions, widths, visibility and order of a grid's columns. The
    /// layout is kept in Program.GridGorunumAyar under the form's and the grid's names, saved next
    /// to the exe and applied to the grid at once.
    /// </summary>
    public class FrmGridGorunum : FrmBase
    {
        private MainMenu mainMenu1;
        private MenuItem menuKaydet;
        private MenuItem menuVazgec;
        private DataGrid gridKolonlar;
        private DataGridTableStyle dataGridTableStyle1;
        private DataGridTextBoxColumn colFieldName;
        private DataGridTextBoxColumn colCaption;
        private DataGridTextBoxColumn colWidth;
        private DataGridBoolColumn colVisible;
        private Panel panel1;
        private Button btnYukari;
        private Button btnAsagi;
        private BindingSource bsKolonlar;

        private System.ComponentModel.IContainer components = null;

        private readonly Form _form;
        private readonly DataGrid _grid;

        public FrmGridGorunum(Form form, DataGrid grid)
        {
            InitializeComponent();
            _form = form;
            _grid = grid;

            // Layouts are keyed by the pair of form name and grid name, so grids with the same
            // name on different forms keep separate layouts.
            GridGorunum ayar = Program.GridGorunumAyar.FirstOrDefault(m => m.FormName == form.Name && m.GridName == grid.Name);
            BindingList<GridKolon> kolonlar = new BindingList<GridKolon>();
            if (ayar != null)
            {
                foreach (GridKolon kolon in ayar.KolonGorunum)
                    kolonlar.Add(kolon);
            }
            else
            {
                // The grid must have at least one table style; only the first one is read.
                foreach (DataGridColumnStyle col in grid.TableStyles[0].GridColumnStyles)
                {
                    // Width 0 counts as hidden: a column of width 80 starts with Visible true, a
                    // column of width 0 with false.
                    kolonlar.Add(new GridKolon { FieldName = col.MappingName, Caption = col.HeaderText, Width = col.Width, Visible = col.Width > 0 });
                }
            }
            bsKolonlar.DataSource = kolonlar;
        }

        private void KolonTasi(int yon)
        {
            // Position is -1 when the list is empty, which the check below rejects.
            int i = bsKolonlar.Position;
            int j = i + yon;
            // Moves stop at the ends: with 4 rows and row 0 current, up gives j = -1 and returns,
            // while down removes row 0 and reinserts it at 1.
            if (i < 0 || j < 0 || j >= bsKolonlar.Count) return;

            GridKolon kolon = (GridKolon)bsKolonlar[i];
            bsKolonlar.RemoveAt(i);
            bsKolonlar.Insert(j, kolon);
            // The selection follows the moved row, so repeated presses keep moving the same
            // column.
            bsKolonlar.Position = j;
        }

        private void btnYukari_Click(object sender, EventArgs e)
        {
            KolonTasi(-1);
        }

        private void btnAsagi_Click(object sender, EventArgs e)
        {
            KolonTasi(1);
        }

        private void menuKaydet_Click(object sender, EventArgs e)
        {
            try
            {
                // Commits the cell being edited (a typed width, an untick) before the list is read.
                gridKolonlar.EndEdit(dataGridTableStyle1.GridColumnStyles[gridKolonlar.CurrentCell.ColumnNumber], gridKolonlar.CurrentCell.RowNumber, false);
                // Then commits the binding source's pending row change to its GridKolon object.
                bsKolonlar.EndEdit();
                // RemoveAll then Add keeps at most one entry per form and grid pair; a first save
                // removes nothing.
                Program.GridGorunumAyar.RemoveAll(m => m.FormName == _form.Name && m.GridName == _grid.Name);
                Program.GridGorunumAyar.Add(new GridGorunum
                {
                    FormName = _form.Name,
                    GridName = _grid.Name,
                    KolonGorunum = bsKolonlar.Cast<GridKolon>().ToList()
                });
                // The file receives every form's layouts, not only this grid's.
                SerializeConfig<System.Collections.Generic.List<GridGorunum>>.Serialize(Program.GridGorunumDosyasi, Program.GridGorunumAyar);

                FrmBase frm = _form as FrmBase;
                // A form that is not a FrmBase is not refreshed here.
                if (frm != null) frm.GridGorunumAyarlariniYukle();
                Close();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        private void menuVazgec_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            mainMenu1 = new MainMenu();
            menuKaydet = new MenuItem();
            menuVazgec = new MenuItem();
            gridKolonlar = new DataGrid();
            dataGridTableStyle1 = new DataGridTableStyle();
            colFieldName = new DataGridTextBoxColumn();
            colCaption = new DataGridTextBoxColumn();
            colWidth = new DataGridTextBoxColumn();
            colVisible = new DataGridBoolColumn();
            panel1 = new Panel();
            btnYukari = new Button();
            btnAsagi = new Button();
            bsKolonlar = new BindingSource(components);
            ((ISupportInitialize)(bsKolonlar)).BeginInit();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // menuKaydet
            // 
            menuKaydet.Text = "Kaydet";
            menuKaydet.Click += new EventHandler(menuKaydet_Click);
            // 
            // menuVazgec
            // 
            menuVazgec.Text = "Vazgeç";
            menuVazgec.Click += new EventHandler(menuVazgec_Click);
            // 
            // mainMenu1
            // 
            mainMenu1.MenuItems.Add(menuKaydet);
            mainMenu1.MenuItems.Add(menuVazgec);
            // 
            // bsKolonlar
            // 
            bsKolonlar.DataSource = typeof(GridKolon);
            // 
            // colFieldName
            // 
            colFieldName.HeaderText = "Alan";
            colFieldName.MappingName = "FieldName";
            colFieldName.ReadOnly = true;
            colFieldName.Width = 60;
            // 
            // colCaption
            // 
            colCaption.HeaderText = "Başlık";
            colCaption.MappingName = "Caption";
            colCaption.Width = 70;
            // 
            // colWidth
            // 
            colWidth.HeaderText = "Genişlik";
            colWidth.MappingName = "Width";
            colWidth.Width = 45;
            // 
            // colVisible
            // 
            colVisible.HeaderText = "Görünür";
            colVisible.MappingName = "Visible";
            colVisible.AllowNull = false;
            colVisible.Width = 45;
            // 
            // dataGridTableStyle1
            // 
            dataGridTableStyle1.GridColumnStyles.Add(colFieldName);
            dataGridTableStyle1.GridColumnStyles.Add(colCaption);
            dataGridTableStyle1.GridColumnStyles.Add(colWidth);
            dataGridTableStyle1.GridColumnStyles.Add(colVisible);
            dataGridTableStyle1.MappingName = "GridKolon";
            // 
            // gridKolonlar
            // 
            gridKolonlar.DataSource = bsKolonlar;
            gridKolonlar.Dock = DockStyle.Fill;
            gridKolonlar.Name = "gridKolonlar";
            gridKolonlar.TableStyles.Add(dataGridTableStyle1);
            // 
            // btnYukari
            // 
            btnYukari.Location = new Point(3, 3);
            btnYukari.Name = "btnYukari";
            btnYukari.Size = new Size(72, 20);
            btnYukari.Text = "Yukarı";
            btnYukari.Click += new EventHandler(btnYukari_Click);
            // 
            // btnAsagi
            // 
            btnAsagi.Location = new Point(81, 3);
            btnAsagi.Name = "btnAsagi";
            btnAsagi.Size = new Size(72, 20);
            btnAsagi.Text = "Aşağı";
            btnAsagi.Click += new EventHandler(btnAsagi_Click);
            // 
            // panel1
            // 
            panel1.Controls.Add(btnYukari);
            panel1.Controls.Add(btnAsagi);
            panel1.Dock = DockStyle.Bottom;
            panel1.Name = "panel1";
            panel1.Size = new Size(238, 26);
            // 
            // FrmGridGorunum
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(238, 240);
            Controls.Add(gridKolonlar);
            Controls.Add(panel1);
            Menu = mainMenu1;
            Name = "FrmGridGorunum";
            Text = "Grid Görünümü";
            ((ISupportInitialize)(bsKolonlar)).EndInit();
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
