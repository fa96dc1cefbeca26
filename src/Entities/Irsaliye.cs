/*
 * Holds the header of a delivery document (numbers, date, codes, customer and shipping fields)
 * together with its line items, and derives every money total from those items on each read. The
 * totals are not stored: each getter runs a LINQ pass over Kalemler, so changing or adding an item
 * changes every total at once. The five Kdv fields act as rate slots, and the per-slot getters
 * group item VAT by exact match against them. The Doviz totals weight each item by that item's own
 * Kur.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TerminalRenkBeden.Entities
{
    /// <summary>
    /// Header and line items of one document; all totals are read-only and recomputed on each
    /// access.
    /// </summary>
    public class Irsaliye
    {
        #region Properties        
        public int Id { get; set; }
        public string IrsaliyeNo { get; set; }
        public string SeriNo { get; set; }
        public DateTime Tarih { get; set; } 
        /// <summary>
        /// Rate slots compared by exact decimal equality with IrsaliyeKalem.Kdv in the per-slot
        /// getters; an unset slot stays 0 and so matches every zero-rate item.
        /// </summary>
        public decimal Kdv1 { get; set; }
        public decimal Kdv2 { get; set; }
        public decimal Kdv3 { get; set; }
        public decimal Kdv4 { get; set; }
        public decimal Kdv5 { get; set; }
        #endregion

        #region Special Codes
        public string KasaKodu { get; set; }
        public string DepoKodu { get; set; }
        public string SubeKodu { get; set; }
        public string RumuzKodu { get; set; }
        #endregion
        
        #region Informations
        public string KdvDahil { get; set; }
        public string DovizKodu { get; set; }
        /// <summary>
        /// Header rate; the Doviz getters below do not read it and multiply by each item's own Kur
        /// instead.
        /// </summary>
        public decimal Kur { get; set; }
        public string MuhasebeEntegreEdildi { get; set; }
        public string StokEntegreEdildi { get; set; }
        public string CariEntegreEdildi { get; set; }
        public string EntegreKodu { get; set; }
        public string OzelKod { get; set; }
        #endregion

        #region Customer Properties
        public int MusteriId { get; set; }
        public string Unvan { get; set; }
        public string VergiDairesi { get; set; }
        public string VergiNo { get; set; }
        public string Adres1 { get; set; }
        public string Adres2 { get; set; }
        public string Ilce { get; set; }
        public string Sehir { get; set; }
        public string PostaKodu { get; set; }
        #endregion

        #region V.Properties
        public string SevkAdres1 { get; set; }
        public string SevkAdres2 { get; set; }
        public string SevkIlce { get; set; }
        public string SevkSehir { get; set; }
        public string SevkPostaKodu { get; set; }
        public string SevkTeslimAlan { get; set; }
        public string SevkTelefon { get; set; }
        public string Aciklama { get; set; }
        #endregion

        #region Element Lists

        /// <summary>
        /// Set to an empty list by the constructor; if replaced with null, every calculated getter
        /// throws from Enumerable.Sum.
        /// </summary>
        public List<IrsaliyeKalem> Kalemler { get; set; }
        #endregion

        #region Calculations

        public decimal IskontoOrani
        {
            get
            {
                // The Tutar > 0 check keeps the division from hitting zero, and an empty or
                // zero-amount list returns 0. For example, discounts 10 and 5 on amounts 100 and
                // 50 give 15 / 150 * 100 = 10.
                return Tutar > 0 ? (Kalemler.Sum(m => m.IskontoTutar) / Kalemler.Sum(m => m.Tutar)) * 100 : 0;
            }
        }

        public decimal Tutar
        {
            get
            {
                return Kalemler.Sum(m => m.Tutar);
            }
        }

        public decimal IskontoTutar
        {
            get
            {
                return Kalemler.Sum(m => m.IskontoTutar);
            }
        }

        public decimal KdvTutar
        {
            get
            {
                return Kalemler.Sum(m => m.KdvTutari);
            }
        }

        public decimal AraToplam
        {
            get
            {
                return Kalemler.Sum(m => m.AraToplam);
            }
        }

        public decimal Kdv1Tutar
        {
            get
            {
                // Items whose Kdv matches no slot count only in KdvTutar. If two slots hold the
                // same rate, those items count in both slot totals, so the slot totals then add up
                // to more than KdvTutar.
                return Kalemler.Where(m => m.Kdv == Kdv1).Sum(m => m.KdvTutari);
            }
        }

        public decimal Kdv2Tutar
        {
            get
            {
                return Kalemler.Where(m => m.Kdv == Kdv2).Sum(m => m.KdvTutari);
            }
        }

        public decimal Kdv3Tutar
        {
            get
            {
                return Kalemler.Where(m => m.Kdv == Kdv3).Sum(m => m.KdvTutari);
            }
        }

        public decimal Kdv4Tutar
        {
            get
            {
                return Kalemler.Where(m => m.Kdv == Kdv4).Sum(m => m.KdvTutari);
            }
        }

        public decimal Kdv5Tutar
        {
            get
            {
                return Kalemler.Where(m => m.Kdv == Kdv5).Sum(m => m.KdvTutari);
            }
        }

        public decimal GenelToplam
        {
            get
            {
                return Kalemler.Sum(m => m.GenelToplam);
            }
        }

        public decimal DovizTutar
        {
            get
            {
                // Each item is converted with its own rate. An item with Tutar 200 and Kur 2 adds
                // 400, whatever the header Kur holds.
                return Kalemler.Sum(m => m.Tutar * m.Kur);
            }
        }

        public decimal DovizIskontoTutar
        {
            get
            {
                return Kalemler.Sum(m => m.IskontoTutar * m.Kur);
            }
        }

        public decimal DovizKdvTutar
        {
            get
            {
                return Kalemler.Sum(m => m.KdvTutari * m.Kur);
            }
        }

        public decimal DovizAraToplam
        {
            get
            {
                return Kalemler.Sum(m => m.AraToplam * m.Kur);
            }
        }
        public decimal DovizKdv1Tutar
        {
            get
            {
                // Uses the same exact slot matching as Kdv1Tutar, with each item's VAT scaled by
                // that item's Kur.
                return Kalemler.Where(m => m.Kdv == Kdv1).Sum(m => m.KdvTutari * m.Kur);
            }
        }

        public decimal DovizKdv2Tutar
        {
            get
            {
                return Kalemler.Where(m => m.Kdv == Kdv2).Sum(m => m.KdvTutari * m.Kur);
            }
        }

        public decimal DovizKdv3Tutar
        {
            get
            {
                return Kalemler.Where(m => m.Kdv == Kdv3).Sum(m => m.KdvTutari * m.Kur);
            }
        }

        public decimal DovizKdv4Tutar
        {
            get
            {
                return Kalemler.Where(m => m.Kdv == Kdv4).Sum(m => m.KdvTutari * m.Kur);
            }
        }

        public decimal DovizKdv5Tutar
        {
            get
            {
                return Kalemler.Where(m => m.Kdv == Kdv5).Sum(m => m.KdvTutari * m.Kur);
            }
        }

        public decimal DovizGenelToplam
        {
            get
            {
                // Sums each item's GenelToplam times its Kur; an item with a Kur of 0 adds
                // nothing.
                return Kalemler.Sum(m => m.GenelToplam * m.Kur);
            }
        }
        #endregion

        #region Constructor
        public Irsaliye()
        {
            // Starting with an empty list lets the totals return 0 on a new instance instead of
            // failing before any items are added.
            Kalemler = new List<IrsaliyeKalem>();
        }
        #endregion
    }
}
