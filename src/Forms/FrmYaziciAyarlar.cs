/*
 * The constructor loads the layout from DosyaYolu and hands the same object to the property grid,
 * which edits it in place. Saving serialises that object back to the same path.
 */
using System;
using System.IO;
using System.Windows.Forms;
using TerminalRenkBeden.Entities;

namespace TerminalRenkBeden.Forms
{
    /// <summary>
    /// Edits every field of the printer layout in a property grid. Kaydet writes the file next to
    /// the exe; Vazgeç closes without writing, so the file stays as it was.
    /// </summary>
    public class FrmYaziciAyarlar : FrmBase
    {
        private MainMenu mainMenu1;
        private MenuItem menuKaydet;
        private MenuItem menuVazgec;
        private PropertyGrid gridAyar;
        private System.ComponentModel.IContainer components = null;

        private readonly YaziciAyar _ayar;

        /// <summary>
        /// The layout file beside the exe.
        /// </summary>
        public static string DosyaYolu
        {
            // BaseDirectory keeps the path tied to the program folder whatever the working folder
            // is.
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "yaziciayar.xml"); }
        }

        public FrmYaziciAyarlar()
        {
            InitializeComponent();
            _ayar = YaziciAyar.LoadFromFile(DosyaYolu);
            gridAyar.SelectedObject = _ayar;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuKaydet = new System.Windows.Forms.MenuItem();
            this.menuVazgec = new System.Windows.Forms.MenuItem();
            this.gridAyar = new System.Windows.Forms.PropertyGrid();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuKaydet);
            this.mainMenu1.MenuItems.Add(this.menuVazgec);
            // 
            // menuKaydet
            // 
            this.menuKaydet.Text = "Kaydet";
            this.menuKaydet.Click += new System.EventHandler(this.menuKaydet_Click);
            // 
            // menuVazgec
            // 
            this.menuVazgec.Text = "Vazgeç";
            this.menuVazgec.Click += new System.EventHandler(this.menuVazgec_Click);
            // 
            // gridAyar
            // 
            this.gridAyar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridAyar.Location = new System.Drawing.Point(0, 0);
            this.gridAyar.Name = "gridAyar";
            this.gridAyar.Size = new System.Drawing.Size(238, 240);
            this.gridAyar.TabIndex = 0;
            this.gridAyar.ToolbarVisible = false;
            // 
            // FrmYaziciAyarlar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(238, 240);
            this.Controls.Add(this.gridAyar);
            this.Menu = this.mainMenu1;
            this.Name = "FrmYaziciAyarlar";
            this.Text = "Yazıcı Ayarları";
            this.ResumeLayout(false);
        }

        private void menuKaydet_Click(object sender, EventArgs e)
        {
            try
            {
                YaziciAyar.SaveYaziciAyar(_ayar, DosyaYolu);
                // The form closes only after the save returns, so a failed save leaves the edits
                // open for another try.
                this.Close();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        private void menuVazgec_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
