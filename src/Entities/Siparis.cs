/*
 * Holds one order's header data and its line items as a plain property bag. Every property reads
 * and writes its backing field directly, with no validation, defaults or derived values. A caller
 * fills the header fields and assigns a list to Kalemler. Nothing here computes GenelToplam from
 * the rows or checks that DovizKodu matches Kur.
 */
using System;
using System.Collections.Generic;

namespace TerminalRenkBeden.Entities
{
    public class Siparis
    {
        int id;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        string ssiparisNo;
        public string SiparisNo
        {
            get { return ssiparisNo; }
            set { ssiparisNo = value; }
        }

        bool kdvDaiil;
        public bool KdvDahil
        {
            get { return kdvDaiil; }
            set { kdvDaiil = value; }
        }

        /// <summary>
        /// Holds a reference to the assigned Cari object, which stays null until a caller sets it.
        /// </summary>
        Cari cari;
        public Cari Cari
        {
            get { return cari; }
            set { cari = value; }
        }

        DateTime tarih;
        public DateTime Tarih
        {
            get { return tarih; }
            set { tarih = value; }
        }

        /// <summary>
        /// This is a decimal while Kur and Kdv1–Kdv5 are double. C# has no implicit conversion
        /// between the two, so a line such as GenelToplam * (decimal)Kur needs an explicit cast.
        /// </summary>
        decimal genelToplam;
        public decimal GenelToplam 
        { 
            get { return genelToplam; }
            set { genelToplam = value; }
        }

        string dovizKodu;
        public string DovizKodu
        {
            get { return dovizKodu; }
            set { dovizKodu = value; }
        }

        double kur;
        public double Kur
        {
            get { return kur; }
            set { kur = value; }
        }

        /// <summary>
        /// Kdv1 to Kdv5 are five independent double slots with no link to each other or to KdvDahil
        /// in this class.
        /// </summary>
        double kdv1;
        public double Kdv1
        {
            get { return kdv1; }
            set { kdv1 = value; }
        }

        double kdv2;
        public double Kdv2
        {
            get { return kdv2; }
            set { kdv2 = value; }
        }

        double kdv3;
        public double Kdv3
        {
            get { return kdv3; }
            set { kdv3 = value; }
        }

        double kdv4;
        public double Kdv4
        {
            get { return kdv4; }
            set { kdv4 = value; }
        }

        double kdv5;
        public double Kdv5
        {
            get { return kdv5; }
            set { kdv5 = value; }
        }

        string subekodu;
        public string SubeKodu
        {
            get { return subekodu; }
            set { subekodu = value; }
        }

        string vergiDairesi;
        public string VergiDairesi
        {
            get { return vergiDairesi; }
            set { vergiDairesi = value; }
        }

        string vergiNo;
        public string VergiNo
        {
            get { return vergiNo; }
            set { vergiNo = value; }
        }

        string tip;
        public string Tip
        {
            get { return tip; }
            set { tip = value; }
        }


        /// <summary>
        /// The field is named vade but is exposed as VadeGun. It is an int that defaults to 0 when
        /// never set.
        /// </summary>
        int vade;
        public int VadeGun
        {
            get { return vade; }
            set { vade = value; }
        }

        string kasakodu;
        public string KasaKodu
        {
            get { return kasakodu; }
            set { kasakodu = value; }
        }

        /// <summary>
        /// Kalemler is null until a list is assigned, so callers must set it before calling Add or
        /// iterating.
        /// </summary>
        List<DokumanRow> kalemler;
        public List<DokumanRow> Kalemler 
        {
            get { return kalemler; }
            set { kalemler = value; }
        }
    }
}
