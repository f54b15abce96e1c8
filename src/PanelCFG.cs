/*
 * Shows a device's register map in a grid, reads each register over either a PCI configuration
 * interface or an I2C adapter, and lets the user read, edit and write registers and their
 * bitfields. Setting HardwareInterface or SerialInterface probes the device and builds the
 * database and datasheet file names; setting SelectInterface afterwards reads the database lines
 * and hands them to LoadRegisters, which fills m_dtCfgList and binds it to the grid. Register rows
 * carry a real offset, while bitfield rows carry 0xFFFFFFFF there and take their value from the
 * register row above, which the expand, Read, Write and save handlers all rely on. The table is
 * created in the Load handler and the progress bar must be assigned before SelectInterface, since
 * LoadRegisters uses both without a check. The mouse handlers act on the row recorded at press
 * time, and painting, clicking and saving all address table columns by position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace PCIBuddy
{
    public class PanelCFG : UserControl
    {
        /// <summary>
        /// Offset added to a Rd or Wr cell's value while the mouse is held on it and removed on
        /// release; CellPainting draws the pressed face for values at or above it. A button value
        /// of 1 becomes 0x1001 while held and 0x1001 % 0x1000 = 1 afterwards.
        /// </summary>
        const int BUTTON_ENTER_CELL = 0x1000;

        /// <summary>
        /// Lines of the database file, rebuilt on each SelectInterface set; LoadRegisters declares
        /// a local of the same name and works on the list it is passed.
        /// </summary>
        List<string> lstRegister = null;

        PscPci m_xPCI = null;
        AakI2C m_xI2C = null;
        /// <summary>
        /// Interface used by LoadRegisters and the Read and Write handlers: 0 goes through m_xPCI,
        /// 1 through m_xI2C. Both interface setters overwrite it, and SelectInterface sets it last.
        /// </summary>
        int m_nSelect = 0;
       
        /// <summary>
        /// Set to 1 once the first load with an I2C object has moved the save button down, so later
        /// loads leave the button where it is.
        /// </summary>
        int m_nLoad = 0;
        /// <summary>
        /// Last raw dword read at offset 0 while probing an interface; LoadRegisters declares a
        /// local of the same name that hides it.
        /// </summary>
        public UInt32 ulValue = 0;
        
        /// <summary>
        /// Device ID taken from the upper 16 bits of ulValue; the switches in both interface
        /// setters map it to a part name.
        /// </summary>
        public UInt32 devsel = 0;
        /// <summary>
        /// Suffix appended to selectdev to form the database name; the I2C setter leaves it
        /// unchanged for tile and port pairs it doesn't test.
        /// </summary>
        string selectmode;
        /// <summary>
        /// Part-name prefix of the database and datasheet names; it keeps the value of an earlier
        /// probe when the current one doesn't read the device ID.
        /// </summary>
        string selectdev;
        public bool CD_mode;
        /// <summary>
        /// Typed as object; the setter casts to PscPci, so a non-null value of another type throws
        /// InvalidCastException, and null only resets m_nSelect.
        /// </summary>
        public object HardwareInterface
        {
            set 
            {
                m_xPCI = (PscPci)value;
                if (m_xPCI != null)
                {
                    // Read device ID
                    if (m_xPCI.PortNumber == 0 || m_xPCI.PortType == 1)
                    {
                        // The dword at config offset 0 holds the vendor ID in its low half and the
                        // device ID in its high half, so 0xC0161234 gives devsel 0xC016.
                        ulValue = m_xPCI.ReadCFG(0x0);
                        devsel = ulValue >> 16;
                        devsel = devsel & 0xFFFF;
                        // Two IDs share one part name, and any ID not listed falls back to the
                        // same name as 0xc232, so an unknown device still gets a database name.
                        switch (devsel)
                        { 
                            case 0xc006:
                                selectdev = "PI7C9X3G808GP-606GP";
                                break;
                            case 0xc008:
                                selectdev = "PI7C9X3G808GP-606GP";
                                break;
                            case 0xc016:
                                selectdev = "PI7C9X3G816GP";
                                break;
                            case 0xc232:
                                selectdev = "PI7C9X3G1632GP";
                                break;
                            case 0x1632:
                                selectdev = "PI7C9X3G1632GPG";
                                break;
                            case 0xc124:
                                selectdev = "PI7C9X3G1224GP";
                                break;
                            default:
                                selectdev = "PI7C9X3G1632GP";
                                    break;
                        }
                        
                    }
                    // PortNumber alone picks the mode suffix: 0x80 and 0x90 each choose their own,
                    // and every other value gives transparent, whether or not the ID was read
                    // above.
                    if (m_xPCI.PortNumber == 0x80)
                        selectmode = "_CDVEP";
                    else if (m_xPCI.PortNumber == 0x90)
                    {
                        selectmode = "_CDLEP" ;
                    }
                    else
                        selectmode = "_TRANSPARENT";
                   
                    // One base name serves both files: database adds ".dat" and is opened by
                    // SelectInterface relative to the current directory; datasheet adds ".pdf" and
                    // is passed to the PDF reader on a double-click.
                    m_xPCI.Database = selectdev + selectmode;
                    m_xPCI.Datasheet = selectdev;
                    database = m_xPCI.Database + ".dat";
                    datasheet = m_xPCI.Datasheet + ".pdf";
                }

                // Marks PCI as the active interface even when value was null, in which case
                // LoadRegisters returns at its first guard.
                m_nSelect = 0;
            }
            get { return m_xPCI; }
        }

        public object SerialInterface
        {
            set
            {
                // Cast like the PCI setter's: a non-null object that isn't AakI2C throws
                // InvalidCastException.
                m_xI2C = (AakI2C)value;
                if (m_xI2C != null)
                {
                    // The handle held by the object is closed and adapter port 0 opened again on
                    // every set, so assigning the same object twice reopens the adapter.
                    TotalPhase.AardvarkApi.aa_close(m_xI2C.handle);
                    m_xI2C.handle = TotalPhase.AardvarkApi.aa_open(0);

                    if (m_xI2C.Tile_Number == 0x0 && m_xI2C.Port_Number == 0x0)
                    {
                        // Register 0 over I2C is split the same way as config offset 0 in the PCI
                        // setter; only tile 0, port 0 reads the ID here, and its 0x1632 case gives
                        // a different part name from the PCI setter's.
                        ulValue = m_xI2C.ReadReg(0x0);
                        devsel = ulValue >> 16;
                        devsel = devsel & 0xFFFF;
                        selectmode = "_TRANSPARENT";
                        switch (devsel)
                        {
                            case 0xc006:
                                selectdev = "PI7C9X3G808GP-606GP";
                                break;
                            case 0xc008:
                                selectdev = "PI7C9X3G808GP-606GP";
                                break;
                            case 0xc016:
                                selectdev = "PI7C9X3G816GP";
                                break;
                            case 0xc232:
                                selectdev = "PI7C9X3G1632GP";
                                break;
                            case 0x1632:
                                selectdev = "PI7C9X3G1632AGP";
                                break;
                            case 0xc124:
                                selectdev = "PI7C9X3G1224GP";
                                break;
                            default:
                                selectdev = "PI7C9X3G1632GP";
                                break;
                        }
                    }

                    // For the four tile and port pairs in this chain, Port_Number is switched to
                    // 16 or 17 and register 0 is read there: a non-zero value keeps the new port
                    // number, so later reads and writes go to it, and picks the mode; zero
                    // restores the original port and picks transparent. Tile 0, port 0 matches
                    // none of them and keeps the transparent mode set above.
                    if (m_xI2C.Tile_Number == 0x0 && m_xI2C.Port_Number == 0x8)
                    {
                        m_xI2C.Port_Number = 16;
                        if (m_xI2C.ReadReg(0x0) != 0)
                        {
                            selectmode = "_CDVEP";
                        }
                        else
                        {
                            selectmode = "_TRANSPARENT";
                            m_xI2C.Port_Number = 0x8;
                        }
                    }
                    else
                        if (m_xI2C.Tile_Number == 0x0 && m_xI2C.Port_Number == 0x4)
                        {
                            m_xI2C.Port_Number = 17;
                            if (m_xI2C.ReadReg(0x0) != 0)
                            {
                                selectmode = "_CDLEP";
                            }
                            else
                            {
                                selectmode = "_TRANSPARENT";
                                m_xI2C.Port_Number = 4;
                            }
                        }
                        else
                            if (m_xI2C.Tile_Number == 0x1 && m_xI2C.Port_Number == 0x0)
                            {
                                m_xI2C.Port_Number = 16;
                                if (m_xI2C.ReadReg(0x0) != 0)
                                {
                                    selectmode = "_CDLEP";
                                }
                                else
                                {
                                    selectmode = "_TRANSPARENT";
                                    m_xI2C.Port_Number = 0;
                                }
                            }
                            else
                                if (m_xI2C.Tile_Number == 0x1 && m_xI2C.Port_Number == 0x4)
                                {
                                    m_xI2C.Port_Number = 17;
                                    if (m_xI2C.ReadReg(0x0) != 0)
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
                }
                // Marks I2C as active; a later SelectInterface set may overwrite it.
                m_nSelect = 1;
            }
            get { return m_xI2C; }
        }

        /// <summary>
        /// Setting this reloads the grid: it clears the status text, reads the database file named
        /// by whichever interface setter ran last, and calls LoadRegisters, which reads through the
        /// interface that value picks. With both interfaces null nothing is loaded, though
        /// m_nSelect is still set.
        /// </summary>
        public int SelectInterface
        {
            set
            {
                m_nSelect = value;
                if (m_xProgressMessage != null)
                {
                    m_xProgressMessage.Text = "";
                    m_xProgressMessage.Invalidate();
                }
                if ((m_xI2C != null) | (m_xPCI != null))
                {
                    lstRegister = new List<string>();

                    // A missing database file makes the StreamReader constructor throw
                    // FileNotFoundException, which this setter doesn't catch.
                    using (StreamReader xReader = new StreamReader(database))
                    {
                        string strBuf = xReader.ReadLine();
                        // Lines are kept in file order; blank lines stay in the list and
                        // LoadRegisters skips them.
                        do
                        {
                            lstRegister.Add(strBuf);
                            strBuf = xReader.ReadLine();
                        } while (strBuf != null);
                        xReader.Close();
                    }
                    LoadRegisters(lstRegister);
                }
            }
            get { return m_nSelect; }
        }
        /// <summary>
        /// Must be set before SelectInterface, because LoadRegisters sets the bar's range and
        /// visibility without a null check; a value of another type throws on the cast.
        /// </summary>
        public object SetProgressBar
        {
            get { return m_xProgressBar; }
            set { m_xProgressBar = (ToolStripProgressBar)value; }
        }
        /// <summary>
        /// Optional; SelectInterface clears the label only when one has been set.
        /// </summary>
        public object SetProgressMessage
        {
            get { return m_xProgressMessage; }
            set { m_xProgressMessage = (ToolStripStatusLabel)value; }
        }
        /// <summary>
        /// Builds the child controls only; the table behind the grid is created later in the Load
        /// handler.
        /// </summary>
        public PanelCFG()
        {
            InitializeComponent();

        }

        /// <summary>
        /// The table exists only from here on, so the control must have loaded before
        /// SelectInterface is set, or LoadRegisters meets a null m_dtCfgList.
        /// </summary>
        private void PanelCFG_Load(object sender, EventArgs e)
        {
            m_dtCfgList = CreateCfgListDataTable();

        }
               
        //Double buffering support function
        public static void SetDoubleBuffered(System.Windows.Forms.Control c)
        {
            //Taxes: Remote Desktop Connection and painting
            if (System.Windows.Forms.SystemInformation.TerminalServerSession)
                return;

            // DoubleBuffered is a protected member of Control, so it is reached through reflection
            // with NonPublic | Instance to set it on a grid from outside; double buffering cuts
            // flicker from the custom cell painting.
            System.Reflection.PropertyInfo dbProp = typeof(System.Windows.Forms.Control).GetProperty("DoubleBuffered", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            dbProp.SetValue(c, true, null);
        }



        /// <summary>
        /// Builds the eight-column table behind the grid. Column order matters: CellPainting,
        /// CellClick, the mouse handlers and saveCFG_Click address columns by index, 0 expand
        /// state, 1 offset, 2 range mask, 3 value text, 4 and 5 the Rd and Wr buttons, 6
        /// description and 7 datasheet page.
        /// </summary>
        private DataTable CreateCfgListDataTable()
        {
            // Declare a DataTable instance to return.
            DataTable xDataTable = new DataTable("CfgList");
            
            // Clear DataTable.
            xDataTable.Clear();
            // Expand state: 0 for no glyph, 1 for a collapsed register shown with "+", 2 for an
            // expanded one shown with "-".
            DataColumn xDataColumn = new DataColumn();
            xDataColumn.DataType = System.Type.GetType("System.UInt32");
            xDataColumn.ColumnName = "m_nExpendButton";
            xDataTable.Columns.Add(xDataColumn);

            xDataColumn = new DataColumn();
            xDataColumn.DataType = System.Type.GetType("System.UInt32");
            // Register offset, or 0xFFFFFFFF for a bitfield row listed under the register above
            // it.
            xDataColumn.ColumnName = "m_nOffset";
            xDataTable.Columns.Add(xDataColumn);

            xDataColumn = new DataColumn();
            xDataColumn.DataType = System.Type.GetType("System.UInt32");
            // Mask of the bits the row covers; CellPainting shows it as a high:low bit range.
            xDataColumn.ColumnName = "m_nRange";
            xDataTable.Columns.Add(xDataColumn);

            xDataColumn = new DataColumn();
            xDataColumn.DataType = System.Type.GetType("System.String");
            // Holds hex text: LoadRegisters and the Read and Write handlers format it, and
            // HexValue_TextChanged writes typed text into it.
            xDataColumn.ColumnName = "m_nValue";
            xDataTable.Columns.Add(xDataColumn);

            xDataColumn = new DataColumn();
            xDataColumn.DataType = System.Type.GetType("System.UInt32");
            // Button state: 0 draws no button, 1 a raised one, and 1 plus BUTTON_ENTER_CELL a
            // pressed one.
            xDataColumn.ColumnName = "m_nRdButton";
            xDataTable.Columns.Add(xDataColumn);

            xDataColumn = new DataColumn();
            xDataColumn.DataType = System.Type.GetType("System.UInt32");
            xDataColumn.ColumnName = "m_nWrButton";
            xDataTable.Columns.Add(xDataColumn);
            
            xDataColumn = new DataColumn();
            xDataColumn.DataType = System.Type.GetType("System.String");
            xDataColumn.ColumnName = "m_strRegisterString";
            xDataTable.Columns.Add(xDataColumn); 
            

            xDataColumn = new DataColumn();
            xDataColumn.DataType = System.Type.GetType("System.UInt32");
            // Datasheet page; LoadRegisters assigns the page field's text, which the column
            // converts to UInt32 on assignment, and the double-click handler opens the PDF at that
            // page.
            xDataColumn.ColumnName = "m_nAttribute";
            xDataTable.Columns.Add(xDataColumn);
            
            // Return the Created DataTable
            return xDataTable;
        }

        /// <summary>
        /// Binds m_dtCfgList and sets headers and widths. Sorting is off on every column because
        /// the handlers index m_dtCfgList.Rows with grid row indexes, which only line up while the
        /// grid keeps the table's order.
        /// </summary>
        private void InitializeDataGridViewCfgList()
        {
            SetDoubleBuffered(dataGridViewCfgList);
            dataGridViewCfgList.ClearSelection();
            dataGridViewCfgList.DataSource = m_dtCfgList;
            // Alter column
            dataGridViewCfgList.Columns["m_nExpendButton"].HeaderText = "  ";
            dataGridViewCfgList.Columns["m_nExpendButton"].Width = 20;
            dataGridViewCfgList.Columns["m_nExpendButton"].SortMode = DataGridViewColumnSortMode.NotSortable;
            

            dataGridViewCfgList.Columns["m_nOffset"].HeaderText = "Offset";
            dataGridViewCfgList.Columns["m_nOffset"].Width = 70;
            dataGridViewCfgList.Columns["m_nOffset"].SortMode = DataGridViewColumnSortMode.NotSortable;

            dataGridViewCfgList.Columns["m_nRange"].HeaderText = "Range";
            dataGridViewCfgList.Columns["m_nRange"].Width = 80;
            dataGridViewCfgList.Columns["m_nRange"].SortMode = DataGridViewColumnSortMode.NotSortable;
            
            dataGridViewCfgList.Columns["m_nValue"].HeaderText = "Value";
            dataGridViewCfgList.Columns["m_nValue"].Width = 100;
            dataGridViewCfgList.Columns["m_nValue"].SortMode = DataGridViewColumnSortMode.NotSortable;
            
            dataGridViewCfgList.Columns["m_nRdButton"].HeaderText = "Rd";
            dataGridViewCfgList.Columns["m_nRdButton"].Width = 40;
            dataGridViewCfgList.Columns["m_nRdButton"].SortMode = DataGridViewColumnSortMode.NotSortable;
            
            dataGridViewCfgList.Columns["m_nWrButton"].HeaderText = "Wr";
            dataGridViewCfgList.Columns["m_nWrButton"].Width = 40;
            dataGridViewCfgList.Columns["m_nWrButton"].SortMode = DataGridViewColumnSortMode.NotSortable;
            
            
            dataGridViewCfgList.Columns["m_strRegisterString"].HeaderText = "Description";
            // The description column takes the width left after the fixed columns and a vertical
            // scroll bar; dataGridViewCfgList_Resize recomputes it whenever the grid resizes.
            dataGridViewCfgList.Columns["m_strRegisterString"].Width = 502 - SystemInformation.VerticalScrollBarWidth;
            dataGridViewCfgList.Columns["m_strRegisterString"].SortMode = DataGridViewColumnSortMode.NotSortable;
            
            

            dataGridViewCfgList.Columns["m_nAttribute"].HeaderText = "Page";
            dataGridViewCfgList.Columns["m_nAttribute"].Width = 80;
            dataGridViewCfgList.Columns["m_nAttribute"].SortMode = DataGridViewColumnSortMode.NotSortable;
            // The page stays in the table for the double-click handler but isn't shown.
            dataGridViewCfgList.Columns["m_nAttribute"].Visible = false;
        }
        

        /// <summary>
        /// Paints every data cell itself and sets e.Handled so the grid's own painting is skipped;
        /// header cells (row -1) are left to the grid. Formatting with {0:X8} pads a uint to eight
        /// hex digits, leaves a string as it is, and gives "" for a null or empty value, so such
        /// cells aren't painted here.
        /// </summary>
        private void dataGridViewCfgList_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            string xBuffer = string.Format("{0:X8}", e.Value);

            if ((e.Value != null) & (xBuffer != ""))
            {
                // Centres the text vertically with 2 px extra: a 24 px row and a 13 px font give
                // (24 - 13) / 2 + 2 = 7.
                int nOffsetY = (e.CellBounds.Height - e.CellStyle.Font.Height) / 2 + 2;
                
                
                System.Drawing.Brush fontBrush = null;
                
                System.Drawing.Pen pen = null;
                int nOffsetX = 5;
                

                // Selected rows are filled blue with white text, but the Rd and Wr columns (4 and
                // 5) keep the normal background and draw their own button face over it.
                if (((e.State & DataGridViewElementStates.Selected) != 0) && (e.ColumnIndex != 4) && (e.ColumnIndex != 5))
                {
                    // render a selected cell
                    e.Graphics.FillRectangle(System.Drawing.Brushes.Blue,
                        e.CellBounds.X,
                        e.CellBounds.Y,
                        e.CellBounds.Width,
                        e.CellBounds.Height);
                    fontBrush = System.Drawing.Brushes.White;
                }
                else
                {
                    System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(dataGridViewCfgList.DefaultCellStyle.BackColor);
                    // render an unselected cell
                    e.Graphics.FillRectangle(brush,
                        e.CellBounds.X,
                        e.CellBounds.Y,
                        e.CellBounds.Width,
                        e.CellBounds.Height);
                    brush.Dispose();
                    fontBrush = System.Drawing.Brushes.Black;
                }
                pen = new System.Drawing.Pen(System.Drawing.Brushes.DarkGray, 1);
                // The border is shifted one pixel up and left, so it overlaps the edges of the
                // cells above and to the left.
                e.Graphics.DrawRectangle(pen, e.CellBounds.X - 1, e.CellBounds.Y - 1, e.CellBounds.Width, e.CellBounds.Height);
                pen.Dispose();

                if (e.ColumnIndex == 0)
                {
                    // The grid ends with its new-row line, so RowCount - 2 is the last table row;
                    // that row and the new row get a blank instead of a glyph, whatever their
                    // state.
                    if (e.RowIndex < dataGridViewCfgList.RowCount - 2)
                    {
                        if ((uint)m_dtCfgList.Rows[e.RowIndex][e.ColumnIndex] == 1)
                        {
                            e.Graphics.DrawString("+", e.CellStyle.Font, fontBrush, e.CellBounds.X + nOffsetX, e.CellBounds.Y + nOffsetY);
                        }
                        else
                            if ((uint)m_dtCfgList.Rows[e.RowIndex][e.ColumnIndex] == 2)
                            {
                                e.Graphics.DrawString("-", e.CellStyle.Font, fontBrush, e.CellBounds.X + nOffsetX, e.CellBounds.Y + nOffsetY);
                            }
                    }
                    else
                        {
                            e.Graphics.DrawString(" ", e.CellStyle.Font, fontBrush, e.CellBounds.X + nOffsetX, e.CellBounds.Y + nOffsetY);
                        }

                    e.Handled = true;

                }
                else if (e.ColumnIndex == 1)
                {
                    // Bitfield rows carry 0xFFFFFFFF as their offset, which is shown blank.
                    if ((uint)e.Value == 0xFFFFFFFF)
                        xBuffer = "";
                    e.Graphics.DrawString(xBuffer, e.CellStyle.Font, fontBrush, e.CellBounds.X + nOffsetX, e.CellBounds.Y + nOffsetY);

                    e.Handled = true;

                }
                else if (e.ColumnIndex == 2)
                {
                    // Shows the mask as "high:low" from its lowest set bit up to the end of that
                    // run of set bits: 0x000000F0 gives "7:4", 0x80000000 gives "31:31", and
                    // 0xFFFFFFFF runs the second loop past bit 31, so the end is clamped back to
                    // 31 for "31:0". A mask with a gap such as 0x0B shows only its first run,
                    // "1:0".
                    UInt32 ulRange = (UInt32)e.Value;
                    int nBitfieldStart = 0;
                    int nBitfieldEnd = 0;
                    for ( nBitfieldStart = 0 ; nBitfieldStart < 32 ; nBitfieldStart++)
	                {
                        // 1 << 31 is a negative int; uint & int promotes both sides to long, and
                        // the sign extension still leaves bit 31 set, so the test works for the
                        // top bit too.
                        if ((ulRange & (1 << nBitfieldStart)) != 0)
                        {
                            break;
                        }
	                }
                    if (nBitfieldStart < 31)
                    {
                        nBitfieldEnd = nBitfieldStart + 1;
                        for (; nBitfieldEnd < 32; nBitfieldEnd++)
                        {
                            if ((ulRange & (1 << nBitfieldEnd)) == 0)
                            {
                                nBitfieldEnd--;
                                break; 
                            }
                        }
                        if (nBitfieldEnd > 31)
                            nBitfieldEnd = 31;
                    }
                    else
                    {
                        nBitfieldEnd = 31;
                    } 
                    
                    xBuffer = string.Format(@"{1}:{0}", nBitfieldStart, nBitfieldEnd);
                    e.Graphics.DrawString(xBuffer, e.CellStyle.Font, fontBrush, e.CellBounds.X + nOffsetX, e.CellBounds.Y + nOffsetY);

                    e.Handled = true;

                }
                else if (e.ColumnIndex == 3)
                {

                    xBuffer = (string)e.Value;
                    e.Graphics.DrawString(xBuffer, e.CellStyle.Font, fontBrush, e.CellBounds.X + nOffsetX, e.CellBounds.Y + nOffsetY);

                    e.Handled = true;
                }
                //Read button 
                else if (e.ColumnIndex == 4)
                {
                    UInt32 xButton = (UInt32)e.Value;

                    if (xButton != 0)
                    {
                        // Values below BUTTON_ENTER_CELL draw a raised face; a held button, whose
                        // value CellMouseDown has raised, draws a shadowed face instead.
                        if ((uint)m_dtCfgList.Rows[e.RowIndex][e.ColumnIndex] < BUTTON_ENTER_CELL)
                        {

                            e.Graphics.FillRectangle(SystemBrushes.ButtonFace,
                                e.CellBounds.X + 2,
                                e.CellBounds.Y + 2,
                                e.CellBounds.Width - 4,
                                e.CellBounds.Height - 4);
                            pen = new System.Drawing.Pen(SystemColors.ControlDarkDark, 1.5f);
                            e.Graphics.DrawRectangle(pen, e.CellBounds.X + 1, e.CellBounds.Y + 1, e.CellBounds.Width - 4, e.CellBounds.Height - 4);

                            e.Graphics.DrawString("Read", e.CellStyle.Font,
                           Brushes.Black, e.CellBounds.X + nOffsetX, e.CellBounds.Y + nOffsetY);
                        }
                        else
                        {
                            e.Graphics.FillRectangle(SystemBrushes.ButtonShadow,
                                e.CellBounds.X + 2,
                                e.CellBounds.Y + 2,
                                e.CellBounds.Width - 4,
                                e.CellBounds.Height - 4);
                            pen = new System.Drawing.Pen(SystemColors.ControlDarkDark, 1.5f);
                            e.Graphics.DrawRectangle(pen, e.CellBounds.X + 1, e.CellBounds.Y + 1, e.CellBounds.Width - 4, e.CellBounds.Height - 4);

                            e.Graphics.DrawString("Read", e.CellStyle.Font,
                           fontBrush, e.CellBounds.X + nOffsetX, e.CellBounds.Y + nOffsetY);
                        }
                        pen.Dispose();
                    }
                    e.Handled = true;

                }
                else if (e.ColumnIndex == 5)
                {
                    // Same drawing as the Rd column, with the label "Write".
                    UInt32 xButton = (UInt32)e.Value;

                    if (xButton != 0)
                    {
                        if ((uint)m_dtCfgList.Rows[e.RowIndex][e.ColumnIndex] < BUTTON_ENTER_CELL)
                        {
                            e.Graphics.FillRectangle(SystemBrushes.ButtonFace,
                                e.CellBounds.X + 2,
                                e.CellBounds.Y + 2,
                                e.CellBounds.Width - 4,
                                e.CellBounds.Height - 4);
                            pen = new System.Drawing.Pen(SystemColors.ControlDarkDark, 1.5f);
                            e.Graphics.DrawRectangle(pen, e.CellBounds.X + 1, e.CellBounds.Y + 1, e.CellBounds.Width - 4, e.CellBounds.Height - 4);

                            e.Graphics.DrawString("Write", e.CellStyle.Font,
                           Brushes.Black, e.CellBounds.X + nOffsetX, e.CellBounds.Y + nOffsetY);
                        }
                        else
                        {
                            e.Graphics.FillRectangle(SystemBrushes.ButtonShadow,
                               e.CellBounds.X + 2,
                               e.CellBounds.Y + 2,
                               e.CellBounds.Width - 4,
                               e.CellBounds.Height - 4);
                            pen = new System.Drawing.Pen(SystemColors.ControlDarkDark, 1.5f);
                            e.Graphics.DrawRectangle(pen, e.CellBounds.X + 1, e.CellBounds.Y + 1, e.CellBounds.Width - 4, e.CellBounds.Height - 4);

                            e.Graphics.DrawString("Write", e.CellStyle.Font,
                           fontBrush, e.CellBounds.X + nOffsetX, e.CellBounds.Y + nOffsetY);
                        }
                        pen.Dispose();
                    }
                    e.Handled = true;
                }
                else if (e.ColumnIndex == 6)
                {
                    string strBuf = (string)e.Value;
                    e.Graphics.DrawString(strBuf, e.CellStyle.Font, fontBrush, e.CellBounds.X + nOffsetX, e.CellBounds.Y + nOffsetY);
                    e.Handled = true;

                }
                else if (e.ColumnIndex == 7)
                {
                   // The hidden page column would print its number in eight hex digits.
                   e.Graphics.DrawString(xBuffer, e.CellStyle.Font,
                           fontBrush, e.CellBounds.X + nOffsetX, e.CellBounds.Y + nOffsetY);
                   e.Handled = true;
                     
                }
            }
        }

        /// <summary>
        /// Gives the second-to-last column, the description, since the last is the hidden page
        /// column, whatever width remains after every column before it and a vertical scroll bar.
        /// Before the table is bound there are no columns, so the loop does nothing and the guard
        /// skips the assignment.
        /// </summary>
        private void dataGridViewCfgList_Resize(object sender, EventArgs e)
        {
            Control xOwner = (Control)sender;
            int nResetWidth = xOwner.Size.Width;

            for (int nColumn = 0; nColumn < dataGridViewCfgList.Columns.Count - 2; nColumn++)
            {
                nResetWidth -= dataGridViewCfgList.Columns[nColumn].Width;
            }
            if (dataGridViewCfgList.Columns.Count >= 2)
                dataGridViewCfgList.Columns[dataGridViewCfgList.Columns.Count - 2].Width = nResetWidth - SystemInformation.VerticalScrollBarWidth;
        }

        /// <summary>
        /// Rebuilds m_dtCfgList from the database lines, reading each register once through the
        /// active interface, then binds the grid and hides every bitfield row. Returns without
        /// change when the active interface is null.
        /// </summary>
        private void LoadRegisters(object context)
        {
            // Convert incoming context to a List of strings
            List<string> lstRegister = context as List<string>;
            string[] xSubStrings=null;

            
            if ((m_xPCI == null) && (m_nSelect == 0))
                return;
            if ((m_nSelect == 1) && (m_xI2C == null))
                return;

            // Move the save button
            if ((m_nLoad == 0) && ((m_xI2C != null)))
            {
                Point xPoint = this.saveCFG.Location;
                xPoint.Y += 115;                
                this.saveCFG.Location = xPoint;
                m_nLoad = 1;
            }

            UInt32 ulValue = 0;

            UInt32 ulOffset = 0;
            UInt32 ulRange = 0;
            UInt32 ulTmpValue = 0;
            int nPageNum = 0;


            // Clear previous data
            if (m_nSelect == 0)
                nPageNum = m_xPCI.PortType;
            if (nPageNum == 0)
            {
                nPageNum = 2;
            }

            // The grid is unbound before refilling and bound again after the loop.
            m_dtCfgList.Clear();
            dataGridViewCfgList.DataSource = null;
            dataGridViewCfgList.Refresh();
            // The bar counts lines; its value is the index of the line being processed, so it
            // stops one short of Maximum before it is hidden.
            m_xProgressBar.Minimum = 0;
            m_xProgressBar.Maximum = lstRegister.Count;
            m_xProgressBar.Value = 0;
            m_xProgressBar.Visible = true;
            m_xProgressBar.Invalidate();

            for (int nIndex = 0; nIndex < lstRegister.Count; nIndex++)
            {
                // Each line needs at least five comma-separated fields: offset, range mask,
                // description at index 2 and datasheet page at index 4. Index 3 is never read, and
                // a non-blank line with fewer fields throws IndexOutOfRangeException.
                xSubStrings = lstRegister[nIndex].Split(',');
                m_xProgressBar.Value = nIndex;
                m_xProgressBar.Invalidate();

                // Blank lines are skipped.
                if (string.IsNullOrWhiteSpace(lstRegister[nIndex]))
                    continue;

                ulRange = Convert.ToUInt32(xSubStrings[1], 16);
                

                // An empty first field, two tabs or eight spaces mark a bitfield row of the
                // register above: its offset becomes 0xFFFFFFFF and its value is cut from that
                // register's read value, masked and shifted down to the mask's lowest set bit.
                // Register 0x12345678 with mask 0x0000FF00 gives 0x5600 >> 8 = 0x56. A bitfield
                // row before any register uses 0.
                if ((xSubStrings[0] == "\t\t") || (xSubStrings[0] == "") || (xSubStrings[0] == "        "))
                {
                    ulOffset = 0xFFFFFFFF;
                    ulValue = ulTmpValue & ulRange;

                    for ( int nBit = 0 ; nBit < 32; nBit++)
                    {
                        if ((ulRange & (1 << nBit)) != 0)
                        {
                            ulValue >>= nBit;
                            break; 
                        }
                    }
                }
                else
                {
                    // ulOffset still holds the previous row's offset here. If that row was a
                    // register rather than a bitfield row (0xFFFFFFFF), nothing was listed under
                    // it, so its expand button is set to 0. The count check keeps this off an
                    // empty table.
                    if ((ulOffset != 0xFFFFFFFF) && (m_dtCfgList.Rows.Count > 0))
                    {
                        m_dtCfgList.Rows[m_dtCfgList.Rows.Count - 1][0] = 0;
                    }
                    // Register row: the offset field is parsed as hex and the register is read
                    // once and masked by its range; ulTmpValue keeps the result for the bitfield
                    // rows that follow.
                    ulOffset = Convert.ToUInt32(xSubStrings[0], 16);
                   
                    if (m_nSelect == 0)
                    {
                        ulValue = m_xPCI.ReadCFG((int)ulOffset) & ulRange;
                        
                    }
                    else
                    {
                        ulValue = m_xI2C.ReadReg(ulOffset) & ulRange;
                    }

                    ulTmpValue = ulValue;
                }

                DataRow xDataRow = m_dtCfgList.NewRow();

                // Register rows start collapsed (1) and bitfield rows at 0; a register left with
                // no bitfield rows is set to 0 when the next register arrives.
                if (ulOffset == 0xFFFFFFFF)
                {
                    xDataRow["m_nExpendButton"] = 0;
                }
                else
                {
                    xDataRow["m_nExpendButton"] = 1;
                }

                xDataRow["m_nOffset"] = ulOffset;
                xDataRow["m_nRange"] = ulRange;


                // The number of set bits in the mask picks the minimum hex width, one digit per
                // four bits rounded up: 8 bits give X2, 13 give X4, 29 or more X8. The width only
                // pads: a register row's value isn't shifted, so mask 0x0000FF00 with value 0x5600
                // shows "5600".
                int nCntFld = 0;
                for (int nLen = 0; nLen < 32; nLen++)
                {
                    if ((ulRange & (1 << nLen)) != 0)
                    {
                        nCntFld += 1;
                    }
                }
                if (nCntFld > 28)
                {
                    xDataRow["m_nValue"] = string.Format("{0:X8}", ulValue);
                }
                else
                    if (nCntFld > 24)
                    {
                        xDataRow["m_nValue"] = string.Format("{0:X7}", ulValue);
                    }
                    else
                        if (nCntFld > 20)
                        {
                            xDataRow["m_nValue"] = string.Format("{0:X6}", ulValue);
                        }
                        else
                            if (nCntFld > 16)
                            {
                                xDataRow["m_nValue"] = string.Format("{0:X5}", ulValue);
                            }
                            else
                                if (nCntFld > 12)
                                {
                                    xDataRow["m_nValue"] = string.Format("{0:X4}", ulValue);
                                }
                                else
                                    if (nCntFld > 8)
                                    {
                                        xDataRow["m_nValue"] = string.Format("{0:X3}", ulValue);
                                    }
                                    else
                                        if (nCntFld > 4)
                                        {
                                            xDataRow["m_nValue"] = string.Format("{0:X2}", ulValue);
                                        }
                                        else
                                        {
                                            xDataRow["m_nValue"] = string.Format("{0:X1}", ulValue);
                                        }

                // Every row gets both buttons in the raised state.
                xDataRow["m_nRdButton"] = 1;
                xDataRow["m_nWrButton"] = 1;

                // The description is the third field and the page the fifth.
                xDataRow["m_strRegisterString"] = xSubStrings[2];

                xDataRow["m_nAttribute"] = xSubStrings[4];


                //at last
                m_dtCfgList.Rows.Add(xDataRow);
            }

            // Bound once filled: Mono takes the last row added to a bound table for its new row.
            InitializeDataGridViewCfgList();
            // Every register starts collapsed: bitfield rows, marked by state 0 and offset
            // 0xFFFFFFFF, are hidden to match the "+" drawn on their register.
            dataGridViewCfgList.ClearSelection();
                for (int nRow = 0; nRow < m_dtCfgList.Rows.Count; nRow++)
                {
                    if (((uint)m_dtCfgList.Rows[nRow][0] == 0) && ((uint)m_dtCfgList.Rows[nRow][1] == 0xFFFFFFFF))
                    {
                        dataGridViewCfgList.Rows[nRow].Visible = false;
                    }
                }

            m_xProgressBar.Visible = false;
            m_xProgressBar.Invalidate();
            // The save button is enabled only here, after a load has filled the table.
            saveCFG.Enabled = true;
            saveCFG.Visible = true;
        }

        /// <summary>
        /// Handles the expand glyph and makes only the Value column editable; clicks on headers and
        /// on the trailing new-row line are ignored.
        /// </summary>
        private void dataGridViewCfgList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= dataGridViewCfgList.RowCount - 1)
                return;

            // bug fix , user can modify tb only in the value filed
            if (e.ColumnIndex == 3)
            {
                dataGridViewCfgList.ReadOnly = false;
            }
            else
            {
                dataGridViewCfgList.ReadOnly = true;
            }


            // State 1 shows the bitfield rows under the register and switches to 2; state 2 hides
            // them and switches back to 1; state 0 does nothing. The state lives in the table, so
            // Invalidate repaints the glyph. For the last table row the RowCount - 2 test skips
            // the show or hide loop, though its state is still switched.
            if (e.ColumnIndex == 0)
            {
                if ((uint)m_dtCfgList.Rows[e.RowIndex][0] == 1)
                {

                    //Expend field
                    if (e.RowIndex < dataGridViewCfgList.RowCount - 2)
                    {
                        // Scanning ends at the first row that isn't a bitfield row or at the end
                        // of the table; reaching RowCount - 3 also shows the row after it.
                        for (int nRow = e.RowIndex + 1; ; nRow++)
                        {
                            if ((nRow < m_dtCfgList.Rows.Count) &&
                                ((uint)m_dtCfgList.Rows[nRow][0x0] == 0x0) &&
                                ((uint)m_dtCfgList.Rows[nRow][0x1] == 0xFFFFFFFF)
                               )
                            {
                                dataGridViewCfgList.Rows[nRow].Visible = true;
                                if (nRow == dataGridViewCfgList.RowCount - 3)
                                    dataGridViewCfgList.Rows[nRow+1].Visible = true;
                            }
                            else
                                break;
                        }
                    }

                    m_dtCfgList.Rows[e.RowIndex][0x0] = 2;
                    dataGridViewCfgList.Invalidate();
                }
                else
                    if ((uint)m_dtCfgList.Rows[e.RowIndex][0] == 2)
                    {
                        //Collpseze field
                        if (e.RowIndex < dataGridViewCfgList.RowCount - 2)
                        {
                            // Mirrors the expand loop: it hides bitfield rows up to the next
                            // register row or the end of the table, and in the RowCount - 3 case
                            // the last data row only when it is a bitfield row too.
                            for (int nRow = e.RowIndex + 1; ; nRow++)
                            {
                                if ((nRow < m_dtCfgList.Rows.Count) &&
                                    ((uint)m_dtCfgList.Rows[nRow][0x0] == 0x0) &&
                                    ((uint)m_dtCfgList.Rows[nRow][0x1] == 0xFFFFFFFF)
                                   )
                                {
                                    dataGridViewCfgList.Rows[nRow].Visible = false;
                                    if (nRow == dataGridViewCfgList.RowCount - 3 && (uint)m_dtCfgList.Rows[nRow+1][0x1] == 0xFFFFFFFF)
                                        dataGridViewCfgList.Rows[nRow+1].Visible = false;
                                }
                                else
                                    break;
                            }
                        }
                        m_dtCfgList.Rows[e.RowIndex][0x0] = 1;
                        dataGridViewCfgList.Invalidate();
                    }
            }

        }

        /// <summary>
        /// Caret position worked out by HexValue_KeyPress for each key and applied by
        /// HexValue_TextChanged after the text is copied into the table.
        /// </summary>
        int m_nCaretPos = 0;

        /// <summary>
        /// The grid reuses one editing control across cells, so both handlers are first removed
        /// (removing one that was never added does nothing) and added again only for the Value
        /// column; without the removal each edit would attach another copy.
        /// </summary>
        private void dataGridViewCfgList_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {

            // Remove an existing event-handlern
            e.Control.KeyPress -= new KeyPressEventHandler(HexValue_KeyPress);
            e.Control.TextChanged -= new EventHandler(HexValue_TextChanged);
           

            if (this.dataGridViewCfgList.CurrentCell.ColumnIndex == 3)
            {
                TextBox tb = e.Control as TextBox;
                if (tb != null)
                {
                    // Add an event handler to the editing control.
                    tb.KeyPress += new KeyPressEventHandler(HexValue_KeyPress);
                    e.Control.TextChanged += new EventHandler(HexValue_TextChanged);
                }
            }
        }

        /// <summary>
        /// Copies the text into the current row's m_nValue on every change, so a Write click uses
        /// what was typed even while the cell is still being edited; the caret is then put back at
        /// m_nCaretPos with nothing selected.
        /// </summary>
        private void HexValue_TextChanged(object sender, EventArgs e)
        {
            DataGridViewTextBoxEditingControl tb = sender as DataGridViewTextBoxEditingControl;

            m_dtCfgList.Rows[dataGridViewCfgList.CurrentCell.RowIndex]["m_nValue"] = tb.Text;

            tb.SelectionStart = m_nCaretPos;
            tb.SelectionLength = 0;
        }

        /// <summary>
        /// Accepts only hex digits and control keys, and no further printable characters once the
        /// text holds 8, which keeps the value within 32 bits; setting Handled drops the key.
        /// </summary>
        private void HexValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            DataGridViewTextBoxEditingControl tb = sender as DataGridViewTextBoxEditingControl;

            if (!(Char.IsControl(e.KeyChar)
                || "0123456789abcdefABCDEF".Contains(e.KeyChar))
                || (tb.Text.Length >= 8 && !Char.IsControl(e.KeyChar)))
            {
                e.Handled = true;
            }

            // Works out where the caret lands: backspace moves it back one, down to 0, and any
            // other key forward one, up to 8. Typing at position 3 gives 4.
            m_nCaretPos = tb.SelectionStart;
            if (e.KeyChar == 8) // backspace
            {
                m_nCaretPos--;
                if (m_nCaretPos < 0) m_nCaretPos = 0;
            }
            else
            {
                m_nCaretPos++;
                if (m_nCaretPos > 8) m_nCaretPos = 8;
            }

            // Lowercase hex digits are swapped for uppercase before the box receives them, so "ab"
            // is entered as "AB" and the table holds uppercase text.
            switch (e.KeyChar)
            {
                case 'a':
                    e.KeyChar = 'A';
                    break;
                case 'b':
                    e.KeyChar = 'B';
                    break;
                case 'c':
                    e.KeyChar = 'C';
                    break;
                case 'd':
                    e.KeyChar = 'D';
                    break;
                case 'e':
                    e.KeyChar = 'E';
                    break;
                case 'f':
                    e.KeyChar = 'F';
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Raises the Rd or Wr cell's value by BUTTON_ENTER_CELL so CellPainting draws it pressed;
        /// CellMouseUp takes it off again.
        /// </summary>
        private void dataGridViewCfgList_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            e = new DataGridViewCellMouseEventArgs(e.ColumnIndex, m_nDownRow, e.X, e.Y, e);
            if (e.RowIndex < 0 || e.RowIndex >= m_dtCfgList.Rows.Count)
                return;
            if ((e.ColumnIndex == 4) || (e.ColumnIndex == 5))
            {
                m_dtCfgList.Rows[e.RowIndex][e.ColumnIndex] = (uint)((uint)m_dtCfgList.Rows[e.RowIndex][e.ColumnIndex] + BUTTON_ENTER_CELL);
            }
        }

        /// <summary>
        /// Restores the button on the row taken from m_nDownRow; a value raised twice without a
        /// release, 0x2001, still comes back to 1.
        /// </summary>
        private void dataGridViewCfgList_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            e = new DataGridViewCellMouseEventArgs(e.ColumnIndex, m_nDownRow, e.X, e.Y, e);
            if (e.RowIndex < 0 || e.RowIndex >= m_dtCfgList.Rows.Count)
                return;
            if ((e.ColumnIndex == 4) || (e.ColumnIndex == 5))
            {
                // The remainder by BUTTON_ENTER_CELL drops the pressed offset and keeps the original
                // button value.
                m_dtCfgList.Rows[e.RowIndex][e.ColumnIndex] = (uint)((uint)m_dtCfgList.Rows[e.RowIndex][e.ColumnIndex] % BUTTON_ENTER_CELL);
            }
        }

        /// <summary>
        /// Runs the Rd and Wr buttons. Both act on the register a row belongs to: from a bitfield
        /// row the loop below walks up past rows with offset 0xFFFFFFFF to the register row, whose
        /// offset becomes lOffset.
        /// </summary>
        private void dataGridViewCfgList_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            e = new DataGridViewCellMouseEventArgs(e.ColumnIndex, m_nDownRow, e.X, e.Y, e);
            if (e.RowIndex >= dataGridViewCfgList.RowCount - 1)
                return;
            if (e.RowIndex < 0)
                return;
            int nRow = e.RowIndex;

            //If row inside the Expend Field, use up row instead
            if (nRow <= dataGridViewCfgList.RowCount - 2)
            {
                while ((uint)m_dtCfgList.Rows[nRow]["m_nOffset"] == 0xFFFFFFFF)
                {
                    if (nRow < 0)
                        break;
                    nRow--;
                }
            }

            UInt32 lOffset = (uint)m_dtCfgList.Rows[nRow]["m_nOffset"];


            // Reads and writes go over the interface the list was loaded from (m_nSelect).
            if (e.ColumnIndex == 4)
            {
                UInt32 lValue = 0;
                if (m_nSelect == 1)
                    lValue = m_xI2C.ReadReg(lOffset);
                else
                    lValue = m_xPCI.ReadCFG((int)lOffset);

                m_dtCfgList.Rows[nRow]["m_nValue"] = string.Format("{0:X8}", lValue);



                // Stepping stops at the last table row; if the register is that row, the loop
                // below sees its real offset and ends at once.
                if (nRow < dataGridViewCfgList.RowCount - 2)
                    nRow += 1;
                int nCntFld = 0;
                while ((uint)m_dtCfgList.Rows[nRow]["m_nOffset"] == 0xFFFFFFFF)
                {
                    UInt32 lBitAnd = (uint)m_dtCfgList.Rows[nRow]["m_nRange"];
                    nCntFld = 0;
                    for (int nLen = 0; nLen < 32; nLen++)
                    {
                        if ((lBitAnd & (1 << nLen)) != 0)
                        {
                            nCntFld += 1;
                        }
                    }

                    // The first set bit found gives the shift, and the break after formatting
                    // leaves the bit loop.
                    for (int nLen = 0; nLen < 32; nLen++)
                    {
                        if ((lBitAnd & (1 << nLen)) != 0)
                        {
                            if (nCntFld > 28)
                            {
                                m_dtCfgList.Rows[nRow]["m_nValue"] = string.Format("{0:X8}", (lValue & lBitAnd) >> nLen);
                            }
                            else
                                if (nCntFld > 24)
                                {
                                    m_dtCfgList.Rows[nRow]["m_nValue"] = string.Format("{0:X7}", (lValue & lBitAnd) >> nLen);
                                }
                                else
                                    if (nCntFld > 20)
                                    {
                                        m_dtCfgList.Rows[nRow]["m_nValue"] = string.Format("{0:X6}", (lValue & lBitAnd) >> nLen);
                                    }
                                    else
                                        if (nCntFld > 16)
                                        {
                                            m_dtCfgList.Rows[nRow]["m_nValue"] = string.Format("{0:X5}", (lValue & lBitAnd) >> nLen);
                                        }
                                        else
                                            if (nCntFld > 12)
                                            {
                                                m_dtCfgList.Rows[nRow]["m_nValue"] = string.Format("{0:X4}", (lValue & lBitAnd) >> nLen);
                                            }
                                            else
                                                if (nCntFld > 8)
                                                {
                                                    m_dtCfgList.Rows[nRow]["m_nValue"] = string.Format("{0:X3}", (lValue & lBitAnd) >> nLen);
                                                }
                                                else
                                                    if (nCntFld > 4)
                                                    {
                                                        m_dtCfgList.Rows[nRow]["m_nValue"] = string.Format("{0:X2}", (lValue & lBitAnd) >> nLen);
                                                    }
                                                    else
                                                    {
                                                        m_dtCfgList.Rows[nRow]["m_nValue"] = string.Format("{0:X1}", (lValue & lBitAnd) >> nLen);
                                                    }
                            break;
                        }
                    }

                    if (nRow < dataGridViewCfgList.RowCount - 2)
                        nRow++;
                    else
                        break;
                }
            }
            else if (e.ColumnIndex == 5)
            {
                // The mask comes from the clicked row and the base value from the register row's
                // text, so a click on a bitfield row replaces only that field while the other bits
                // keep the register's displayed value, not a fresh read. Register text "12345678",
                // field mask 0x000000F0 and field text "A" give 0x12345608 | 0xA0 = 0x123456A8.
                UInt32 lBitAnd = (uint)m_dtCfgList.Rows[e.RowIndex]["m_nRange"];
                string strValue = m_dtCfgList.Rows[nRow]["m_nValue"] as string;
                // A cleared Value cell, the register's or the clicked field's, writes nothing, as a
                // key that isn't a hex digit enters nothing.
                if (string.IsNullOrEmpty(strValue) || string.IsNullOrEmpty(m_dtCfgList.Rows[e.RowIndex]["m_nValue"] as string))
                    return;
                UInt32 lValue = Convert.ToUInt32(strValue, 16);
                lValue &= ~lBitAnd;
                for (int nLen = 0; nLen < 32; nLen++)
                {
                    if ((lBitAnd & (1 << nLen)) != 0)
                    {
                        strValue = (string)m_dtCfgList.Rows[e.RowIndex]["m_nValue"];
                        // The entered digits are shifted to the field's lowest bit and masked by
                        // its range, so digits past the field's width don't reach the bits above it.
                        lValue |= (Convert.ToUInt32(strValue, 16) << nLen) & lBitAnd;
                        break;
                    }
                }
                // After the write the register is read back, and the rows are refilled from what
                // the device returned rather than from what was written.
                if (m_nSelect == 1)
                {
                    m_xI2C.WriteReg(lOffset, lValue);
                    lValue = m_xI2C.ReadReg(lOffset);
                }
                else
                {
                    m_xPCI.WriteCFG((int)lOffset, lValue);
                    lValue = m_xPCI.ReadCFG((int)lOffset);
                }

                // The loop handles the register row first, then each bitfield row after it, with
                // the same shift and width rule as the Read branch.
                int nCntFld = 0;
                do
                {
                    lBitAnd = (uint)m_dtCfgList.Rows[nRow]["m_nRange"];
                    nCntFld = 0;
                    for (int nLen = 0; nLen < 32; nLen++)
                    {
                        if ((lBitAnd & (1 << nLen)) != 0)
                            nCntFld += 1;
                    }

                    for (int nLen = 0; nLen < 32; nLen++)
                    {
                        if ((lBitAnd & (1 << nLen)) != 0)
                        {
                            if (nCntFld > 28)
                            {
                                m_dtCfgList.Rows[nRow]["m_nValue"] = string.Format("{0:X8}", (lValue & lBitAnd) >> nLen);
                            }
                            else
                                if (nCntFld > 24)
                                {
                                    m_dtCfgList.Rows[nRow]["m_nValue"] = string.Format("{0:X7}", (lValue & lBitAnd) >> nLen);
                                }
                                else
                                    if (nCntFld > 20)
                                    {
                                        m_dtCfgList.Rows[nRow]["m_nValue"] = string.Format("{0:X6}", (lValue & lBitAnd) >> nLen);
                                    }
                                    else
                                        if (nCntFld > 16)
                                        {
                                            m_dtCfgList.Rows[nRow]["m_nValue"] = string.Format("{0:X5}", (lValue & lBitAnd) >> nLen);
                                        }
                                        else
                                            if (nCntFld > 12)
                                            {
                                                m_dtCfgList.Rows[nRow]["m_nValue"] = string.Format("{0:X4}", (lValue & lBitAnd) >> nLen);
                                            }
                                            else
                                                if (nCntFld > 8)
                                                {
                                                    m_dtCfgList.Rows[nRow]["m_nValue"] = string.Format("{0:X3}", (lValue & lBitAnd) >> nLen);
                                                }
                                                else
                                                    if (nCntFld > 4)
                                                    {
                                                        m_dtCfgList.Rows[nRow]["m_nValue"] = string.Format("{0:X2}", (lValue & lBitAnd) >> nLen);
                                                    }
                                                    else
                                                    {
                                                        m_dtCfgList.Rows[nRow]["m_nValue"] = string.Format("{0:X1}", (lValue & lBitAnd) >> nLen);
                                                    }
                            break;
                        }
                    }

                    // Stops at the last table row; otherwise the while test ends the loop at the
                    // next register row.
                    if (nRow < dataGridViewCfgList.RowCount - 2)
                        nRow++;
                    else
                        break;

                } while ((uint)m_dtCfgList.Rows[nRow]["m_nOffset"] == 0xFFFFFFFF);
            }
        }

        /// <summary>
        /// Double-clicking a description opens the datasheet at the row's page; a page of 0 does
        /// nothing. The row comes from m_nDownRow.
        /// </summary>
        private void dataGridViewCfgList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            e = new DataGridViewCellEventArgs(e.ColumnIndex, m_nDownRow);
            if (e.RowIndex >= 0 && e.RowIndex < m_dtCfgList.Rows.Count)
            {
                uint ulPage = (uint)m_dtCfgList.Rows[e.RowIndex]["m_nAttribute"];
                

                if (e.ColumnIndex == 6)
                {
                    if (ulPage != 0)
                    {
                        // The page gets four digits, so page 12 becomes /A "page=0012" ahead of
                        // the file name.
                        string strPage = string.Format(@"/A ""page={0:D4}"" ", ulPage);
                        Process proc = new Process();
                        proc.StartInfo.FileName = "AcroRd32.exe";
                        proc.StartInfo.Arguments = strPage + datasheet;
                        // A failure to start the reader, such as Process.Start throwing because
                        // the executable can't be found, is only written to debug output; the user
                        // sees nothing.
                        try
                        {
                            proc.Start();
                        }
                        catch (Exception)
                        {
                            Debug.WriteLine("AcroRd32.exe is not installed in this machine.");

                        }
                    }
                    else
                    {
                        return;
                    }
                }
            }

        }
       /// <summary>
       /// Rows are looked up by grid row index throughout, which holds because the grid is bound to
       /// this table and never sorted.
       /// </summary>
       DataTable m_dtCfgList;
       /// <summary>
       /// ".dat" name built by the interface setters and opened by SelectInterface relative to the
       /// current directory.
       /// </summary>
       string database;
       /// <summary>
       /// ".pdf" name built by the interface setters and passed to the reader by the double-click
       /// handler.
       /// </summary>
       string datasheet;
        /// <summary>
        /// Progress bar and status label supplied by the owner through SetProgressBar and
        /// SetProgressMessage.
        /// </summary>
        ToolStripProgressBar m_xProgressBar;
        ToolStripStatusLabel m_xProgressMessage;

        /// <summary>
        /// Hit test of the last right-click, used to make the clicked cell current before the
        /// context menu opens.
        /// </summary>
        DataGridView.HitTestInfo m_xHit;
        // Row under the pointer as a press begins; the cell mouse handlers act on it. Under Mono a press
        // that makes a row current can scroll the grid first (its scroll-into-view counts the hidden
        // field rows), and the events that follow would name the row moved under the pointer. A
        // double-click's second press is at the same point, so it keeps the first press's row.
        int m_nDownRow = -1;
        // A release that the scroll left below the last row raises no cell events under Mono; its
        // release and click (or double-click) still belong to the cell pressed, now the current one.
        private void dataGridViewCfgList_MouseUp(object sender, MouseEventArgs e)
        {
            // Acts only after a press on a row whose release hit no grid element. The click or
            // double-click runs before the release handler, so a Read or Write happens while the
            // button is still drawn pressed.
            if (m_nDownRow < 0 || dataGridViewCfgList.HitTest(e.X, e.Y).Type != DataGridViewHitTestType.None)
                return;
            int nColumn = dataGridViewCfgList.CurrentCell.ColumnIndex;
            if (e.Clicks == 1)
                dataGridViewCfgList_CellMouseClick(sender, new DataGridViewCellMouseEventArgs(nColumn, m_nDownRow, e.X, e.Y, e));
            else
                dataGridViewCfgList_CellDoubleClick(sender, new DataGridViewCellEventArgs(nColumn, m_nDownRow));
            dataGridViewCfgList_CellMouseUp(sender, new DataGridViewCellMouseEventArgs(nColumn, m_nDownRow, e.X, e.Y, e));
        }

        private void dataGridViewCfgList_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Clicks == 1)
                m_nDownRow = dataGridViewCfgList.HitTest(e.X, e.Y).RowIndex;
            // A right-click on a cell makes it current and shows contextMenuStrip at the pointer;
            // the null check keeps this off before the table exists.
            if ((e.Button == MouseButtons.Right) && (m_dtCfgList != null))
            {
                m_xHit = this.dataGridViewCfgList.HitTest(e.X, e.Y);

                // Highlight the clicked receipe number
                // Show Context Menu
                if (dataGridViewCfgList.RowCount > 0 && m_xHit.Type == DataGridViewHitTestType.Cell)
                {
                    dataGridViewCfgList.CurrentCell = dataGridViewCfgList[m_xHit.ColumnIndex, m_xHit.RowIndex];
                    contextMenuStrip.Show(dataGridViewCfgList, e.X, e.Y);
                }
            }

        }

       

        /// <summary>
        /// Saves a comma-separated text file: a header line and one line per register row, with
        /// bitfield rows left out. Columns are taken by index, 1, 3 and 6.
        /// </summary>
        private void saveCFG_Click(object sender, EventArgs e)
        {
            
            saveFileDialog.Filter = "Txt File|*.txt";
            saveFileDialog.Title = "Save a configuration File";
            saveFileDialog.InitialDirectory = @".\";
            saveFileDialog.CheckPathExists = true;
            // RestoreDirectory puts the process's current directory back after the dialog, so the
            // relative database and datasheet names keep resolving as before.
            saveFileDialog.RestoreDirectory = true;
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                using (StreamWriter xWriter = new StreamWriter(saveFileDialog.FileName))
                {
                    int nCols=0,nRows=0;
                    string strText = "";
                    nCols = 0;
                    for (; nCols < m_dtCfgList.Columns.Count; nCols++)
                    {
                        if ((dataGridViewCfgList.Columns[nCols].Visible) && 
                            (nCols == 1 || nCols ==3 || nCols ==6))
                        {
                            strText += dataGridViewCfgList.Columns[nCols].HeaderText;
                            // A comma follows each chosen header except the last, index 6, which
                            // gives "Offset,Value,Description".
                            if (nCols < 6)
                                strText += ",";
                        }
                    }
                    xWriter.WriteLine(strText);

                    nRows = 0;
                    for (; nRows < m_dtCfgList.Rows.Count; nRows++)
                    {
                        strText = "";
                        // if not expend Field
                        if ((uint)m_dtCfgList.Rows[nRows][1] != 0xFFFFFFFF)
                        {
                            // Only the low 20 bits of the offset are written, padded to eight
                            // digits: 0x00100ABC is saved as "00000ABC". The value is the text as
                            // shown, so digits typed but not yet written are saved too.
                            strText += (string.Format("{0:X8}", (uint)m_dtCfgList.Rows[nRows][1] & 0xFFFFF));
                            strText += ",";
                            strText += m_dtCfgList.Rows[nRows][3].ToString();
                            strText += ",";
                            strText += m_dtCfgList.Rows[nRows][6].ToString();
                            xWriter.WriteLine(strText);
                        }
                        
                    }
                    
                    xWriter.Close();
                }

            }
        }

        /// <summary>
        /// Container owned by this control for the context menu; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.DataGridView dataGridViewCfgList;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.Button saveCFG;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up a non-resizable grid with vertical scrolling only, full-row selection and no row
        /// headers, wires the cell and mouse handlers to it, and adds a one-item context menu and a
        /// save button that stays disabled until LoadRegisters has run.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dataGridViewCfgList = new System.Windows.Forms.DataGridView();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.saveCFG = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCfgList)).BeginInit();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridViewCfgList
            // 
            this.dataGridViewCfgList.AllowUserToResizeColumns = false;
            this.dataGridViewCfgList.AllowUserToResizeRows = false;
            this.dataGridViewCfgList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewCfgList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewCfgList.Location = new System.Drawing.Point(3, 3);
            this.dataGridViewCfgList.MultiSelect = false;
            this.dataGridViewCfgList.Name = "dataGridViewCfgList";
            // Until a Value cell is clicked: Mono starts editing on a click at the current cell.
            this.dataGridViewCfgList.ReadOnly = true;
            this.dataGridViewCfgList.RowHeadersVisible = false;
            this.dataGridViewCfgList.RowTemplate.Height = 24;
            this.dataGridViewCfgList.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridViewCfgList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewCfgList.Size = new System.Drawing.Size(846, 375);
            this.dataGridViewCfgList.TabIndex = 0;
            this.dataGridViewCfgList.TabStop = false;
            this.dataGridViewCfgList.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewCfgList_CellClick);
            this.dataGridViewCfgList.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewCfgList_CellMouseClick);
            this.dataGridViewCfgList.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewCfgList_CellMouseDown);
            this.dataGridViewCfgList.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewCfgList_CellMouseUp);
            this.dataGridViewCfgList.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewCfgList_CellDoubleClick);
            this.dataGridViewCfgList.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridViewCfgList_CellPainting);
            this.dataGridViewCfgList.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridViewCfgList_EditingControlShowing);
            this.dataGridViewCfgList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridViewCfgList_MouseDown);
            this.dataGridViewCfgList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridViewCfgList_MouseUp);
            this.dataGridViewCfgList.Resize += new System.EventHandler(this.dataGridViewCfgList_Resize);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(68, 26);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(67, 22);
            // 
            // saveCFG
            // 
            this.saveCFG.Enabled = false;
            this.saveCFG.Location = new System.Drawing.Point(12, 384);
            this.saveCFG.Name = "saveCFG";
            this.saveCFG.Size = new System.Drawing.Size(75, 23);
            this.saveCFG.TabIndex = 2;
            this.saveCFG.Text = "Save CFG";
            this.saveCFG.UseVisualStyleBackColor = true;
            this.saveCFG.Click += new System.EventHandler(this.saveCFG_Click);
            // 
            // PanelCFG
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.saveCFG);
            this.Controls.Add(this.dataGridViewCfgList);
            this.Name = "PanelCFG";
            this.Size = new System.Drawing.Size(852, 415);
            this.Load += new System.EventHandler(this.PanelCFG_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCfgList)).EndInit();
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
