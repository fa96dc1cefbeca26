/*
 * One saved grid column: bound field, header text, width, visibility.
 */
namespace TerminalRenkBeden.Entities
{
    public class GridKolon
    {
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; }
        public bool Visible { get; set; }
    }
}
