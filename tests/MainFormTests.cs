/*
 * Opens the main window on the PCI interface and checks that every tab's panel received the form's
 * progress bar and message, plus its adapter or interface selection. Choosing I2C then moves the
 * CFG and RxEye panels onto the serial interface. A second test reads register 0 through an I2C
 * adapter and expects the PCI device ID.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PCIBuddy.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void StartJoinsEveryPanelToTheAdaptersAndTheStatusStrip()
        {
            using (MainForm form = Host.Open("PCI"))
            {
                Assert.Equal(new PscPci().Count, form.comboBoxDevice.Items.Count);
                Assert.Contains("I2C", form.comboBoxInterface.Items.Cast<object>());
                foreach (TabPage page in form.tabControl.TabPages)
                {
                    // dynamic binds SetProgressBar and SetProgressMessage at run time, so one loop
                    // covers every panel type.
                    dynamic panel = page.Controls[0];
                    Assert.Same(form.progressBar, panel.SetProgressBar);
                    Assert.Same(form.progressMessage, panel.SetProgressMessage);
                }
                Assert.NotNull(form.panelCFG.HardwareInterface);
                Assert.Equal(0, form.panelEEPROM.SelectInterface);
                Assert.NotNull(form.panelLTSSM.HardwareInterface);
                Assert.NotNull(form.panelRxEye.HardwareInterface);
                Assert.NotNull(form.panelEmLA.SerialInterface);
                Assert.Equal(2, form.panelEdit.SelectInterface);

                form.comboBoxInterface.SelectedItem = "I2C";
                Assert.NotNull(form.panelCFG.SerialInterface);
                Assert.Equal(1, form.panelCFG.SelectInterface);
                Assert.Equal(1, form.panelRxEye.SelectInterface);
            }
        }

        [Fact]
        public void TheI2CAdapterFoundAtStartIsOpened()
        {
            Assert.Equal(new PscPci().DeviceID, new AakI2C().ReadReg(0));
        }
    }
}
