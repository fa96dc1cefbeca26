-- terminal.sql: schema of the device's local SQLite database terminal.db.
-- Run as one script at program start when terminal.db does not exist yet.
-- stoklar, cariler and fiyatlar are written exactly as DeleteDal recreates them:
-- their inserts are positional, so the column order must not change.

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

-- Lookup tables filled by Veri Al (ImportDal), emptied by DeleteDal.

CREATE TABLE barkodtipleri (
    Id  INTEGER,
    Tip VARCHAR (50)
);

-- Miktar holds the unit's name (ImportDal.BirimleriAktar writes Birim.Ad into it).
CREATE TABLE birimler (
    Id     INTEGER,
    Miktar VARCHAR (50),
    Carpan DECIMAL
);

CREATE TABLE depolar (
    Id       INTEGER,
    DepoKodu VARCHAR (50),
    DepoSube VARCHAR (50)
);

CREATE TABLE subeler (
    Id    INTEGER,
    Kodu  VARCHAR (50)
);

CREATE TABLE doviz (
    DovizKodu VARCHAR (15),
    Kur       DECIMAL
);

-- AlisKdv is read by FrmStokAc.YeniStokAc; the import writes the group's rate into KdvOrani only.
CREATE TABLE muhasebegruplari (
    Id        INTEGER,
    Aciklama  VARCHAR (100),
    KdvOrani  DECIMAL,
    Kod       VARCHAR (10),
    Alis      VARCHAR (100),
    Satis     VARCHAR (100),
    AlisIade  VARCHAR (100),
    SatisIade VARCHAR (100)
);

CREATE TABLE users (
    UserID               VARCHAR (50),
    RumuzKodu            VARCHAR (50),
    DepoKodu             VARCHAR (50),
    KasaKodu             VARCHAR (50),
    SubeKodu             VARCHAR (50),
    Sifre                VARCHAR (100),
    StokSatisFiyatKodu   VARCHAR (10),
    TerminalKullanicisi  INTEGER,
    StokAramaFilter      TEXT,
    CariAramaFilter      TEXT,
    StokGrupKodu1        VARCHAR (100),
    StokGrupKodu2        VARCHAR (100),
    StokGrupKodu3        VARCHAR (100),
    StokGrupKodu4        VARCHAR (100),
    StokGrupKodu5        VARCHAR (100),
    StokGrupKodu6        VARCHAR (100),
    StokGrupKodu7        VARCHAR (100),
    StokGrupKodu8        VARCHAR (100),
    StokGrupKodu9        VARCHAR (100),
    StokGrupKodu10       VARCHAR (100),
    AlisFaturaDurum      VARCHAR (20),
    AlisIadeFaturaDurum  VARCHAR (20),
    SatisFaturaDurum     VARCHAR (20),
    SatisIadeFaturaDurum VARCHAR (20),
    YeniAlisFat          INTEGER,
    YeniAlisIadeFat      INTEGER,
    YeniSatisFat         INTEGER,
    YeniSatisIadeFat     INTEGER,
    YeniAlisIrs          INTEGER,
    YeniAlisIadeIrs      INTEGER,
    YeniSatisIrs         INTEGER,
    YeniSatisIadeIrs     INTEGER,
    AlisFiyatiGor        INTEGER,
    BosCariId            INTEGER,
    SayimdaElleAdet      INTEGER
);

CREATE TABLE tanimlar (
    Kdv1            DECIMAL,
    Kdv2            DECIMAL,
    Kdv3            DECIMAL,
    Kdv4            DECIMAL,
    Kdv5            DECIMAL,
    KdvDahil        VARCHAR (10),
    DovizKodu       VARCHAR (15),
    DovizKuru       DECIMAL,
    UrunBazliVade   INTEGER,
    YuvarlamaSayisi INTEGER,
    LastUpdateTime  DATETIME
);

-- Documents entered on the device (Fatura, Irsaliye, Satis Fisi), sent by Veri Gonder.

