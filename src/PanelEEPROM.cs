/*
 * Drives an EEPROM reached through two config-space registers, using either PCI config cycles or
 * an I2C adapter, and shows its contents as partition pages under a register list. Setting
 * HardwareInterface or SerialInterface identifies the chip and chooses a register database file.
 * SelectInterface then loads that file into the grid; the Load event must already have created
 * m_dtItems. Clicking Add in the grid copies live register values into the selected page. Read,
 * Program and Erase each run on a worker thread that issues EEPROM commands one word at a time and
 * posts status back through Invoke. Text and binary files use the same 8-byte entry layout as the
 * stored image.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;

namespace PCIBuddy
{
    public partial class PanelEEPROM : UserControl
    {
        /// <summary>
        /// Taken only around the word read and list append in EepromReadPartition.
        /// </summary>
        private Object m_xLock = new object();

        /// <summary>
        /// Raw lines of the register database file, filled by the SelectInterface setter and handed
        /// to LoadItems.
        /// </summary>
        private List<string> lstRegister = null;

        /// <summary>
        /// PCI access path, used whenever m_nSelect is 0; assigned through HardwareInterface.
        /// </summary>
        private PscPci m_xPCI = null;

        /// <summary>
        /// I2C access path, used whenever m_nSelect is nonzero; assigned through SerialInterface.
        /// </summary>
        private AakI2C m_xI2C = null;

        private EepromContents m_xDatasheet = null;

        /// <summary>
        /// Worker thread most recently started by Read, Program or Erase. Those buttons stay
        /// disabled until the worker re-enables them, so a second worker cannot be started from
        /// them while one runs.
        /// </summary>
        private Thread m_threadButton = null;

        /// <summary>
        /// Chooses the register path in every EEPROM and grid read: 0 goes through m_xPCI, any
        /// other value through m_xI2C. The interface setters store 0 or 1, and SelectInterface can
        /// overwrite it.
        /// </summary>
        private int m_nSelect = 0;

        /// <summary>
        /// One-shot flag, so that LoadItems enlarges the layout for the I2C path only on its first
        /// run.
        /// </summary>
        private int m_nLoad = 0;

        /// <summary>
        /// Added to an Add-button cell value while the mouse is held on it and removed by modulo on
        /// release; painting treats values at or above it as pressed. Example: 1 becomes 0x1001 on
        /// press, and 0x1001 % 0x1000 = 1 on release.
        /// </summary>
        private const int BUTTON_ENTER_CELL = 0x1000;

        /// <summary>
        /// Control register for EEPROM commands. Each command is written once as its code, then
        /// again with EEPROM_Start ORed in, and EepromWaitForStop polls this register until that
        /// bit clears.
        /// </summary>
        private const int EEPROM_CTRL = 0x308;
        /// <summary>
        /// Shared address and data register. Writes carry the byte offset in the low 16 bits and,
        /// for a word write, the data in the high 16. After a read command the word comes back in
        /// the high 16 bits; after a status command the whole value is tested against EEPROM_Busy.
        /// </summary>
        private const int EEPROM_ADDRESS_DATA = 0x30C;
        /// <summary>
        /// Command codes written to EEPROM_CTRL; every write of one is ORed with EEPROM_Over64K.
        /// </summary>
        private const int EEPROM_Erase = 0XC70020;
        private const int EEPROM_WriteEnable = 0x60020;
        private const int EEPROM_Write = 0x20020;
        private const int EEPROM_Read = 0x30020;
        private const int EEPROM_Status = 0x50020;
        /// <summary>
        /// Set in the second control write to launch a command; the code treats its return to zero
        /// as completion.
        /// </summary>
        private const int EEPROM_Start = 0x01;
        /// <summary>
        /// Mask applied to the value read after a status command; EepromCheckBusy keeps polling
        /// while any of these bits is set.
        /// </summary>
        private const int EEPROM_Busy = 0x30001;

        /// <summary>
        /// Scratch for the raw dword read during identification, shared by both interface setters.
        /// </summary>
        public uint ulValue = 0;
        /// <summary>
        /// Upper 16 bits of register 0, which in a PCI configuration header is the device ID; the
        /// setters map it to a device name.
        /// </summary>
        public uint devsel = 0;
        /// <summary>
        /// ORed into every command written to EEPROM_CTRL. Each read, program or erase pass resets
        /// it to 0x80000000 and may clear it to 0 after comparing the words at offsets 0x000 and
        /// 0x004.
        /// </summary>
        public uint EEPROM_Over64K = 0x80000000;
        public bool Over64K = false;

        /// <summary>
        /// The six designer tab pages in their original order, captured in the Load handler. Pages
        /// removed from tabControl stay in this list, and code re-adds them from here.
        /// </summary>
        private List<TabPage> m_listPages;

        /// <summary>
        /// Trailer words read just past a partition's data by EepromReadPartition. rID is expected
        /// to be 0x1516, and rCRC is compared with the checksum recomputed in EepromReadThreadProc.
        /// </summary>
        private int rCRC;
        private int rID;

        /// <summary>
        /// Register database file name: device name, then mode suffix, then .dat. It is relative,
        /// so it resolves against the working directory.
        /// </summary>
        private string database;
        /// <summary>
        /// Datasheet file name, device name plus .pdf, passed to the PDF reader on a description
        /// double-click. The field is static, so every instance sees the last value set.
        /// </summary>
        public static string datasheet;

        /// <summary>
        /// Mode suffix and device name chosen during identification; joined to form the database
        /// file name.
        /// </summary>
        private string selectmode;
        private string selectdev;

        /// <summary>
        /// Status strip controls handed in by the host through SetProgressBar and
        /// SetProgressMessage. Either may be null, and the worker methods check before using them.
        /// </summary>
        private ToolStripProgressBar m_xProgressBar;

        private ToolStripStatusLabel m_xProgressMessage;

        /// <summary>
        /// Register list bound to dataGridViewItems. Its column order is fixed by
        /// CreateItemsDataTable, and the grid handlers address columns by index.
        /// </summary>
        private DataTable m_dtItems;

        /// <summary>
        /// Copy of the Add submenu's partition items, taken in the Load handler.
        /// </summary>
        private ToolStripItem[] m_xTabAddItems;

        public object HardwareInterface
        {
            get
            {
                return m_xPCI;
            }
            set
            {
                // The cast throws for anything but a PscPci. A null value skips identification but
                // still selects the PCI path below.
                m_xPCI = (PscPci)value;
                if (m_xPCI != null)
                {
                    // Config dword 0 holds the vendor ID in its low half and the device ID in its
                    // high half, per the PCI configuration header layout.
                    ulValue = m_xPCI.ReadCFG(0x0);
                    devsel = (ulValue >> 16);
                    devsel &= 0x0000ffff;
                    // Maps device IDs to device names. 0xC006 and 0xC008 share one name, and any
                    // unlisted ID falls back to the same name as 0xC232.
                    switch (devsel)
                    {
                        case 0xC006:
                            selectdev = "PI7C9X3G808GP-606GP";
                            break;
                        case 0xC008:
                            selectdev = "PI7C9X3G808GP-606GP";
                            break;
                        case 0xC016:
                            selectdev = "PI7C9X3G816GP";
                            break;
                        case 0xC232:
                            selectdev = "PI7C9X3G1632GP";
                            break;
                        case 0x1632:
                            selectdev = "PI7C9X3G1632AGP";
                            break;
                        case 0xC124:
                            selectdev = "PI7C9X3G1224GP";
                            break;
                        default:
                            selectdev = "PI7C9X3G1632GP";
                            break;
                    }

                    // The adapter's current PortNumber picks the mode suffix. Ports 0x80 and 0x90
                    // are special-cased, and for 0x90 bit 19 of config register 0x50C chooses
                    // between two suffixes. Every other port gets the transparent suffix.
                    if (m_xPCI.PortNumber == 0x80)
                        selectmode = "_CDVEP";
                    else if (m_xPCI.PortNumber == 0x90)
                    {
                        ulValue = m_xPCI.ReadCFG(0x50c);
                        // Example: a read of 0x00080000 becomes 1 after >> 19 and & 1, which
                        // selects the _DMA suffix.
                        ulValue >>= 19;
                        ulValue &= 0x01;
                        if (ulValue == 1)
                            selectmode = "_DMA";
                        else
                            selectmode = "_CDLEP";
                    }
                    else
                        selectmode = "_TRANSPARENT";
                    // The adapter's Database and Datasheet properties get the bare names; the file
                    // extensions are added only to the local copies.
                    m_xPCI.Database = selectdev + selectmode;
                    m_xPCI.Datasheet = selectdev;
                    database = m_xPCI.Database + ".dat";
                    datasheet = m_xPCI.Datasheet + ".pdf";
                    // PortNumber goes back to 0 after identification. ConfigRegisterHandler later
                    // changes it only for a single read and then restores it.
                    m_xPCI.PortNumber = 0;
                }
                // Selects the PCI path even when value was null.
                m_nSelect = 0;
            }
        }

        public object SerialInterface
        {
            get
            {
                return m_xI2C;
            }
            set
            {
                // The cast throws for anything but an AakI2C; a null value skips identification
                // but still selects the I2C path.
                m_xI2C = (AakI2C)value;
                if (m_xI2C != null)
                {
                    // The adapter's existing handle is closed and adapter index 0 is reopened
                    // before any register access, so each assignment starts with a fresh handle.
                    TotalPhase.AardvarkApi.aa_close(m_xI2C.handle);
                    m_xI2C.handle = TotalPhase.AardvarkApi.aa_open(0);

                    // Register 0 read over I2C uses the same ID layout, with the device ID in the
                    // upper 16 bits.
                    ulValue = m_xI2C.ReadReg(0x0);
                    devsel = (ulValue >> 16);
                    devsel &= 0x0000ffff;

                    // Transparent is the default; the tile and port checks below may replace it.
                    selectmode = "_TRANSPARENT";
                    switch (devsel)
                    {
                        case 0xC006:
                            selectdev = "PI7C9X3G808GP-606GP";
                            break;
                        case 0xC008:
                            selectdev = "PI7C9X3G808GP-606GP";
                            break;
                        case 0xC016:
                            selectdev = "PI7C9X3G816GP";
                            break;
                        case 0xC232:
                            selectdev = "PI7C9X3G1632GP";
                            break;
                        case 0x1632:
                            selectdev = "PI7C9X3G1632AGP";
                            break;
                        case 0xC124:
                            selectdev = "PI7C9X3G1224GP";
                            break;
                        default:
                            selectdev = "PI7C9X3G1632GP";
                            break;
                    }

                    // For four tile and port combinations, the code switches to port 16 or 17 and
                    // reads register 0 there. A nonzero read selects that case's suffix and leaves
                    // Port_Number on the probed port. A zero read restores the original port and
                    // keeps the transparent suffix. Example: tile 0, port 4 with a nonzero read at
                    // port 17 gives _CDLEP.
                    if ((m_xI2C.Tile_Number == 0) && (m_xI2C.Port_Number == 8))
                    {
                        m_xI2C.Port_Number = 16;
                        if (m_xI2C.ReadReg(0) != 0)
                        {
                            selectmode = "_CDVEP";
                        }
                        else
                        {
                            selectmode = "_TRANSPARENT";
                            m_xI2C.Port_Number = 8;
                        }
                    }
                    else if ((m_xI2C.Tile_Number == 0) && (m_xI2C.Port_Number == 4))
                    {
                        m_xI2C.Port_Number = 17;
                        if (m_xI2C.ReadReg(0) != 0)
                        {
                            selectmode = "_CDLEP";
                        }
                        else
                        {
                            selectmode = "_TRANSPARENT";
                            m_xI2C.Port_Number = 4;
                        }
                    }
                    else if ((m_xI2C.Tile_Number == 1) && (m_xI2C.Port_Number == 0))
                    {
                        m_xI2C.Port_Number = 16;
                        if (m_xI2C.ReadReg(0) != 0)
                        {
                            selectmode = "_CDLEP";
                        }
                        else
                        {
                            selectmode = "_TRANSPARENT";
                            m_xI2C.Port_Number = 0;
                        }
                    }
                    else if ((m_xI2C.Tile_Number == 1) && (m_xI2C.Port_Number == 4))
                    {
                        m_xI2C.Port_Number = 17;
                        if (m_xI2C.ReadReg(0) != 0)
                        {
                            selectmode = "_CDLEP";
                        }
                        else
                        {
                            selectmode = "_TRANSPARENT";
                            m_xI2C.Port_Number = 4;
                        }
                    }

                    m_xI2C.Database = selectdev + selectmode;
                    m_xI2C.Datasheet = selectdev;

                    database = m_xI2C.Database + ".dat";
                    datasheet = m_xI2C.Datasheet + ".pdf";
                    // Tile and port are reset to 0 after identification, whatever the probes above
                    // left behind.
                    m_xI2C.Tile_Number = 0;
                    m_xI2C.Port_Number = 0;
                }
                // Selects the I2C path even when value was null.
                m_nSelect = 1;
            }
        }

        public int SelectInterface
        {
            get
            {
                return m_nSelect;
            }
            set
            {
                // The stored value overrides the m_nSelect chosen by the interface setters, so
                // callers assign an interface first and this property last.
                m_nSelect = value;
                // Loads only once an interface has been assigned, since database is set during
                // identification. LoadItems uses m_dtItems, which exists only after the Load
                // event, so this must be set after the control has loaded.
                if (((m_xI2C != null) | (m_xPCI != null)))
                {
                    lstRegister = new List<string>();
                    // A missing database file makes the StreamReader constructor throw
                    // FileNotFoundException out of this setter.
                    StreamReader sr = new StreamReader(database);
                    // The first line is read before the loop, and each pass adds the line read on
                    // the previous step. Every line, blank ones included, reaches lstRegister in
                    // file order.
                    string strContent = sr.ReadLine();

                    do
                    {
                        lstRegister.Add(strContent);
                        strContent = sr.ReadLine();
                    } while (strContent != null);
                    sr.Close();
                    LoadItems(lstRegister);
                }
            }
        }

        public object SetProgressBar
        {
            get
            {
                return m_xProgressBar;
            }
            set
            {
                // The setter casts, so a value of any other type throws InvalidCastException;
                // SetProgressMessage follows the same rule.
                m_xProgressBar = (ToolStripProgressBar)value;
            }
        }

        public object SetProgressMessage
        {
            get
            {
                return m_xProgressMessage;
            }
            set
            {
                m_xProgressMessage = (ToolStripStatusLabel)value;
            }
        }

        public PanelEEPROM()
        {
            InitializeComponent();
            // Save starts disabled; Add, a file load or a finished worker enables it once a page
            // has content.
            buttonSaveFile.Enabled = false;
            // m_lstContents is reused by every EepromReadPartition call, which clears it first.
            m_lstContents = new List<int>();
            m_listPages = new List<TabPage>();
        }

        public static void SetDoubleBuffered(Control c)
        {
            //Taxes: Remote Desktop Connection and painting
            //http://blogs.msdn.com/oldnewthing/archive/2006/01/03/508694.aspx
            if (SystemInformation.TerminalServerSession)
                return;

            // DoubleBuffered is a protected Control property, so it is set through reflection with
            // non-public instance binding. Double buffering reduces flicker from the owner-drawn
            // cells.
            System.Reflection.PropertyInfo aProp = typeof(Control).GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance);

            aProp.SetValue(c, true, null);
        }

        /// <summary>
        /// Builds the empty register table. Other code relies on the column order by index: 0
        /// expand state, 1 Add state, 2 offset, 3 range mask, 4 direction, 5 description, 6
        /// attribute. Reordering the columns breaks painting, clicks and row hiding.
        /// </summary>
        private DataTable CreateItemsDataTable()
        {
            DataTable dataTable = new DataTable("EepromItems");
            DataColumn dataColumn;

            dataTable.Clear();

            dataColumn = new DataColumn();
            dataColumn.DataType = System.Type.GetType("System.UInt32");
            // Expand state: 0 no toggle, 1 collapsed (+), 2 expanded (-). CellMouseClick also
            // reads this column and passes it to AddContentItem as the port value.
            dataColumn.ColumnName = "m_nExpendButton";
            dataTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = System.Type.GetType("System.UInt32");
            // Add state: 0 means no button, as on field rows; 1 means a button; BUTTON_ENTER_CELL
            // is added while the button is pressed.
            dataColumn.ColumnName = "m_nAddButton";
            dataTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = System.Type.GetType("System.UInt32");
            // Register offset, or 0xFFFFFFFF for a field row belonging to the register row above
            // it.
            dataColumn.ColumnName = "m_nOffset";
            dataTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = System.Type.GetType("System.UInt32");
            // Bit mask of the field within the register; the painter shows it as high:low bit
            // numbers.
            dataColumn.ColumnName = "m_nRange";
            dataTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = System.Type.GetType("System.Int32");
            // Direction code, painted as 1 Up, 2 Down, 3 Up/Down; any other value shows blank.
            dataColumn.ColumnName = "m_nDirection";
            dataTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.ColumnName = "m_strRegisterString";
            dataTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = System.Type.GetType("System.UInt32");
            // Datasheet page for the row, used by the description double-click; 0 means no page.
            dataColumn.ColumnName = "m_nAttribute";
            dataTable.Columns.Add(dataColumn);

            return dataTable;
        }

        private void InitializeDataGridViewItems()
        {
            //DataGridView GridThemeHelper https://code.google.com/p/tuxcmd/source/browse/trunk/Client/Utils/DataGridViewHelper.cs
            //Paint Level http://stackoverflow.com/questions/407290/how-to-use-integers-to-index-into-the-colors-in-system-drawing-brushes

            SetDoubleBuffered(dataGridViewItems);

            dataGridViewItems.ClearSelection();
            // Binding creates the grid columns from m_dtItems, so the header and width settings
            // below must come after this line.
            dataGridViewItems.DataSource = m_dtItems;

            dataGridViewItems.Columns["m_nExpendButton"].HeaderText = "  ";
            dataGridViewItems.Columns["m_nExpendButton"].Width = 20;
            dataGridViewItems.Columns["m_nExpendButton"].SortMode = DataGridViewColumnSortMode.NotSortable;

            dataGridViewItems.Columns["m_nAddButton"].HeaderText = "       ";
            dataGridViewItems.Columns["m_nAddButton"].Width = 60;
            dataGridViewItems.Columns["m_nAddButton"].SortMode = DataGridViewColumnSortMode.NotSortable;

            dataGridViewItems.Columns["m_nOffset"].HeaderText = "Offset";
            dataGridViewItems.Columns["m_nOffset"].Width = 70;
            dataGridViewItems.Columns["m_nOffset"].SortMode = DataGridViewColumnSortMode.NotSortable;

            dataGridViewItems.Columns["m_nRange"].HeaderText = "Range";
            dataGridViewItems.Columns["m_nRange"].Width = 80;
            dataGridViewItems.Columns["m_nRange"].SortMode = DataGridViewColumnSortMode.NotSortable;

            dataGridViewItems.Columns["m_nDirection"].HeaderText = "Direction";
            dataGridViewItems.Columns["m_nDirection"].Width = 60;
            dataGridViewItems.Columns["m_nDirection"].SortMode = DataGridViewColumnSortMode.NotSortable;

            dataGridViewItems.Columns["m_strRegisterString"].HeaderText = "Description";
            // Starts at 622 pixels less the scroll bar width; dataGridViewItems_Resize recomputes
            // it from the grid width.
            dataGridViewItems.Columns["m_strRegisterString"].Width = 622 - SystemInformation.VerticalScrollBarWidth;
            dataGridViewItems.Columns["m_strRegisterString"].SortMode = DataGridViewColumnSortMode.NotSortable;

            dataGridViewItems.Columns["m_nAttribute"].HeaderText = " ";
            dataGridViewItems.Columns["m_nAttribute"].SortMode = DataGridViewColumnSortMode.NotSortable;
            // The attribute stays in the table for the double-click lookup but is never shown.
            // Because it is the last column, the Resize handler sizes the second-to-last one.
            dataGridViewItems.Columns["m_nAttribute"].Visible = false;

        }

        private DataTable CreateContentsDataTable()
        {
            DataTable dataTable = new DataTable("EepromContents");
            DataColumn dataColumn;

            dataTable.Clear();

            dataColumn = new DataColumn();
            dataColumn.DataType = System.Type.GetType("System.UInt32");
            dataColumn.ColumnName = "m_nExpendButton";
            dataTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = System.Type.GetType("System.Int32");
            dataColumn.ColumnName = "m_nCheckBox";
            dataTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = System.Type.GetType("System.Int32");
            dataColumn.ColumnName = "m_nOrder";
            dataTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = System.Type.GetType("System.UInt32");
            dataColumn.ColumnName = "m_nUpButton";
            dataTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = System.Type.GetType("System.UInt32");
            dataColumn.ColumnName = "m_nDownButton";
            dataTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.ColumnName = "m_nTile";
            dataTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.ColumnName = "m_nPort";
            dataTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = System.Type.GetType("System.UInt32");
            dataColumn.ColumnName = "m_nOffset";
            dataTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = System.Type.GetType("System.UInt32");
            dataColumn.ColumnName = "m_nRange";
            dataTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.ColumnName = "m_nValue";
            dataTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = System.Type.GetType("System.UInt32");
            dataColumn.ColumnName = "m_nRdButton";
            dataTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.ColumnName = "m_strRegisterString";
            dataTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn();
            dataColumn.DataType = System.Type.GetType("System.UInt32");
            dataColumn.ColumnName = "m_nAttribute";
            dataTable.Columns.Add(dataColumn);

            return dataTable;
        }

        private void PanelEEPROM_Load(object sender, EventArgs e)
        {
            // m_dtItems must exist before SelectInterface triggers LoadItems.
            m_dtItems = CreateItemsDataTable();

            EepromContents EEPROM_Page;
            // Save  TabPage
            for (int x = 0; x < tabControl.Controls.Count; x++)
            {
                // Each page's first child is its EepromContents. Wiring ConfigRegisterHandler lets
                // a page read live config registers through this panel.
                m_listPages.Add((TabPage)tabControl.Controls[x]);
                EEPROM_Page = tabControl.Controls[x].Controls[0] as EepromContents;
                EEPROM_Page.ConfigRegisterHandler += new EepromContents.CONFIG_REGISTER_HANDLER(ConfigRegisterHandler);
            }
            // Only the first page is shown at start; the others stay in m_listPages.
            tabControl.Controls.Clear();
            tabControl.Controls.Add(m_listPages[0]);

            m_xTabAddItems = new ToolStripItem[addToolStripMenuItem.DropDownItems.Count];
            for (int x = 0; x < addToolStripMenuItem.DropDownItems.Count; x++)
                m_xTabAddItems[x] = addToolStripMenuItem.DropDownItems[x];
        }

        /// <summary>
        /// Owner-draws columns 0 to 5 whenever the cell has a value, setting Handled so default
        /// painting is skipped. The hidden attribute column is never drawn.
        /// </summary>
        private void dataGridViewItems_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // The header row (index -1) keeps default painting.
            if (e.RowIndex < 0)
                return;

            if (e.Value != null)
            {
                // Centers text vertically. For a 24-pixel row and a 13-pixel font height, (24 -
                // 13) / 2 + 2 = 7 pixels down.
                int iYOffset = (e.CellBounds.Height - e.CellStyle.Font.Height) / 2 + 2;
                Brush brushForeColor = null;
                int iXOffset = 5;
                // Selected rows get a blue background with white text, except the Add column,
                // whose button look does not change with selection.
                if ((e.State & DataGridViewElementStates.Selected) != 0 && e.ColumnIndex != 1)
                {
                    e.Graphics.FillRectangle(Brushes.Blue, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height);
                    brushForeColor = Brushes.White;
                }
                else
                {
                    using (Brush brushBack = new SolidBrush(dataGridViewItems.DefaultCellStyle.BackColor))
                        e.Graphics.FillRectangle(brushBack, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height);
                    brushForeColor = Brushes.Black;
                }

                // Cell Boarder
                Pen p = new Pen(Brushes.DarkGray, 1);
                e.Graphics.DrawRectangle(p, e.CellBounds.X - 1, e.CellBounds.Y - 1, e.CellBounds.Width, e.CellBounds.Height);
                p.Dispose();

                if (e.ColumnIndex == 0)
                {
                    // The last two rows never show a toggle. Painting forces their expand value to
                    // 0, and CellClick then ignores them.
                    if (e.RowIndex >= dataGridViewItems.RowCount - 2)
                    {
                        if ((uint)m_dtItems.Rows[e.RowIndex][e.ColumnIndex] != 0)
                            m_dtItems.Rows[e.RowIndex][e.ColumnIndex] = 0;
                        e.Graphics.DrawString(" ", e.CellStyle.Font, brushForeColor, e.CellBounds.X + iXOffset, e.CellBounds.Y + iYOffset);
                    }
                    else if ((uint)m_dtItems.Rows[e.RowIndex][e.ColumnIndex] == 1)
                    {
                        e.Graphics.DrawString("+", e.CellStyle.Font, brushForeColor, e.CellBounds.X + iXOffset, e.CellBounds.Y + iYOffset);
                    }
                    else if ((uint)m_dtItems.Rows[e.RowIndex][e.ColumnIndex] == 2)
                    {
                        e.Graphics.DrawString("-", e.CellStyle.Font, brushForeColor, e.CellBounds.X + iXOffset, e.CellBounds.Y + iYOffset);
                    }
                    e.Handled = true;
                }
                else if (e.ColumnIndex == 1)
                {
                    // Zero means a field row with no button. Any other value is a button, which
                    // counts as pressed once it reaches BUTTON_ENTER_CELL.
                    uint index = (uint)e.Value;

                    // Button
                    if (index != 0)
                    {
                        // Values below BUTTON_ENTER_CELL draw a raised button face; values at or
                        // above it draw the shadowed, pressed face.
                        if ((uint)m_dtItems.Rows[e.RowIndex][e.ColumnIndex] < BUTTON_ENTER_CELL)
                        {
                            using (Brush brushButton = new SolidBrush(SystemColors.ButtonFace))
                                e.Graphics.FillRectangle(brushButton, e.CellBounds.X + 2, e.CellBounds.Y + 2, e.CellBounds.Width - 4, e.CellBounds.Height - 4);
                            p = new Pen(SystemColors.ControlDarkDark, 1.5f);
                            e.Graphics.DrawRectangle(p, e.CellBounds.X + 1, e.CellBounds.Y + 1, e.CellBounds.Width - 4, e.CellBounds.Height - 4);
                            p.Dispose();
                            e.Graphics.DrawString("Add", e.CellStyle.Font, Brushes.Black, e.CellBounds.X + iXOffset, e.CellBounds.Y + iYOffset);
                        }
                        else
                        {
                            // Down
                            using (Brush brushButton = new SolidBrush(SystemColors.ButtonShadow))
                                e.Graphics.FillRectangle(brushButton, e.CellBounds.X + 2, e.CellBounds.Y + 2, e.CellBounds.Width - 4, e.CellBounds.Height - 4);
                            p = new Pen(SystemColors.ControlDarkDark, 1.5f);
                            e.Graphics.DrawRectangle(p, e.CellBounds.X + 1, e.CellBounds.Y + 1, e.CellBounds.Width - 4, e.CellBounds.Height - 4);
                            p.Dispose();
                            e.Graphics.DrawString("Add", e.CellStyle.Font, brushForeColor, e.CellBounds.X + iXOffset, e.CellBounds.Y + iYOffset);
                        }
                    }
                    e.Handled = true;
                }
                else if (e.ColumnIndex == 4)
                {
                    // Unrecognised direction codes print an empty string but still mark the cell
                    // handled.
                    int index = (int)e.Value;
                    string str = "";
                    if (index == 3)
                        str = "Up/Down";
                    else if (index == 2)
                        str = "Down";
                    else if (index == 1)
                        str = "Up";
                    e.Graphics.DrawString(str, e.CellStyle.Font, brushForeColor, e.CellBounds.X + iXOffset, e.CellBounds.Y + iYOffset);
                    e.Handled = true;
                }
                else if (e.ColumnIndex == 2)
                {
                    // Offsets print as 8 hex digits, so 0x10 shows as 00000010. The field-row
                    // marker 0xFFFFFFFF prints blank.
                    string strValue = String.Format("{0:X8}", e.Value);
                    if ((uint)e.Value == 0xFFFFFFFF)
                        strValue = "";
                    e.Graphics.DrawString(strValue, e.CellStyle.Font, brushForeColor, e.CellBounds.X + iXOffset, e.CellBounds.Y + iYOffset);
                    e.Handled = true;
                }
                else if (e.ColumnIndex == 3)
                {
                    uint range = (uint)e.Value;
                    int start = 0;
                    int end = 0;
                    // Finds the lowest set bit as start, then walks up to the last bit of that
                    // first run as end, and prints end:start. Example: 0x00000F00 gives start 8
                    // and end 11, shown as 11:8; 0xFFFFFFFF shows as 31:0.
                    for (start = 0; start < 32; start++)
                    {
                        if (((range >> start) & 0x1) == 1)
                        {
                            break;
                        }
                    }

                    // When the lowest set bit is 31, or the mask is 0 and start ran to 32, end is
                    // set to 31; a zero mask therefore prints 31:32.
                    if (start < 31)
                    {
                        end = start + 1;
                        for (; end < 32; end++)
                        {
                            if (((range >> end) & 0x1) == 0)
                            {
                                end--;
                                break;
                            }
                        }
                        // A run that reaches bit 31 leaves end at 32 after the loop, so it is
                        // clamped back to 31.
                        if (end > 31)
                            end = 31;
                    }
                    else
                    {
                        end = 31;
                    }
                    string strValue = String.Format("{1}:{0}", start, end);
                    e.Graphics.DrawString(strValue, e.CellStyle.Font, brushForeColor, e.CellBounds.X + iXOffset, e.CellBounds.Y + iYOffset);
                    e.Handled = true;
                }
                else if (e.ColumnIndex == 5)
                {
                    string strValue = (string)e.Value;
                    e.Graphics.DrawString(strValue, e.CellStyle.Font, brushForeColor, e.CellBounds.X + iXOffset, e.CellBounds.Y + iYOffset);
                    e.Handled = true;
                }
            }
        }

        private void dataGridViewItems_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            if (e.ColumnIndex == 0)
            {
                // State 1 is collapsed. Clicking shows the following rows while they are field
                // rows, with expand 0 and offset 0xFFFFFFFF, stopping before the last two rows.
                if ((uint)m_dtItems.Rows[e.RowIndex][0] == 1)
                {
                    if (e.RowIndex < dataGridViewItems.RowCount - 2)
                    {
                        for (int i = e.RowIndex + 1; (uint)m_dtItems.Rows[i][0] == 0 && (uint)m_dtItems.Rows[i][2] == 0xffffffff && i < dataGridViewItems.RowCount - 2; i++)
                        {
                            dataGridViewItems.Rows[i].Visible = true;
                            // The loop bound stops short of the last two rows, so when the walk
                            // reaches the third-to-last row those two are shown explicitly.
                            if (i == dataGridViewItems.RowCount - 3)
                            {
                                dataGridViewItems.Rows[i + 1].Visible = true;
                                dataGridViewItems.Rows[i + 2].Visible = true;
                            }
                        }
                    }
                    // Marks the row expanded, so the painter draws '-' and the next click
                    // collapses it. Invalidate is needed because the glyph comes from the table
                    // value.
                    m_dtItems.Rows[e.RowIndex][0] = 2;
                    dataGridViewItems.Invalidate();
                }
                else if ((uint)m_dtItems.Rows[e.RowIndex][0] == 2)
                {
                    if (e.RowIndex < dataGridViewItems.RowCount - 2)
                    {
                        for (int i = e.RowIndex + 1; (uint)m_dtItems.Rows[i][0] == 0x0 && (uint)m_dtItems.Rows[i][2] == 0xffffffff && i < dataGridViewItems.RowCount - 2; i++)
                        {
                            dataGridViewItems.Rows[i].Visible = false;
                            // Of the last two rows, only field rows are hidden with it.
                            if (i == dataGridViewItems.RowCount - 3 && (uint)m_dtItems.Rows[i + 1][2] == 0xffffffff)
                            {
                                dataGridViewItems.Rows[i + 1].Visible = false;
                                if ((uint)m_dtItems.Rows[i + 2][2] == 0xffffffff)
                                    dataGridViewItems.Rows[i + 2].Visible = false;
                            }
                        }
                    }
                    // Back to collapsed, painted as '+'.
                    m_dtItems.Rows[e.RowIndex][0] = 1;
                    dataGridViewItems.Invalidate();
                }
            }
        }

        // Row under the pointer as a press begins; the cell mouse handlers act on it. Under Mono a press
        // that makes a row current can scroll the grid first (its scroll-into-view counts the hidden
        // field rows), and the events that follow would name the row moved under the pointer. A
        // double-click's second press is at the same point, so it keeps the first press's row.
        int m_nDownRow = -1;
        private void dataGridViewItems_MouseDown(object sender, MouseEventArgs e)
        {
            // HitTest gives -1 over the header or empty area, and the cell handlers then return
            // early.
            if (e.Clicks == 1)
                m_nDownRow = dataGridViewItems.HitTest(e.X, e.Y).RowIndex;
        }

        // A release that the scroll left below the last row raises no cell events under Mono; its
        // release and click (or double-click) still belong to the cell pressed, now the current one.
        private void dataGridViewItems_MouseUp(object sender, MouseEventArgs e)
        {
            // Acts only when a row was recorded at press time and the release lands outside every
            // grid element. A release over a cell is left to the grid's own cell events.
            if (m_nDownRow < 0 || dataGridViewItems.HitTest(e.X, e.Y).Type != DataGridViewHitTestType.None)
                return;
            int nColumn = dataGridViewItems.CurrentCell.ColumnIndex;
            if (e.Clicks == 1)
                dataGridViewItems_CellMouseClick(sender, new DataGridViewCellMouseEventArgs(nColumn, m_nDownRow, e.X, e.Y, e));
            else
                dataGridViewItems_CellDoubleClick(sender, new DataGridViewCellEventArgs(nColumn, m_nDownRow));
            // Mouse-up is raised last, so a pressed Add value drops back below BUTTON_ENTER_CELL
            // after the click or double-click has run.
            dataGridViewItems_CellMouseUp(sender, new DataGridViewCellMouseEventArgs(nColumn, m_nDownRow, e.X, e.Y, e));
        }

        private void dataGridViewItems_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            // The row is replaced by the one recorded at press time, so press and release always
            // adjust the same table row.
            e = new DataGridViewCellMouseEventArgs(e.ColumnIndex, m_nDownRow, e.X, e.Y, e);
            if (e.RowIndex < 0)
                return;
            if (e.ColumnIndex == 1)
            {
                // Modulo removes the pressed offset and leaves an unpressed value as it is, for
                // example 1 % 0x1000 = 1.
                m_dtItems.Rows[e.RowIndex][e.ColumnIndex] = (uint)m_dtItems.Rows[e.RowIndex][e.ColumnIndex] % BUTTON_ENTER_CELL;
            }
        }

        private void dataGridViewItems_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            e = new DataGridViewCellMouseEventArgs(e.ColumnIndex, m_nDownRow, e.X, e.Y, e);
            if (e.RowIndex < 0)
                return;
            if (e.ColumnIndex == 1)
            {
                // Pressing raises the value by BUTTON_ENTER_CELL, so the painter shows the pressed
                // face until release.
                m_dtItems.Rows[e.RowIndex][e.ColumnIndex] = (uint)m_dtItems.Rows[e.RowIndex][e.ColumnIndex] + BUTTON_ENTER_CELL;
            }
        }

        private void dataGridViewItems_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            e = new DataGridViewCellMouseEventArgs(e.ColumnIndex, m_nDownRow, e.X, e.Y, e);
            if (e.RowIndex < 0)
                return;

            int nRow = e.RowIndex;
            if (e.ColumnIndex == 1)
            {
                uint ulOffset = 0;
                uint ulRange = 0;
                uint ulPort = 0;
                uint ulValue = 0;

                ulOffset = (uint)m_dtItems.Rows[nRow]["m_nOffset"];
                ulRange = (uint)m_dtItems.Rows[nRow]["m_nRange"];
                // The port argument is taken from the row's m_nExpendButton column as it stands.
                ulPort = (uint)m_dtItems.Rows[nRow]["m_nExpendButton"];

                // The target is the page in the currently selected tab, so tabControl needs at
                // least one page shown.
                EepromContents datasheet_page = tabControl.Controls[tabControl.SelectedIndex].Controls[0] as EepromContents;

                // Adds the register row and then every field row that follows it to the selected
                // page. Field rows go in with tile and port -1 and the value read for the register.
                do
                {
                    // Register rows read a live value: from config space when m_nSelect is 0,
                    // otherwise over I2C.
                    if (m_nSelect == 0 && ulOffset != 0xffffffff)
                    {
                        ulValue = m_xPCI.ReadCFG((int)ulOffset);
                    }
                    else if (ulOffset != 0xffffffff)
                    {
                        ulValue = m_xI2C.ReadReg(ulOffset);
                    }

                    if (ulOffset == 0xffffffff)
                    {
                        datasheet_page.AddContentItem(0, -1, -1, ulOffset, ulRange, ulValue, (string)m_dtItems.Rows[nRow]["m_strRegisterString"], 1);
                    }
                    else
                    {
                        datasheet_page.AddContentItem(ulPort, 0, 0, ulOffset, ulRange, ulValue, (string)m_dtItems.Rows[nRow]["m_strRegisterString"], 1);
                    }

                    // Moves to the next row. The loop repeats only while that row is a field row,
                    // so one click adds a register and its fields but stops before the next
                    // register, or at the table end.
                    nRow++;
                    if (nRow >= m_dtItems.Rows.Count)
                        break;
                    ulOffset = (uint)m_dtItems.Rows[nRow]["m_nOffset"];
                    ulRange = (uint)m_dtItems.Rows[nRow]["m_nRange"];
                } while (ulOffset == 0xFFFFFFFF);

                // Save becomes available once the page has content.
                buttonSaveFile.Enabled = true;
            }
        }

        private void dataGridViewItems_Resize(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            int nWidth = control.Size.Width;

            // Subtracts every column width except the last two (description and the hidden
            // attribute), then gives description the remainder less the scroll bar. Example: an
            // 846-pixel grid with 20+60+70+80+60 = 290 of fixed columns and a 17-pixel scroll bar
            // leaves 539.
            for (int i = 0; i < dataGridViewItems.Columns.Count - 2; i++)
            {
                nWidth -= dataGridViewItems.Columns[i].Width;
            }

            // Before the grid is bound there are no columns, and this guard skips the assignment.
            if (dataGridViewItems.Columns.Count >= 2)
                dataGridViewItems.Columns[dataGridViewItems.Columns.Count - 2].Width = nWidth - SystemInformation.VerticalScrollBarWidth;
        }

        /// <summary>
        /// Fills m_dtItems from the database lines and marks which registers have fields. It hides
        /// every field row so each register starts collapsed, and on the first I2C load it enlarges
        /// the layout.
        /// </summary>
        private void LoadItems(Object context)
        {
            List<string> contents = context as List<string>;
            string[] strComponent = null;

            // Nothing loads until an interface has been assigned.
            if (m_xPCI == null && m_xI2C == null)
                return;

            uint ulOffset = 0;
            uint ulRange = 0;

            // The table is cleared and the grid unbound before InitializeDataGridViewItems rebinds
            // it; rows added below then appear through the binding.
            m_dtItems.Clear();
            dataGridViewItems.DataSource = null;
            dataGridViewItems.Refresh();

            InitializeDataGridViewItems();

            for (int i = 0; i < contents.Count; i++)
            {
                // Each line is offset, range, description, direction and attribute. Offset and
                // range are hex, direction and attribute decimal. A blank line is skipped; other
                // lines with fewer than five comma fields throw.
                strComponent = contents[i].Split(',');
                if (strComponent.Length > 1)
                {
                    // Range is parsed before the offset test, so register rows and field rows both
                    // carry it.
                    ulRange = Convert.ToUInt32(strComponent[1], 16);
                    // A first field of two tabs, nothing, or eight spaces marks a field row, which
                    // gets offset 0xFFFFFFFF.
                    if (strComponent[0] == "\t\t" | strComponent[0] == "" | strComponent[0] == "        ")
                    {
                        ulOffset = 0xffffffff;
                    }
                    else
                    {
                        // ulOffset still holds the previous line's offset here. If that line was a
                        // register, no field rows followed it, so the row's expand state is
                        // cleared and it shows no toggle. Example: registers at 0x10 and 0x14 on
                        // consecutive lines leave row 0x10 without '+'.
                        if ((ulOffset != 0xffffffff) && (i > 0))
                        {
                            m_dtItems.Rows[m_dtItems.Rows.Count - 1][0] = 0;
                        }
                        // Register offsets are hex text, so 1C gives 0x1C.
                        ulOffset = Convert.ToUInt32(strComponent[0], 16);
                    }

                    DataRow dataRow = m_dtItems.NewRow();

                    // Register rows start collapsed and with an Add button; field rows get
                    // neither.
                    if (ulOffset == 0xffffffff)
                    {
                        dataRow["m_nExpendButton"] = 0;
                        dataRow["m_nAddButton"] = 0;
                    }
                    else
                    {
                        dataRow["m_nExpendButton"] = 1;
                        dataRow["m_nAddButton"] = 1;
                    }
                    dataRow["m_nDirection"] = Convert.ToInt32(strComponent[3]);
                    dataRow["m_nOffset"] = ulOffset;
                    dataRow["m_nRange"] = ulRange;
                    dataRow["m_strRegisterString"] = strComponent[2];
                    // The attribute is decimal text; the UInt32 column converts it on assignment.
                    dataRow["m_nAttribute"] = strComponent[4];

                    m_dtItems.Rows.Add(dataRow);
                }
            }

            dataGridViewItems.ClearSelection();

            // Hides every field row; the register rows stay visible, and CellClick reveals their
            // fields.
            for (int i = 0; i < m_dtItems.Rows.Count; i++)
            {
                if (((uint)m_dtItems.Rows[i][0] == 0) && ((uint)m_dtItems.Rows[i][2] == 0xffffffff))
                {
                    dataGridViewItems.Rows[i].Visible = false;
                }
            }

            // Runs once, on the first I2C load. The buttons move down 115 pixels, the tab control
            // and the first page grow by 115, and ECSize is set to 1 on that page. m_nLoad keeps
            // later loads from moving them again.
            if ((m_nLoad == 0) & (m_xI2C != null)) {
                // TabControl contents enlarge 115
                Point offset = buttonLoadFile.Location;
                offset.Y += 115;
                buttonLoadFile.Location = offset;
                offset = buttonSaveFile.Location;
                offset.Y += 115;
                buttonSaveFile.Location = offset;
                offset = buttonRead.Location;
                offset.Y += 115;
                buttonRead.Location = offset;
                offset = buttonProgram.Location;
                offset.Y += 115;
                buttonProgram.Location = offset;
                offset = buttonErase.Location;
                offset.Y += 115;
                buttonErase.Location = offset;
                Size offset1 = tabControl.Size;
                offset1.Height += 115;
                tabControl.Size = offset1;
                Size offset2 = eepromContents_P0.Size;
                offset2.Height += 115;
                eepromContents_P0.Size = offset2;
                eepromContents_P0.ECSize = 1;
                m_nLoad = 1;
            }
        }

        private void dataGridViewItems_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            e = new DataGridViewCellEventArgs(e.ColumnIndex, m_nDownRow);
            if (e.RowIndex < 0)
                return;

            // The attribute holds the datasheet page, formatted to four digits. Page 37 gives the
            // argument /A "page=0037" followed by the datasheet file name.
            uint nPage = (uint)m_dtItems.Rows[e.RowIndex]["m_nAttribute"];
            string strArguments = String.Format("/A \"page={0:D4}\" ", nPage);
            // Only the description column opens the datasheet, and only for rows with a nonzero
            // page. The PDF name is relative, so it resolves against the working directory.
            if (e.ColumnIndex == 5)
            {
                if (nPage != 0)
                {
                    Process process = new Process();
                    process.StartInfo.FileName = "AcroRd32.exe";
                    process.StartInfo.Arguments = strArguments + datasheet;
                    process.Start();
                }
            }
        }

        /// <summary>
        /// Polls EEPROM_CTRL up to 400 times, sleeping 2 ms before each read, until EEPROM_Start
        /// reads back 0. It returns true as soon as the bit clears, and false after all 400 polls,
        /// a wait of at least 800 ms.
        /// </summary>
        private bool EepromWaitForStop()
        {
            int i;
            for (i = 0; i < 400; i++)
            {
                Thread.Sleep(2);
                // every 2 ms test if eeprom is ready
                if (m_nSelect == 0)
                {
                    if ((m_xPCI.ReadCFG(EEPROM_CTRL) & EEPROM_Start) == 0)
                    {
                        break;
                    }
                }
                else
                {
                    if ((m_xI2C.ReadReg(EEPROM_CTRL) & EEPROM_Start) == 0)
                    {
                        break;
                    }
                }
            }
            // i reaches 400 only when the loop ran out without a break.
            if (i == 400)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Repeats a status command until the result has none of the EEPROM_Busy bits set. Each
        /// round issues the command, waits for completion, sleeps 100 ms and reads
        /// EEPROM_ADDRESS_DATA. It gives up after 400 rounds (over 40 s), or at once if a status
        /// command does not complete.
        /// </summary>
        private bool EepromCheckBusy()
        {
            int i;
            int data = 0;
            for (i = 0; i < 400; i++)
            {
                //EEPROM_ADDRESS_DATA = 780
                // Eeprom status
                if (m_nSelect == 0)
                {
                    m_xPCI.WriteCFG(EEPROM_CTRL, EEPROM_Status | EEPROM_Over64K);
                    m_xPCI.WriteCFG(EEPROM_CTRL, EEPROM_Status | EEPROM_Over64K | EEPROM_Start);
                }
                else
                {
                    m_xI2C.WriteReg(EEPROM_CTRL, EEPROM_Status | EEPROM_Over64K);
                    m_xI2C.WriteReg(EEPROM_CTRL, EEPROM_Status | EEPROM_Over64K | EEPROM_Start);
                }
                if (!EepromWaitForStop())
                    return false;

                // The pause applies every round, so a part that stays busy for one second costs
                // about ten rounds.
                Thread.Sleep(100);
                if (m_nSelect == 0)
                    data = (int)m_xPCI.ReadCFG(EEPROM_ADDRESS_DATA);
                else
                    data = (int)m_xI2C.ReadReg(EEPROM_ADDRESS_DATA);

                if ((data & EEPROM_Busy) == 0)
                {
                    break;
                }
            }

            if (i == 400)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Issues write enable and then the erase command, waiting for each to complete, then polls
        /// status until the part is not busy. Any timeout returns false, which the worker threads
        /// use to decide on a retry.
        /// </summary>
        private bool EepromErase()
        {
            // Eeprom WE
            if (m_nSelect == 0)
            {
                // Write enable goes first; the erase command follows only after it has completed.
                m_xPCI.WriteCFG(EEPROM_CTRL, EEPROM_WriteEnable | EEPROM_Over64K);
                m_xPCI.WriteCFG(EEPROM_CTRL, EEPROM_WriteEnable | EEPROM_Over64K | EEPROM_Start);
            }
            else
            {
                m_xI2C.WriteReg(EEPROM_CTRL, EEPROM_WriteEnable | EEPROM_Over64K);
                m_xI2C.WriteReg(EEPROM_CTRL, EEPROM_WriteEnable | EEPROM_Over64K | EEPROM_Start);
            }
            if (!EepromWaitForStop())
                return false;

            // Eeprom Er
            if (m_nSelect == 0)
            {
                m_xPCI.WriteCFG(EEPROM_CTRL, EEPROM_Erase | EEPROM_Over64K);
                m_xPCI.WriteCFG(EEPROM_CTRL, EEPROM_Erase | EEPROM_Over64K | EEPROM_Start);
            }
            else
            {
                m_xI2C.WriteReg(EEPROM_CTRL, EEPROM_Erase | EEPROM_Over64K);
                m_xI2C.WriteReg(EEPROM_CTRL, EEPROM_Erase | EEPROM_Over64K | EEPROM_Start);
            }
            if (!EepromWaitForStop())
                return false;

            // Eeprom Busy Check
            if (!EepromCheckBusy())
                return false;

            return true;
        }

        /// <summary>
        /// Reads one 16-bit word at a byte offset. The offset goes to EEPROM_ADDRESS_DATA, a read
        /// command runs, and the word comes back in bits 31..16. A command that never completes
        /// returns 0, the same value a stored zero word gives.
        /// </summary>
        private int EepromReadWord(int nOffset)
        {
            int data = 0;
            // EEPROM Address
            // EEPROM CTL
            // Eeprom RE
            if (m_nSelect == 0)
            {
                m_xPCI.WriteCFG(EEPROM_ADDRESS_DATA, (uint)nOffset);
                m_xPCI.WriteCFG(EEPROM_CTRL, EEPROM_Read | EEPROM_Over64K);
                m_xPCI.WriteCFG(EEPROM_CTRL, EEPROM_Read | EEPROM_Over64K | EEPROM_Start);
            }
            else
            {
                m_xI2C.WriteReg(EEPROM_ADDRESS_DATA, (uint)nOffset);
                m_xI2C.WriteReg(EEPROM_CTRL, EEPROM_Read | EEPROM_Over64K);
                m_xI2C.WriteReg(EEPROM_CTRL, EEPROM_Read | EEPROM_Over64K | EEPROM_Start);
            }
            if (!EepromWaitForStop())
                return 0;

            // The cast to int makes the shift arithmetic when bit 31 is set, and the mask on the
            // next line removes the sign bits. Example: 0x15160004 gives 0x1516.
            if (m_nSelect == 0)
                data = (int)m_xPCI.ReadCFG(EEPROM_ADDRESS_DATA) >> 16;
            else
                data = (int)m_xI2C.ReadReg(EEPROM_ADDRESS_DATA) >> 16;

            data &= 0xFFFF;
            return data;
        }

        /// <summary>
        /// Writes one 16-bit word: write enable, then the combined data and offset value and a
        /// write command, then a busy poll. Returns false if any step times out.
        /// </summary>
        private bool EepromWriteWord(int nOffset, int nData)
        {
            // Eeprom WE
            if (m_nSelect == 0)
            {
                m_xPCI.WriteCFG(EEPROM_CTRL, EEPROM_WriteEnable | EEPROM_Over64K);
                m_xPCI.WriteCFG(EEPROM_CTRL, EEPROM_WriteEnable | EEPROM_Over64K | EEPROM_Start);
            }
            else
            {
                m_xI2C.WriteReg(EEPROM_CTRL, EEPROM_WriteEnable | EEPROM_Over64K);
                m_xI2C.WriteReg(EEPROM_CTRL, EEPROM_WriteEnable | EEPROM_Over64K | EEPROM_Start);
            }
            if (!EepromWaitForStop())
                return false;

            // EEPROM Address
            // EEPROM DATA
            // EEPROM Write
            nData <<= 16;
            // Data goes in the high half and the offset in the low half. Example: offset 0x0004
            // with data 0x1516 gives 0x15160004. Offsets above 0xFFFF lose their upper bits here.
            nData |= (nOffset & 0xFFFF);
            if (m_nSelect == 0)
            {
                m_xPCI.WriteCFG(EEPROM_ADDRESS_DATA, (uint)nData);
                m_xPCI.ReadCFG(EEPROM_ADDRESS_DATA);
                m_xPCI.WriteCFG(EEPROM_CTRL, EEPROM_Write | EEPROM_Over64K);
                m_xPCI.WriteCFG(EEPROM_CTRL, EEPROM_Write | EEPROM_Over64K | EEPROM_Start);
            }
            else
            {
                m_xI2C.WriteReg(EEPROM_ADDRESS_DATA, (uint)nData);
                m_xI2C.ReadReg(EEPROM_ADDRESS_DATA);
                m_xI2C.WriteReg(EEPROM_CTRL, EEPROM_Write | EEPROM_Over64K);
                m_xI2C.WriteReg(EEPROM_CTRL, EEPROM_Write | EEPROM_Over64K | EEPROM_Start);
            }
            if (!EepromWaitForStop())
                return false;

            // Eeprom Busy Check
            if (!EepromCheckBusy())
                return false;

            return true;
        }

        /// <summary>
        /// Program worker. It probes the addressing flag and test-writes a few words, erasing the
        /// part first if that test fails. It then programs each page shown in tabControl and
        /// finally calls EepromReadThreadProc to read the result back into the view.
        /// </summary>
        private void EepromWriteThreadProc()
        {
            // Compare
            int nRetry = 0;
            string strStatus = "";
            // Each program pass starts with the flag set and clears it only if the probe below
            // reads equal words at 0x000 and 0x004.
            EEPROM_Over64K = 0x80000000;
            EepromWriteWord(0x000, 0xA55A);
            EepromWriteWord(0x002, 0x5AA5);
            EepromWriteWord(0x004, 0xAA55);

            int data1 = EepromReadWord(0x000);
            int data2 = EepromReadWord(0x002);
            int data3 = EepromReadWord(0x004);

            // Three different patterns were written, so equal reads at 0x000 and 0x004 mean those
            // two writes did not end up as separate words with the flag set. The flag is then
            // cleared for the rest of the pass.
            if (data1 == data3)
                EEPROM_Over64K = 0;

            EepromWriteWord(0x000, 0x5AA5);
            EepromWriteWord(0x002, 0xA55A);
            EepromWriteWord(0x004, 0x55AA);

            // Word 0x002 should now read 0xA55A. Any other value sends the pass through a chip
            // erase before programming; otherwise it programs straight over the old contents,
            // whose first words the test patterns have already replaced.
            data2 = EepromReadWord(0x002);
            if (data2 != 0xA55A)
            {
                // Status updates go through Invoke because this method runs on the worker thread;
                // the else branch covers a call made on the UI thread.
                if (buttonProgram.InvokeRequired)
                {
                    buttonProgram.Invoke(new MethodInvoker(() =>
                    {
                        if (m_xProgressMessage != null)
                        {
                            m_xProgressMessage.Text = "Erase";
                            m_xProgressMessage.Invalidate();
                        }
                    }));
                }
                else
                {
                    if (m_xProgressMessage != null)
                    {
                        m_xProgressMessage.Text = "Erase";
                        m_xProgressMessage.Invalidate();
                    }
                }
                // The condition calls EepromErase before the retry test, so erase is attempted up
                // to three times. bErased holds whether the last attempt succeeded.
                bool bErased;
                while (!(bErased = EepromErase()) && nRetry < 2)
                {
                    nRetry++;
                    if (buttonProgram.InvokeRequired)
                    {
                        buttonProgram.Invoke(new MethodInvoker(() =>
                        {
                            if (m_xProgressMessage != null)
                            {
                                m_xProgressMessage.Text = "Erase, Retry = " + nRetry.ToString();
                                m_xProgressMessage.Invalidate();
                            }
                        }));
                    }
                    else
                    {
                        if (m_xProgressMessage != null)
                        {
                            m_xProgressMessage.Text = "Erase, Retry = " + nRetry.ToString();
                            m_xProgressMessage.Invalidate();
                        }
                    }
                }
                strStatus = "Done";
                if (!bErased)
                {
                    strStatus = "Erase Fail";
                    MessageBox.Show(strStatus);
                }
                else
                {
                    byte[] contents;
                    int nData = 0;

                    int nOffset = 0;
                    EepromContents EEPROM_Page;
                    // Pages are written in tab order, and nOffset starts at 0 for each page.
                    for (int p = 0; p < tabControl.Controls.Count; p++)
                    {
                        EEPROM_Page = tabControl.Controls[p].Controls[0] as EepromContents;
                        contents = EEPROM_Page.GetContents();

                        nOffset = 0;
                        if (buttonProgram.InvokeRequired)
                        {
                            buttonProgram.Invoke(new MethodInvoker(() =>
                            {
                                if (m_xProgressMessage != null)
                                {
                                    m_xProgressMessage.Text = "Program";
                                    m_xProgressMessage.Invalidate();
                                }
                                if (m_xProgressBar != null)
                                {
                                    m_xProgressBar.Minimum = 0;
                                    m_xProgressBar.Maximum = contents.Length;
                                    m_xProgressBar.Value = 0;
                                    m_xProgressBar.Visible = true;
                                    m_xProgressBar.Invalidate();
                                }
                            }));
                        }
                        else
                        {
                            if (m_xProgressMessage != null)
                            {
                                m_xProgressMessage.Text = "Program";
                                m_xProgressMessage.Invalidate();
                            }
                            if (m_xProgressBar != null)
                            {
                                m_xProgressBar.Minimum = 0;
                                m_xProgressBar.Maximum = contents.Length;
                                m_xProgressBar.Value = 0;
                                m_xProgressBar.Visible = true;
                                m_xProgressBar.Invalidate();
                            }
                        }

                        // Image layout: 0x1516 at nOffset, the byte length at +2, data from +4,
                        // 0x1516 again after the data and the checksum two bytes later. Example:
                        // 16 data bytes put 0x1516 at 0, 16 at 2, data at 4..19, 0x1516 at 20 and
                        // the checksum at 22.
                        nData = 0x1516;
                        if (!EepromWriteWord(nOffset, nData & 0xffff))
                        {
                            strStatus = "Write Fail";
                            MessageBox.Show(strStatus);
                            break;
                        }
                        nData = contents.Length;
                        if (!EepromWriteWord(nOffset + 2, nData & 0xffff))
                        {
                            strStatus = "Write Fail";
                            MessageBox.Show(strStatus);
                            break;
                        }
                        nOffset = nOffset + 4;
                        for (int n = 0; n < contents.Length; n += 2)
                        {
                            // Bytes pair little-endian: byte n is the low half and byte n+1 the
                            // high half, so 0x78 then 0x56 becomes 0x5678. contents[n + 1] is read
                            // for every even n, so the byte count is expected to be even.
                            nData = contents[n + 1];
                            nData <<= 8;
                            nData |= contents[n];
                            if (!EepromWriteWord(nOffset + n, nData & 0xffff))
                            {
                                strStatus = "Write Fail";
                                MessageBox.Show(strStatus);
                                // This break leaves only the word loop; the strStatus test after
                                // the loop ends the page loop as well.
                                break;
                            }

                            if (buttonProgram.InvokeRequired)
                            {
                                buttonProgram.Invoke(new MethodInvoker(() =>
                                {
                                    if (m_xProgressBar != null)
                                    {
                                        // Invoke is synchronous, so the lambda sees the current n
                                        // before the loop advances.
                                        m_xProgressBar.Value = n;
                                        m_xProgressBar.Invalidate();
                                    }
                                }));
                            }
                            else
                            {
                                if (m_xProgressBar != null)
                                {
                                    m_xProgressBar.Value = n;
                                    m_xProgressBar.Invalidate();
                                }
                            }
                        }
                        if (strStatus == "Write Fail")
                            break;

                        nData = 0x1516;
                        if (!EepromWriteWord(nOffset + contents.Length, nData & 0xffff))
                        {
                            strStatus = "Write Fail";
                            MessageBox.Show(strStatus);
                            break;
                        }

                        // Checksum over the data bytes only. Each byte is XORed into the high
                        // byte, followed by one left shift that also XORs in 0x1021 when bit 15
                        // was set. Example: the single byte 0x01 gives 0x0100, bit 15 is clear, so
                        // the result is 0x0200.
                        ushort wCRC = 0;
                        for (int n = 0; n < contents.Length; n++)
                        {
                            wCRC ^= (ushort)(contents[n] << 8);
                            if ((wCRC & 0x8000) != 0x0)
                                wCRC = (ushort)((wCRC << 1) ^ 0x1021);
                            else
                                wCRC <<= 1;
                        }
                        nData = wCRC;
                        if (!EepromWriteWord(nOffset + 2 + contents.Length, nData & 0xffff))
                        {
                            strStatus = "Write Fail";
                            MessageBox.Show(strStatus);
                            break;
                        }
                    }
                }
            }
            else
            {
                // Programming without an erase, with the same layout and checksum as the erase
                // branch.
                byte[] contents;
                int nData = 0;

                int nOffset = 0;
                EepromContents EEPROM_Page;
                for (int p = 0; p < tabControl.Controls.Count; p++)
                {
                    EEPROM_Page = tabControl.Controls[p].Controls[0] as EepromContents;
                    contents = EEPROM_Page.GetContents();

                    nOffset = 0;
                    if (buttonProgram.InvokeRequired)
                    {
                        buttonProgram.Invoke(new MethodInvoker(() =>
                        {
                            if (m_xProgressMessage != null)
                            {
                                m_xProgressMessage.Text = "Program";
                                m_xProgressMessage.Invalidate();
                            }
                            if (m_xProgressBar != null)
                            {
                                m_xProgressBar.Minimum = 0;
                                m_xProgressBar.Maximum = contents.Length;
                                m_xProgressBar.Value = 0;
                                m_xProgressBar.Visible = true;
                                m_xProgressBar.Invalidate();
                            }
                        }));
                    }
                    else
                    {
                        if (m_xProgressMessage != null)
                        {
                            m_xProgressMessage.Text = "Program";
                            m_xProgressMessage.Invalidate();
                        }
                        if (m_xProgressBar != null)
                        {
                            m_xProgressBar.Minimum = 0;
                            m_xProgressBar.Maximum = contents.Length;
                            m_xProgressBar.Value = 0;
                            m_xProgressBar.Visible = true;
                            m_xProgressBar.Invalidate();
                        }
                    }

                    nData = 0x1516;
                    if (!EepromWriteWord(nOffset, nData & 0xffff))
                    {
                        strStatus = "Write Fail";
                        MessageBox.Show(strStatus);
                        break;
                    }
                    nData = contents.Length;
                    if (!EepromWriteWord(nOffset + 2, nData & 0xffff))
                    {
                        strStatus = "Write Fail";
                        MessageBox.Show(strStatus);
                        break;
                    }
                    nOffset = nOffset + 4;
                    for (int n = 0; n < contents.Length; n += 2)
                    {
                        nData = contents[n + 1];
                        nData <<= 8;
                        nData |= contents[n];
                        if (!EepromWriteWord(nOffset + n, nData & 0xffff))
                        {
                            strStatus = "Write Fail";
                            MessageBox.Show(strStatus);
                            break;
                        }

                        if (buttonProgram.InvokeRequired)
                        {
                            buttonProgram.Invoke(new MethodInvoker(() =>
                            {
                                if (m_xProgressBar != null)
                                {
                                    m_xProgressBar.Value = n;
                                    m_xProgressBar.Invalidate();
                                }
                            }));
                        }
                        else
                        {
                            if (m_xProgressBar != null)
                            {
                                m_xProgressBar.Value = n;
                                m_xProgressBar.Invalidate();
                            }
                        }
                    }
                    if (strStatus == "Write Fail")
                        break;

                    nData = 0x1516;
                    if (!EepromWriteWord(nOffset + contents.Length, nData & 0xffff))
                    {
                        strStatus = "Write Fail";
                        MessageBox.Show(strStatus);
                        break;
                    }

                    ushort wCRC = 0;
                    for (int n = 0; n < contents.Length; n++)
                    {
                        wCRC ^= (ushort)(contents[n] << 8);
                        if ((wCRC & 0x8000) != 0x0)
                            wCRC = (ushort)((wCRC << 1) ^ 0x1021);
                        else
                            wCRC <<= 1;
                    }
                    nData = wCRC;
                    if (!EepromWriteWord(nOffset + 2 + contents.Length, nData & 0xffff))
                    {
                        strStatus = "Write Fail";
                        MessageBox.Show(strStatus);
                        break;
                    }
                }
            }
            // Re-enables the buttons and shows the final status; the read-back below then replaces
            // that status with its own.
            if (buttonProgram.InvokeRequired)
            {
                buttonProgram.Invoke(new MethodInvoker(() =>
                {
                    buttonLoadFile.Enabled = true;
                    buttonSaveFile.Enabled = true;
                    buttonRead.Enabled = true;
                    buttonProgram.Enabled = true;
                    buttonProgram.Enabled = true;
                    buttonErase.Enabled = true;
                    if (m_xProgressMessage != null)
                    {
                        m_xProgressMessage.Text = strStatus;
                        m_xProgressMessage.Invalidate();
                    }
                    if (m_xProgressBar != null)
                    {
                        m_xProgressBar.Visible = false;
                    }
                }));
            }
            else
            {
                buttonLoadFile.Enabled = true;
                buttonSaveFile.Enabled = true;
                buttonRead.Enabled = true;
                buttonProgram.Enabled = true;
                buttonProgram.Enabled = true;
                buttonErase.Enabled = true;
                if (m_xProgressMessage != null)
                {
                    m_xProgressMessage.Text = strStatus;
                    m_xProgressMessage.Invalidate();
                }
                if (m_xProgressBar != null)
                {
                    m_xProgressBar.Visible = false;
                }
            }

            // Runs on this same worker thread, so the programmed image is read back and parsed
            // into page 0 before the thread ends.
            EepromReadThreadProc();
        }

        /// <summary>
        /// Starts programming only when the first saved page has content, whether or not that page
        /// is currently shown. The worker re-enables the buttons when it finishes.
        /// </summary>
        private void buttonProgram_Click(object sender, EventArgs e)
        {
            EepromContents EEPROM_Page = m_listPages[0].Controls[0] as EepromContents;
            byte[] contents = EEPROM_Page.GetContents();

            if (contents.Length != 0)
            {
                buttonLoadFile.Enabled = false;
                buttonSaveFile.Enabled = false;
                buttonRead.Enabled = false;
                buttonProgram.Enabled = false;
                buttonProgram.Enabled = false;
                buttonErase.Enabled = false;

                m_threadButton = new Thread(EepromWriteThreadProc);
                m_threadButton.Start();
            }
            else
            {
                // With nothing to program, the status shows Done and no thread starts.
                m_xProgressMessage.Text = "Done";
            }
        }

        /// <summary>
        /// Words of the last partition read, header and length included; EepromReadThreadProc reads
        /// it directly after EepromReadPartition returns.
        /// </summary>
        List<int> m_lstContents;

        /// <summary>
        /// Reads the partition starting at byte nStart. After the addressing probe it checks for
        /// the 0x1516 header and reads the length word, then reads data words until the length is
        /// used up. Last it reads the trailer and checksum into rID and rCRC. Returns null when the
        /// header is missing.
        /// </summary>
        private int[] EepromReadPartition(int nStart)
        {
            int nOffset = 0;
            m_lstContents.Clear();
            int len = 0;
            int Fid = 0;
            int first = 0;
            int second = 0;
            EEPROM_Over64K = 0x80000000;
            first = EepromReadWord(0x000);
            second = EepromReadWord(0x002);
            Fid = EepromReadWord(0x004);
            // Equal words at 0x000 and 0x004 clear the addressing flag, as in the program probe; a
            // blank part reading 0xFFFF keeps it set.
            if ((first == Fid) & (first != 0xFFFF))
                EEPROM_Over64K = 0;
            int nData = EepromReadWord(nStart + nOffset);
            // A missing header returns null before any more is read, so rID and rCRC keep their
            // values from an earlier read.
            if (nData != 0x1516)
                return null;
            m_lstContents.Add(nData);
            nOffset = nOffset + 2;
            nData = EepromReadWord(nStart + nOffset);
            m_lstContents.Add(nData);
            nOffset = nOffset + 2;
            // len counts bytes, and each word read subtracts 2. Example: a length of 16 reads 8
            // data words at offsets 4..18, and the list ends with 10 entries.
            len = nData;

            if (buttonRead.InvokeRequired)
            {
                buttonRead.Invoke(new MethodInvoker(() =>
                {
                    if (m_xProgressMessage != null)
                    {
                        m_xProgressMessage.Text = "Read";
                        m_xProgressMessage.Invalidate();
                    }
                    if (m_xProgressBar != null)
                    {
                        m_xProgressBar.Minimum = 0;
                        m_xProgressBar.Maximum = nData;
                        m_xProgressBar.Value = nOffset;
                        m_xProgressBar.Visible = true;
                        m_xProgressBar.Invalidate();
                    }
                }));
            }
            else
            {
                if (m_xProgressMessage != null)
                {
                    m_xProgressMessage.Text = "Read";
                    m_xProgressMessage.Invalidate();
                }
                if (m_xProgressBar != null)
                {
                    m_xProgressBar.Minimum = 0;
                    m_xProgressBar.Maximum = nData;
                    m_xProgressBar.Value = nOffset;
                    m_xProgressBar.Visible = true;
                    m_xProgressBar.Invalidate();
                }
            }

            // The do-while reads at least one data word even when the length is 0, and an odd
            // length rounds up: a length of 5 reads three words.
            do
            {
                lock (m_xLock)
                {
                    nData = EepromReadWord(nStart + nOffset);
                    m_lstContents.Add(nData);
                    nOffset = nOffset + 2;

                    len = len - 2;
                }
                if (buttonRead.InvokeRequired)
                {
                    buttonRead.Invoke(new MethodInvoker(() =>
                    {
                        if (m_xProgressBar != null)
                        {
                            // nOffset is 6 after the first data word, so the bar starts at 0 and
                            // climbs toward Maximum, which is the byte length.
                            m_xProgressBar.Value = nOffset - 6;
                            m_xProgressBar.Invalidate();
                        }
                    }));
                }
                else
                {
                    if (m_xProgressBar != null)
                    {
                        m_xProgressBar.Value = nOffset - 6;
                        m_xProgressBar.Invalidate();
                    }
                }
            } while (len > 0);

            // With a length of 16, nOffset ends at 20, so rID comes from 20 and rCRC from 22,
            // where the program pass put them.
            rID = EepromReadWord(nStart + nOffset);
            rCRC = EepromReadWord(nStart + 2 + nOffset);
            return m_lstContents.ToArray();
        }

        /// <summary>
        /// Reads partition 0 and rebuilds it as the same space-separated hex text a saved text file
        /// holds. It parses that text into page 0 on the UI thread and reports whether the stored
        /// checksum matches.
        /// </summary>
        private void EepromReadThreadProc()
        {
            string strContents = "";
            int nData;
            int[] nWords = null;
            ushort wCRC = 0;

            nWords = EepromReadPartition(0);
            if (nWords != null)
            {
                // nWords includes the header and length words, so words * 2 + 4 equals the data
                // bytes plus 8. Example: 8 data words give 10 words and a total of 24, written as
                // 18 00.
                nData = nWords.Length * 2;
                nData = nData + 4;
                strContents += String.Format("{0:X2} {1:X2}", (uint)(nData & 0xFF), (uint)(nData >> 8) & 0xFF);
                strContents += " ";
                // Partition 0 follows the total, then every word as low byte then high byte. A
                // 16-byte partition's text therefore begins 18 00 00 00 16 15 10 00.
                nData = 0;
                strContents += String.Format("{0:X2} {1:X2}", (uint)(nData & 0xFF), (uint)(nData >> 8) & 0xFF);

                for (int n = 0; n < nWords.Length; n++)
                {
                    if (strContents != "")
                        strContents += " ";
                    nData = m_lstContents[n];
                    strContents += String.Format("{0:X2} {1:X2}", (uint)(nData & 0xFF), (uint)(nData >> 8) & 0xFF);

                    // Indices 0 and 1 are the header and length, so only data words feed the
                    // checksum. Each is fed low byte first, the byte order the program pass used.
                    if (n > 1)
                    {
                        wCRC ^= (ushort)((nData & 0xFF) << 8);
                        if ((wCRC & 0x8000) != 0x0)
                            wCRC = (ushort)((wCRC << 1) ^ 0x1021);
                        else
                            wCRC <<= 1;
                        wCRC ^= (ushort)(((nData >> 8) & 0xFF) << 8);
                        if ((wCRC & 0x8000) != 0x0)
                            wCRC = (ushort)((wCRC << 1) ^ 0x1021);
                        else
                            wCRC <<= 1;
                    }
                }
            }

            if (strContents != "")
            {
                // ParsingEepromFile changes tabControl and its pages, so it runs on the UI thread.
                if (tabControl.InvokeRequired)
                {
                    tabControl.Invoke(new MethodInvoker(() =>
                    {
                        ParsingEepromFile(strContents);
                    }));
                }
                else
                {
                    ParsingEepromFile(strContents);
                }
            }

            if (buttonRead.InvokeRequired)
            {
                buttonRead.Invoke(new MethodInvoker(() =>
                {
                    buttonLoadFile.Enabled = true;
                    buttonSaveFile.Enabled = true;
                    buttonRead.Enabled = true;
                    buttonProgram.Enabled = true;
                    buttonErase.Enabled = true;
                    if (m_xProgressMessage != null)
                    {
                        // Worker-thread branch: a missing 0x1516 trailer reports Without CRC, a
                        // checksum mismatch reports CRC Error, and anything else reports Done.
                        // When nothing was read, strContents is empty and the result is Done.
                        if (rID != 0x1516 & strContents != "")
                            m_xProgressMessage.Text = "Without CRC";
                        else if (rCRC != wCRC & strContents != "")
                            m_xProgressMessage.Text = "CRC Error !!!";
                        else
                            m_xProgressMessage.Text = "Done";
                        m_xProgressMessage.Invalidate();
                    }
                    if (m_xProgressBar != null)
                    {
                        m_xProgressBar.Visible = false;
                    }
                }));
            }
            else
            {
                buttonLoadFile.Enabled = true;
                buttonSaveFile.Enabled = true;
                buttonRead.Enabled = true;
                buttonProgram.Enabled = true;
                buttonErase.Enabled = true;
                if (m_xProgressMessage != null)
                {
                    // UI-thread branch: only a mismatch is reported, as Without CRC when the
                    // stored word is 0 or 0xFFFF and as CRC Error otherwise.
                    if (rCRC != wCRC & strContents != "")
                        if ((rCRC == 0) | (rCRC == 0xFFFF))
                            m_xProgressMessage.Text = "Without CRC";
                        else
                            m_xProgressMessage.Text = "CRC Error !!!";
                    else
                        m_xProgressMessage.Text = "Done";
                    m_xProgressMessage.Invalidate();
                }
                if (m_xProgressBar != null)
                {
                    m_xProgressBar.Visible = false;
                }
            }
        }

        private void buttonRead_Click(object sender, EventArgs e)
        {
            EepromContents EEPROM_Page = m_listPages[0].Controls[0] as EepromContents;
            // Page 0 is cleared up front; the worker refills it through ParsingEepromFile once the
            // read finishes.
            EEPROM_Page.ClearContents();

            buttonLoadFile.Enabled = false;
            buttonSaveFile.Enabled = false;
            buttonRead.Enabled = false;
            buttonProgram.Enabled = false;
            buttonErase.Enabled = false;

            // The buttons stay disabled until EepromReadThreadProc re-enables them at its end.
            m_threadButton = new Thread(EepromReadThreadProc);
            m_threadButton.Start();
        }

        /// <summary>
        /// Parses hex text in the saved layout into page 0. Tokens 0-1 hold the total length, 2-3
        /// the partition, 4-5 the 16 15 marker and 6-7 the data length, followed by 8-token
        /// entries. Each entry's offset is matched against the register table, and the register and
        /// its field rows are added with the entry's port and value.
        /// </summary>
        private bool ParsingEepromFile(string strContents)
        {
            string[] strArray = strContents.Split(' ');
            // The caller turned line breaks into spaces, so dropping empty tokens leaves one token
            // per byte.
            strArray = strArray.Where(val => val != "").ToArray();
            // The tab control is emptied before validation, so text that fails the checks leaves
            // no page shown and returns false.
            tabControl.Controls.Clear();
            ushort nTotal = 0;
            ushort Parti = 0;
            ushort Pchange = 0;
            ushort p = 0;

            // Requires at least 8 tokens, with 16 15 at positions 4 and 5: the 0x1516 marker
            // written low byte first.
            if ((strArray.Length < 8) || (strArray[4 + Pchange] != "16") || (strArray[5 + Pchange] != "15"))
                return false;

            EepromContents datasheet_page;

            Pchange = p;
            // Two-byte fields are little-endian, so 18 00 gives nTotal = 0x0018.
            nTotal = Convert.ToUInt16(strArray[1 + Pchange], 16);
            nTotal <<= 8;
            nTotal |= Convert.ToUInt16(strArray[0 + Pchange], 16);
            // Only the first page is re-added and filled; its PARTITION is set to 0 and its old
            // items are cleared.
            tabControl.Controls.Add(m_listPages[Parti]);
            datasheet_page = m_listPages[Parti].Controls[0] as EepromContents;
            datasheet_page.PARTITION = Parti;
            datasheet_page.ClearContents();
            p = (ushort)(p + nTotal);
            nTotal = (ushort)(nTotal - 4);

            ushort nLength = Convert.ToUInt16(strArray[7 + Pchange], 16);
            nLength = (ushort)((nLength << 8) | Convert.ToUInt16(strArray[6 + Pchange], 16));
            // Total length is data length + 8 both when saved and when rebuilt after a read, so
            // nTotal - 4 equals the data length. Example: total 0x18 gives nTotal = 0x14 and a limit of 16
            // bytes. The clamp only acts when the declared data length is larger.
            if (nLength > nTotal - 4)
                nLength = (ushort)(nTotal - 4);

            ushort nPort = 0;
            uint nOffset = 0;
            uint nData = 0;
            // Each entry spans 8 tokens. The second bound stops at the last complete entry when
            // the text is shorter than the length claims.
            for (ushort nBytes = 0; nBytes < nLength && 15 + Pchange + nBytes < strArray.Length; nBytes += 8)
            {
                // Entry layout, all little-endian: a port word with the tile in its high byte and
                // the port in its low byte, a dword index turned into a byte offset by << 2, and a
                // 32-bit value. Example: 03 01 04 00 78 56 34 12 gives tile 1, port 3, offset 0x10
                // and value 0x12345678.
                nPort = Convert.ToUInt16(strArray[9 + Pchange + nBytes], 16);
                nPort = (ushort)((nPort << 8) | Convert.ToUInt16(strArray[8 + Pchange + nBytes], 16));
                nOffset = Convert.ToUInt16(strArray[11 + Pchange + nBytes], 16);
                nOffset = (nOffset << 8) | Convert.ToUInt16(strArray[10 + Pchange + nBytes], 16);
                nOffset <<= 2;
                nData = Convert.ToUInt16(strArray[15 + Pchange + nBytes], 16);
                nData = (nData << 8) | Convert.ToUInt16(strArray[14 + Pchange + nBytes], 16);
                nData = (nData << 8) | Convert.ToUInt16(strArray[13 + Pchange + nBytes], 16);
                nData = (nData << 8) | Convert.ToUInt16(strArray[12 + Pchange + nBytes], 16);

                // Finds the first table row with this byte offset; an offset not in the table adds
                // nothing.
                for (int nRow = 0; nRow < m_dtItems.Rows.Count; nRow++)
                {
                    uint ulOffset = 0;
                    uint ulRange = 0;
                    ulOffset = (uint)m_dtItems.Rows[nRow]["m_nOffset"];
                    if (ulOffset == nOffset)
                    {
                        ulRange = (uint)m_dtItems.Rows[nRow]["m_nRange"];

                        // Adds the matching register and every field row directly after it, all
                        // with the same raw value. Field rows pass tile and port as -1, and the
                        // register passes the decoded tile and port.
                        do
                        {
                            if (ulOffset == 0xffffffff)
                            {
                                datasheet_page.AddContentItem(0, -1, -1, ulOffset, ulRange, nData, (string)m_dtItems.Rows[nRow]["m_strRegisterString"], (uint)m_dtItems.Rows[nRow]["m_nAttribute"]);
                            }
                            else
                            {
                                datasheet_page.AddContentItem(1, (nPort >> 8) & 0xff, nPort & 0xff, ulOffset, ulRange, nData, (string)m_dtItems.Rows[nRow]["m_strRegisterString"], (uint)m_dtItems.Rows[nRow]["m_nAttribute"]);
                            }

                            nRow++;
                            if (nRow >= m_dtItems.Rows.Count)
                                break;
                            ulOffset = (uint)m_dtItems.Rows[nRow]["m_nOffset"];
                            ulRange = (uint)m_dtItems.Rows[nRow]["m_nRange"];
                        } while (ulOffset == 0xFFFFFFFF);
                        // One entry adds one register group, then the row search ends.
                        break;
                    }
                    else
                    {
                        ulOffset = (uint)m_dtItems.Rows[nRow]["m_nOffset"];
                        ulRange = (uint)m_dtItems.Rows[nRow]["m_nRange"];
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Binary counterpart of the text parser. Bytes 0-1 must be 16 15, and bytes 2-3 hold the
        /// length but are not read. The 8-byte entries from byte 4 use the same layout and table
        /// match as the text parser.
        /// </summary>
        private bool ParsingEepromFile(byte[] contents)
        {
            // The tabs are emptied first, so a short or unmarked file returns false with no page
            // shown.
            tabControl.Controls.Clear();
            if (contents.Length < 4)
                return false;

            if ((contents[0] != 0x16) || (contents[1] != 0x15))
                return false;

            ushort Parti = 0;

            tabControl.Controls.Add(m_listPages[Parti]);
            EepromContents datasheet_page = m_listPages[Parti].Controls[0] as EepromContents;
            datasheet_page.PARTITION = Parti;
            datasheet_page.ClearContents();

            // The loop runs while nBytes < Length - 4, which covers every complete entry of a file
            // written by Save. Example: 4 + 16 bytes gives nTotal 16, entries at 4 and 12, and a
            // stop at 20.
            ushort nTotal = (ushort)(contents.Length - 4);

            ushort nPort = 0;
            uint nOffset = 0;
            uint nData = 0;
            for (ushort nBytes = 4; nBytes < nTotal; nBytes += 8)
            {
                nPort = contents[nBytes + 1];
                nPort = (ushort)((nPort << 8) | contents[nBytes + 0]);
                nOffset = contents[nBytes + 3];
                nOffset = (nOffset << 8) | contents[nBytes + 2];
                nOffset <<= 2;
                nData = contents[nBytes + 7];
                nData = (nData << 8) | contents[nBytes + 6];
                nData = (nData << 8) | contents[nBytes + 5];
                nData = (nData << 8) | contents[nBytes + 4];

                for (int nRow = 0; nRow < m_dtItems.Rows.Count; nRow++)
                {
                    uint ulOffset = 0;
                    uint ulRange = 0;
                    ulOffset = (uint)m_dtItems.Rows[nRow]["m_nOffset"];
                    if (ulOffset == nOffset)
                    {
                        ulRange = (uint)m_dtItems.Rows[nRow]["m_nRange"];

                        do
                        {
                            if (ulOffset == 0xffffffff)
                            {
                                datasheet_page.AddContentItem(0, -1, -1, ulOffset, ulRange, nData, (string)m_dtItems.Rows[nRow]["m_strRegisterString"], (uint)m_dtItems.Rows[nRow]["m_nAttribute"]);
                            }
                            else
                            {
                                datasheet_page.AddContentItem(1, (nPort >> 8) & 0xff, nPort & 0xff, ulOffset, ulRange, nData, (string)m_dtItems.Rows[nRow]["m_strRegisterString"], (uint)m_dtItems.Rows[nRow]["m_nAttribute"]);
                            }

                            nRow++;
                            if (nRow >= m_dtItems.Rows.Count)
                                break;
                            ulOffset = (uint)m_dtItems.Rows[nRow]["m_nOffset"];
                            ulRange = (uint)m_dtItems.Rows[nRow]["m_nRange"];
                        } while (ulOffset == 0xFFFFFFFF);
                        break;
                    }
                    else
                    {
                        ulOffset = (uint)m_dtItems.Rows[nRow]["m_nOffset"];
                        ulRange = (uint)m_dtItems.Rows[nRow]["m_nRange"];
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Opens a text or binary image and parses it into page 0. The filter the user picked
        /// decides the parser, not the file extension.
        /// </summary>
        private void buttonLoadFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = ".";
            openFileDialog.Filter = "txt files (*.txt)|*.txt|bin files (*.bin)|*.bin";
            openFileDialog.FilterIndex = 0;
            openFileDialog.RestoreDirectory = true;

            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // FilterIndex is 1-based after the dialog returns: 1 is text, 2 is binary.
                if (openFileDialog.FilterIndex < 2)
                {
                    StreamReader sr = new StreamReader(openFileDialog.FileName);
                    string strRead;
                    string strContents = null;

                    do
                    {
                        strRead = sr.ReadLine();
                        // Lines are joined with single spaces. The final null from ReadLine adds
                        // one more space, which the parser drops as an empty token.
                        strContents = strContents + strRead + " ";
                    } while (strRead != null);
                    sr.Close();
                    ParsingEepromFile(strContents);
                    if (strContents.Length > 0)
                    {
                        buttonSaveFile.Enabled = true;
                        buttonProgram.Enabled = true;
                    }
                }
                else if (openFileDialog.FilterIndex == 2)
                {
                    byte[] contents = System.IO.File.ReadAllBytes(openFileDialog.FileName);
                    ParsingEepromFile(contents);

                    if (contents.Length != 0)
                    {
                        buttonSaveFile.Enabled = true;
                        buttonProgram.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Saves the pages shown in tabControl. Text output writes every page in the layout the
        /// parser reads back; binary output writes only the first page, behind a 4-byte header.
        /// </summary>
        private void buttonSaveFile_Click(object sender, EventArgs e)
        {
            int nLength = 0;
            if (tabControl.Controls.Count > 0)
            {
                byte[] contents;
                int Parti;
                EepromContents datasheet_page;
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                string writeline = "";
                saveFileDialog.Filter = "txt files (*.txt)|*.txt|bin files (*.bin)|*.bin";
                saveFileDialog.FilterIndex = 0;
                saveFileDialog.RestoreDirectory = true;

                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (saveFileDialog.FilterIndex < 2)
                    {
                        StreamWriter sw = new StreamWriter(saveFileDialog.FileName);

                        for (int p = 0; p < tabControl.Controls.Count; p++)
                        {
                            datasheet_page = tabControl.Controls[p].Controls[0] as EepromContents;
                            Parti = datasheet_page.PARTITION;
                            contents = datasheet_page.GetContents();
                            // The total is data + 8: the 16 15 marker, the length, the trailing
                            // marker and the checksum, two bytes each.
                            nLength = contents.Length + 8;
                            writeline = String.Format("{0:X2} {1:X2}", (uint)(nLength & 0xFF), (uint)(nLength >> 8) & 0xFF);
                            sw.WriteLine(writeline);
                            // Every two-byte field goes on its own line as low byte then high
                            // byte, so a total of 24 is written as 18 00.
                            writeline = String.Format("{0:X2} {1:X2}", (uint)(Parti & 0xFF), (uint)(Parti >> 8) & 0xFF);
                            sw.WriteLine(writeline);

                            nLength -= 8;
                            writeline = "16 15";
                            sw.WriteLine(writeline);
                            writeline = String.Format("{0:X2} {1:X2}", (uint)(nLength & 0xFF), (uint)(nLength >> 8) & 0xFF);
                            sw.WriteLine(writeline);
                            // Eight bytes per line, so the data length is expected to be a
                            // multiple of 8; the parser reads the same 8-byte entries.
                            for (int nBytes = 0; nBytes < nLength; nBytes += 8)
                            {
                                writeline = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2} {6:X2} {7:X2}",
                                    contents[nBytes + 0], contents[nBytes + 1], contents[nBytes + 2], contents[nBytes + 3],
                                    contents[nBytes + 4], contents[nBytes + 5], contents[nBytes + 6], contents[nBytes + 7]);
                                sw.WriteLine(writeline);
                            }

                            // The trailer marker and checksum sit past the declared data length,
                            // and the parser stops before them.
                            writeline = "16 15";
                            sw.WriteLine(writeline);

                            // Same checksum as the program pass, so a saved file and a programmed
                            // part carry the same value for the same page.
                            ushort wCRC = 0;
                            for (int n = 0; n < nLength; n++)
                            {
                                wCRC ^= (ushort)(contents[n] << 8);
                                if ((wCRC & 0x8000) != 0x0)
                                    wCRC = (ushort)((wCRC << 1) ^ 0x1021);
                                else
                                    wCRC <<= 1;
                            }
                            writeline = String.Format("{0:X2} {1:X2}", (uint)(wCRC & 0xFF), (uint)(wCRC >> 8) & 0xFF);
                            sw.WriteLine(writeline);
                        }
                        sw.Flush();
                        sw.Close();
                    }
                    else if (saveFileDialog.FilterIndex == 2)
                    {
                        // Binary output carries no partition number, trailer or checksum; bytes
                        // 2-3 are the data length, little-endian.
                        datasheet_page = tabControl.Controls[0].Controls[0] as EepromContents;
                        contents = datasheet_page.GetContents();
                        byte[] header = new byte[contents.Length + 4];

                        contents.CopyTo(header, 4);
                        header[0] = 0x16;
                        header[1] = 0x15;
                        header[2] = (byte)(contents.Length & 0xFF);
                        header[3] = (byte)((contents.Length >> 8) & 0xFF);

                        System.IO.File.WriteAllBytes(saveFileDialog.FileName, header);
                    }
                }
            }
        }

        private void dataGridViewContents_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Returns the index of the tab header under the mouse pointer, or -1 if there is none. It
        /// reads Cursor.Position instead of event coordinates, so mouse and drag handlers can both
        /// use it.
        /// </summary>
        private int getHoverTabIndex(TabControl tc)
        {
            for (int i = 0; i < tc.TabPages.Count; i++)
            {
                if (tc.GetTabRect(i).Contains(tc.PointToClient(Cursor.Position))) return i;
            }
            return -1;
        }

        private void tabControl_MouseDown(object sender, MouseEventArgs e)
        {
            TabControl ctr = (TabControl)sender;
            int i = getHoverTabIndex(ctr);
            if (i < 0) return;
            // Tag holds the pressed page as the drag source until MouseUp clears it.
            ctr.Tag = ctr.TabPages[i];
        }

        /// <summary>
        /// Removes the selected page from view; it stays in m_listPages. Nothing happens when no
        /// tabs are shown.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tabControl.Controls.Count > 0)
            {
                tabControl.Controls.RemoveAt(tabControl.SelectedIndex);
            }
        }

        private void tabControl_MouseUp(object sender, MouseEventArgs e)
        {
            TabControl ctr = (TabControl)sender;
            ctr.Tag = null;
        }

        private void tabControl_MouseMove(object sender, MouseEventArgs e)
        {
            TabControl ctr = (TabControl)sender;
            // A drag starts only while the left button is held after a press on a tab header.
            if (e.Button != MouseButtons.Left || ctr.Tag == null) return;
            TabPage src = (TabPage)ctr.Tag;
            int si = ctr.TabPages.IndexOf(src);
            // DoDragDrop blocks until the drag ends, while DragOver reorders the tabs.
            ctr.DoDragDrop(src, DragDropEffects.All);
        }

        private void tabControl_DragOver(object sender, DragEventArgs e)
        {
            TabControl ctr = (TabControl)sender;
            // Drags that do not carry a TabPage are ignored.
            if (e.Data.GetData(typeof(TabPage)) == null) return;
            TabPage src = (TabPage)e.Data.GetData(typeof(TabPage));
            int si = ctr.TabPages.IndexOf(src);
            int di = getHoverTabIndex(ctr);
            // Off every tab header the drop is refused.
            if (di < 0)
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            TabPage dst = ctr.TabPages[di];
            e.Effect = DragDropEffects.Move;
            if (src == dst) return;
            Rectangle srcRect = ctr.GetTabRect(si);
            Rectangle dstRect = ctr.GetTabRect(di);
            // When the source tab is narrower, the swap waits until the cursor is far enough into
            // the target. This keeps the next DragOver from swapping straight back. e.X is in
            // screen coordinates, so it is measured from the tab control's client origin on screen.
            if (srcRect.Width < dstRect.Width)
            {
                Point ctrPos = ctr.PointToScreen(Point.Empty);
                if (si < di)
                {
                    if ((e.X - ctrPos.X) > ((dstRect.X + dstRect.Width) - srcRect.Width))
                        swapTabPages(ctr, src, dst);
                }
                else if (si > di)
                {
                    if ((e.X - ctrPos.X) < (dstRect.X + srcRect.Width))
                        swapTabPages(ctr, src, dst);
                }
            }
            else
                swapTabPages(ctr, src, dst);
            // The dragged page stays selected at its new position.
            ctr.SelectedIndex = ctr.TabPages.IndexOf(src);
        }

        /// <summary>
        /// Exchanges two pages' positions through the TabPages indexer, then repaints the headers.
        /// </summary>
        private void swapTabPages(TabControl tc, TabPage src, TabPage dst)
        {
            int si = tc.TabPages.IndexOf(src);
            int di = tc.TabPages.IndexOf(dst);
            tc.TabPages[di] = src;
            tc.TabPages[si] = dst;
            tc.Refresh();
        }

        /// <summary>
        /// Callback for the EepromContents pages. On the PCI path it reads config offset nOffset on
        /// port nPort, then restores the previous PortNumber. On the I2C path it returns 0 without
        /// reading.
        /// </summary>
        public uint ConfigRegisterHandler(int nPort, uint nOffset)
        {
            uint Value = 0;
            if (m_nSelect == 0)
            {
                int port = m_xPCI.PortNumber;
                m_xPCI.PortNumber = nPort;
                Value = m_xPCI.ReadCFG((int)nOffset);
                m_xPCI.PortNumber = port;
            }
            return Value;
        }

        /// <summary>
        /// Erase worker. It reads the first three words and stops at once if the part already reads
        /// blank. Otherwise it test-writes words 0x000 and 0x004, then either erases the chip with
        /// one retry or overwrites the stored image with 0xFFFF words.
        /// </summary>
        private void EepromEraseThreadProc()
        {
            // Compare
            int nRetry = 0;
            int first = 0;
            int len = 0;
            int second = 0;
            string strStatus = "";
            EEPROM_Over64K = 0x80000000;
            first = EepromReadWord(0x000);
            len = EepromReadWord(0x002);
            second = EepromReadWord(0x004);
            // A first word of 0xFFFF counts as already erased: every button except Save is
            // re-enabled and the thread returns.
            if (first == 0xFFFF)
            {
                strStatus = "Done";
                if (buttonErase.InvokeRequired)
                {
                    buttonErase.Invoke(new MethodInvoker(() =>
                    {
                        buttonLoadFile.Enabled = true;
                        buttonRead.Enabled = true;
                        buttonProgram.Enabled = true;
                        buttonErase.Enabled = true;

                        if (m_xProgressMessage != null)
                        {
                            m_xProgressMessage.Text = strStatus;
                            m_xProgressMessage.Invalidate();
                        }
                        if (m_xProgressBar != null)
                        {
                            m_xProgressBar.Visible = false;
                        }
                    }));
                }
                else
                {
                    buttonLoadFile.Enabled = true;
                    buttonRead.Enabled = true;
                    buttonProgram.Enabled = true;
                    buttonErase.Enabled = true;
                    if (m_xProgressMessage != null)
                    {
                        m_xProgressMessage.Text = strStatus;
                        m_xProgressMessage.Invalidate();
                    }
                    if (m_xProgressBar != null)
                    {
                        m_xProgressBar.Visible = false;
                    }
                }
                return;
            }
            // Equal words at 0x000 and 0x004 clear the addressing flag, and word 0 and the length
            // are read again under the new setting.
            if (second == first)
            {
                EEPROM_Over64K = 0;
                first = EepromReadWord(0x000);
                len = EepromReadWord(0x002);
            }
            // Writes two patterns to each of words 0x000 and 0x004, ending with 0x5AA5 at 0x000.
            // If word 0x000 then reads anything else, the erase command is used; otherwise the
            // image is overwritten word by word.
            EepromWriteWord(0x000, 0xA55A);
            EepromWriteWord(0x004, 0x5AA5);
            EepromWriteWord(0x000, 0x5AA5);
            EepromWriteWord(0x004, 0xA55A);
            first = EepromReadWord(0x000);
            if (first != 0x5AA5)
            {
                if (buttonErase.InvokeRequired)
                {
                    buttonErase.Invoke(new MethodInvoker(() =>
                    {
                        if (m_xProgressMessage != null)
                        {
                            m_xProgressMessage.Text = "Erase";
                            m_xProgressMessage.Invalidate();
                        }
                    }));
                }
                else
                {
                    if (m_xProgressMessage != null)
                    {
                        m_xProgressMessage.Text = "Erase";
                        m_xProgressMessage.Invalidate();
                    }
                }
                // The erase runs at most twice. After a failed first attempt nRetry becomes 1, and
                // the condition then ends the loop whatever the second attempt returns.
                while (!EepromErase() && nRetry < 1)
                {
                    nRetry++;
                    if (buttonErase.InvokeRequired)
                    {
                        buttonErase.Invoke(new MethodInvoker(() =>
                        {
                            if (m_xProgressMessage != null)
                            {
                                m_xProgressMessage.Text = "Erase, Retry = " + nRetry.ToString();
                                m_xProgressMessage.Invalidate();
                            }
                        }));
                    }
                    else
                    {
                        if (m_xProgressMessage != null)
                        {
                            m_xProgressMessage.Text = "Erase, Retry = " + nRetry.ToString();
                            m_xProgressMessage.Invalidate();
                        }
                    }
                }
                strStatus = "Done";
                // nRetry is 1 whenever the first erase failed. The range from 0 up to len + 4 is
                // then overwritten with 0xFFFF one word at a time; a stored length of 16 clears
                // offsets 0 through 18.
                if (nRetry == 1)
                {
                    for (int n = 0; n < len + 4; n = n + 2)
                    {
                        if (!EepromWriteWord(n, 0xFFFF))
                        {
                            strStatus = "Erase Fail";
                            MessageBox.Show(strStatus);
                            break;
                        }
                    }
                }
                if (buttonErase.InvokeRequired)
                {
                    buttonErase.Invoke(new MethodInvoker(() =>
                    {
                        buttonLoadFile.Enabled = true;
                        buttonRead.Enabled = true;
                        buttonProgram.Enabled = true;
                        buttonErase.Enabled = true;
                        if (m_xProgressMessage != null)
                        {
                            m_xProgressMessage.Text = strStatus;
                            m_xProgressMessage.Invalidate();
                        }
                        if (m_xProgressBar != null)
                        {
                            m_xProgressBar.Visible = false;
                        }
                    }));
                }
                else
                {
                    buttonLoadFile.Enabled = true;
                    buttonRead.Enabled = true;
                    buttonProgram.Enabled = true;
                    buttonErase.Enabled = true;
                    if (m_xProgressMessage != null)
                    {
                        m_xProgressMessage.Text = strStatus;
                        m_xProgressMessage.Invalidate();
                    }
                    if (m_xProgressBar != null)
                    {
                        m_xProgressBar.Visible = false;
                    }
                }
            }
            else
            {
                if (buttonErase.InvokeRequired)
                {
                    buttonErase.Invoke(new MethodInvoker(() =>
                    {
                        if (m_xProgressMessage != null)
                        {
                            m_xProgressMessage.Text = "Erase";
                            m_xProgressMessage.Invalidate();
                        }
                    }));
                }
                else
                {
                    if (m_xProgressMessage != null)
                    {
                        m_xProgressMessage.Text = "Erase";
                        m_xProgressMessage.Invalidate();
                    }
                }
                // Overwrites the whole stored image, header through checksum, which is len + 8
                // bytes. Example: a length of 16 clears offsets 0 through 22, twelve words.
                for (int n = 0; n < len + 8; n = n + 2)
                {
                    EepromWriteWord(n, 0xFFFF);
                }
                strStatus = "Done";
                if (buttonErase.InvokeRequired)
                {
                    buttonErase.Invoke(new MethodInvoker(() =>
                    {
                        buttonLoadFile.Enabled = true;
                        buttonRead.Enabled = true;
                        buttonProgram.Enabled = true;
                        buttonErase.Enabled = true;
                        if (m_xProgressMessage != null)
                        {
                            m_xProgressMessage.Text = strStatus;
                            m_xProgressMessage.Invalidate();
                        }
                        if (m_xProgressBar != null)
                        {
                            m_xProgressBar.Visible = false;
                        }
                    }));
                }
                else
                {
                    buttonLoadFile.Enabled = true;
                    buttonRead.Enabled = true;
                    buttonProgram.Enabled = true;
                    buttonErase.Enabled = true;
                    if (m_xProgressMessage != null)
                    {
                        m_xProgressMessage.Text = strStatus;
                        m_xProgressMessage.Invalidate();
                    }
                    if (m_xProgressBar != null)
                    {
                        m_xProgressBar.Visible = false;
                    }
                }
            }
        }

        private void buttonErase_Click(object sender, EventArgs e)
        {
            buttonLoadFile.Enabled = false;
            buttonSaveFile.Enabled = false;
            buttonRead.Enabled = false;
            buttonProgram.Enabled = false;
            buttonErase.Enabled = false;
            
            // Page 0 is emptied before erasing, and the erase thread does not refill it.
            EepromContents EEPROM_Page = m_listPages[0].Controls[0] as EepromContents;
            EEPROM_Page.ClearContents();

            m_threadButton = new Thread(EepromEraseThreadProc);
            m_threadButton.Start();
        }
    }
}
