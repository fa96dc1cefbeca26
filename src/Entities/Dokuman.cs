using System;
using System.Collections.Generic;
using System.Linq;

namespace TerminalRenkBeden.Entities
{
    /// <summary>
    /// Document entered on the device: invoice, waybill (Tip is one of the eight codes) or sales
    /// slip (Tip "SATISFISI").
    /// </summary>
    public class Dokuman
    {
        private static readonly Dictionary<string, string> Tipler = new Dictionary<string, string>
        {
            { "AF", "Alış Faturası" },
            { "AIF", "Alış İade Faturası" },
            { "SF", "Satış Faturası" },
            { "SIF", "Satış İade Faturası" },
            { "AI", "Alış İrsaliyesi" },
            { "AII", "Alış İade İrsaliyesi" },
            { "SI", "Satış İrsaliyesi" },
            { "SII", "Satış İade İrsaliyesi" },
        };

        public int Id { get; set; }
        public string Tip { get; set; }
        public string SatisFisiTip { get; set; }
        public DateTime Tarih { get; set; }
        public string EvrakSeriNo { get; set; }
        public string EvrakNo { get; set; }
        public string SubeKodu { get; set; }
        public string DepoKodu { get; set; }
        public Cari Cari { get; set; }
        public bool KdvDahil { get; set; }
        public bool EFatura { get; set; }
        public string DovizKodu { get; set; }
        public double Kur { get; set; }
        public double Tutar { get; set; }
        public double KalemIskonto { get; set; }
        public double AraToplam { get; set; }
        public double Kdv1 { get; set; }
        public double Kdv2 { get; set; }
        public double Kdv3 { get; set; }
        public double Kdv4 { get; set; }
        public double Kdv5 { get; set; }
        public double Kdv1Toplam { get; set; }
        public double Kdv2Toplam { get; set; }
        public double Kdv3Toplam { get; set; }
        public double Kdv4Toplam { get; set; }
        public double Kdv5Toplam { get; set; }
        public double ToplamKdv { get; set; }
        public double GenelToplam { get; set; }
        public DateTime VadeTarihi { get; set; }
        public int VadeGun { get; set; }
        public int SiparisId { get; set; }
        public string SiparisTip { get; set; }
        public List<DokumanRow> Kalemler { get; set; }

        /// <summary>
        /// With gorunum true turns a document code (AF, SII, ...) into its display name, with false
        /// a display name back into its code. Anything else is returned unchanged.
        /// </summary>
        public static string TipDonustur(string tip, bool gorunum)
        {
            if (gorunum)
                return Tipler.ContainsKey(tip) ? Tipler[tip] : tip;

            return Tipler.Where(m => m.Value == tip).Select(m => m.Key).DefaultIfEmpty(tip).First();
        }
    }
}
