-- The odds database: sqlite3 src/App_Data/lottery.db < src/App_Data/schema.sql

-- One row a bet type of game d3: odds, second odds and stop flag at levels A to G.
CREATE TABLE d3type (
    TmTypeId INTEGER PRIMARY KEY,
    TmClassId TEXT NOT NULL,
    TmTypeCaption TEXT NOT NULL,
    cono TEXT NOT NULL,
    TmTypePl REAL NOT NULL DEFAULT 0,
    TmTypePl_b REAL NOT NULL DEFAULT 0,
    TmTypePl_c REAL NOT NULL DEFAULT 0,
    TmTypePl_d REAL NOT NULL DEFAULT 0,
    TmTypePl_e REAL NOT NULL DEFAULT 0,
    TmTypePl_f REAL NOT NULL DEFAULT 0,
    TmTypePl_g REAL NOT NULL DEFAULT 0,
    TmTypePlA REAL NOT NULL DEFAULT 0,
    TmTypePlA_b REAL NOT NULL DEFAULT 0,
    TmTypePlA_c REAL NOT NULL DEFAULT 0,
    TmTypePlA_d REAL NOT NULL DEFAULT 0,
    TmTypePlA_e REAL NOT NULL DEFAULT 0,
    TmTypePlA_f REAL NOT NULL DEFAULT 0,
    TmTypePlA_g REAL NOT NULL DEFAULT 0,
    TmTypeStop INTEGER NOT NULL DEFAULT 0,
    TmTypeStop_B INTEGER NOT NULL DEFAULT 0,
    TmTypeStop_C INTEGER NOT NULL DEFAULT 0,
    TmTypeStop_D INTEGER NOT NULL DEFAULT 0,
    TmTypeStop_E INTEGER NOT NULL DEFAULT 0,
    TmTypeStop_F INTEGER NOT NULL DEFAULT 0,
    TmTypeStop_G INTEGER NOT NULL DEFAULT 0,
    tmje REAL NOT NULL DEFAULT 0,
    tmNumber INTEGER NOT NULL DEFAULT 0,
    TmTypeValue TEXT NOT NULL DEFAULT ''
);

-- One row a bet type of game p3: odds, second odds and stop flag at levels A to G.
CREATE TABLE p3type (
    TmTypeId INTEGER PRIMARY KEY,
    TmClassId TEXT NOT NULL,
    TmTypeCaption TEXT NOT NULL,
    cono TEXT NOT NULL,
    TmTypePl REAL NOT NULL DEFAULT 0,
    TmTypePl_b REAL NOT NULL DEFAULT 0,
    TmTypePl_c REAL NOT NULL DEFAULT 0,
    TmTypePl_d REAL NOT NULL DEFAULT 0,
    TmTypePl_e REAL NOT NULL DEFAULT 0,
    TmTypePl_f REAL NOT NULL DEFAULT 0,
    TmTypePl_g REAL NOT NULL DEFAULT 0,
    TmTypePlA REAL NOT NULL DEFAULT 0,
    TmTypePlA_b REAL NOT NULL DEFAULT 0,
    TmTypePlA_c REAL NOT NULL DEFAULT 0,
    TmTypePlA_d REAL NOT NULL DEFAULT 0,
    TmTypePlA_e REAL NOT NULL DEFAULT 0,
    TmTypePlA_f REAL NOT NULL DEFAULT 0,
    TmTypePlA_g REAL NOT NULL DEFAULT 0,
    TmTypeStop INTEGER NOT NULL DEFAULT 0,
    TmTypeStop_B INTEGER NOT NULL DEFAULT 0,
    TmTypeStop_C INTEGER NOT NULL DEFAULT 0,
    TmTypeStop_D INTEGER NOT NULL DEFAULT 0,
    TmTypeStop_E INTEGER NOT NULL DEFAULT 0,
    TmTypeStop_F INTEGER NOT NULL DEFAULT 0,
    TmTypeStop_G INTEGER NOT NULL DEFAULT 0,
    tmje REAL NOT NULL DEFAULT 0,
    tmNumber INTEGER NOT NULL DEFAULT 0,
    TmTypeValue TEXT NOT NULL DEFAULT ''
);

