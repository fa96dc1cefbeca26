-- Stand-in for the ERP's MySQL database (core read side): a small sample data set so that every
-- job of the terminal can be tried from the start. Dates are relative to the day of loading
-- (CURDATE()), so "today" always has rates, orders and a shipment plan.
-- Turkish letters are written as their Latin-1 look-alikes (Ý Þ Ð ð ý þ); ç ö ü Ç Ö Ü stay.

-- ---------------------------------------------------------------------------------------------
-- Branches, depots
-- ---------------------------------------------------------------------------------------------
INSERT INTO subeler (Id, SubeKodu, FirmaKodu, aktif) VALUES
    (1, 'MERKEZ', '01', 1),
    (2, 'ANKARA', '01', 1);

INSERT INTO depolar (Id, DepoKodu, SubeKodu, aktif) VALUES
    (1, 'MRK01', 'MERKEZ', 1),
    (2, 'MRK02', 'MERKEZ', 1),
    (3, 'ANK01', 'ANKARA', 1);

-- ---------------------------------------------------------------------------------------------
-- Users, their settings and rights
-- ---------------------------------------------------------------------------------------------
-- T1: all document rights, no filters (login T1 / 1234).
-- T2: sales documents only, stock and customer filters (login T2 / 5678).
-- TERMINAL: the connection file's database login, an ERP user with a branch as the ERP's own
-- logins are (GETSUBEKODUFUNC); not a terminal user, so not offered at the login.
INSERT INTO rumuzlar (Id, Kodu, UserID, SubeKodu, aktif) VALUES
    (1, 'T1', 'T1', 'MERKEZ', 1),
    (2, 'T2', 'T2', 'ANKARA', 1),
    (3, 'TERMINAL', 'terminal', 'MERKEZ', 1);

INSERT INTO rumuzayarlari (rumuzkodu, modul, degisken, deger) VALUES
    ('T1', 'ELTERMINALI', 'KULLANICI', 'E'),
    ('T1', 'ELTERMINALI', 'SIFRE', '1234'),
    ('T1', 'SUBELER', 'SUBEKODU', 'MERKEZ'),
    ('T1', 'DEPO', 'DEPOKODU', 'MRK01'),
    ('T1', 'KASA', 'KASAKODU', 'KASA1'),
    ('T1', 'FATURA', 'ALIS FATURASI DURUMU', 'OK'),
    ('T1', 'FATURA', 'ALIS IADE FATURASI DURUMU', 'OK'),
    ('T1', 'FATURA', 'SATIS FATURASI DURUMU', 'OK'),
    ('T1', 'FATURA', 'SATIS IADE FATURASI DURUMU', 'OK'),
    ('T1', 'STOK', 'ARAMA FILTER', ''),
    ('T1', 'CARI', 'ARAMA FILTER', ''),
    ('T2', 'ELTERMINALI', 'KULLANICI', 'E'),
    ('T2', 'ELTERMINALI', 'SIFRE', '5678'),
    ('T2', 'SUBELER', 'SUBEKODU', 'ANKARA'),
    ('T2', 'DEPO', 'DEPOKODU', 'ANK01'),
    ('T2', 'KASA', 'KASAKODU', 'KASA2'),
    ('T2', 'FATURA', 'ALIS FATURASI DURUMU', 'OK'),
    ('T2', 'FATURA', 'ALIS IADE FATURASI DURUMU', 'OK'),
    ('T2', 'FATURA', 'SATIS FATURASI DURUMU', 'OK'),
    ('T2', 'FATURA', 'SATIS IADE FATURASI DURUMU', 'OK'),
    ('T2', 'STOK', 'GRUPKODU1', 'GIYIM'),
    ('T2', 'STOK', 'ARAMA FILTER', 'AND stok.GrupKodu1 IN ("GIYIM", "KIRTASIYE")'),
    ('T2', 'CARI', 'ARAMA FILTER', 'AND Sehir = "ANKARA"');

