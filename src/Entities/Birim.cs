namespace TerminalRenkBeden.Entities
{
    /// <summary>
    /// Stoğa ait birimleri temsil eden sınıf
    /// </summary>
    public class Birim
    {
        /// <summary>
        /// Birim id
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Birim Adı
        /// </summary>
        public string Ad { get; set; }
        /// <summary>
        /// Birimin çarpanı
        /// </summary>
        public double Carpan { get; set; }

        /// <summary>
        /// Returns Ad so controls that list Birim objects, such as a combo box, show the unit name.
        /// </summary>
        public override string ToString()
        {
            return Ad;
        }
    }
}
