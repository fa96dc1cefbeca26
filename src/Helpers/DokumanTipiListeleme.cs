/*
 * Defines a three-value enum whose members take 0, 1 and 2 in declaration order.
 */
using System.Windows.Forms;
using TerminalRenkBeden.Entities;
using System.Data.SqlClient;

namespace TerminalRenkBeden.Helpers
{
    public enum DokumanTipiListeleme
    {
        SadeceSatisFisi,
        SadeceFaturaIrsaliye,
        Tumu,
    }
}
