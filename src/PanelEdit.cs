/*
 * Shows a register description table read from a comma-separated file and builds EEPROM scripts
 * from it, with one EepromContents editor per partition tab; the scripts can be saved as a binary
 * file plus a text twin and loaded back. StandaloneInterface fixes the file names, then setting
 * SelectInterface to 2 reads the register file and LoadItems fills m_dtItems, which the Load
 * handler must already have created. The grid groups each head row with the continuation rows
 * after it (offset 0xffffffff), custom-paints every visible column and folds groups from the first
 * column. Clicking Add copies a group into the editor on the selected tab, and loading a script
 * matches each entry's offset against m_dtItems to rebuild partition 0. The cell mouse handlers
 * share m_nDownRow, and the press and release handlers share a pressed flag kept in the Add
 * column's value.
 */
using System;
using System.Data;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.Text;

namespace PCIBuddy
{
    public class PanelEdit : UserControl
    {
        /// <summary>
        /// Raw lines of the register file, filled by the SelectInterface setter and handed to
        /// LoadItems, which reads them through its own local of the same name.
        /// </summary>
        private List<string> lstRegister = null;
        /// <summary>
        /// Setting this to 2 through SelectInterface is what triggers reading the register file;
        /// StandaloneInterface stores 2 here without loading anything.
        /// </summary>
        private int m_nSelect = 0;
        /// <summary>
        /// Stays 0 until the first LoadItems enlarges the layout by 115 pixels, then becomes 1, so
        /// later reloads do not keep growing the buttons and tab area.
        /// </summary>
        private int m_nLoad = 0;
        /// <summary>
        /// Added to an Add-column value while the mouse is held on it; painting treats any value at
        /// or above this as a pressed button, and the release handler strips it again with a
        /// modulo.
        /// </summary>
        private const int BUTTON_ENTER_CELL = 0x1000;
        /// <summary>
        /// All six tab pages, captured in designer order at load. The index is the partition number
        /// ParsingEepromFile uses, and pages removed from the tab control stay here so they can be
        /// shown again.
        /// </summary>
        private List<TabPage> m_listPages;
        string database;
        /// <summary>
        /// Static, so it is shared by every instance; the description double-click passes it to the
        /// PDF reader as the file to open.
        /// </summary>
        public static string datasheet;
        string selectmode;
        string selectdev;

        public uint ulValue = 0;

        public uint devsel = 0;
        /// <summary>
        /// Write-only and ignores the value assigned. It builds the register file name as the fixed
        /// device name plus "_TRANSPARENT.dat" and the datasheet name as the device name plus
        /// ".pdf". It stores 2 in m_nSelect directly, so the file is read only when SelectInterface
        /// is set to 2 afterwards.
        /// </summary>
        public object StandaloneInterface
        {
            set
            {
                selectmode = "_TRANSPARENT";
                selectdev = "PI7C9X3G1632GP";
                database = selectdev + selectmode + ".dat";
                datasheet = selectdev + ".pdf";
                m_nSelect = 2;
            }
        }
        /// <summary>
        /// Setting 2 rereads the register file and rebuilds the grid every time. This needs
        /// StandaloneInterface first, so that the file name is set, and the Load event first, so
        /// that m_dtItems exists. Any other value is only stored.
        /// </summary>
        public int SelectInterface
        {
            get
            {
                return m_nSelect;
            }
            set
            {
                m_nSelect = value;
                if (m_nSelect == 2)
                {
                    lstRegister = new List<string>();
                    // The name has no directory, so StreamReader resolves it against the process's
                    // current working directory; a missing file raises FileNotFoundException out
                    // of the setter.
                    System.IO.StreamReader file = new System.IO.StreamReader(database);
                    string strline = file.ReadLine();
                    do
                    {
                        lstRegister.Add(strline);
                        strline = file.ReadLine();
                    }
                    while (strline != null);
                    file.Close();

                    // Replaces the whole item table, so any earlier rows and their expand states
                    // are lost.
                    LoadItems(lstRegister);
                }
            }
        }


        object m_xLock = new object();

        private ToolStripProgressBar m_xProgressBar;
        /// <summary>
        /// The value is cast to ToolStripProgressBar, so any other type throws
        /// InvalidCastException; null is accepted and clears the field.
        /// </summary>
        public object SetProgressBar
        {
            get
            {
                return m_xProgressBar;
            }
            set
            {
                m_xProgressBar = (ToolStripProgressBar)value;
            }
        }

        private ToolStripStatusLabel m_xProgressMessage;

        /// <summary>
        /// Same contract as SetProgressBar, but the value must be a ToolStripStatusLabel.
        /// </summary>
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


        /// <summary>
        /// Backs the item grid. Handlers read its columns by index (0 expand state, 1 Add button, 2
        /// offset, 3 range, 4 direction, 5 description, 6 page), so CreateItemsDataTable must keep
        /// that column order.
        /// </summary>
        DataTable m_dtItems = null;
        List<int> m_lstContents = null;
        private ToolStripItem[] m_xTabAddItems;

        private System.ComponentModel.IContainer components = null;
        private DataGridView dataGridViewItems;
        private TabControl tabControl;
        private TabPage tabPage1;
        private EepromContents eepromContents_P0;
        private TabPage tabPage2;
        private EepromContents eepromContents_P1;
        private TabPage tabPage3;
        private EepromContents eepromContents_P2;
        private TabPage tabPage4;
        private EepromContents eepromContents_P3;
        private TabPage tabPage5;
        private EepromContents eepromContents_P4;
        private TabPage tabPage6;
        private EepromContents eepromContents_P5;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem addToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripMenuItem p0ToolStripMenuItem;
        private ToolStripMenuItem p1ToolStripMenuItem;
        private ToolStripMenuItem p2ToolStripMenuItem;
        private ToolStripMenuItem p3ToolStripMenuItem;
        private ToolStripMenuItem p4ToolStripMenuItem;
        private ToolStripMenuItem p5ToolStripMenuItem;
        private Button buttonBinTxtSave;
        private Button buttonBinTxtLoad;

        public PanelEdit()
        {
            InitializeComponent();
            m_lstContents = new List<int>();
            m_listPages = new List<TabPage>();
        }


        /// <summary>
        /// DoubleBuffered is a protected property of Control, so reflection is the only way to set
        /// it on a control this class does not derive from.
        /// </summary>
        public static void SetDoubleBuffered(Control c)
        {
            //Taxes: Remote Desktop Connection and painting
            //http://blogs.msdn.com/oldnewthing/archive/2006/01/03/508694.aspx
            if (System.Windows.Forms.SystemInformation.TerminalServerSession)
                return;

            PropertyInfo aProp = typeof(Control).GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance);

            aProp.SetValue(c, true, null);
        }

        /// <summary>
        /// Create a DataTable object to read the register description
        /// </summary>
        /// <returns></returns>
        private DataTable CreateItemsDataTable()
        {
            // Column meanings: m_nExpendButton is 0 for no sign, 1 for a collapsed group shown as
            // '+', and 2 for an expanded group shown as '-'. m_nAddButton is 0 for no button or 1
            // for a button, plus BUTTON_ENTER_CELL while pressed. m_nOffset is the register
            // offset, or 0xffffffff on continuation rows. m_nRange is a bit mask. m_nDirection is
            // a direction code. m_nAttribute is the datasheet page number.
            DataTable tbl = new DataTable("EepromItems");
            tbl.Clear();

            DataColumn colExpend = new DataColumn();
            colExpend.DataType = System.Type.GetType("System.UInt32");
            colExpend.ColumnName = "m_nExpendButton";
            tbl.Columns.Add(colExpend);

            DataColumn colAdd = new DataColumn();
            colAdd.DataType = System.Type.GetType("System.UInt32");
            colAdd.ColumnName = "m_nAddButton";
            tbl.Columns.Add(colAdd);

            DataColumn colOffset = new DataColumn();
            colOffset.DataType = System.Type.GetType("System.UInt32");
            colOffset.ColumnName = "m_nOffset";
            tbl.Columns.Add(colOffset);

            DataColumn colRange = new DataColumn();
            colRange.DataType = System.Type.GetType("System.UInt32");
            colRange.ColumnName = "m_nRange";
            tbl.Columns.Add(colRange);

            DataColumn colDirection = new DataColumn();
            colDirection.DataType = System.Type.GetType("System.Int32");
            colDirection.ColumnName = "m_nDirection";
            tbl.Columns.Add(colDirection);

            DataColumn colRegisterString = new DataColumn();
            colRegisterString.DataType = System.Type.GetType("System.String");
            colRegisterString.ColumnName = "m_strRegisterString";
            tbl.Columns.Add(colRegisterString);

            DataColumn colAttribute = new DataColumn();
            colAttribute.DataType = System.Type.GetType("System.UInt32");
            colAttribute.ColumnName = "m_nAttribute";
            tbl.Columns.Add(colAttribute);

            return tbl;
        }

