/*
 * A dialog that shows this device's key and accepts a license key. On confirm it compares the
 * typed key with one derived from the device key, then stores both in Program and under the
 * registry key and closes. Every close sets DialogResult to Yes only when the stored license
 * matches the device key, and callers read the outcome from it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using TerminalRenkBeden.Helpers;

namespace TerminalRenkBeden.Forms
{
    public class FrmLisans : FrmBase
    {
        private MainMenu mainMenu1;
        private Label label1;
        private TextBox txt_Lisans;
        private Button btn_Onayla;
        private Button btn_Vazgec;

        private TextBox txt_Cihaz;
        private Label label2;

        private readonly RegistryKey _localMachine = Registry.LocalMachine;

        private System.ComponentModel.IContainer components = null;

        public FrmLisans()
        {
            InitializeComponent();

            // When no device key is stored yet, one is computed.
            txt_Cihaz.Text = string.IsNullOrEmpty(Program.DeviceKey) ? Crypto.GetDeviceKey() : Program.DeviceKey;
            txt_Lisans.Text = Program.LicenseKey;
        }

        private void btn_Onayla_Click(object sender, EventArgs e)
        {
            if (Crypto.GetLicenseKey(txt_Cihaz.Text) == txt_Lisans.Text.Trim())
            {
                Program.LicenseKey = txt_Lisans.Text.Trim();
                Program.DeviceKey = txt_Cihaz.Text;

                // The true argument opens the subkey writable, which SetValue needs.
                RegistryKey regKey = _localMachine.OpenSubKey(@"Software\DrarizaTerminal\License", true);

                regKey.SetValue("DeviceKey", txt_Cihaz.Text);
                regKey.SetValue("LicenseKey", Program.LicenseKey);

                MessageBox.Show("Lisanslama Başarılı!");

                Close();
            }
            else
            {
                MessageBox.Show("Hatalı Lisans Anahtarı!");
            }
        }

        private void btn_Vazgec_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FrmLisans_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing also fires for Vazgeç, so cancelling still gives Yes when a valid license
            // was already stored.
            DialogResult = (Crypto.GetLicenseKey(txt_Cihaz.Text) == Program.LicenseKey) ? DialogResult.Yes : DialogResult.No;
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
            label1 = new Label();
            txt_Lisans = new TextBox();
            btn_Onayla = new Button();
            btn_Vazgec = new Button();
            txt_Cihaz = new TextBox();
            label2 = new Label();
            SuspendLayout();
            // 
            // label1
            // 
            label1.Location = new Point(14, 70);
            label1.Name = "label1";
            label1.Size = new Size(100, 20);
            label1.Text = "Lisans Anahtarı";
            // 
            // txt_Lisans
            // 
            txt_Lisans.Location = new Point(14, 93);
            txt_Lisans.Name = "txt_Lisans";
            txt_Lisans.Size = new Size(216, 23);
            txt_Lisans.TabIndex = 1;
            // 
            // btn_Onayla
            // 
            btn_Onayla.Location = new Point(158, 137);
            btn_Onayla.Name = "btn_Onayla";
            btn_Onayla.Size = new Size(72, 20);
            btn_Onayla.TabIndex = 2;
            btn_Onayla.Text = "Onayla";
            btn_Onayla.Click += new EventHandler(btn_Onayla_Click);
            // 
            // btn_Vazgec
            // 
            btn_Vazgec.Location = new Point(158, 180);
            btn_Vazgec.Name = "btn_Vazgec";
            btn_Vazgec.Size = new Size(72, 20);
            btn_Vazgec.TabIndex = 3;
            btn_Vazgec.Text = "Vazgeç";
            btn_Vazgec.Click += new EventHandler(btn_Vazgec_Click);
            // 
            // txt_Cihaz
            // 
            txt_Cihaz.Location = new Point(14, 31);
            txt_Cihaz.Name = "txt_Cihaz";
            txt_Cihaz.ReadOnly = true;
            txt_Cihaz.Size = new Size(216, 23);
            txt_Cihaz.TabIndex = 4;
            // 
            // label2
            // 
            label2.Location = new Point(14, 8);
            label2.Name = "label2";
            label2.Size = new Size(100, 20);
            label2.Text = "Cihaz Anahtarı";
            // 
            // FrmLisans
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoScroll = true;
            ClientSize = new Size(238, 240);
            Controls.Add(label2);
            Controls.Add(txt_Cihaz);
            Controls.Add(btn_Vazgec);
            Controls.Add(btn_Onayla);
            Controls.Add(txt_Lisans);
            Controls.Add(label1);
            Menu = mainMenu1;
            Name = "FrmLisans";
            Text = "DRARIZA Yazılım - Lisans";
            Closing += new System.ComponentModel.CancelEventHandler(FrmLisans_Closing);
            ResumeLayout(false);
        }
    }
}
