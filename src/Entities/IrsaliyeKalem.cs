/*
 * Holds one line of a document as settable fields, plus six read-only properties that convert
 * stored amounts by multiplying them by Kur. None of the stored amounts is derived from another
 * here: Fiyat, Tutar, IskontoTutar, AraToplam, KdvTutari and GenelToplam are kept exactly as
 * assigned, so whatever fills the object must keep them consistent. The Tl properties are computed
 * on every read, so changing Kur changes all six at once.
 */
namespace TerminalRenkBeden.Entities
{
    public class IrsaliyeKalem
    {
        private int _Id;
        private int _StokId;
        private int _SozlesmeKalemId;
        private string _StokKodu;
        private string _StokCinsi;
        private string _Aciklama;
        /// <summary>
        /// GirenMiktar and CikanMiktar are separate fields; nothing here nets one against the other
        /// or against SiparisMiktar.
        /// </summary>
        private decimal _GirenMiktar;
        private decimal _CikanMiktar;
        private decimal _SiparisMiktar;
        private string _Birim;
        /// <summary>
        /// Carpan is only stored; no property in this class multiplies a quantity or an amount by
        /// it.
        /// </summary>
        private decimal _Carpan;

        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        public int StokId
        {
            get { return _StokId; }
            set { _StokId = value; }
        }

        public int SozlesmeKalemId
        {
            get { return _SozlesmeKalemId; }
            set { _SozlesmeKalemId = value; }
        }

        public string StokKodu
        {
            get { return _StokKodu; }
            set { _StokKodu = value; }
        }

        public string StokCinsi
        {
            get { return _StokCinsi; }
            set { _StokCinsi = value; }
        }

        public string Aciklama
        {
            get { return _Aciklama; }
            set { _Aciklama = value; }
        }

        public decimal GirenMiktar
        {
            get { return _GirenMiktar; }
            set { _GirenMiktar = value; }
        }

        public decimal CikanMiktar
        {
            get { return _CikanMiktar; }
            set { _CikanMiktar = value; }
        }

        public decimal SiparisMiktar
        {
            get { return _SiparisMiktar; }
            set { _SiparisMiktar = value; }
        }

        public string Birim
        {
            get { return _Birim; }
            set { _Birim = value; }
        }

        public decimal Carpan
        {
            get { return _Carpan; }
            set { _Carpan = value; }
        }
        
        /// <summary>
        /// KdvDahil is a string, not a bool, and this class never reads it, so no amount is
        /// adjusted because of it.
        /// </summary>
        private string _KdvDahil;
        private string _DovizKodu;
        /// <summary>
        /// Kur defaults to 0 like any decimal field, so every Tl property reads 0 until Kur is
        /// assigned; a Kur of 1 leaves the amounts unchanged.
        /// </summary>
        private decimal _Kur;
        private decimal _Fiyat;
        private decimal _Tutar;
        private decimal _IskontoTutar;
        private decimal _AraToplam;
        private decimal _KdvTutari;
        private decimal _GenelToplam;
        /// <summary>
        /// The three int? fields (RenkId, BankaId, PosId) can hold null, which callers can tell
        /// apart from 0; the plain int ids default to 0 instead.
        /// </summary>
        private int? _RenkId;
        private decimal _IskontoOran;
        private decimal _Kdv;
        private decimal _Otv;

        /// <summary>
        /// Converts the stored price with Kur: for Fiyat 12.50 and Kur 30, FiyatTl is 375.00.
        /// Decimal multiplication throws OverflowException if the product is outside the decimal
        /// range.
        /// </summary>
        public decimal FiyatTl
        {
            get { return Fiyat * Kur; }
        }

        /// <summary>
        /// Follows the same pattern as FiyatTl; each Tl property reads the current fields at call
        /// time and caches nothing.
        /// </summary>
        public decimal TutarTl
        {
            get { return Tutar * Kur; }
        }

        public decimal IskontoTutarTl
        {
            get { return IskontoTutar * Kur; }
        }

        public decimal AraToplamTl
        {
            get { return AraToplam * Kur; }
        }

        public decimal KdvTutariTl
        {
            get { return KdvTutari * Kur; }
        }