-- Rights of the logins (CHECKUSERCAN2).
INSERT INTO kullaniciyetkileri (userid, modul, yetki, izin) VALUES
    ('T1', 'FATURA', 'YENI ALIS FATURASI', 1),
    ('T1', 'FATURA', 'YENI ALIS IADE FATURASI', 1),
    ('T1', 'FATURA', 'YENI SATIS FATURASI', 1),
    ('T1', 'FATURA', 'YENI SATIS IADE FATURASI', 1),
    ('T1', 'IRSALIYE', 'YENI ALIS IRSALIYESI', 1),
    ('T1', 'IRSALIYE', 'YENI ALIS IADE IRSALIYESI', 1),
    ('T1', 'IRSALIYE', 'YENI SATIS IRSALIYESI', 1),
    ('T1', 'IRSALIYE', 'YENI SATIS IADE IRSALIYESI', 1),
    ('T1', 'STOK', 'ALIS FIYATLARINI GOR', 1),
    ('T1', 'SAYIM', 'EL TERMINALI SAYIMDA ELLE ADET GIREBILIR', 1),
    ('T2', 'FATURA', 'YENI SATIS FATURASI', 1),
    ('T2', 'IRSALIYE', 'YENI SATIS IRSALIYESI', 1),
    ('T2', 'STOK', 'ALIS FIYATLARINI GOR', 0);

-- Rights of the MySQL login the terminals connect with (CHECKUSERCAN): it sees the instalment
-- sales and shipment plans of every branch, company and user.
INSERT INTO kullaniciyetkileri (userid, modul, yetki, izin) VALUES
    ('terminal', 'PESIN/TAKSITLI SATIS', 'DIGER SUBELERE AIT SATISLARI GOREBILIR', 1),
    ('terminal', 'PESIN/TAKSITLI SATIS', 'DIGER FIRMALARA AIT SATISLARI GOREBILIR', 1),
    ('terminal', 'PESIN/TAKSITLI SATIS', 'DIGER KULLANICILARA AIT SATISLARI GOREBILIR', 1),
    ('terminal', 'SEVKIYAT PLANLAMA', 'DIGER SUBELERE AIT SEVKIYAT PLANLAMA KAYITLARINI GOREBILIR', 1),
    ('terminal', 'SEVKIYAT PLANLAMA', 'DIGER FIRMALARA AIT SEVKIYAT PLANLAMA KAYITLARINI GOREBILIR', 1),
    ('terminal', 'SEVKIYAT PLANLAMA', 'DIGER KULLANICILARA AIT SEVKIYAT PLANLAMA KAYITLARINI GOREBILIR', 1);

-- Global settings read by the client (Kdv1..Kdv5, default currency, rounding digits...).
INSERT INTO genelayarlar (modul, degisken, deger) VALUES
    ('GENEL', 'Kdv1', '1'),
    ('GENEL', 'Kdv2', '8'),
    ('GENEL', 'Kdv3', '10'),
    ('GENEL', 'Kdv4', '18'),
    ('GENEL', 'Kdv5', '20'),
    ('GENEL', 'DEFAULTDOVIZKODU', 'TL'),
    ('GENEL', 'URUN BAZINDA VADE HESAPLA', 'H'),
    ('GENEL', 'Kurus Yuvarlama Hanesi', '2'),
    ('GENEL', 'defaultkdvdahilharic', 'D');

-- Branch settings: the sales price type each branch uses.
INSERT INTO subeayarlari (subekodu, modul, degisken, deger) VALUES
    ('MERKEZ', 'STOK', 'StokSatisFiyatKodu', 'PERAKENDE'),
    ('ANKARA', 'STOK', 'StokSatisFiyatKodu', 'TOPTAN');

-- Cash desk settings: the walk-in customer used when none is picked.
INSERT INTO kasaayarlari (kasakodu, modul, degisken, deger) VALUES
    ('KASA1', 'CARI', 'DEFAULT CARIID', '1'),
    ('KASA2', 'CARI', 'DEFAULT CARIID', '1');

