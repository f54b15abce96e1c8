/*
 * Exercises the CFG panel against the chip. Each test sets config registers through a fresh PscPci
 * on a port, opens the main window and finds rows in the grid's DataTable by description. It then
 * stores the row in m_nDownRow, fires the panel's private grid handlers by reflection and reads
 * the chip back. The tests cover writing, mask-cut field rows, saving the dump, ignored input,
 * reading the pressed row, and writes following the selected interface.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace PCIBuddy.Tests
{
    public class PanelCFGTests
    {
        static DataGridView Grid(MainForm form)
        {
            return form.panelCFG.Controls.OfType<DataGridView>().Single();
        }

        static DataRow Row(MainForm form, string strDescription)
        {
            return ((DataTable)Grid(form).DataSource).Rows.Cast<DataRow>().First(r => (string)r["m_strRegisterString"] == strDescription);
        }

        // Expand (column 0) acts in the grid's CellClick handler, Rd (4) and Wr (5) in its CellMouseClick handler
        // on the row the press began on (m_nDownRow).
        static void Click(MainForm form, DataRow row, int nColumn)
        {
            int nRow = row.Table.Rows.IndexOf(row);
            // Stored before the handler runs, since otherwise it would act on whatever row an
            // earlier press left there.
            typeof(PanelCFG).GetField("m_nDownRow", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form.panelCFG, nRow);
            if (nColumn == 0)
                Invoke(form, "dataGridViewCfgList_CellClick", new DataGridViewCellEventArgs(0, nRow));
            else
                Invoke(form, "dataGridViewCfgList_CellMouseClick", new DataGridViewCellMouseEventArgs(nColumn, nRow, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
        }

        static void Invoke(MainForm form, string strHandler, object args)
        {
            // Handlers are called with a null sender; a misspelt name leaves GetMethod null and
            // the call throws.
            typeof(PanelCFG).GetMethod(strHandler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form.panelCFG, new object[] { null, args });
        }

        static PscPci Port(int nPort)
        {
            PscPci pci = new PscPci();
            pci.PortNumber = nPort;
            return pci;
        }

        [Fact]
        public void ListsTheChipsValuesWritesARegisterAndSavesTheDump()
        {
            // Written before Open so the list loaded at start shows it.
            Port(0).WriteCFG(0xB0, 0x1234ABCD);
            using (MainForm form = Host.Open("PCI"))
            {
                DataRow row = Row(form, "Replay and Ack Latency Timer");
                Assert.Equal("1234ABCD", row["m_nValue"]);
                Assert.False(Grid(form).Rows[row.Table.Rows.Count - 1].IsNewRow);

                // Short lower-case input is taken as hex: it is written as 0x5AA5 and shown back
                // padded to eight upper-case digits.
                row["m_nValue"] = "5aa5";
                Click(form, row, 5);
                Assert.Equal(0x5AA5u, Port(0).ReadCFG(0xB0));
                Assert.Equal("00005AA5", row["m_nValue"]);

                // Save CFG asks for the file name in a modal dialog: a timer accepts it with the name preset.
                string strFile = Path.Combine(Path.GetTempPath(), "PanelCFGTests.txt");
                // Removed first so the lines read below can only come from this save.
                File.Delete(strFile);
                ((SaveFileDialog)typeof(PanelCFG).GetField("saveFileDialog", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form.panelCFG)).FileName = strFile;
                Timer timer = new Timer { Interval = 500 };
                timer.Tick += delegate
                {
                    timer.Stop();
                    // The Tick runs from the modal dialog's message loop; the last open form is
                    // taken as the dialog and its accept button is pressed.
                    Application.OpenForms.Cast<Form>().Last().AcceptButton.PerformClick();
                };
                timer.Start();
                form.tabControl.SelectedTab = (TabPage)form.panelCFG.Parent;
                // The click returns once the modal dialog has closed, so the file can be read
                // straight after.
                form.panelCFG.Controls.OfType<Button>().Single(b => b.Text == "Save CFG").PerformClick();
                string[] lines = File.ReadAllLines(strFile);
                // Each line is offset, value and description, with the numbers as eight hex
                // digits; the last line carries the value written above.
                Assert.Equal("00000000,C232ABCD,Vendor ID / Device ID", lines[1]);
                Assert.Equal("000000B0,00005AA5,Replay and Ack Latency Timer", lines.Last());
            }
        }

        [Fact]
        public void FieldRowsAreTheirRegistersBitsUnderTheirMask()
        {
            // Memory Base is bits 4 to 15 (0x123F >> 4 = 0x123) and Memory Limit is bits 20 to 31
            // (0xABC5 >> 4 = 0xABC).
            Port(0).WriteCFG(0x20, 0xABC5123F);
            using (MainForm form = Host.Open("PCI"))
            {
                DataRow base_ = Row(form, "Memory Base"), limit = Row(form, "Memory Limit");
                Assert.Equal("123", base_["m_nValue"]);
                Assert.Equal("ABC", limit["m_nValue"]);

                // Expand on the parent register shows its field rows; a second click hides them
                // again.
                Click(form, Row(form, "Memory Base / Limit"), 0);
                Assert.True(Grid(form).Rows[base_.Table.Rows.IndexOf(limit)].Visible);
                Click(form, Row(form, "Memory Base / Limit"), 0);
                Assert.False(Grid(form).Rows[base_.Table.Rows.IndexOf(limit)].Visible);

                // A field's Write keeps the register's other bits as listed.
                base_["m_nValue"] = "456";
                Click(form, base_, 5);
                // 0x456 replaces bits 4 to 15 only: 0xABC5123F becomes 0xABC5456F.
                Assert.Equal(0xABC5456Fu, Port(0).ReadCFG(0x20));
                Assert.Equal("ABC5456F", Row(form, "Memory Base / Limit")["m_nValue"]);

                // Digits past the field's width don't spill into the bits above it.
                base_["m_nValue"] = "12789";
                // Only the low three digits, 0x789, fit the twelve-bit field: 0xABC5456F becomes
                // 0xABC5789F.
                Click(form, base_, 5);
                Assert.Equal(0xABC5789Fu, Port(0).ReadCFG(0x20));
            }
        }

        [Fact]
        public void ADoubleClickOnTheNewRowAndTheWriteOfAClearedValueDoNothing()
        {
            Port(0).WriteCFG(0xB0, 0x1234ABCD);
            using (MainForm form = Host.Open("PCI"))
            {
                // The table's row count is the index of the grid's new row, just past the data
                // rows; a throw in the handler would surface through Invoke and fail the test.
                int nNewRow = ((DataTable)Grid(form).DataSource).Rows.Count;
                typeof(PanelCFG).GetField("m_nDownRow", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form.panelCFG, nNewRow);
                Invoke(form, "dataGridViewCfgList_CellDoubleClick", new DataGridViewCellEventArgs(6, nNewRow));

                DataRow row = Row(form, "Replay and Ack Latency Timer");
                row["m_nValue"] = "";
                Click(form, row, 5);
                // The cleared value writes nothing, so the register keeps 0x1234ABCD.
                Assert.Equal(0x1234ABCDu, Port(0).ReadCFG(0xB0));
            }
        }

        [Fact]
        public void ReadActsOnTheRowPressedThoughMonoScrollsTheGridOnThePress()
        {
            using (MainForm form = Host.Open("PCI"))
            {
                // The tab is shown first so the grid has cell rectangles for Press to aim at.
                form.tabControl.SelectedTab = (TabPage)form.panelCFG.Parent;
                DataRow row = Row(form, "Bus Numbers"), other = Row(form, "Prefetchable Memory Base / Limit");
                // Written after Open, so the listed values are stale until a Read fetches them.
                Port(0).WriteCFG(0x18, 0x18181818);
                Port(0).WriteCFG(0x24, 0x24242424);
                // The grid's own press, click and release at Rd of 0x18, which lies past the first screenful when
                // the hidden field rows are counted.
                DataGridView grid = Grid(form);
                Host.Press(grid, 4, row.Table.Rows.IndexOf(row));
                Assert.Equal("18181818", row["m_nValue"]);
                Assert.Equal(1u, row["m_nRdButton"]);
                // 0x24 stays unread, so the Read went to the row the press began on.
                Assert.NotEqual("24242424", other["m_nValue"]);
            }
        }

        [Fact]
        public void ReadAndWriteGoOverTheInterfaceTheListCameFrom()
        {
            using (MainForm form = Host.Open("I2C"))
            {
                // Port 1 is set while on I2C; after switching to PCI and picking the Port 3
                // device, the Write must reach port 3 and leave port 1, zeroed below, untouched.
                form.numericPort.Value = 1;
                form.comboBoxInterface.SelectedItem = "PCI";
                form.comboBoxDevice.SelectedIndex = form.comboBoxDevice.Items.Cast<string>().ToList().FindIndex(s => s.Contains("Port 3"));
                Port(1).WriteCFG(0x24, 0);
                DataRow row = Row(form, "Prefetchable Memory Base / Limit");
                row["m_nValue"] = "11112222";
                Click(form, row, 5);
                Assert.Equal(0x11112222u, Port(3).ReadCFG(0x24));
                Assert.Equal(0u, Port(1).ReadCFG(0x24));
            }
        }
    }
}
