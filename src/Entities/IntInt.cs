/*
 * Pair of integers where only the second may be null.
 */
namespace TerminalRenkBeden.Entities
{
    public class IntInt
    {
        public int Value1 { get; set; }
        public int? Value2 { get; set; }
    }
}
