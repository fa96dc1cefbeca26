/*
 * Plain pair of two strings with no behaviour of its own.
 */
namespace TerminalRenkBeden.Entities
{
    public class StringString
    {
        public string String1 { get; set; }
        public string String2 { get; set; }
    }
}
