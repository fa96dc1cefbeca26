using System;

namespace TerminalRenkBeden.Entities
{
    /// <summary>
    /// A line to deliver: a credit sale's contract line or a planned shipment line. Adet is the
    /// quantity the user delivers now.
    /// </summary>
    public class UrunTeslim
    {
        public int Id { get; set; }
        public int StokId { get; set; }
        public int? RenkId { get; set; }
        public string StokKodu { get; set; }
        public string StokCinsi { get; set; }
        public string Barkod { get; set; }
        public decimal Miktar { get; set; }
        public decimal Adet { get; set; }
        public DateTime? Tarih { get; set; }
        public DateTime? TeslimTarihi { get; set; }
        public int MusteriId { get; set; }
        public string MusteriAdi { get; set; }
        public int SozlesmeId { get; set; }
        public int SevkFisId { get; set; }
        public int SevkKalemId { get; set; }
    }
}
