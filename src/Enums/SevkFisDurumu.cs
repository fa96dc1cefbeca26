namespace TerminalRenkBeden.Enums
{
    public enum SevkFisDurumu
    {
        IRSALIYE
    }
}
