/*
 * Shows a small modal choice between two buttons and reports the choice through
 * SiparisKapamaSekli. The Tip passed in, "A" or "V", relabels both buttons and decides which
 * two-letter code each click stores before the form closes. The caller reads SiparisKapamaSekli
 * after the form closes, and a null value means no code was chosen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SQLite;
using System.ComponentModel;

namespace TerminalRenkBeden.Forms
{
    public class FrmSiparisKapamaSec : FrmBase
    {
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Button btnFatura;
        private System.Windows.Forms.Button btnIrsaliye;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.Panel panel1;
        private SaveFileDialog saveFileDialog1;

        public string Tip = "";

        /// <summary>
        /// With this constructor Tip stays "", so both buttons close the form without setting any
        /// code.
        /// </summary>
        public FrmSiparisKapamaSec()
        {
            InitializeComponent();
        }

        public FrmSiparisKapamaSec(string tip)
            : this()
        {
            Tip = tip;

            // Any Tip other than "A" or "V" keeps the designer labels "Fatura" and "İrsaliye".
            if (Tip == "A")
            {
                btnFatura.Text = "Faturayla Kapat";
                btnIrsaliye.Text = "İrsaliyeyle Kapat";
            }
            else if (Tip == "V")
            {
                btnFatura.Text = "Faturayla Aç";
                btnIrsaliye.Text = "İrsaliyeyle Aç";
            }

        }

        /// <summary>
        /// Stays null if the user picks "Vazgeç" or if Tip is neither "A" nor "V".
        /// </summary>
        string _siparisKapamaSekli;
        public string SiparisKapamaSekli { get { return _siparisKapamaSekli; } set { _siparisKapamaSekli = value; } }

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        private void menuItem1_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void btnFatura_Click(object sender, System.EventArgs e)
        {
            // For example, Tip "A" yields "SF" and Tip "V" yields "AF", while any other Tip leaves
            // the value unchanged.
            if(Tip == "A")
                SiparisKapamaSekli = "SF";
            else if (Tip == "V")
                SiparisKapamaSekli = "AF";

            this.Close();
        }

        private void btnIrsaliye_Click(object sender, System.EventArgs e)
        {
            // For example, Tip "A" yields "SI" and Tip "V" yields "AI".
            if (Tip == "A")
                SiparisKapamaSekli = "SI";
            else if (Tip == "V")
                SiparisKapamaSekli = "AI";

            this.Close();
        }

        private void FrmSiparisKapamaSec_Activated(object sender, System.EventArgs e)
        {

        }

        #region Designer Code
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.btnFatura = new System.Windows.Forms.Button();
            this.btnIrsaliye = new System.Windows.Forms.Button();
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
            // btnFatura
            // 
            this.btnFatura.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFatura.Location = new System.Drawing.Point(17, 19);
            this.btnFatura.Name = "btnFatura";
            this.btnFatura.Size = new System.Drawing.Size(205, 32);
            this.btnFatura.TabIndex = 0;
            this.btnFatura.Text = "Fatura";
            this.btnFatura.Click += new System.EventHandler(this.btnFatura_Click);
            // 
            // btnIrsaliye
            // 
            this.btnIrsaliye.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnIrsaliye.Location = new System.Drawing.Point(17, 68);
            this.btnIrsaliye.Name = "btnIrsaliye";
            this.btnIrsaliye.Size = new System.Drawing.Size(205, 32);
            this.btnIrsaliye.TabIndex = 1;
            this.btnIrsaliye.Text = "İrsaliye";
            this.btnIrsaliye.Click += new System.EventHandler(this.btnIrsaliye_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnFatura);
            this.panel1.Controls.Add(this.btnIrsaliye);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(238, 240);
            // 
            // FrmSiparisKapamaSec
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 240);
            this.Controls.Add(this.panel1);
            this.Menu = this.mainMenu1;
            this.Name = "FrmSiparisKapamaSec";
            this.Text = "Lütfen seçim yapınız";
            this.Activated += new System.EventHandler(this.FrmSiparisKapamaSec_Activated);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
