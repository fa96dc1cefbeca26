/*
 * A MySQL data-access layer for the terminal, built only of static methods. Each method opens its
 * own connection from Dal.DrarizaConnString and passes caller values through AddParameter where a
 * command needs them. It maps reader rows into entity objects with the Read* helper extensions and
 * closes the connection in a finally block. Calls share no state apart from that connection string
 * and Program.Kullanici.Kodu, which the shipment listing and the label queue read for the
 * signed-in user. The work covers contract deliveries and shipment plans, stock lookup by barcode
 * or text, customer search and risk limits, open orders with their lines, label print requests and
 * the server clock.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.ComponentModel;

using TerminalRenkBeden.Entities;
using TerminalRenkBeden.Helpers;

namespace TerminalRenkBeden
{
    /// <summary>
    /// No method keeps a connection or other state between calls, so the methods do not depend on
    /// one another and need no call order.
    /// </summary>
    public static class DrarizaDal
    {
        /// <summary>
        /// Lists contracted goods for one customer that still await delivery. Reads only the id,
        /// code, name, stock, colour and remaining quantity columns, although the query computes
        /// far more; each line carries the customer id the waybill is written for.
        /// </summary>
        public static List<UrunTeslim> TeslimEdilecekUrunler(int musteriId)
        {
            // The script first stores permission flags and the user's branch and company in
            // session variables. Where a flag is 0, WHERE narrows rows to the current branch, the
            // current company, or movements whose createuser or updateuser prefix before '@'
            // equals @mysqlusername, which the script never SETs itself. The remainder is assigned
            // into @kalanmiktar per row and reused by the next two columns. Sold 10, returned 2,
            // invoiced 3, shipped 4 and shipment-returned 1 gives 10-2-3-4+1 = 2, so the row stays
            // with KalanMiktar 2 and Tamamlandi 'H'. With 6 shipped it is 0 and HAVING drops the
            // row.
            string sql = @"
SET @DBSF = `CHECKUSERCAN`('PESIN/TAKSITLI SATIS', 'DIGER SUBELERE AIT SATISLARI GOREBILIR');
SET @DBFF = `CHECKUSERCAN`('PESIN/TAKSITLI SATIS', 'DIGER FIRMALARA AIT SATISLARI GOREBILIR');
SET @UBSF = `CHECKUSERCAN`('PESIN/TAKSITLI SATIS', 'DIGER KULLANICILARA AIT SATISLARI GOREBILIR');
SET @SUBE = GETRUMUZVARFUNC('SUBELER', 'SUBEKODU', '');
SET @FIRMA = GETFIRMAKODU(@SUBE);
CALL getmysqlusername();

SET @kalanmiktar = CAST(0 AS decimal(18, 6));

SELECT
  stokhareket.id, stokhareket.stokid,stokhareket.renkid, stokhareket.kodu, stokhareket.cinsi, stokhareket.sozlesmeid,

  CONCAT(IFNULL(CAST(stokhareket.cinsi AS char(255)), ''), ' ',
  IFNULL((SELECT
      stokrenkler.renkadi
    FROM stokrenkler
    WHERE stokrenkler.id = StokHareket.renkid), ''), ' ',
  IFNULL((SELECT
      stokrenkler.beden
    FROM stokrenkler
    WHERE stokrenkler.id = StokHareket.renkid), '')
  ) Cinsi2,
  
  stok.grupkodu1,
  stok.grupkodu2,
  stok.grupkodu3,
  stok.grupkodu4,
  stok.grupkodu5,
  stok.grupkodu6,
  stok.grupkodu7,
  stok.grupkodu8,
  stok.grupkodu9,
  stok.grupkodu10,

  (CASE `stokhareket`.`Tip` WHEN 'S' THEN 'Satis' WHEN 'SI' THEN 'Iade' END) AS `islem`,
  (CASE `stokhareket`.`Tip` WHEN 'S' THEN `stokhareket`.`DOVIZBrutGenelToplam` WHEN 'SI' THEN (`stokhareket`.`DOVIZBrutGenelToplam` * -(1)) END) AS `GenelToplam2`,
  IF((`stokhareket`.`BGirenMiktar` > 0), (-(1) * `stokhareket`.`BGirenMiktar`), `stokhareket`.`BCikanMiktar`) AS `Miktar`,

  IFNULL((stokhareket.BCikanMiktar - `vw_sozlesmefatura`.`iadeMiktar`), 0) AS `NetSatilan`,
  IFNULL(`vw_sozlesmefatura`.`iadeMiktar`, 0) iadeMiktar,

  IFNULL(`vw_sozlesmefatura`.`FaturalasanMiktar`, 0) + IFNULL(`vw_sozlesmefatura`.`SevkMiktar`, 0) - IFNULL(`vw_sozlesmefatura`.`SevkIadeMiktar`, 0) FaturalasanMiktar,

  (CASE WHEN (((stokhareket.BCikanMiktar - IFNULL(`vw_sozlesmefatura`.`iadeMiktar`, 0)) - (IFNULL(`vw_sozlesmefatura`.`FaturalasanMiktar`, 0) - IFNULL(`vw_sozlesmefatura`.`FaturaIadeMiktar`, 0))) < 0) THEN ABS(((stokhareket.BCikanMiktar - IFNULL(`vw_sozlesmefatura`.`iadeMiktar`, 0)) - (IFNULL(`vw_sozlesmefatura`.`FaturalasanMiktar`, 0) - IFNULL(`vw_sozlesmefatura`.`FaturaIadeMiktar`, 0)))) ELSE 0 END) AS `satisiadefaturamiktari`,

  -- (case when (((stokhareket.BCikanMiktar - ifnull(`vw_sozlesmefatura`.`iadeMiktar`,0)) - ifnull(`vw_sozlesmefatura`.`FaturalasanMiktar`,0)) <= 0) then 0 else ((stokhareket.BCikanMiktar - ifnull(`vw_sozlesmefatura`.`iadeMiktar`,0)) - ifnull(`vw_sozlesmefatura`.`FaturalasanMiktar`,0)) end) AS `KalanMiktar` ,

  -- if((case when (((stokhareket.BCikanMiktar - ifnull(`vw_sozlesmefatura`.`iadeMiktar`,0)) - ifnull(`vw_sozlesmefatura`.`FaturalasanMiktar`,0)) <= 0) then 0 else ((BCikanMiktar - ifnull(`vw_sozlesmefatura`.`iadeMiktar`,0)) - ifnull(`vw_sozlesmefatura`.`FaturalasanMiktar`,0)) end) <=0,'E','H') Tamamlandi,

  @kalanmiktar := stokhareket.BCikanMiktar - IFNULL(`vw_sozlesmefatura`.`iadeMiktar`, 0) - IFNULL(`vw_sozlesmefatura`.`FaturalasanMiktar`, 0) - IFNULL(`vw_sozlesmefatura`.`SevkMiktar`, 0) + IFNULL(`vw_sozlesmefatura`.`SevkIadeMiktar`, 0) KalanMiktar2,

  IF(@kalanmiktar <= 0, 0, @kalanmiktar) AS `KalanMiktar`,
  IF(@kalanmiktar <= 0, 'E', 'H') AS `Tamamlandi`,

  `vw_sozlesmefatura`.`FaturaNolar`

FROM stokhareket USE INDEX (musteriid)

  LEFT JOIN `stokrenkler`
    ON (`stokrenkler`.`id` = `stokhareket`.`renkid`)

  LEFT JOIN (SELECT
      `sozlesmefaturakalemleri`.`sozkalemid` AS `sozkalemid`,
      `sozlesmefaturakalemleri`.`musteriid` AS `musteriid`,
      `sozlesmefaturakalemleri`.`sozlesmeid` AS `sozlesmeid`,
      `sozlesmefaturakalemleri`.`stokid` AS `stokid`,
      IFNULL(SUM(IF(`fatura`.`KaynakModul` IN ('FATURA', 'SOZLESME'), `sozlesmefaturakalemleri`.`faturalasan`, 0)), 0) AS `FaturalasanMiktar`,
      IFNULL(SUM(`sozlesmefaturakalemleri`.`iade`), 0) AS `iadeMiktar`,
      IFNULL(SUM(`sozlesmefaturakalemleri`.`fatiade`), 0) AS `FaturaIadeMiktar`,
      GROUP_CONCAT(DISTINCT `fatura`.`FaturaNo` SEPARATOR ';') AS `FaturaNolar`,
      IFNULL(SUM(`sozlesmefaturakalemleri`.`sevkedilen`), 0) AS `SevkMiktar`,
      IFNULL(SUM(`sozlesmefaturakalemleri`.`sevkiade`), 0) AS `SevkIadeMiktar`

    FROM `sozlesmefaturakalemleri` FORCE INDEX (sozkalemid)
      LEFT JOIN `fatura`
        ON (`fatura`.`Id` = `sozlesmefaturakalemleri`.`FaturaID`)
    GROUP BY `sozlesmefaturakalemleri`.`sozkalemid`) AS vw_sozlesmefatura
    ON (vw_sozlesmefatura.`sozkalemid` = `stokhareket`.`Id`)

  JOIN stok
    ON stok.id = stokhareket.stokid
WHERE stokhareket.musteriid = @musteriid


AND stokhareket.KAYNAKMODUL = 'SOZLESME'

AND IF(@DBSF = 0, UPPER(stokhareket.SUBEKODU) = @SUBE, 1) = 1
AND IF(@DBFF = 0, GETFIRMAKODU(stokhareket.SUBEKODU) = @FIRMA, 1) = 1
AND IF(@UBSF = 0, UPPER(LEFT(stokhareket.createuser, POSITION('@' IN stokhareket.createuser) - 1)) = UPPER(@mysqlusername)
OR UPPER(LEFT(stokhareket.updateuser, POSITION('@' IN stokhareket.updateuser) - 1)) = UPPER(@mysqlusername), 1) = 1

AND stokhareket.`Tip` = 'S'

AND stokhareket.YansitmaHareketi = 'H'

HAVING CASE 1 WHEN 0 THEN -1 WHEN 1 THEN (`KalanMiktar2` > 0) END

ORDER BY stokhareket.tarih DESC";

            using (MySqlConnection conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                List<UrunTeslim> liste = new List<UrunTeslim>();
                try
                {
                    // Opened inside the try so the finally that closes the connection also covers
                    // a failed Open.
                    conn.Open();

                    using (MySqlCommand cmd = new MySqlCommand(sql, conn))
                    {
                        // Only @musteriid comes from the caller. vw_sozlesmefatura groups
                        // sozlesmefaturakalemleri by sozkalemid and joins on the movement id. A
                        // contract line with no invoice or shipment rows therefore gets NULL
                        // totals, and the IFNULL calls treat those as 0.
                        cmd.AddParameter("musteriid", musteriId);

                        // The reader walks the final SELECT's rows in descending movement date
                        // order.
                        MySqlDataReader dr = cmd.ExecuteReader();
                        try
                        {
                            while (dr.Read())
                            {
                                // MusteriId is copied from the argument, not read from the row.
                                // Miktar is the clamped KalanMiktar, and because HAVING keeps only
                                // rows whose KalanMiktar2 is positive, it equals the unclamped
                                // remainder here. RenkId stays null for goods without a colour.
                                liste.Add(new UrunTeslim
                                {
                                    Id = dr.ReadInt("id"),
                                    StokKodu = dr.ReadString("kodu"),
                                    StokCinsi = dr.ReadString("cinsi"),
                                    StokId = dr.ReadInt("stokid"),
                                    RenkId = dr["renkid"] == DBNull.Value ? null : (int?)dr.ReadInt("renkid"),
                                    Miktar = dr.ReadDecimal("kalanmiktar"),
                                    MusteriId = musteriId,
                                    SozlesmeId = dr.ReadInt("sozlesmeid"),
                                });
                            }

                            // Returning from inside the try still runs both finally blocks,
                            // closing the reader before the connection.
                            return liste;
                        }
                        finally
                        {
                            dr.Close();
                        }
                    }
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Lists shipment-plan lines from the start day through the whole end day, limited to lines
        /// whose own status code is 0 or 1 and to slips the current user may see. In each result Id
        /// carries the sales movement id, while SevkFisId and SevkKalemId identify the shipment
        /// slip and its line.
        /// </summary>
        public static List<UrunTeslim> UrunTeslimatListesi(DateTime baslangic, DateTime bitis)
        {
            List<UrunTeslim> liste = new List<UrunTeslim>();
            // Each row is one shipment line with the colour of its sales movement and that
            // colour's barcode, repeated once for every such barcode.
            string sql = @"
SET @DBSF = `CHECKUSERCAN` (
    'SEVKIYAT PLANLAMA',
    'DIGER SUBELERE AIT SEVKIYAT PLANLAMA KAYITLARINI GOREBILIR'
);

SET @DBFF = `CHECKUSERCAN` (
    'SEVKIYAT PLANLAMA',
    'DIGER FIRMALARA AIT SEVKIYAT PLANLAMA KAYITLARINI GOREBILIR'
);

SET @UBSF = `CHECKUSERCAN` (
    'SEVKIYAT PLANLAMA',
    'DIGER KULLANICILARA AIT SEVKIYAT PLANLAMA KAYITLARINI GOREBILIR'
);

SET @SUBE = GETRUMUZVARFUNC ('SUBELER', 'SUBEKODU', @rumuz);

SET @FIRMA = GETFIRMAKODU (@SUBE);

SELECT
`sevkiyatfisi`.`Tarih`,
`sevkiyatfisi`.`SevkTarihi`,
    sevkiyatfiskalemleri.*,
    CASE
        sevkiyatfisi.durum
        WHEN 0
        THEN 'PLANLANDI'
        WHEN 1
        THEN 'PLANLANDI'
        WHEN 2
        THEN 'SEVKEDILDI'
        WHEN 3
        THEN 'TESLIMEDILDI'
        WHEN 4
        THEN 'MAGAZA TESLIM'
    END durumaciklama,
    stok.kodu,
    stok.cinsi,
    kredimusterileri.hesapkodu,
    kredimusterileri.unvan,
    stokbarkodlari.`BarkodKodu`,
    stokrenkler.id renkid,
stokhareket.sozlesmeid,
    stokhareket.subekodu satissubekodu
FROM
    sevkiyatfisi
    JOIN sevkiyatfiskalemleri
        ON sevkiyatfiskalemleri.fisid = sevkiyatfisi.id
    JOIN stok
        ON stok.id = sevkiyatfiskalemleri.stokid
    LEFT JOIN stokhareket
        ON stokhareket.id = sevkiyatfiskalemleri.stokhareketid
    LEFT JOIN `stokbarkodlari`
        ON `stokbarkodlari`.`StokID` = stok.`Id` AND `stokbarkodlari`.`RenkID` <=> stokhareket.RenkID
    LEFT JOIN `stokrenkler`
        ON stokrenkler.`stokid` = stok.id AND stokrenkler.id = stokhareket.RenkID
    LEFT JOIN kredimusterileri
        ON kredimusterileri.id = sevkiyatfiskalemleri.musteriid
WHERE sevkiyatfisi.tarih >= @baslangic
    AND sevkiyatfisi.tarih < @bitis
    AND IF (
        @DBSF = 0,
        UPPER (sevkiyatfisi.SUBEKODU) = @SUBE,
        1
    )
    AND IF (
        @DBFF = 0,
        GETFIRMAKODU (sevkiyatfisi.SUBEKODU) = @FIRMA,
        1
    )
 AND IF (@UBSF = 0,UPPER(LEFT(sevkiyatfisi.olusturan,POSITION('@' IN sevkiyatfisi.olusturan) - 1)) = upper(@rumuz)
      or UPPER(LEFT(sevkiyatfisi.degistiren,POSITION('@' IN sevkiyatfisi.degistiren) - 1)) = upper(@rumuz),1)
    AND IF (
        @unvan = '',
        1,
        kredimusterileri.unvan = @unvan
    )
    AND IF (
        @durum = '',
        1,
        CASE
            WHEN @durum = 'IRSALIYE DUZENLENDI'
            THEN
            (SELECT
                sevkfisibag.id
            FROM
                sevkfisibag
            WHERE NOT ISNULL (sevkfisibag.irsaliyeid)
                AND sevkfisibag.fisid = sevkiyatfisi.id
            LIMIT 1) > 0
            ELSE
            CASE
                sevkiyatfiskalemleri.durum
                WHEN 0
                THEN 'PLANLANDI'
                WHEN 1
                THEN 'PLANLANDI'
                WHEN 2
                THEN 'SEVKEDILDI'
                WHEN 3
                THEN 'TESLIMEDILDI'
                WHEN 4
                THEN 'MAGAZA TESLIM'
            END = @durum
        END
    )";

            // In the script @rumuz serves two purposes: looking up the user's branch, and, when
            // @UBSF is 0, matching the part of olusturan or degistiren before '@'. The barcode
            // join uses <=>, so a movement with NULL RenkID pairs with barcodes whose RenkID is
            // also NULL. A line whose stokhareketid finds no movement gets NULL in every
            // movement-derived column.
            using (MySqlConnection conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                try
                {
                    conn.Open();
                    using (MySqlCommand cmd = new MySqlCommand(sql, conn))
                    {
                        // Only the date part is used, so the range always starts at midnight of
                        // the start day.
                        cmd.AddParameter("baslangic", baslangic.Date);
                        // The upper bound is exclusive, so moving it to the next midnight includes
                        // the whole end day. A range from day 5 14:00 to day 7 09:00 queries tarih
                        // >= day 5 00:00 and < day 8 00:00.
                        cmd.AddParameter("bitis", bitis.Date.AddDays(1));
                        // An empty @unvan makes the customer-title condition evaluate to 1, so no
                        // title filter applies.
                        cmd.AddParameter("unvan", string.Empty);
                        // The user's code drives both the branch lookup and the creator/modifier
                        // filter in the script.
                        cmd.AddParameter("rumuz", Program.Kullanici.Kodu);
                        // 'PLANLANDI' takes the ELSE branch of the status filter, which maps the
                        // line's own durum 0 or 1 to that text. The durumaciklama column comes
                        // from the slip header's durum instead, so the two can differ.
                        cmd.AddParameter("durum", "PLANLANDI");

                        MySqlDataReader dr = cmd.ExecuteReader();
                        try
                        {
                            while (dr.Read())
                            {
                                // stokhareketid, stokid, miktar, musteriid, fisid and id come from
                                // sevkiyatfiskalemleri.*. renkid is the stokrenkler id, which is
                                // NULL when either the colour row or the sales movement is
                                // missing.
                                liste.Add(new UrunTeslim
                                {
                                    Id = dr.ReadInt("stokhareketid", false, 0),
                                    RenkId = dr["renkid"] == DBNull.Value ? null : (int?)dr.ReadInt("renkid"),

                                    StokId = dr.ReadInt("stokid", false, 0),
                                    Miktar = dr.ReadDecimal("miktar", false, 0),
                                    StokCinsi = dr.ReadString("cinsi"),
                                    StokKodu = dr.ReadString("kodu"),
                                    Barkod = dr.ReadString("barkodkodu"),
                                    Tarih = dr.ReadDateTime("tarih"),
                                    TeslimTarihi = dr.ReadDateTime("sevktarihi"),
                                    MusteriAdi = dr.ReadString("unvan"),
                                    MusteriId = dr.ReadInt("musteriid"),
                                    SozlesmeId = dr.ReadInt("sozlesmeid"),

                                    SevkFisId = dr.ReadInt("fisid", false, 0),
                                    SevkKalemId = dr.ReadInt("id", false, 0)
                                });
                            }

                            // Rows are not merged, so callers get each barcode repetition as a
                            // separate entry.
                            return liste;
                        }
                        finally
                        {
                            dr.Close();
                        }
                    }
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Finds the first stock whose barcode equals keyword and returns it with Barkodu set to
        /// the searched text, not to a value read from the table. Returns null when nothing
        /// matches.
        /// </summary>
        public static Stok StokGetirBarkodla(string keyword)
        {
            Stok stok = null;
            using (MySqlConnection conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                try
                {
                    conn.Open();

                    // The ON condition accepts any barcode of a stock that has no colour rows; a
                    // stock with colours needs the barcode's renkid to match one of them. LIMIT 1
                    // yields at most one row, so the loop assigns stok at most once.
                    using (MySqlCommand cmd = new MySqlCommand(@"
SELECT stok.id, stok.kodu, stok.cinsi FROM stok
LEFT JOIN stokrenkler ON stokrenkler.stokid = stok.id
JOIN stokbarkodlari ON stokbarkodlari.stokid = stok.id and IF(ISNULL(stokrenkler.id), 1, stokrenkler.id = stokbarkodlari.renkid)
                   WHERE stokbarkodlari.barkodkodu = @barkod LIMIT 1", conn))
                    {
                        cmd.AddParameter("barkod", keyword);

                        MySqlDataReader dr = cmd.ExecuteReader();

                        while (dr.Read())
                        {
                            stok = new Stok();
                            stok.Id = dr.ReadInt("id");
                            stok.Kodu = dr.ReadString("kodu");
                            stok.Cinsi = dr.ReadString("cinsi");
                            stok.Barkodu = keyword;
                        }
                    }

                    return stok;
                }
                catch
                {
                    // Rethrows with the original stack; the finally still closes the connection.
                    throw;
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Returns true when the account may take on more debt. That holds when its risk limit is
        /// zero, negative or absent, or when its balance of real movements is strictly below the
        /// limit.
        /// </summary>
        public static bool CariRiskLimitKontrol(Cari cari)
        {
            decimal riskLimiti = 0;
            decimal bakiye = 0;

            using (MySqlConnection conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                try
                {
                    conn.Open();

                    using (MySqlCommand cmd = new MySqlCommand("SELECT risklimiti from cari where id = @cariid", conn))
                    {
                        cmd.AddParameter("cariid", cari.Id);
                        MySqlDataReader dr = cmd.ExecuteReader();
                        try
                        {
                            // With no cari row, riskLimiti keeps 0 and the method later returns
                            // true without querying movements.
                            if (dr.Read())
                            {
                                riskLimiti = dr.ReadDecimal("risklimiti", false, 0);
                            }
                        }
                        finally
                        {
                            // The reader is closed before the second command runs on the same
                            // connection, since a MySqlConnection allows only one open reader at a
                            // time.
                            dr.Close();
                        }
                    }

                    if (riskLimiti > 0)
                    {
                        // The balance is debit minus credit, summed only over movements flagged
                        // gercekhareket 'E'.
                        using (MySqlCommand cmd = new MySqlCommand("SELECT SUM(brutborc) - SUM(brutalacak) bakiye from carihareket where gercekhareket = 'E' and cariid = @cariid", conn))
                        {
                            cmd.AddParameter("cariid", cari.Id);
                            MySqlDataReader dr = cmd.ExecuteReader();
                            try
                            {
                                if (dr.Read())
                                {
                                    bakiye = dr.ReadDecimal("bakiye", false, 0);
                                }
                            }
                            finally
                            {
                                dr.Close();
                            }
                        }

                        // The comparison is strict. With a limit of 1000, a balance of 1000 gives
                        // false, 999.99 gives true, and a credit balance such as -200 gives true.
                        return bakiye < riskLimiti;
                    }
                    else
                    {
                        return true;
                    }
                    
                }
                finally
                {
                    conn.Close();
                }
            }

        }

        /// <summary>
        /// Substring search on name or code. An empty keyword becomes '%%' and matches every row
        /// with a non-null code or name, and % or _ typed by the user keep their LIKE wildcard
        /// meaning. The BindingList result raises list-change events for bound controls.
        /// </summary>
        public static BindingList<Stok> StokAra(string keyword, bool closeConn)
        {
            BindingList<Stok> liste = new BindingList<Stok>();
            Stok stok = null;
            using (MySqlConnection conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                try
                {
                    conn.Open();

                    using (MySqlCommand cmd = new MySqlCommand(@"
SELECT id, kodu, cinsi FROM stok
                   WHERE cinsi LIKE @keyword OR kodu LIKE @keyword", conn))
                    {
                        // The same pattern is bound once and used for both LIKE conditions.
                        cmd.AddParameter("keyword", "%" + keyword + "%");

                        MySqlDataReader dr = cmd.ExecuteReader();

                        while (dr.Read())
                        {
                            stok = new Stok();
                            stok.Id = dr.ReadInt("id");
                            stok.Kodu = dr.ReadString("kodu");
                            stok.Cinsi = dr.ReadString("cinsi");
                            liste.Add(stok);
                        }
                    }

                    return liste;
                }
                catch
                {
                    throw;
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Reads the database server's clock with NOW(), so the result follows the server's clock
        /// and time zone rather than the terminal's.
        /// </summary>
        public static DateTime ServerTime()
        {
            // Stays MinValue only if NOW() returns no row.
            DateTime dt = DateTime.MinValue;
            using (MySqlConnection conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                try
                {
                    conn.Open();
                    using (MySqlCommand cmd = new MySqlCommand("SELECT NOW()", conn))
                    {
                        MySqlDataReader dr = cmd.ExecuteReader();
                        while (dr.Read())
                        {
                            dt = dr.GetDateTime(0);
                        }
                    }
                    return dt;
                }
                catch (Exception ex)
                {
                    // Every failure, including a failed connection, is rethrown wrapped with code
                    // 045 and the original exception kept as the inner exception.
                    throw new Exception("Hata Kodu - 045: Server Time Alınamadı!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Resolves a barcode to its stock id. Returns 0 when no barcode row matches, and the id
        /// from the last row read when several match.
        /// </summary>
        public static int BarkoddanStokIdGetir(string barkod)
        {
            int stokid = 0;
            using (MySqlConnection conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                try
                {
                    conn.Open();
                    // Barcodes starting with 27, 28 or 29 are looked up by the five characters
                    // after the prefix, so '2812345000017' queries '12345'. Such a barcode shorter
                    // than seven characters makes Substring throw, and a null barcode fails at
                    // StartsWith. Both end in the 007 exception below.
                    if (barkod.StartsWith("27", StringComparison.CurrentCulture) ||
                        barkod.StartsWith("28", StringComparison.CurrentCulture) ||
                        barkod.StartsWith("29", StringComparison.CurrentCulture))
                    {
                        using (MySqlCommand cmd = new MySqlCommand(@"
                        select stokID from stokbarkodlari
                        WHERE BarkodKodu = @barkod", conn))
                        {
                            cmd.AddParameter("barkod", barkod.Substring(2, 5));
                            MySqlDataReader dr = cmd.ExecuteReader();
                            while (dr.Read())
                            {
                                stokid = dr.ReadInt("stokid");
                            }
                            dr.Close();
                        }
                    }
                    else
                    {
                        using (MySqlCommand cmd = new MySqlCommand(@"
                        select stokID from stokbarkodlari
                        WHERE BarkodKodu = @barkod", conn))
                        {
                            // Other barcodes are matched exactly as given.
                            cmd.AddParameter("barkod", barkod);
                            MySqlDataReader dr = cmd.ExecuteReader();
                            while (dr.Read())
                            {
                                stokid = dr.ReadInt("stokid");
                            }
                            dr.Close();
                        }
                    }

                    return stokid;
                }
                catch (Exception ex)
                {
                    // Any failure in lookup or connection is rethrown wrapped with code 007.
                    throw new Exception("Hata Kodu - 007 : Barkod Bilgisine Ait Stok Okunamadı! ", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Queues one label request per stock in terminaletiketyazdirma under a single
        /// ReadCommitted transaction, so either all rows are inserted or none. adet takes the
        /// stock's Carpan and kullanici the signed-in user's code. An empty list commits a
        /// transaction with no inserts.
        /// </summary>
        public static void EtiketYazdir(List<Stok> liste)
        {
            using (MySqlConnection conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                MySqlTransaction trans = null;
                try
                {
                    conn.Open();
                    trans = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);

                    foreach (Stok stok in liste)
                    {
                        using (MySqlCommand cmd = new MySqlCommand(@"
INSERT INTO terminaletiketyazdirma SET stokid = @stokid, barkod = @barkod, adet = @adet, kullanici = @kullanici", conn))
                        {
                            cmd.AddParameter("stokid", stok.Id);
                            cmd.AddParameter("barkod", stok.Barkodu);
                            cmd.AddParameter("adet", stok.Carpan);
                            cmd.AddParameter("kullanici", Program.Kullanici.Kodu);

                            // Enlisting the command ties the insert to trans, so the Rollback
                            // below undoes it.
                            cmd.Transaction = trans;
                            cmd.ExecuteNonQuery();
                        }
                        // etiket bilgileri girildi

                    }

                    // Commit runs only after every stock in the list has been inserted.
                    trans.Commit();
                }
                catch
                {
                    // trans is still null when Open or BeginTransaction fails, hence the check
                    // before Rollback; the original exception is then rethrown.
                    if (trans != null)
                    {
                        trans.Rollback();
                    }
                    throw;
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Searches kredimusterileri, a different table from the cari table that CariAra reads, by
        /// title or account code, ordered by title then code.
        /// </summary>
        public static List<Cari> KrediMusterileriAra(string keyword)
        {
            using (MySqlConnection conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                List<Cari> liste = new List<Cari>();
                try
                {
                    conn.Open();
                    using (MySqlCommand cmd = new MySqlCommand("SELECT * from kredimusterileri where unvan LIKE @keyword or hesapkodu like @keyword order by unvan, hesapkodu", conn))
                    {
                        cmd.AddParameter("keyword", "%" + keyword + "%");
                        MySqlDataReader dr = cmd.ExecuteReader();
                        try
                        {
                            while (dr.Read())
                            {
                                // VergiHesapNo falls back to kimlikno when vergihesapno reads as
                                // null or empty.
                                liste.Add(new Cari
                                {
                                    Id = dr.ReadInt("id"),
                                    Unvan = dr.ReadString("unvan"),
                                    HesapKodu = dr.ReadString("hesapkodu"),
                                    VergiDairesi = dr.ReadString("vergidairesi"),
                                    VergiHesapNo = string.IsNullOrEmpty(dr.ReadString("vergihesapno")) ?
                                                         dr.ReadString("kimlikno") : dr.ReadString("vergihesapno"),
                                    EfaturaKullanicisi = dr.ReadBoolean("efaturakullanicisi")
                                });
                            }
                            return liste;
                        }
                        finally
                        {
                            dr.Close();
                        }
                    }
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Looks up the exact barcode with no prefix handling, unlike BarkoddanStokIdGetir. Returns
        /// null when no row matches. Otherwise Value1 is the stock id and Value2 the colour id,
        /// which is null when the barcode has no colour.
        /// </summary>
        public static IntInt BarkoddanStokIdVeRenkId(string barkod)
        {
            using (MySqlConnection conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                try
                {
                    conn.Open();
                    using (MySqlCommand cmd = new MySqlCommand("SELECT stokid, renkid from stokbarkodlari where barkodkodu = @barkod LIMIT 1", conn))
                    {
                        cmd.AddParameter("barkod", barkod);
                        MySqlDataReader dr = cmd.ExecuteReader();
                        try
                        {
                            if (dr.Read())
                            {
                                return new IntInt()
                                {
                                    Value1 = dr.ReadInt("stokid"),
                                    Value2 = dr["renkid"] == DBNull.Value ? (int?)null : dr.ReadInt("renkid")
                                };
                            }
                            else
                            {
                                return null;
                            }
                        }
                        finally
                        {
                            dr.Close();
                        }
                    }
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Searches the cari table by account code or title with the same '%keyword%' pattern as
        /// StokAra, ordered by code then title.
        /// </summary>
        public static BindingList<Cari> CariAra(string keyword, bool closeConn)
        {
            BindingList<Cari> liste = new BindingList<Cari>();
            Cari cari = null;
            using (MySqlConnection conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                try
                {
                    conn.Open();

                    using (MySqlCommand cmd = new MySqlCommand(@"SELECT 
                   Id, HesapKodu, Unvan, Muhafiyet, IskontoOrani, StokFiyatKodu, EFaturaKullanicisi
                   FROM cari
                   WHERE HesapKodu LIKE @keyword OR Unvan LIKE @keyword ORDER BY hesapkodu, unvan", conn))
                    {
                        cmd.AddParameter("keyword", "%" + keyword + "%");

                        MySqlDataReader dr = cmd.ExecuteReader();

                        while (dr.Read())
                        {
                            cari = new Cari();
                            cari.Id = dr.ReadInt("id");
                            cari.HesapKodu = dr.ReadString("hesapkodu");
                            cari.Unvan = dr.ReadString("unvan");
                            // The table's Muhafiyet column fills the Muafiyet property.
                            cari.Muafiyet = dr.ReadInt("muhafiyet");
                            cari.Iskonto = dr.ReadDouble("IskontoOrani");
                            cari.StokFiyatKodu = dr.ReadString("stokfiyatkodu");
                            cari.EfaturaKullanicisi = dr.ReadBoolean("efaturakullanicisi");
                            liste.Add(cari);
                        }
                    }

                    return liste;
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Lists open orders of type siparisTipi (recstatus 'OK', kapali not 'E') from baslangic's
        /// day through all of bitis's day. Results are optionally limited to one customer and
        /// ordered by order number.
        /// </summary>
        public static List<Siparis> SiparisListesi(
            DateTime baslangic, DateTime bitis, Cari searchCari, string siparisTipi)
        {
            using (MySqlConnection conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                List<Siparis> liste = new List<Siparis>();

                try
                {
                    conn.Open();

                    using (MySqlCommand cmd = new MySqlCommand(
                            "SELECT siparis.id, siparis.cariid, siparis.hesapkodu, siparistarihi, siparis.unvan, siparisno, geneltoplam, cari.efaturakullanicisi, siparis.subekodu, siparis.dovizkodu, siparis.kur, siparis.kdv1, siparis.kdv2,siparis.kdv3,siparis.kdv4,siparis.kdv5, siparis.kdvdahil, siparis.vadegun, siparis.vergidairesi, siparis.vergihesapno, siparis.kasakodu " +
                            "from siparis JOIN cari on cari.id = siparis.cariid where siparis.recstatus = \"OK\" and siparistarihi >= @baslangic and siparistarihi < @bitis and kapali <> 'E' and tip = @tip #cariStr order by siparisno", conn))
                    {
                        // The #cariStr marker must be replaced before execution. If it stayed,
                        // MySQL would read # as the start of a comment and drop the ORDER BY.
                        if (searchCari != null)
                        {
                            cmd.CommandText = cmd.CommandText.Replace("#cariStr", " and cari.id =@cariid");
                            cmd.AddParameter("cariid", searchCari.Id);
                        }
                        else
                        {
                            cmd.CommandText = cmd.CommandText.Replace("#cariStr", " ");
                        }

                        // Parameters do not depend on CommandText, so adding them after the
                        // Replace calls is fine.
                        cmd.AddParameter("tip", siparisTipi);
                        cmd.AddParameter("baslangic", baslangic.Date);
                        // An exclusive upper bound at the next midnight includes orders from
                        // anywhere on bitis's day.
                        cmd.AddParameter("bitis", bitis.Date.AddDays(1));

                        MySqlDataReader dr = cmd.ExecuteReader();
                        try
                        {
                            while (dr.Read())
                            {
                                // Only the customer fields the order list shows are filled; other
                                // Cari members keep their defaults.
                                Cari cari = new Cari
                                {
                                    Id = dr.ReadInt("cariid"),
                                    HesapKodu = dr.ReadString("hesapkodu"),
                                    Unvan = dr.ReadString("unvan"),
                                    EfaturaKullanicisi = dr.ReadBoolean("efaturakullanicisi"),
                                };
                                // Tip is copied from the argument, and KdvDahil is true only for
                                // 'D'. Rows with a NULL siparistarihi fail the date filter, so
                                // .Value on Tarih always has a date here.
                                liste.Add(new Siparis
                                {
                                    Id = dr.ReadInt("id"),
                                    Cari = cari,
                                    SiparisNo = dr.ReadString("siparisno"),
                                    Tarih = dr.ReadDateTime("siparistarihi").Value,
                                    GenelToplam = dr.ReadDecimal("geneltoplam", true, 0),
                                    SubeKodu = dr.ReadString("subekodu"),
                                    DovizKodu = dr.ReadString("dovizkodu"),
                                    Kur = dr.ReadDouble("kur", true, 1),
                                    Tip = siparisTipi,
                                    Kdv1 = dr.ReadDouble("kdv1", true, 1),
                                    Kdv2 = dr.ReadDouble("kdv2", true, 1),
                                    Kdv3 = dr.ReadDouble("kdv3", true, 1),
                                    Kdv4 = dr.ReadDouble("kdv4", true, 1),
                                    Kdv5 = dr.ReadDouble("kdv5", true, 1),
                                    KdvDahil = dr.ReadString("kdvdahil") == "D",
                                    VadeGun = dr.ReadInt("vadegun"),
                                    VergiDairesi = dr.ReadString("vergidairesi"),
                                    VergiNo = dr.ReadString("vergihesapno"),
                                    KasaKodu = dr.ReadString("kasakodu", true)
                                });
                            }

                            return liste;
                        }
                        finally
                        {
                            dr.Close();
                        }
                    }
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Fills siparis.Kalemler with the order's lines whose kalan is above 0 and returns the
        /// same instance it received, replacing any previous Kalemler list.
        /// </summary>
        public static Siparis SiparisKalemleri(Siparis siparis)
        {
            using (MySqlConnection conn = new MySqlConnection(Dal.DrarizaConnString))
            {
                List<DokumanRow> kalemler = new List<DokumanRow>();
                try
                {
                    conn.Open();
                    // When a line has no renkid, the barcode join accepts every barcode of the
                    // stock, so that line appears once per barcode. With a renkid, only barcodes
                    // of that colour join.
                    using (MySqlCommand cmd = new MySqlCommand(@"
                            SELECT 
stok.aliskdv, 
stok.kdv,   
sipariskalemleri.id, 
sipariskalemleri.aratoplam, 
sipariskalemleri.birim, 
sipariskalemleri.carpan, 
sipariskalemleri.depokodu, 
sipariskalemleri.dovizkodu, 
sipariskalemleri.dovizfiyat, 
sipariskalemleri.dovizgeneltoplam, 
sipariskalemleri.kur, 
sipariskalemleri.doviziskontotutari1, 
sipariskalemleri.iskonto1, 
sipariskalemleri.dovizkdvtutari, 
sipariskalemleri.kalan, 
sipariskalemleri.doviztutar, 
sipariskalemleri.cinsi, 
sipariskalemleri.kodu, 
sipariskalemleri.stokid,
sipariskalemleri.taksitsayisi, 
stokrenkler.beden, 
stokrenkler.renkadi,
stokrenkler.id renkid, 
stokbarkodlari.barkodkodu barkod
from sipariskalemleri 
    JOIN stok on 
        stok.id = sipariskalemleri.stokid 
    LEFT join stokrenkler ON 
        (stokrenkler.stokid = sipariskalemleri.Stokid AND sipariskalemleri.renkid =stokrenkler.id) 
    LEFT JOIN stokbarkodlari ON 
        stokbarkodlari.stokid = sipariskalemleri.stokid AND (stokbarkodlari.renkid = sipariskalemleri.renkid OR ISNULL(sipariskalemleri.renkid))                           
    where siparisid = @siparisid and sipariskalemleri.kalan > 0", conn))
                    {
                        cmd.AddParameter("siparisid", siparis.Id);
                        MySqlDataReader dataReader = cmd.ExecuteReader();
                        try
                        {
                            while (dataReader.Read())
                            {
                                // Miktar is the outstanding kalan, not the ordered quantity.
                                // KdvOrani and SatisKdv both come from stok.kdv, and the price and
                                // amount fields are the currency-side (doviz) columns.
                                DokumanRow row = new DokumanRow
                                {
                                    SiparisKalemId = dataReader.ReadInt("id"),
                                    AlisKdv = dataReader.ReadDouble("aliskdv"),
                                    AraTop = dataReader.ReadDouble("aratoplam"),
                                    Barkod = dataReader.ReadString("barkod"),
                                    Beden = dataReader.ReadString("beden"),
                                    Birim = dataReader.ReadString("birim"),
                                    Carpan = dataReader.ReadDouble("carpan"),
                                    DepoKodu = dataReader.ReadString("depokodu"),
                                    DovizKodu = dataReader.ReadString("dovizkodu"),
                                    Fiyat = dataReader.ReadDouble("dovizfiyat"),
                                    GenelToplam = dataReader.ReadDouble("dovizgeneltoplam"),
                                    Kur = dataReader.ReadDouble("kur"),
                                    IskontoTutar = dataReader.ReadDouble("doviziskontotutari1"),
                                    IskontoYuzde = dataReader.ReadDouble("iskonto1"),
                                    KdvOrani = dataReader.ReadDouble("kdv"),
                                    KdvTutar = dataReader.ReadDouble("dovizkdvtutari"),
                                    Miktar = dataReader.ReadDouble("kalan"),
                                    Renk = dataReader.ReadString("renkadi"),
                                    RenkId = dataReader.ReadInt("renkid", true),
                                    StokId = dataReader.ReadInt("stokid"),
                                    SatisKdv = dataReader.ReadDouble("kdv"),
                                    Tutar = dataReader.ReadDouble("doviztutar"),
                                    StokCinsi = dataReader.ReadString("cinsi"),
                                    StokKodu = dataReader.ReadString("kodu"),
                                    TaksitSayisi = dataReader.ReadInt("taksitsayisi", true, 1)
                                };
                                // A colour id of 0 is turned into null so callers test a single
                                // value for no colour.
                                if (row.RenkId == 0)
                                {
                                    row.RenkId = null;
                                }

                                kalemler.Add(row);
                            }

                            // Lines are assigned only after all rows are read, so a failure midway
                            // leaves the incoming Kalemler untouched.
                            siparis.Kalemler = kalemler;
                            return siparis;
                        }
                        finally
                        {
                            dataReader.Close();
                        }
                    }
                }
                finally
                {
                    conn.Close();
                }
            }
        }

    }
}
