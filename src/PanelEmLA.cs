/*
 * Captures and displays 32-channel samples from a device reached through a PscI2C link. The Run
 * button starts ButtonThreadProc on a worker thread, which packs the settings dialog's values into
 * a "J" command, waits for a "++" reply, and polls "N" until the device reports not busy. It then
 * reads 4096 32-bit words in 16-word "K" blocks into m_data and has the UI thread rebuild the
 * chart. The worker, the UI thread and the stop request share m_fStop; Exit0 always sends "N 1"
 * and restores the buttons. InitialChart must run before UpdateChart, which only redraws once the
 * 32 series exist; mouse-wheel and zoom handlers move the window over m_data.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace PCIBuddy
{
    public partial class PanelEmLA : UserControl
    {
        /// <summary>
        /// Number of samples visible across the chart; the zoom items keep it between 16 and 512 in
        /// steps of 16.
        /// </summary>
        private int m_nChartWidth = 128;
        /// <summary>
        /// Guards m_ptMouse and m_fInChart while the mouse handlers set them.
        /// </summary>
        private object m_lockMousePos = new object();
        private bool m_fInChart = false;
        /// <summary>
        /// Index in m_data of the leftmost visible sample; the wheel handler keeps it within
        /// 0..LA_BUFFER_SIZE - m_nChartWidth, but zooming out does not re-clamp it.
        /// </summary>
        private int m_iStart = 0;
        /// <summary>
        /// Stays false until the worker's first pass reaches the chart drawing step, so the mouse
        /// cursors stay hidden over an empty chart.
        /// </summary>
        private bool m_fDataAvailable = false;
        /// <summary>
        /// One dialog instance for the control's lifetime, so values chosen in it carry over to
        /// every later Run.
        /// </summary>
        private EmLASettingcs m_frmSetting;
        private PscI2C m_xI2C = null;
        private int m_nSelect = 0;
        /// <summary>
        /// Last complete capture; it is replaced only after all 4096 words of a new capture have
        /// been read.
        /// </summary>
        private uint[] m_data;
        private System.Random rand = new System.Random();
        // stop requested
        private bool m_fStop = false;
        // for removing cross thread operation
        private Thread m_threadButton = null;


        // Buffer size of 4096 x 32bits
        private const int LA_BUFFER_SIZE = 4096;
        // chart display 128 bits
        public const int CHART_WIDTH = 128;
        // 32 channels
        private const int SIZE_OF_CH = 32;

        // mouse position
        private Point m_ptMouse;

        // to access parent's progress bar
        private ToolStripProgressBar m_xProgressBar;
        // to access parent's progress bar message
        private ToolStripStatusLabel m_xProgressMessage;

        /// <summary>
        /// The setter casts, so anything other than a PscI2C or null throws InvalidCastException.
        /// While it is null (no serial adapter), Run does nothing.
        /// </summary>
        public object SerialInterface
        {
            get { return m_xI2C; }
            set { m_xI2C = (PscI2C)value; }
        }

        public int SelectInterface
        {
            get { return m_nSelect; }
            set { m_nSelect = value; }
        }

        /// <summary>
        /// The setter casts, so only a ToolStripProgressBar or null is accepted; every use checks
        /// for null, so leaving it unset just skips progress updates.
        /// </summary>
        public object SetProgressBar
        {
            get { return m_xProgressBar; }
            set { m_xProgressBar = (ToolStripProgressBar)value; }
        }

        /// <summary>
        /// Same contract as SetProgressBar, for the status label that shows each capture stage.
        /// </summary>
        public object SetProgressMessage
        {
            get { return m_xProgressMessage; }
            set { m_xProgressMessage = (ToolStripStatusLabel)value; }
        }

        /// <summary>
        /// Starts with all 32 channel bits set and the channel panel disabled; the worker enables
        /// it after the first capture is drawn.
        /// </summary>
        public PanelEmLA()
        {
            InitializeComponent();

            m_frmSetting = new EmLASettingcs();
            panelCh32.VALUE = 0xFFFFFFFF;
            panelCh32.callbackEvent += eventPanelCh32;
            m_data = new uint[LA_BUFFER_SIZE];

            panelCh32.Enabled = false;
        }

        /// <summary>
        /// Redraws with the channel panel's current mask; before InitialChart has created the 32
        /// series, UpdateChart only resets the axes.
        /// </summary>
        public void eventPanelCh32()
        {
            UpdateChart();
        }
        /// <summary>
        /// Fills four random bytes and reinterprets them as one uint, so the result covers the
        /// whole 0..uint.MaxValue range.
        /// </summary>
        private uint Get32BitRandom()
        {
            byte[] buffer = new byte[4];

            rand.NextBytes(buffer);
            return BitConverter.ToUInt32(buffer, 0);
        }

        // creates command, send to device, check response, get data and update chart
        private void ButtonThreadProc()
        {
            uint dwOption1 = 0, dwOption2 = 0;
            string cmdStr = "";

            // Each UI update in this method appears twice, once marshalled through Invoke for the
            // worker thread and once direct for a caller already on the UI thread.
            if (buttonRun.InvokeRequired)
            {
                buttonRun.Invoke((MethodInvoker)delegate
                {
                    // Packs 24 bits, from the top: sample rate (bits 23-20), destination flag
                    // (19), sample rate (18-15), trigger counter (14-10), position (9-3), mode
                    // (2-0). Example: 2, destination 1, 3, counter 0, position 64, mode 1 give
                    // 0x200000+0x80000+0x18000+0x200+1 = 0x298201, sent as "298201".
                    dwOption1 = (uint)((m_frmSetting.Output_Setting_LA_Sample_Rate & 0x0F));
                    dwOption1 = (dwOption1 << 1);
                    if (m_frmSetting.Output_Setting_Output_Destination == 1)
                    {
                        dwOption1 = dwOption1 | 0x01;
                    }
                    dwOption1 = (dwOption1 << 4);
                    dwOption1 = dwOption1 | (uint)(m_frmSetting.Output_Setting_Sample_Rate & 0x0F);
                    dwOption1 = (dwOption1 << 5);
                    dwOption1 = dwOption1 | (uint)(m_frmSetting.Trigger_Condition_Counter & 0x1F);
                    dwOption1 = (dwOption1 << 7);
                    dwOption1 = dwOption1 | (uint)(m_frmSetting.Trigger_Condition_Position & 0x7F);
                    dwOption1 = (dwOption1 << 3);
                    dwOption1 = dwOption1 | (uint)(m_frmSetting.Trigger_Condition_Mode & 0x07);

                    // Output mode takes bits 10-6 and port bits 5-0; for example mode 3, port 5
                    // give (3 << 6) | 5 = 0xC5.
                    dwOption2 = (uint)(m_frmSetting.Output_Setting_Mode & 0x1F);
                    dwOption2 = dwOption2 << 6;
                    dwOption2 = dwOption2 | (uint)(m_frmSetting.Output_Setting_Port & 0x3F);

                    // The first trigger mode follows "J" with no space; the two option words are
                    // sent as uppercase hex without a prefix, and the line ends in CR LF.
                    cmdStr = "J" + m_frmSetting.Trigger_1_Mode + " " + m_frmSetting.Trigger_1_Mask + " " + m_frmSetting.Trigger_1_Pattern + " "
                            + m_frmSetting.Trigger_2_Mode + " " + m_frmSetting.Trigger_2_Mask + " " + m_frmSetting.Trigger_2_Pattern + " "
                            + dwOption1.ToString("X") + " " + dwOption2.ToString("X") + "\r\n";

                    if (m_xProgressMessage != null)
                    {
                        m_xProgressMessage.Text = "Sending Command...";
                        m_xProgressMessage.Invalidate();
                    }
                });
            }
            else
            {
                dwOption1 = (uint)((m_frmSetting.Output_Setting_LA_Sample_Rate & 0x0F));
                dwOption1 = (dwOption1 << 1);
                if (m_frmSetting.Output_Setting_Output_Destination == 1)
                {
                    dwOption1 = dwOption1 | 0x01;
                }
                dwOption1 = (dwOption1 << 4);
                dwOption1 = dwOption1 | (uint)(m_frmSetting.Output_Setting_Sample_Rate & 0x0F);
                dwOption1 = (dwOption1 << 5);
                dwOption1 = dwOption1 | (uint)(m_frmSetting.Trigger_Condition_Counter & 0x1F);
                dwOption1 = (dwOption1 << 7);
                dwOption1 = dwOption1 | (uint)(m_frmSetting.Trigger_Condition_Position & 0x7F);
                dwOption1 = (dwOption1 << 3);
                dwOption1 = dwOption1 | (uint)(m_frmSetting.Trigger_Condition_Mode & 0x07);

                dwOption2 = (uint)(m_frmSetting.Output_Setting_Mode & 0x1F);
                dwOption2 = dwOption2 << 6;
                dwOption2 = dwOption2 | (uint)(m_frmSetting.Output_Setting_Port & 0x3F);

                cmdStr = "J" + m_frmSetting.Trigger_1_Mode + " " + m_frmSetting.Trigger_1_Mask + " " + m_frmSetting.Trigger_1_Pattern + " "
                      + m_frmSetting.Trigger_2_Mode + " " + m_frmSetting.Trigger_2_Mask + " " + m_frmSetting.Trigger_2_Pattern + " "
                      + dwOption1.ToString("X") + " " + dwOption2.ToString("X") + "\r\n";

                if (m_xProgressMessage != null)
                {
                    m_xProgressMessage.Text = "Sending Command...";
                    m_xProgressMessage.Invalidate();
                }
            }

            // The command goes out before any reply is checked; the 5 ms pause comes before the
            // first poll of the receive count.
            m_xI2C.SendData(Encoding.ASCII.GetBytes(cmdStr));
            Thread.Sleep(5);

            if (buttonRun.InvokeRequired)
            {
                buttonRun.Invoke((MethodInvoker)delegate
                {
                    if (m_xProgressMessage != null)
                    {
                        m_xProgressMessage.Text = "Waiting Response...";
                        m_xProgressMessage.Invalidate();
                    }
                });
            }
            else
            {
                if (m_xProgressMessage != null)
                {
                    m_xProgressMessage.Text = "Waiting Response...";
                    m_xProgressMessage.Invalidate();
                }
            }

            // check response
            while (m_xI2C.RxDataAvailable() == 0)
            {
                Thread.Sleep(500);
                // The stop flag is checked every 500 ms while no reply has arrived, so a stop
                // takes effect within about half a second here.
                if (m_fStop)
                {
                    if (buttonRun.InvokeRequired)
                    {
                        buttonRun.Invoke((MethodInvoker)delegate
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
                        });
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
                    // Jumping to Exit0 still sends "N 1" and restores the buttons, so every way
                    // out of this method ends the capture on the device.
                    goto Exit0;
                }
            }

            byte[] buffer = null;
            int nRecv = m_xI2C.RecvData(out buffer);
            string responseString = Encoding.ASCII.GetString(buffer);
            // A reply without "++" skips waiting and reading, and control falls through to redraw
            // the chart from the data m_data already holds.
            int nIndex = responseString.IndexOf("++");
            // got response, waiting run
            if (nIndex >= 0)
            {
                // Repeats the "N" query until the device reports zero, sleeping 200 ms between
                // queries that report nonzero.
                while (true)
                {
                    // polling busy
                    m_xI2C.SendData(Encoding.ASCII.GetBytes("N\r\n"));
                    Thread.Sleep(5);
                    // check response
                    while (m_xI2C.RxDataAvailable() == 0)
                    {
                        Thread.Sleep(500);
                        if (m_fStop)
                            goto Exit0;
                    }
                    nRecv = m_xI2C.RecvData(out buffer);
                    responseString = Encoding.ASCII.GetString(buffer);
                    nIndex = responseString.IndexOf("++");
                    // Reads exactly 16 characters after "++" and parses them as a decimal number;
                    // 0 means the capture finished, anything else means keep polling.
                    if (nIndex >= 0 && Convert.ToUInt32(responseString.Substring(nIndex + 2, 16)) == 0)
                    {
                        // 0: not busy
                        break;
                    }

                    // 1: busy
                    Thread.Sleep(200);
                    // A stop during polling sends "N 1" here and waits for its reply, which
                    // decides between "Stop" and "Stop fail"; Exit0 then sends "N 1" again.
                    if (m_fStop)
                    {
                        m_xI2C.SendData(Encoding.ASCII.GetBytes("N 1\r\n"));
                        Thread.Sleep(5);
                        // check response
                        while (m_xI2C.RxDataAvailable() == 0)
                        {
                            // This wait has no stop check, so it ends only when the device
                            // replies.
                            Thread.Sleep(500);
                        }
                        nRecv = m_xI2C.RecvData(out buffer);
                        responseString = Encoding.ASCII.GetString(buffer);
                        nIndex = responseString.IndexOf("++");

                        // No "++" in the reply to "N 1" shows "Stop fail"; either way the progress
                        // bar is hidden.
                        if (nIndex < 0)
                        {
                            if (buttonRun.InvokeRequired)
                            {
                                buttonRun.Invoke((MethodInvoker)delegate
                                {
                                    if (m_xProgressMessage != null)
                                    {
                                        m_xProgressMessage.Text = "Stop fail";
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
                                    m_xProgressMessage.Text = "Stop fail";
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
                            if (buttonRun.InvokeRequired)
                            {
                                buttonRun.Invoke((MethodInvoker)delegate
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
                                });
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
                        goto Exit0;
                    }
                }

                // The bar's range is the word count, and each block moves it 16 further, so after
                // 256 blocks it reaches 4096 exactly.
                if (buttonRun.InvokeRequired)
                {
                    buttonRun.Invoke((MethodInvoker)delegate
                    {
                        if (m_xProgressMessage != null)
                        {
                            m_xProgressMessage.Text = "Moving Data...";
                            m_xProgressMessage.Invalidate();
                        }
                        if (m_xProgressBar != null)
                        {
                            m_xProgressBar.Minimum = 0;
                            m_xProgressBar.Maximum = LA_BUFFER_SIZE;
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
                        m_xProgressBar.Maximum = LA_BUFFER_SIZE;
                        m_xProgressBar.Value = 0;
                        m_xProgressBar.Visible = true;
                        m_xProgressBar.Invalidate();
                    }
                }

                // Words go into a local array first, so a stop partway through leaves m_data
                // holding the previous capture.
                uint[] data = new uint[LA_BUFFER_SIZE];

                // read memory data
                for (int i = 0; i < LA_BUFFER_SIZE; i += 16)
                {
                    // Requests 16 words starting at address i in hex, for example "K10 16" for i =
                    // 16 and "KFF0 16" for the last block at i = 4080.
                    m_xI2C.SendData(Encoding.ASCII.GetBytes("K" + i.ToString("X") + " 16\r\n"));
                    Thread.Sleep(200);
                    // The reply is read on until its line end, however late or in however many
                    // pieces it arrives; a read that gets nothing ends the wait.
                    nRecv = m_xI2C.RecvData(out buffer);
                    responseString = Encoding.ASCII.GetString(buffer, 0, nRecv);
                    while (nRecv > 0 && responseString.IndexOf('\n') < 0)
                    {
                        nRecv = m_xI2C.RecvData(out buffer);
                        responseString += Encoding.ASCII.GetString(buffer, 0, nRecv);
                    }
                    // Skips the reply's first two characters and splits the rest on single spaces;
                    // the first 16 fields must be hex words or Convert throws.
                    string[] words = responseString.Substring(2).Split(' ');
                    for (int j = 0; j < 16; ++j)
                    {
                        // store memory data
                        data[i + j] = Convert.ToUInt32(words[j], 16);
                    }
                    // Invoke blocks until the UI thread has run the delegate, so the captured i
                    // still holds this block's address when the bar is set.
                    if (buttonRun.InvokeRequired)
                    {
                        buttonRun.Invoke((MethodInvoker)delegate
                        {
                            if (m_xProgressBar != null)
                            {
                                m_xProgressBar.Value = i + 16;
                                m_xProgressBar.Invalidate();
                            }
                        });
                    }
                    else
                    {
                        if (m_xProgressBar != null)
                        {
                            m_xProgressBar.Value = i + 16;
                            m_xProgressBar.Invalidate();
                        }
                    }
                    // stop button pressed
                    if (m_fStop)
                    {
                        // Stop is checked after each completed block, so at most one more 16-word
                        // request runs after the button is pressed.
                        if (buttonRun.InvokeRequired)
                        {
                            buttonRun.Invoke((MethodInvoker)delegate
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
                            });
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
                        goto Exit0;
                    }
                }
                // Shows "Done" only when all 256 blocks were read without a stop.
                if (buttonRun.InvokeRequired)
                {
                    buttonRun.Invoke((MethodInvoker)delegate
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
                // The copy into m_data happens only here, after the whole buffer has arrived.
                for (int i = 0; i < LA_BUFFER_SIZE; ++i)
                    m_data[i] = data[i];
            }

            // Draw chart
            if (chart.InvokeRequired)
            {
                // InitialChart rebuilds the 32 series from sample 0 and UpdateChart then redraws
                // the window at m_iStart; both touch controls, so they run on the UI thread.
                chart.Invoke((MethodInvoker)delegate
                {
                    InitialChart();
                    UpdateChart();
                    panelCh32.Enabled = true;
                });
            }
            else
            {
                InitialChart();
                UpdateChart();
                panelCh32.Enabled = true;
            }

            // Reached both after a full read and after a first reply without "++", so mouse
            // cursors are enabled in either case.
            m_fDataAvailable = true;

        // Every path ends here: "N 1" is sent, the reply read, and the Run controls restored.
        Exit0:

            //  end of capture
            m_xI2C.SendData(Encoding.ASCII.GetBytes("N 1\r\n"));
            Thread.Sleep(5);
            // check response
            while (m_xI2C.RxDataAvailable() == 0)
            {
                // Polls every 100 ms with no stop check, so the worker stays here until the device
                // answers.
                Thread.Sleep(100);
            }
            nRecv = m_xI2C.RecvData(out buffer);
            responseString = Encoding.ASCII.GetString(buffer);
            nIndex = responseString.IndexOf("++");

            // Restores the same controls the stop click already restored, which covers runs that
            // end on their own.
            if (buttonRun.InvokeRequired)
            {
                buttonRun.Invoke((MethodInvoker)delegate
                {
                    buttonRun.Text = "Run";
                    buttonSetting.Enabled = true;
                    checkBoxFreeRun.Enabled = true;

                });
            }
            else
            {
                buttonRun.Text = "Run";
                buttonSetting.Enabled = true;
                checkBoxFreeRun.Enabled = true;
            }

            // Cleared last, so buttonRun_Click refuses a new run until this worker has finished
            // its exit handshake.
            m_fStop = false;
        }

        private void buttonRun_Click(object sender, EventArgs e)
        {
            // Without a serial interface the button does nothing.
            if (m_xI2C == null)
                return;
            // Starts a worker only when none is alive, no stop is pending and the button reads
            // "Run"; the button then becomes "Stop" and the settings and Free Run controls are
            // locked.
            if (((m_threadButton == null) || (!m_threadButton.IsAlive)) && (!m_fStop) && (buttonRun.Text == "Run"))
            {
                m_threadButton = new Thread(new ThreadStart(ButtonThreadProc));
                m_threadButton.Start();

                buttonRun.Text = "Stop";
                buttonSetting.Enabled = false;
                checkBoxFreeRun.Enabled = false;
            }
            else
            {
                // A second click sets m_fStop and resets the controls at once; further clicks
                // while the worker is still stopping fall here and do nothing, since m_fStop is
                // already set.
                if (!m_fStop)
                {
                    m_fStop = true;
                    buttonRun.Text = "Run";
                    buttonSetting.Enabled = true;
                    checkBoxFreeRun.Enabled = true;
                }
            }
        }

        private void buttonSetting_Click(object sender, EventArgs e)
        {
            // The dialog result is not acted on; the worker reads the dialog's values when the
            // next run starts.
            if (m_frmSetting.ShowDialog() == DialogResult.OK)
            {

            }
        }

        private void PanelEmLA_Load(object sender, EventArgs e)
        {
            // The wheel handler is attached to the user control itself, not to the chart.
            this.MouseWheel += chart_MouseWheel;
        }

        // draw channel labels
        private void chart_PostPaint(object sender, ChartPaintEventArgs e)
        {
            // Only minx is used to place the labels, 40 pixels left of the plot area's left edge.
            ChartArea chartArea = chart.ChartAreas[0];
            float miny = (float)chartArea.AxisY.ValueToPixelPosition(chart.ChartAreas[0].AxisY.Minimum);
            float maxy = (float)chartArea.AxisY.ValueToPixelPosition(chart.ChartAreas[0].AxisY.Maximum);
            float minx = (float)chartArea.AxisX.ValueToPixelPosition(chart.ChartAreas[0].AxisX.Minimum);
            float maxx = (float)chartArea.AxisX.ValueToPixelPosition(chart.ChartAreas[0].AxisX.Maximum);

            uint dwVal = panelCh32.VALUE;

            for (int i = 0, j = 0; i < SIZE_OF_CH; ++i)
            {
                if ((dwVal & (1 << i)) != 0)
                {
                    // j counts only enabled channels, so each label sits on its waveform's band at
                    // y = 2 * j; for mask 0b1010, "ch_1" is drawn at y 0 and "ch_3" at y 2, each
                    // raised 7 pixels.
                    e.ChartGraphics.Graphics.DrawString("ch_" + i.ToString(), (e.Chart.ChartAreas[0].AxisX.TitleFont),
                                                Brushes.Black, minx - 40,
                                                (float)(chartArea.AxisY.ValueToPixelPosition(2.0 * j)) - 7);
                    ++j;
                }
            }
        }
        /// <summary>
        /// Counts the set bits of the channel mask, from 0 for an empty mask to 32 for 0xFFFFFFFF.
        /// </summary>
        private int NumOfCh()
        {
            uint dwVal = panelCh32.VALUE;
            int numOfch = 0;
            for (int i = 0; i < SIZE_OF_CH; ++i)
            {
                if ((dwVal & (1 << i)) != 0)
                    ++numOfch;
            }
            return numOfch;
        }
        /// <summary>
        /// Replaces every series with 32 new ones and fills them from m_data starting at sample 0,
        /// whatever m_iStart is; the worker calls UpdateChart right after to show the real window.
        /// </summary>
        public void InitialChart()
        {
            uint dwVal = panelCh32.VALUE;

            chart.ChartAreas[0].AxisX.Minimum = 0;
            chart.ChartAreas[0].AxisX.Maximum = m_nChartWidth;
            // Integer division gives 16 labelled steps across the view; with the initial width of
            // 128 the interval is 8.
            chart.ChartAreas[0].AxisX.Interval = m_nChartWidth / 16;
            chart.ChartAreas[0].AxisX.MajorGrid.Enabled = false;
            chart.ChartAreas[0].AxisX.IsStartedFromZero = false;
            chart.ChartAreas[0].AxisX.LabelStyle.Angle = 45;
            // The X cursor snaps to half-sample steps and the Y cursor to whole channel bands of
            // height 2.
            chart.ChartAreas[0].CursorX.Interval = 0.5;

            // Each enabled channel takes a band of 2 units; with 3 channels the axis runs from -2
            // to 6, holding bands 0-1, 2-3 and 4-5.
            chart.ChartAreas[0].AxisY.Maximum = NumOfCh() * 2;
            chart.ChartAreas[0].AxisY.Minimum = -2;
            chart.ChartAreas[0].AxisY.IsStartedFromZero = false;
            chart.ChartAreas[0].AxisY.Interval = 2;
            chart.ChartAreas[0].AxisY.MajorGrid.Enabled = false;
            // A format string of one space turns every Y label into a blank, leaving room for the
            // channel labels drawn in chart_PostPaint.
            chart.ChartAreas[0].AxisY.LabelStyle.Format = " ";
            chart.ChartAreas[0].CursorY.Interval = 2;

            // This also removes the designer's Series1, so the chart then holds exactly SIZE_OF_CH
            // series, which is the count UpdateChart checks for.
            chart.Series.Clear();

            for (int ch = 0; ch < SIZE_OF_CH; ++ch)
            {
                Series series = new Series("Ch. " + ch.ToString());

                series.ChartType = SeriesChartType.Line;
                series.XValueType = ChartValueType.Auto;
                series.Color = Color.Black;
                chart.Series.Add(series);
            }

            // Series are filled in enabled-channel order, so series k holds the k-th set bit of
            // the mask rather than channel k, and series beyond NumOfCh stay empty.
            for (int ch = 0, seriesIndex = 0; ch < SIZE_OF_CH; ++ch)
            {
                if ((dwVal & (1 << ch)) != 0)
                {
                    for (int j = 0; j < m_nChartWidth; ++j)
                    {
                        // Each sample adds two points, (j, y) and (j + 1, y), drawing a step;
                        // samples 0 then 1 on band 0 give (0,0), (1,0), (1,1), (2,1), with the
                        // vertical edge at x = 1.
                        int yVal = ((m_data[j] & (1 << ch)) == 0) ? 0 : 1;

                        yVal += (seriesIndex * 2);
                        chart.Series[seriesIndex].Points.AddXY(j, yVal);
                        chart.Series[seriesIndex].Points.AddXY(j + 1, yVal);
                        // Index j * 2 + 1 is the last point appended, so the series' final point
                        // is marked empty.
                        if (j == m_nChartWidth - 1)
                        {
                            chart.Series[seriesIndex].Points[j * 2 + 1].IsEmpty = true;
                        }
                    }
                    ++seriesIndex;
                }
            }
        }
        /// <summary>
        /// Moves the visible X range to m_iStart and refills the point lists from m_data for the
        /// current channel mask.
        /// </summary>
        public void UpdateChart()
        {
            uint dwVal = panelCh32.VALUE;

            // The axes are set before the series check, so a mask change before the first capture
            // still resizes the Y range.
            chart.ChartAreas[0].AxisX.Minimum = m_iStart;
            chart.ChartAreas[0].AxisX.Maximum = m_iStart + m_nChartWidth;
            chart.ChartAreas[0].AxisY.Maximum = NumOfCh() * 2;

            // chart not initialized yet
            if (chart.Series.Count < SIZE_OF_CH)
                return;

            // All 32 series are cleared, so disabling a channel leaves the freed trailing series
            // empty.
            for (int ch = 0; ch < SIZE_OF_CH; ++ch)
            {
                chart.Series[ch].Points.Clear();
            }

            for (int ch = 0, seriesIndex = 0; ch < SIZE_OF_CH; ++ch)
            {
                if ((dwVal & (1 << ch)) != 0)
                {
                    // Redraw the chart
                    for (int j = 0; j <= m_nChartWidth; ++j)
                    {
                        // The loop runs to j = m_nChartWidth, one sample past the window, and
                        // stops early at the end of the buffer.
                        if (m_iStart + j < LA_BUFFER_SIZE)
                        {
                            int yVal = ((m_data[m_iStart + j] & (1 << ch)) == 0) ? 0 : 1;
                            yVal += (seriesIndex * 2);
                            chart.Series[seriesIndex].Points.AddXY(m_iStart + j, yVal);
                            chart.Series[seriesIndex].Points.AddXY(m_iStart + (j + 1), yVal);
                            if (j == m_nChartWidth)
                            {
                                chart.Series[seriesIndex].Points[j * 2 + 1].IsEmpty = true;
                            }
                        }
                        else
                        {
                            // Marks the last point already appended as empty. Example: m_iStart
                            // 3968 and width 144 after zooming out reach index 4096 at j = 128, so
                            // point 255 is marked.
                            chart.Series[seriesIndex].Points[j * 2 - 1].IsEmpty = true;
                            break;
                        }
                    }
                    ++seriesIndex;
                }
            }
        }
        /// <summary>
        /// Ignored until a capture has been drawn; otherwise it moves both cursors to the mouse and
        /// records the position.
        /// </summary>
        private void chart_MouseMove(object sender, MouseEventArgs e)
        {
            if (!m_fDataAvailable)
                return;

            Point ptPosition = new Point(e.X, e.Y);

            chart.ChartAreas[0].CursorX.LineColor = Color.Red;
            chart.ChartAreas[0].CursorY.LineColor = Color.Blue;
            // The true argument keeps each cursor position inside the chart area; the intervals
            // set in InitialChart snap X to half samples and Y to bands.
            chart.ChartAreas[0].CursorX.SetCursorPixelPosition(ptPosition, true);
            chart.ChartAreas[0].CursorY.SetCursorPixelPosition(ptPosition, true);

            // Position and in-chart flag change together under the lock, and the chart is
            // invalidated so the cursors repaint.
            lock (m_lockMousePos)
            {
                m_ptMouse = ptPosition;
                m_fInChart = true;
                Debug.WriteLine("X={0}  Y={1}", m_ptMouse.X, m_ptMouse.Y);
                chart.Invalidate();
            }
        }
        /// <summary>
        /// Hides the cursors by making their lines transparent rather than removing them, so the
        /// next move only has to recolour them.
        /// </summary>
        private void chart_MouseLeave(object sender, EventArgs e)
        {
            lock (m_lockMousePos)
            {
                m_fInChart = false;
            }

            chart.ChartAreas[0].CursorX.LineColor = Color.Transparent;
            chart.ChartAreas[0].CursorY.LineColor = Color.Transparent;
            chart.Invalidate();
        }

        private void chart_MouseWheel(object sender, MouseEventArgs e)
        {
            // Update the drawing based upon the mouse wheel scrolling.
            if (e.Delta >= 0)
            {
                // Scrolling up or forward.
                m_iStart += 8;
                // Scrolling stops once the window reaches the last sample; with width 128 m_iStart
                // cannot pass 4096 - 128 = 3968. A delta of zero counts as forward.
                if ((m_iStart > (LA_BUFFER_SIZE - m_nChartWidth)))
                    m_iStart = (LA_BUFFER_SIZE - m_nChartWidth);
            }
            else
            {
                // Scrolling down.
                m_iStart -= 8;
                if (m_iStart < 0)
                    m_iStart = 0;
            }

            // Redraw from the new start position
            UpdateChart();
        }

        /// <summary>
        /// Saves the chart as currently displayed, including cursors and labels, as a JPEG under
        /// the chosen name, offering "LA.jpg" by default.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();

            saveFileDialog.FileName = "LA.jpg";
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                //Save the image into JPEG format
                chart.SaveImage(saveFileDialog.FileName, ChartImageFormat.Jpeg);
            }
        }

        /// <summary>
        /// Only the right button opens the menu, at the click position given relative to this
        /// control.
        /// </summary>
        private void chart_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                contextMenuStrip.Show(this, new Point(e.X, e.Y));
            }
        }

        /// <summary>
        /// Narrows the view by 16 samples down to a floor of 16, where the In item is disabled;
        /// example: 32 becomes 16 and In turns off.
        /// </summary>
        private void inToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_nChartWidth -= 16;
            if (m_nChartWidth <= 16)
            {
                inToolStripMenuItem.Enabled = false;
                m_nChartWidth = 16;
            }
            outToolStripMenuItem.Enabled = true;
            UpdateChart();
        }

        /// <summary>
        /// Widens the view by 16 samples up to 512, where Out is disabled; m_iStart is left as is,
        /// and UpdateChart ends each series at the buffer's end when the wider window runs past it.
        /// </summary>
        private void outToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_nChartWidth += 16;
            if (m_nChartWidth >= 512)
            {
                m_nChartWidth = 512;
                outToolStripMenuItem.Enabled = false;
            }
            inToolStripMenuItem.Enabled = true;
            UpdateChart();
        }
    }
}
