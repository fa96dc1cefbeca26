/*
 * A plain data holder for one Barkod: each of four properties reads and writes its own private
 * field with no checks, so null strings and zero ids pass through unchanged.
 */
namespace TerminalRenkBeden.Entities
{
    public class Barkod
    {
        private int _Id;
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private int _StokId;
        /// <summary>
        /// Only a number is stored; nothing here checks it against another record.
        /// </summary>
        public int StokId
        {
            get { return _StokId; }
            set { _StokId = value; }
        }

        private string _Kodu;
        public string Kodu
        {
            get { return _Kodu; }
            set { _Kodu = value; }
        }

        private string _BarkodTipi;
        public string BarkodTipi
        {
            get { return _BarkodTipi; }
            set { _BarkodTipi = value; }
        }

    }
}
