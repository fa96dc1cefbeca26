-- Stand-in for the ERP's MySQL database (core read side): the tables and columns, and the stored
-- functions and procedures, that the client reads through ImportDal, DrarizaDal and
-- FrmStokBakiye. Loaded by start.sh into database `erp` before the other *.sql files.
-- Text columns are latin1: Turkish letters are stored as their Latin-1 look-alikes
-- (Ý Þ Ð ð ý þ), which the client maps back.

-- ---------------------------------------------------------------------------------------------
-- Settings and rights
-- ---------------------------------------------------------------------------------------------

-- Users (rumuz). UserID is the login name; Kodu is the rumuz code the settings hang on.
CREATE TABLE rumuzlar (
    Id       INT AUTO_INCREMENT PRIMARY KEY,
    Kodu     VARCHAR(20) NOT NULL,
    UserID   VARCHAR(50),
    SubeKodu VARCHAR(20),
    aktif    TINYINT(1) NOT NULL DEFAULT 1,
    UNIQUE KEY Kodu (Kodu)
);

-- Global settings (GETMYSANTOSVARFUNC).
CREATE TABLE genelayarlar (
    id       INT AUTO_INCREMENT PRIMARY KEY,
    modul    VARCHAR(50) NOT NULL,
    degisken VARCHAR(100) NOT NULL,
    deger    VARCHAR(1000),
    UNIQUE KEY modul_degisken (modul, degisken)
);

-- Per-user settings (GETRUMUZVARFUNC).
CREATE TABLE rumuzayarlari (
    id        INT AUTO_INCREMENT PRIMARY KEY,
    rumuzkodu VARCHAR(20) NOT NULL,
    modul     VARCHAR(50) NOT NULL,
    degisken  VARCHAR(100) NOT NULL,
    deger     VARCHAR(1000),
    UNIQUE KEY rumuz_modul_degisken (rumuzkodu, modul, degisken)
);

-- Per-branch settings (GETSUBEVARFUNC).
CREATE TABLE subeayarlari (
    id       INT AUTO_INCREMENT PRIMARY KEY,
    subekodu VARCHAR(20) NOT NULL,
    modul    VARCHAR(50) NOT NULL,
    degisken VARCHAR(100) NOT NULL,
    deger    VARCHAR(1000),
    UNIQUE KEY sube_modul_degisken (subekodu, modul, degisken)
);

-- Per-cash-desk settings (GETKASAKODUVARFUNC).
CREATE TABLE kasaayarlari (
    id       INT AUTO_INCREMENT PRIMARY KEY,
    kasakodu VARCHAR(20) NOT NULL,
    modul    VARCHAR(50) NOT NULL,
    degisken VARCHAR(100) NOT NULL,
    deger    VARCHAR(1000),
    UNIQUE KEY kasa_modul_degisken (kasakodu, modul, degisken)
);

