/*
 * Builds the main window in code and wires the adapter objects to the panels. The constructor
 * probes the PCI and I2C adapters to fill the interface and device lists, adds one tab per panel,
 * and gives each panel the status-strip progress bar and message by reflection. A panel receives
 * its interface in JoinPanel when its Load event runs. Every later change of interface, device,
 * tile or port goes through SelectionChanged, which rejoins the created Configuration, EEPROM,
 * LTSSM and Rx Eye panels. SelectPort copies the current choice into the shared m_xPCI and m_xI2C
 * objects.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PCIBuddy
{
    /// <summary>
    /// The main window: finds the adapters, holds one tab per panel and the status strip, and
    /// hands every panel the chosen interface and port. A panel is joined once its Load has run.
    /// </summary>
    public class MainForm : Form
    {
        PscPci m_xPCI;
        AakI2C m_xI2C;
        PscI2C m_xPscI2C;

        internal PanelCFG panelCFG = new PanelCFG();
        internal PanelEEPROM panelEEPROM = new PanelEEPROM();
        internal PanelLTSSM panelLTSSM = new PanelLTSSM();
        internal PanelRxEye panelRxEye = new PanelRxEye();
        internal PanelEmLA panelEmLA = new PanelEmLA();
        internal PanelEdit panelEdit = new PanelEdit();

        internal ComboBox comboBoxInterface = new ComboBox();
        internal ComboBox comboBoxDevice = new ComboBox();
        internal NumericUpDown numericTile = new NumericUpDown();
        internal NumericUpDown numericPort = new NumericUpDown();
        internal TabControl tabControl = new TabControl();
        internal ToolStripProgressBar progressBar = new ToolStripProgressBar();
        internal ToolStripStatusLabel progressMessage = new ToolStripStatusLabel();

        public MainForm()
        {
            m_xPCI = new PscPci();
            m_xI2C = new AakI2C();
            m_xPscI2C = new PscI2C();
            // The serial adapter's port stays open while the window lives (the adapter greets only a new opener).
            Disposed += delegate { m_xPscI2C.Close(); };

            Text = "PCIBuddy";
            ClientSize = new Size(1010, 720);
            FlowLayoutPanel panelTop = new FlowLayoutPanel();
            panelTop.Dock = DockStyle.Top;
            panelTop.Height = 30;
            comboBoxInterface.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxDevice.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxDevice.Width = 320;
            numericTile.Maximum = 15;
            numericPort.Maximum = 15;
            numericTile.Width = numericPort.Width = 45;
            // PCI is listed only when devices were found, and I2C only when the adapter exists.
            // With neither, no item is ever selected and no panel gets an interface.
            if (m_xPCI.Count > 0)
                comboBoxInterface.Items.Add("PCI");
            if (m_xI2C.Exist)
                comboBoxInterface.Items.Add("I2C");
            // Index is stepped over each device to read its description; SelectPort later sets it
            // from the chosen entry.
            for (int i = 0; i < m_xPCI.Count; i++)
            {
                m_xPCI.Index = i;
                comboBoxDevice.Items.Add(m_xPCI.DeviceString);
            }
            panelTop.Controls.AddRange(new Control[] { Caption("Interface"), comboBoxInterface, comboBoxDevice,
                Caption("Tile"), numericTile, Caption("Port"), numericPort });

            StatusStrip statusStrip = new StatusStrip();
            statusStrip.MinimumSize = new Size(0, 22);
            progressMessage.Spring = true;
            progressMessage.TextAlign = ContentAlignment.MiddleLeft;
            statusStrip.Items.AddRange(new ToolStripItem[] { progressBar, progressMessage });

            tabControl.Dock = DockStyle.Fill;
            AddPanel("Configuration", panelCFG);
            AddPanel("EEPROM", panelEEPROM);
            AddPanel("LTSSM", panelLTSSM);
            AddPanel("Rx Eye", panelRxEye);
            AddPanel("EmLA", panelEmLA);
            AddPanel("Editor", panelEdit);
            Controls.Add(tabControl);
            // The filling tab control is added first so it is docked last and takes only the space
            // the top bar and status strip leave.
            Controls.Add(panelTop);
            Controls.Add(statusStrip);

            comboBoxInterface.SelectedIndexChanged += SelectionChanged;
            comboBoxDevice.SelectedIndexChanged += SelectionChanged;
            numericTile.ValueChanged += SelectionChanged;
            numericPort.ValueChanged += SelectionChanged;
            // The device is chosen before the interface, so the PCI selection that follows reads
            // index 0 rather than -1.
            if (comboBoxDevice.Items.Count > 0)
                comboBoxDevice.SelectedIndex = 0;
            if (comboBoxInterface.Items.Count > 0)
                comboBoxInterface.SelectedIndex = 0;
            // No panel is created yet here, so SelectionChanged only runs SelectPort to enable the
            // controls that fit the interface. The call also covers empty lists, where no event
            // fires.
            SelectionChanged(null, EventArgs.Empty);
        }

        void AddPanel(string strName, UserControl panel)
        {
            TabPage page = new TabPage(strName);
            panel.AutoSize = true;
            page.Controls.Add(panel);
            tabControl.TabPages.Add(page);
            SetProperty(panel, "SetProgressBar", progressBar);
            SetProperty(panel, "SetProgressMessage", progressMessage);
            // Until Load has run the panel is not Created, so SelectionChanged leaves it alone.
            panel.Load += delegate { JoinPanel(panel); };
        }

        static Label Caption(string strText)
        {
            return new Label { Text = strText, AutoSize = true, Padding = new Padding(0, 6, 0, 0) };
        }

        // The panels share these property names but no base type.
        static void SetProperty(UserControl panel, string strName, object value)
        {
            // A panel lacking a public property of that name makes GetProperty return null and
            // this call throw.
            panel.GetType().GetProperty(strName).SetValue(panel, value, null);
        }

        bool SelectPort()
        {
            // With nothing selected the cast gives null, so PCI and the tile and port boxes are
            // all off. Tile and port are written to m_xI2C even under PCI.
            bool fPCI = (string)comboBoxInterface.SelectedItem == "PCI";
            comboBoxDevice.Enabled = fPCI;
            numericTile.Enabled = numericPort.Enabled = (string)comboBoxInterface.SelectedItem == "I2C";
            if (fPCI)
                m_xPCI.Index = comboBoxDevice.SelectedIndex;
            m_xI2C.Tile_Number = (byte)numericTile.Value;
            m_xI2C.Port_Number = (byte)numericPort.Value;
            return fPCI;
        }

        // Each setter may move the shared adapters to another port, so the chosen port is set
        // again before and after every panel.
        void JoinPanel(UserControl panel)
        {
            bool fPCI = SelectPort();
            // I2C counts only when an interface is selected at all; with an empty list the panel
            // gets neither object.
            bool fI2C = !fPCI && comboBoxInterface.SelectedItem != null;
            // These four panels take the PCI or I2C object, then SelectInterface 0 for PCI or 1
            // for I2C.
            if (panel == panelCFG || panel == panelEEPROM || panel == panelLTSSM || panel == panelRxEye)
            {
                if (fPCI)
                    SetProperty(panel, "HardwareInterface", m_xPCI);
                else if (fI2C)
                    SetProperty(panel, "SerialInterface", m_xI2C);
                SelectPort();
                if (fPCI || fI2C)
                    SetProperty(panel, "SelectInterface", fPCI ? 0 : 1);
            }
            else if (panel == panelEmLA)
            {
                // EmLA gets the serial adapter whatever the Interface choice, and only when its
                // address is neither empty nor "00".
                if (m_xPscI2C.Address != "" && m_xPscI2C.Address != "00")
                    panelEmLA.SerialInterface = m_xPscI2C;
            }
            else
            {
                // The remaining panel, the editor, gets the main form itself and interface 2.
                panelEdit.StandaloneInterface = this;
                panelEdit.SelectInterface = 2;
            }
            SelectPort();
        }

        void SelectionChanged(object sender, EventArgs e)
        {
            foreach (TabPage page in tabControl.TabPages)
            {
                UserControl panel = (UserControl)page.Controls[0];
                // Editor and EmLA are skipped because their joins do not use the chosen interface
                // or port.
                if (panel.Created && panel != panelEdit && panel != panelEmLA)
                    JoinPanel(panel);
            }
            SelectPort();
        }
    }
}
