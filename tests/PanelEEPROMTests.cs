using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace PCIBuddy.Tests
{
    public class PanelEEPROMTests
    {
        // Offsets 0x04, 0x78, 0xB0 (all in the register list); port, tile, offset / 4, value, little-endian.
        static readonly byte[] Image = {
            0x00, 0x00, 0x01, 0x00, 0x07, 0x00, 0x10, 0x00,
            0x00, 0x00, 0x1E, 0x00, 0x00, 0x00, 0x43, 0x10,
            0x02, 0x01, 0x2C, 0x00, 0xCD, 0x56, 0xAB, 0x12 };

        [Fact]
        public void ProgramThenReadGivesBackTheImage()
        {
            new PscPci().WriteCFG(0xB0, 0x5A5AC3C3);
            MainForm form = Host.Open("PCI");
            try
            {
                PanelEEPROM panel = Host.Show(form, form.panelEEPROM);
                EepromContents page = Page(panel);
                page.ClearContents();
                Host.Add(panel, 0x04);
                Host.Add(panel, 0x78);
                Host.Add(panel, 0xB0);
                byte[] image = page.GetContents();
                Assert.Equal(new byte[] { 0x00, 0x00, 0x2C, 0x00, 0xC3, 0xC3, 0x5A, 0x5A }, image.Skip(16));

                // The grid's own press and release on the third record, which lies past the first screenful when
                // the hidden field rows are counted: every record stays in view, though the page has no scroll bar.
                DataGridView grid = page.Controls.OfType<DataGridView>().Single();
                Host.Press(grid, 4, Host.Row(grid, 0xB0));
                Assert.Equal(0, grid.HitTest(5, grid.ColumnHeadersHeight + 5).RowIndex);

                Run(panel, "Program");
                Assert.Equal("Done", form.progressMessage.Text);
                page.ClearContents();
                Run(panel, "Read");
                Assert.Equal("Done", form.progressMessage.Text);
                Assert.Equal(image, Page(panel).GetContents());
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void ImageIsFramedByMarksAndADamagedChecksumIsReported()
        {
            MainForm form = Host.Open("PCI");
            try
            {
                PanelEEPROM panel = Host.Show(form, form.panelEEPROM);
                Assert.True(ParseText(panel, Text(Image)));
                Run(panel, "Program");

                Assert.Equal(0x1516, Word(panel, 0));
                Assert.Equal(Image.Length, Word(panel, 2));
                for (int n = 0; n < Image.Length; n += 2)
                    Assert.Equal(Image[n] | Image[n + 1] << 8, Word(panel, 4 + n));
                Assert.Equal(0x1516, Word(panel, 4 + Image.Length));
                Assert.Equal(0xEE3C, Word(panel, 6 + Image.Length));

                Call(panel, "EepromWriteWord", 6 + Image.Length, 0xEE3D);
                Run(panel, "Read");
                Assert.Equal("CRC Error !!!", form.progressMessage.Text);
                Assert.Equal(Image, Page(panel).GetContents());

                Call(panel, "EepromWriteWord", 4 + Image.Length, 0xFFFF);
                Run(panel, "Read");
                Assert.Equal("Without CRC", form.progressMessage.Text);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void TextImageKeepsListedRegistersAndNeedsTheMark()
        {
            MainForm form = Host.Open("PCI");
            try
            {
                PanelEEPROM panel = Host.Show(form, form.panelEEPROM);
                // A record at offset 0x3FC is in no list: it is dropped.
                byte[] unknown = { 0x00, 0x00, 0xFF, 0x00, 0x11, 0x22, 0x33, 0x44 };
                Assert.True(ParseText(panel, Text(Image.Take(8).Concat(unknown).Concat(Image.Skip(16)).ToArray())));
                Assert.Equal(Image.Take(8).Concat(Image.Skip(16)), Page(panel).GetContents());

                Assert.False(ParseText(panel, Text(Image).Replace("16 15", "15 16")));
                Assert.Equal(0, Tabs(panel).TabCount);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void BinaryImageLoadsBackAndNeedsTheMark()
        {
            MainForm form = Host.Open("PCI");
            try
            {
                PanelEEPROM panel = Host.Show(form, form.panelEEPROM);
                MethodInfo parse = typeof(PanelEEPROM).GetMethod("ParsingEepromFile", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(byte[]) }, null);
                byte[] file = new byte[] { 0x16, 0x15, (byte)Image.Length, 0 }.Concat(Image).ToArray();
                Assert.True((bool)parse.Invoke(panel, new object[] { file }));
                Assert.Equal(Image, Page(panel).GetContents());

                file[0] = 0x15;
                Assert.False((bool)parse.Invoke(panel, new object[] { file }));
                Assert.Equal(0, Tabs(panel).TabCount);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void AddActsOnTheRowPressedThoughMonoScrollsTheGridOnThePress()
        {
            MainForm form = Host.Open("PCI");
            try
            {
                PanelEEPROM panel = Host.Show(form, form.panelEEPROM);
                EepromContents page = Page(panel);
                page.ClearContents();
                // The grid's own press, click and release at Add of 0x18, the last register of the first
                // screenful: the press scrolls the list to its end and the release falls below its last row.
                DataGridView items = panel.Controls.OfType<DataGridView>().Single();
                int nRow = Host.Row(items, 0x18);
                Host.Press(items, 1, nRow);
                Assert.Equal(new byte[] { 0x00, 0x00, 0x06, 0x00 }, page.GetContents().Take(4));
                Assert.Equal(8, page.GetContents().Length);
                Assert.Equal(1u, items.Rows[nRow].Cells["m_nAddButton"].Value);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void EditedCellsStayHexAndAFieldValueGoesBackIntoItsOwnRegisterBits()
        {
            MainForm form = Host.Open("PCI");
            try
            {
                PanelEEPROM panel = Host.Show(form, form.panelEEPROM);
                EepromContents page = Page(panel);
                page.ClearContents();
                Host.Add(panel, 0x04);
                Host.Add(panel, 0x0C);
                DataGridView grid = page.Controls.OfType<DataGridView>().Single();
                // The field rows (hidden) hold the value read for their register.
                Assert.Equal("00100007", grid.Rows[4].Cells["m_nValue"].Value);

                // A letter typed into the tile cell is refused.
                TypeInto(grid, 2, 0, "z");
                Assert.Equal(new byte[] { 0x00, 0x00, 0x01, 0x00 }, page.GetContents().Take(4));

                // Expand 0x04, then 0x0C; 3 typed into the one-bit field at bit 6 of 0x04 and
                // double-clicked sets that bit of 0x04 alone.
                Host.Press(grid, 0, 0);
                Host.Press(grid, 0, 7);
                TypeInto(grid, 6, 4, "3");
                typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new DataGridViewCellEventArgs(6, 4) });
                Assert.Equal("00100047", grid.Rows[0].Cells["m_nValue"].Value);
                Assert.Equal("00010000", grid.Rows[7].Cells["m_nValue"].Value);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void DraggedRecordLandsRightAfterTheRecordItIsDroppedOn()
        {
            MainForm form = Host.Open("PCI");
            try
            {
                PanelEEPROM panel = Host.Show(form, form.panelEEPROM);
                EepromContents page = Page(panel);
                page.ClearContents();
                foreach (uint nOffset in new uint[] { 0xB0, 0x1C, 0x24, 0x34 })
                    Host.Add(panel, nOffset);
                DataGridView grid = page.Controls.OfType<DataGridView>().Single();

                // 0xB0 dropped on 0x1C, a record without fields with more records after it.
                Host.Press(grid, 4, 0);
                Rectangle cell = grid.GetCellDisplayRectangle(4, 1, false);
                Drop(grid, cell.X + 5, cell.Y + 5);
                Assert.Equal(new byte[] { 0x07, 0x2C, 0x09, 0x0D }, page.GetContents().Where((b, n) => n % 8 == 2));

                // A drop on the empty space below the rows moves nothing.
                Host.Press(grid, 4, 1);
                Drop(grid, 5, grid.Height - 5);
                Assert.Equal(new byte[] { 0x07, 0x2C, 0x09, 0x0D }, page.GetContents().Where((b, n) => n % 8 == 2));
            }
            finally
            {
                form.Close();
            }
        }

        // Presses a cell and types into its editor as a user does (each key a WM_CHAR).
        static void TypeInto(DataGridView grid, int nColumn, int nRow, string strKeys)
        {
            Host.Press(grid, nColumn, nRow);
            grid.BeginEdit(true);
            Control editor = grid.EditingControl;
            foreach (char key in strKeys)
                typeof(TextBox).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { Message.Create(editor.Handle, 0x0102, (IntPtr)key, IntPtr.Zero) });
            grid.EndEdit();
        }

        // Drops the row the last press began on at a point of the grid.
        static void Drop(DataGridView grid, int nX, int nY)
        {
            Point point = grid.PointToScreen(new Point(nX, nY));
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid,
                new object[] { new DragEventArgs(null, 0, point.X, point.Y, DragDropEffects.Move, DragDropEffects.Move) });
        }

        // The text file as Save writes it, its lines joined with spaces as Load does.
        static string Text(byte[] image)
        {
            return String.Format("{0:X2} 00 00 00 16 15 {1:X2} 00 ", image.Length + 8, image.Length)
                + String.Join(" ", image.Select(b => b.ToString("X2"))) + " 16 15 00 00 ";
        }

        static TabControl Tabs(PanelEEPROM panel)
        {
            return panel.Controls.OfType<TabControl>().Single();
        }

        static EepromContents Page(PanelEEPROM panel)
        {
            return (EepromContents)Tabs(panel).TabPages[0].Controls[0];
        }

        // Clicks a button and pumps messages until its worker thread has ended.
        static void Run(PanelEEPROM panel, string strButton)
        {
            panel.Controls.OfType<Button>().Single(b => b.Text == strButton).PerformClick();
            Thread thread = (Thread)typeof(PanelEEPROM).GetField("m_threadButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel);
            Assert.True(Host.Wait(() => !thread.IsAlive));
            Application.DoEvents();
        }

        static bool ParseText(PanelEEPROM panel, string strContents)
        {
            MethodInfo parse = typeof(PanelEEPROM).GetMethod("ParsingEepromFile", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(string) }, null);
            return (bool)parse.Invoke(panel, new object[] { strContents });
        }

        static object Call(PanelEEPROM panel, string strMethod, params object[] args)
        {
            return typeof(PanelEEPROM).GetMethod(strMethod, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel, args);
        }

        static int Word(PanelEEPROM panel, int nOffset)
        {
            return (int)Call(panel, "EepromReadWord", nOffset);
        }
    }
}