-- Rights per login (CHECKUSERCAN2 by UserID, CHECKUSERCAN by the connection's MySQL user).
CREATE TABLE kullaniciyetkileri (
    id     INT AUTO_INCREMENT PRIMARY KEY,
    userid VARCHAR(50) NOT NULL,
    modul  VARCHAR(50) NOT NULL,
    yetki  VARCHAR(100) NOT NULL,
    izin   TINYINT(1) NOT NULL DEFAULT 0,
    UNIQUE KEY userid_modul_yetki (userid, modul, yetki)
);

-- ---------------------------------------------------------------------------------------------
-- Branches, depots, units, groups, barcode types, currencies
-- ---------------------------------------------------------------------------------------------

CREATE TABLE subeler (
    Id        INT AUTO_INCREMENT PRIMARY KEY,
    SubeKodu  VARCHAR(20) NOT NULL,
    FirmaKodu VARCHAR(20),
    aktif     TINYINT(1) NOT NULL DEFAULT 1,
    UNIQUE KEY SubeKodu (SubeKodu)
);

CREATE TABLE depolar (
    Id       INT AUTO_INCREMENT PRIMARY KEY,
    DepoKodu VARCHAR(20) NOT NULL,
    SubeKodu VARCHAR(20),
    aktif    TINYINT(1) NOT NULL DEFAULT 1,
    UNIQUE KEY DepoKodu (DepoKodu)
);

-- Unit definitions.
CREATE TABLE stokbirimler (
    Id     INT AUTO_INCREMENT PRIMARY KEY,
    Birim  VARCHAR(20) NOT NULL,
    Carpan DECIMAL(18,4) NOT NULL DEFAULT 1,
    aktif  TINYINT(1) NOT NULL DEFAULT 1
);

-- Accounting group definitions.
CREATE TABLE stokmuhgruptanimi (
    id        INT AUTO_INCREMENT PRIMARY KEY,
    kod       VARCHAR(20),
    aciklama  VARCHAR(100),
    alis      VARCHAR(30),
    satis     VARCHAR(30),
    alisiade  VARCHAR(30),
    satisiade VARCHAR(30),
    kdv       DECIMAL(5,2) NOT NULL DEFAULT 0
);

CREATE TABLE barkodtipleri (
    Id         INT AUTO_INCREMENT PRIMARY KEY,
    BarkodTipi VARCHAR(30) NOT NULL,
    aktif      TINYINT(1) NOT NULL DEFAULT 1
);

CREATE TABLE dovizler (
    dovizkodu VARCHAR(10) NOT NULL PRIMARY KEY,
    aktif     TINYINT(1) NOT NULL DEFAULT 1
);

-- Rates by date: merkezbankasisatis is the central bank selling rate, serbestsatis the free
-- market selling rate.
CREATE TABLE kurlar (
    id                 INT AUTO_INCREMENT PRIMARY KEY,
    dovizkodu          VARCHAR(10) NOT NULL,
    tarih              DATE NOT NULL,
    merkezbankasisatis DECIMAL(18,6),
    serbestsatis       DECIMAL(18,6),
    UNIQUE KEY dovizkodu_tarih (dovizkodu, tarih)
);

-- ---------------------------------------------------------------------------------------------
-- Stock
-- ---------------------------------------------------------------------------------------------

CREATE TABLE stok (
    Id                 INT AUTO_INCREMENT PRIMARY KEY,
    Kodu               VARCHAR(30) NOT NULL,
    Cinsi              VARCHAR(100),
    Birim              VARCHAR(20),
    Carpan             DECIMAL(18,4) DEFAULT 1,
    AlisKdv            DECIMAL(5,2) DEFAULT 0,
    Kdv                DECIMAL(5,2) DEFAULT 0,
    Iskonto            DECIMAL(5,2) DEFAULT 0,
    AlisHesapKodu      VARCHAR(30),
    AlisIadeHesapKodu  VARCHAR(30),
    SatisHesapKodu     VARCHAR(30),
    SatisIadeHesapKodu VARCHAR(30),
    SeriNoTakibi       TINYINT(1) NOT NULL DEFAULT 0,
    StokTipi           INT,
    GrupKodu1          VARCHAR(30),
    GrupKodu2          VARCHAR(30),
    GrupKodu3          VARCHAR(30),
    GrupKodu4          VARCHAR(30),
    GrupKodu5          VARCHAR(30),
    GrupKodu6          VARCHAR(30),
    GrupKodu7          VARCHAR(30),
    GrupKodu8          VARCHAR(30),
    GrupKodu9          VARCHAR(30),
    GrupKodu10         VARCHAR(30),
    UpdateTime         DATETIME,
    aktif              TINYINT(1) NOT NULL DEFAULT 1,
    KEY Kodu (Kodu)
);

-- A stock's accounting group.
CREATE TABLE stokmuhgrup (
    id       INT AUTO_INCREMENT PRIMARY KEY,
    stokid   INT NOT NULL,
    grupid   INT,
    grupkodu VARCHAR(20),
    KEY stokid (stokid)
);

-- Colour/size variants of a stock.
CREATE TABLE stokrenkler (
    id      INT AUTO_INCREMENT PRIMARY KEY,
    stokid  INT NOT NULL,
    renkadi VARCHAR(50),
    beden   VARCHAR(20),
    KEY stokid (stokid)
);

-- Barcodes; renkid names the variant, birim a unit other than the stock's own.
CREATE TABLE stokbarkodlari (
    id         INT AUTO_INCREMENT PRIMARY KEY,
    StokID     INT NOT NULL,
    BarkodKodu VARCHAR(50) NOT NULL,
    BarkodTipi VARCHAR(30),
    RenkID     INT,
    Birim      VARCHAR(20),
    KEY BarkodKodu (BarkodKodu),
    KEY StokID (StokID)
);

-- A stock's units with their multipliers.
CREATE TABLE stokbirimtablosu (
    id     INT AUTO_INCREMENT PRIMARY KEY,
    stokid INT NOT NULL,
    birim  VARCHAR(20) NOT NULL,
    carpan DECIMAL(18,4) NOT NULL DEFAULT 1,
    KEY stokid (stokid)
);

-- Prices. AlisSatis 'A' purchase, 'S' sale; KdvDahil 'D' VAT included, 'H' excluded.
CREATE TABLE fiyatlar (
    Id           INT AUTO_INCREMENT PRIMARY KEY,
    StokId       INT NOT NULL,
    Aciklama     VARCHAR(50),
    FiyatCinsi   VARCHAR(15),
    DovizKodu    VARCHAR(10),
    AlisSatis    CHAR(1) NOT NULL,
    Tarih        DATETIME,
    Birim        VARCHAR(20),
    Vade         INT NOT NULL DEFAULT 0,
    Fiyat        DECIMAL(18,4) NOT NULL DEFAULT 0,
    KdvDahil     CHAR(1),
    TaksitSayisi INT NOT NULL DEFAULT 0,
    aktif        TINYINT(1) NOT NULL DEFAULT 1,
    KEY StokId (StokId)
);

-- Stock movements. GirenMiktar/CikanMiktar are in the stock's own unit, BGirenMiktar/
-- BCikanMiktar in the line's unit. Tip: 'A' purchase, 'S' sale, 'SI' sales return.
CREATE TABLE stokhareket (
    Id                   INT AUTO_INCREMENT PRIMARY KEY,
    Tarih                DATETIME,
    StokID               INT NOT NULL,
    RenkID               INT,
    Kodu                 VARCHAR(30),
    Cinsi                VARCHAR(100),
    Tip                  VARCHAR(3),
    HareketTipi          VARCHAR(3),
    KaynakModul          VARCHAR(20),
    SubeKodu             VARCHAR(20),
    DepoKodu             VARCHAR(20),
    GirenMiktar          DECIMAL(18,4) NOT NULL DEFAULT 0,
    CikanMiktar          DECIMAL(18,4) NOT NULL DEFAULT 0,
    BGirenMiktar         DECIMAL(18,4) NOT NULL DEFAULT 0,
    BCikanMiktar         DECIMAL(18,4) NOT NULL DEFAULT 0,
    DovizBrutGenelToplam DECIMAL(18,4) NOT NULL DEFAULT 0,
    MusteriID            INT,
    SozlesmeID           INT,
    YansitmaHareketi     CHAR(1) NOT NULL DEFAULT 'H',
    CreateUser           VARCHAR(100),
    UpdateUser           VARCHAR(100),
    KEY musteriid (MusteriID),
    KEY stokid (StokID)
);

-- ---------------------------------------------------------------------------------------------
-- Customers
-- ---------------------------------------------------------------------------------------------

-- Accounts. Muhafiyet is the payment term in days, StokFiyatKodu the price type the customer gets.
CREATE TABLE cari (
    Id                 INT AUTO_INCREMENT PRIMARY KEY,
    HesapKodu          VARCHAR(30) NOT NULL,
    Unvan              VARCHAR(150),
    Muhafiyet          INT NOT NULL DEFAULT 0,
    IskontoOrani       DECIMAL(5,2) NOT NULL DEFAULT 0,
    StokFiyatKodu      VARCHAR(15),
    EFaturaKullanicisi TINYINT(1) NOT NULL DEFAULT 0,
    VergiDairesi       VARCHAR(50),
    VergiHesapNo       VARCHAR(20),
    Adres1             VARCHAR(200),
    Ilce               VARCHAR(50),
    Sehir              VARCHAR(50),
    RiskLimiti         DECIMAL(18,2) NOT NULL DEFAULT 0,
    aktif              TINYINT(1) NOT NULL DEFAULT 1,
    KEY HesapKodu (HesapKodu)
);

-- Account movements; GercekHareket 'E' marks real (not planned) movements.
CREATE TABLE carihareket (
    id            INT AUTO_INCREMENT PRIMARY KEY,
    cariid        INT NOT NULL,
    BrutBorc      DECIMAL(18,2) NOT NULL DEFAULT 0,
    BrutAlacak    DECIMAL(18,2) NOT NULL DEFAULT 0,
    GercekHareket CHAR(1) NOT NULL DEFAULT 'E',
    KEY cariid (cariid)
);

-- Credit (instalment) customers.
CREATE TABLE kredimusterileri (
    id                 INT AUTO_INCREMENT PRIMARY KEY,
    hesapkodu          VARCHAR(30),
    unvan              VARCHAR(150),
    vergidairesi       VARCHAR(50),
    vergihesapno       VARCHAR(20),
    kimlikno           VARCHAR(20),
    efaturakullanicisi TINYINT(1) NOT NULL DEFAULT 0
);

-- ---------------------------------------------------------------------------------------------
-- Orders
-- ---------------------------------------------------------------------------------------------

-- Orders. Tip 'A' received (sales) order, 'V' given (purchase) order; Kapali 'E' closed.
CREATE TABLE siparis (
    Id            INT AUTO_INCREMENT PRIMARY KEY,
    Tip           CHAR(1) NOT NULL,
    SiparisNo     VARCHAR(30),
    SiparisTarihi DATETIME,
    CariID        INT,
    HesapKodu     VARCHAR(30),
    Unvan         VARCHAR(150),
    VergiDairesi  VARCHAR(50),
    VergiHesapNo  VARCHAR(20),
    SubeKodu      VARCHAR(20),
    KasaKodu      VARCHAR(20),
    DovizKodu     VARCHAR(10),
    Kur           DECIMAL(18,6),
    Kdv1          DECIMAL(5,2),
    Kdv2          DECIMAL(5,2),
    Kdv3          DECIMAL(5,2),
    Kdv4          DECIMAL(5,2),
    Kdv5          DECIMAL(5,2),
    KdvDahil      CHAR(1),
    VadeGun       INT NOT NULL DEFAULT 0,
    GenelToplam   DECIMAL(18,4),
    Kapali        CHAR(1) NOT NULL DEFAULT 'H',
    RecStatus     VARCHAR(10) NOT NULL DEFAULT 'OK',
    KEY SiparisTarihi (SiparisTarihi)
);

-- Order lines; Kalan is the quantity still open.
CREATE TABLE sipariskalemleri (
    Id                  INT AUTO_INCREMENT PRIMARY KEY,
    SiparisID           INT NOT NULL,
    StokID              INT NOT NULL,
    RenkID              INT,
    Kodu                VARCHAR(30),
    Cinsi               VARCHAR(100),
    Birim               VARCHAR(20),
    Carpan              DECIMAL(18,4) NOT NULL DEFAULT 1,
    DepoKodu            VARCHAR(20),
    DovizKodu           VARCHAR(10),
    Kur                 DECIMAL(18,6) NOT NULL DEFAULT 1,
    DovizFiyat          DECIMAL(18,4) NOT NULL DEFAULT 0,
    DovizTutar          DECIMAL(18,4) NOT NULL DEFAULT 0,
    Iskonto1            DECIMAL(5,2) NOT NULL DEFAULT 0,
    DovizIskontoTutari1 DECIMAL(18,4) NOT NULL DEFAULT 0,
    AraToplam           DECIMAL(18,4) NOT NULL DEFAULT 0,
    DovizKdvTutari      DECIMAL(18,4) NOT NULL DEFAULT 0,
    DovizGenelToplam    DECIMAL(18,4) NOT NULL DEFAULT 0,
    Kalan               DECIMAL(18,4) NOT NULL DEFAULT 0,
    TaksitSayisi        INT,
    KEY SiparisID (SiparisID)
);

-- ---------------------------------------------------------------------------------------------
-- Contracts (instalment sales delivered later) and shipment plans
-- ---------------------------------------------------------------------------------------------

-- Invoices (only what the contract view reads).
CREATE TABLE fatura (
    Id          INT AUTO_INCREMENT PRIMARY KEY,
    FaturaNo    VARCHAR(30),
    KaynakModul VARCHAR(20)
);

-- What was invoiced, returned or shipped against a contract line (sozkalemid = stokhareket.Id).
CREATE TABLE sozlesmefaturakalemleri (
    id          INT AUTO_INCREMENT PRIMARY KEY,
    sozkalemid  INT NOT NULL,
    musteriid   INT,
    sozlesmeid  INT,
    stokid      INT,
    FaturaID    INT,
    faturalasan DECIMAL(18,4) NOT NULL DEFAULT 0,
    iade        DECIMAL(18,4) NOT NULL DEFAULT 0,
    fatiade     DECIMAL(18,4) NOT NULL DEFAULT 0,
    sevkedilen  DECIMAL(18,4) NOT NULL DEFAULT 0,
    sevkiade    DECIMAL(18,4) NOT NULL DEFAULT 0,
    KEY sozkalemid (sozkalemid)
);

-- Shipment plans. Durum: 0/1 planned, 2 shipped, 3 delivered, 4 delivered at the store.
CREATE TABLE sevkiyatfisi (
    id         INT AUTO_INCREMENT PRIMARY KEY,
    Tarih      DATETIME,
    SevkTarihi DATETIME,
    SubeKodu   VARCHAR(20),
    durum      INT NOT NULL DEFAULT 0,
    olusturan  VARCHAR(100),
    degistiren VARCHAR(100)
);

CREATE TABLE sevkiyatfiskalemleri (
    id            INT AUTO_INCREMENT PRIMARY KEY,
    fisid         INT NOT NULL,
    stokid        INT,
    musteriid     INT,
    stokhareketid INT,
    miktar        DECIMAL(18,4) NOT NULL DEFAULT 0,
    durum         INT NOT NULL DEFAULT 0,
    KEY fisid (fisid)
);

-- Links a shipment plan to the waybill made from it.
CREATE TABLE sevkfisibag (
    id         INT AUTO_INCREMENT PRIMARY KEY,
    fisid      INT NOT NULL,
    irsaliyeid INT,
    KEY fisid (fisid)
);

-- ---------------------------------------------------------------------------------------------
-- Label print queue filled by the terminal
-- ---------------------------------------------------------------------------------------------

CREATE TABLE terminaletiketyazdirma (
    id        INT AUTO_INCREMENT PRIMARY KEY,
    stokid    INT NOT NULL,
    barkod    VARCHAR(50),
    adet      DECIMAL(18,4) NOT NULL DEFAULT 1,
    kullanici VARCHAR(20)
);

-- ---------------------------------------------------------------------------------------------
-- Stored functions and procedures
-- ---------------------------------------------------------------------------------------------

DELIMITER $$

-- Sets @mysqlusername to the connection's MySQL user name (the part before '@').
CREATE PROCEDURE getmysqlusername()
BEGIN
    SET @mysqlusername = SUBSTRING_INDEX(USER(), '@', 1);
END$$

-- Global setting.
CREATE FUNCTION GETMYSANTOSVARFUNC(p_modul VARCHAR(50), p_degisken VARCHAR(100))
RETURNS VARCHAR(1000)
READS SQL DATA
BEGIN
    RETURN (SELECT deger FROM genelayarlar
            WHERE modul = p_modul AND degisken = p_degisken LIMIT 1);
END$$

-- Per-user setting. An empty rumuz means the user logged in on this connection.
CREATE FUNCTION GETRUMUZVARFUNC(p_modul VARCHAR(50), p_degisken VARCHAR(100), p_rumuz VARCHAR(20))
RETURNS VARCHAR(1000)
READS SQL DATA
BEGIN
    DECLARE v_rumuz VARCHAR(20) DEFAULT p_rumuz;
    IF IFNULL(v_rumuz, '') = '' THEN
        SET v_rumuz = (SELECT Kodu FROM rumuzlar
                       WHERE UserID = SUBSTRING_INDEX(USER(), '@', 1) LIMIT 1);
    END IF;
    RETURN (SELECT deger FROM rumuzayarlari
            WHERE rumuzkodu = v_rumuz AND modul = p_modul AND degisken = p_degisken LIMIT 1);
END$$

-- Per-branch setting.
CREATE FUNCTION GETSUBEVARFUNC(p_sube VARCHAR(20), p_modul VARCHAR(50), p_degisken VARCHAR(100))
RETURNS VARCHAR(1000)
READS SQL DATA
BEGIN
    RETURN (SELECT deger FROM subeayarlari
            WHERE subekodu = p_sube AND modul = p_modul AND degisken = p_degisken LIMIT 1);
END$$

-- Per-cash-desk setting.
CREATE FUNCTION GETKASAKODUVARFUNC(p_kasa VARCHAR(20), p_modul VARCHAR(50), p_degisken VARCHAR(100))
RETURNS VARCHAR(1000)
READS SQL DATA
BEGIN
    RETURN (SELECT deger FROM kasaayarlari
            WHERE kasakodu = p_kasa AND modul = p_modul AND degisken = p_degisken LIMIT 1);
END$$

-- 1 when the given login holds the right, else 0.
CREATE FUNCTION CHECKUSERCAN2(p_modul VARCHAR(50), p_yetki VARCHAR(100), p_userid VARCHAR(50))
RETURNS TINYINT
READS SQL DATA
BEGIN
    RETURN IFNULL((SELECT izin FROM kullaniciyetkileri
                   WHERE userid = p_userid AND modul = p_modul AND yetki = p_yetki LIMIT 1), 0);
END$$

-- 1 when the connection's MySQL user holds the right, else 0.
CREATE FUNCTION CHECKUSERCAN(p_modul VARCHAR(50), p_yetki VARCHAR(100))
RETURNS TINYINT
READS SQL DATA
BEGIN
    RETURN CHECKUSERCAN2(p_modul, p_yetki, SUBSTRING_INDEX(USER(), '@', 1));
END$$

-- Company a branch belongs to.
CREATE FUNCTION GETFIRMAKODU(p_sube VARCHAR(20))
RETURNS VARCHAR(20)
READS SQL DATA
BEGIN
    RETURN (SELECT FirmaKodu FROM subeler WHERE SubeKodu = p_sube LIMIT 1);
END$$

-- Rate of a currency on a date: the latest rate row on or before that day.
-- p_tip 'MS' central bank selling, 'SS' free market selling.
CREATE FUNCTION GETKURFUNC2(p_doviz VARCHAR(10), p_tip VARCHAR(2), p_tarih DATETIME)
RETURNS DECIMAL(18,6)
READS SQL DATA
BEGIN
    RETURN (SELECT CASE UPPER(p_tip) WHEN 'MS' THEN merkezbankasisatis
                                     WHEN 'SS' THEN serbestsatis END
            FROM kurlar
            WHERE dovizkodu = p_doviz AND tarih <= DATE(p_tarih)
            ORDER BY tarih DESC LIMIT 1);
END$$

-- Active prices of a stock, sales first. A price without its own unit shows the stock's unit.
CREATE PROCEDURE stokfiyatlari(IN p_stokid INT)
READS SQL DATA
BEGIN
    SELECT fiyatlar.Aciklama fiyataciklama,
           fiyatlar.Fiyat fiyat,
           IFNULL(NULLIF(fiyatlar.Birim, ''), stok.Birim) birim,
           fiyatlar.DovizKodu dovizkodu,
           fiyatlar.AlisSatis alissatis,
           IF(fiyatlar.AlisSatis = 'A', 'Alis', 'Satis') AlisSatisAciklama,
           fiyatlar.FiyatCinsi fiyatcinsi,
           fiyatlar.KdvDahil kdvdahil,
           fiyatlar.Vade vade
    FROM fiyatlar
         JOIN stok ON stok.Id = fiyatlar.StokId
    WHERE fiyatlar.StokId = p_stokid AND fiyatlar.aktif
    ORDER BY fiyatlar.AlisSatis DESC, fiyatlar.FiyatCinsi, fiyatlar.Id;
END$$

DELIMITER ;
