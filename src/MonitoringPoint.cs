/*
 * Keeps the program's monitoring points in one static array whose positions are the point indices
 * that data points refer to, together with their display settings (colour, symbol, line thickness)
 * and a few global display flags. setupMPArray loads the array from the binary files for the
 * current data file when the database's point list still matches the name-and-gradient text saved
 * in mp.dat. Otherwise it rebuilds the array from the database, applies default colours, lines and
 * symbols, and saves the result. SerializeMPArray and unserializeMPArray must write and read the
 * array and the three flags in the same order. The non-detect percentage check sets a per-point
 * flag that later processing reads.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using GraphicsServer.GSNet.Charting;
using System.Linq;

namespace Belrilin {
	// Monitoring Points (aka Locations)
	[Serializable()]
	public class MonitoringPoint {
		public static bool bUseSolidSymbols = false;
		/// <summary>
		/// Position in this array is the point index; addFakeMPForPrinting relies on this when it
		/// sets MPIndex on copied data points.
		/// </summary>
		public static MonitoringPoint[] ampMPs;
		public static bool bHollowCensoredValues = false;
		/// <summary>
		/// Saved alone in the second binary file, so a missing second file just gives an empty
		/// string.
		/// </summary>
		public static string strCensoredFlags = "";
		public static bool bColorsApplyToAllReports = false;
		public bool bShowSymbol = true;
		private string strname;
        public string strGradient;
		public SymbolShape ssSymbol;
		public string strSymbol;
		public Color colSymbolOutlineColor;
		public bool bHollowSymbol;
		private Color colColor;
		public int iLineThickness;
		public bool bUsingSimpleSubstitution;
		/// <summary>
		/// Sets the flag only for selected points that have active data; points with no active data
		/// keep their earlier value. Example: 3 non-detects out of 20 is exactly 15%, which is not
		/// below 15, so the flag is false. An exception stops the loop, so the points after it keep
		/// their old flags.
		/// </summary>
		public static void SetupbUsingSimpleSubstitutionForIntrawell() {
			if (!Program.optionsInUse.ARLWindow.rbtnNDMDL_exceptLT15simpleSubstitution.Checked) return;
			if (Program.gValues == null) {
				Log.log("SetupbUsingSimpleSubstitutionForIntrawell called with gValues == null"); 
				return;
			}
			bool bIntrawell = Util.isIntraMPBgCompTest(Program.header, true);
			try {
				foreach(int i in Program.gValues.selectedMPIndices()) {
					int nSubstituted   = 0;
                    MonitoringPoint mp = ampMPs[i];
                    DataStore dsMP     = Program.gValues.getThisMP(i);
					// The intrawell adjustment is applied before inactive data is filtered out, so
					// the percentage counts only adjusted active points.
					if (bIntrawell) Program.adjustDataForIntraSAFE(ref dsMP);
					dsMP               = dsMP.getActiveData();
					if (dsMP.Count == 0) continue;
					foreach(DataPoint dp in dsMP) {
						if (dp is NonDetect) nSubstituted++;
					}
					double dpctSubstituted = 100.0 * ((double)nSubstituted / (double)dsMP.Count);
					Log.log(mp.strName + " " + dpctSubstituted.ToString() + "% NDs" + (dpctSubstituted < 15.0 ? "; using simple substitution" : "; Non-detect substitution = RL") + " (pending further processing)");
					mp.bUsingSimpleSubstitution = dpctSubstituted < 15.0;
				}
			} catch (Exception) { Log.log("Exception in DataStore.SetupbUsingSimpleSubstitutionForIntrawell()"); }
		}
		public string strName {
			// The background indicator is appended only when the label option is on, the gradient
			// is "u", and the raw name is not "Background"; the result can change whenever that
			// option is toggled.
			get { return strname + (Program.optionsInUse.cbxLabelUpgradient.Checked && strname != "Background" ? (strGradient.ToLower() == "u" ? Program.strBgIndicator : "") : "");   }
			set { strname = value; }
		}
        public string strNameNoGradient {
            get { return strname; }
        }
		/// <summary>
		/// With an "sso1" file, stored points replace existing entries whose display names match,
		/// so ampMPs must already be filled and unmatched stored points are dropped. Any other file
		/// replaces the whole array. Returns false on any exception, which makes setupMPArray
		/// rebuild from the database.
		/// </summary>
		public static bool unserializeMPArray(string fn1, string fn2) {
			try {
				IgnoreAssemblyVersionBinder binder = new IgnoreAssemblyVersionBinder();
				using (Stream st = File.Open(fn1, FileMode.Open)) {
					BinaryFormatter bf = new BinaryFormatter();
					bf.Binder = binder;
					if (fn1.EndsWith("sso1")) {
                        MonitoringPoint[] ampStored = (MonitoringPoint[])bf.Deserialize(st);
                        foreach (MonitoringPoint mpStored in ampStored)
                        {
                            for (int i = 0; i < ampMPs.Length; i++)
                            {
                                if (mpStored.strName == ampMPs[i].strName)
                                {
                                    // A clone is stored rather than the deserialized object, so
                                    // only the fields that Clone copies carry over.
                                    ampMPs[i] = mpStored.Clone();
                                    break;
                                }
                            }
                        }
					} else {
						ampMPs                      = (MonitoringPoint[])bf.Deserialize(st);
					}
					// These reads must follow the write order in SerializeMPArray: array, solid
					// symbols, hollow censored, colours for all reports.
					bUseSolidSymbols                = (bool)bf.Deserialize(st);
					bHollowCensoredValues           = (bool)bf.Deserialize(st);
					bColorsApplyToAllReports        = (bool)bf.Deserialize(st);
				}
				if (File.Exists(fn2)) {
					using (Stream st = File.Open(fn2, FileMode.Open)) {
						BinaryFormatter bf = new BinaryFormatter();
						bf.Binder = binder;
						strCensoredFlags = (string)bf.Deserialize(st);
					}				
				} else {
					strCensoredFlags = "";
				}
				return true;
			}
			catch (Exception x) {
				Log.log("DataStore.unserializeMPArray() failed: " + x.ToString());
				Log.log(x.StackTrace);
				if (x.InnerException != null && x.InnerException.Message != null) { Log.log(x.InnerException.Message); Log.log(x.InnerException.StackTrace); }
				return false;
			}                                                 
		}
		/// <summary>
		/// mp.dat gets each raw name followed by its lowercased gradient, e.g. rows (MW-1, U) and
		/// (MW-2, D) give "MW-1uMW-2d". This is the same string MPsHaveChanged builds from the
		/// database.
		/// </summary>
		public static void setupMPArray(bool bForceFullReset) {
			StreamWriter sw = null; 
			// A locations file that cannot be read is rebuilt from the database below.
			if (!bForceFullReset && File.Exists(strSerializedFile) && !MPsHaveChanged() && unserializeMPArray(strSerializedFile, strSerializedFile2)) {
				return;
			}
			try {
				using(sw = new StreamWriter(Application.StartupPath + @"\util\" + Program.currentDataFile + @"\mp.dat")) {
					using (OleDbConnection conn = new OleDbConnection(Program.dbConnectString)) {
						conn.Open();
						OleDbCommand command;
						command = conn.CreateCommand();
						command.CommandText = "SELECT COUNT(*) FROM monitoringPoint";
						// The array is sized by COUNT(*) and then filled in reader order, so
						// indices follow the order in which the query returns rows.
						ampMPs = new MonitoringPoint[(int)command.ExecuteScalar()];
						command.CommandText = "SELECT monitoringpointID, name, gradient FROM monitoringpoint";
						using (OleDbDataReader r = command.ExecuteReader()){
							int mpIndex = 0;
							while (r.Read()){
								ampMPs[mpIndex] = new MonitoringPoint(r.GetString(1), r.GetString(2));
								sw.Write(ampMPs[mpIndex].strname + ampMPs[mpIndex].strGradient);
								mpIndex++;
							}
						}
					}
				}
                // bUseSolidSymbols must be set before symbolDefaults, which picks its symbol table
                // from it.
                MonitoringPoint.bHollowCensoredValues = true;
                MonitoringPoint.bUseSolidSymbols = true;
                MonitoringPoint.bColorsApplyToAllReports = false;
                colorDefaults();
                lineDefaults();
                symbolDefaults();
                SerializeMPArray(strSerializedFile, strSerializedFile2);
			} 
			catch (Exception bad) { Log.log("Error initializing Monitorning Points from database. " + bad.Message); } 
			finally { if (sw != null) sw.Close(); }
		}
		/// <summary>
		/// Returns one more than the largest ID. On an empty table MAX gives DBNull, the cast
		/// throws, and 0 is returned.
		/// </summary>
		public static int getNextFreeID() {
			object o;
			using (OleDbConnection conn = new OleDbConnection(Program.dbConnectString)) {
				conn.Open();
				OleDbCommand command;
				command = conn.CreateCommand();
				command.CommandText = "SELECT MAX(monitoringPointID) FROM monitoringPoint";
				o = command.ExecuteScalar();
			}
			try {
				return 1 + (int)o;
			} catch (Exception) { return 0; }
		}
		public MonitoringPoint(string name, string gradient) {
			strName         = name;
            // The gradient is lowercased here, so comparisons against "u" and the mp.dat text do
            // not depend on case.
            strGradient     = gradient.ToLower();
			this.ssSymbol   = SymbolShape.Asterisk;
			iLineThickness  = 1;
			bHollowSymbol   = false;
			bShowSymbol     = true;
			colColor        = Color.Black;
			colSymbolOutlineColor = Color.Black;
		}
		public MonitoringPoint Clone() {
			// Passes the raw name, not strName, so the gradient indicator is not added to the
			// stored name a second time.
			return new MonitoringPoint(strname, strGradient) {bHollowSymbol = bHollowSymbol, bShowSymbol = bShowSymbol, colColor = this.colColor, colSymbolOutlineColor = this.colSymbolOutlineColor, iLineThickness = iLineThickness, ssSymbol = ssSymbol, strSymbol = strSymbol, bUsingSimpleSubstitution = bUsingSimpleSubstitution};
		}
		public Color color {
			// Black-and-white output overrides only the value returned here; the stored colour
			// stays as it is.
			get { return Program.optionsInUse.cbxBlackAndWhiteOutput.Checked ? System.Drawing.Color.Black : colColor; }
			set { this.colColor = value; }
		}
		/// <summary>
		/// Matches either the display name or the raw name and skips null entries; returns -1 when
		/// nothing matches.
		/// </summary>
		public static int MPIndexFromName(string name) {
			for (int i = 0; i < ampMPs.Length; i++) 
				if (ampMPs[i] != null) if (ampMPs[i].strName == name || ampMPs[i].strNameNoGradient == name) return i;
			return -1;
		}
		public static string MPNameFromIndex(int index) {
			// An index out of range, or a null entry, is logged and gives an empty string instead
			// of an exception.
			try { return ampMPs[index].strName; } 
			catch (Exception) { 
				Log.log("Requested name for MP index " + index.ToString() + ", which does not exist.");
				return "";
			}
		}
        public static string MPNameFromIndexNoGradient(int index) {
            try { return ampMPs[index].strNameNoGradient; } 
            catch (Exception) {
                Log.log("Requested name (no gradient) for MP index " + index.ToString() + ", which does not exist.");
                return "";
            }
        }
        public static string MPGradientFromIndex(int index) {
            try { return ampMPs[index].strGradient; } 
            catch (Exception) {
                Log.log("Requested gradient for MP index " + index.ToString() + ", which does not exist.");
                return "";
            }
        }
        /// <summary>
        /// Appends the new point at the end so existing indices do not change, then adds copies of
        /// the given data points that refer to that last index.
        /// </summary>
        public static void addFakeMPForPrinting(string pName, string pGradient, DataStore pData) {
			MonitoringPoint newMP = new MonitoringPoint(pName, pGradient);
			MonitoringPoint[] newamp = new MonitoringPoint[MonitoringPoint.ampMPs.Length + 1];
			int i = 0;
			foreach(MonitoringPoint mp in MonitoringPoint.ampMPs) newamp[i++] = mp;
			newamp[i] = newMP;
			MonitoringPoint.ampMPs = newamp;
			foreach(DataPoint dp in pData) {
				DataPoint newDataPointX = dp.clone();
				newDataPointX.MPIndex = MonitoringPoint.ampMPs.Length - 1;
				Program.gValues.Add(newDataPointX);
			}
		}
		public static object[] MPsFormattedForListBox() {
			// List position i equals point index i, so a selected list index can be used directly
			// as a point index.
			object[] mps = new object[MonitoringPoint.ampMPs.Length];
			for (int i = 0; i < ampMPs.Length; i++) 
				mps[i] = ampMPs[i].strName;
			return mps;
		}
		/// <summary>
		/// Any failure to query or read mp.dat counts as changed, which makes setupMPArray rebuild
		/// the array from the database.
		/// </summary>
		public static bool MPsHaveChanged() {
			StreamReader sr = null;
			string inmp = "";
			try {
				using (OleDbConnection conn = new OleDbConnection(Program.dbConnectString)) {
					conn.Open();
					OleDbCommand command;
					command = conn.CreateCommand();
					command.CommandText = "SELECT name, gradient FROM monitoringpoint";
					using (OleDbDataReader r = command.ExecuteReader()) {
						while (r.Read()) 
							inmp += r.GetString(0) + r.GetString(1).ToLower();
						using (sr = new StreamReader(Application.StartupPath + @"\util\" + Program.currentDataFile + @"\mp.dat")) {
							// The comparison is exact and order-sensitive, so the same points
							// returned in a different order also count as a change.
							if (sr.ReadToEnd() != inmp) return true;
							return false;
						}
					}
				}
			} catch (Exception ex) { Util.request("Unable to verify " + Program.strMP.ToLower() + " list: " + ex.ToString()); return true; } 
			finally { if (sr != null) sr.Close(); }
		}
		public static void save() {
			SerializeMPArray(strSerializedFile, strSerializedFile2);
		}
		/// <summary>
		/// A failure tells the user; the finally block closes whichever stream is still open.
		/// </summary>
		public static void SerializeMPArray(string fn1, string fn2) {
			Stream serializationStream = null;
			try {
				serializationStream = File.Open(fn1, FileMode.Create);
				BinaryFormatter bformatter = new BinaryFormatter();
				bformatter.Serialize(serializationStream, ampMPs);
				bformatter.Serialize(serializationStream, bUseSolidSymbols);
				bformatter.Serialize(serializationStream, bHollowCensoredValues);
				bformatter.Serialize(serializationStream, bColorsApplyToAllReports);
				serializationStream.Close();	
				serializationStream = File.Open(fn2, FileMode.Create);
				BinaryFormatter bformatter2 = new BinaryFormatter();
				bformatter2.Serialize(serializationStream, strCensoredFlags);
				serializationStream.Close();	
			} catch (Exception ex) { Log.log("SerializeMPArray() failed: " + ex.ToString()); Log.log(ex.StackTrace); Util.errorWithEmailOption("Failed to save monitoring points."); }
			finally { if (serializationStream != null) serializationStream.Close(); }
		}
		/// <summary>
		/// Every non-null point goes back to thickness 1.
		/// </summary>
		public static void lineDefaults() {
			for (int i = 0; i < ampMPs.Length; i++) if (ampMPs[i] != null) ampMPs[i].iLineThickness = 1;
		}
		public static void symbolDefaults() {
			string[] strSymbol;
			SymbolShape[] ssSymbol;
			// The solid set has five entries and the other set has ten. Points get entries
			// cyclically, so index 7 takes entry 2 of the solid set and entry 7 of the other.
			if (MonitoringPoint.bUseSolidSymbols) {
				strSymbol = new string[] {  "\"", "!", "#", "%", "&&"                    };
				ssSymbol  = new SymbolShape[] {SymbolShape.Asterisk, SymbolShape.OpenTriangleDown, SymbolShape.FilledSquare, SymbolShape.FilledDiamond, SymbolShape.FilledCircle};
			} else {
				strSymbol = new string[] { "\"", "!", "#", "%", "&&", "(", "'", ")", "+", "," };
				ssSymbol  = new SymbolShape[] {SymbolShape.Asterisk, SymbolShape.OpenTriangleDown, SymbolShape.FilledSquare, SymbolShape.FilledDiamond, SymbolShape.FilledCircle, SymbolShape.Asterisk, SymbolShape.OpenTriangleDown, SymbolShape.FilledSquare, SymbolShape.FilledDiamond, SymbolShape.FilledCircle };
			}
			for (int i = 0; i < ampMPs.Length; i++) {
				if (ampMPs[i] != null) {
					ampMPs[i].strSymbol = strSymbol[i % strSymbol.Length];
					ampMPs[i].ssSymbol  = ssSymbol[i % ssSymbol.Length];
					ampMPs[i].bShowSymbol = true;
					// The hollow flag is true exactly when the assigned symbol string occurs
					// within this literal.
					ampMPs[i].bHollowSymbol = "(')+,<32".Contains(ampMPs[i].strSymbol);   // "hollow" symbol names
				}
			}
		}
		public static void colorDefaults() {
			Color[] colors = {Color.Black, Color.DarkRed, Color.Red, Color.Green, Color.Purple, Color.DarkBlue, Color.Blue, Color.Gray, Color.Magenta, Color.DarkGreen, Color.DarkMagenta, Color.DarkViolet, Color.DarkSlateBlue, Color.DarkSlateGray, Color.DarkKhaki, Color.DarkGoldenrod, Color.DarkOrange, Color.DarkOrchid, Color.Plum, Color.DarkSalmon, Color.DarkSeaGreen, Color.DeepSkyBlue, Color.OliveDrab, Color.PaleGreen };
			// Colours repeat every 24 points; index 25 gets entry 1, DarkRed.
			for (int i = 0; i < ampMPs.Length; i++) if (ampMPs[i] != null) ampMPs[i].colColor = colors[i % colors.Length];
		}
		/// <summary>
		/// Both files sit in the folder for the current data file, so each data file keeps its own
		/// point settings.
		/// </summary>
		public static string strSerializedFile {
			get { return Application.StartupPath + @"\util\" + Program.currentDataFile + @"\locatns.bin"; }
		}
		public static string strSerializedFile2 {
			get { return Application.StartupPath + @"\util\" + Program.currentDataFile + @"\locatns2.bin"; }
		}
	}
}