        /// <summary>
        /// Initiallize Items DataGridViewItems1
        /// </summary>
        private void InitializeDataGridViewItems()
        {
            // LoadItems sets DataSource to null before calling this, and rebinding regenerates the
            // columns from the table, so the headers, widths and sort modes below must be applied
            // again after every rebind.
            SetDoubleBuffered(dataGridViewItems);

            dataGridViewItems.ClearSelection();  //要求DataGridView中沒有一個資料列，可以在初始化DataGridView時呼叫

            // Bind DataGridView to new DataTable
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
            // Sized as on a resize, to the width left less the scrollbar width, so the columns fit
            // without horizontal scrolling.
            dataGridViewItems_Resize(dataGridViewItems, EventArgs.Empty);
            dataGridViewItems.Columns["m_strRegisterString"].SortMode = DataGridViewColumnSortMode.NotSortable;

            dataGridViewItems.Columns["m_nAttribute"].HeaderText = " ";
            dataGridViewItems.Columns["m_nAttribute"].SortMode = DataGridViewColumnSortMode.NotSortable;
            // Hidden from view but still in each row; the double-click handler reads the page
            // number from it.
            dataGridViewItems.Columns["m_nAttribute"].Visible = false;


        }

        /// <summary>
        /// Create a DataTable object to read the EEPROM script
        /// </summary>
        /// <returns></returns>
        private DataTable CreateContentsDataTable()
        {
            // Builds an empty table in the same column style as the item table: offset, range,
            // description and attribute, plus check box, order, up/down and read-button columns
            // and text columns for tile, port and value.
            DataTable tbl = new DataTable("EepromContents");
            tbl.Clear();

            DataColumn colExpend = new DataColumn();
            colExpend.DataType = System.Type.GetType("System.UInt32");
            colExpend.ColumnName = "m_nExpendButton";
            tbl.Columns.Add(colExpend);

            DataColumn colCheckBox = new DataColumn();
            colCheckBox.DataType = System.Type.GetType("System.Int32");
            colCheckBox.ColumnName = "m_nCheckBox";
            tbl.Columns.Add(colCheckBox);

            DataColumn colOrder = new DataColumn();
            colOrder.DataType = System.Type.GetType("System.Int32");
            colOrder.ColumnName = "m_nOrder";
            tbl.Columns.Add(colOrder);

            DataColumn colUp = new DataColumn();
            colUp.DataType = System.Type.GetType("System.UInt32");
            colUp.ColumnName = "m_nUpButton";
            tbl.Columns.Add(colUp);

            DataColumn colDown = new DataColumn();
            colDown.DataType = System.Type.GetType("System.UInt32");
            colDown.ColumnName = "m_nDownButton";
            tbl.Columns.Add(colDown);

            DataColumn colTile = new DataColumn();
            colTile.DataType = System.Type.GetType("System.String");
            colTile.ColumnName = "m_nTile";
            tbl.Columns.Add(colTile);

            DataColumn colPort = new DataColumn();
            colPort.DataType = System.Type.GetType("System.String");
            colPort.ColumnName = "m_nPort";
            tbl.Columns.Add(colPort);

            DataColumn colOffset = new DataColumn();
            colOffset.DataType = System.Type.GetType("System.UInt32");
            colOffset.ColumnName = "m_nOffset";
            tbl.Columns.Add(colOffset);

            DataColumn colRange = new DataColumn();
            colRange.DataType = System.Type.GetType("System.UInt32");
            colRange.ColumnName = "m_nRange";
            tbl.Columns.Add(colRange);

            DataColumn colValue = new DataColumn();
            colValue.DataType = System.Type.GetType("System.String");
            colValue.ColumnName = "m_nValue";
            tbl.Columns.Add(colValue);

            DataColumn colReload = new DataColumn();
            colReload.DataType = System.Type.GetType("System.UInt32");
            colReload.ColumnName = "m_nRdButton";
            tbl.Columns.Add(colReload);

            DataColumn colRegisterString = new DataColumn();
            colRegisterString.DataType = System.Type.GetType("System.String");
            colRegisterString.ColumnName = "m_strRegisterString";
            tbl.Columns.Add(colRegisterString);

            DataColumn colAttribute = new DataColumn();
            colAttribute.DataType = System.Type.GetType("System.UInt32");
            colAttribute.ColumnName = "m_nAttribute";
            tbl.Columns.Add(colAttribute);

            return tbl;
        }

        /// <summary>
        /// Wired to Load. It creates m_dtItems, which LoadItems and every grid handler need. It
        /// moves the six designer pages into m_listPages and leaves only P. 0 on screen.
        /// </summary>
        private void PanelEEPROM_Load(object sender, EventArgs e)
        {
            m_dtItems = CreateItemsDataTable();

            for (int i = 0; i < tabControl.Controls.Count; i++)
            {
                m_listPages.Add((TabPage)tabControl.Controls[i]);
                EepromContents ctrl = tabControl.Controls[i].Controls[0] as EepromContents;
            }
            // Controls.Clear removes the pages from the tab control without disposing them;
            // m_listPages still holds them, which lets ParsingEepromFile put them back later.
            tabControl.Controls.Clear();
            tabControl.Controls.Add(m_listPages[0]);

            // Snapshot of the Add submenu's partition entries, taken while the designer still
            // holds all six.
            m_xTabAddItems = new ToolStripItem[addToolStripMenuItem.DropDownItems.Count];
            for (int i = 0; i < addToolStripMenuItem.DropDownItems.Count; i++)
                m_xTabAddItems[i] = addToolStripMenuItem.DropDownItems[i];
        }

