/*
 * Checks the LTSSM panel against the chip file. A Run must list the file's trace entries with
 * their times, and a trigger saved while connected over PCI must be shown again when the window is
 * reopened over I2C.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PCIBuddy.Tests
{
    public class PanelLTSSMTests
    {
        /// <summary>
        /// The search includes nested controls and takes the first match; a missing name throws.
        /// </summary>
        static T Find<T>(MainForm form, string strName) where T : Control
        {
            return (T)form.panelLTSSM.Controls.Find(strName, true)[0];
        }

        /// <summary>
        /// Expected rows come from lines like trace 120 1a, with any # comment removed, formatted
        /// as the decimal time and the five-digit upper-case hex code: 120,0001A.
        /// </summary>
        [Fact]
        public void ReadShowsTheChipTraceWithItsTimes()
        {
            // The trace the chip stand-in loaded: "trace <time> <code>" lines, shown as "time,code".
            string[] expected = File.ReadLines(Environment.GetEnvironmentVariable("PCIBUDDY_CHIP") ?? "chip.txt")
                .Select(l => l.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                .Where(w => w.Length == 3 && w[0] == "trace")
                .Select(w => uint.Parse(w[1]) + "," + Convert.ToUInt32(w[2], 16).ToString("X5")).ToArray();
            MainForm form = Host.Open("PCI");
            new PscPci().WriteCFG(0x734, 0); // the trace is read again from its first entry
            form.tabControl.SelectedTab = (TabPage)form.panelLTSSM.Parent;
            Button run = Find<Button>(form, "buttonRun");
            run.PerformClick();
            // Run stays disabled while the read runs, and its return to enabled marks the end.
            Assert.False(run.Enabled);
            Assert.True(Host.Wait(() => run.Enabled));
            DataGridView grid = Find<DataGridView>(form, "dataGridViewItems");
            Assert.Equal("Done", form.progressMessage.Text);
            Assert.Equal("Time", grid.Columns[1].HeaderText);
            Assert.Equal(expected, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value + "," + r.Cells[2].Value));
            form.Close();
        }

        [Fact]
        public void SavedTriggerIsLoadedOverI2C()
        {
            MainForm form = Host.Open("PCI");
            form.tabControl.SelectedTab = (TabPage)form.panelLTSSM.Parent;
            Find<TextBox>(form, "Tile_textBox").Text = "5";
            Find<TextBox>(form, "Port_textBox").Text = "3";
            Find<ComboBox>(form, "comboBoxTriggerSelect").SelectedIndex = 8;
            Button save = Find<Button>(form, "buttonSave");
            save.PerformClick();
            // Waiting for the button to go disabled first keeps a save that has not yet started
            // from passing as finished.
            Assert.True(Host.Wait(() => !save.Enabled) && Host.Wait(() => save.Enabled));
            Assert.Equal("Done", form.progressMessage.Text);
            form.Close();

            // Reopened over I2C, the panel should show what the save stored; index 8 reads as
            // Loopback state.
            form = Host.Open("I2C");
            Assert.Equal("Loopback state", Find<ComboBox>(form, "comboBoxTriggerSelect").Text);
            Assert.Equal("5", Find<TextBox>(form, "Tile_textBox").Text);
            Assert.Equal("3", Find<TextBox>(form, "Port_textBox").Text);
            form.Close();
        }
    }
}
