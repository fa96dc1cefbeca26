using System.Windows.Forms;

namespace TerminalRenkBeden.Helpers
{
    public static class TextBoxExtensions
    {
        /// <summary>
        /// Focuses the box and selects its whole text, so the next scan or key replaces it.
        /// </summary>
        public static void SelectAllText(this TextBox textBox)
        {
            textBox.Focus();
            textBox.SelectAll();
        }
    }
}