CREATE TABLE dokumanlar (
    Id            INTEGER       PRIMARY KEY AUTOINCREMENT,
    Tipi          VARCHAR (20),
    Tarih         DATETIME,
    EvrakNo       VARCHAR (50),
    EvrakSeriNo   VARCHAR (20),
    DepoKodu      VARCHAR (50),
    SubeKodu      VARCHAR (50),
    CariId        INTEGER,
    CariHesapKodu VARCHAR (100),
    CariUnvan     VARCHAR (100),
    KdvDahil      INTEGER,
    Gonderildi    INTEGER       NOT NULL DEFAULT 0,
    Tutar         DECIMAL,
    KalemIskonto  DECIMAL,
    AraToplam     DECIMAL,
    Kdv1          DECIMAL,
    Kdv2          DECIMAL,
    Kdv3          DECIMAL,
    Kdv4          DECIMAL,
    Kdv5          DECIMAL,
    Kdv1Toplam    DECIMAL,
    Kdv2Toplam    DECIMAL,
    Kdv3Toplam    DECIMAL,
    Kdv4Toplam    DECIMAL,
    Kdv5Toplam    DECIMAL,
    ToplamKdv     DECIMAL,
    GenelToplam   DECIMAL,
    KayitTarihi   DATETIME,
    DovizKodu     VARCHAR (15),
    Kur           DECIMAL,
    VadeTarihi    DATETIME,
    VadeGun       INTEGER,
    Efatura       INTEGER,
    SatisFisiTip  VARCHAR (20)
);

CREATE TABLE dokumankalemleri (
    Id            INTEGER       PRIMARY KEY AUTOINCREMENT,
    DokumanId     INTEGER,
    StokId        INTEGER,
    StokKodu      VARCHAR (100),
    StokCinsi     TEXT,
    Barkod        VARCHAR (50),
    Miktar        DECIMAL,
    Birim         VARCHAR (100),
    Carpan        DECIMAL,
    Fiyat         DECIMAL,
    Tutar         DECIMAL,
    Iskonto       DECIMAL,
    IskontoToplam DECIMAL,
    AraToplam     DECIMAL,
    KdvOrani      DECIMAL,
    KdvToplam     DECIMAL,
    GenelToplam   DECIMAL,
    DovizKodu     VARCHAR (15),
    Kur           DECIMAL,
    DepoKodu      VARCHAR (50),
    RenkId        INTEGER,
    TaksitSayisi  INTEGER
);

CREATE TABLE dokumankalemserino (
    DokumanKalemId INTEGER,
    SeriNo         VARCHAR (100)
);

-- Shortage reports (Eksik Bildirme).

CREATE TABLE eksikler (
    Id         INTEGER       PRIMARY KEY AUTOINCREMENT,
    Tarih      DATETIME,
    DepoKodu   VARCHAR (50),
    SubeKodu   VARCHAR (50),
    Gonderildi INTEGER       NOT NULL DEFAULT 0
);

CREATE TABLE eksikkalemleri (
    Id        INTEGER       PRIMARY KEY AUTOINCREMENT,
    DokumanId INTEGER,
    StokId    INTEGER,
    StokKodu  VARCHAR (100),
    StokCinsi TEXT,
    Barkod    VARCHAR (50),
    Miktar    DECIMAL,
    Birim     VARCHAR (100),
    Carpan    DECIMAL
);

-- Warehouse transfer slips (Depo Transferi): DepoId/DepoKodu is the incoming warehouse,
-- KarsiDepoId/KarsiDepoKodu the outgoing one.

CREATE TABLE depofisleri (
    Id              INTEGER       PRIMARY KEY AUTOINCREMENT,
    FisNo           VARCHAR (50),
    Tarih           DATETIME,
    SubeKodu        VARCHAR (50),
    DepoId          INTEGER,
    DepoKodu        VARCHAR (50),
    KarsiDepoId     INTEGER,
    KarsiDepoKodu   VARCHAR (50),
    TeslimAlanRumuz VARCHAR (50),
    AmbarCikisFisNo VARCHAR (50),
    GirenRumuzKodu  VARCHAR (50),
    Gonderildi      INTEGER       NOT NULL DEFAULT 0
);

CREATE TABLE depofiskalemleri (
    Id        INTEGER       PRIMARY KEY AUTOINCREMENT,
    DokumanId INTEGER,
    StokId    INTEGER,
    StokKodu  VARCHAR (100),
    StokCinsi TEXT,
    Barkod    VARCHAR (50),
    Miktar    DECIMAL,
    Birim     VARCHAR (100),
    Carpan    DECIMAL,
    RenkId    INTEGER
);