        /// <summary>
        /// Draws every cell that has a value and sets Handled, so the grid's own painting is
        /// skipped for columns 0 to 5. The branch is picked by column index, so it depends on the
        /// item table's column order.
        /// </summary>
        private void dataGridViewItems_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if ((e.RowIndex < 0))
                return;
            if (e.Value != null)
            {
                // With a 24-pixel row and a 13-pixel font, (24 - 13) / 2 + 2 gives 5 + 2 = 7 after
                // integer division, which places the text 7 pixels below the cell top.
                int nOffset = (e.CellBounds.Height - e.CellStyle.Font.Height) / 2 + 2;    //垂直居中
                Brush brushText = null;

                int hOffset = 5;  //水平居左 位置右移5個象素

                // The Add column is left out of the selection highlight so its button keeps the
                // same look on the selected row.
                if (((e.State & DataGridViewElementStates.Selected) != 0) && e.ColumnIndex != 1)
                {
                    e.Graphics.FillRectangle(Brushes.Blue, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height);
                    brushText = Brushes.White;
                }
                else
                {
                    using (Brush brushBack = new SolidBrush(dataGridViewItems.DefaultCellStyle.BackColor))
                        e.Graphics.FillRectangle(brushBack, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height);
                    brushText = Brushes.Black;
                }

                Pen drawingPen = new Pen(Brushes.DarkGray, 1);

                // The border starts one pixel up and left of the cell, so neighbouring cells draw
                // over the same grid line instead of doubling it.
                e.Graphics.DrawRectangle(drawingPen, e.CellBounds.X - 1, e.CellBounds.Y - 1, e.CellBounds.Width, e.CellBounds.Height);
                drawingPen.Dispose();



                if (e.ColumnIndex == 0)
                {
                    // The last two rows never show a sign. Their state is written back to 0 during
                    // paint, and since CellClick acts only on 1 and 2, clicks on them do nothing.
                    if ((e.RowIndex >= dataGridViewItems.RowCount - 2))
                    {
                        if ((uint)m_dtItems.Rows[e.RowIndex][e.ColumnIndex] != 0)
                            m_dtItems.Rows[e.RowIndex][e.ColumnIndex] = 0;

                        // Default description
                        e.Graphics.DrawString(" ", e.CellStyle.Font, brushText, e.CellBounds.X + hOffset, e.CellBounds.Y + nOffset);
                    }
                    else
                    {
                        if ((uint)m_dtItems.Rows[e.RowIndex][e.ColumnIndex] == 1)
                        {
                            // Expend description
                            e.Graphics.DrawString("+", e.CellStyle.Font, brushText, e.CellBounds.X + hOffset, e.CellBounds.Y + nOffset);
                        }
                        else if ((uint)m_dtItems.Rows[e.RowIndex][e.ColumnIndex] == 2)
                        {
                            // Collapse description
                            e.Graphics.DrawString("-", e.CellStyle.Font, brushText, e.CellBounds.X + hOffset, e.CellBounds.Y + nOffset);
                        }

                    }
                    e.Handled = true;
                }
                else if (e.ColumnIndex == 1)    //繪制"添加"按鈕
                {
                    // Only non-zero values get a button. Continuation rows load with 0 and stay
                    // blank until a press adds BUTTON_ENTER_CELL to them.
                    uint addButton = (uint)e.Value;
                    if (addButton != 0)
                    {
                        // Below BUTTON_ENTER_CELL the button is drawn raised in ButtonFace.
                        // Otherwise, while a press is held (for example 1 + 0x1000 = 0x1001), it
                        // is drawn sunk in ButtonShadow.
                        if ((uint)m_dtItems.Rows[e.RowIndex][e.ColumnIndex] < BUTTON_ENTER_CELL)
                        {
                            using (Brush brushButton = new SolidBrush(SystemColors.ButtonFace))
                                e.Graphics.FillRectangle(brushButton, e.CellBounds.X + 2, e.CellBounds.Y + 2, e.CellBounds.Width - 4, e.CellBounds.Height - 4);
                            drawingPen = new Pen(SystemColors.ControlDarkDark, 1.5f);
                            e.Graphics.DrawRectangle(drawingPen, e.CellBounds.X + 1, e.CellBounds.Y + 1, e.CellBounds.Width - 4, e.CellBounds.Height - 4);
                            drawingPen.Dispose();
                            e.Graphics.DrawString("Add", e.CellStyle.Font, Brushes.Black, e.CellBounds.X + hOffset, e.CellBounds.Y + nOffset);
                        }
                        else    //Enter
                        {
                            using (Brush brushButton = new SolidBrush(SystemColors.ButtonShadow))
                                e.Graphics.FillRectangle(brushButton, e.CellBounds.X + 2, e.CellBounds.Y + 2, e.CellBounds.Width - 4, e.CellBounds.Height - 4);
                            drawingPen = new Pen(SystemColors.ControlDarkDark, 1.5f);
                            e.Graphics.DrawRectangle(drawingPen, e.CellBounds.X + 1, e.CellBounds.Y + 1, e.CellBounds.Width - 4, e.CellBounds.Height - 4);
                            drawingPen.Dispose();
                            e.Graphics.DrawString("Add", e.CellStyle.Font, brushText, e.CellBounds.X + hOffset, e.CellBounds.Y + nOffset);
                        }
                    }

                    e.Handled = true;
                }
                else if (e.ColumnIndex == 4)    //direction
                {
                    // Codes 1, 2 and 3 map to Up, Down and Up/Down; any other code draws an empty
                    // string.
                    int direction = (int)e.Value;
                    string DirectionString = "";
                    if (direction == 3)
                        DirectionString = "Up/Down";
                    else if (direction == 2)
                        DirectionString = "Down";
                    else if (direction == 1)
                        DirectionString = "Up";

                    e.Graphics.DrawString(DirectionString, e.CellStyle.Font, brushText, e.CellBounds.X + hOffset, e.CellBounds.Y + nOffset);
                    e.Handled = true;
                }
                else if (e.ColumnIndex == 2)    //16進位為顯示
                {
                    // An offset of 0x40 prints as "00000040". The continuation marker 0xffffffff
                    // prints blank, so only head rows show an offset.
                    string strOffset = System.String.Format("{0:X8}", e.Value);
                    if ((uint)e.Value == 0xffffffff)
                        strOffset = "";
                    e.Graphics.DrawString(strOffset, e.CellStyle.Font, brushText, e.CellBounds.X + hOffset, e.CellBounds.Y + nOffset);
                    e.Handled = true;
                }
                else if (e.ColumnIndex == 3)    //field range顯示
                {
                    // The mask is shown as "high:low" for its lowest run of set bits. For
                    // 0x000000F0 the first loop stops at bit 4, the second finds bit 8 clear and
                    // steps back to 7, and the cell shows "7:4". For 0x0F0F only the run at bits 0
                    // to 3 is shown, as "3:0".
                    uint range = (uint)e.Value;
                    int bitfrom = 0;
                    int bitto = 0;
                    int i = 0; // bitfrom == bitto,eg field[5:5]
                    for (i = 0; i < 32; i++)
                    {
                        if ((range & 1 << i) != 0)
                        {
                            break;
                        }
                    }
                    // A first set bit at 31 skips the run scan, so a mask with only bit 31 set
                    // shows "31:31".
                    if (i < 31)
                    {
                        bitfrom = i;
                        i = bitfrom + 1;
                        for (; i < 32; i++)
                        {
                            if ((range & 1 << i) == 0)
                            {
                                i = i - 1;
                                break;
                            }

                        }
                        // A run that goes through bit 31 leaves the loop with i at 32; clamping it
                        // makes 0xFFFFFFFF show as "31:0".
                        if (i > 31) i = 31;
                    }
                    else
                    {
                        bitfrom = i;
                        i = 31;
                    }
                    bitto = i;
                    string strRange = System.String.Format(@"{1}:{0}", bitfrom, bitto);
                    e.Graphics.DrawString(strRange, e.CellStyle.Font, brushText, e.CellBounds.X + hOffset, e.CellBounds.Y + nOffset);
                    e.Handled = true;
                }
                else if (e.ColumnIndex == 5)
                {
                    string record = (string)e.Value;
                    e.Graphics.DrawString(record, e.CellStyle.Font, brushText, e.CellBounds.X + hOffset, e.CellBounds.Y + nOffset);
                    e.Handled = true;
                }
            }
        }


        /// <summary>
        /// 展開&收縮 DataGridViewItems中的每一行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridViewItems_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A click on the sign column toggles a group. State 1 shows the group's continuation
            // rows and becomes 2; state 2 hides them and becomes 1; state 0 does nothing.
            if (e.RowIndex < 0) return;
            if (e.ColumnIndex == 0)
            {
                if ((uint)m_dtItems.Rows[e.RowIndex][0] == 1)
                {
                    if (e.RowIndex < dataGridViewItems.RowCount - 2)
                    {
                        // Walks forward while rows are continuation rows in state 0, and stops at
                        // the next head row or on reaching the last two rows. For a head row at 3
                        // with continuation rows 4 and 5 and a head row at 6, only rows 4 and 5
                        // are made visible.
                        for (int iIndex = e.RowIndex + 1; (uint)m_dtItems.Rows[iIndex][0] == 0 && (uint)m_dtItems.Rows[iIndex][2] == 0xffffffff && (iIndex < dataGridViewItems.RowCount - 2); iIndex++)
                        {
                            dataGridViewItems.Rows[iIndex].Visible = true;
                            // The walk never goes past the third row from the end, so when the
                            // group reaches it, the last two rows are shown here as well.
                            if (iIndex == dataGridViewItems.RowCount - 3)
                            {
                                dataGridViewItems.Rows[iIndex + 1].Visible = true;
                                dataGridViewItems.Rows[iIndex + 2].Visible = true;
                            }
                        }
                    }
                    m_dtItems.Rows[e.RowIndex][0] = 2;  //當前資料行(即被選中的資料行)展開完畢後，將該沓資料行狀態設置為收縮狀態

                    // Repaints so the first column redraws the new '+' or '-' for the changed
                    // state value.
                    dataGridViewItems.Invalidate();
                }
                else if ((uint)m_dtItems.Rows[e.RowIndex][0] == 2)
                {
                    if (e.RowIndex < dataGridViewItems.RowCount - 2)
                    {
                        // Same walk as the expand branch, with the same stop rules, but hiding
                        // rows.
                        for (int iIndex = e.RowIndex + 1; (uint)m_dtItems.Rows[iIndex][0] == 0 && (uint)m_dtItems.Rows[iIndex][2] == 0xffffffff && (iIndex < dataGridViewItems.RowCount - 2); iIndex++)
                        {
                            dataGridViewItems.Rows[iIndex].Visible = false;
                            // Of the last two rows, only continuation rows are hidden with it.
                            if (iIndex == dataGridViewItems.RowCount - 3 && (uint)m_dtItems.Rows[iIndex + 1][2] == 0xffffffff)
                            {
                                dataGridViewItems.Rows[iIndex + 1].Visible = false;
                                if ((uint)m_dtItems.Rows[iIndex + 2][2] == 0xffffffff)
                                    dataGridViewItems.Rows[iIndex + 2].Visible = false;
                            }
                        }
                    }
                    m_dtItems.Rows[e.RowIndex][0] = 1;  //當前資料行(即被選中的資料行)收縮完畢後，將該沓資料行狀態設置為展開狀態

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
            if (e.Clicks == 1)
                m_nDownRow = dataGridViewItems.HitTest(e.X, e.Y).RowIndex;
        }

        // A release that the scroll left below the last row raises no cell events under Mono; its
        // release and click (or double-click) still belong to the cell pressed, now the current one.
        private void dataGridViewItems_MouseUp(object sender, MouseEventArgs e)
        {
            // A release over any part of the grid raises the grid's own cell events, so this
            // returns to avoid handling the click twice; it also returns when no row was recorded
            // at the press.
            if (m_nDownRow < 0 || dataGridViewItems.HitTest(e.X, e.Y).Type != DataGridViewHitTestType.None)
                return;
            // The press has already made a cell current, so its column stands in for the column
            // under a release that landed outside the cells.
            int nColumn = dataGridViewItems.CurrentCell.ColumnIndex;
            if (e.Clicks == 1)
                dataGridViewItems_CellMouseClick(sender, new DataGridViewCellMouseEventArgs(nColumn, m_nDownRow, e.X, e.Y, e));
            else
                dataGridViewItems_CellDoubleClick(sender, new DataGridViewCellEventArgs(nColumn, m_nDownRow));
            // Always sent after the click, so the pressed flag in the Add column is cleared even
            // when the release landed outside the cells.
            dataGridViewItems_CellMouseUp(sender, new DataGridViewCellMouseEventArgs(nColumn, m_nDownRow, e.X, e.Y, e));
        }

        /// <summary>
        /// 當前MOUSE按鍵

        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridViewItems_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            // The row is replaced with the one recorded at the press, so the flag is cleared on
            // the row it was set on. The modulo removes any number of stacked presses: two presses
            // take 1 to 0x2001, and 0x2001 % 0x1000 gives back 1.
            e = new DataGridViewCellMouseEventArgs(e.ColumnIndex, m_nDownRow, e.X, e.Y, e);
            if (e.RowIndex < 0) return;
            if (e.ColumnIndex == 1)
            {
                //Remove BUTTON_ENTER_CELL from dataTable
                m_dtItems.Rows[e.RowIndex][e.ColumnIndex] = (uint)m_dtItems.Rows[e.RowIndex][e.ColumnIndex] % BUTTON_ENTER_CELL;
            }
        }

        /// <summary>
        /// 當前MOUSE按鍵
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridViewItems_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Uses the row recorded by the grid's MouseDown, so it relies on that handler running
            // before this cell event. Each press adds BUTTON_ENTER_CELL again, which is why the
            // release uses a modulo rather than a subtraction.
            e = new DataGridViewCellMouseEventArgs(e.ColumnIndex, m_nDownRow, e.X, e.Y, e);
            if (e.RowIndex < 0) return;
            if (e.ColumnIndex == 1)
            {
                //Add BUTTON_ENTER_CELL to dataTable
                m_dtItems.Rows[e.RowIndex][e.ColumnIndex] = (uint)m_dtItems.Rows[e.RowIndex][e.ColumnIndex] + BUTTON_ENTER_CELL;
            }
        }

        /// <summary>
        /// A click in the Add column copies the clicked row and the continuation rows after it into
        /// the editor on the selected tab, with value 0.
        /// </summary>
        private void dataGridViewItems_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            e = new DataGridViewCellMouseEventArgs(e.ColumnIndex, m_nDownRow, e.X, e.Y, e);
            if (e.RowIndex < 0) return;
            int rowIndex = e.RowIndex;

            if (e.ColumnIndex == 1)
            {
                uint offset = 0;
                uint range = 0;
                uint first = 0;
                uint value = 0;
                offset = (uint)m_dtItems.Rows[rowIndex]["m_nOffset"];
                range = (uint)m_dtItems.Rows[rowIndex]["m_nRange"];
                first = (uint)m_dtItems.Rows[rowIndex]["m_nExpendButton"];

                // Needs a selected tab page whose first child is an EepromContents; the tab
                // control is emptied and refilled by the load and delete paths.
                EepromContents eeprom =
                    tabControl.Controls[tabControl.SelectedIndex].Controls[0] as EepromContents;

                // For a head row at 3, continuation rows at 4 and 5, and a head row with offset
                // 0x44 at 6, this adds rows 3, 4 and 5 and stops when it reads 0x44. It also stops
                // at the end of the table.
                do
                {
                    if (offset == 0xffffffff)
                    {

                        // Continuation rows pass 0, -1, -1 and their own range. Head rows pass
                        // their expand state (1 or 2) and 0, 0. Both pass attribute 1, not the
                        // row's page number.
                        eeprom.AddContentItem(0, -1, -1, offset, range, value, (string)m_dtItems.Rows[rowIndex]["m_strRegisterString"], 1);
                    }
                    else
                    {
                        eeprom.AddContentItem(first, 0, 0, offset, range, value, (string)m_dtItems.Rows[rowIndex]["m_strRegisterString"], 1);
                    }
                    rowIndex++;
                    if (rowIndex >= m_dtItems.Rows.Count)
                    {
                        break;

                    }
                    offset = (uint)m_dtItems.Rows[rowIndex]["m_nOffset"];
                    range = (uint)m_dtItems.Rows[rowIndex]["m_nRange"];

                }
                while (offset == 0xffffffff);
            }
        }

        /// <summary>
        /// 格式化 DataGridViewItems 字段欄位長度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridViewItems_Resize(object sender, EventArgs e)
        {
            // The width left after all columns but the last two goes to the description column,
            // since the last is the hidden page column. With an 846-pixel grid and 290 pixels of
            // fixed columns, the description gets 556 minus the scrollbar width.
            Control ctrl = (Control)sender;
            int cx = ctrl.Size.Width;   //父視窗寬度
            for (int index = 0; index < dataGridViewItems.Columns.Count - 2; index++)
            {
                cx -= dataGridViewItems.Columns[index].Width;
            }
            // Resize can fire before any table is bound, when the grid has no columns yet, so the
            // width is set only once both the description and the hidden page column exist.
            if (dataGridViewItems.Columns.Count >= 2)
                dataGridViewItems.Columns[dataGridViewItems.Columns.Count - 2].Width = cx - SystemInformation.VerticalScrollBarWidth;
        }


        /// <summary>
        /// Rebuilds the item table from the raw lines, with every group collapsed. It needs
        /// m_dtItems from the Load handler and is reached only through SelectInterface.
        /// </summary>
        private void LoadItems(object context)
        {
            List<string> lstRegister = context as List<string>;
            string[] strFields = null;
            uint dOffset = 0;
            uint dRange = 0;


            m_dtItems.Clear();
            dataGridViewItems.DataSource = null;
            dataGridViewItems.Refresh();
            InitializeDataGridViewItems();
            for (int index = 0; index < lstRegister.Count; index++)
            {
                // Fields are: offset in hex, range mask in hex, description, direction in decimal,
                // and page number. Lines with fewer than five comma-separated fields are skipped;
                // a non-hex offset or range throws FormatException.
                strFields = lstRegister[index].Split(',');
                if (strFields.Length >= 5)
                {
                    dRange = Convert.ToUInt32(strFields[1], 16);
                    // An offset field that is empty, two tabs or eight spaces marks a continuation
                    // row of the preceding head row; 0xffffffff stands for it in the offset column
                    // from here on.
                    if ((strFields[0] == "\t\t" || strFields[0] == "" || strFields[0] == "        "))
                    {
                        dOffset = 0xffffffff;
                    }
                    else
                    {
                        // A new head row that directly follows another head row means the earlier
                        // one has no continuation rows, so its state drops from 1 to 0 and it
                        // shows no '+'. For lines at offsets 0x40 and then 0x44, the 0x40 row ends
                        // with state 0.
                        if ((dOffset != 0xffffffff) && (index > 0))
                        {
                            m_dtItems.Rows[m_dtItems.Rows.Count - 1][0] = 0;
                        }
                        dOffset = Convert.ToUInt32(strFields[0], 16);
                    }

                    DataRow row = m_dtItems.NewRow();
                    if (dOffset == 0xffffffff)
                    {
                        row["m_nExpendButton"] = 0;
                        row["m_nAddButton"] = 0;
                    }
                    else
                    {
                        row["m_nExpendButton"] = 1;
                        row["m_nAddButton"] = 1;
                    }

                    // The direction is parsed as decimal; the page field is stored as a string and
                    // the DataTable converts it to the column's UInt32 type, throwing if it is not
                    // a number.
                    row["m_nDirection"] = Convert.ToInt32(strFields[3]);
                    row["m_nOffset"] = dOffset;
                    row["m_nRange"] = dRange;
                    row["m_strRegisterString"] = strFields[2];
                    row["m_nAttribute"] = strFields[4];

                    // 寫入新行
                    m_dtItems.Rows.Add(row);
                }
            }
            dataGridViewItems.ClearSelection();
            // Hides every continuation row, so each group starts collapsed to match the '+' drawn
            // on its head row.
            for (int index = 0; index < m_dtItems.Rows.Count; index++)
            {
                if ((uint)m_dtItems.Rows[index][0] == 0 && (uint)m_dtItems.Rows[index][2] == 0xffffffff)
                {
                    dataGridViewItems.Rows[index].Visible = false;
                }

            }

            // Enlarges the layout once: both buttons move down 115 pixels, and the tab control and
            // the P. 0 editor grow by the same 115 pixels.
            if (m_nLoad == 0)
            {
                Point myPointLoad = buttonBinTxtLoad.Location;
                myPointLoad.Y += 115;
                buttonBinTxtLoad.Location = myPointLoad;
                Point myPointSave = buttonBinTxtSave.Location;
                myPointSave.Y += 115;
                buttonBinTxtSave.Location = myPointSave;
                Size mysize = tabControl.Size;
                mysize.Height += 115;
                tabControl.Size = mysize;
                Size mysizeP0 = eepromContents_P0.Size;
                mysizeP0.Height += 115;
                eepromContents_P0.Size = mysizeP0;
                eepromContents_P0.ECSize = 2;
                m_nLoad = 1;
            }
        }

        /// <summary>
        /// Opens the datasheet at the row's page when the description column is double-clicked. The
        /// row comes from m_nDownRow, so the row recorded at the first press of the double-click is
        /// used.
        /// </summary>
        private void dataGridViewItems_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            e = new DataGridViewCellEventArgs(e.ColumnIndex, m_nDownRow);
            if (e.RowIndex < 0) return;
            uint yPDFPageIndex = (uint)m_dtItems.Rows[e.RowIndex]["m_nAttribute"];
            // A page of 12 gives the argument prefix /A "page=0012" , followed by the datasheet
            // file name.
            string strPdfIndex = String.Format("/A \"page={0:D4}\" ", yPDFPageIndex);
            if (e.ColumnIndex == 5)
            {
                // A page of 0 means the row has no datasheet link, and nothing is started.
                if (yPDFPageIndex != 0)
                {
                    Process p = new Process();
                    p.StartInfo.FileName = "AcroRd32.exe";
                    p.StartInfo.Arguments = strPdfIndex + datasheet;
                    p.Start();
                }
            }
        }


        /// <summary>
        /// Takes whitespace-separated hex byte tokens and rebuilds partition 0 from them. It
        /// returns false, leaving the tabs untouched, when tokens 4 and 5 are not the signature,
        /// and returns true otherwise.
        /// </summary>
        private Boolean ParsingEepromFile(string strContents)
        {
            string[] bArray = strContents.Split(' ');
            // Dropping empty tokens lets the doubled spaces left by joined lines and trailing
            // separators count as plain separators.
            bArray = bArray.Where(val => val != "").ToArray();
            ushort length = 0;
            ushort partition = 0;
            ushort index = 0;
            ushort start = 0;
            // Tokens 4 and 5 must be the signature 16 15; otherwise false is returned and the
            // tabs are left as they were.
            if (!(bArray.Length > 7 + index
               && bArray[4 + index] == "16"
               && bArray[5 + index] == "15")) return false;  //確定讀取檔案為正確的指令碼流形式
            // From here on the shown tabs are replaced, even if no entry later matches a table
            // row.
            tabControl.Controls.Clear();

            // start is 0 at this point, so only the first block at token 0 is read, and only into
            // partition 0.
            index = start;
            // The first two tokens are a little-endian total length; "18 00" gives 0x0018 = 24.
            length = Convert.ToUInt16(bArray[1 + index], 16);
            length <<= 8;
            length |= Convert.ToUInt16(bArray[0 + index], 16);



            // Only the P. 0 page is put back. Its partition is set to 0 and its previous contents
            // are cleared before entries are added.
            tabControl.Controls.Add(m_listPages[partition]);
            EepromContents ctrl =
                m_listPages[partition].Controls[0] as EepromContents;
            ctrl.PARTITION = partition;

            ctrl.ClearContents();   //讀取檔案時先清除現有的ECCells

            start += length;
            length -= 4;

            // The script length is little-endian in tokens 6 and 7 and is capped at the total
            // length minus 8. A total of 24 drops to 20 and caps the script at 16, two 8-token
            // entries, even if tokens 6 and 7 claim more.
            ushort scriptLength = Convert.ToUInt16(bArray[7 + index], 16);
            scriptLength = (ushort)((scriptLength << 8) | Convert.ToUInt16(bArray[6 + index], 16));

            if (scriptLength > length - 4) scriptLength = (ushort)(length - 4);

            ushort tag = 0;
            uint toff = 0;
            uint tval = 0;
            // Each entry is 8 tokens starting at token 8. The second condition stops before an
            // entry whose last token would run past the end of the token list.
            for (ushort i = 0; i < scriptLength && 15 + index + i < bArray.Length; i += 8)
            {
                // Tag, offset and value are all little-endian. The entry "01 02 10 00 78 56 34 12"
                // gives tag 0x0201, offset 0x0010 shifted left by 2 = 0x40, and value 0x12345678.
                tag = Convert.ToUInt16(bArray[9 + index + i], 16);
                tag = (ushort)((tag << 8) | Convert.ToUInt16(bArray[8 + index + i], 16));

                // The stored offset counts 4-byte units, so shifting left by 2 turns it into the
                // byte offset held in m_nOffset.
                toff = Convert.ToUInt16(bArray[11 + index + i], 16);
                toff = (toff << 8) | Convert.ToUInt16(bArray[10 + index + i], 16);
                toff <<= 2;


                tval = Convert.ToUInt16(bArray[15 + index + i], 16);
                tval = (tval << 8) | Convert.ToUInt16(bArray[14 + index + i], 16);
                tval = (tval << 8) | Convert.ToUInt16(bArray[13 + index + i], 16);
                tval = (tval << 8) | Convert.ToUInt16(bArray[12 + index + i], 16);

                // The first table row whose offset matches gets the entry. An entry whose offset
                // matches no row is dropped, and continuation rows never match because their
                // offset is 0xffffffff.
                for (int j = 0; j < m_dtItems.Rows.Count; j++)
                {
                    uint attri_off = 0;
                    uint attri_range = 0;
                    attri_off = (uint)m_dtItems.Rows[j]["m_nOffset"];
                    if (attri_off == toff)
                    {
                        attri_range = (uint)m_dtItems.Rows[j]["m_nRange"];
                        // Adds the matched head row and then each continuation row after it, all
                        // with the same value, each with its own range and description.
                        do
                        {

                            if (attri_off == 0xffffffff)
                            {

                                ctrl.AddContentItem(0, -1, -1, attri_off, attri_range, tval, (string)m_dtItems.Rows[j]["m_strRegisterString"], (uint)m_dtItems.Rows[j]["m_nAttribute"]);
                            }
                            else
                            {
                                // The head row receives the tag's high byte and low byte
                                // separately; for tag 0x0201 those are 0x02 and 0x01.
                                ctrl.AddContentItem(1, (tag >> 8) & 0xff, (tag & 0xff), attri_off, attri_range, tval, (string)m_dtItems.Rows[j]["m_strRegisterString"], (uint)m_dtItems.Rows[j]["m_nAttribute"]);
                            }
                            j++;
                            if (!(j < m_dtItems.Rows.Count))
                            {
                                break;
                            }
                            attri_off = (uint)m_dtItems.Rows[j]["m_nOffset"];
                            attri_range = (uint)m_dtItems.Rows[j]["m_nRange"];

                        }
                        while (attri_off == 0xffffffff);
                        // Stops the search after the first matching group, so an offset that
                        // appears twice in the table fills only the earlier group.
                        break;
                    }
                    else
                    {
                        attri_off = (uint)m_dtItems.Rows[j]["m_nOffset"];
                        attri_range = (uint)m_dtItems.Rows[j]["m_nRange"];

                    }
                }

            }
            return true;
        }
        /// <summary>
        /// Loads a script from a text or binary file into partition 0 via ParsingEepromFile and
        /// enables saving afterwards.
        /// </summary>
        private void buttonBinTxtLoad_Click(object sender, EventArgs e)
        {
            OpenFileDialog fd = new OpenFileDialog();
            fd.InitialDirectory = ".";
            fd.Filter = "Text Files (*.txt)|*.txt|Binary Files (*.bin)|*.bin";
            // FilterIndex is 1-based, so 2 preselects the *.bin filter.
            fd.FilterIndex = 2;
            fd.RestoreDirectory = true;
            if (fd.ShowDialog() == DialogResult.OK)
            {
                string extensionStr = System.IO.Path.GetExtension(fd.FileName);
                if (extensionStr == ".txt")
                {
                    // All lines are joined with spaces, so line breaks act only as token
                    // separators and the text layout written by the save handler parses as one
                    // token stream.
                    StreamReader file = new StreamReader(fd.FileName);
                    string line;
                    string str = null;
                    do
                    {
                        line = file.ReadLine();
                        str += line + " ";
                    }
                    while (line != null);
                    file.Close();
                    ParsingEepromFile(str);
                    if (str.Length > 0)
                    {
                        buttonBinTxtSave.Enabled = true;
                    }
                }
                else if (extensionStr == ".bin")
                {
                    System.IO.FileStream fs_reader = new System.IO.FileStream(fd.FileName.ToString(), System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    System.IO.BinaryReader reader = new System.IO.BinaryReader(fs_reader);
                    string str = null;
                    byte[] b_str;
                    Int64 fSize = 0;

                    // The cap of 65520 keeps the byte count plus the 8 added in the header within
                    // the two header bytes: 65520 + 8 = 65528, which is at most 0xFFFF.
                    if (fs_reader.Length < 65520L)
                    {
                        fSize = fs_reader.Length;
                    }
                    else
                    {
                        fSize = 65520L;
                    }
                    b_str = new byte[fSize];
                    // Four tokens go in front of the file bytes: the little-endian size plus 8,
                    // then two zero tokens. A 24-byte file gets "20 00 00 00", so its own leading
                    // "16 15" lands on tokens 4 and 5, where the parser looks for the signature.
                    str = string.Format("{0:X2} {1:X2} ", (fSize + 8) & 0xff, ((fSize + 8) >> 8) & 0xff);
                    str += "00 00 ";
                    for (
                        Int64 length = 0; length < fSize; length++)
                    {
                        b_str[length] = reader.ReadByte();
                        str += b_str[length].ToString("X2") + " ";
                    }
                    reader.Close();
                    ParsingEepromFile(str);
                    if (str.Length > 0)
                    {
                        buttonBinTxtSave.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Same as the binary branch of the text/binary load handler, but the dialog offers only
        /// *.bin files.
        /// </summary>
        private void buttonBinLoad_Click(object sender, EventArgs e)
        {
            OpenFileDialog fd = new OpenFileDialog();
            fd.InitialDirectory = ".";
            fd.Filter = "Binary Files (*.bin)|*.bin";
            fd.FilterIndex = 2;
            fd.RestoreDirectory = true;

            if (fd.ShowDialog() == DialogResult.OK)
            {
                string extensionStr = System.IO.Path.GetExtension(fd.FileName);
                System.IO.FileStream fs_reader = new System.IO.FileStream(fd.FileName.ToString(), System.IO.FileMode.Open, System.IO.FileAccess.Read);
                System.IO.BinaryReader reader = new System.IO.BinaryReader(fs_reader);
                string str = null;
                byte[] b_str;
                Int64 fSize = 0;

                if (fs_reader.Length < 65520L)
                {
                    fSize = fs_reader.Length;
                }
                else
                {
                    fSize = 65520L;
                }
                b_str = new byte[fSize];
                str = string.Format("{0:X2} {1:X2} ", (fSize + 8) & 0xff, ((fSize + 8) >> 8) & 0xff);
                str += "00 00 ";
                for (
                    Int64 length = 0; length < fSize; length++)
                {
                    b_str[length] = reader.ReadByte();
                    str += b_str[length].ToString("X2") + " ";
                }
                reader.Close();
                ParsingEepromFile(str);
                if (str.Length > 0)
                {
                    buttonBinTxtSave.Enabled = true;
                }
            }
        }

        public static byte[] ConvertToByteArray(String str, Encoding encoding)
        {
            return encoding.GetBytes(str);
        }

        /// <summary>
        /// Writes every shown tab as one block, both to the chosen .bin file and to a .txt file of
        /// the same name. It does nothing when no tab is shown.
        /// </summary>
        private void buttonBinTxtSave_Click(object sender, EventArgs e)
        {
            int count = 0;
            if (tabControl.Controls.Count > 0)
            {
                EepromContents ctrl;
                SaveFileDialog fd = new SaveFileDialog();
                String txtLine = "";
                String fileTxt = "";
                // Only a *.bin filter is offered; the text copy is always derived from the chosen
                // name.
                fd.Filter = "Binary (*.bin) and Text (*.txt) Files|*.bin";
                fd.FilterIndex = 2;
                fd.RestoreDirectory = true;
                int partition;
                byte[] script;
                const ushort head = 0x1516;
                if (fd.ShowDialog() == DialogResult.OK)
                {
                    System.IO.FileStream fs_writer = new System.IO.FileStream(fd.FileName.ToString(), System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    System.IO.BinaryWriter writer = new System.IO.BinaryWriter(fs_writer);
                    // ChangeExtension swaps only the extension, so "script.bin" also produces
                    // "script.txt" in the same folder, overwriting any file already there.
                    fileTxt = System.IO.Path.ChangeExtension(fd.FileName, ".txt");
                    System.IO.StreamWriter totxt = new System.IO.StreamWriter(fileTxt);

                    // Blocks follow the current tab order, so reordering tabs by dragging changes
                    // the order in the files.
                    for (int i = 0; i < tabControl.Controls.Count; i++)
                    {
                        ctrl = tabControl.Controls[i].Controls[0] as EepromContents;

                        partition = ctrl.PARTITION;


                        script = ctrl.GetContents();

                        // The first text word is the script length plus 8, matching the total
                        // length the parser reads from tokens 0 and 1; the binary file leaves this
                        // word out.
                        count = script.Length + 8;


                        txtLine = string.Format("{0:X2} {1:X2} ", count & 0xff, (count >> 8) & 0xff);
                        totxt.WriteLine(txtLine);

                        // The partition word appears only in the text file; the parser skips
                        // tokens 2 and 3 and always uses partition 0.
                        txtLine = string.Format("{0:X2} {1:X2} ", partition & 0xff, (partition >> 8) & 0xff);
                        totxt.WriteLine(txtLine);

                        count -= 8;

                        txtLine = "16 15 ";
                        totxt.WriteLine(txtLine);
                        // BinaryWriter writes the ushort little-endian, so 0x1516 goes out as the
                        // bytes 16 15, the same pair the text line shows.
                        writer.Write(head);


                        txtLine = string.Format("{0:X2} {1:X2} ", count & 0xff, (count >> 8) & 0xff);
                        totxt.WriteLine(txtLine);

                        // Convert.ToUInt16 throws OverflowException for a script longer than 65535
                        // bytes.
                        writer.Write(Convert.ToUInt16(count));

                        // Text lines take 8 bytes each, so this relies on the script length being
                        // a multiple of 8, which matches the 8-token entries the parser expects.
                        for (int j = 0; j < count; j += 8)
                        {

                            txtLine = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2} {6:X2} {7:X2} ",
                                script[j],
                                script[j + 1],
                                script[j + 2],
                                script[j + 3],
                                script[j + 4],
                                script[j + 5],
                                script[j + 6],
                                script[j + 7]
                                );
                            totxt.WriteLine(txtLine);
                        }
                        for (int j = 0; j < count; j++)
                        {
                            writer.Write(script[j]);
                        }
                        txtLine = "16 15 ";  //crc signiture
                        totxt.WriteLine(txtLine);

                        writer.Write(head);

                        //CRC16 (0x1021)
                        ushort crc = 0;
                        // Each byte is XORed into the high byte and then one shift step runs. For
                        // a single byte 0x80, crc becomes 0x8000; its top bit is set, so it
                        // becomes (0x10000 ^ 0x1021) cast to ushort = 0x1021.
                        for (int j = 0; j < count; j++)
                        {
                            crc ^= (ushort)((script[j]) << 8);

                            if ((crc & 0x8000) != 0)
                                crc = (ushort)((crc << 1) ^ 0x1021);
                            else
                                crc <<= 1;
                        }
                        // Written low byte first, the same order BinaryWriter uses for the ushort
                        // below, so the text and binary files match.
                        txtLine = string.Format("{0:X2} {1:X2}", (crc & 0xff), ((crc >> 8) & 0xff));
                        totxt.WriteLine(txtLine);

                        writer.Write(crc);
                    }

                    totxt.Flush();
                    totxt.Close();

                    fs_writer.Close();
                    writer.Close();
                }
            }
        }

        private void dataGridViewContents_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Uses the cursor's current screen position, not event coordinates, so the same test works
        /// from both mouse and drag events. It returns -1 when the cursor is over no tab header.
        /// </summary>
        private int getHoverTabIndex(TabControl tc)
        {
            for (int i = 0; i < tc.TabPages.Count; ++i)
                if (tc.GetTabRect(i).Contains(tc.PointToClient(Cursor.Position))) return i;
            return -1;
        }

        /// <summary>
        /// Remembers the page under the press in Tag, which marks that a drag may start; MouseUp
        /// clears it.
        /// </summary>
        private void tabControl_MouseDown(object sender, MouseEventArgs e)
        {
            TabControl tc = (TabControl)sender;
            var hoverIndex = getHoverTabIndex(tc);
            if (hoverIndex >= 0)
            {
                tc.Tag = tc.TabPages[hoverIndex];
            }
        }

        /// <summary>
        /// Removes the selected page from view only. It stays in m_listPages, and the save handler
        /// skips it because it writes only shown tabs.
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
            TabControl tc = (TabControl)sender;
            tc.Tag = null;
        }

        /// <summary>
        /// A left-button move after a press on a tab header starts dragging that page.
        /// </summary>
        private void tabControl_MouseMove(object sender, MouseEventArgs e)
        {
            TabControl tc = (TabControl)sender;
            if (e.Button != MouseButtons.Left || tc.Tag == null) return;

            TabPage dragTab = (TabPage)tc.Tag;

            // DoDragDrop runs its own loop until the drag ends, and DragOver does all the
            // reordering while it runs.
            tc.DoDragDrop(dragTab, DragDropEffects.All);
        }


        /// <summary>
        /// Reorders tabs live as the dragged page passes over others; no drop handler is needed
        /// because the order is already final when the button is released.
        /// </summary>
        private void tabControl_DragOver(object sender, DragEventArgs e)
        {
            TabControl tc = (TabControl)sender;
            if (e.Data.GetData(typeof(TabPage)) == null) return;
            TabPage srcTab = (TabPage)e.Data.GetData(typeof(TabPage));
            var nSource = tc.TabPages.IndexOf(srcTab);
            var hoverIndex = getHoverTabIndex(tc);
            // Over no tab header, the drop is refused.
            if (hoverIndex < 0)
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            TabPage dstTab = tc.TabPages[hoverIndex];
            e.Effect = DragDropEffects.Move;
            // Over its own header the move is allowed but nothing is swapped.
            if (srcTab == dstTab) return;
            var srcRect = tc.GetTabRect(nSource);
            var dstRect = tc.GetTabRect(hoverIndex);
            // When the dragged tab is narrower, the swap waits until the cursor has crossed far
            // enough that the tabs would not swap straight back. With a 40-pixel source over a
            // 60-pixel target at X 100, moving right needs X past 120 and moving left needs X
            // below 140. e.X is on screen, so the tab control's client origin on screen is taken
            // off.
            if (srcRect.Width < dstRect.Width)
            {
                var ptScreen = tc.PointToScreen(Point.Empty);
                if (nSource < hoverIndex)
                {
                    if (e.X - ptScreen.X > dstRect.X + (dstRect.Width - srcRect.Width))
                        swapTabPages(tc, srcTab, dstTab);
                }
                else if (nSource > hoverIndex)
                {
                    if (e.X - ptScreen.X < dstRect.X + srcRect.Width)
                        swapTabPages(tc, srcTab, dstTab);
                }
            }
            else
                swapTabPages(tc, srcTab, dstTab);
            // The dragged page stays selected at its new position, so its content stays on screen
            // during the drag.
            tc.SelectedIndex = tc.TabPages.IndexOf(srcTab);
        }

        /// <summary>
        /// Both indexes are read before the first assignment, so the second assignment still uses
        /// the source's old position.
        /// </summary>
        private void swapTabPages(TabControl tc, TabPage src, TabPage dst)
        {
            int srcIndex = tc.TabPages.IndexOf(src);
            int dstIndex = tc.TabPages.IndexOf(dst);
            tc.TabPages[dstIndex] = src;
            tc.TabPages[srcIndex] = dst;
            tc.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls. The item grid is read-only, allows single full-row
        /// selection and scrolls only vertically. The tab control has its headers at the bottom and
        /// AllowDrop set, which the drag reordering needs. Six pages each host one EepromContents,
        /// and only the P. 0 editor is anchored to the bottom. The grid's Resize, paint, click and
        /// mouse events, the tab mouse and DragOver events, and the Load event are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dataGridViewItems = new System.Windows.Forms.DataGridView();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.p0ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.p1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.p2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.p3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.p4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.p5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonBinTxtSave = new System.Windows.Forms.Button();
            this.buttonBinTxtLoad = new System.Windows.Forms.Button();
            this.eepromContents_P0 = new EepromContents();
            this.eepromContents_P1 = new EepromContents();
            this.eepromContents_P2 = new EepromContents();
            this.eepromContents_P3 = new EepromContents();
            this.eepromContents_P4 = new EepromContents();
            this.eepromContents_P5 = new EepromContents();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewItems)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridViewItems
            // 
            this.dataGridViewItems.AllowUserToAddRows = false;
            this.dataGridViewItems.AllowUserToDeleteRows = false;
            this.dataGridViewItems.AllowUserToResizeColumns = false;
            this.dataGridViewItems.AllowUserToResizeRows = false;
            this.dataGridViewItems.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewItems.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewItems.Location = new System.Drawing.Point(3, 4);
            this.dataGridViewItems.MultiSelect = false;
            this.dataGridViewItems.Name = "dataGridViewItems";
            this.dataGridViewItems.ReadOnly = true;
            this.dataGridViewItems.RowHeadersVisible = false;
            this.dataGridViewItems.RowTemplate.Height = 24;
            this.dataGridViewItems.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridViewItems.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewItems.Size = new System.Drawing.Size(846, 147);
            this.dataGridViewItems.TabIndex = 1;
            this.dataGridViewItems.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewItems_CellClick);
            this.dataGridViewItems.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewItems_CellDoubleClick);
            this.dataGridViewItems.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewItems_CellMouseClick);
            this.dataGridViewItems.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewItems_CellMouseDown);
            this.dataGridViewItems.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewItems_CellMouseUp);
            this.dataGridViewItems.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridViewItems_CellPainting);
            this.dataGridViewItems.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridViewItems_MouseDown);
            this.dataGridViewItems.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridViewItems_MouseUp);
            this.dataGridViewItems.Resize += new System.EventHandler(this.dataGridViewItems_Resize);
            // 
            // tabControl
            // 
            this.tabControl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControl.AllowDrop = true;
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tabPage1);
            this.tabControl.Controls.Add(this.tabPage2);
            this.tabControl.Controls.Add(this.tabPage3);
            this.tabControl.Controls.Add(this.tabPage4);
            this.tabControl.Controls.Add(this.tabPage5);
            this.tabControl.Controls.Add(this.tabPage6);
            this.tabControl.Location = new System.Drawing.Point(3, 157);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(849, 215);
            this.tabControl.TabIndex = 8;
            this.tabControl.DragOver += new System.Windows.Forms.DragEventHandler(this.tabControl_DragOver);
            this.tabControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tabControl_MouseDown);
            this.tabControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tabControl_MouseMove);
            this.tabControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tabControl_MouseUp);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.eepromContents_P0);
            this.tabPage1.Location = new System.Drawing.Point(4, 4);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(841, 189);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "P. 0";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.eepromContents_P1);
            this.tabPage2.Location = new System.Drawing.Point(4, 4);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(841, 189);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "P. 1";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.eepromContents_P2);
            this.tabPage3.Location = new System.Drawing.Point(4, 4);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(841, 189);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "P. 2";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.eepromContents_P3);
            this.tabPage4.Location = new System.Drawing.Point(4, 4);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(841, 189);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "P. 3";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.eepromContents_P4);
            this.tabPage5.Location = new System.Drawing.Point(4, 4);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(841, 189);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "P. 4";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.eepromContents_P5);
            this.tabPage6.Location = new System.Drawing.Point(4, 4);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage6.Size = new System.Drawing.Size(841, 189);
            this.tabPage6.TabIndex = 5;
            this.tabPage6.Text = "P. 5";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(108, 48);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.p0ToolStripMenuItem,
            this.p1ToolStripMenuItem,
            this.p2ToolStripMenuItem,
            this.p3ToolStripMenuItem,
            this.p4ToolStripMenuItem,
            this.p5ToolStripMenuItem});
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.addToolStripMenuItem.Text = "Add";
            // 
            // p0ToolStripMenuItem
            // 
            this.p0ToolStripMenuItem.Name = "p0ToolStripMenuItem";
            this.p0ToolStripMenuItem.Size = new System.Drawing.Size(93, 22);
            this.p0ToolStripMenuItem.Text = "P. 0";
            // 
            // p1ToolStripMenuItem
            // 
            this.p1ToolStripMenuItem.Name = "p1ToolStripMenuItem";
            this.p1ToolStripMenuItem.Size = new System.Drawing.Size(93, 22);
            this.p1ToolStripMenuItem.Text = "P. 1";
            // 
            // p2ToolStripMenuItem
            // 
            this.p2ToolStripMenuItem.Name = "p2ToolStripMenuItem";
            this.p2ToolStripMenuItem.Size = new System.Drawing.Size(93, 22);
            this.p2ToolStripMenuItem.Text = "P. 2";
            // 
            // p3ToolStripMenuItem
            // 
            this.p3ToolStripMenuItem.Name = "p3ToolStripMenuItem";
            this.p3ToolStripMenuItem.Size = new System.Drawing.Size(93, 22);
            this.p3ToolStripMenuItem.Text = "P. 3";
            // 
            // p4ToolStripMenuItem
            // 
            this.p4ToolStripMenuItem.Name = "p4ToolStripMenuItem";
            this.p4ToolStripMenuItem.Size = new System.Drawing.Size(93, 22);
            this.p4ToolStripMenuItem.Text = "P. 4";
            // 
            // p5ToolStripMenuItem
            // 
            this.p5ToolStripMenuItem.Name = "p5ToolStripMenuItem";
            this.p5ToolStripMenuItem.Size = new System.Drawing.Size(93, 22);
            this.p5ToolStripMenuItem.Text = "P. 5";
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // buttonBinTxtSave
            // 
            this.buttonBinTxtSave.Location = new System.Drawing.Point(646, 368);
            this.buttonBinTxtSave.Name = "buttonBinTxtSave";
            this.buttonBinTxtSave.Size = new System.Drawing.Size(91, 25);
            this.buttonBinTxtSave.TabIndex = 11;
            this.buttonBinTxtSave.Text = "BIN/TXT_Save";
            this.buttonBinTxtSave.UseVisualStyleBackColor = true;
            this.buttonBinTxtSave.Click += new System.EventHandler(this.buttonBinTxtSave_Click);
            // 
            // buttonBinTxtLoad
            // 
            this.buttonBinTxtLoad.Location = new System.Drawing.Point(517, 368);
            this.buttonBinTxtLoad.Name = "buttonBinTxtLoad";
            this.buttonBinTxtLoad.Size = new System.Drawing.Size(91, 25);
            this.buttonBinTxtLoad.TabIndex = 12;
            this.buttonBinTxtLoad.Text = "BIN/TXT_Load";
            this.buttonBinTxtLoad.UseVisualStyleBackColor = true;
            this.buttonBinTxtLoad.Click += new System.EventHandler(this.buttonBinTxtLoad_Click);
            // 
            // eepromContents_P0
            // 
            this.eepromContents_P0.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eepromContents_P0.ECSize = 0;
            this.eepromContents_P0.Location = new System.Drawing.Point(-3, 0);
            this.eepromContents_P0.Name = "eepromContents_P0";
            this.eepromContents_P0.PARTITION = 0;
            this.eepromContents_P0.Size = new System.Drawing.Size(841, 189);
            this.eepromContents_P0.TabIndex = 0;
            // 
            // eepromContents_P1
            // 
            this.eepromContents_P1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eepromContents_P1.ECSize = 0;
            this.eepromContents_P1.Location = new System.Drawing.Point(-3, 0);
            this.eepromContents_P1.Name = "eepromContents_P1";
            this.eepromContents_P1.PARTITION = 0;
            this.eepromContents_P1.Size = new System.Drawing.Size(841, 198);
            this.eepromContents_P1.TabIndex = 1;
            // 
            // eepromContents_P2
            // 
            this.eepromContents_P2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eepromContents_P2.ECSize = 0;
            this.eepromContents_P2.Location = new System.Drawing.Point(-3, 0);
            this.eepromContents_P2.Name = "eepromContents_P2";
            this.eepromContents_P2.PARTITION = 0;
            this.eepromContents_P2.Size = new System.Drawing.Size(841, 198);
            this.eepromContents_P2.TabIndex = 1;
            // 
            // eepromContents_P3
            // 
            this.eepromContents_P3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eepromContents_P3.ECSize = 0;
            this.eepromContents_P3.Location = new System.Drawing.Point(-3, 0);
            this.eepromContents_P3.Name = "eepromContents_P3";
            this.eepromContents_P3.PARTITION = 0;
            this.eepromContents_P3.Size = new System.Drawing.Size(841, 198);
            this.eepromContents_P3.TabIndex = 1;
            // 
            // eepromContents_P4
            // 
            this.eepromContents_P4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eepromContents_P4.ECSize = 0;
            this.eepromContents_P4.Location = new System.Drawing.Point(-3, 0);
            this.eepromContents_P4.Name = "eepromContents_P4";
            this.eepromContents_P4.PARTITION = 0;
            this.eepromContents_P4.Size = new System.Drawing.Size(841, 198);
            this.eepromContents_P4.TabIndex = 1;
            // 
            // eepromContents_P5
            // 
            this.eepromContents_P5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eepromContents_P5.ECSize = 0;
            this.eepromContents_P5.Location = new System.Drawing.Point(-3, 0);
            this.eepromContents_P5.Name = "eepromContents_P5";
            this.eepromContents_P5.PARTITION = 0;
            this.eepromContents_P5.Size = new System.Drawing.Size(841, 198);
            this.eepromContents_P5.TabIndex = 1;
            // 
            // PanelEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.buttonBinTxtLoad);
            this.Controls.Add(this.buttonBinTxtSave);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.dataGridViewItems);
            this.Name = "PanelEdit";
            this.Size = new System.Drawing.Size(852, 415);
            this.Load += new System.EventHandler(this.PanelEEPROM_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewItems)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.tabPage5.ResumeLayout(false);
            this.tabPage6.ResumeLayout(false);
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
