/*
 * Checks the PCI access class against the chip file: ports are listed, a config write reads back,
 * and choosing port 3 sets its device number.
 */
using Xunit;

namespace PCIBuddy.Tests
{
    public class PscPciTests
    {
        [Fact]
        public void ListsThePortsAndKeepsWhatIsWritten()
        {
            PscPci pci = new PscPci();
            Assert.True(pci.Count > 0);
            pci.WriteCFG(0xFF0, 0x5AA5C33C);
            Assert.Equal(0x5AA5C33Cu, pci.ReadCFG(0xFF0));
        }

        [Fact]
        public void ChoosingAPortNumberBringsThatDevicesBusFields()
        {
            PscPci pci = new PscPci();
            pci.PortNumber = 3;
            // chip.txt: port 3 is bus 2, device 3
            Assert.Equal(3, pci.DeviceNumber);
        }
    }
}
