using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace PCIBuddy.Tests
{
    public class PanelRxEyeTests
    {
        static T Get<T>(PanelRxEye rx, string strName)
        {
            return (T)typeof(PanelRxEye).GetField(strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(rx);
        }

        // Clicks Capture (and at once again, for Stop) and pumps until the capture thread has ended.
        static void Capture(PanelRxEye rx, bool fStop)
        {
            Button button = (Button)rx.Controls["buttonCapture"];
            button.PerformClick();
            if (fStop)
                button.PerformClick();
            Assert.True(Host.Wait(() => !Get<Thread>(rx, "m_threadButton").IsAlive));
        }

        [Fact]
        public void CapturesTheEyeOfTwoLanes()
        {
            using (MainForm form = Host.Open("PCI"))
            {
                PanelRxEye rx = Host.Show(form, form.panelRxEye);
                // The chip stand-in's eye (chip.txt: 24 phase steps by 96 DAC codes) lies at phase 4 on
                // lane 2 and phase -4 on lane 0 of PHY port 0, so the second capture centres elsewhere.
                foreach (int nLane in new[] { 2, 0 })
                {
                    ((ComboBox)rx.Controls["comboBoxLane"]).SelectedIndex = nLane;
                    Capture(rx, false);
                    Assert.Equal("Done", form.progressMessage.Text);
                    double[,] data = Get<double[,]>(rx, "m_PhyData");
                    // Row of the eye's phase; column 64 is DAC code 128.
                    int nRow = 4 * nLane - 4 + Get<int>(rx, "m_nCenter");
                    // The rows run from 32 phase steps below the centre found to 16 above it: the eye's centre is row 32.
                    Assert.Equal(32, nRow);
                    Assert.True(data[nRow, 64] > 40);
                    Assert.True(data[nRow - 16, 64] < 6 && data[nRow + 16, 64] < 6);
                    Assert.True(data[nRow, 64 - 28] < 6 && data[nRow, 64 + 28] < 6);
                }
            }
        }

        [Fact]
        public void StopEndsACapture()
        {
            using (MainForm form = Host.Open("PCI"))
            {
                PanelRxEye rx = Host.Show(form, form.panelRxEye);
                Capture(rx, true);
                Assert.Equal("Stop", form.progressMessage.Text);
                Assert.Equal("Capture", rx.Controls["buttonCapture"].Text);
                Assert.True(rx.Controls["buttonSave"].Enabled);
                // The stop is not left pending for the next capture.
                Capture(rx, false);
                Assert.Equal("Done", form.progressMessage.Text);
            }
        }
    }
}
