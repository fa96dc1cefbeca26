/*
 * Shows an error text in a window: the constructor fills a docked, read-only, multiline box that
 * scrolls both ways without wrapping, and the one Kapat menu item closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TerminalRenkBeden.Forms
{
    /// <summary>
    /// Shows an error message with its stack traces in a scrollable read-only box.
    /// </summary>
    public class FrmError : FrmBase
    {
        private MainMenu mainMenu1;
        private MenuItem menuKapat;
        private TextBox txtHata;

        private System.ComponentModel.IContainer components = null;

        public FrmError(string message)
        {
            InitializeComponent();
            // This is set after InitializeComponent because txtHata only exists once that call has
            // created it.
            txtHata.Text = message;
        }

        private void menuKapat_Click(object sender, EventArgs e)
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
            mainMenu1 = new MainMenu();
            menuKapat = new MenuItem();
            txtHata = new TextBox();
            SuspendLayout();
            // 
            // menuKapat
            // 
            menuKapat.Text = "Kapat";
            menuKapat.Click += new EventHandler(menuKapat_Click);
            // 
            // mainMenu1
            // 
            mainMenu1.MenuItems.Add(menuKapat);
            // 
            // txtHata
            // 
            txtHata.Dock = DockStyle.Fill;
            txtHata.Multiline = true;
            txtHata.Name = "txtHata";
            txtHata.ReadOnly = true;
            txtHata.ScrollBars = ScrollBars.Both;
            txtHata.WordWrap = false;
            // 
            // FrmError
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(238, 240);
            Controls.Add(txtHata);
            Menu = mainMenu1;
            Name = "FrmError";
            Text = "Hata";
            ResumeLayout(false);
        }
    }
}