-- ---------------------------------------------------------------------------------------------
-- Units, accounting groups, barcode types, currencies and rates
-- ---------------------------------------------------------------------------------------------
INSERT INTO stokbirimler (Id, Birim, Carpan, aktif) VALUES
    (1, 'ADET', 1, 1),
    (2, 'KOLI', 12, 1),
    (3, 'KG', 1, 1);

INSERT INTO stokmuhgruptanimi (id, kod, aciklama, alis, satis, alisiade, satisiade, kdv) VALUES
    (1, 'TM20', 'TÝCARÝ MALLAR %20', '153.20', '600.20', '153.20', '610.20', 20),
    (2, 'GD01', 'GIDA %1', '153.01', '600.01', '153.01', '610.01', 1),
    (3, 'GY10', 'GÝYÝM %10', '153.10', '600.10', '153.10', '610.10', 10);

INSERT INTO barkodtipleri (Id, BarkodTipi, aktif) VALUES
    (1, 'EAN13', 1),
    (2, 'EAN8', 1),
    (3, 'TERAZI', 1),
    (4, 'UPC', 0);

INSERT INTO dovizler (dovizkodu, aktif) VALUES
    ('TL', 1),
    ('USD', 1),
    ('EUR', 1);

-- Yesterday's and today's rates; the local currency is 1.
INSERT INTO kurlar (dovizkodu, tarih, merkezbankasisatis, serbestsatis) VALUES
    ('TL',  CURDATE() - INTERVAL 1 DAY, 1, 1),
    ('TL',  CURDATE(), 1, 1),
    ('USD', CURDATE() - INTERVAL 1 DAY, 34.412000, 34.480000),
    ('USD', CURDATE(), 34.503500, 34.560000),
    ('EUR', CURDATE() - INTERVAL 1 DAY, 37.105000, 37.190000),
    ('EUR', CURDATE(), 37.218400, 37.300000);

-- ---------------------------------------------------------------------------------------------
-- Stock
-- ---------------------------------------------------------------------------------------------
-- 1 T-shirt in two colour/size variants, 2 water with a second unit KOLI (x12),
-- 3-4 stationery, 5 cheese sold by weight (scale barcodes 27/28/29 + '12345' + ...),
-- 6-7 appliances with serial numbers (6 TV, 7 fridge in one colour), 8 a service (stock type 2,
-- not sent to the terminal), 9 a passive stock.
INSERT INTO stok (Id, Kodu, Cinsi, Birim, Carpan, AlisKdv, Kdv, Iskonto,
                  AlisHesapKodu, AlisIadeHesapKodu, SatisHesapKodu, SatisIadeHesapKodu,
                  SeriNoTakibi, StokTipi, GrupKodu1, GrupKodu2, UpdateTime, aktif) VALUES
    (1, 'TSH-001', 'Tiþört Basic', 'ADET', 1, 10, 10, 0,
        '153.10', '153.10', '600.10', '610.10', 0, 0, 'GIYIM', 'TEKSTIL', NOW(), 1),
    (2, 'SU-05', 'Su 0,5 L', 'ADET', 1, 1, 1, 0,
        '153.01', '153.01', '600.01', '610.01', 0, 0, 'GIDA', 'ICECEK', NOW(), 1),
    (3, 'KLM-001', 'Tükenmez Kalem Mavi', 'ADET', 1, 20, 20, 0,
        '153.20', '153.20', '600.20', '610.20', 0, 0, 'KIRTASIYE', NULL, NOW(), 1),
    (4, 'DFT-A4', 'Defter A4 Kareli', 'ADET', 1, 20, 20, 5,
        '153.20', '153.20', '600.20', '610.20', 0, NULL, 'KIRTASIYE', NULL, NOW(), 1),
    (5, 'PYN-KG', 'Beyaz Peynir (Tartýlý)', 'KG', 1, 1, 1, 0,
        '153.01', '153.01', '600.01', '610.01', 0, 0, 'GIDA', 'SARKUTERI', NOW(), 1),
    (6, 'TV-55', 'Televizyon 55 Ýnç', 'ADET', 1, 20, 20, 0,
        '153.20', '153.20', '600.20', '610.20', 1, 0, 'ELEKTRONIK', NULL, NOW(), 1),
    (7, 'BZD-NF', 'Buzdolabý No Frost', 'ADET', 1, 20, 20, 0,
        '153.20', '153.20', '600.20', '610.20', 1, 0, 'BEYAZ ESYA', NULL, NOW(), 1),
    (8, 'HZM-MONTAJ', 'Montaj Hizmeti', 'ADET', 1, 20, 20, 0,
        '153.20', '153.20', '600.20', '610.20', 0, 2, NULL, NULL, NOW(), 1),
    (9, 'ESK-001', 'Eski Ürün (Pasif)', 'ADET', 1, 20, 20, 0,
        '153.20', '153.20', '600.20', '610.20', 0, 0, NULL, NULL, NOW(), 0);