-- One view a level: its odds, second odds and stop flag under the level A names.
CREATE VIEW v_d3type_a AS SELECT TmTypeCaption, tmje, tmNumber, TmTypeId, TmClassId, TmTypeValue, cono, TmTypePl AS TmTypePl, TmTypePlA AS TmTypePla, TmTypeStop AS TmTypeStop FROM d3type;
CREATE VIEW v_d3type_b AS SELECT TmTypeCaption, tmje, tmNumber, TmTypeId, TmClassId, TmTypeValue, cono, TmTypePl_b AS TmTypePl, TmTypePlA_b AS TmTypePla, TmTypeStop_B AS TmTypeStop FROM d3type;
CREATE VIEW v_d3type_c AS SELECT TmTypeCaption, tmje, tmNumber, TmTypeId, TmClassId, TmTypeValue, cono, TmTypePl_c AS TmTypePl, TmTypePlA_c AS TmTypePla, TmTypeStop_C AS TmTypeStop FROM d3type;
CREATE VIEW v_d3type_d AS SELECT TmTypeCaption, tmje, tmNumber, TmTypeId, TmClassId, TmTypeValue, cono, TmTypePl_d AS TmTypePl, TmTypePlA_d AS TmTypePla, TmTypeStop_D AS TmTypeStop FROM d3type;
CREATE VIEW v_d3type_E AS SELECT TmTypeCaption, tmje, tmNumber, TmTypeId, TmClassId, TmTypeValue, cono, TmTypePl_e AS TmTypePl, TmTypePlA_e AS TmTypePla, TmTypeStop_E AS TmTypeStop FROM d3type;
CREATE VIEW v_d3type_F AS SELECT TmTypeCaption, tmje, tmNumber, TmTypeId, TmClassId, TmTypeValue, cono, TmTypePl_f AS TmTypePl, TmTypePlA_f AS TmTypePla, TmTypeStop_F AS TmTypeStop FROM d3type;
CREATE VIEW v_d3type_G AS SELECT TmTypeCaption, tmje, tmNumber, TmTypeId, TmClassId, TmTypeValue, cono, TmTypePl_g AS TmTypePl, TmTypePlA_g AS TmTypePla, TmTypeStop_G AS TmTypeStop FROM d3type;

-- One view a level: its odds, second odds and stop flag under the level A names.
CREATE VIEW v_p3type_a AS SELECT TmTypeCaption, tmje, tmNumber, TmTypeId, TmClassId, TmTypeValue, cono, TmTypePl AS TmTypePl, TmTypePlA AS TmTypePla, TmTypeStop AS TmTypeStop FROM p3type;
CREATE VIEW v_p3type_b AS SELECT TmTypeCaption, tmje, tmNumber, TmTypeId, TmClassId, TmTypeValue, cono, TmTypePl_b AS TmTypePl, TmTypePlA_b AS TmTypePla, TmTypeStop_B AS TmTypeStop FROM p3type;
CREATE VIEW v_p3type_c AS SELECT TmTypeCaption, tmje, tmNumber, TmTypeId, TmClassId, TmTypeValue, cono, TmTypePl_c AS TmTypePl, TmTypePlA_c AS TmTypePla, TmTypeStop_C AS TmTypeStop FROM p3type;
CREATE VIEW v_p3type_d AS SELECT TmTypeCaption, tmje, tmNumber, TmTypeId, TmClassId, TmTypeValue, cono, TmTypePl_d AS TmTypePl, TmTypePlA_d AS TmTypePla, TmTypeStop_D AS TmTypeStop FROM p3type;
CREATE VIEW v_p3type_E AS SELECT TmTypeCaption, tmje, tmNumber, TmTypeId, TmClassId, TmTypeValue, cono, TmTypePl_e AS TmTypePl, TmTypePlA_e AS TmTypePla, TmTypeStop_E AS TmTypeStop FROM p3type;
CREATE VIEW v_p3type_F AS SELECT TmTypeCaption, tmje, tmNumber, TmTypeId, TmClassId, TmTypeValue, cono, TmTypePl_f AS TmTypePl, TmTypePlA_f AS TmTypePla, TmTypeStop_F AS TmTypeStop FROM p3type;
CREATE VIEW v_p3type_G AS SELECT TmTypeCaption, tmje, tmNumber, TmTypeId, TmClassId, TmTypeValue, cono, TmTypePl_g AS TmTypePl, TmTypePlA_g AS TmTypePla, TmTypeStop_G AS TmTypeStop FROM p3type;

