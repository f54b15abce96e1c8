using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PCIBuddy.Tests
{
    /// <summary>Opens the main window as Main does and shows every tab, so that each panel is loaded and joined.</summary>
    static class Host
    {
        public static MainForm Open(string strInterface)
        {
            MainForm form = new MainForm();
            form.Show();
            form.comboBoxInterface.SelectedItem = strInterface;
            foreach (TabPage page in form.tabControl.TabPages)
            {
                form.tabControl.SelectedTab = page;
                Application.DoEvents();
            }
            return form;
        }

        /// <summary>Pumps the window's messages until done() holds or the seconds run out; panels' threads Invoke on it.</summary>
        public static bool Wait(Func<bool> done, int nSeconds = 60)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed.TotalSeconds < nSeconds)
                Application.DoEvents();
            return done();
        }

        /// <summary>Brings a panel's tab to the front, which loads and joins it the first time.</summary>
        public static T Show<T>(MainForm form, T panel) where T : UserControl
        {
            form.tabControl.SelectedTab = (TabPage)panel.Parent;
            Application.DoEvents();
            return panel;
        }

        /// <summary>Index of the register at nOffset in a register list.</summary>
        public static int Row(DataGridView items, uint nOffset)
        {
            return items.Rows.Cast<DataGridViewRow>().First(r => (uint)r.Cells["m_nOffset"].Value == nOffset).Index;
        }

        /// <summary>The grid's own press, click and release at a cell, as a mouse gives them.</summary>
        public static void Press(DataGridView grid, int nColumn, int nRow)
        {
            System.Drawing.Rectangle cell = grid.GetCellDisplayRectangle(nColumn, nRow, false);
            MouseEventArgs mouse = new MouseEventArgs(MouseButtons.Left, 1, cell.X + 5, cell.Y + 5, 0);
            foreach (string strMethod in new[] { "OnMouseDown", "OnMouseClick", "OnMouseUp" })
                typeof(Control).GetMethod(strMethod, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { mouse });
        }

        // Clicks the Add cell of the register at nOffset in a panel's register list; the handler acts on the
        // row the press began on (m_nDownRow).
        public static void Add(UserControl panel, uint nOffset)
        {
            DataGridView items = panel.Controls.OfType<DataGridView>().Single();
            int nRow = Row(items, nOffset);
            panel.GetType().GetField("m_nDownRow", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(panel, nRow);
            typeof(DataGridView).GetMethod("OnCellMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(items,
                new object[] { new DataGridViewCellMouseEventArgs(1, nRow, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });
        }
    }
}
