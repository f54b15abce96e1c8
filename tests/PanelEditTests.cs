/*
 * Drives the edit panel as a user would: entries are added and edited in the first tab's grid, and
 * the script is saved and loaded through the panel's buttons. File dialogs are answered by a timer
 * that fills them in. The second test calls the private parser directly to check that text lacking
 * the expected mark changes nothing.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace PCIBuddy.Tests
{
    public class PanelEditTests
    {
        [Fact]
        public void SavedScriptLoadsBackFromBinAndTxt()
        {
            string strBin = Path.Combine(Path.GetTempPath(), "PanelEditTests" + Guid.NewGuid().ToString("N") + ".bin");
            MainForm form = Host.Open("PCI");
            try
            {
                PanelEdit panel = Host.Show(form, form.panelEdit);
                EepromContents page = Page(panel);
                // Starts from an empty script so the expected bytes hold only the two added
                // entries.
                page.ClearContents();
                Host.Add(panel, 0x78);
                Host.Add(panel, 0xB0);
                DataGridView grid = (DataGridView)page.Controls[0];
                grid.Rows[0].Cells["m_nValue"].Value = "10430002";
                grid.Rows[4].Cells["m_nValue"].Value = "0000ABCD";
                byte[] script = page.GetContents();
                // Each entry is eight bytes. 0x1E and 0x2C are 0x78 and 0xB0 divided by four, and
                // each cell's hex value follows low byte first, so 10430002 becomes 02 00 43 10.
                Assert.Equal(new byte[] { 0, 0, 0x1E, 0, 0x02, 0, 0x43, 0x10, 0, 0, 0x2C, 0, 0xCD, 0xAB, 0, 0 }, script);

                // This must be armed before the click, because the click opens a modal dialog and
                // does not return until the timer has answered it.
                Answer(strBin);
                Click(panel, "BIN/TXT_Save");
                // The .bin file begins with 16 15 and the script's length, 16, ahead of the script
                // itself.
                Assert.Equal(new byte[] { 0x16, 0x15, 16, 0 }.Concat(script), File.ReadAllBytes(strBin).Take(20));
                Assert.StartsWith("18 00", File.ReadAllText(Path.ChangeExtension(strBin, ".txt")));

                foreach (string strFile in new[] { strBin, Path.ChangeExtension(strBin, ".txt") })
                {
                    // The page is cleared before each load so the comparison shows that the file
                    // restored the script, not what was left over.
                    page.ClearContents();
                    Answer(strFile);
                    Click(panel, "BIN/TXT_Load");
                    Assert.Equal(script, Page(panel).GetContents());
                }
            }
            finally
            {
                form.Close();
                File.Delete(strBin);
                File.Delete(Path.ChangeExtension(strBin, ".txt"));
            }
        }

        [Fact]
        public void TextScriptWithoutTheMarkLoadsNothing()
        {
            MainForm form = Host.Open("PCI");
            try
            {
                PanelEdit panel = Host.Show(form, form.panelEdit);
                EepromContents page = Page(panel);
                page.ClearContents();
                MethodInfo parse = typeof(PanelEdit).GetMethod("ParsingEepromFile", BindingFlags.NonPublic | BindingFlags.Instance);
                string strScript = "10 00 00 00 {0} 08 00 00 00 1E 00 02 00 43 10 16 15 00 00";

                // With the mark reversed to 15 16, the parse fails and the empty page stays empty;
                // 16 15 is also how the saved .bin file begins.
                Assert.False((bool)parse.Invoke(panel, new object[] { String.Format(strScript, "15 16") }));
                Assert.Empty(page.GetContents());
                Host.Add(panel, 0x78);
                Assert.Equal(8, page.GetContents().Length);
                Assert.True((bool)parse.Invoke(panel, new object[] { String.Format(strScript, "16 15") }));
                Assert.Equal(8, page.GetContents().Length);
            }
            finally
            {
                form.Close();
            }
        }

        static EepromContents Page(PanelEdit panel)
        {
            return (EepromContents)panel.Controls.OfType<TabControl>().Single().TabPages[0].Controls[0];
        }

        static void Click(PanelEdit panel, string strButton)
        {
            panel.Controls.OfType<Button>().Single(b => b.Text == strButton).PerformClick();
            Application.DoEvents();
        }

        // Answers the next file dialog as a user does: types the path and presses Save or Open.
        static void Answer(string strPath)
        {
            Timer timer = new Timer { Interval = 100 };
            // Ticks run on the UI thread inside the dialog's modal loop, and they keep polling
            // until a visible form other than the main window appears.
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is MainForm) && f.Visible);
                if (dialog == null)
                    return;
                // The timer is disposed first so that later ticks cannot answer a second time.
                timer.Dispose();
                All(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = strPath;
                All(dialog).OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
            };
            timer.Start();
        }

        static Control[] All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c))).ToArray();
        }
    }
}
