/*
 * Holds one account record as plain fields behind get/set properties, with no validation or
 * derived values, so whatever a caller assigns is stored and returned unchanged; ToString gives
 * its text form from Unvan.
 */
namespace TerminalRenkBeden.Entities
{
    public class Cari
    {
        private int _Id;
        private string _HesapKodu;
        private string _Unvan;
        private string _StokFiyatKodu;
        private int _Muafiyet;
        /// <summary>
        /// Iskonto is a double, while the amounts in IrsaliyeKalem are decimal, so moving a value
        /// between them needs an explicit cast.
        /// </summary>
        private double _Iskonto;
        private string _VergiDairesi;
        private string _VergiHesapNo;
        private string _Adres;
        private string _Il;
        private string _Ilce;
        /// <summary>
        /// EfaturaKullanicisi reads false until it is assigned, like any bool field.
        /// </summary>
        private bool _EfaturaKullanicisi;

        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        public string HesapKodu
        {
            get { return _HesapKodu; }
            set { _HesapKodu = value; }
        }

        public string Unvan
        {
            get { return _Unvan; }
            set { _Unvan = value; }
        }

        public string StokFiyatKodu
        {
            get { return _StokFiyatKodu; }
            set { _StokFiyatKodu = value; }
        }

        public int Muafiyet
        {
            get { return _Muafiyet; }
            set { _Muafiyet = value; }
        }

        public double Iskonto
        {
            get { return _Iskonto; }
            set { _Iskonto = value; }
        }

        public string VergiDairesi
        {
            get { return _VergiDairesi; }
            set { _VergiDairesi = value; }
        }

        public string VergiHesapNo
        {
            get { return _VergiHesapNo; }
            set { _VergiHesapNo = value; }
        }

        public string Adres
        {
            get { return _Adres; }
            set { _Adres = value; }
        }

        public string Il
        {
            get { return _Il; }
            set { _Il = value; }
        }

        public string Ilce
        {
            get { return _Ilce; }
            set { _Ilce = value; }
        }

        public bool EfaturaKullanicisi
        {
            get { return _EfaturaKullanicisi; }
            set { _EfaturaKullanicisi = value; }
        }

        /// <summary>
        /// Returns Unvan as is, so a list or combo box that shows Cari objects without a display
        /// member shows this text; if Unvan was never set, the result is null.
        /// </summary>
        public override string ToString()
        {
            return this.Unvan;
        }
    }
}
