/*
 * Holds one price record for a stock item, with a per-unit price derived from the stored amount.
 */
using System;

namespace TerminalRenkBeden.Entities
{
    public class Fiyat
    {
        public int Id { get; set; }
        public int StokId { get; set; }
        public string Aciklama { get; set; }
        public string FiyatCinsi { get; set; }
        public string DovizKodu { get; set; }
        public string AlisSatis { get; set; }
        public DateTime Tarih { get; set; }
        public string Birim { get; set; }
        public int Vade { get; set; }
        public int TaksitSayisi { get; set; }

        public double Tutar { get; set; }
        public string KdvDahil { get; set; }
        public decimal Carpan { get; set; }

        /// <summary>
        /// Divides Tutar by Carpan, using 1 when Carpan is 0, and rounds to the places in the
        /// YuvarlamaSayisi definition; Tutar 10 with Carpan 3 and 2 places gives 3.33.
        /// </summary>
        public decimal AdetFiyati { get { return Math.Round(Convert.ToDecimal(Tutar) / (Carpan == 0 ? 1 : Carpan), int.Parse(Program.Tanimlar["YuvarlamaSayisi"])); } }
    }
}
