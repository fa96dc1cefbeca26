/*
 * Data access for depot transfer slips (depofisleri) and their item lines (depofiskalemleri) in
 * the local SQLite database at Dal.LocalConnString. BarkoddanSatirOlustur turns a scanned barcode
 * into a Kalem built from the stoklar table. DepoTransferFisiKaydet, DepoTransferFisiGuncelle and
 * DepoFisiSil write a slip header together with its items inside one transaction, so the header
 * and items change together or not at all. TumGonderilmemisDepoFisleriniGetir lists slips with
 * Gonderildi = 0, and KalemleriGetir loads the items of one slip by its Id. Each method opens and
 * closes its own connection, so calls share no state beyond the database file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using TerminalRenkBeden.Entities;
using TerminalRenkBeden.Helpers;


namespace TerminalRenkBeden
{
    public static class DepoFisiDal
    {
        /// <summary>
        /// Builds one item line from a barcode, or returns null when no stoklar row has that
        /// BarkodKodu. The alissatis argument is not read. Database errors are not wrapped here and
        /// reach the caller unchanged.
        /// </summary>
        public static Kalem BarkoddanSatirOlustur(string barkod, char alissatis)
        {
            Kalem satir = null;
            double miktar = 0;

            // Barcodes starting with 27, 28 or 29 carry a weight: characters 2–6 are the stock
            // barcode and characters 7–11 are the quantity in thousandths. For example,
            // "2812345012507" gives miktar 1250 / 1000 = 1.25 and looks up barkod "12345". Such a
            // barcode needs at least 12 characters, or Substring throws.
            if (barkod.StartsWith("27") || barkod.StartsWith("28") || barkod.StartsWith("29"))
            {
                miktar = Convert.ToDouble(barkod.Substring(7,5)) / 1000;
                barkod = barkod.Substring(2,5);
            }
            else
            {
                // Any other barcode counts as one unit and is looked up unchanged.
                miktar = 1;
            }

            using (SQLiteConnection conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();

                    string sql = @"SELECT * from stoklar
                WHERE BarkodKodu = @Kodu;";

                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        cmd.AddParameter("Kodu", barkod);

                        SQLiteDataReader dr = cmd.ExecuteReader();

                        // If several stock rows share the barcode, each one overwrites satir, so
                        // the last row read is returned.
                        while (dr.Read())
                        {
                            // Carpan falls back to 0 when the column is null. RenkId stays null
                            // for a DBNull colour instead of becoming 0, so callers can tell "no
                            // colour" from colour 0.
                            satir = new Kalem()
                            {
                                StokId = dr.ReadInt("id", true, 0),
                                StokKodu = dr.ReadString("kodu", false),
                                StokCinsi = dr.ReadString("cinsi", false),
                                Barkod = dr.ReadString("barkodkodu", false),
                                Birim = dr.ReadString("birim", false),
                                Carpan = Convert.ToDouble(dr.ReadDecimal("carpan", true, 0)),
                                Miktar = miktar,
                                Renk = dr.ReadString("renk", false),
                                Beden = dr.ReadString("beden", false),
                                RenkId = dr["renkid"] != DBNull.Value ? dr.ReadInt("renkid", false, 0) : (int?)null
                            };
                        }
                        dr.Close();
                    }
                }
                finally
                {
                    conn.Close();
                }
            }

            return satir;
        }

        /// <summary>
        /// Deletes a slip by d.Id. Only the Id is read from the argument.
        /// </summary>
        public static void DepoFisiSil(DepoTransferFisi d)
        {
            SQLiteTransaction transaction = null;

            using (SQLiteConnection conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    transaction = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                    // Item rows go first, so a failure on the header delete leaves the items in
                    // place after rollback and never strands a header with no items.
                    using (SQLiteCommand cmd = new SQLiteCommand("DELETE FROM depofiskalemleri WHERE dokumanId = @id", conn))
                    {
                        cmd.Transaction = transaction;
                        cmd.AddParameter("id", d.Id);

                        cmd.ExecuteNonQuery();
                    }

                    using (SQLiteCommand cmd = new SQLiteCommand("DELETE FROM depofisleri WHERE Id = @id", conn))
                    {
                        cmd.Transaction = transaction;
                        cmd.AddParameter("id", d.Id);

                        cmd.ExecuteNonQuery();
                    }
                    // Both deletes become visible only here. Any exception before this point lands
                    // in the catch below.
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    // transaction stays null when Open or BeginTransaction fails.
                    if (transaction != null)
                        transaction.Rollback();
                    // The original exception is kept as InnerException under the coded message, so
                    // callers see "009" with the SQLite cause attached.
                    throw new Exception("Hata Kodu - 009 : Depo Fişi Silinemedi!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Rewrites an existing slip in place: resolves both depot codes to ids, updates the header
        /// row, then replaces every item line with the contents of item.Kalemler.
        /// </summary>
        public static void DepoTransferFisiGuncelle(DepoTransferFisi item)
        {
            SQLiteTransaction transaction = null;

            using (SQLiteConnection conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    transaction = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);

                    int karsiDepoId;

                    // The outgoing depot (CikanDepoKodu) is stored as the counter depot.
                    // ExecuteScalar returns null for an unknown code, and Convert.ToInt32(null)
                    // yields 0, so an unknown code is saved as id 0 rather than raising an error.
                    using (SQLiteCommand cmd = new SQLiteCommand("SELECT Id from depolar WHERE DepoKodu = @DepoKodu", conn))
                    {
                        cmd.Transaction = transaction;
                        cmd.AddParameter("DepoKodu", item.CikanDepoKodu);
                        karsiDepoId = Convert.ToInt32(cmd.ExecuteScalar());
                    }

                    int depoId;

                    // The incoming depot (GirenDepoKodu) becomes the slip's own DepoId.
                    using (SQLiteCommand cmd = new SQLiteCommand("SELECT Id from depolar WHERE DepoKodu = @DepoKodu", conn))
                    {
                        cmd.Transaction = transaction;
                        cmd.AddParameter("DepoKodu", item.GirenDepoKodu);
                        depoId = Convert.ToInt32(cmd.ExecuteScalar());
                    }

                    string sql = @"UPDATE depofisleri 
                SET FisNo = @FisNo,
                DepoId = @Depoid,
                DepoKodu = @DepoKodu,
                KarsiDepoId = @KarsiDepoid,
                KarsiDepoKodu = @KarsiDepoKodu,
                SubeKodu = @SubeKodu,
                TeslimAlanRumuz = @TeslimAlanRumuz,
                AmbarCikisFisNo = @AmbarCikisFisNo,
                GirenRumuzKodu = @GirenRumuzKodu,
                Tarih = @Tarih WHERE Id = @id";

                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        cmd.Transaction = transaction;
                        cmd.AddParameter("id", item.Id);
                        cmd.AddParameter("FisNo", item.FisNo);
                        cmd.AddParameter("Depoid", depoId);
                        cmd.AddParameter("DepoKodu", item.GirenDepoKodu);
                        cmd.AddParameter("KarsiDepoid", karsiDepoId);
                        cmd.AddParameter("KarsiDepoKodu", item.CikanDepoKodu);
                        cmd.AddParameter("SubeKodu", item.Sube);
                        cmd.AddParameter("TeslimAlanRumuz", item.TeslimAlan);
                        cmd.AddParameter("AmbarCikisFisNo", item.AmbarCikisNo);
                        // GirenRumuzKodu always records the currently signed-in user, replacing
                        // whoever saved the slip before.
                        cmd.AddParameter("GirenRumuzKodu", Program.Kullanici.Kodu);
                        cmd.AddParameter("Tarih", item.Tarih);

                        cmd.ExecuteNonQuery();
                    }

                    // Items are replaced, not merged: every existing line is deleted and the
                    // current list is inserted again. Old item Ids are therefore not kept, and an
                    // empty Kalemler leaves the slip with no items.
                    using (SQLiteCommand cmd = new SQLiteCommand("DELETE FROM depofiskalemleri WHERE DokumanId = @id", conn))
                    {
                        cmd.Transaction = transaction;
                        cmd.AddParameter("id", item.Id);

                        cmd.ExecuteNonQuery();
                    }

                    // Each new line is tied to the existing header through item.Id, because the
                    // header row itself is updated and not reinserted.
                    foreach (var satir in item.Kalemler)
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(@"INSERT INTO 
                    depofiskalemleri
                    (StokId, StokKodu, StokCinsi, Miktar, Birim, DokumanId, Carpan, Barkod, RenkId)
                    VALUES (@Stokid, @StokKodu, @StokCinsi, @Miktar, @Birim, @Dokumanid, @carpan, @barkod,@renkid)", conn))
                        {
                            cmd.Transaction = transaction;

                            cmd.AddParameter("Stokid", satir.StokId);
                            cmd.AddParameter("StokKodu", satir.StokKodu);
                            cmd.AddParameter("StokCinsi", satir.StokCinsi);
                            cmd.AddParameter("Miktar", satir.Miktar);
                            cmd.AddParameter("Birim", satir.Birim);
                            cmd.AddParameter("Dokumanid", item.Id);
                            cmd.AddParameter("carpan", satir.Carpan);
                            cmd.AddParameter("barkod", satir.Barkod);
                            cmd.AddParameter("renkid", satir.RenkId);

                            cmd.ExecuteNonQuery();
                        }
                    }
                    // The header update, the item deletion and all inserts commit together. A
                    // failure on any item rolls back the header change as well.
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    if (transaction != null)
                        transaction.Rollback();
                    throw new Exception("Hata Kodu - 010 : Depo Fişi Güncellenemedi!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Inserts a new slip header and its items. The header's new Id is read back and used as
        /// DokumanId for every item. d.Id is neither read nor set.
        /// </summary>
        public static void DepoTransferFisiKaydet(DepoTransferFisi d)
        {
            int dokumanId;
            int karsiDepoId;
            int depoid;

            using (SQLiteConnection conn = new SQLiteConnection(Dal.LocalConnString))
            {
                SQLiteTransaction transaction = null;
                try
                {
                    conn.Open();

                    // Unlike the update and delete methods, this opens the transaction at the
                    // provider's default isolation level.
                    transaction = conn.BeginTransaction();

                    // Same depot resolution as in the update: outgoing code to KarsiDepoId,
                    // incoming code to DepoId, and 0 when a code is not found.
                    using (SQLiteCommand cmd = new SQLiteCommand("SELECT Id from depolar WHERE DepoKodu = @DepoKodu", conn))
                    {
                        cmd.Transaction = transaction;

                        cmd.AddParameter("DepoKodu", d.CikanDepoKodu);
                        karsiDepoId = Convert.ToInt32(cmd.ExecuteScalar());
                    }

                    using (SQLiteCommand cmd = new SQLiteCommand("SELECT Id from depolar WHERE DepoKodu = @DepoKodu", conn))
                    {
                        cmd.Transaction = transaction;

                        cmd.AddParameter("DepoKodu", d.GirenDepoKodu);
                        depoid = Convert.ToInt32(cmd.ExecuteScalar());
                    }

                    // Gonderildi is not given a value here. It takes whatever the table supplies
                    // by default, and TumGonderilmemisDepoFisleriniGetir only lists rows where it
                    // is 0.
                    using (SQLiteCommand cmd = new SQLiteCommand(@"INSERT INTO depofisleri
                (FisNo, DepoId, DepoKodu, KarsiDepoId, KarsiDepoKodu, 
                SubeKodu, TeslimAlanRumuz, AmbarCikisFisNo, GirenRumuzKodu, Tarih)
                VALUES(@FisNo, @Depoid, @DepoKodu, @KarsiDepoid, @KarsiDepoKodu, 
                @SubeKodu, @TeslimAlanRumuz, @AmbarCikisFisNo, @GirenRumuzKodu, @Tarih);", conn))
                    {
                        cmd.Transaction = transaction;

                        cmd.AddParameter("FisNo", d.FisNo);
                        cmd.AddParameter("Depoid", depoid);
                        cmd.AddParameter("DepoKodu", d.GirenDepoKodu);
                        cmd.AddParameter("KarsiDepoid", karsiDepoId);
                        cmd.AddParameter("KarsiDepoKodu", d.CikanDepoKodu);
                        cmd.AddParameter("SubeKodu", d.Sube);
                        cmd.AddParameter("TeslimAlanRumuz", d.TeslimAlan);
                        cmd.AddParameter("AmbarCikisFisNo", d.AmbarCikisNo);
                        cmd.AddParameter("GirenRumuzKodu", Program.Kullanici.Kodu);
                        cmd.AddParameter("Tarih", d.Tarih);

                        cmd.ExecuteNonQuery();
                    }

                    // last_insert_rowid() returns the rowid of the most recent insert on this
                    // connection. It must run right after the header insert and before any item
                    // insert, or it would return an item's id instead.
                    using (SQLiteCommand cmd = new SQLiteCommand("SELECT last_insert_rowid();", conn))
                    {
                        cmd.Transaction = transaction;

                        dokumanId = Convert.ToInt32(cmd.ExecuteScalar());
                    }

                    // Each item is inserted with the header id just read. RenkId is passed through
                    // as it is, so a line without a colour is written with a null colour.
                    foreach (var satir in d.Kalemler)
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(@"INSERT INTO 
                    depofiskalemleri
                    (StokId, StokKodu, StokCinsi, Miktar, Birim, DokumanId, Carpan, Barkod, renkid)
                    VALUES (@Stokid, @StokKodu, @StokCinsi, @Miktar, @Birim, @Dokumanid, @carpan, @barkod, @renkid)", conn))
                        {
                            cmd.Transaction = transaction;

                            cmd.AddParameter("Stokid", satir.StokId);
                            cmd.AddParameter("StokKodu", satir.StokKodu);
                            cmd.AddParameter("StokCinsi", satir.StokCinsi);
                            cmd.AddParameter("Miktar", satir.Miktar);
                            cmd.AddParameter("Birim", satir.Birim);
                            cmd.AddParameter("Dokumanid", dokumanId);
                            cmd.AddParameter("carpan", satir.Carpan);
                            cmd.AddParameter("barkod", satir.Barkod);
                            cmd.AddParameter("renkid", satir.RenkId);

                            cmd.ExecuteNonQuery();
                        }
                    }
                    // Nothing is visible to other connections until this commit. On failure the
                    // catch rolls back the header and any items already inserted.
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    if (transaction != null)
                        transaction.Rollback();
                    throw new Exception("Hata Kodu - 012 : Depo Transfer Fişi Kaydedilemedi!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Reads every item line of the slip whose Id is depoFisId, adding each one's SatisKdv from
        /// stoklar. Returns an empty list when the slip has no lines.
        /// </summary>
        public static List<Kalem> KalemleriGetir(int depoFisId)
        {
            List<Kalem> kalemList = new List<Kalem>();
            Kalem kalem = null;

            using (SQLiteConnection conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();

                    // The grouped subquery collapses duplicate (Id, SatisKdv) pairs, so an item
                    // row repeats only if one stock Id has several different SatisKdv values. The
                    // LEFT JOIN keeps lines whose stock no longer exists; their SatisKdv is null.
                    string sql = @"SELECT
                d.Id, d.StokId, d.StokKodu, d.StokCinsi, 
                d.Miktar, d.Birim, d.Carpan, d.Barkod, d.renkid, s.SatisKdv
                from depofiskalemleri d
                LEFT JOIN (SELECT s.SatisKdv, s.Id from stoklar s GROUP BY s.Id, s.SatisKdv) AS s ON s.Id = d.StokId
                WHERE d.dokumanId = @id";

                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        cmd.AddParameter("id", depoFisId);

                        SQLiteDataReader dr = cmd.ExecuteReader();

                        while (dr.Read())
                        {
                            // Miktar and Carpan default to 1 when null, while SatisKdv defaults to
                            // 0. ParentId comes from the argument, not from the row.
                            kalem = new Kalem()
                            {
                                Id = dr.ReadInt("id", true, 0),
                                StokId = dr.ReadInt("stokid", true, 0),
                                StokKodu = dr.ReadString("stokkodu", false),
                                StokCinsi = dr.ReadString("stokcinsi", false),
                                Miktar = Convert.ToDouble(dr.ReadDecimal("miktar", true, 1)),
                                Birim = dr.ReadString("birim", false),
                                ParentId = depoFisId,
                                Carpan = Convert.ToDouble(dr.ReadDecimal("carpan", true, 1)),
                                SatisKdv = Convert.ToDouble(dr.ReadDecimal("satiskdv", true, 0)),
                                Barkod = dr.ReadString("barkod", false),
                                RenkId = dr["renkid"] != DBNull.Value ? dr.ReadInt("renkid", false, 0) : (int?)null
                            };

                            kalemList.Add(kalem);
                        }
                        dr.Close();
                    }
                    // Returning inside the try still runs the finally block, so the connection is
                    // closed before the list reaches the caller.
                    return kalemList;
                }
                catch (Exception ex)
                {
                    // Any read or conversion error is rethrown as code 011 with the original
                    // exception inside.
                    throw new Exception("Hata Kodu - 011 : Fiş Kalemleri Okunamadı!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Lists every slip header not yet marked as sent (Gonderildi = 0), as a BindingList ready
        /// for data binding.
        /// </summary>
        public static BindingList<DepoTransferFisi> TumGonderilmemisDepoFisleriniGetir()
        {
            BindingList<DepoTransferFisi> fisler = new BindingList<DepoTransferFisi>();
            DepoTransferFisi df = null;

            using (SQLiteConnection conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();

                    // Only header columns are read. Kalemler is left as DepositTransferFisi's
                    // constructor leaves it; KalemleriGetir with each slip's Id loads the lines.
                    string sql = @"SELECT 
                    Id, FisNo, SubeKodu, DepoKodu, KarsiDepoKodu, DepoId, KarsiDepoId,
                    TeslimAlanRumuz, AmbarCikisFisNo, GirenRumuzKodu, Tarih from 
                    depofisleri WHERE Gonderildi = 0";

                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        SQLiteDataReader dr = cmd.ExecuteReader();

                        while (dr.Read())
                        {
                            df = new DepoTransferFisi();

                            df.Id = dr.ReadInt("id", true, 0);
                            df.FisNo = dr.ReadString("fisno", false);
                            df.Sube = dr.ReadString("subekodu", false);
                            // The mapping mirrors the one used when saving: DepoKodu/DepoId hold
                            // the incoming depot and KarsiDepoKodu/KarsiDepoId the outgoing one.
                            df.GirenDepoKodu = dr.ReadString("depokodu", false);
                            df.CikanDepoKodu = dr.ReadString("karsidepokodu", false);
                            df.GirenDepoId = dr.ReadInt("depoid", true, 0);
                            df.CikanDepoId = dr.ReadInt("karsidepoid", true, 0);
                            df.TeslimAlan = dr.ReadString("teslimalanrumuz", false);
                            df.AmbarCikisNo = dr.ReadString("ambarcikisfisno", false);
                            // A null Tarih becomes DateTime.MinValue, so callers can test for that
                            // value instead of handling a nullable date.
                            df.Tarih = dr.ReadDateTime("tarih").HasValue ? dr.ReadDateTime("tarih").Value : DateTime.MinValue;

                            fisler.Add(df);
                        }
                        dr.Close();
                    }
                    return fisler;
                }
                catch (Exception ex)
                {
                    // Errors while reading headers are rethrown as code 008 with the original
                    // exception inside.
                    throw new Exception("Hata Kodu - 008 : Depo Fişleri Okunamadı.", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }
    }
}
