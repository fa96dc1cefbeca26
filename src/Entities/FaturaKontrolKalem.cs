namespace TerminalRenkBeden.Entities
{
    /// <summary>
    /// One line of an invoice check: the quantity the invoice file gives for a barcode and the
    /// quantity scanned so far.
    /// </summary>
    public class FaturaKontrolKalem
    {
        public string Barkod { get; set; }
        public string StokKodu { get; set; }
        public string StokCinsi { get; set; }
        public double Miktar { get; set; }
        public double Okunan { get; set; }

        /// <summary>
        /// What is still missing (never negative); Fazla is what was scanned beyond the invoice.
        /// </summary>
        public double Eksik { get { return Miktar > Okunan ? Miktar - Okunan : 0; } }
        public double Fazla { get { return Okunan > Miktar ? Okunan - Miktar : 0; } }
    }
}