CREATE TABLE admin (
    AdminName TEXT PRIMARY KEY,
    AdminPass TEXT NOT NULL,
    AdminLevel INTEGER NOT NULL,
    CoNo TEXT NOT NULL,
    SubShow INTEGER NOT NULL
);

-- The current draw: its number, closing time and state ("play" while bets are taken).
CREATE TABLE d3win (
    WinNo TEXT NOT NULL,
    WinDate TEXT NOT NULL,
    WinStop TEXT NOT NULL
);

INSERT INTO admin VALUES ('admin', 'admin', 0, 'A01', 0), ('sub', 'sub', 1, 'A01', 1);
INSERT INTO d3win VALUES ('2026340', '2026-12-31 20:30:00', 'play');

-- Each class id with its captions lo..hi and its level A odds for caption 0; levels B to G
-- are 0.1 lower each, and p3 is 0.5 above d3.
CREATE TEMP VIEW seed AS
WITH RECURSIVE n(i) AS (SELECT 0 UNION ALL SELECT i + 1 FROM n WHERE i < 99),
classes(id, lo, hi, base) AS (VALUES
    ('01', 0, 9, 9.8), ('11', 0, 9, 9.7), ('12', 0, 9, 9.6), ('13', 0, 9, 9.5),
    ('02', 0, 54, 90), ('30', 0, 99, 95), ('31', 0, 99, 94), ('32', 0, 99, 93),
    ('03', 0, 54, 900), ('50', 0, 9, 9.2), ('04', 0, 3, 1.9), ('41', 4, 7, 1.8),
    ('20', 0, 27, 3.5), ('21', 0, 9, 8.5), ('25', 0, 9, 9.1), ('26', 0, 9, 9.0),
    ('27', 0, 9, 8.9), ('28', 0, 9, 8.8), ('61', 0, 9, 3.2), ('62', 0, 9, 5.6), ('63', 0, 9, 160))
SELECT id AS cls, CAST(i AS TEXT) AS cap, base + i / 100.0 AS pl, i % 5 AS cnt, (i % 5) * 120 AS je
FROM classes JOIN n ON n.i BETWEEN classes.lo AND classes.hi;

INSERT INTO d3type (TmClassId, TmTypeCaption, cono, TmTypePl, TmTypePl_b, TmTypePl_c, TmTypePl_d, TmTypePl_e, TmTypePl_f, TmTypePl_g, TmTypePlA, TmTypePlA_b, TmTypePlA_c, TmTypePlA_d, TmTypePlA_e, TmTypePlA_f, TmTypePlA_g, tmNumber, tmje)
SELECT cls, cap, 'A01', round(pl, 3), round(pl - 0.1, 3), round(pl - 0.2, 3), round(pl - 0.3, 3), round(pl - 0.4, 3), round(pl - 0.5, 3), round(pl - 0.6, 3),
    round(pl, 3), round(pl - 0.1, 3), round(pl - 0.2, 3), round(pl - 0.3, 3), round(pl - 0.4, 3), round(pl - 0.5, 3), round(pl - 0.6, 3), cnt, je FROM seed;
INSERT INTO p3type (TmClassId, TmTypeCaption, cono, TmTypePl, TmTypePl_b, TmTypePl_c, TmTypePl_d, TmTypePl_e, TmTypePl_f, TmTypePl_g, TmTypePlA, TmTypePlA_b, TmTypePlA_c, TmTypePlA_d, TmTypePlA_e, TmTypePlA_f, TmTypePlA_g, tmNumber, tmje)
SELECT cls, cap, 'A01', round(pl + 0.5, 3), round(pl + 0.5 - 0.1, 3), round(pl + 0.5 - 0.2, 3), round(pl + 0.5 - 0.3, 3), round(pl + 0.5 - 0.4, 3), round(pl + 0.5 - 0.5, 3), round(pl + 0.5 - 0.6, 3),
    round(pl + 0.5, 3), round(pl + 0.5 - 0.1, 3), round(pl + 0.5 - 0.2, 3), round(pl + 0.5 - 0.3, 3), round(pl + 0.5 - 0.4, 3), round(pl + 0.5 - 0.5, 3), round(pl + 0.5 - 0.6, 3), cnt, je FROM seed;
