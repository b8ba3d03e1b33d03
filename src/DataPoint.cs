using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Belrilin
{
    /// <summary>
    /// One value of one constituent at one monitoring point on one date: a detect. NonDetect and
    /// Trace derive from it. A new value is active, has no flags, observes 0 and has the default
    /// date, which no real sample has.
    /// </summary>
    public class DataPoint
    {
        /// <summary>User flag that marks a non-detect as a trace value entered by the user.</summary>
        public const string TRACE_FLAG = "J";

        private const string EXCLUDE_SUFFIX = " (exclude)";

        /// <summary>Text of a value: "&lt;" for a non-detect, the MDL and PQL in brackets for a trace, then the flags.</summary>
        private static readonly Regex rxValue = new Regex(@"^(?<lt><)?(?<v>\S+)( \(MDL (?<mdl>\S+), PQL (?<pql>\S+)\))?( (?<flags>.*))?$");

        public int MPIndex { get; set; }
        public DateTime date { get; set; }
        public double observed { get; set; }
        public bool active { get; set; } = true;
        public string userFlags { get; set; } = "";

        /// <summary>The monitoring point this value belongs to.</summary>
        public MonitoringPoint MP
        {
            get { return MonitoringPoint.ampMPs[MPIndex]; }
        }

        /// <summary>
        /// Index into Options.alstSeasons of the season holding this date: the season whose start
        /// (month and day) is the latest one not after the date. A date before every start belongs
        /// to the season that began the previous year, the one starting latest in the year.
        /// </summary>
        public int season
        {
            get
            {
                int iSeason = -1;
                int iLatest = -1;
                int iThisDay = date.Month * 100 + date.Day;
                int iBestStart = -1;
                int iLatestStart = -1;
                for (int i = 0; i < Program.optionsInUse.alstSeasons.Count; i++)
                {
                    DateTime dtStart = (DateTime)Program.optionsInUse.alstSeasons[i];
                    int iStart = dtStart.Month * 100 + dtStart.Day;
                    if (iStart <= iThisDay && iStart > iBestStart)
                    {
                        iBestStart = iStart;
                        iSeason = i;
                    }
                    if (iStart > iLatestStart)
                    {
                        iLatestStart = iStart;
                        iLatest = i;
                    }
                }
                return iSeason >= 0 ? iSeason : iLatest;
            }
        }

        /// <summary>Days from 1 January 1900 to this value's date.</summary>
        public int dateOffset
        {
            get { return (date.Date - new DateTime(1900, 1, 1)).Days; }
        }

        /// <summary>
        /// The limit of a trace value: a Trace's PQL, and for a non-detect flagged as a trace its
        /// MDL. A detect has none (-999).
        /// </summary>
        public float PQL
        {
            get { return limitForTrace(); }
        }

        protected virtual float limitForTrace()
        {
            return -999;
        }

        /// <summary>
        /// True for a Trace. With bIncludeUserFlagged, also true for a non-detect that carries the
        /// trace flag (J). Always false for a detect.
        /// </summary>
        public virtual bool isTrace(bool bIncludeUserFlagged)
        {
            return false;
        }

        /// <summary>A deep copy of the same type, with every field (MDL and PQL too).</summary>
        public DataPoint clone()
        {
            return (DataPoint)MemberwiseClone();
        }

        /// <summary>The value used by the statistics: a detect's observed value; see the subclasses for substitution.</summary>
        public double ToDouble()
        {
            return ToDouble(false, false);
        }

        /// <summary>
        /// The value with the substitution set in the ARL window, unless bObservedForTrace (a
        /// trace then gives its observed value) or bLimitForND (a non-detect then gives its full
        /// reporting limit). A detect always gives its observed value.
        /// </summary>
        public virtual double ToDouble(bool bObservedForTrace, bool bLimitForND)
        {
            return observed;
        }

        /// <summary>
        /// The value text without units: "5.2", "&lt;0.5", or "0.3 (MDL 0.1, PQL 1)" for a trace,
        /// followed by the user flags, and by " (exclude)" for an inactive value.
        /// processVal reads this text back.
        /// </summary>
        public string ToStringComplete()
        {
            return valueText() + detailText() + flagText() + (active ? "" : EXCLUDE_SUFFIX);
        }

        /// <summary>As ToStringComplete, with the current constituent's units after the number.</summary>
        public string ToStringCompleteWithUnits()
        {
            string strUnits = Util.getUnits(Program.strCurrentConstituent ?? "");
            return valueText() + (string.IsNullOrEmpty(strUnits) ? "" : " " + strUnits) + detailText() + flagText() + (active ? "" : EXCLUDE_SUFFIX);
        }

        protected virtual string valueText()
        {
            return format(observed);
        }

        protected virtual string detailText()
        {
            return "";
        }

        private string flagText()
        {
            return userFlags == "" ? "" : " " + userFlags;
        }

        protected static string format(double d)
        {
            return d.ToString(CultureInfo.InvariantCulture);
        }

        protected static string format(float f)
        {
            return f.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Builds a new DataPoint, NonDetect or Trace from the text ToStringComplete gives.
        /// Returns false, with p null, when the text is not a value.
        /// </summary>
        public static bool processVal(string text, out DataPoint p)
        {
            p = null;
            bool bExclude = text.EndsWith(EXCLUDE_SUFFIX);
            if (bExclude)
            {
                text = text.Substring(0, text.Length - EXCLUDE_SUFFIX.Length);
            }
            Match m = rxValue.Match(text.Trim());
            double d;
            if (!m.Success || !double.TryParse(m.Groups["v"].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
            {
                return false;
            }
            if (m.Groups["lt"].Success)
            {
                p = new NonDetect { MDL = (float)d };
            }
            else if (m.Groups["mdl"].Success)
            {
                p = new Trace
                {
                    MDL = float.Parse(m.Groups["mdl"].Value, CultureInfo.InvariantCulture),
                    PQL = float.Parse(m.Groups["pql"].Value, CultureInfo.InvariantCulture)
                };
            }
            else
            {
                p = new DataPoint();
            }
            p.observed = d;
            p.userFlags = m.Groups["flags"].Success ? m.Groups["flags"].Value : "";
            p.active = !bExclude;
            return true;
        }
    }
}
