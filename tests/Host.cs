using System;
using System.Diagnostics;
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
    }
}
