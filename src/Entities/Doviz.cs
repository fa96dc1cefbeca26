/*
 * Currency code paired with its exchange rate, held as decimal.
 */
namespace TerminalRenkBeden.Entities
{
    public class Doviz
    {
        public string DovizKodu { get; set; }
        public decimal Kur { get; set; }
    }
}
