-- The summary-table database (util\sumtab2.mdb, copied into each data folder): an SQLite file read
-- through the Jet OLE DB stand-in in stubs/OleDb. One row per constituent/well result of a report.
-- reportType is the name of a SummaryTable.reportType value; significant is 1 or 0.
CREATE TABLE sumtab (
    reportType TEXT COLLATE NOCASE NOT NULL,
    constituent TEXT COLLATE NOCASE NOT NULL,
    well TEXT COLLATE NOCASE NOT NULL,
    significant INT NOT NULL
);