INSERT INTO stokmuhgrup (stokid, grupid, grupkodu) VALUES
    (1, 3, 'GY10'),
    (2, 2, 'GD01'),
    (3, 1, 'TM20'),
    (4, 1, 'TM20'),
    (5, 2, 'GD01'),
    (6, 1, 'TM20'),
    (7, 1, 'TM20'),
    (8, 1, 'TM20'),
    (9, 1, 'TM20');

INSERT INTO stokrenkler (id, stokid, renkadi, beden) VALUES
    (1, 1, 'KIRMIZI', 'M'),
    (2, 1, 'MAVÝ', 'L'),
    (3, 7, 'ÝNOX', '');

INSERT INTO stokbarkodlari (StokID, BarkodKodu, BarkodTipi, RenkID, Birim) VALUES
    (1, '8690000000011', 'EAN13', 1, NULL),
    (1, '8690000000028', 'EAN13', 2, NULL),
    (2, '8690000000035', 'EAN13', NULL, NULL),
    (2, '8690000000042', 'EAN13', NULL, 'KOLI'),
    (3, '8690000000059', 'EAN13', NULL, NULL),
    (4, '8690000000066', 'EAN13', NULL, NULL),
    (5, '12345', 'TERAZI', NULL, NULL),
    (6, '8690000000073', 'EAN13', NULL, NULL),
    (7, '8690000000080', 'EAN13', 3, NULL),
    (8, '8690000000097', 'EAN13', NULL, NULL),
    (9, '8690000000103', 'EAN13', NULL, NULL);

INSERT INTO stokbirimtablosu (stokid, birim, carpan) VALUES
    (2, 'ADET', 1),
    (2, 'KOLI', 12);

