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
    }
}
