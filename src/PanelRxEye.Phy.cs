/*
 * Reads and writes 16-bit PHY registers through a per-port mailbox, either in PCI config space or
 * over I2C, and uses them to sweep two analog settings and record a 49 by 128 grid of ratios of
 * two hardware counters. PhyInit picks the mailbox registers from m_nPortNumber, saves
 * FSM_FSM_OVRD_CTL and programs the counters, and PhyDestroy undoes its overrides and restores the
 * saved value. PhyCollectData searches for a working ANA_RX_SCOPE setting, captures the grid into
 * phyEyeMap, scales it into m_PhyData and writes it to a text file. InitialChart sets up the axes,
 * and chart_PostPaint paints m_PhyData as colored cells.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using System.IO;
using System.Diagnostics;

namespace PCIBuddy
{
    public partial class PanelRxEye : UserControl
    {
        #region Helper

        /// <summary>
        /// Builds the mailbox command word from offset: bits 8 to 11 are replaced by the low four
        /// bits of m_nLaneNumber, and the result is moved into the upper 16 bits, so bits above 15
        /// of offset are lost. Example: offset 0x1234 on lane 3 gives 0x1034, then 0x1334, then
        /// 0x13340000. The register value comes back in the low 16 bits of the same mailbox word.
        /// </summary>
        private uint Readphy(uint offset)
        {
            offset &= ~0x0F00u;
            offset |= (uint)(m_nLaneNumber << 8) & 0x0F00u;
            offset <<= 16;
            if (m_nSelect == 0)
            {
                m_xPCI.WriteCFG((int)phyDataOffset, offset);
                m_xPCI.WriteCFG(0x05c0, phyReadEnable);
                // Spins until the ready bit is set in the control register; the wait has no time
                // limit and does not check m_fStop.
                do { } while ((m_xPCI.ReadCFG(0x05c0) & phyReadyBit) == 0);
                return m_xPCI.ReadCFG((int)phyDataOffset) & 0xFFFF;
            }
            else
            {
                // The I2C path issues the same two writes but reads the data word back without
                // polling the ready bit.
                m_xI2C.WriteReg(phyDataOffset, offset);
                m_xI2C.WriteReg(0x05c0, phyReadEnable);
                return m_xI2C.ReadReg(phyDataOffset) & 0xFFFF;
            }
        }

        /// <summary>
        /// Uses the same lane-tagged address as Readphy and packs the low 16 bits of value under
        /// it, so one mailbox write carries both address and data; the whole register is replaced,
        /// unlike phyWrite.
        /// </summary>
        private void Writephy(uint offset, uint value)
        {
            offset &= ~0x0F00u;
            offset |= (uint)(m_nLaneNumber << 8) & 0x0F00u;
            offset <<= 16;
            if (m_nSelect == 0)
            {
                m_xPCI.WriteCFG((int)phyDataOffset, (value & 0xFFFF) | offset);
                m_xPCI.WriteCFG(0x05c0, phyWriteEnable);
                while ((m_xPCI.ReadCFG(0x05c0) & phyReadyBit) == 0) ;
            }
            else
            {
                m_xI2C.WriteReg(phyDataOffset, (value & 0xFFFF) | offset);
                m_xI2C.WriteReg(0x05c0, phyWriteEnable);
            }
        }

        /// <summary>
        /// Read-modify-write of one bit field: clears mask &lt;&lt; shift and ORs in value &lt;&lt;
        /// shift. value is not masked, so it has to fit within mask or it spills into neighbouring
        /// bits. Example: mask 0x3, shift 11, value 2 clears bits 11 and 12 and then sets bit 12.
        /// </summary>
        private void phyWrite(uint offset, uint mask, int shift, uint value)
        {
            uint regValue = Readphy(offset);
            regValue &= ~(mask << shift);
            regValue |= (value << shift);
            Writephy(offset, regValue);
        }

        /// <summary>
        /// Returns the field at shift that is as wide as mask, e.g. register 0xA5F0 with mask 0xF
        /// and shift 4 gives 0xF.
        /// </summary>
        private uint phyRead(uint offset, uint mask, int shift)
        {
            uint value = Readphy(offset);
            value >>= shift;
            value &= mask;
            return value;
        }

        private void dstr(uint offset)
        {
        }

        /// <summary>
        /// Must run before the other PHY calls here, because Readphy and Writephy address the
        /// mailbox through phyDataOffset, phyWriteEnable and phyReadEnable, which are set here.
        /// </summary>
        private void PhyInit()
        {
            switch(m_nPortNumber)
            {
                // Any port number other than 1 to 3 falls back to the port 0 mailbox.
                case 0:
                default:
                    phyDataOffset = 0x05c4;
                    phyWriteEnable = 0x0001;
                    phyReadEnable = 0x0100;
                    break;
                case 1:
                    phyDataOffset = 0x05c8;
                    phyWriteEnable = 0x0002;
                    phyReadEnable = 0x0200;
                    break;
                case 2:
                    phyDataOffset = 0x05cc;
                    phyWriteEnable = 0x0004;
                    phyReadEnable = 0x0400;
                    break;
                case 3:
                    phyDataOffset = 0x05D0;
                    phyWriteEnable = 0x8;
                    phyReadEnable = 0x0800;
                    break;
            }
            // The backup is taken after the switch, since Readphy needs the mailbox offset, and
            // before bit 14 is set, so PhyDestroy can put the original register back.
            m_nPhyBackup = Readphy(FSM_FSM_OVRD_CTL);
            phyWrite(FSM_FSM_OVRD_CTL, 1, 14, 1);
            phyWrite(ANA_RX_DAC_CTRL_OVRD, 1, 0, 1);
            phyWrite(ANA_RX_DAC_CTRL_SEL, 0x1F, 0, correction_dac);

            phyWrite(ANA_RX_DAC_CTRL, 0xFF, 0x00, 128);
            // Writing 1 and then 0 gives a single pulse on this enable bit.
            phyWrite(ANA_RX_ANA_CAL_DAC_CTRL_EN, 1, 0, 1);
            phyWrite(ANA_RX_ANA_CAL_DAC_CTRL_EN, 1, 0, 0);

            // scope_sel goes into bits 1 and 2 and must fit in two bits; bits 12 and 0 are then
            // set.
            phyWrite(ANA_RX_SCOPE, 0x03, 1, scope_sel);
            phyWrite(ANA_RX_SCOPE, 0x01, 0x0C, 1);
            phyWrite(ANA_RX_SCOPE, 0x01, 0x00, 1);

            // Loads 0x3ff into the low bits; the capture in PhyCollectData writes 0x83ff, the same
            // value with bit 15 set, to start each count.
            phyWrite(RX_STAT_LD_VAL_1, 0x7FFF, 0, 0x3ff);

            phyWrite(RX_STAT_DATA_MSK, 0xffff, 0, 1);
            // Clears the three fields of RX_STAT_MATCH_CTL0 at bits 10, 5 and 0; PhyCollectData
            // later writes all three.
            phyWrite(RX_STAT_MATCH_CTL0, 0xf, 0xa, 0);
            phyWrite(RX_STAT_MATCH_CTL0, 0x1f, 0x5, 0);
            phyWrite(RX_STAT_MATCH_CTL0, 0x1f, 0x0, 0);

            phyWrite(RX_STAT_MATCH_CTL2, 0x7FFF, 0, 0);
            phyWrite(RX_STAT_MATCH_CTL3, 0x7FFF, 0, 0);

            phyWrite(RX_STAT_STAT_CTL0, 0x1, 14, 0);
            // Bits 11 and 12 of RX_STAT_STAT_CTL1 and bit 0 of RX_STAT_STAT_CTL2 together form the
            // selector that Stage 1 of PhyCollectData steps through 0 to 7.
            phyWrite(RX_STAT_STAT_CTL1, 0x3, 11, 0);
            phyWrite(RX_STAT_STAT_CTL2, 0x1, 0, 0);

            phyWrite(RX_STAT_MATCH_CTL0, 0x3, 14, 0);
            phyWrite(RX_STAT_MATCH_CTL1, 0x1, 11, 0);

            phyWrite(RX_STAT_MATCH_CTL1, 0x1f, 6, 0);
            phyWrite(RX_STAT_MATCH_CTL1, 0x1f, 1, 0);
            phyWrite(RX_STAT_MATCH_CTL1, 0x1, 0, 0);

            phyWrite(RX_STAT_MATCH_CTL4, 0x7FFF, 0, 0);
            phyWrite(RX_STAT_MATCH_CTL5, 0x7FFF, 0, 0);

            phyWrite(RX_STAT_STAT_CTL0, 0x1, 15, 0);
            phyWrite(RX_STAT_STAT_CTL0, 0x1, 13, 1);
            phyWrite(RX_STAT_STAT_CTL0, 0x7, 10, 4);
            phyWrite(RX_STAT_STAT_CTL0, 0xF, 0x6, 0);
            phyWrite(RX_STAT_STAT_CTL0, 0x1, 0x5, 1);
            phyWrite(RX_STAT_STAT_CTL0, 0x3, 0x3, 2);
            phyWrite(RX_STAT_STAT_CTL0, 0x1, 0x2, 0);
            phyWrite(RX_STAT_STAT_CTL0, 0x1, 0x1, 0);

            phyWrite(RX_STAT_STAT_CTL1, 0x3, 14, 0);
            phyWrite(RX_STAT_STAT_CTL1, 0x1, 13, 1);
            phyWrite(RX_STAT_STAT_CTL1, 0x1, 10, 1);
            phyWrite(RX_STAT_STAT_CTL1, 0x1, 9, 0);
            phyWrite(RX_STAT_STAT_CTL1, 0x1, 6, 0);
            phyWrite(RX_STAT_STAT_CTL1, 0x1, 5, 0);
            phyWrite(RX_STAT_STAT_CTL1, 0x1, 4, 0);
            phyWrite(RX_STAT_STAT_CTL1, 0x1, 3, 1);
            phyWrite(RX_STAT_STAT_CTL1, 0x1, 2, 0);
            phyWrite(RX_STAT_STAT_CTL1, 0x1, 1, 0);
            phyWrite(RX_STAT_STAT_CTL1, 0x1, 0, 0);

            phyWrite(RX_STAT_CAL_COMP_CLK_CTL, 0x7, 3, 3);
            phyWrite(RX_STAT_CAL_COMP_CLK_CTL, 0x7, 0, 1);
        }

        /// <summary>
        /// Clears the DAC override and the two ANA_RX_SCOPE bits that PhyInit set, then writes back
        /// the whole FSM_FSM_OVRD_CTL value that PhyInit saved, so PhyInit must have run first.
        /// </summary>
        private void PhyDestroy()
        {
            Debug.WriteLine("PhyDestroy");
            phyWrite(ANA_RX_DAC_CTRL_OVRD, 1, 0, 0);
            phyWrite(ANA_RX_SCOPE, 0x01, 0x0C, 0);
            phyWrite(ANA_RX_SCOPE, 0x01, 0x00, 0);
            Writephy(FSM_FSM_OVRD_CTL, m_nPhyBackup);
        }

        /// <summary>
        /// Returns false if m_fStop is seen while waiting on a count, if Stage 1 never finds a
        /// setting whose ratio exceeds nLimit, or if the ratio at the end of Stage 4 is below
        /// nLimit; otherwise it fills the grid and returns true. Each measurement starts a count
        /// through bit 15 of RX_STAT_LD_VAL_1, polls RX_STAT_SMPL_CNT1 until its bit 15 is set,
        /// then divides the low 15 bits of RX_STAT_STAT_CNT_3 by the low 15 bits of
        /// RX_STAT_SMPL_CNT1.
        /// </summary>
        private bool PhyCollectData()
        {
            int i = 0, j = 0, k = 0, n = 0;
            uint value, valueTemp;
            double per = 0, pertemp = 0;

            int saved = 0;
            int dacStart = 0;
            int dacEnd = 0;
            int disper0;

            // A fresh 256 by 256 array each call, so cells never written stay 0; only rows 0 to 48
            // and even columns are filled.
            phyEyeMap = new double[256, 256];
            m_nCenter = 0;

            // UI updates go through Invoke when this runs off the UI thread; Invoke blocks until
            // the label has been updated.
            if (buttonCapture.InvokeRequired)
            {
                buttonCapture.Invoke((MethodInvoker)delegate {
                    if (m_xProgressMessage != null)
                    {
                        m_xProgressMessage.Text = "Stage 1";
                        m_xProgressMessage.Invalidate();
                    }
                });
            }
            else
            {
                if (m_xProgressMessage != null)
                {
                    m_xProgressMessage.Text = "Stage 1";
                    m_xProgressMessage.Invalidate();
                }
            }

            // Stage 1 tries ANA_RX_SCOPE settings 0, 4, up to 60 and, for each, every selector
            // value 0 to 7 and every data bit below dataWidth, stopping at the first measurement
            // above nLimit; the setting where that happens becomes saved.
            for (i = 0; i < 64; i += 4)
            {
                // Bit 12 is cleared while the 8-bit field at bit 4 and bit 3 are written and set
                // again afterwards; every setting change below uses the same three steps.
                phyWrite(ANA_RX_SCOPE, 0x01, 0x0C, 0);

                //set dac to i
                phyWrite(ANA_RX_SCOPE, 0xFF, 0x04, (uint)i % 64);
                phyWrite(ANA_RX_SCOPE, 1, 3, 1);
                phyWrite(ANA_RX_SCOPE, 0x01, 0x0C, 1);

                for (j = 0; j < 8; j++)
                { //read all lanes
                    //select lanes just want to read
                    phyWrite(RX_STAT_STAT_CTL1, 0x3, 11, (uint)j % 4);
                    // j % 4 fills the 2-bit field and j / 4 is 0 for 0 to 3 and 1 for 4 to 7, e.g.
                    // j = 6 writes 2 at bit 11 and 1 in RX_STAT_STAT_CTL2.
                    phyWrite(RX_STAT_STAT_CTL2, 1, 0, (uint)(j / 4));

                    for (k = 0; k < dataWidth; k++)
                    {
                        // Data bits 0 to 15 go to RX_STAT_DATA_MSK one bit at a time; bits 16 to
                        // 19 go to the 4-bit field at bit 10 of RX_STAT_MATCH_CTL0 with the mask
                        // cleared, e.g. k = 17 writes 0x2 there.
                        if (k <= 15)
                        {
                            phyWrite(RX_STAT_DATA_MSK, 0xffff, 0, (uint)1 << k);
                            phyWrite(RX_STAT_MATCH_CTL0, 0xf, 0xa, 0);
                        }
                        else
                        {
                            phyWrite(RX_STAT_DATA_MSK, 0xffff, 0, 0);
                            phyWrite(RX_STAT_MATCH_CTL0, 0xf, 0xa, (uint)1 << (k - 16));
                        }

                        phyWrite(RX_STAT_LD_VAL_1, 1, 0xf, 1);
                        do
                        {
                            // m_fStop is checked on every poll, so a stop request ends the capture
                            // while a count is pending.
                            if (m_fStop) return false;
                            valueTemp = phyRead(RX_STAT_SMPL_CNT1, 0xFFFF, 0);
                        }
                        while ((valueTemp & 0x8000) == 0);
                        value = phyRead(RX_STAT_STAT_CNT_3, 0x7FFF, 0);
                        valueTemp = valueTemp & 0x7fff;
                        per = value;
                        // The ratio is computed as a double, so a sample count of 0 gives infinity
                        // or NaN rather than an exception.
                        per = per / valueTemp;

                        if (per > pertemp)
                        {
                            pertemp = per;
                        }

                        // n doubles as the found flag: 1 breaks out of the bit, selector and
                        // setting loops in turn.
                        if (per > nLimit)
                        {
                            n = 1;
                            break;
                        }
                    }//datapath

                    if (n == 1)
                    {
                        break;
                    }
                }//lanes

                if (n == 1)
                {
                    saved = i;
                    break;
                }
            }//dac

            // No setting exceeded nLimit, so there is nothing to center on.
            if (n == 0) return false;
            if (buttonCapture.InvokeRequired)
            {
                buttonCapture.Invoke((MethodInvoker)delegate {
                    if (m_xProgressMessage != null)
                    {
                        m_xProgressMessage.Text = "Stage 2";
                        m_xProgressMessage.Invalidate();
                    }
                });
            }
            else
            {
                if (m_xProgressMessage != null)
                {
                    m_xProgressMessage.Text = "Stage 2";
                    m_xProgressMessage.Invalidate();
                }
            }
            Debug.WriteLine("PhyCollectData  2");

            // Stage 2 keeps the selector and data bit that crossed the limit and steps the setting
            // down from saved by 4, at most 8 steps, until the ratio falls below nLimit.
            n = 1;
            for (j = saved; j >= saved - 32; j -= 4)
            {
                phyWrite(ANA_RX_SCOPE, 0x01, 0x0C, 0);

                // The cast comes before %; in the default unchecked context a negative j wraps, so
                // j = -4 writes 60.
                phyWrite(ANA_RX_SCOPE, 0xFF, 0x04, (uint)j % 64);
                phyWrite(ANA_RX_SCOPE, 1, 3, 1);
                phyWrite(ANA_RX_SCOPE, 0x01, 0x0C, 1);

                phyWrite(RX_STAT_LD_VAL_1, 1, 0xf, 1);
                do
                {
                    if (m_fStop) return false;
                    valueTemp = phyRead(RX_STAT_SMPL_CNT1, 0xFFFF, 0);
                }
                while ((valueTemp & 0x8000) == 0);
                value = phyRead(RX_STAT_STAT_CNT_3, 0x7FFF, 0);
                valueTemp = valueTemp & 0x7fff;
                per = value;
                per = per / valueTemp;
                if (j < saved && per < nLimit)
                {
                    break;
                }
            }

            // When the loop runs out without breaking, j ends at saved - 36, which the next test
            // detects.
            dacStart = j;
            if (dacStart < saved - 32) n = 0;

            if (buttonCapture.InvokeRequired)
            {
                buttonCapture.Invoke((MethodInvoker)delegate {
                    if (m_xProgressMessage != null)
                    {
                        m_xProgressMessage.Text = "Stage 3";
                        m_xProgressMessage.Invalidate();
                    }
                });
            }
            else
            {
                if (m_xProgressMessage != null)
                {
                    m_xProgressMessage.Text = "Stage 3";
                    m_xProgressMessage.Invalidate();
                }
            }
            Debug.WriteLine("PhyCollectData  3");

            // Stage 3 continues upward from dacStart until the ratio drops below nLimit above
            // saved; dacStart is saved minus a multiple of 4, so running out leaves j exactly at
            // saved + 32.
            for (; j < saved + 32; j += 4)
            {
                phyWrite(ANA_RX_SCOPE, 0x01, 0x0C, 0);

                phyWrite(ANA_RX_SCOPE, 0xFF, 0x04, (uint)j % 64);
                phyWrite(ANA_RX_SCOPE, 1, 3, 1);
                phyWrite(ANA_RX_SCOPE, 0x01, 0x0C, 1);

                phyWrite(RX_STAT_LD_VAL_1, 1, 0xf, 1);
                do
                {
                    if (m_fStop) return false;
                    valueTemp = phyRead(RX_STAT_SMPL_CNT1, 0xFFFF, 0);
                }
                while ((valueTemp & 0x8000) == 0);
                value = phyRead(RX_STAT_STAT_CNT_3, 0x7FFF, 0);
                valueTemp = valueTemp & 0x7fff;
                per = value;
                per = per / valueTemp;
                if (j > saved && per < nLimit)
                {
                    break;
                }
            }

            dacEnd = j;
            if (dacEnd == saved + 32) n = 0;

            // Centers saved between the two edges only when both were found, e.g. saved 20,
            // dacStart 12, dacEnd 32 gives 22, which need not be a multiple of 4.
            if (n == 1) saved = (dacStart + dacEnd) / 2;

            if (buttonCapture.InvokeRequired)
            {
                buttonCapture.Invoke((MethodInvoker)delegate {
                    if (m_xProgressMessage != null)
                    {
                        m_xProgressMessage.Text = "Stage 4";
                        m_xProgressMessage.Invalidate();
                    }
                });
            }
            else
            {
                if (m_xProgressMessage != null)
                {
                    m_xProgressMessage.Text = "Stage 4";
                    m_xProgressMessage.Invalidate();
                }
            }
            Debug.WriteLine("PhyCollectData  4");

            // Stage 4 re-measures from dacEnd down to saved; only the last ratio, taken at the
            // lowest step not below saved, stays in per for the check after the loop.
            for (j = dacEnd; j >= saved; j -= 4)
            {
                phyWrite(ANA_RX_SCOPE, 0x01, 0x0C, 0);

                phyWrite(ANA_RX_SCOPE, 0xFF, 0x04, (uint)j % 64);
                phyWrite(ANA_RX_SCOPE, 1, 3, 1);
                phyWrite(ANA_RX_SCOPE, 0x01, 0x0C, 1);

                phyWrite(RX_STAT_LD_VAL_1, 1, 0xf, 1);
                do
                {
                    if (m_fStop) return false;
                    valueTemp = phyRead(RX_STAT_SMPL_CNT1, 0xFFFF, 0);
                }
                while ((valueTemp & 0x8000) == 0);
                value = phyRead(RX_STAT_STAT_CNT_3, 0x7FFF, 0);
                valueTemp = valueTemp & 0x7fff;
                per = value;

                per = per / valueTemp;
            }

            // C# % keeps the sign of the left side, so a negative saved stays negative, e.g. -2 %
            // 64 is -2.
            saved = saved % 64;
            if (per < nLimit)
            {
                return false;
            }

            if (buttonCapture.InvokeRequired)
            {
                buttonCapture.Invoke((MethodInvoker)delegate {
                    if (m_xProgressMessage != null)
                    {
                        m_xProgressMessage.Text = "Moving Data...";
                        m_xProgressMessage.Invalidate();
                    }

                    if (m_xProgressBar != null)
                    {
                        // Maximum 49 matches the 49 rows below, each adding 1.
                        m_xProgressBar.Minimum = 0;
                        m_xProgressBar.Maximum = 49;
                        m_xProgressBar.Value = 0;
                        m_xProgressBar.Visible = true;
                        m_xProgressBar.Invalidate();
                    }
                });
            }
            else
            {
                if (m_xProgressMessage != null)
                {
                    m_xProgressMessage.Text = "Moving Data...";
                    m_xProgressMessage.Invalidate();
                }

                if (m_xProgressBar != null)
                {
                    m_xProgressBar.Minimum = 0;
                    m_xProgressBar.Maximum = 49;
                    m_xProgressBar.Value = 0;
                    m_xProgressBar.Visible = true;
                    m_xProgressBar.Invalidate();
                }
            }
            Debug.WriteLine("PhyCollectData  5");

            int XMAX = 6;
            int YMAX = 4;

            // The fixed values 6 and 4 go into the 5-bit fields at bits 0 and 5 of
            // RX_STAT_MATCH_CTL0 for the whole capture.
            disper0 = XMAX;
            phyWrite(RX_STAT_MATCH_CTL0, 0x1f, 0x00, (uint)disper0);
            Debug.WriteLine("PhyCollectData  6");
            phyWrite(RX_STAT_MATCH_CTL0, 0x1f, 0x05, (uint)YMAX);

            // The row index is m_nCenter + n. m_nCenter takes -n from the first n, so the rows run
            // from 0 to 48 wherever saved lies.
            for (n = saved - 32; n <= saved + 16; n++)
            {
                if (buttonCapture.InvokeRequired)
                {
                    buttonCapture.Invoke((MethodInvoker)delegate {
                        if (m_xProgressBar != null)
                        {
                            m_xProgressBar.Value = m_xProgressBar.Value + 1;
                            m_xProgressBar.Invalidate();
                        }
                    });
                }
                else
                {
                    if (m_xProgressBar != null)
                    {
                        m_xProgressBar.Value = m_xProgressBar.Value + 1;
                        m_xProgressBar.Invalidate();
                    }
                }

                phyWrite(ANA_RX_SCOPE, 0x01, 0x0C, 0);

                // Rows step the setting by 1, not by 4 as in the search stages.
                phyWrite(ANA_RX_SCOPE, 0xFF, 0x04, (uint)n % 64);
                phyWrite(ANA_RX_SCOPE, 1, 3, 1);
                phyWrite(ANA_RX_SCOPE, 0x01, 0x0C, 1);

                if (n == saved - 32) m_nCenter = (-n); 

                int left = 0;
                // Columns step ANA_RX_DAC_CTRL by 2 from 0 to 254, 128 points per row, stored at
                // phyEyeMap[row, left], so odd columns stay 0.
                while (left < 256)
                {
                    // Writephy replaces the whole registers here, unlike the field writes in
                    // PhyInit; 0x83ff starts a count with the 0x3ff load value from PhyInit.
                    this.Writephy(ANA_RX_DAC_CTRL, (uint)(left));
                    this.Writephy(ANA_RX_ANA_CAL_DAC_CTRL_EN, 1);

                    this.Writephy(RX_STAT_LD_VAL_1, 0x83ff);
                    do
                    {
                        if (m_fStop) return false;
                        valueTemp = phyRead(RX_STAT_SMPL_CNT1, 0xFFFF, 0);
                    }
                    while ((valueTemp & 0x8000) == 0);
                    value = phyRead(RX_STAT_STAT_CNT_3, 0x7FFF, 0);
                    valueTemp = valueTemp & 0x7fff;
                    per = value;
                    per = per / valueTemp;
                    phyEyeMap[m_nCenter+n, left] = per;

                    left += 2;
                }
            }

            if (buttonCapture.InvokeRequired)
            {
                buttonCapture.Invoke((MethodInvoker)delegate {
                    if (m_xProgressMessage != null)
                    {
                        m_xProgressMessage.Text = "Done";
                        m_xProgressMessage.Invalidate();
                    }

                    if (m_xProgressBar != null)
                    {
                        m_xProgressBar.Visible = false;
                        m_xProgressBar.Invalidate();
                    }
                });
            }
            else
            {
                if (m_xProgressMessage != null)
                {
                    m_xProgressMessage.Text = "Done";
                    m_xProgressMessage.Invalidate();
                }

                if (m_xProgressBar != null)
                {
                    m_xProgressBar.Visible = false;
                    m_xProgressBar.Invalidate();
                }
            }
            Debug.WriteLine("PhyCollectData  12");

            // PhyEyeRaw.txt is created or overwritten in the current working directory, with one
            // row,column,value line per cell, 49 times 128 lines.
            StreamWriter sw = new StreamWriter(".\\PhyEyeRaw.txt");
            for (int i0 = 0; i0 < 49; i0++)
            {
                for (int j0 = 0; j0 < 128; j0++)
                {
                    // Takes only the even columns, the ones the capture filled, so m_PhyData has
                    // to be at least 49 by 128.
                    m_PhyData[i0, j0] = this.phyEyeMap[i0, j0 * 2];

                    double d1 = m_PhyData[i0, j0];
                    // Scales the distance of the ratio from 0.5 to a whole number and subtracts 1,
                    // clamped at 0: ratio 0.5 gives 0, 0.1 gives 39, 0 or 1 gives 49. Math.Round
                    // rounds halves to even by default, so 0.125 gives 38 before the subtraction
                    // and 37 after.
                    d1 = Math.Abs(d1 - 0.5);
                    d1 *= 100;
                    d1 = Math.Round(d1,0);
                    d1--;
                    if(d1<0) d1 = 0;

                    sw.WriteLine(i0.ToString() + "," + j0.ToString()+ "," + d1.ToString() );
                    sw.Flush();

                    m_PhyData[i0, j0] = d1;

                }
            }
            sw.Close();

            // determine which dac was best.
            int dMin = 128;
            int dTemp = 0;
            for (int i0 = 0; i0 < 49; i0++)
            {
                dTemp = 0;
                for (int j0 = 0; j0 < 128; j0++)
                {
                    if (m_PhyData[i0, j0] < 10) dTemp++;
                }
                if (dTemp < dMin)
                {
                    dMin = dTemp;
                    m_nEyeStart = i0;
                }
            }
 
            // With m_nEyeStart at 0, chart_PostPaint draws grid row i in column i without
            // rotation.
            m_nEyeStart = 0;
            return true;
        }

        /// <summary>
        /// Fixes the axes to the grid size, X 0 to 50 and Y 0 to 128, blanks the tick labels with a
        /// format of a single space, and replaces all series with one black line of 51 points at y
        /// = 64, across the middle of the Y range.
        /// </summary>
        public void InitialChart()
        {
            chart.ChartAreas[0].AxisX.Minimum = 0;
            chart.ChartAreas[0].AxisX.Maximum = 50;
            chart.ChartAreas[0].AxisX.Interval = 5;

            chart.ChartAreas[0].AxisX.MajorGrid.Enabled = false;
            chart.ChartAreas[0].AxisX.LabelStyle.Angle = 45;
            chart.ChartAreas[0].AxisX.LabelStyle.Format = " ";

            chart.ChartAreas[0].AxisY.Maximum = 128;
            chart.ChartAreas[0].AxisY.Minimum = 0;
            chart.ChartAreas[0].AxisY.Interval = 32;

            chart.ChartAreas[0].AxisY.LabelStyle.Format = " ";
            chart.ChartAreas[0].AxisY.IsStartedFromZero = false;
            chart.ChartAreas[0].AxisY.MajorGrid.Enabled = false;

            chart.Series.Clear();
            System.Windows.Forms.DataVisualization.Charting.Series series = new System.Windows.Forms.DataVisualization.Charting.Series("series0");
            series.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.Auto;
            series.Color = Color.Black;
            chart.Series.Add(series);
            for (int i = 0; i <= 50; i++)
            {
                series.Points.AddXY(i, 64);
            }
        }

        /// <summary>
        /// Paints m_PhyData over the plot area: the axis ranges are turned into pixels, the width
        /// is split into 49 columns, one per grid row, and the height into 128 cells. Screen Y
        /// grows downward, so the axis minimum gives the larger pixel value and cell j = 0 is drawn
        /// at the top.
        /// </summary>
        private void chart_PostPaint(object sender, ChartPaintEventArgs e)
        {
            ChartArea CA = chart.ChartAreas[0];
            float pixelStartX = (float)CA.AxisX.ValueToPixelPosition(chart.ChartAreas[0].AxisX.Minimum);
            float pixelEndX = (float)CA.AxisX.ValueToPixelPosition(chart.ChartAreas[0].AxisX.Maximum);
            float pixelStartY = (float)CA.AxisY.ValueToPixelPosition(chart.ChartAreas[0].AxisY.Minimum);
            float pixelEndY = (float)CA.AxisY.ValueToPixelPosition(chart.ChartAreas[0].AxisY.Maximum);
            float width = (pixelEndX - pixelStartX) / 49;
            float height = (pixelStartY - pixelEndY) / 128;

            double pix;
            for (int i = 0; i < 49; i++)
            {
                for (int j = 0; j < 128; j++)
                {
                    // (i + m_nEyeStart) % 49 rotates which grid row appears in the first column.
                    pix = m_PhyData[(i + m_nEyeStart) % 49, j];
                    // Values under 6 are drawn as 0 and values over 50 as 50, so ValueToColor
                    // receives 0 or 6 to 50; a NaN cell fails every comparison and is left
                    // unpainted.
                    if (pix < 6) pix = 0;
                    if (pix > 50) pix = 50;
                    // A new brush is made for each cell and released by using.
                    if (pix >= 0) using (SolidBrush brush = new SolidBrush(ValueToColor(pix)))
                        e.ChartGraphics.Graphics.FillRectangle(brush, pixelStartX + i * width, pixelEndY + j * height, width, height);
                }
            }



        }

        private void chart_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the right button opens the context menu, at the click position.
            if (e.Button == MouseButtons.Right)
            {
                this.contextMenuStrip.Show(this, new Point(e.X, e.Y));
            }

        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // Saves the chart as JPEG under the chosen name; nothing is written if the dialog is
            // cancelled.
            SaveFileDialog sd = new SaveFileDialog();
            sd.FileName = "Eye.jpg";
            if (sd.ShowDialog() == DialogResult.OK)
            {
                this.chart.SaveImage(sd.FileName, ChartImageFormat.Jpeg);
            }

        }
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose; a finalizer call
            // passes false and skips them.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
