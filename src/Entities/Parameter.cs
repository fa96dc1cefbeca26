namespace TerminalRenkBeden.Entities
{
    /// <summary>
    /// A named setting of params.config; Value holds "True" or "False".
    /// </summary>
    public class Parameter
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