-- Prices: sales 'S' per price type (PERAKENDE, TOPTAN, TAKSITLI), purchase 'A' (STANDART).
INSERT INTO fiyatlar (StokId, Aciklama, FiyatCinsi, DovizKodu, AlisSatis, Tarih, Birim, Vade,
                      Fiyat, KdvDahil, TaksitSayisi, aktif) VALUES
    (1, 'Perakende', 'PERAKENDE', 'TL', 'S', CURDATE() - INTERVAL 30 DAY, NULL, 0, 199.90, 'D', 0, 1),
    (1, 'Toptan', 'TOPTAN', 'TL', 'S', CURDATE() - INTERVAL 30 DAY, NULL, 0, 150.00, 'H', 0, 1),
    (1, 'Alýþ', 'STANDART', 'TL', 'A', CURDATE() - INTERVAL 30 DAY, NULL, 0, 90.00, 'H', 0, 1),
    (2, 'Perakende', 'PERAKENDE', 'TL', 'S', CURDATE() - INTERVAL 30 DAY, NULL, 0, 10.00, 'D', 0, 1),
    (2, 'Perakende Koli', 'PERAKENDE', 'TL', 'S', CURDATE() - INTERVAL 30 DAY, 'KOLI', 0, 108.00, 'D', 0, 1),
    (2, 'Toptan Koli', 'TOPTAN', 'TL', 'S', CURDATE() - INTERVAL 30 DAY, 'KOLI', 0, 84.00, 'H', 0, 1),
    (2, 'Alýþ Koli', 'STANDART', 'TL', 'A', CURDATE() - INTERVAL 30 DAY, 'KOLI', 0, 60.00, 'H', 0, 1),
    (3, 'Perakende', 'PERAKENDE', 'TL', 'S', CURDATE() - INTERVAL 30 DAY, NULL, 0, 15.00, 'D', 0, 1),
    (3, 'Toptan', 'TOPTAN', 'TL', 'S', CURDATE() - INTERVAL 30 DAY, NULL, 0, 10.00, 'H', 0, 1),
    (3, 'Alýþ', 'STANDART', 'TL', 'A', CURDATE() - INTERVAL 30 DAY, NULL, 0, 6.00, 'H', 0, 1),
    (4, 'Perakende', 'PERAKENDE', 'TL', 'S', CURDATE() - INTERVAL 30 DAY, NULL, 0, 45.00, 'D', 0, 1),
    (4, 'Alýþ', 'STANDART', 'TL', 'A', CURDATE() - INTERVAL 30 DAY, NULL, 0, 20.00, 'H', 0, 1),
    (5, 'Perakende', 'PERAKENDE', 'TL', 'S', CURDATE() - INTERVAL 30 DAY, NULL, 0, 250.00, 'D', 0, 1),
    (5, 'Alýþ', 'STANDART', 'TL', 'A', CURDATE() - INTERVAL 30 DAY, NULL, 0, 150.00, 'H', 0, 1),
    (6, 'Perakende', 'PERAKENDE', 'TL', 'S', CURDATE() - INTERVAL 30 DAY, NULL, 0, 25000.00, 'D', 0, 1),
    (6, 'Taksitli 6 Ay', 'TAKSITLI', 'TL', 'S', CURDATE() - INTERVAL 30 DAY, NULL, 180, 27500.00, 'D', 6, 1),
    (6, 'Alýþ', 'STANDART', 'USD', 'A', CURDATE() - INTERVAL 30 DAY, NULL, 0, 600.00, 'H', 0, 1),
    (7, 'Perakende', 'PERAKENDE', 'TL', 'S', CURDATE() - INTERVAL 30 DAY, NULL, 0, 32000.00, 'D', 0, 1),
    (7, 'Alýþ', 'STANDART', 'EUR', 'A', CURDATE() - INTERVAL 30 DAY, NULL, 0, 750.00, 'H', 0, 1),
    (7, 'Eski Perakende', 'PERAKENDE', 'TL', 'S', CURDATE() - INTERVAL 90 DAY, NULL, 0, 28000.00, 'D', 0, 0);

-- ---------------------------------------------------------------------------------------------
-- Customers
-- ---------------------------------------------------------------------------------------------
INSERT INTO cari (Id, HesapKodu, Unvan, Muhafiyet, IskontoOrani, StokFiyatKodu,
                  EFaturaKullanicisi, VergiDairesi, VergiHesapNo, Adres1, Ilce, Sehir,
                  RiskLimiti, aktif) VALUES
    (1, '120.01.001', 'PERAKENDE MÜÞTERÝ', 0, 0, 'PERAKENDE', 0, '', '11111111111',
        'Merkez Maðaza', 'KADIKÖY', 'ÝSTANBUL', 0, 1),
    (2, '120.01.002', 'ABC Ticaret Ltd. Þti.', 30, 5, 'TOPTAN', 1, 'Çankaya', '1234567890',
        'Atatürk Bulvarý No:10', 'ÇANKAYA', 'ANKARA', 10000, 1),
    (3, '320.01.001', 'XYZ Tekstil San. A.Þ.', 60, 0, 'STANDART', 1, 'Bornova', '9876543210',
        'Sanayi Cad. No:5', 'BORNOVA', 'ÝZMÝR', 0, 1),
    (4, '320.01.002', 'Doða Gýda Daðýtým', 45, 2, 'STANDART', 0, 'Keçiören', '5555555555',
        'Gazi Mah. 12. Sok.', 'KEÇÝÖREN', 'ANKARA', 500, 1),
    (5, '120.01.003', 'Kapanmýþ Hesap', 0, 0, 'PERAKENDE', 0, '', '', '', '', 'ÝSTANBUL', 0, 0);

