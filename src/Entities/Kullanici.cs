/*
 * Plain data holder for a terminal user; the only code that does work is the constructor, which
 * gives StokGrupKodu ten empty slots.
 */
namespace TerminalRenkBeden.Entities
{
    /// <summary>
    /// Terminal user (rumuz) with the settings and rights read from the ERP and kept in the local
    /// users table.
    /// </summary>
    public class Kullanici
    {
        public int Id { get; set; }
        public string UserID { get; set; }
        public string Kodu { get; set; }
        public string Sifre { get; set; }
        public string Depo { get; set; }
        public string Kasa { get; set; }
        public string Sube { get; set; }
        public string StokSatisFiyatKodu { get; set; }
        public bool TerminalKullanicisiMi { get; set; }
        public string StokAramaFilter { get; set; }
        public string CariAramaFilter { get; set; }
        /// <summary>
        /// The constructor sizes this at ten entries, each null until filled, but the setter can
        /// replace it with an array of any length or with null.
        /// </summary>
        public string[] StokGrupKodu { get; set; }
        public string FaturaAlisDurum { get; set; }
        public string FaturaAlisIadeDurum { get; set; }
        public string FaturaSatisDurum { get; set; }
        public string FaturaSatisIadeDurum { get; set; }
        public bool YeniAlisFat { get; set; }
        public bool YeniAlisIadeFat { get; set; }
        public bool YeniSatisFat { get; set; }
        public bool YeniSatisIadeFat { get; set; }
        public bool YeniAlisIrs { get; set; }
        public bool YeniAlisIadeIrs { get; set; }
        public bool YeniSatisIrs { get; set; }
        public bool YeniSatisIadeIrs { get; set; }
        public bool AlisFiyatiGor { get; set; }
        public bool SayimdaElleAdet { get; set; }
        /// <summary>
        /// Nullable, so a user without a default account holds null rather than 0.
        /// </summary>
        public int? DefaultCariId { get; set; }

        public Kullanici()
        {
            StokGrupKodu = new string[10];
        }
    }
}
