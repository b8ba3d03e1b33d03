using System;

namespace Belrilin
{
    /// <summary>
    /// A value detected above the MDL but below the practical quantitation limit (PQL); observed
    /// holds the estimated value.
    /// </summary>
    public class Trace : NonDetect
    {
        private float fPQL;

        public new float PQL
        {
            get { return fPQL; }
            set { fPQL = value; }
        }

        protected override float limitForTrace()
        {
            return fPQL;
        }

        public override bool isTrace(bool bIncludeUserFlagged)
        {
            return true;
        }

        /// <summary>
        /// The observed value with bObservedForTrace; otherwise the substitution chosen in the ARL
        /// window: PQL, PQL/2, or the midpoint (MDL+PQL)/2.
        /// </summary>
        public override double ToDouble(bool bObservedForTrace, bool bLimitForND)
        {
            var arl = Program.optionsInUse.ARLWindow;
            if (bObservedForTrace)
            {
                return observed;
            }
            if (arl.rbtnTracePQL.Checked)
            {
                return fPQL;
            }
            if (arl.rbtnTracePQL2.Checked)
            {
                return fPQL / 2.0;
            }
            return (MDL + fPQL) / 2.0;
        }

        protected override string valueText()
        {
            return format(observed);
        }

        protected override string detailText()
        {
            return " (MDL " + format(MDL) + ", PQL " + format(fPQL) + ")";
        }
    }
}
