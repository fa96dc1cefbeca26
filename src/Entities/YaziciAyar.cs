using System.IO;
using System.Xml.Serialization;

namespace TerminalRenkBeden.Entities
{
    /// <summary>
    /// Invoice printer layout: port name, page size and the X/Y position of each printed field.
    /// XmlSerializer saves every public read/write property, so a property added here is stored and
    /// loaded without further code, and one absent from an older file stays zero.
    /// </summary>
    public class YaziciAyar
    {

        #region Ayarlar

        public string Port { get; set; }

        #region Sayfa Ayarları
        public int SayfaBoyutuX { get; set; }
        public int SayfaBoyutuY { get; set; }


        #endregion


        #region Firma Alanları
        /// <summary>
        /// Yazıcıdaki firma ünvanı X koordinatı
        /// </summary>
        public int FirmaUnvanX { get; set; }
        /// <summary>
        /// Yazıcıdaki firma ünvanı Y koordinatı
        /// </summary>
        public int FirmaUnvanY { get; set; }

        /// <summary>
        /// Yazıcıdaki firma adresi X koordinatı
        /// </summary>
        public int FirmaAdresX { get; set; }

        /// <summary>
        /// Yazıcıdaki firma adresi Y koordinatı
        /// </summary>
        public int FirmaAdresY { get; set; }

        /// <summary>
        /// Yazıcıdaki firma il X koordinatı
        /// </summary>
        public int FirmaIlX { get; set; }

        /// <summary>
        /// Yazıcıdaki firma il Y koordinatı
        /// </summary>
        public int FirmaIlY { get; set; }

        /// <summary>
        /// Yazıcıdaki firma ilçe X koordinatı
        /// </summary>
        public int FirmaIlceX { get; set; }

        /// <summary>
        /// Yazıcıdaki firma ilçe Y koordinatı
        /// </summary>
        public int FirmaIlceY { get; set; }

        /// <summary>
        /// Yazıcıdaki firma vergi dairesi X koordinatı
        /// </summary>
        public int FirmaVergiDairesiX { get; set; }

        /// <summary>
        /// Yazıcıdaki firma vergi dairesi Y koordinatı
        /// </summary>
        public int FirmaVergiDairesiY { get; set; }

        /// <summary>
        /// Yazıcıdaki firma vergi no X koordinatı
        /// </summary>
        public int FirmaVergiNoX { get; set; }

        /// <summary>
        /// Yazıcıdaki firma vergi no Y koordinatı
        /// </summary>
        public int FirmaVergiNoY { get; set; }

        #endregion

        #region Fatura Alanları

        /// <summary>
        /// Yazıcıdaki fatura seri no X koordinatı
        /// </summary>
        public int FaturaSeriNoX { get; set; }
        /// <summary>
        /// Yazıcıdaki fatura seri no Y koordinatı
        /// </summary>
        public int FaturaSeriNoY { get; set; }

        /// <summary>
        /// Yazıcıdaki fatura no X koordinatı
        /// </summary>
        public int FaturaNoX { get; set; }
        /// <summary>
        /// Yazıcıdaki fatura no Y koordinatı
        /// </summary>
        public int FaturaNoY { get; set; }

        /// <summary>
        /// Yazıcıdaki fatura tarihi X koordinatı
        /// </summary>
        public int FaturaTarihX { get; set; }
        /// <summary>
        /// Yazıcıdaki fatura tarihi Y koordinatı
        /// </summary>
        public int FaturaTarihY { get; set; }
        #endregion


        #region Ürün Alanları
        /// <summary>
        /// Yazıcıdaki ürün adı X koordinatı
        /// </summary>
        public int UrunAdiX { get; set; }
        /// <summary>
        /// Yazıcıdaki ürün adı Y koordinatı
        /// </summary>
        public int UrunAdiY { get; set; }

        /// <summary>
        /// Yazıcıdaki ürün adet X koordinatı
        /// </summary>
        public int UrunAdetX { get; set; }

        /// <summary>
        /// Yazıcıdaki ürün adet Y koordinatı
        /// </summary>
        public int UrunAdetY { get; set; }


        /// <summary>
        /// Yazıcıdaki ürün fiyatı X koordinatı
        /// </summary>
        public int UrunFiyatX { get; set; }
        /// <summary>
        /// Yazıcıdaki ürün fiyatı Y koordinatı
        /// </summary>
        public int UrunFiyatY { get; set; }


        /// <summary>
        /// Yazıcıdaki ürün kdv X koordinatı
        /// </summary>
        public int UrunKdvX { get; set; }
        /// <summary>
        /// Yazıcıdaki ürün kdv Y koordinatı
        /// </summary>
        public int UrunKdvY { get; set; }


        /// <summary>
        /// Yazıcıdaki ürün ara toplam X koordinatı
        /// </summary>
        public int UrunAraToplamX { get; set; }
        /// <summary>
        /// Yazıcıdaki ürün ara toplam Y koordinatı
        /// </summary>
        public int UrunAraToplamY { get; set; }
        #endregion

        #region Fatura Sonu

        /// <summary>
        ///  Yazıcıdaki fatura ara toplam X koordinatı
        /// </summary>
        public int FaturaAraToplamX { get; set; }

        /// <summary>
        ///  Yazıcıdaki fatura ara toplam Y koordinatı
        /// </summary>
        public int FaturaAraToplamY { get; set; }

        /// <summary>
        ///  Yazıcıdaki fatura kdv toplam X koordinatı
        /// </summary>
        public int FaturaKdvToplamX { get; set; }
        /// <summary>
        ///  Yazıcıdaki fatura kdv toplam Y koordinatı
        /// </summary>
        public int FaturaKdvToplamY { get; set; }

        /// <summary>
        ///  Yazıcıdaki fatura genel toplam X koordinatı
        /// </summary>
        public int FaturaGenelToplamX { get; set; }

        /// <summary>
        /// Yazıcıdaki fatura genel toplam Y koordinatı
        /// </summary>
        public int FaturaGenelToplamY { get; set; }
        #endregion

        #endregion


        #region Ayarları Yükle ve Kaydet

        /// <summary>
        /// A missing file is not an error: it yields a new instance whose coordinates are all zero
        /// and whose Port is null. A file that exists but does not hold valid XML for this type
        /// makes Deserialize throw InvalidOperationException.
        /// </summary>
        public static YaziciAyar LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                return new YaziciAyar();
            }
            else
            {
                YaziciAyar ayar = null;
                XmlSerializer serializer = new XmlSerializer(typeof(YaziciAyar));
                using (StreamReader sr = new StreamReader(path))
                {
                    // The root element must match the one SaveYaziciAyar writes for YaziciAyar,
                    // otherwise deserialization fails.
                    ayar = (YaziciAyar)(serializer.Deserialize(sr));
                    sr.Close();
                }
                return ayar;
            }
        }

        public static void SaveYaziciAyar(YaziciAyar ayar, string path)
        {
            // FileMode.Create truncates an existing file, so each save replaces the whole layout;
            // the using block closes the stream even if serialization throws.
            using (FileStream fs = new FileStream(path, FileMode.Create))
            {
                // Uses the same type as LoadFromFile so a saved file loads back into the same set
                // of values.
                XmlSerializer serializer = new XmlSerializer(typeof(YaziciAyar));
                serializer.Serialize(fs, ayar);
            }
        }
        #endregion
    }
}
