using System;

namespace Belrilin
{
    /// <summary>
    /// A value below its method detection limit (MDL). A non-detect whose user flags hold the
    /// trace flag (J) counts as a trace value whose limit is its MDL.
    /// </summary>
    public class NonDetect : DataPoint
    {
        public float MDL { get; set; }

        protected override float limitForTrace()
        {
            return MDL;
        }

        public override bool isTrace(bool bIncludeUserFlagged)
        {
            return bIncludeUserFlagged && userFlags.ToUpper().Contains(TRACE_FLAG);
        }

        /// <summary>
        /// A flagged trace gives its limit (or half of it, as the ARL window's flagged-trace choice
        /// says), or its observed value with bObservedForTrace. Any other non-detect gives its MDL
        /// with bLimitForND, and otherwise the substitution chosen in the ARL window: RL, RL/2, or
        /// RL/2 only for a point using simple substitution (under 15% non-detects).
        /// </summary>
        public override double ToDouble(bool bObservedForTrace, bool bLimitForND)
        {
            var arl = Program.optionsInUse.ARLWindow;
            if (isTrace(true))
            {
                if (bObservedForTrace)
                {
                    return observed;
                }
                return arl.rbtnFlaggedTracePQL.Checked ? MDL : MDL / 2.0;
            }
            if (bLimitForND || arl.rbtnNDMDL.Checked)
            {
                return MDL;
            }
            if (arl.rbtnNDMDL2.Checked)
            {
                return MDL / 2.0;
            }
            if (arl.rbtnNDMDL_exceptLT15simpleSubstitution.Checked && MP.bUsingSimpleSubstitution)
            {
                return MDL / 2.0;
            }
            return MDL;
        }

        protected override string valueText()
        {
            return "<" + format(MDL);
        }
    }
}
