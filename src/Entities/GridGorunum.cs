using System.Collections.Generic;

namespace TerminalRenkBeden.Entities
{
    /// <summary>
    /// Saved column layout of one grid of one form.
    /// </summary>
    public class GridGorunum
    {
        public string FormName { get; set; }
        public string GridName { get; set; }
        public List<GridKolon> KolonGorunum { get; set; }
    }
}