        /// <summary>
        /// GenelToplamTl is GenelToplam times Kur, not a sum of the other Tl values, so it matches
        /// them only if GenelToplam was set to match.
        /// </summary>
        public decimal GenelToplamTl
        {
            get { return GenelToplam * Kur; }
        }

        /// <summary>
        /// IskontoOran is stored apart from IskontoTutar; setting one does not recompute the other.
        /// </summary>
        public decimal IskontoOran
        {
            get { return _IskontoOran; }
            set { _IskontoOran = value; }
        }

        public decimal Kdv
        {
            get { return _Kdv; }
            set { _Kdv = value; }
        }

        public decimal Otv
        {
            get { return _Otv; }
            set { _Otv = value; }
        }

        public string KdvDahil
        {
            get { return _KdvDahil; }
            set { _KdvDahil = value; }
        }

        public string DovizKodu
        {
            get { return _DovizKodu; }
            set { _DovizKodu = value; }
        }

        /// <summary>
        /// The assigned value is not checked, so a zero or negative Kur flows straight into every
        /// Tl property.
        /// </summary>
        public decimal Kur
        {
            get { return _Kur; }
            set { _Kur = value; }
        }

        public decimal Fiyat
        {
            get { return _Fiyat; }
            set { _Fiyat = value; }
        }

        public decimal Tutar
        {
            get { return _Tutar; }
            set { _Tutar = value; }
        }

        public decimal IskontoTutar
        {
            get { return _IskontoTutar; }
            set { _IskontoTutar = value; }
        }

        public decimal AraToplam
        {
            get { return _AraToplam; }
            set { _AraToplam = value; }
        }

        public decimal KdvTutari
        {
            get { return _KdvTutari; }
            set { _KdvTutari = value; }
        }

        public decimal GenelToplam
        {
            get { return _GenelToplam; }
            set { _GenelToplam = value; }
        }

        public int? RenkId
        {
            get { return _RenkId; }
            set { _RenkId = value; }
        }
        
        private string _OdemeTipi;
        private string _HareketTipi;
        private string _OzelKod;
        /// <summary>
        /// Aciklama1 to Aciklama3 are independent of Aciklama above; none is copied into another.
        /// </summary>
        private string _Aciklama1;
        private string _Aciklama2;
        private string _Aciklama3;
        private int _SozlesmeId;
        private int _MusteriId;
        private string _SubeKodu;
        private string _DepoKodu;
        private int? _BankaId;
        private int? _PosId;

        public string OdemeTipi
        {
            get { return _OdemeTipi; }
            set { _OdemeTipi = value; }
        }

        public string HareketTipi
        {
            get { return _HareketTipi; }
            set { _HareketTipi = value; }
        }

        public string OzelKod
        {
            get { return _OzelKod; }
            set { _OzelKod = value; }
        }

        public string Aciklama1
        {
            get { return _Aciklama1; }
            set { _Aciklama1 = value; }
        }

        public string Aciklama2
        {
            get { return _Aciklama2; }
            set { _Aciklama2 = value; }
        }

        public string Aciklama3
        {
            get { return _Aciklama3; }
            set { _Aciklama3 = value; }
        }

        public int SozlesmeId
        {
            get { return _SozlesmeId; }
            set { _SozlesmeId = value; }
        }

        public int MusteriId
        {
            get { return _MusteriId; }
            set { _MusteriId = value; }
        }

        public string SubeKodu
        {
            get { return _SubeKodu; }
            set { _SubeKodu = value; }
        }

        public string DepoKodu
        {
            get { return _DepoKodu; }
            set { _DepoKodu = value; }
        }

        public int? BankaId
        {
            get { return _BankaId; }
            set { _BankaId = value; }
        }

        public int? PosId
        {
            get { return _PosId; }
            set { _PosId = value; }
        }

        /// <summary>
        /// SevkFisId and SevkKalemId are plain ints set independently of SozlesmeId and
        /// SozlesmeKalemId; none of these ids is checked here.
        /// </summary>
        private int _SevkFisId;
        private int _SevkKalemId;

        public int SevkFisId
        {
            get { return _SevkFisId; }
            set { _SevkFisId = value; }
        }

        public int SevkKalemId
        {
            get { return _SevkKalemId; }
            set { _SevkKalemId = value; }
        }
    }
}
