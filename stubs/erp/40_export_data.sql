-- Stands in for the ERP's database, documents side: the settings the terminal's senders read
-- (document numbering per user and per branch, invoice/waybill defaults) and the values of the
-- documents-side columns for the sample rows of the core data. Loaded after 30_export.sql.
-- A setting that the core data already holds is left as it is.
-- Turkish letters are written as their Latin-1 look-alikes (Ý Þ Ð ð ý þ); ç ö ü Ç Ö Ü stay.

USE erp;

-- ---------------------------------------------------------------------------------------------
-- Per-user settings. T1 numbers its invoices and waybills itself (series T1F / T1I), T2 takes
-- the numbers of its branch. The counters hold the last number used.
-- ---------------------------------------------------------------------------------------------
INSERT INTO rumuzayarlari (rumuzkodu, modul, degisken, deger)
SELECT v.rumuzkodu, v.modul, v.degisken, v.deger
FROM (
  SELECT 'T1' rumuzkodu, 'FATURA' modul, 'KULLANICIBAZINDAFATURANO' degisken, 'E' deger
  UNION ALL SELECT 'T1', 'FATURA', 'FATURASERINO', 'T1F'
  UNION ALL SELECT 'T1', 'FATURA', 'SONFATURANO', '0'
  UNION ALL SELECT 'T1', 'IRSALIYE', 'KULLANICIBAZINDAIRSALIYENO', 'E'
  UNION ALL SELECT 'T1', 'IRSALIYE', 'IrsaliyeSeriNo', 'T1I'
  UNION ALL SELECT 'T1', 'IRSALIYE', 'SonIrsaliyeNo', '0'
  UNION ALL SELECT 'T1', 'IRSALIYE', 'OZELKOD', 'ELTERMINALI'
  UNION ALL SELECT 'T1', 'FATURA', 'FATURASTOKENTEGRASYONU', 'E'
  UNION ALL SELECT 'T1', 'FATURA', 'FATURAMUHASEBEENTEGRASYONU', 'H'
  UNION ALL SELECT 'T1', 'FATURA', 'FATURACARIENTEGRASYONU', 'E'
  UNION ALL SELECT 'T2', 'FATURA', 'KULLANICIBAZINDAFATURANO', 'H'
  UNION ALL SELECT 'T2', 'IRSALIYE', 'KULLANICIBAZINDAIRSALIYENO', 'H'
  UNION ALL SELECT 'T2', 'IRSALIYE', 'IrsaliyeSeriNo', 'T2I'
  UNION ALL SELECT 'T2', 'IRSALIYE', 'SonIrsaliyeNo', '0'
  UNION ALL SELECT 'T2', 'IRSALIYE', 'OZELKOD', 'ELTERMINALI'
  UNION ALL SELECT 'T2', 'FATURA', 'FATURASTOKENTEGRASYONU', 'E'
  UNION ALL SELECT 'T2', 'FATURA', 'FATURAMUHASEBEENTEGRASYONU', 'H'
  UNION ALL SELECT 'T2', 'FATURA', 'FATURACARIENTEGRASYONU', 'E'
) v
WHERE NOT EXISTS (SELECT 1 FROM rumuzayarlari r
                  WHERE r.rumuzkodu = v.rumuzkodu AND r.modul = v.modul AND r.degisken = v.degisken);

-- ---------------------------------------------------------------------------------------------
-- Per-branch numbering (used by users that do not number per user).
-- ---------------------------------------------------------------------------------------------
INSERT INTO subeayarlari (subekodu, modul, degisken, deger)
SELECT v.subekodu, v.modul, v.degisken, v.deger
FROM (
  SELECT 'MERKEZ' subekodu, 'FATURA' modul, 'FaturaSeriNo' degisken, 'MF' deger
  UNION ALL SELECT 'MERKEZ', 'FATURA', 'SonFaturaNo', '0'
  UNION ALL SELECT 'MERKEZ', 'IRSALIYE', 'IrsaliyeSeriNo', 'MI'
  UNION ALL SELECT 'MERKEZ', 'IRSALIYE', 'SonIrsaliyeNo', '0'
  UNION ALL SELECT 'ANKARA', 'FATURA', 'FaturaSeriNo', 'AF'
  UNION ALL SELECT 'ANKARA', 'FATURA', 'SonFaturaNo', '0'
  UNION ALL SELECT 'ANKARA', 'IRSALIYE', 'IrsaliyeSeriNo', 'AI'
  UNION ALL SELECT 'ANKARA', 'IRSALIYE', 'SonIrsaliyeNo', '0'
) v
WHERE NOT EXISTS (SELECT 1 FROM subeayarlari s
                  WHERE s.subekodu = v.subekodu AND s.modul = v.modul AND s.degisken = v.degisken);

