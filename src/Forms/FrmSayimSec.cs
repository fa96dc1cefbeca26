/*
 * Lets the user choose the CSV file a count is written to, either a new one or an existing one to
 * continue, and opens a StreamWriter on it. The writer and the file's path go to FrmSayim, which
 * is shown modally. The writer is closed and disposed only after that dialog returns, since
 * FrmSayim writes through it while it is open. A new count starts from an empty UTF-8 file, while
 * a continued count appends after the rows already in the file. Exceptions from either path go to
 * HandleException.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

namespace TerminalRenkBeden.Forms
{
    public class FrmSayimSec : FrmBase
    {
        
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Button btnYeni;
        private System.Windows.Forms.Button btnEski;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.btnYeni = new System.Windows.Forms.Button();
            this.btnEski = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "Vazgeç";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // btnYeni
            // 
            this.btnYeni.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
							| System.Windows.Forms.AnchorStyles.Right)));
            this.btnYeni.Location = new System.Drawing.Point(17, 19);
            this.btnYeni.Name = "btnYeni";
            this.btnYeni.Size = new System.Drawing.Size(205, 32);
            this.btnYeni.TabIndex = 0;
            this.btnYeni.Text = "Yeni Sayım";
            this.btnYeni.Click += new System.EventHandler(this.btnYeni_Click);
            // 
            // btnEski
            // 
            this.btnEski.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
							| System.Windows.Forms.AnchorStyles.Right)));
            this.btnEski.Location = new System.Drawing.Point(17, 68);
            this.btnEski.Name = "btnEski";
            this.btnEski.Size = new System.Drawing.Size(205, 32);
            this.btnEski.TabIndex = 1;
            this.btnEski.Text = "Eski Sayıma Devam Et";
            this.btnEski.Click += new System.EventHandler(this.btnEski_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnYeni);
            this.panel1.Controls.Add(this.btnEski);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(238, 240);
            // 
            // FrmSayimSec
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 240);
            this.Controls.Add(this.panel1);
            this.Menu = this.mainMenu1;
            this.Name = "FrmSayimSec";
            this.Text = "Lütfen seçim yapınız";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public FrmSayimSec()
        {

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Continues a count: the file picked in the open dialog is opened with File.AppendText, so
        /// everything FrmSayim writes lands after the existing content rather than replacing it.
        /// </summary>
        private void btnEski_Click(object sender, EventArgs e)
        {
            try
            {

                openFileDialog1.Filter = "CSV Dosyası | *.csv";
                openFileDialog1.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;

                DialogResult res = openFileDialog1.ShowDialog();

                if (res == DialogResult.OK)
                {
                    if (String.IsNullOrEmpty(openFileDialog1.FileName)) return;

                    StreamWriter sw = File.AppendText(openFileDialog1.FileName);

                    using (FrmSayim frm = new FrmSayim(sw, openFileDialog1.FileName))
                    {
                        frm.ShowDialog();
                    }

                    sw.Close();
                    sw.Dispose();

                }

            }
            catch (Exception ex)
            {

                HandleException(ex);
            }
        }

        /// <summary>
        /// Starts a count in the file chosen in the save dialog, suggested as sayim.csv in the
        /// application folder.
        /// </summary>
        private void btnYeni_Click(object sender, EventArgs e)
        {
            try
            {
                saveFileDialog1.Filter = "CSV Dosyası | *.csv";
                saveFileDialog1.InitialDirectory =
                    AppDomain.CurrentDomain.BaseDirectory;
                saveFileDialog1.FileName = "sayim.csv";
                DialogResult res = saveFileDialog1.ShowDialog();

                if (res == DialogResult.OK)
                {
                    // This check runs on the name as chosen, before .csv is added below: picking
                    // "sayim2" deletes a file called sayim2 if one exists, and sayim2.csv is then
                    // overwritten by File.Create.
                    if (File.Exists(saveFileDialog1.FileName))
                    {
                        File.Delete(saveFileDialog1.FileName);
                    }
                    
                    // The test is case-sensitive, so "SAYIM.CSV" becomes "SAYIM.CSV.csv".
                    if (
                        !saveFileDialog1.FileName.EndsWith(".csv")
                        )
                        saveFileDialog1.FileName = saveFileDialog1.FileName + ".csv";

                    // UTF8Encoding(false) writes no byte order mark at the start of the file.
                    StreamWriter sw =
                        new StreamWriter(File.Create(saveFileDialog1.FileName), new System.Text.UTF8Encoding(false));

                    using (FrmSayim frm = new FrmSayim(sw, saveFileDialog1.FileName))
                    {
                        frm.ShowDialog();
                    }

                    sw.Close();
                    sw.Dispose();

                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
