/*
 * A data class for one row, with a default constructor that takes its currency code from program
 * settings and a copy constructor that duplicates a row field by field.
 */
using System.Collections.Generic;

namespace TerminalRenkBeden.Entities
{
    public class DokumanRow
    {
        public int Id { get; set; }

        public int SiparisKalemId { get; set; }

        public int StokId { get; set; }

        public int ParentId { get; set; }

        public string Birim { get; set; }

        public double Miktar { get; set; }

        public double Carpan { get; set; }

        public string StokCinsi { get; set; }

        public string StokKodu { get; set; }

        public string Barkod { get; set; }

        public string DepoKodu { get; set; }

        public string DovizKodu { get; set; }

        public string Renk { get; set; }

        public string Beden { get; set; }

        public double KdvOrani { get; set; }

        public double AlisKdv { get; set; }

        public double SatisKdv { get; set; }

        public double Fiyat { get; set; }

        public double Tutar { get; set; }

        public double IskontoYuzde { get; set; }

        public double IskontoTutar { get; set; }

        public double AraTop { get; set; }

        public double KdvTutar { get; set; }

        public double GenelToplam { get; set; }

        public double Kur { get; set; }

        public int Vade { get; set; }

        public int TaksitSayisi { get; set; }

        public int? RenkId { get; set; }

        //Custom Property

        public double AdetFiyati
        {
            // Divides the price by the multiplier and falls back to the plain price when the
            // multiplier is 0. Double division by zero would give infinity or NaN, not an
            // exception. For example, Fiyat 120 with Carpan 12 gives 10, and with Carpan 0 it
            // gives 120.
            get { return Carpan == 0 ? Fiyat : Fiyat / Carpan; }
        }

        public bool SeriNoTakibi { get; set; }
        public List<string> SeriNoListe { get; set; }

        public DokumanRow()
        {
            SeriNoListe = new List<string>();
            // The currency lookup in Program.Tanimlar runs for each new row, so rows take the
            // current setting at the time they are made.
            DovizKodu = Program.Tanimlar["DovizKodu"];
        }

        /// <summary>
        /// Copies every settable property from the source, currency included, and does not read the
        /// settings. A property added to the class must also be copied here, or copies will lose
        /// it. A null SeriNoListe on the source makes the List constructor throw.
        /// </summary>
        public DokumanRow(DokumanRow row)
        {
            Id = row.Id;
            StokId = row.StokId;
            ParentId = row.ParentId;
            Birim = row.Birim;
            Miktar = row.Miktar;
            Carpan = row.Carpan;
            StokCinsi = row.StokCinsi;
            StokKodu = row.StokKodu;
            Barkod = row.Barkod;
            DepoKodu = row.DepoKodu;
            DovizKodu = row.DovizKodu;
            Renk = row.Renk;
            Beden = row.Beden;
            KdvOrani = row.KdvOrani;
            AlisKdv = row.AlisKdv;
            SatisKdv = row.SatisKdv;
            Fiyat = row.Fiyat;
            Tutar = row.Tutar;
            IskontoYuzde = row.IskontoYuzde;
            IskontoTutar = row.IskontoTutar;
            AraTop = row.AraTop;
            KdvTutar = row.KdvTutar;
            GenelToplam = row.GenelToplam;
            Kur = row.Kur;
            Vade = row.Vade;
            RenkId = row.RenkId;
            SeriNoTakibi = row.SeriNoTakibi;
            // A list of its own, so serials added to either row stay on that row.
            SeriNoListe = new List<string>(row.SeriNoListe);
            SiparisKalemId = row.SiparisKalemId;
            TaksitSayisi = row.TaksitSayisi;
        }
    }
}
