/*
 * Depot record: numeric id, depot code and its branch code.
 */
namespace TerminalRenkBeden.Entities
{
    public class Depo
    {
        public int Id { get; set; }
        public string Kodu { get; set; }
        public string SubeKodu { get; set; }
    }
}
