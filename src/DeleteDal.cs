/*
 * Empties or rebuilds tables in the local SQLite database reached through Dal.LocalConnString.
 * Each method opens and closes its own connection, so calls share no state apart from
 * Program.StatusMessage, which every method except ClearDepoFisleri, ClearDokumanlar and
 * ClearEksikler sets before deleting. The code follows three patterns. The first empties a whole
 * table with one DELETE. The second removes only header rows whose Gonderildi is 1, together with
 * their line rows, inside one transaction. The third runs a multi-statement script with foreign
 * keys switched off, either to empty two tables or to drop a table and recreate it with its
 * indexes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SQLite;
using TerminalRenkBeden.Helpers;

namespace TerminalRenkBeden
{
    /// <summary>
    /// Holds no fields; every method is self-contained and may be called in any order, each against
    /// a fresh connection.
    /// </summary>
    public static class DeleteDal
    {
        /// <summary>
        /// Deletes every row of barkodtipleri, whatever its content; an already empty table is not
        /// an error.
        /// </summary>
        public static void ClearBarkodTipleri()
        {
            // The using block disposes the connection even when Open or the DELETE throws.
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    // Updates the shared status text before the slow work starts so the caller can
                    // show progress.
                    Program.StatusMessage = "Eski veriler siliniyor";

                    using (var command = new SQLiteCommand("DELETE FROM barkodtipleri", conn))
                    {
                        command.ExecuteNonQuery();
                    }
                }
                catch (Exception)
                {
                    // A bare throw rethrows with the original stack trace, so callers see the
                    // SQLite error unchanged.
                    throw;
                }
                finally
                {
                    // Closes explicitly; the using block then disposes an already closed
                    // connection.
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Same single-statement pattern as ClearBarkodTipleri, applied to birimler.
        /// </summary>
        public static void ClearBirimler()
        {
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    Program.StatusMessage = "Eski veriler siliniyor";
                    using (var command = new SQLiteCommand("DELETE FROM birimler", conn))
                    {
                        command.ExecuteNonQuery();
                    }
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
        /// Removes only the depofisleri rows whose Gonderildi equals 1, together with their
        /// depofiskalemleri rows matched by DokumanId; other rows stay. Ids are collected first,
        /// and the deletes follow, all inside one transaction.
        /// </summary>
        public static void ClearDepoFisleri()
        {
            // Declared outside the try so the catch block can see whether a transaction was
            // started before rolling back.
            SQLiteTransaction transaction = null;
            List<int> ids = new List<int>();

            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    // Begins the transaction before the SELECT so the id read and every delete run
                    // on this transaction and are committed or rolled back together.
                    transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                    SQLiteCommand command = new SQLiteCommand(@"SELECT Id FROM depofisleri WHERE Gonderildi = 1", conn);
                    try
                    {
                        command.Transaction = transaction;

                        // The reader is drained and closed before any DELETE runs on the same
                        // connection.
                        var reader = command.ExecuteReader();

                        while (reader.Read())
                        {
                            // Convert.ToInt32 throws on a NULL or non-numeric Id; that reaches the
                            // catch and rolls everything back.
                            ids.Add(Convert.ToInt32(reader["Id"]));
                        }
                        reader.Close();
                    }
                    finally
                    {
                        if (command != null) command.Dispose();
                    }

                    // Two statements run per id. For ids {4, 9} this gives four deletes: lines of
                    // 4, header 4, lines of 9, header 9. With no ids, the loop is skipped and only
                    // the empty commit remains.
                    foreach (int id in ids)
                    {
                        // Line rows go before their header, so no depofiskalemleri row is left
                        // pointing at a removed depofisleri row.
                        command = new SQLiteCommand(@"DELETE FROM depofiskalemleri WHERE DokumanId = @id", conn);
                        try
                        {
                            command.Transaction = transaction;
                            // The id value is supplied through the AddParameter helper under the
                            // name id, matching @id in the command text.
                            command.AddParameter("id", id);
                            command.ExecuteNonQuery();
                        }
                        finally
                        {
                            if (command != null) command.Dispose();
                        }

                        command = new SQLiteCommand(@"DELETE FROM depofisleri WHERE Id = @id", conn);
                        try
                        {
                            command.Transaction = transaction;
                            command.AddParameter("id", id);
                            command.ExecuteNonQuery();
                        }
                        finally
                        {
                            if (command != null) command.Dispose();
                        }
                    }
                    // Reached only when every delete succeeded; nothing is written until this
                    // point.
                    transaction.Commit();
                }
                catch
                {
                    // Null only if Open or BeginTransaction failed, in which case there is nothing
                    // to roll back.
                    if (transaction != null)
                        transaction.Rollback();
                    throw;
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Same single-statement pattern as ClearBarkodTipleri, applied to depolar.
        /// </summary>
        public static void ClearDepolar()
        {
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    Program.StatusMessage = "Eski veriler siliniyor";
                    using (var command = new SQLiteCommand("DELETE FROM depolar", conn))
                    {
                        command.ExecuteNonQuery();
                    }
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
        /// Removes the dokumanlar rows whose Gonderildi equals 1 and their dokumankalemleri rows.
        /// Rather than looping per id, it issues one IN-list delete for each table, inside a single
        /// transaction.
        /// </summary>
        public static void ClearDokumanlar()
        {
            SQLiteTransaction transaction = null;
            List<int> ids = new List<int>();

            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                    SQLiteCommand command = new SQLiteCommand(@"SELECT Id FROM dokumanlar WHERE Gonderildi = 1", conn);
                    try
                    {
                        command.Transaction = transaction;

                        var reader = command.ExecuteReader();

                        while (reader.Read())
                        {
                            ids.Add(Convert.ToInt32(reader["Id"]));
                        }
                        reader.Close();
                    }
                    finally
                    {
                        if (command != null) command.Dispose();
                    }

                    // Skips both deletes when nothing matched, since an empty list would produce
                    // "in ()". The transaction is still committed below.
                    if (ids.Count > 0)
                    {
                        // Builds a comma list, for example ids {3, 7, 12} become "3,7,12", giving
                        // "DELETE FROM dokumankalemleri WHERE DokumanId in (3,7,12);".
                        string deleteValue = string.Join(",", ids.Select(m => m.ToString()).ToArray());

                        // Line rows are removed first, then the headers, so only two statements
                        // run regardless of how many ids matched.
                        command = new SQLiteCommand(@"DELETE FROM dokumankalemleri WHERE DokumanId in (" + deleteValue + ");", conn);
                        try
                        {
                            command.Transaction = transaction;
                            command.ExecuteNonQuery();
                        }
                        finally
                        {
                            if (command != null) command.Dispose();
                        }

                        // SQLite column names are case-insensitive, so "id" here matches the Id
                        // column read above.
                        command = new SQLiteCommand(@"DELETE FROM dokumanlar WHERE id in (" + deleteValue + ");", conn);
                        try
                        {
                            command.Transaction = transaction;
                            command.ExecuteNonQuery();
                        }
                        finally
                        {
                            if (command != null) command.Dispose();
                        }
                    }

                    transaction.Commit();
                }
                catch
                {
                    if (transaction != null)
                        transaction.Rollback();
                    throw;
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Same single-statement pattern as ClearBarkodTipleri, applied to doviz.
        /// </summary>
        public static void ClearDovizler()
        {
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    Program.StatusMessage = "Eski veriler siliniyor";

                    using (var command = new SQLiteCommand("DELETE FROM doviz", conn))
                    {
                        command.ExecuteNonQuery();
                    }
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
        /// Removes eksikler rows whose Gonderildi equals 1 and their eksikkalemleri rows matched by
        /// DokumanId. It uses the same collect-then-loop sequence as ClearDepoFisleri, inside one
        /// transaction.
        /// </summary>
        public static void ClearEksikler()
        {
            SQLiteTransaction transaction = null;
            List<int> ids = new List<int>();

            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                    SQLiteCommand command = new SQLiteCommand(@"SELECT Id FROM eksikler WHERE Gonderildi = 1", conn);
                    try
                    {
                        command.Transaction = transaction;

                        var reader = command.ExecuteReader();

                        while (reader.Read())
                        {
                            ids.Add(Convert.ToInt32(reader["Id"]));
                        }
                        reader.Close();
                    }
                    finally
                    {
                        if (command != null) command.Dispose();
                    }

                    // For each collected id, the line rows in eksikkalemleri are deleted before
                    // the eksikler row itself.
                    foreach (int id in ids)
                    {
                        command = new SQLiteCommand(@"DELETE FROM eksikkalemleri WHERE DokumanId = @id", conn);
                        try
                        {
                            command.Transaction = transaction;
                            command.AddParameter("id", id);
                            command.ExecuteNonQuery();
                        }
                        finally
                        {
                            if (command != null) command.Dispose();
                        }

                        command = new SQLiteCommand(@"DELETE FROM eksikler WHERE id = @id", conn);
                        try
                        {
                            command.Transaction = transaction;
                            command.AddParameter("id", id);
                            command.ExecuteNonQuery();
                        }
                        finally
                        {
                            if (command != null) command.Dispose();
                        }
                    }
                    // Commits even when no ids matched, leaving the tables unchanged.
                    transaction.Commit();
                }
                catch
                {
                    // Rethrows the original exception to the caller.
                    throw;
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Same single-statement pattern as ClearBarkodTipleri, applied to muhasebeGruplari.
        /// </summary>
        public static void ClearMuhasebeGruplari()
        {
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    Program.StatusMessage = "Eski veriler siliniyor";

                    using (var command = new SQLiteCommand("DELETE FROM muhasebeGruplari", conn))
                    {
                        command.ExecuteNonQuery();
                    }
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
        /// Same single-statement pattern as ClearBarkodTipleri, applied to subeler.
        /// </summary>
        public static void ClearSubeler()
        {
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    Program.StatusMessage = "Eski veriler siliniyor";

                    using (var command = new SQLiteCommand("DELETE FROM subeler", conn))
                    {
                        command.ExecuteNonQuery();
                    }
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
        /// Empties users and tanimlar in one script run through a single ExecuteNonQuery call, with
        /// foreign-key enforcement suspended while the two deletes run.
        /// </summary>
        public static void ClearUsersAndTanimlar()
        {
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    Program.StatusMessage = "Eski veriler siliniyor";

                    using (SQLiteCommand command = conn.CreateCommand())
                    {
                        command.CommandText = @"
PRAGMA foreign_keys = off;
BEGIN TRANSACTION;
DELETE FROM users;
DELETE FROM tanimlar;
COMMIT TRANSACTION;
PRAGMA foreign_keys = on;";
                        command.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    // Wraps any failure in a new Exception with a fixed message and keeps the
                    // SQLite error as InnerException.
                    throw new Exception("Kullanıcılar Silinirken Hata!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Replaces cariler with an empty table of the fixed schema below, instead of deleting
        /// rows. Because DROP also removes the table's indexes, the script recreates IX_CariKodu
        /// and IX_CariUnvan.
        /// </summary>
        public static void DropAndCreateCariTable()
        {
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    Program.StatusMessage = "Eski veriler siliniyor";
                    using (SQLiteCommand command = conn.CreateCommand())
                    {
                        // DROP TABLE has no IF EXISTS, so cariler must already exist; otherwise
                        // the script fails and the catch wraps the error. Foreign keys are off so
                        // the drop is not blocked by referencing tables.
                        command.CommandText = @"
PRAGMA foreign_keys = off;
BEGIN TRANSACTION;
DROP TABLE cariler;
CREATE TABLE cariler (
    Id                 INT           PRIMARY KEY
                                     NOT NULL,
    HesapKodu          VARCHAR (100),
    Unvan              VARCHAR (100),
    Muafiyet           INT,
    Iskonto            DECIMAL,
    StokFiyatKodu      VARCHAR (10),
    EFaturaKullanicisi INT (1),
    vergidairesi       VARCHAR (100),
    vergihesapno       VARCHAR (20),
    adres              VARCHAR (255),
    il                 VARCHAR (100),
    ilce               VARCHAR (100) 
);
CREATE INDEX IX_CariKodu ON cariler (
    HesapKodu ASC
);

CREATE INDEX IX_CariUnvan ON cariler (
    Unvan ASC
);

COMMIT TRANSACTION;
PRAGMA foreign_keys = on;
";
                        command.ExecuteNonQuery();
                    }

                }
                catch (Exception ex)
                {
                    // Surfaces a fixed message to the caller, with the original exception kept as
                    // InnerException.
                    throw new Exception("Cariler Silinirken Hata!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Replaces fiyatlar with an empty table and rebuilds its three indexes on AlisSatis,
        /// FiyatCinsi and StokId.
        /// </summary>
        public static void DropAndCreateFiyatTable()
        {
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    Program.StatusMessage = "Eski veriler siliniyor";
                    using (SQLiteCommand command = conn.CreateCommand())
                    {
                        // Id is a plain column here, not a key, so duplicate Id values are
                        // allowed. Carpan defaults to 1 and TaksitSayisi to 0 and may not be NULL,
                        // so inserts that omit them still succeed.
                        command.CommandText = @"
PRAGMA foreign_keys = off;
BEGIN TRANSACTION;
DROP TABLE fiyatlar;
CREATE TABLE fiyatlar (
    Aciklama   VARCHAR (50),
    StokId     INT,
    FiyatCinsi VARCHAR (15),
    DovizKodu  VARCHAR (15),
    AlisSatis  VARCHAR (2),
    Tarih      DATETIME,
    Birim      VARCHAR (20),
    Vade       INT,
    Fiyat      DECIMAL,
    Id         INT,
    KdvDahil   CHAR (1),
    Carpan DECIMAL DEFAULT(1),
TaksitSayisi INT          DEFAULT (0) 
                              NOT NULL
);

CREATE INDEX Alissatis ON fiyatlar (
    AlisSatis ASC
);
CREATE INDEX FiyatCinsi ON fiyatlar (
    FiyatCinsi ASC
);
CREATE INDEX StokId ON fiyatlar (
    StokId ASC
);

COMMIT TRANSACTION;
PRAGMA foreign_keys = on;
";
                        command.ExecuteNonQuery();
                    }

                }
                catch (Exception ex)
                {
                    // Wraps the failure the same way as DropAndCreateCariTable, with its own
                    // message.
                    throw new Exception("Fiyatlar Silinirken Hata!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Replaces stoklar with an empty table and recreates indexes on Id, BarkodKodu and Kodu.
        /// Id is indexed but not unique, so several rows may share it.
        /// </summary>
        public static void DropAndCreateStokTable()
        {
            using (var conn = new SQLiteConnection(Dal.LocalConnString))
            {
                try
                {
                    conn.Open();
                    Program.StatusMessage = "Eski veriler siliniyor";
                    using (SQLiteCommand command = conn.CreateCommand())
                    {
                        // Iskonto, AlisKdv, SatisKdv and YeniMi are NOT NULL with default 0, so
                        // rows inserted without them get 0 rather than failing. serinotakibi also
                        // defaults to 0 but may be NULL.
                        command.CommandText = @"
PRAGMA foreign_keys = off;
BEGIN TRANSACTION;
DROP TABLE stoklar;
CREATE TABLE stoklar (
    Id                 INT,
    Kodu               VARCHAR (100),
    BarkodKodu         VARCHAR (50),
    Cinsi              TEXT,
    MuhasebeGrupId     INT,
    AlisHesapKodu      VARCHAR (100),
    SatisHesapKodu     VARCHAR (100),
    AlisIadeHesapKodu  VARCHAR (100),
    SatisIadeHesapKodu VARCHAR (100),
    Iskonto            DECIMAL       NOT NULL
                                     DEFAULT (0),
    AlisKdv            DECIMAL       NOT NULL
                                     DEFAULT (0),
    SatisKdv           DECIMAL       DEFAULT (0) 
                                     NOT NULL,
    YeniMi             INT           NOT NULL
                                     DEFAULT (0),
    MuhasebeGrupKodu   CHAR (2),
    BarkodTipi         VARCHAR (20),
    UpdateTime         DATETIME,
    Birim              VARCHAR (100),
    Carpan             DECIMAL,
    serinotakibi       INT (1)       DEFAULT (0),
    RenkId             INT,
    Renk               VARCHAR (50),
    Beden              VARCHAR (50)
);

CREATE INDEX IX_StokId ON stoklar (
    Id ASC
);
CREATE INDEX Barkod ON stoklar (
    BarkodKodu ASC
);
CREATE INDEX IX_StokKodu ON stoklar (
    Kodu ASC
);

COMMIT TRANSACTION;
PRAGMA foreign_keys = on;
";
                        command.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    // Wraps the failure with a fixed message; the original SQLite exception stays
                    // available as InnerException.
                    throw new Exception("Stoklar Silinirken Hata!", ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }
    }
}
