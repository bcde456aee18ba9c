/*
 * Check-box editor for the low bits of an integer. Setting Bits rebuilds one check box per bit.
 * Value packs the boxes into a number and unpacks a number into them. ValueChanged is raised for
 * clicks on the boxes but not while Value itself writes them.
 */
using System;
using System.Windows.Forms;

namespace CommonUtils
{
    /// <summary>
    /// Edits an integer bit by bit: one check box per bit, lowest bit first.
    /// </summary>
    public class BitEdit : FlowLayoutPanel
    {
        private CheckBox[] m_Bits;
        /// <summary>
        /// True while Value's setter writes the boxes, so that their CheckedChanged events do not
        /// raise ValueChanged.
        /// </summary>
        private bool m_Setting;

        public event EventHandler ValueChanged;

        public BitEdit()
        {
            Bits = 8;
        }

        public int Bits
        {
            get { return m_Bits.Length; }
            set
            {
                Controls.Clear();
                // The old boxes are removed by Controls.Clear, so a Value set before resizing is
                // lost and every new box starts unchecked.
                m_Bits = new CheckBox[value];
                for (int i = 0; i < value; i++)
                {
                    m_Bits[i] = new CheckBox();
                    m_Bits[i].Text = i.ToString();
                    m_Bits[i].AutoSize = true;
                    m_Bits[i].CheckedChanged += Bit_CheckedChanged;
                    Controls.Add(m_Bits[i]);
                }
            }
        }

        public long Value
        {
            get
            {
                long v = 0;
                // Bit i maps to box i; for example, boxes 0 and 2 checked give 1 | 4 = 5.
                for (int i = 0; i < m_Bits.Length; i++)
                    if (m_Bits[i].Checked)
                        v |= 1L << i;
                return v;
            }
            set
            {
                m_Setting = true;
                for (int i = 0; i < m_Bits.Length; i++)
                    m_Bits[i].Checked = (value & (1L << i)) != 0;
                m_Setting = false;
            }
        }

        private void Bit_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_Setting && ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }
    }
}