-- Balances: cari 2 owes 8000 of a 10000 limit (passes), cari 4 owes 750 of a 500 limit (fails).
INSERT INTO carihareket (cariid, BrutBorc, BrutAlacak, GercekHareket) VALUES
    (2, 12000, 0, 'E'),
    (2, 0, 4000, 'E'),
    (2, 50000, 0, 'H'),
    (4, 750, 0, 'E');

-- Credit (instalment) customers.
INSERT INTO kredimusterileri (id, hesapkodu, unvan, vergidairesi, vergihesapno, kimlikno,
                              efaturakullanicisi) VALUES
    (1, '120.K.0001', 'Ayþe Yýlmaz', 'Kadýköy', '', '12345678901', 0),
    (2, '120.K.0002', 'Mehmet Demir', 'Çankaya', '', '23456789012', 0);

-- ---------------------------------------------------------------------------------------------
-- Stock movements (balances per depot) and a contract of credit customer 1
-- ---------------------------------------------------------------------------------------------
INSERT INTO stokhareket (Id, Tarih, StokID, RenkID, Kodu, Cinsi, Tip, HareketTipi, KaynakModul,
                         SubeKodu, DepoKodu, GirenMiktar, CikanMiktar, BGirenMiktar, BCikanMiktar,
                         DovizBrutGenelToplam, MusteriID, SozlesmeID, YansitmaHareketi,
                         CreateUser, UpdateUser) VALUES
    (1, CURDATE() - INTERVAL 20 DAY, 1, 1, 'TSH-001', 'Tiþört Basic', 'A', 'S', 'FATURA', 'MERKEZ', 'MRK01', 20, 0, 20, 0, 1980, NULL, NULL, 'H', 'T1@127.0.0.1', NULL),
    (2, CURDATE() - INTERVAL 20 DAY, 1, 2, 'TSH-001', 'Tiþört Basic', 'A', 'S', 'FATURA', 'MERKEZ', 'MRK01', 15, 0, 15, 0, 1485, NULL, NULL, 'H', 'T1@127.0.0.1', NULL),
    (3, CURDATE() - INTERVAL 20 DAY, 1, 1, 'TSH-001', 'Tiþört Basic', 'A', 'S', 'FATURA', 'ANKARA', 'ANK01', 10, 0, 10, 0, 990, NULL, NULL, 'H', 'T2@127.0.0.1', NULL),
    (4, CURDATE() - INTERVAL 19 DAY, 2, NULL, 'SU-05', 'Su 0,5 L', 'A', 'S', 'FATURA', 'MERKEZ', 'MRK01', 240, 0, 20, 0, 1212, NULL, NULL, 'H', 'T1@127.0.0.1', NULL),
    (5, CURDATE() - INTERVAL 19 DAY, 3, NULL, 'KLM-001', 'Tükenmez Kalem Mavi', 'A', 'S', 'FATURA', 'MERKEZ', 'MRK01', 100, 0, 100, 0, 720, NULL, NULL, 'H', 'T1@127.0.0.1', NULL),
    (6, CURDATE() - INTERVAL 19 DAY, 3, NULL, 'KLM-001', 'Tükenmez Kalem Mavi', 'A', 'S', 'FATURA', 'ANKARA', 'ANK01', 50, 0, 50, 0, 360, NULL, NULL, 'H', 'T2@127.0.0.1', NULL),
    (7, CURDATE() - INTERVAL 18 DAY, 4, NULL, 'DFT-A4', 'Defter A4 Kareli', 'A', 'S', 'FATURA', 'MERKEZ', 'MRK01', 40, 0, 40, 0, 960, NULL, NULL, 'H', 'T1@127.0.0.1', NULL),
    (8, CURDATE() - INTERVAL 18 DAY, 5, NULL, 'PYN-KG', 'Beyaz Peynir (Tartýlý)', 'A', 'S', 'FATURA', 'MERKEZ', 'MRK01', 25.5, 0, 25.5, 0, 3863.25, NULL, NULL, 'H', 'T1@127.0.0.1', NULL),
    (9, CURDATE() - INTERVAL 18 DAY, 6, NULL, 'TV-55', 'Televizyon 55 Ýnç', 'A', 'S', 'FATURA', 'MERKEZ', 'MRK01', 5, 0, 5, 0, 3000, NULL, NULL, 'H', 'T1@127.0.0.1', NULL),
    (10, CURDATE() - INTERVAL 18 DAY, 7, 3, 'BZD-NF', 'Buzdolabý No Frost', 'A', 'S', 'FATURA', 'MERKEZ', 'MRK01', 4, 0, 4, 0, 3000, NULL, NULL, 'H', 'T1@127.0.0.1', NULL),
    (11, CURDATE() - INTERVAL 10 DAY, 1, 1, 'TSH-001', 'Tiþört Basic', 'S', 'S', 'FATURA', 'MERKEZ', 'MRK01', 0, 3, 0, 3, 599.70, NULL, NULL, 'H', 'T1@127.0.0.1', NULL),
    (12, CURDATE() - INTERVAL 10 DAY, 3, NULL, 'KLM-001', 'Tükenmez Kalem Mavi', 'S', 'S', 'FATURA', 'MERKEZ', 'MRK01', 0, 12, 0, 12, 180, NULL, NULL, 'H', 'T1@127.0.0.1', NULL),
    (13, CURDATE() - INTERVAL 9 DAY, 2, NULL, 'SU-05', 'Su 0,5 L', 'S', 'S', 'FATURA', 'MERKEZ', 'MRK01', 0, 30, 0, 30, 300, NULL, NULL, 'H', 'T1@127.0.0.1', NULL),
    (14, CURDATE() - INTERVAL 9 DAY, 3, NULL, 'KLM-001', 'Tükenmez Kalem Mavi', 'A', 'S', 'FATURA', 'MERKEZ', 'MRK02', 30, 0, 30, 0, 216, NULL, NULL, 'H', 'T1@127.0.0.1', NULL),
    -- Contract 1 of credit customer 1: a TV (nothing delivered) and two fridges (one delivered).
    (15, CURDATE() - INTERVAL 5 DAY, 6, NULL, 'TV-55', 'Televizyon 55 Ýnç', 'S', 'S', 'SOZLESME', 'MERKEZ', 'MRK01', 0, 1, 0, 1, 27500, 1, 1, 'H', 'T1@127.0.0.1', NULL),
    (16, CURDATE() - INTERVAL 5 DAY, 7, 3, 'BZD-NF', 'Buzdolabý No Frost', 'S', 'S', 'SOZLESME', 'MERKEZ', 'MRK01', 0, 2, 0, 2, 64000, 1, 1, 'H', 'T1@127.0.0.1', NULL);

