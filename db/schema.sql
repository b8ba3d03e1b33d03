-- The data file's database (working.mdb, made from empty.mdb): an SQLite file read through the
-- Jet OLE DB stand-in in stubs/OleDb. Declared types give Jet's types back: INT/INTEGER as Int32,
-- TINYINT as Byte, REAL as Single, DOUBLE as Double, DATETIME as DateTime, TEXT as String.
-- Text compares without regard to case, as in Jet (COLLATE NOCASE).
-- Dates are stored as text yyyy-MM-dd, the form the stand-in binds and writes #m/d/yyyy# as.

-- One row per measured value. systemflags: 0 detect, 1 non-detect (mdl set), 2 trace (mdl and pql set).
CREATE TABLE data (
    monitoringPointID INT NOT NULL,
    constituentID INT NOT NULL,
    sampledate DATETIME NOT NULL,
    observed DOUBLE,
    mdl DOUBLE,
    pql DOUBLE,
    userflags TEXT COLLATE NOCASE NOT NULL DEFAULT '',
    systemflags TINYINT NOT NULL DEFAULT 0
);
CREATE INDEX data_constituent ON data (constituentID, monitoringPointID, sampledate);

-- The constituents. units gives the "name (units)" text. Limits of -999 mean no limit.
CREATE TABLE constituent (
    constituentID INTEGER PRIMARY KEY,
    name TEXT COLLATE NOCASE NOT NULL,
    cas TEXT COLLATE NOCASE,
    units TEXT,
    numSigDigits TINYINT,
    alternateMDL REAL,
    alternatePQL REAL,
    additionalLimit DOUBLE,
    LowerComplianceLimit DOUBLE,
    ComplianceLimit DOUBLE,
    additionalLimitLabel TEXT COLLATE NOCASE NOT NULL DEFAULT ''
);

-- The wells, with IDs 0..N-1. INTEGER PRIMARY KEY makes a plain SELECT return them in ID order.
-- gradient: 'u' upgradient (background), 'd' downgradient.
CREATE TABLE monitoringPoint (
    monitoringPointID INTEGER PRIMARY KEY,
    name TEXT COLLATE NOCASE NOT NULL,
    gradient TEXT COLLATE NOCASE NOT NULL
);

-- Exactly one row.
CREATE TABLE other (
    facilityName TEXT COLLATE NOCASE
);
INSERT INTO other (facilityName) VALUES ('');
