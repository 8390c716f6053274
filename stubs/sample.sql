-- The plainest schema of the tables that the suite's SQL reads here, with a few sample rows, for
-- the report server's stand-in: sqlite3 sample.db < stubs/sample.sql
-- As the legacy database holds them, customer and article names are the gb2312 bytes of their
-- Chinese text, one Latin-1 character a byte. The order lines fall in the month the file is made.
CREATE TABLE KDSTAMM (KDKUNDNR TEXT, KDKUNDNA TEXT);
CREATE TABLE VKPOS (VKPAUFKRS TEXT, VKPAUFLFD TEXT, VKPKUNDNR TEXT, VKPPOSTYP TEXT, VKPART TEXT, VKPFARBE TEXT,
    VKPNEUDAT TEXT, VKPLIEFTERM TEXT, VKPMENGE1 REAL, VKPMEEH TEXT, VKPSA TEXT);
CREATE TABLE WASTAMM (WAART TEXT, WABEZ TEXT);

-- 华丰纺织, 东方制衣
INSERT INTO KDSTAMM VALUES ('K01', char(187,170,183,225,183,196,214,175)), ('K02', char(182,171,183,189,214,198,210,194));
-- 精梳棉府绸, 色织格子布
INSERT INTO WASTAMM VALUES ('1001', char(190,171,202,225,195,222,184,174,179,241)), ('3003', char(201,171,214,175,184,241,215,211,178,188));

-- Colours 红色, 蓝色, 白色, 黑色, 灰色. The first and the last day of the month, two lines between,
-- one with status AJ, one whose customer is missing, and one in the month before.
INSERT INTO VKPOS VALUES
 ('A1', '0001', 'K01', 'B', '1001', char(186,236,201,171), strftime('%Y%m%d', 'now', 'localtime', 'start of month'), '20270110', 914.4, 'M', ''),
 ('A1', '0002', 'K02', 'S', '2002', char(192,182,201,171), strftime('%Y%m%d', 'now', 'localtime', 'start of month', '+1 month', '-1 day'), '20270131', 500, 'Y', ''),
 ('A1', '0003', 'K01', 'B', '3003', char(176,215,201,171), strftime('%Y%m15', 'now', 'localtime'), '20270101', 1828.8, 'M', ''),
 ('A1', '0004', 'K99', 'S', '5004', char(186,218,201,171), strftime('%Y%m10', 'now', 'localtime'), '20270120', 1000, 'Y', ''),
 ('A1', '0005', 'K01', 'B', '1005', char(187,210,201,171), strftime('%Y%m12', 'now', 'localtime'), '20270105', 300, 'Y', 'AJ'),
 ('A1', '0006', 'K02', 'B', '1006', char(186,236,201,171), strftime('%Y%m%d', 'now', 'localtime', 'start of month', '-1 day'), '20270102', 300, 'Y', '');
