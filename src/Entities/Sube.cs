/*
 * Branch record holding a numeric id and the branch code.
 */
namespace TerminalRenkBeden.Entities
{
    public class Sube
    {
        public int Id { get; set; }
        public string Kodu { get; set; }
    }
}