INSERT INTO fatura (Id, FaturaNo, KaynakModul) VALUES
    (1, 'SZL000001', 'SOZLESME');

-- One of the two fridges of contract line 16 has been invoiced.
INSERT INTO sozlesmefaturakalemleri (sozkalemid, musteriid, sozlesmeid, stokid, FaturaID,
                                     faturalasan, iade, fatiade, sevkedilen, sevkiade) VALUES
    (16, 1, 1, 7, 1, 1, 0, 0, 0, 0);

-- A shipment plan made today for the remaining fridge, due in two days.
INSERT INTO sevkiyatfisi (id, Tarih, SevkTarihi, SubeKodu, durum, olusturan, degistiren) VALUES
    (1, NOW(), CURDATE() + INTERVAL 2 DAY, 'MERKEZ', 1, 'T1@127.0.0.1', NULL);

INSERT INTO sevkiyatfiskalemleri (id, fisid, stokid, musteriid, stokhareketid, miktar, durum) VALUES
    (1, 1, 7, 1, 16, 1, 0);

-- ---------------------------------------------------------------------------------------------
-- Open orders: 1 sales order ('A') with two open lines, 2-3 purchase orders ('V'),
-- 4 a closed sales order that is not listed.
-- ---------------------------------------------------------------------------------------------
INSERT INTO siparis (Id, Tip, SiparisNo, SiparisTarihi, CariID, HesapKodu, Unvan, VergiDairesi,
                     VergiHesapNo, SubeKodu, KasaKodu, DovizKodu, Kur, Kdv1, Kdv2, Kdv3, Kdv4, Kdv5,
                     KdvDahil, VadeGun, GenelToplam, Kapali, RecStatus) VALUES
    (1, 'A', 'AS-000001', CURDATE() - INTERVAL 2 DAY, 2, '120.01.002', 'ABC Ticaret Ltd. Þti.',
        'Çankaya', '1234567890', 'MERKEZ', 'KASA1', 'TL', 1, 1, 8, 10, 18, 20, 'H', 30, 1401.00, 'H', 'OK'),
    (2, 'V', 'VS-000001', CURDATE() - INTERVAL 1 DAY, 3, '320.01.001', 'XYZ Tekstil San. A.Þ.',
        'Bornova', '9876543210', 'MERKEZ', NULL, 'TL', 1, 1, 8, 10, 18, 20, 'H', 60, 1980.00, 'H', 'OK'),
    (3, 'V', 'VS-000002', CURDATE(), 4, '320.01.002', 'Doða Gýda Daðýtým',
        'Keçiören', '5555555555', 'MERKEZ', NULL, 'TL', 1, 1, 8, 10, 18, 20, 'H', 45, 1200.00, 'H', 'OK'),
    (4, 'A', 'AS-000000', CURDATE() - INTERVAL 3 DAY, 2, '120.01.002', 'ABC Ticaret Ltd. Þti.',
        'Çankaya', '1234567890', 'MERKEZ', 'KASA1', 'TL', 1, 1, 8, 10, 18, 20, 'H', 30, 600.00, 'E', 'OK');

