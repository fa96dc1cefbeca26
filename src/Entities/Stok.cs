/*
 * Holds one stock record's fields as plain settable properties and adds two helpers: a display
 * string built from Cinsi and Kodu, and a price lookup that picks AlisFiyat or SatisFiyat by a
 * one-character code.
 */
using System;

namespace TerminalRenkBeden.Entities
{
    public class Stok
    {
        public int Id { get; set; }
        
        public string Kodu { get; set; }

        public string Cinsi { get; set; }

        public string Barkodu { get; set; }

        public Nullable<Int32> MuhGrupId { get; set; }

        public double AlisKdv { get; set; }

        public double SatisKdv { get; set; }

        public string AlisMuhHesapKodu { get; set; }

        public string SatisMuhHesapKodu { get; set; }

        public string AlisIadeMuhHesapKodu { get; set; }

        public string SatisIadeMuhHesapKodu { get; set; }

        public string MuhGrupKodu { get; set; }

        public double AlisFiyat { get; set; }

        public double SatisFiyat { get; set; }

        public double Iskonto { get; set; }

        public double Carpan { get; set; }

        public string BarkodTipi { get; set; }

        public DateTime UpdateTime { get; set; }

        public bool Yeni { get; set; }

        public string Birim { get; set; }

        public string Renk { get; set; }

        public string Beden { get; set; }

        public Nullable<Int32> RenkId { get; set; }

        public bool SeriNoTakibi { get; set; }

        public override string ToString()
        {
            // For example, Cinsi "Kalem" and Kodu "K1" give "Kalem( K1 ) ", with a trailing space;
            // a null part concatenates as empty text.
            return Cinsi + "( " + Kodu + " ) ";
        }

        /// <summary>
        /// The match is case-sensitive, so 'a' or 's' falls through to 0, and any unknown code
        /// returns the same 0 as a real zero price.
        /// </summary>
        public double GetFiyat(char tip)
        {
            if (tip == 'A')
            {
                return AlisFiyat;
            }
            else if (tip == 'S')
            {
                return SatisFiyat;
            }
            return 0;
        }
    }
}
