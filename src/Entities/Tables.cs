/*
 * Plain property classes with no logic of their own. FrmVeriGonder fills DepoTransferFisi objects,
 * together with their line items, before handing each one to ExportDal.DepoFisiGonder.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;
using TerminalRenkBeden.Helpers;

namespace TerminalRenkBeden.Entities
{
    #region Muhasebe Grubu
    public class MuhasebeGrubu
    {
        public int Id { get; set; }
        public string Aciklama { get; set; }
        public string Alis { get; set; }
        public string Satis { get; set; }
        public string AlisIade { get; set; }
        public string SatisIade { get; set; }
        public string Kod { get; set; }
        public int KdvMiktar { get; set; }
    }
    #endregion

    public class DepoTransferFisi
    {
         public int Id { get; set; }
        public string FisNo { get; set; }
        public string AmbarCikisNo { get; set; }
        public DateTime Tarih { get; set; }
        public string GirenDepoKodu { get; set; }
        /// <summary>
        /// Each side of the transfer is stored both as an Id and as a code, and nothing in this
        /// class keeps the two in step.
        /// </summary>
        public int GirenDepoId { get; set; }
        public int CikanDepoId { get; set; }
        public string CikanDepoKodu { get; set; }
        public string TeslimAlan { get; set; }
        public string Sube { get; set; }
        /// <summary>
        /// Stays null until assigned. FrmVeriGonder sets it for each slip from
        /// DepoFisiDal.KalemleriGetir(fis.Id) before any slip is sent.
        /// </summary>
        public List<Kalem> Kalemler { get; set; }
    }
}