-- ---------------------------------------------------------------------------------------------
-- Global settings: new stock defaults, e-invoice scenario, delivery waybill defaults.
-- ---------------------------------------------------------------------------------------------
INSERT INTO genelayarlar (modul, degisken, deger)
SELECT v.modul, v.degisken, v.deger
FROM (
  SELECT 'STOK' modul, 'defaultbirim' degisken, 'ADET' deger
  UNION ALL SELECT 'STOK', 'defaultcarpan', '1'
  UNION ALL SELECT 'E-FATURA', 'SABIT SENARYO', 'TEMELFATURA'
  UNION ALL SELECT 'FATURA', 'faturakasakodu', 'KASA1'
  UNION ALL SELECT 'FATURA', 'VergiDairesi Bossa Yaz', 'BÝREYSEL'
  UNION ALL SELECT 'MUHASEBE', 'DefaultEntegrasyon', 'GENEL'
  UNION ALL SELECT 'PESIN/TAKSITLI SATIS', 'Depo Kodunu Faturadan Al', 'H'
  UNION ALL SELECT 'PESIN/TAKSITLI SATIS', 'faturaadresi', 'E'
  UNION ALL SELECT 'PESIN/TAKSITLI SATIS', 'faturateslimatadresi', 'E'
  UNION ALL SELECT 'GENEL', 'defaultkdvdahilharic', 'D'
) v
WHERE NOT EXISTS (SELECT 1 FROM genelayarlar g WHERE g.modul = v.modul AND g.degisken = v.degisken);

-- ---------------------------------------------------------------------------------------------
-- Addresses of the sample customers and credit customers (columns of this side).
-- ---------------------------------------------------------------------------------------------
UPDATE cari SET ulke = 'TÜRKÝYE' WHERE ulke IS NULL;
UPDATE cari SET postakodu = '34710' WHERE Id = 1 AND postakodu IS NULL;
UPDATE cari SET postakodu = '06680' WHERE Id = 2 AND postakodu IS NULL;
UPDATE cari SET postakodu = '35040' WHERE Id = 3 AND postakodu IS NULL;
UPDATE cari SET postakodu = '06300' WHERE Id = 4 AND postakodu IS NULL;

UPDATE kredimusterileri SET
  evsemt = 'Moda', evmahalle = 'Caferaða Mah.', evadres1 = 'Bahariye Cad. No:3 D:5', evadres2 = '',
  evilce = 'KADIKÖY', evsehir = 'ÝSTANBUL', evpostakodu = '34710',
  issemt = 'Kozyataðý', ismahalle = 'Ýçerenköy Mah.', isadres1 = 'Plaza Sok. No:1 Kat:4', isadres2 = '',
  isilce = 'ATAÞEHÝR', issehir = 'ÝSTANBUL', ispostakodu = '34752'
WHERE id = 1 AND evadres1 IS NULL AND isadres1 IS NULL;

UPDATE kredimusterileri SET
  evsemt = 'Kýzýlay', evmahalle = 'Kocatepe Mah.', evadres1 = 'Mithatpaþa Cad. No:20 D:8', evadres2 = '',
  evilce = 'ÇANKAYA', evsehir = 'ANKARA', evpostakodu = '06420',
  issemt = '', ismahalle = '', isadres1 = '', isadres2 = '', isilce = '', issehir = '', ispostakodu = ''
WHERE id = 2 AND evadres1 IS NULL AND isadres1 IS NULL;

