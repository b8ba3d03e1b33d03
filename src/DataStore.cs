using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Belrilin
{
    /// <summary>
    /// An ordered list of values (DataPoint, NonDetect, Trace). Methods named ...SharedMemory
    /// return stores holding the same objects; getThisMP, backgroundData and complianceData
    /// return copies, so changes to them leave this store alone.
    /// </summary>
    public class DataStore : IEnumerable
    {
        private List<DataPoint> lstValues = new List<DataPoint>();

        public DataStore()
        {
        }

        public int Count
        {
            get { return lstValues.Count; }
        }

        public DataPoint this[int i]
        {
            get { return lstValues[i]; }
        }

        public IEnumerator GetEnumerator()
        {
            return lstValues.GetEnumerator();
        }

        /// <summary>Appends a value (null is accepted: combineDups may give one).</summary>
        public void Add(DataPoint dp)
        {
            lstValues.Add(dp);
        }

        public void RemoveAt(int i)
        {
            lstValues.RemoveAt(i);
        }

        public void Clear()
        {
            lstValues.Clear();
        }

        /// <summary>Sorts in place, keeping the order of values that compare equal.</summary>
        public void sort(DataPointComparer.SortOrder order)
        {
            lstValues = lstValues.OrderBy(dp => dp, new DataPointComparer(order)).ToList();
        }

        private DataStore select(Func<DataPoint, bool> keep, bool bCopy)
        {
            DataStore ds = new DataStore();
            foreach (DataPoint dp in lstValues)
            {
                if (keep(dp))
                {
                    ds.Add(bCopy ? dp.clone() : dp);
                }
            }
            return ds;
        }

        /// <summary>The active values (the same objects).</summary>
        public DataStore getActiveData()
        {
            return select(dp => dp.active, false);
        }

        /// <summary>Copies of one point's values, in stored order.</summary>
        public DataStore getThisMP(int mpIndex)
        {
            return select(dp => dp.MPIndex == mpIndex, true);
        }

        /// <summary>One point's values, the same objects.</summary>
        public DataStore getThisMPSharedMemory(int mpIndex)
        {
            return select(dp => dp.MPIndex == mpIndex, false);
        }

        /// <summary>Values of upgradient ("u") points, the same objects.</summary>
        public DataStore backgroundDataSharedMemory()
        {
            return select(dp => dp.MP.strGradient == "u", false);
        }

        /// <summary>Copies of the values of upgradient ("u") points.</summary>
        public DataStore backgroundData()
        {
            return select(dp => dp.MP.strGradient == "u", true);
        }

        /// <summary>Copies of the values of all other points.</summary>
        public DataStore complianceData()
        {
            return select(dp => dp.MP.strGradient != "u", true);
        }

        /// <summary>Values of all points but the upgradient ones, the same objects.</summary>
        public DataStore complianceDataSharedMemory()
        {
            return select(dp => dp.MP.strGradient != "u", false);
        }

        /// <summary>The point indices present, each once, ascending.</summary>
        public List<int> selectedMPIndices()
        {
            return lstValues.Select(dp => dp.MPIndex).Distinct().OrderBy(i => i).ToList();
        }

        /// <summary>The gradients of the points present, each once.</summary>
        public List<string> selectedMPGradients()
        {
            return lstValues.Select(dp => dp.MP.strGradient).Distinct().ToList();
        }

        /// <summary>
        /// Asks which of the points present to use and returns its values (the same objects), or
        /// null when the user cancels.
        /// </summary>
        public DataStore getUserSpecifiedMP()
        {
            List<int> lstMPs = selectedMPIndices();
            using (Form frm = new Form())
            {
                ListBox lbx = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
                foreach (int i in lstMPs)
                {
                    lbx.Items.Add(MonitoringPoint.MPNameFromIndex(i));
                }
                if (lbx.Items.Count > 0)
                {
                    lbx.SelectedIndex = 0;
                }
                Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
                Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
                Panel pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
                pnlButtons.Controls.Add(btnOK);
                pnlButtons.Controls.Add(btnCancel);
                Label lbl = new Label { Dock = DockStyle.Top, Height = 36, Text = "This test uses one " + Program.strMP.ToLower() + ". Select the " + Program.strMP.ToLower() + " to use:" };
                frm.Controls.Add(lbx);
                frm.Controls.Add(pnlButtons);
                frm.Controls.Add(lbl);
                frm.Text = "Select " + Program.strMP;
                frm.ClientSize = new Size(280, 260);
                frm.FormBorderStyle = FormBorderStyle.FixedDialog;
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.MinimizeBox = frm.MaximizeBox = false;
                frm.AcceptButton = btnOK;
                frm.CancelButton = btnCancel;
                lbx.DoubleClick += (s, e) => frm.DialogResult = DialogResult.OK;
                if (frm.ShowDialog() != DialogResult.OK || lbx.SelectedIndex < 0)
                {
                    return null;
                }
                return getThisMPSharedMemory(lstMPs[lbx.SelectedIndex]);
            }
        }

        /// <summary>
        /// Percentage (0-100) of non-detects. Trace values count as non-detects when
        /// bCountTraces, otherwise as detects; bActiveOnly counts only active values. An empty
        /// store gives 0.
        /// </summary>
        public double percentNDs(bool bCountTraces, bool bActiveOnly)
        {
            int n = 0;
            int nNDs = 0;
            foreach (DataPoint dp in lstValues)
            {
                if (bActiveOnly && !dp.active)
                {
                    continue;
                }
                n++;
                if (dp is NonDetect && (bCountTraces || !dp.isTrace(true)))
                {
                    nNDs++;
                }
            }
            return n == 0 ? 0 : 100.0 * nNDs / n;
        }

        /// <summary>The values' ToDouble(), of the active values only when bActiveOnly.</summary>
        public double[] toDoubleArray(bool bActiveOnly)
        {
            return lstValues.Where(dp => !bActiveOnly || dp.active).Select(dp => dp.ToDouble()).ToArray();
        }

        /// <summary>Writes the title and then one line per value to the log.</summary>
        public void logMe(string title)
        {
            Log.log(title);
            Log.writeValuesToLog(this);
        }
    }
}
