/*
 * Loads a compact-matrix text file into the open data file's database in a single pass over its
 * lines, writing rows as it goes. Blank lines separate sections, and the first line of each
 * section is its header: Facility, Constituent, Well Gradient or Well Date. The two dictionaries
 * map each constituent and well name to the ID given when it was added. Sample lines look up those
 * IDs, so the Constituent and Well Gradient sections must come before any Well Date section that
 * uses them.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Globalization;
using System.IO;

namespace Belrilin
{
    /// <summary>
    /// Reads a compact-matrix text file (the layout DataExport.exportToBelrilinFormat writes) into
    /// the data file's database.
    /// </summary>
    public static class Form1
    {
        /// <summary>
        /// Imports the compact-matrix file at path into Program.currentMDBFilePath, a fresh copy of
        /// empty.mdb: the facility name, the constituents, the wells (IDs 0..N-1 in file order)
        /// and the samples. It asks nothing. A line that does not fit the layout is reported with
        /// its number, and false is returned.
        /// </summary>
        public static bool ImportBelrilinTextFile(string path)
        {
            // The file is read whole, so a read failure is reported before any database work
            // begins.
            string[] astrLines;
            try
            {
                astrLines = File.ReadAllLines(path);
            }
            catch (Exception e)
            {
                Util.error("Unable to read " + path + ":\n\n" + e.Message);
                return false;
            }
            // Keys compare ignoring case, so "Cl" and "CL" count as the same constituent. Each
            // value is the dictionary's Count at the time of insertion, giving IDs 0, 1, 2 and so
            // on in file order.
            Dictionary<string, int> dictConstituents = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            Dictionary<string, int> dictWells = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            string[] astrHeader = null;
            // Declared outside the try so the catch can report which line failed; it is 1-based.
            int iLine = 0;
            try
            {
                using (OleDbConnection myConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Program.currentMDBFilePath))
                {
                    myConnection.Open();
                    OleDbCommand cmd = myConnection.CreateCommand();
                    for (iLine = 1; iLine <= astrLines.Length; iLine++)
                    {
                        string[] astr = DataExport.splitLine(astrLines[iLine - 1]);
                        if (astr.Length == 0)
                        {
                            // a blank line ends a section; the next line is a section header
                            astrHeader = null;
                            continue;
                        }
                        // With no header in force, this line must open a section. A Facility line
                        // does not set a header, so the line after it is also read as a header.
                        if (astrHeader == null)
                        {
                            if (astr[0].ToLower() == "facility")
                            {
                                DB.execute(cmd, "UPDATE other SET facilityName = ?", astr.Length > 1 ? astr[1] : "");
                                continue;
                            }
                            if (astr[0].ToLower() != "constituent" && !(astr[0].ToLower() == "well" && astr.Length > 1 && (astr[1].ToLower() == "gradient" || astr[1].ToLower() == "date")))
                            {
                                throw new FormatException("a section starts with a Facility, Constituent, Well Gradient or Well Date line.");
                            }
                            astrHeader = astr;
                            // This loop runs only for Constituent headers, because its condition
                            // also tests the first cell.
                            for (int i = 1; i < astr.Length && astr[0].ToLower() == "constituent"; i++)
                            {
                                // The test "< 1" rejects a name that is not found (-1) and also
                                // the entry at index 0. Only column names from index 1 onward are
                                // accepted.
                                if (Array.FindIndex(DataExport.astrConstituentColumns, s => s.ToLower() == astr[i].ToLower()) < 1)
                                {
                                    throw new FormatException("unknown constituent column \"" + astr[i] + "\".");
                                }
                            }
                            for (int i = 2; i < astr.Length && astr[1].ToLower() == "date"; i++)
                            {
                                if (!dictConstituents.ContainsKey(astr[i]))
                                {
                                    throw new FormatException("constituent \"" + astr[i] + "\" is not in the Constituent section.");
                                }
                            }
                        }
                        else if (astrHeader[0].ToLower() == "constituent")
                        {
                            // A row may be shorter than its header but not longer.
                            if (astr[0].Contains("(") || dictConstituents.ContainsKey(astr[0]) || astr.Length > astrHeader.Length)
                            {
                                throw new FormatException("a constituent is listed once, with no '(' in its name and no more values than the header has columns.");
                            }
                            // The ID passed is Count before the Add on the next line, so the
                            // database ID and the dictionary value match.
                            DB.addConstituent(cmd, dictConstituents.Count, astrHeader, astr);
                            dictConstituents.Add(astr[0], dictConstituents.Count);
                        }
                        else if (astrHeader[1].ToLower() == "gradient")
                        {
                            DB.checkWellName(astr[0], dictWells.Count + 1);
                            if (dictWells.ContainsKey(astr[0]) || astr.Length < 2 || (astr[1].ToLower() != "u" && astr[1].ToLower() != "d"))
                            {
                                throw new FormatException("a well is listed once, with gradient u or d.");
                            }
                            dictWells.Add(astr[0], dictWells.Count);
                            // After the Add, Count - 1 is the ID just stored. The gradient is
                            // written in lower case.
                            DB.execute(cmd, "INSERT INTO monitoringPoint (monitoringPointID, name, gradient) VALUES (?, ?, ?)", dictWells.Count - 1, astr[0], astr[1].ToLower());
                        }
                        else
                        {
                            if (!dictWells.ContainsKey(astr[0]))
                            {
                                throw new FormatException("well \"" + astr[0] + "\" is not in the Well Gradient section.");
                            }
                            // Capping the length at the header's length keeps astrHeader[i] in
                            // range in the loop below. For example, with the header "Well, Date,
                            // Cl, SO4", a row may hold at most 4 cells.
                            if (astr.Length < 2 || astr.Length > astrHeader.Length)
                            {
                                throw new FormatException("a sample line holds a well, a date and at most one value per constituent.");
                            }
                            DateTime dtSample = DataExport.parseDate(astr[1]);
                            for (int i = 2; i < astr.Length; i++)
                            {
                                DataPoint dp;
                                // An empty cell means no sample: the row "MW-1, <date>, 5," adds
                                // only a Cl sample.
                                if (astr[i] == "")
                                {
                                    continue;
                                }
                                if (!DataPoint.processVal(astr[i], out dp))
                                {
                                    throw new FormatException("\"" + astr[i] + "\" is not a value.");
                                }
                                DB.addSample(cmd, dictWells[astr[0]], dictConstituents[astrHeader[i]], dtSample, dp);
                            }
                        }
                    }
                }
            }
            catch (Exception e) when (e is FormatException || e is OverflowException)
            {
                Util.error("This file does not fit the compact matrix layout.\n\nLine " + iLine + ": " + e.Message);
                return false;
            }
            return true;
        }
    }
}
