using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace PCIBuddy.Tests
{
    // Needs the serial adapter stand-in: run under stubs/run.sh, which starts it as /dev/ttyUSB0 and logs the
    // lines it receives to i2cdev.log in the working directory.
    public class PanelEmLATests
    {
        private static object Field(object obj, string name)
        {
            return obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);
        }

        // The main window's EmLA tab, shown, and the PscI2C it was joined with; its port is closed with the window.
        private static PanelEmLA Panel(MainForm form)
        {
            PscI2C psci2c = (PscI2C)form.panelEmLA.SerialInterface;
            form.Disposed += delegate { psci2c.Close(); };
            Assert.NotEqual("", psci2c.Address);
            Assert.NotEqual("00", psci2c.Address);
            form.tabControl.SelectedTab = (TabPage)form.panelEmLA.Parent;
            Application.DoEvents();
            return form.panelEmLA;
        }

        // Setting: set changes the dialog's controls, then the dialog closes with result.
        private static void Setting(PanelEmLA emla, Action<EmLASettingcs> set, DialogResult result)
        {
            EmLASettingcs dialog = (EmLASettingcs)Field(emla, "m_frmSetting");
            emla.BeginInvoke((MethodInvoker)delegate
            {
                set(dialog);
                dialog.DialogResult = result;
            });
            ((Button)Field(emla, "buttonSetting")).PerformClick();
        }

        // Clicks Run (which reads "Stop" during a capture), then keeps the window's messages going until until().
        private static void Click(PanelEmLA emla, Func<bool> until)
        {
            ((Button)Field(emla, "buttonRun")).PerformClick();
            Assert.True(Host.Wait(until, 120));
        }

        private static bool Done(PanelEmLA emla)
        {
            return !((Thread)Field(emla, "m_threadButton")).IsAlive;
        }

        [Fact]
        public void RunCapturesFromTheFirstSampleMatchingTheTrigger()
        {
            using (MainForm form = Host.Open("PCI"))
            {
                PanelEmLA emla = Panel(form);
                Setting(emla, d =>
                {
                    d.textBoxTrigger1Mask.Text = "00F0FF0F";
                    d.textBoxTrigger1Pattern.Text = "00503A05";
                }, DialogResult.OK);
                // the channel panel is enabled once the capture is drawn, on the window's thread
                Control channels = (Control)Field(emla, "panelCh32");
                bool fOffThread = false;
                channels.EnabledChanged += delegate { fOffThread |= channels.InvokeRequired; };
                Click(emla, () => Done(emla));

                Assert.True(channels.Enabled);
                Assert.False(fOffThread);

                uint[] data = (uint[])Field(emla, "m_data");
                Assert.Equal(0x00503A05u, data[0] & 0x00F0FF0Fu);
                // the inputs carry a counter: the capture runs on from the trigger
                Assert.Equal(Enumerable.Range(0, 4096).Select(i => data[0] + (uint)i), data);
            }
        }

        [Fact]
        public void SettingReachesTheJCommandAndStopEndsACaptureThatNeverTriggers()
        {
            using (MainForm form = Host.Open("PCI"))
            {
                PanelEmLA emla = Panel(form);
                Setting(emla, d =>
                {
                    d.comboBoxLASampleRate.SelectedIndex = 9;
                    d.checkBoxDestination.Checked = true;
                    d.panelBitField5Counter.VALUE = 5;
                    d.comboBoxConditionMode.SelectedIndex = 2;
                    d.panelBitField5Mode.VALUE = 24;
                    d.comboBoxPort.SelectedIndex = 5;
                    // pattern bits outside the mask: never matches
                    d.comboBoxTrigger2Mode.SelectedIndex = 1;
                    d.textBoxTrigger2Mask.Text = "00000001";
                    d.textBoxTrigger2Pattern.Text = "00000002";
                }, DialogResult.OK);
                Setting(emla, d => d.comboBoxPort.SelectedIndex = 7, DialogResult.Cancel);

                Click(emla, () => File.ReadAllLines("i2cdev.log").Last() == "N");
                Click(emla, () => Done(emla));

                string[] log = File.ReadAllLines("i2cdev.log");
                // option words: LA sample rate 9, destination 1, sample rate 0, counter 5, position 0, mode 2;
                // output mode 24, port 5
                Assert.Equal("J1 00000000 00000000 1 00000001 00000002 981402 605", log.Last(l => l.StartsWith("J")));
                Assert.Equal("N 1", log.Last());
                Assert.Equal("Stop", ((ToolStripStatusLabel)emla.SetProgressMessage).Text);
            }
        }

        // The serial adapter's port closed, as a failed write or read leaves it.
        [Fact]
        public void ARegisterReadOnAClosedPortIsAnError()
        {
            PscI2C psci2c = new PscI2C();
            psci2c.Close();
            psci2c.ReadCFG(0x348);
            Assert.Equal(-1, psci2c.Error);
        }

        [Fact]
        public void ChoosingAPortNumberOnAClosedPortSelectsNone()
        {
            PscI2C psci2c = new PscI2C();
            Assert.NotEqual(0, psci2c.Port_Count);
            psci2c.Close();
            psci2c.Port_Number = 0;
            Assert.Equal(-1, psci2c.Port_Number);
        }

        [Fact]
        public void RunWithoutAnAdapterDoesNothing()
        {
            using (Form form = new Form())
            {
                PanelEmLA emla = new PanelEmLA();
                form.Controls.Add(emla);
                form.Show();

                ((Button)Field(emla, "buttonRun")).PerformClick();

                Assert.Null(Field(emla, "m_threadButton"));
                Assert.Equal("Run", ((Button)Field(emla, "buttonRun")).Text);
            }
        }
    }
}