INSERT INTO sipariskalemleri (Id, SiparisID, StokID, RenkID, Kodu, Cinsi, Birim, Carpan, DepoKodu,
                              DovizKodu, Kur, DovizFiyat, DovizTutar, Iskonto1, DovizIskontoTutari1,
                              AraToplam, DovizKdvTutari, DovizGenelToplam, Kalan, TaksitSayisi) VALUES
    -- order 1: 5 red T-shirts and 20 pens open, 10 notebooks already delivered
    (1, 1, 1, 1, 'TSH-001', 'Tiþört Basic', 'ADET', 1, 'MRK01', 'TL', 1, 150, 750, 0, 0, 750, 75, 825, 5, NULL),
    (2, 1, 3, NULL, 'KLM-001', 'Tükenmez Kalem Mavi', 'ADET', 1, 'MRK01', 'TL', 1, 10, 200, 10, 20, 180, 36, 216, 20, NULL),
    (3, 1, 4, NULL, 'DFT-A4', 'Defter A4 Kareli', 'ADET', 1, 'MRK01', 'TL', 1, 30, 300, 0, 0, 300, 60, 360, 0, NULL),
    -- order 2: 20 blue T-shirts
    (4, 2, 1, 2, 'TSH-001', 'Tiþört Basic', 'ADET', 1, 'MRK01', 'TL', 1, 90, 1800, 0, 0, 1800, 180, 1980, 20, NULL),
    -- order 3: 50 notebooks
    (5, 3, 4, NULL, 'DFT-A4', 'Defter A4 Kareli', 'ADET', 1, 'MRK01', 'TL', 1, 20, 1000, 0, 0, 1000, 200, 1200, 50, NULL),
    -- order 4 (closed)
    (6, 4, 3, NULL, 'KLM-001', 'Tükenmez Kalem Mavi', 'ADET', 1, 'MRK01', 'TL', 1, 10, 500, 0, 0, 500, 100, 600, 0, NULL);
