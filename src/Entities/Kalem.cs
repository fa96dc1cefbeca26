/*
 * Holds one line's stock identity, unit, quantity, multiplier, VAT rate, colour, size and serial
 * numbers as plain settable properties, with no validation or calculation.
 */
using System.Collections.Generic;

namespace TerminalRenkBeden.Entities
{
    public class Kalem
    {
        public int Id { get; set; }
        public int ParentId { get; set; }
        public int StokId { get; set; }
        public string Birim { get; set; }
        public double Miktar { get; set; }
        public double Carpan { get; set; }
        public double SatisKdv { get; set; }
        public string StokCinsi { get; set; }
        public string StokKodu { get; set; }
        public string Barkod { get; set; }
        public string Renk { get; set; }
        public string Beden { get; set; }
        public int? RenkId { get; set; }
        public List<string> SeriNoListe { get; set; }

        public Kalem()
        {
            // A new instance starts with an empty list rather than null, so serial numbers can be
            // added at once.
            SeriNoListe = new List<string>();
        }
    }
}
