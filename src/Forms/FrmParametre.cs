/*
 * Shows a settings form whose checkboxes mirror boolean entries in the shared Program.Parameters
 * list, each entry matched by the checkbox name with its leading "chck" removed. The constructor
 * fills the boxes after InitializeComponent creates them. Kaydet writes every box back as "True"
 * or "False" text, serializes the whole list to Program.ParametreDosyasi and closes, while Vazgeç
 * closes without touching the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TerminalRenkBeden.Entities;
using System.Linq;

namespace TerminalRenkBeden.Forms
{
    public partial class FrmParametre : FrmBase
    {
        public FrmParametre()
        {
            // Must run first, because the checkboxes read below are null until the designer code
            // creates them.
            InitializeComponent();

            chckAyniKalemdeYeniSatir.Checked = GetParamBoolean(GetParamName(chckAyniKalemdeYeniSatir));

            chckDepoTransferiVisible.Checked = GetParamBoolean(GetParamName(chckDepoTransferiVisible));
            chckEksikBildirmeVisible.Checked = GetParamBoolean(GetParamName(chckEksikBildirmeVisible));
            chckEtiketYazdirVisible.Checked = GetParamBoolean(GetParamName(chckEtiketYazdirVisible));
            chckFaturaKontrolVisible.Checked = GetParamBoolean(GetParamName(chckFaturaKontrolVisible));
            chckFiyatGorVisible.Checked = GetParamBoolean(GetParamName(chckFiyatGorVisible));
            chckSatisFisiVisible.Checked = GetParamBoolean(GetParamName(chckSatisFisiVisible));
            chckSayimVisible.Checked = GetParamBoolean(GetParamName(chckSayimVisible));
            chckSiparisAcmaVisible.Checked = GetParamBoolean(GetParamName(chckSiparisAcmaVisible));
            chckSiparisKapatmaVisible.Checked = GetParamBoolean(GetParamName(chckSiparisKapatmaVisible));
            chckUrunTeslimatiVisible.Checked = GetParamBoolean(GetParamName(chckUrunTeslimatiVisible));
        }

        private void btn_Kaydet_Click(object sender, EventArgs e)
        {
            // Single throws if no parameter or more than one has this name, so each name must
            // occur exactly once in the list; a throw here leaves earlier boxes already written
            // into the list in memory but the file unsaved.
            Program.Parameters.Single(m => m.Name == GetParamName(chckAyniKalemdeYeniSatir)).Value = chckAyniKalemdeYeniSatir.Checked.ToString();

            Program.Parameters.Single(m => m.Name == GetParamName(chckDepoTransferiVisible)).Value = chckDepoTransferiVisible.Checked.ToString();
            Program.Parameters.Single(m => m.Name == GetParamName(chckEksikBildirmeVisible)).Value = chckEksikBildirmeVisible.Checked.ToString();
            Program.Parameters.Single(m => m.Name == GetParamName(chckEtiketYazdirVisible)).Value = chckEtiketYazdirVisible.Checked.ToString();
            Program.Parameters.Single(m => m.Name == GetParamName(chckFaturaKontrolVisible)).Value = chckFaturaKontrolVisible.Checked.ToString();
            Program.Parameters.Single(m => m.Name == GetParamName(chckFiyatGorVisible)).Value = chckFiyatGorVisible.Checked.ToString();
            Program.Parameters.Single(m => m.Name == GetParamName(chckSatisFisiVisible)).Value = chckSatisFisiVisible.Checked.ToString();
            Program.Parameters.Single(m => m.Name == GetParamName(chckSayimVisible)).Value = chckSayimVisible.Checked.ToString();
            Program.Parameters.Single(m => m.Name == GetParamName(chckSiparisAcmaVisible)).Value = chckSiparisAcmaVisible.Checked.ToString();
            Program.Parameters.Single(m => m.Name == GetParamName(chckSiparisKapatmaVisible)).Value = chckSiparisKapatmaVisible.Checked.ToString();
            Program.Parameters.Single(m => m.Name == GetParamName(chckUrunTeslimatiVisible)).Value = chckUrunTeslimatiVisible.Checked.ToString();

            // Runs after all assignments, so the file is written once with every new value.
            SaveParameters();
            Close();
        }

        private string GetParamName(CheckBox chck)
        {
            // TrimStart removes any leading run of the characters c, h and k rather than the
            // literal prefix, so "chckSayimVisible" becomes "SayimVisible"; the Tag values set in
            // the designer are not used.
            return chck.Name.TrimStart("chck".ToCharArray());
        }

        private void btn_Vazgec_Click(object sender, EventArgs e)
        {
            // Closing here drops any box changes, since nothing was copied into
            // Program.Parameters.
            Close();
        }

        private static void SaveParameters()
        {
            SerializeConfig<List<Parameter>>.Serialize(Program.ParametreDosyasi, Program.Parameters);
        }
    }
}
