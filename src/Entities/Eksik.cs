using System;
using System.Collections.Generic;

namespace TerminalRenkBeden.Entities
{
    /// <summary>
    /// Shortage report of a branch's depot, with its lines.
    /// </summary>
    public class Eksik
    {
        public int Id { get; set; }
        public string SubeKodu { get; set; }
        public string DepoKodu { get; set; }
        public DateTime Tarih { get; set; }
        public List<Kalem> Kalemler { get; set; }
    }
}
