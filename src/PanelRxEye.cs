/*
 * Captures a receiver eye measurement for a chosen port and lane on a background thread and draws
 * it in a chart. The hosting form supplies the PCI or I2C hardware object, picks which one is
 * active through SelectInterface, and hands over a status-bar progress bar and message label. The
 * Capture button starts ButtonThreadProc, which repeats PhyInit, PhyCollectData and PhyDestroy
 * until collection succeeds, then marshals the status text, chart refresh and control re-enabling
 * back to the UI thread. The combo boxes and the limit text box write straight into fields the
 * capture uses, and they stay disabled while a capture thread is alive. A second click sets
 * m_fStop, which ButtonThreadProc checks after its retry loop and clears when it finishes.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using TotalPhase;

namespace PCIBuddy
{
    //
    // User Control-Panel
    //
    public partial class PanelRxEye : UserControl
    {
        /// <summary>
        /// Host-supplied status controls; either may stay null, so every use in ButtonThreadProc
        /// checks for null first.
        /// </summary>
        private ToolStripProgressBar m_xProgressBar;
        private ToolStripStatusLabel m_xProgressMessage;
        /// <summary>
        /// Allocated once in the constructor as 49 rows by 128 columns.
        /// </summary>
        private double[,] m_PhyData;
        /// <summary>
        /// Ten brushes: indices 0 to 8 step from pure red through orange and olive to pure green,
        /// and index 9 is black.
        /// </summary>
        private Brush[] m_brush;
        /// <summary>
        /// 1000 by 100 pixel bitmap painted with a black, yellow and red gradient in the
        /// constructor; ValueToColor samples it.
        /// </summary>
        private Bitmap m_bmpGradient;
        private AutoResetEvent m_xEvent;

        // Common Variables:
        private PscPci m_xPCI = null;
        private AakI2C m_xI2C = null;
        private int m_nSelect = 0;
        private int m_nLoad = 0;
        /// <summary>
        /// Tile selector taken in SelectInterface; tile1_en is true whenever it is nonzero.
        /// </summary>
        private int m_nTile = 0;
        private uint pkgsel = 0;
        private uint portcfg = 0;
        private uint ulValue = 0;
        private bool tile1_en = false;
        private bool lane00_en = false;
        private bool lane01_en = false;
        private bool lane02_en = false;
        private bool lane03_en = false;
        private bool lane04_en = false;
        private bool lane05_en = false;
        private bool lane06_en = false;
        private bool lane07_en = false;
        private bool lane08_en = false;
        private bool lane09_en = false;
        private bool lane10_en = false;
        private bool lane11_en = false;
        private bool lane12_en = false;
        private bool lane13_en = false;
        private bool lane14_en = false;
        private bool lane15_en = false;
        /// <summary>
        /// Port and lane are combo box indices, so each is in the range 0 to 3.
        /// </summary>
        private int m_nPortNumber = 0;
        private int m_nLaneNumber = 0;
        private int m_nLaneSelect = 0;
        private uint phyDataOffset = 0x05C4;
        private uint phyReadEnable = 0x100;
        private uint phyWriteEnable = 0x1;
        private uint phyReadyBit = 0x10000;

        // Page Specifics Variables:
        private bool m_fStop = false;
        /// <summary>
        /// Capture worker; a new one is started only when this is null or the previous thread has
        /// ended, so captures never overlap.
        /// </summary>
        private Thread m_threadButton = null;
        private uint m_nPhyBackup = 0;
        /// <summary>
        /// scope_sel matches the scope combo index (0 to 2), while scope_dac_range is that combo's
        /// index plus one (1 to 3); the defaults 1 and 2 select "1" and "high".
        /// </summary>
        private uint correction_dac = 30;
        private uint scope_sel = 0x01;
        private uint scope_dac_range = 0x02;
        private int dataWidth = 16;
        /// <summary>
        /// Default limit 0.5 appears in the text box as "0.50" and changes only when the typed text
        /// parses.
        /// </summary>
        private double nLimit = 0.5;
        private double[,] phyEyeMap = null;
        private int m_nCenter = 0;
        private int m_nEyeStart = 0;

        private const uint ANA_RX_DAC_CTRL_OVRD = 0x10AE;
        private const uint ANA_RX_DAC_CTRL_SEL = 0x10AF;
        private const uint ANA_RX_DAC_CTRL = 0x10AD;
        private const uint ANA_RX_ANA_CAL_DAC_CTRL_EN = 0x10B6;
        private const uint ANA_RX_SCOPE = 0x10B2;

        //
        // Bit mask data structure for Image Offset
        //
        private const uint RX_STAT_LD_VAL_1 = 0x1080;
        private const uint RX_STAT_DATA_MSK = 0x1081;
        private const uint RX_STAT_MATCH_CTL0 = 0x1082;
        private const uint RX_STAT_MATCH_CTL1 = 0x1083;
        private const uint RX_STAT_MATCH_CTL2 = 0x108F;
        private const uint RX_STAT_MATCH_CTL3 = 0x1090;
        private const uint RX_STAT_MATCH_CTL4 = 0x1091;
        private const uint RX_STAT_MATCH_CTL5 = 0x1092;
        private const uint RX_STAT_STAT_CTL0 = 0x1084;
        private const uint RX_STAT_STAT_CTL1 = 0x1085;
        private const uint RX_STAT_STAT_CTL2 = 0x1093;
        private const uint RX_STAT_STAT_CNT_3 = 0x108A;
        private const uint RX_STAT_CAL_COMP_CLK_CTL = 0x108E;
        private const uint RX_STAT_SMPL_CNT1 = 0x1086;
        private const uint FSM_FSM_OVRD_CTL = 0x3020;

        // Controls:
        private System.Windows.Forms.DataVisualization.Charting.Chart chart;
        private Label label1;
        private Label label2;
        private ComboBox comboBoxPort;
        private ComboBox comboBoxLane;
        private Button buttonCapture;
        private ContextMenuStrip contextMenuStrip;
        private ComboBox comboBox_scope_sel;
        private ComboBox comboBox_scope_dac_sel;
        private TextBox textBox_limit;
        private Label label3;
        private Label label4;
        private Label label5;
        private Button buttonSave;
        private IContainer components = null;

        /// <summary>
        /// The constructor builds the colour resources, fills each combo box and selects entries
        /// derived from the field defaults so the controls and fields start out in agreement.
        /// </summary>
        public PanelRxEye()
        {
            InitializeComponent();

            m_PhyData = new double[49, 128];
            m_brush = new Brush[10];
            m_brush[9] = Brushes.Black;
            m_brush[0] = new SolidBrush(Color.FromArgb(255, 0, 0));
            m_brush[1] = new SolidBrush(Color.FromArgb(255, 63, 0));
            m_brush[2] = new SolidBrush(Color.FromArgb(255, 127, 0));
            m_brush[3] = new SolidBrush(Color.FromArgb(191, 127, 0));
            m_brush[4] = new SolidBrush(Color.FromArgb(127, 127, 0));
            m_brush[5] = new SolidBrush(Color.FromArgb(127, 191, 0));
            m_brush[6] = new SolidBrush(Color.FromArgb(63, 191, 0));
            m_brush[7] = new SolidBrush(Color.FromArgb(63, 255, 0));
            m_brush[8] = new SolidBrush(Color.FromArgb(0, 255, 0));
            m_bmpGradient = new Bitmap(1000, 100);
            // The interpolation blend overrides the brush's red and yellow end colours, giving
            // black at 0, yellow at the midpoint and red at the end.
            LinearGradientBrush br = new LinearGradientBrush(new RectangleF(0, 0, 100, 50), Color.Red, Color.Yellow, 20f);
            ColorBlend blend = new ColorBlend(3);
            blend.Colors = new Color[] { Color.Black, Color.Yellow, Color.Red };
            blend.Positions = new float[] { 0.0f, .5f, 1.0f };
            br.InterpolationColors = blend;
            Graphics gb = Graphics.FromImage(m_bmpGradient);
            gb.FillRectangle(br, new RectangleF(0, 0, m_bmpGradient.Width, m_bmpGradient.Height));
            // The bitmap keeps the painted pixels, so the Graphics and the brush can be released
            // straight away.
            gb.Dispose();
            br.Dispose();

            // Init comboBoxPort
            comboBoxPort.Items.Clear();
            comboBoxPort.Items.Add("0");
            comboBoxPort.Items.Add("1");
            comboBoxPort.Items.Add("2");
            comboBoxPort.Items.Add("3");
            comboBoxPort.SelectedIndex = 0;
            comboBoxLane.Items.Clear();
            comboBoxLane.Items.Add("0");
            comboBoxLane.Items.Add("1");
            comboBoxLane.Items.Add("2");
            comboBoxLane.Items.Add("3");
            comboBoxLane.SelectedIndex = 0;
            textBox_limit.Text = nLimit.ToString("F2");
            
            comboBox_scope_sel.Items.Clear();
            comboBox_scope_sel.Items.Add("0");
            comboBox_scope_sel.Items.Add("1");
            comboBox_scope_sel.Items.Add("2");
            comboBox_scope_sel.SelectedIndex = (int) scope_sel;

            comboBox_scope_dac_sel.Items.Clear();
            comboBox_scope_dac_sel.Items.Add("low");
            comboBox_scope_dac_sel.Items.Add("medium");
            comboBox_scope_dac_sel.Items.Add("high");
            // The DAC range is stored one higher than the index, so the default 2 selects index 1.
            comboBox_scope_dac_sel.SelectedIndex = (int) scope_dac_range - 1;

            // Created unsignalled.
            m_xEvent = new AutoResetEvent(false);
        }

        /// <summary>
        /// Setting a value that is not a PscPci throws InvalidCastException; null is accepted and
        /// just clears the interface.
        /// </summary>
        public Object HardwareInterface
        {
            get { return m_xPCI; }
            set { m_xPCI = (PscPci)value; }
        }

        public Object SerialInterface
        {
            get { return m_xI2C; }
            set { m_xI2C = (AakI2C)value; }
        }

        /// <summary>
        /// Value 1 selects the FPGA platform; the first time it is set, all controls move down and
        /// the chart grows by 115 pixels, and m_nLoad latches so later sets do not move them again.
        /// Each set also reloads the tile from whichever interface object matches, keeping the
        /// previous tile if that object is null.
        /// </summary>
        public int SelectInterface
        {
            get { return m_nSelect; }
            set {
                m_nSelect = value;
                if ((m_nLoad == 0) && (m_nSelect == 1))
                {   // FPGA platform
                    this.chart.Size += new System.Drawing.Size(0, 115);
                    this.label1.Location += new System.Drawing.Size(0, 115);
                    this.label2.Location += new System.Drawing.Size(0, 115);
                    this.label3.Location += new System.Drawing.Size(0, 115);
                    this.label4.Location += new System.Drawing.Size(0, 115);
                    this.label5.Location += new System.Drawing.Size(0, 115);
                    this.comboBoxPort.Location += new System.Drawing.Size(0, 115);
                    this.comboBoxLane.Location += new System.Drawing.Size(0, 115);
                    this.comboBox_scope_sel.Location += new System.Drawing.Size(0, 115);
                    this.comboBox_scope_dac_sel.Location += new System.Drawing.Size(0, 115);
                    this.textBox_limit.Location += new System.Drawing.Size(0, 115);
                    this.buttonCapture.Location += new System.Drawing.Size(0, 115);
                    this.buttonSave.Location += new System.Drawing.Size(0, 115);
                    m_nLoad = 1;
                }
                if ((m_nSelect == 0) && (m_xPCI != null))
                {
                    // Keeps only the upper nibble of the port number, e.g. 0x12 & 0xF0 = 0x10,
                    // which turns tile1_en on; 0x03 gives 0 and turns it off.
                    m_nTile = m_xPCI.PortNumber & 0xF0;
                }
                if ((m_nSelect == 1) && (m_xI2C != null))
                {
                    m_nTile = m_xI2C.Tile_Number;
                }
                if (m_nTile > 0)
                    tile1_en = true;
                else
                    tile1_en = false;
            }
        }

        /// <summary>
        /// Both setters cast, so passing a control of another type throws InvalidCastException.
        /// </summary>
        public Object SetProgressBar
        {
            get { return m_xProgressBar; }
            set { m_xProgressBar = (ToolStripProgressBar)value; }
        }

        public Object SetProgressMessage
        {
            get { return m_xProgressMessage; }
            set { m_xProgressMessage = (ToolStripStatusLabel)value; }
        }
        
        /// <summary>
        /// Reads row 10 of the gradient bitmap; Convert.ToInt32 rounds half to even (12.5 becomes
        /// pixel 12), and values outside 0 to 999 make GetPixel throw.
        /// </summary>
        private Color ValueToColor(double value)
        {
            return m_bmpGradient.GetPixel(Convert.ToInt32(value), 10);
        }

        private void PanelRxEye_Load(object sender, EventArgs e)
        {

        }

        private void ButtonThreadProc()
        {
            bool fDone = false;
            int nRetry = 6;

            if (m_xI2C != null)
            {   // This will solve the i2c resource problem (ex. Error Code: -40)
                // The old handle is closed and a new one opened on Aardvark port 0, and whatever
                // aa_open returns becomes the interface handle.
                AardvarkApi.aa_close(m_xI2C.handle);
                m_xI2C.handle = AardvarkApi.aa_open(0);
            }
            // Up to six attempts; if PhyCollectData keeps returning false, nRetry runs 6, 5, ... 1
            // and the loop ends after the sixth attempt, when it reaches 0.
            do
            {
                PhyInit();
                fDone = PhyCollectData();
                PhyDestroy();
                nRetry--;
            } while ((fDone == false) && (nRetry > 0));

            // A stop request takes priority: the status reads "Stop" and the chart is not redrawn,
            // even if the data was collected.
            if (m_fStop == true)
            {      
                // This runs on the worker thread, so the Invoke branch is the normal path; Invoke
                // blocks until the UI thread has applied the change.
                if (buttonCapture.InvokeRequired)
                {
                    buttonCapture.Invoke(new MethodInvoker(delegate {
                        if (m_xProgressMessage != null)
                        {
                            m_xProgressMessage.Text = "Stop";
                            m_xProgressMessage.Invalidate();
                        }
                        if (m_xProgressBar != null)
                        {
                            m_xProgressBar.Visible = false;
                            m_xProgressBar.Invalidate();
                        }
                    }));            
                }
                else
                {
                    if (m_xProgressMessage != null)
                    {
                        m_xProgressMessage.Text = "Stop";
                        m_xProgressMessage.Invalidate();
                    }
                    if (m_xProgressBar != null)
                    {
                        m_xProgressBar.Visible = false;
                        m_xProgressBar.Invalidate();
                    }
                }
            }
            else
            {
                // After all retries fail, the status reads "Fail" and the progress bar is hidden.
                if (fDone == false)
                {
                    if (buttonCapture.InvokeRequired)
                    {
                        buttonCapture.Invoke(new MethodInvoker(delegate {
                            if (m_xProgressMessage != null)
                            {
                                m_xProgressMessage.Text = "Fail";
                                m_xProgressMessage.Invalidate();
                            }
                            if (m_xProgressBar != null)
                            {
                                m_xProgressBar.Visible = false;
                                m_xProgressBar.Invalidate();
                            }
                        }));
                    }
                    else
                    {
                        if (m_xProgressMessage != null)
                        {
                            m_xProgressMessage.Text = "Fail";
                            m_xProgressMessage.Invalidate();
                        }
                        if (m_xProgressBar != null)
                        {
                            m_xProgressBar.Visible = false;
                            m_xProgressBar.Invalidate();
                        }
                    }
                }
                                     
                // On success the chart is rebuilt through InitialChart on the UI thread; the
                // status message and progress bar are left for other code to update.
                if (fDone == true)
                {
                    if (chart.InvokeRequired)
                    {
                        chart.Invoke(new MethodInvoker(delegate {
                            InitialChart();
                            chart.Invalidate();
                        }));
                    }
                    else
                    {
                        InitialChart();
                        chart.Invalidate();
                    }
                 }
            }

            // Runs for every outcome, putting back the button caption and the controls that
            // buttonCapture_Click disabled.
            if (buttonCapture.InvokeRequired)
            {
                buttonCapture.Invoke(new MethodInvoker(delegate {
                    buttonCapture.Text = "Capture";
                    comboBoxPort.Enabled = true;
                    comboBoxLane.Enabled = true;
                    comboBox_scope_sel.Enabled = true;
                    comboBox_scope_dac_sel.Enabled = true;
                    textBox_limit.Enabled = true;
                    buttonSave.Enabled = true;
                }));
            }
            else
            {
                buttonCapture.Text = "Capture";
                comboBoxPort.Enabled = true;
                comboBoxLane.Enabled = true;
                comboBox_scope_sel.Enabled = true;
                comboBox_scope_dac_sel.Enabled = true;
                textBox_limit.Enabled = true;
                buttonSave.Enabled = true;
            }

            // Cleared last so that a Stop click during this run does not cancel the next capture.
            m_fStop = false;
        }

        private void buttonCapture_Click(object sender, EventArgs e)
        {
            // A click while a capture runs asks it to stop; ButtonThreadProc restores the controls.
            if ((m_threadButton == null) || (!m_threadButton.IsAlive))
            {
                buttonCapture.Text = "Stop";
                comboBoxPort.Enabled = false;
                comboBoxLane.Enabled = false;
                comboBox_scope_sel.Enabled = false;
                comboBox_scope_dac_sel.Enabled = false;
                textBox_limit.Enabled = false;
                buttonSave.Enabled = false;

                // The settings controls are disabled before the thread starts, so port, lane,
                // scope and limit stay fixed for the whole capture.
                m_threadButton = new Thread(new ThreadStart(ButtonThreadProc));
                m_threadButton.Start();
            }
            else
            {
                m_fStop = true;
            }
        }

        private void comboBoxPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The items are "0" to "3" in order, so the index is the port number itself.
            m_nPortNumber = comboBoxPort.SelectedIndex;
        }

        private void comboBoxLane_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same mapping as the port box: index equals lane number.
            m_nLaneNumber = comboBoxLane.SelectedIndex;
        }

        private void comboBox_scope_sel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 to 2 is stored unchanged.
            scope_sel = (uint)comboBox_scope_sel.SelectedIndex;
        }

        private void comboBox_scope_dac_sel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stored one above the index: "low" (0) gives 1, "high" (2) gives 3.
            scope_dac_range = (uint)comboBox_scope_dac_sel.SelectedIndex + 1;
        }

        private void textBox_limit_TextChanged(object sender, EventArgs e)
        {
            double value;
            // TryParse uses the current culture; text that does not parse, including an empty box,
            // leaves the previous limit in place.
            if (double.TryParse(textBox_limit.Text, out value))
                nLimit = value;
        }
    }
}