-- Contract 1 of credit customer 1 is an e-commerce sale delivered to a different address.
INSERT INTO sozlesmeeticaretdetay (sozlesmeid, faturaunvan, faturasemt, faturamahalle, faturaadres1,
  faturaadres2, faturailce, faturasehir, faturavergidairesi, faturavergino,
  teslimatunvan, teslimatsemt, teslimatmahalle, teslimatadres1, teslimatadres2, teslimatilce,
  teslimatsehir, teslimattelefon)
SELECT 1, '', '', '', '', '', '', '', '', '',
  'Ali Yýlmaz', 'Göztepe', 'Göztepe Mah.', 'Tütüncü Mehmet Efendi Cad. No:7', 'D:2', 'KADIKÖY',
  'ÝSTANBUL', '0532 000 00 00'
WHERE NOT EXISTS (SELECT 1 FROM sozlesmeeticaretdetay WHERE sozlesmeid = 1);

-- ---------------------------------------------------------------------------------------------
-- Sample contract sales (stokhareket, KaynakModul 'SOZLESME'): line amounts, VAT and unit that
-- the delivery waybill is priced from. The VAT-included gross total is split into net and VAT
-- at the stock's VAT rate.
-- ---------------------------------------------------------------------------------------------
UPDATE stokhareket h JOIN stok s ON s.Id = h.Stokid SET
  h.Birim = IFNULL(h.Birim, s.Birim),
  h.Kdv = s.Kdv,
  h.KdvDahil = 'D',
  h.DovizKODU = IFNULL(h.DovizKODU, 'TL'),
  h.KUR = 1,
  h.DOVIZAraToplam = ROUND(h.DOVIZBrutGenelToplam / (1 + s.Kdv / 100), 2),
  h.DOVIZTutar = ROUND(h.DOVIZBrutGenelToplam / (1 + s.Kdv / 100), 2),
  h.DOVIZKdvTutari = h.DOVIZBrutGenelToplam - ROUND(h.DOVIZBrutGenelToplam / (1 + s.Kdv / 100), 2),
  h.DOVIZGenelToplam = h.DOVIZBrutGenelToplam,
  h.DOVIZFIYAT = ROUND(h.DOVIZBrutGenelToplam / (1 + s.Kdv / 100) / h.BCikanMiktar, 4),
  h.AraToplam = ROUND(h.DOVIZBrutGenelToplam / (1 + s.Kdv / 100), 2),
  h.Tutar = ROUND(h.DOVIZBrutGenelToplam / (1 + s.Kdv / 100), 2),
  h.KdvTutari = h.DOVIZBrutGenelToplam - ROUND(h.DOVIZBrutGenelToplam / (1 + s.Kdv / 100), 2),
  h.BrutGenelToplam = h.DOVIZBrutGenelToplam,
  h.GenelToplam = h.DOVIZBrutGenelToplam,
  h.Fiyat = ROUND(h.DOVIZBrutGenelToplam / (1 + s.Kdv / 100) / h.BCikanMiktar, 4),
  h.OdemeTipi = IFNULL(h.OdemeTipi, 'TAKSITLI')
WHERE h.KaynakModul = 'SOZLESME' AND h.BCikanMiktar > 0 AND h.DOVIZBrutGenelToplam > 0
  AND h.DOVIZTutar = 0;

-- ---------------------------------------------------------------------------------------------
-- Sample order lines: the ordered quantity in the stock's own unit (CikanMiktar for sales orders
-- 'A', GirenMiktar for purchase orders 'V', from amount / price) and what was delivered so far
-- (Teslim = ordered - Kalan), which the order closing recomputes.
-- ---------------------------------------------------------------------------------------------
UPDATE sipariskalemleri k JOIN siparis s ON s.Id = k.siparisid SET
  k.CikanMiktar = IF(s.Tip = 'A', ROUND(k.DovizTutar / k.DovizFiyat, 4) * k.Carpan, 0),
  k.GirenMiktar = IF(s.Tip = 'A', 0, ROUND(k.DovizTutar / k.DovizFiyat, 4) * k.Carpan),
  k.Teslim = ROUND(k.DovizTutar / k.DovizFiyat, 4) * k.Carpan - k.Kalan * k.Carpan
WHERE k.GirenMiktar = 0 AND k.CikanMiktar = 0 AND k.Teslim = 0 AND k.DovizFiyat > 0;
