/*
 * A user control that lists register entries in a grid bound to a DataTable and packs them into a
 * byte image. Callers fill it with AddContentItem, read it back with GetContents and empty it with
 * ClearContents. A row whose offset is uint.MaxValue is a bit field of the nearest row above it
 * that has a real offset; such rows stay hidden until that register's expand cell is clicked, and
 * they are dragged and deleted together with it. Expanding splits the register value into the
 * field values, and double-clicking a field's value merges it back. The grid is bound only on
 * Load; after that, grid row indexes and table row indexes name the same rows, which every handler
 * relies on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;

namespace PCIBuddy
{
    public partial class EepromContents : UserControl
    {
        /// <summary>
        /// Signature for a callback that is given a port number and a register offset and returns a
        /// 32-bit value.
        /// </summary>
        public delegate UInt32 CONFIG_REGISTER_HANDLER(int nPort, UInt32 nOffset);
        public event CONFIG_REGISTER_HANDLER ConfigRegisterHandler;


        /// <summary>
        /// Backing table for the grid. Handlers index its rows with grid row numbers and its
        /// columns by position, so the column order set in CreateContentsDataTable must not change.
        /// </summary>
        private DataTable m_dtContents;

        /// <summary>
        /// Column of the last clicked cell, set by dataGridViewContents_CellClick and read by
        /// HexValue_KeyPress to choose the length limit.
        /// </summary>
        private int m_nCurrentColIndex = 0;

        private int m_nPartitionId;
        /// <summary>
        /// Running number shown in the Order column; only register rows take one, and ClearContents
        /// resets it to 0.
        /// </summary>
        private int m_nOrder;
        /// <summary>
        /// Selects the datasheet in dataGridViewContents_CellDoubleClick: 2 picks PanelEdit's, any
        /// other value picks PanelEEPROM's.
        /// </summary>
        private int m_nECSize = 0;
        
        public int ECSize
        {
            get
            {
                return m_nECSize;
            }
            set
            {
                // Each assignment of a positive value adds another 115 pixels to the grid's
                // current height; zero or a negative value only stores the number.
                m_nECSize = value;
                if (m_nECSize > 0)
                {
                    Size size = dataGridViewContents.Size;
                    size.Height = dataGridViewContents.Height + 115;
                    dataGridViewContents.Size = size;
                }
            }
        }


        /// <summary>
        /// Register row that a double-clicked field is merged into.
        /// </summary>
        private int m_nCurrentRowIndex = 0;

        /// <summary>
        /// Press area a left press must leave before a drag starts; Rectangle.Empty means the press
        /// cannot start a drag.
        /// </summary>
        private Rectangle dragBoxFromMouseDown;
        /// <summary>
        /// Source row of a drag, set on mouse down and advanced by the drop loop as rows are moved.
        /// </summary>
        private int rowIndexFromMouseDown;
        private int rowIndexOfItemUnderMouseToDrop;

        /// <summary>
        /// Caret position that HexValue_KeyPress predicts and HexValue_TextChanged restores after
        /// the text is written to the table.
        /// </summary>
        private int m_nCaretPos = 0;

        public EepromContents()
        {
            InitializeComponent();

            m_nPartitionId = 0;
            m_nOrder = 0;

            // The table is built here but bound to the grid only in EepromContents_Load.
            m_dtContents = CreateContentsDataTable();
        }

        /// <summary>
        /// Turns on double buffering for a control by setting the protected DoubleBuffered property
        /// through reflection, which cannot be done through the public API; it is left off in a
        /// remote desktop session.
        /// </summary>
        public static void SetDoubleBuffered(System.Windows.Forms.Control c)
        {
            //Taxes: Remote Desktop Connection and painting
            if (System.Windows.Forms.SystemInformation.TerminalServerSession)
                return;

            System.Reflection.PropertyInfo aProp =
                  typeof(System.Windows.Forms.Control).GetProperty(
                        "DoubleBuffered",
                        System.Reflection.BindingFlags.NonPublic |
                        System.Reflection.BindingFlags.Instance);

            aProp.SetValue(c, true, null);
        }

        /// <summary>
        /// Plain get and set over m_nPartitionId, which the constructor starts at 0.
        /// </summary>
        public int PARTITION
        {
            get
            {
                return m_nPartitionId;
            }
            set
            {
                m_nPartitionId = value;
            }
        }

        /// <summary>
        /// Appends one row. Passing uint.MaxValue as nOffset makes it a bit-field row of the last
        /// register row added before it, so fields must be added right after their register. The
        /// hiding step reads the grid row at the table's new last index, which is only valid once
        /// the grid is bound on Load.
        /// </summary>
        public void AddContentItem(UInt32 nExpand, Int32 nTile, Int32 nPort, UInt32 nOffset, UInt32 nRange, UInt32 nValue, string strDesc, UInt32 nAttribute)
        {
            DataRow dr = m_dtContents.NewRow();
            dr[0] = nExpand;
            // Register rows take the next order number; field rows get -1, which CellPainting
            // draws as blank.
            if (nOffset != uint.MaxValue)
            {
                dr[1] = m_nOrder;
                m_nOrder++;
            }
            else
            {
                dr[1] = -1;
            }
            // Tile and port are kept as two hex digits of their low byte, e.g. a port of 0x1A3 is
            // stored as "A3" and -1 as "FF"; the value is kept as eight hex digits.
            dr["m_nPort"] = String.Format("{0:X2}", nPort & 0xFF);
            dr["m_nTile"] = String.Format("{0:X2}", nTile & 0xFF);
            dr["m_nOffset"] = nOffset;
            dr["m_nRange"] = nRange;
            dr["m_nValue"] = String.Format("{0:X8}", nValue);
            dr["m_strRegisterString"] = strDesc;
            dr["m_nAttribute"] = nAttribute;
            m_dtContents.Rows.Add(dr);

            // New field rows start hidden, matching a collapsed parent.
            if(nOffset == uint.MaxValue)
                dataGridViewContents.Rows[m_dtContents.Rows.Count - 1].Visible = false;

            dataGridViewContents.ClearSelection();
        }

        /// <summary>
        /// Builds the byte image from the register rows in table order, eight bytes per row; field
        /// rows are skipped, since their bits are already held in their register's value.
        /// </summary>
        public byte[] GetContents()
        {
            List<byte> contentsBuffer = new List<byte>();

            UInt32 nOffset = 0;
            UInt32 nPort = 0;

            UInt32 nValue = 0;
            UInt32 nTile = 0;

            for (int i = 0; i < m_dtContents.Rows.Count; i++)
            {
                nOffset = (UInt32)m_dtContents.Rows[i]["m_nOffset"];
                if (nOffset != uint.MaxValue)
                {
                    // Tile, port and value are parsed back from the hex strings that editing may
                    // have changed.
                    nTile = Convert.ToUInt32((string)m_dtContents.Rows[i]["m_nTile"], 16);

                    nPort = Convert.ToUInt32((string)m_dtContents.Rows[i]["m_nPort"], 16);

                    nValue = Convert.ToUInt32((string)m_dtContents.Rows[i]["m_nValue"], 16);

                    // Layout per entry: port, tile, two offset bytes, then the value in
                    // little-endian order.
                    contentsBuffer.Add((byte)((nPort) & 0xff));
                    contentsBuffer.Add((byte)((nTile) & 0xff));

                    // The offset is stored divided by four: bits 2 to 9 go in the first byte and
                    // bits 10 to 17 in the second. E.g. offset 0x1234 gives 0x8D then 0x04, and
                    // value 0x12345678 gives 78 56 34 12.
                    contentsBuffer.Add((byte)((nOffset >> 2) & 0xff));
                    contentsBuffer.Add((byte)((nOffset >> 10) & 0xff));

                    contentsBuffer.Add((byte)((nValue) & 0xff));
                    contentsBuffer.Add((byte)((nValue >> 8) & 0xff));
                    contentsBuffer.Add((byte)((nValue >> 16) & 0xff));
                    contentsBuffer.Add((byte)((nValue >> 24) & 0xff));
                }
            }

            return contentsBuffer.ToArray();
        }

        /// <summary>
        /// Empties the table and restarts the Order numbering at 0 for the next AddContentItem.
        /// </summary>
        public void ClearContents()
        {
            m_dtContents.Clear();
            m_nOrder = 0;
            dataGridViewContents.Invalidate();
        }

        /// <summary>
        /// Creates the nine columns in the order the handlers index them: 0 expand state, 1 order,
        /// 2 tile, 3 port, 4 offset, 5 range, 6 value, 7 description, 8 attribute. Expand state is
        /// 1 for collapsed, 2 for expanded and 0 for no button.
        /// </summary>
        private System.Data.DataTable CreateContentsDataTable()
        {
            System.Data.DataTable dt = new System.Data.DataTable("EepromContents");
            dt.Clear();

            DataColumn dc = new DataColumn();
            dc.DataType = System.Type.GetType("System.UInt32");
            dc.ColumnName = "m_nExpendButton";
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.DataType = System.Type.GetType("System.Int32");
            dc.ColumnName = "m_nOrder";
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.DataType = System.Type.GetType("System.String");
            dc.ColumnName = "m_nTile";
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.DataType = System.Type.GetType("System.String");
            dc.ColumnName = "m_nPort";
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.DataType = System.Type.GetType("System.UInt32");
            dc.ColumnName = "m_nOffset";
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.DataType = System.Type.GetType("System.UInt32");
            dc.ColumnName = "m_nRange";
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.DataType = System.Type.GetType("System.String");
            dc.ColumnName = "m_nValue";
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.DataType = System.Type.GetType("System.String");
            dc.ColumnName = "m_strRegisterString";
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.DataType = System.Type.GetType("System.UInt32");
            dc.ColumnName = "m_nAttribute";
            dt.Columns.Add(dc);

            return dt;
        }

        /// <summary>
        /// Binds the grid to the table and sets each column's header and width; sorting is turned
        /// off for each column so that grid rows keep the table's order.
        /// </summary>
        private void InitializeDataGridViewContents()
        {
            SetDoubleBuffered(this.dataGridViewContents);
            dataGridViewContents.ClearSelection();
            dataGridViewContents.DataSource = m_dtContents;

            dataGridViewContents.Columns["m_nExpendButton"].HeaderText = "  ";
            dataGridViewContents.Columns["m_nExpendButton"].Width = 20;
            dataGridViewContents.Columns["m_nExpendButton"].SortMode = DataGridViewColumnSortMode.NotSortable;

            dataGridViewContents.Columns["m_nOrder"].HeaderText = "Order";
            dataGridViewContents.Columns["m_nOrder"].Width = 60;
            dataGridViewContents.Columns["m_nOrder"].SortMode = DataGridViewColumnSortMode.NotSortable;

            dataGridViewContents.Columns["m_nTile"].HeaderText = "Tile";
            dataGridViewContents.Columns["m_nTile"].Width = 40;
            dataGridViewContents.Columns["m_nTile"].SortMode = DataGridViewColumnSortMode.NotSortable;

            dataGridViewContents.Columns["m_nPort"].HeaderText = "Port";
            dataGridViewContents.Columns["m_nPort"].Width = 40;
            dataGridViewContents.Columns["m_nPort"].SortMode = DataGridViewColumnSortMode.NotSortable;

            dataGridViewContents.Columns["m_nOffset"].HeaderText = "Offset";
            dataGridViewContents.Columns["m_nOffset"].Width = 70;
            dataGridViewContents.Columns["m_nOffset"].SortMode = DataGridViewColumnSortMode.NotSortable;

            dataGridViewContents.Columns["m_nRange"].HeaderText = "Range";
            dataGridViewContents.Columns["m_nRange"].Width = 80;
            dataGridViewContents.Columns["m_nRange"].SortMode = DataGridViewColumnSortMode.NotSortable;

            dataGridViewContents.Columns["m_nValue"].HeaderText = "Value";
            dataGridViewContents.Columns["m_nValue"].Width = 100;
            dataGridViewContents.Columns["m_nValue"].SortMode = DataGridViewColumnSortMode.NotSortable;

            dataGridViewContents.Columns["m_strRegisterString"].HeaderText = "Description";
            dataGridViewContents.Columns["m_strRegisterString"].Width = 450;
            dataGridViewContents.Columns["m_strRegisterString"].SortMode = DataGridViewColumnSortMode.NotSortable;

            // The attribute column holds the datasheet page used by
            // dataGridViewContents_CellDoubleClick and is never shown.
            dataGridViewContents.Columns["m_nAttribute"].HeaderText = " ";
            dataGridViewContents.Columns["m_nAttribute"].SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridViewContents.Columns["m_nAttribute"].Visible = false;
        }

        private void dataGridViewContents_DragOver(object sender, DragEventArgs e)
        {
            // Every drag over the grid is accepted as a move; dataGridViewContents_DragDrop moves
            // rows only when this effect is set.
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Moves the register block picked on mouse down, meaning its row and the field rows after
        /// it, to the drop point, then chooses the current row and redoes field visibility. Example
        /// with rows R0 F1 R2 F3 F4 R5: dropping R0 on R2 moves the target to index 4 and yields R2
        /// F3 F4 R0 F1 R5.
        /// </summary>
        private void dataGridViewContents_DragDrop(object sender, DragEventArgs e)
        {
            dataGridViewContents.ClearSelection();
            // Mono rebuilds the grid rows of moved records; a current cell left on one of them
            // throws when the selection below moves off it.
            dataGridViewContents.CurrentCell = null;

            Point clientPoint = dataGridViewContents.PointToClient(new Point(e.X, e.Y));

            rowIndexOfItemUnderMouseToDrop = dataGridViewContents.HitTest(clientPoint.X, clientPoint.Y).RowIndex;
            // A drop outside the rows (empty space or a header) moves nothing.
            if (rowIndexOfItemUnderMouseToDrop < 0) return;

            // Dropping below the source: step over the parent row at the hit point, then over the
            // bit-field rows after it, and step back one. The target is then the last row of that
            // block, so the dragged block lands after its fields instead of splitting a parent
            // from them.
            if (rowIndexFromMouseDown < rowIndexOfItemUnderMouseToDrop)
            {
                if (rowIndexOfItemUnderMouseToDrop < m_dtContents.Rows.Count && (UInt32)m_dtContents.Rows[rowIndexOfItemUnderMouseToDrop]["m_nOffset"] != uint.MaxValue)
                {
                    rowIndexOfItemUnderMouseToDrop++;
                }
                while (rowIndexOfItemUnderMouseToDrop < m_dtContents.Rows.Count && (UInt32)m_dtContents.Rows[rowIndexOfItemUnderMouseToDrop]["m_nOffset"] == uint.MaxValue)
                {
                    rowIndexOfItemUnderMouseToDrop++;
                }

                rowIndexOfItemUnderMouseToDrop--;
            }
            else if (rowIndexFromMouseDown > rowIndexOfItemUnderMouseToDrop)
            {
                // Dropping above the source walks up past field rows to a register row, so the
                // block goes in before that register and not inside another block's fields.
                while (rowIndexOfItemUnderMouseToDrop >= 0 && (UInt32)m_dtContents.Rows[rowIndexOfItemUnderMouseToDrop]["m_nOffset"] == uint.MaxValue)
                {
                    rowIndexOfItemUnderMouseToDrop--;
                }
            }
            else
            {
                return;
            }

            // Kept as the target before the loop shifts it, to pick the row made current
            // afterwards.
            int nSelectedRowIndex = rowIndexOfItemUnderMouseToDrop;

            if (e.Effect == DragDropEffects.Move)
            {
                // Each pass copies the row at the source, removes it and inserts the copy at the
                // target, until the source index holds a row that is not a field. Moving down, the
                // source index stays put while later rows slide up into it; moving up, both
                // indexes step forward, e.g. R2 dropped on F1 gives R2 F3 F4 R0 F1 R5.
                do
                {
                    DataRow dr = m_dtContents.NewRow();
                    for (int i = 0; i < m_dtContents.Columns.Count; i++)
                    {
                        // Values are copied into a new row because a removed DataRow cannot be
                        // inserted again.
                        dr[i] = m_dtContents.Rows[rowIndexFromMouseDown][i];
                    }
                    m_dtContents.Rows.RemoveAt(rowIndexFromMouseDown);

                    m_dtContents.Rows.InsertAt(dr, rowIndexOfItemUnderMouseToDrop);

                    if ((UInt32)m_dtContents.Rows[rowIndexOfItemUnderMouseToDrop]["m_nOffset"] == uint.MaxValue)
                    {
                        dataGridViewContents.Rows[rowIndexOfItemUnderMouseToDrop].Visible = false;
                    }

                    if (rowIndexFromMouseDown > rowIndexOfItemUnderMouseToDrop)
                    {
                        rowIndexFromMouseDown++;
                        rowIndexOfItemUnderMouseToDrop++;
                    }
                }
                while (rowIndexFromMouseDown < m_dtContents.Rows.Count && (UInt32)m_dtContents.Rows[rowIndexFromMouseDown]["m_nOffset"] == uint.MaxValue);

                // Moving up, the block's register row sits at the saved target; moving down, the
                // saved target is the block's last row, so the code walks back to its register
                // row.
                if (rowIndexFromMouseDown > rowIndexOfItemUnderMouseToDrop)
                {
                    dataGridViewContents.CurrentCell = dataGridViewContents.Rows[nSelectedRowIndex].Cells[0];
                }
                else
                {
                    while (nSelectedRowIndex > 0 && (UInt32)dataGridViewContents.Rows[nSelectedRowIndex].Cells["m_nOffset"].Value == uint.MaxValue)
                    {
                        nSelectedRowIndex--;
                    }
                    dataGridViewContents.CurrentCell = dataGridViewContents.Rows[nSelectedRowIndex].Cells[0];
                }

                // Field rows take the visibility of the nearest register row above them: hidden
                // when its expand state is 1, shown otherwise; fields before any register stay
                // hidden.
                bool bVisible = false;
                for (int i = 0; i < dataGridViewContents.RowCount; i++)
                {
                    if ((UInt32)dataGridViewContents.Rows[i].Cells["m_nOffset"].Value == uint.MaxValue)
                    {
                        dataGridViewContents.Rows[i].Visible = bVisible;
                    }
                    else
                    {
                        // Mono keeps each grid row's visibility at its index, not with its moved
                        // record, so a parent can land on a hidden row.
                        dataGridViewContents.Rows[i].Visible = true;
                        if ((UInt32)dataGridViewContents.Rows[i].Cells[0].Value == 0x1U)
                        {
                            bVisible = false;
                        }
                        else
                        {
                            bVisible = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A left-button move out of the press area starts the drag. DoDragDrop does not return
        /// until the drop ends, and the drop handler reads rowIndexFromMouseDown rather than the
        /// dragged row object.
        /// </summary>
        private void dataGridViewContents_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & System.Windows.Forms.MouseButtons.Left) == System.Windows.Forms.MouseButtons.Left)
            {
                if (dragBoxFromMouseDown != Rectangle.Empty && !dragBoxFromMouseDown.Contains(e.X, e.Y))
                {
                    DragDropEffects dropEffect = dataGridViewContents.DoDragDrop(m_dtContents.Rows[rowIndexFromMouseDown], DragDropEffects.Move);
                }
            }
        }

        // Row under the pointer as a press begins; the double-click handler acts on it. Under Mono a press
        // that makes a row current can scroll the grid first (its scroll-into-view counts the hidden
        // field rows), and the events that follow would name the row moved under the pointer. A
        // double-click's second press is at the same point, so it keeps the first press's row.
        // When all the shown rows fit, that scroll would move rows out of reach, with no scroll bar to
        // bring them back; the hidden bar's range is closed so that the scroll leaves the page in place.
        int m_nDownRow = -1;
        private void dataGridViewContents_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Clicks == 1)
                m_nDownRow = dataGridViewContents.HitTest(e.X, e.Y).RowIndex;
            VScrollBar scrollBar = dataGridViewContents.Controls.OfType<VScrollBar>().First();
            if (!scrollBar.Visible)
                scrollBar.Maximum = 0;
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                DataGridView.HitTestInfo hitTest = dataGridViewContents.HitTest(e.X, e.Y);
                if (dataGridViewContents.RowCount > 0 && hitTest.Type == DataGridViewHitTestType.Cell)
                {
                    // The delete handler acts on the current cell, so the right-clicked cell is
                    // made current before the menu opens. Read-only first: Mono would open an edit
                    // on it, and Delete or Clear under an open edit corrupts the grid.
                    dataGridViewContents.ReadOnly = true;
                    dataGridViewContents.CurrentCell = dataGridViewContents[hitTest.ColumnIndex, hitTest.RowIndex];
                    contextMenuStrip.Show(dataGridViewContents, e.X, e.Y);
                }
            }
            else
            {
                // A left press on a register row arms a drag; a press on a field row or outside
                // the rows disarms it, so fields move only with their register.
                rowIndexFromMouseDown = dataGridViewContents.HitTest(e.X, e.Y).RowIndex;
                if (rowIndexFromMouseDown != -1 && (UInt32)m_dtContents.Rows[rowIndexFromMouseDown]["m_nOffset"] != uint.MaxValue)
                {
                    Size dragSize = SystemInformation.DragSize;
                    // The press area is the system drag size centred on the press point.
                    dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
                }
                else
                dragBoxFromMouseDown = Rectangle.Empty;
            }
        }

        // A release that the scroll left below the last row raises no cell events under Mono; its
        // double-click still belongs to the cell pressed, now the current one.
        private void dataGridViewContents_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Clicks == 2 && m_nDownRow >= 0 && dataGridViewContents.HitTest(e.X, e.Y).Type == DataGridViewHitTestType.None)
                dataGridViewContents_CellDoubleClick(sender, new DataGridViewCellEventArgs(dataGridViewContents.CurrentCell.ColumnIndex, m_nDownRow));
        }

        /// <summary>
        /// The grid is bound and laid out here, on the control's first load.
        /// </summary>
        private void EepromContents_Load(object sender, EventArgs e)
        {
            InitializeDataGridViewContents();
        }

        /// <summary>
        /// Gives the second-to-last column, the description, the width that the columns before it
        /// leave, less a scroll bar's width. The last column is the hidden attribute column and is
        /// not counted. E.g. 841 minus 410 for columns 0 to 6 leaves 431, less the scroll bar.
        /// </summary>
        private void dataGridViewContents_Resize(object sender, EventArgs e)
        {
            System.Windows.Forms.Control c = (System.Windows.Forms.Control)sender;
            int nWidth = c.Size.Width;

            for (int i = 0; i < dataGridViewContents.Columns.Count - 2; i++)
            {
                nWidth -= dataGridViewContents.Columns[i].Width;
            }
            if (dataGridViewContents.Columns.Count >= 2)
                dataGridViewContents.Columns[dataGridViewContents.Columns.Count - 2].Width = nWidth - SystemInformation.VerticalScrollBarWidth;
        }

        /// <summary>
        /// Filters keys typed into tile, port and value cells. Only hex digits and control keys get
        /// through, and printable keys are refused once the unselected text reaches the column's
        /// limit: 1 for column 2, 2 for column 3, otherwise 8. Lowercase hex letters are turned
        /// into uppercase.
        /// </summary>
        private void HexValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            DataGridViewTextBoxEditingControl tb = sender as DataGridViewTextBoxEditingControl;

            Int32 nMaxTextLength = 8;
            if (m_nCurrentColIndex == 2)
                nMaxTextLength = 1;

            if (m_nCurrentColIndex == 3)
                nMaxTextLength = 2;

            if ((!char.IsControl(e.KeyChar) && !("0123456789abcdefABCDEF").Contains(e.KeyChar))
                || (tb.Text.Length - tb.SelectionLength >= nMaxTextLength && !char.IsControl(e.KeyChar)))
            {
                e.Handled = true;
            }


            // Predicts where the caret will be after this key, with Backspace moving back one and
            // any other key moving forward, limited to 0 through 8.
            m_nCaretPos = tb.SelectionStart;

            if (e.KeyChar == 0x08)
            {
                m_nCaretPos--;
                if (m_nCaretPos < 0)
                    m_nCaretPos = 0;
            }
            else
            {
                m_nCaretPos++;
                if (m_nCaretPos > 8)
                    m_nCaretPos = 8;
            }

            switch (e.KeyChar)
            {
                case 'a':
                    e.KeyChar = 'A'; break;
                case 'b':
                    e.KeyChar = 'B'; break;
                case 'c':
                    e.KeyChar = 'C'; break;
                case 'd':
                    e.KeyChar = 'D'; break;
                case 'e':
                    e.KeyChar = 'E'; break;
                case 'f':
                    e.KeyChar = 'F'; break;
            }
        }

        /// <summary>
        /// Writes each change of the edited text straight into the table's current cell, then puts
        /// the caret back where HexValue_KeyPress predicted.
        /// </summary>
        private void HexValue_TextChanged(object sender, EventArgs e)
        {
            DataGridViewTextBoxEditingControl tb = sender as DataGridViewTextBoxEditingControl;
            m_dtContents.Rows[dataGridViewContents.CurrentCell.RowIndex][dataGridViewContents.CurrentCell.ColumnIndex] = tb.Text;
            tb.SelectionStart = m_nCaretPos;
            tb.SelectionLength = 0;
        }

        /// <summary>
        /// The grid can hand back the same editing control for different cells, so both handlers
        /// are removed first so they are never attached twice, then added only for the tile, port
        /// and value columns.
        /// </summary>
        private void dataGridViewContents_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            e.Control.KeyPress -= new KeyPressEventHandler(HexValue_KeyPress);
            e.Control.TextChanged -= new EventHandler(HexValue_TextChanged);

            if (dataGridViewContents.CurrentCell.ColumnIndex == 2 || dataGridViewContents.CurrentCell.ColumnIndex == 3 || dataGridViewContents.CurrentCell.ColumnIndex == 6)
            {
                TextBox tb = e.Control as TextBox;
                if (tb != null)
                {
                    tb.KeyPress += new KeyPressEventHandler(HexValue_KeyPress);
                    e.Control.TextChanged += new EventHandler(HexValue_TextChanged);
                }
            }
        }

        /// <summary>
        /// Makes the grid editable only while a tile, port or value cell is clicked, and handles
        /// clicks on the expand column.
        /// </summary>
        private void dataGridViewContents_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            m_nCurrentColIndex = e.ColumnIndex;

            int _nColumn = e.ColumnIndex;

            if (e.ColumnIndex == 2 || e.ColumnIndex == 3 || e.ColumnIndex == 6)
                dataGridViewContents.ReadOnly = false;
            else
                dataGridViewContents.ReadOnly = true;

            if (_nColumn == 0 && e.RowIndex >= 0)
            {
                // Expanding (state 1): the field rows after this register are shown, then the
                // register's value masked by its own range is split into each field's value, and
                // the state becomes 2.
                if ((UInt32)m_dtContents.Rows[e.RowIndex][0] == 1U)
                {
                    int i;
                    for (i = e.RowIndex + 1; i < m_dtContents.Rows.Count && ((UInt32)m_dtContents.Rows[i][0] == 0) && ((UInt32)m_dtContents.Rows[i]["m_nOffset"] == uint.MaxValue); i++)
                    {
                        dataGridViewContents.Rows[i].Visible = true;
                    }

                    // Example: value "1234ABCD" with range 0xFFFFFFFF, and a field with range
                    // 0x0000FF00. The field has 8 bits starting at bit 8, so it shows (0x1234ABCD
                    // & 0xFF00) >> 8 as "AB".
                    UInt32 nRange = (UInt32)m_dtContents.Rows[e.RowIndex]["m_nRange"];
                    string hexValue = (string)m_dtContents.Rows[e.RowIndex]["m_nValue"];
                    UInt32 nValue = Convert.ToUInt32(hexValue, 16);
                    nValue &= nRange;

                    // The loop starts at the register row itself, so the register's own value is
                    // rewritten through its range as well.
                    i = e.RowIndex;
                    do
                    {
                        nRange = (UInt32)m_dtContents.Rows[i]["m_nRange"];
                        int nCounter = 0;
                        for (int cnt = 0; cnt < 32; cnt++)
                        {
                            if ((nRange & (((UInt64)0x1) << cnt)) != 0)
                            {
                                nCounter++;
                            }
                        }
                        // The value is shifted down by the lowest set bit of the range, and the
                        // digit count follows the bit count: more than 24 bits gives 8 digits,
                        // more than 16 gives 6, more than 8 gives 4, more than 4 gives 2,
                        // otherwise 1.
                        for (int cnt = 0; cnt < 32; cnt++)
                        {
                            if ((nRange & (((UInt64)0x1) << cnt)) != 0)
                            {
                                if (nCounter > 24)
                                {
                                    m_dtContents.Rows[i]["m_nValue"] = String.Format("{0:X8}", ((nValue & nRange) >> cnt));
                                }
                                else if (nCounter > 16)
                                {
                                    m_dtContents.Rows[i]["m_nValue"] = String.Format("{0:X6}", ((nValue & nRange) >> cnt));
                                }
                                else if (nCounter > 8)
                                {
                                    m_dtContents.Rows[i]["m_nValue"] = String.Format("{0:X4}", ((nValue & nRange) >> cnt));
                                }
                                else if (nCounter > 4)
                                {
                                    m_dtContents.Rows[i]["m_nValue"] = String.Format("{0:X2}", ((nValue & nRange) >> cnt));
                                }
                                else
                                {
                                    m_dtContents.Rows[i]["m_nValue"] = String.Format("{0:X1}", ((nValue & nRange) >> cnt));
                                }
                                break;
                            }
                        }
                        i++;
                    }
                    while (i < m_dtContents.Rows.Count && (UInt32)m_dtContents.Rows[i]["m_nOffset"] == uint.MaxValue);


                    m_dtContents.Rows[e.RowIndex][0] = 2U;
                    dataGridViewContents.Invalidate();
                }
                else if ((UInt32)m_dtContents.Rows[e.RowIndex][0] == 2U)
                {

                    // Collapsing (state 2): hides the field rows that follow and sets the state
                    // back to 1.
                    for (int i = e.RowIndex + 1; i < m_dtContents.Rows.Count && ((UInt32)m_dtContents.Rows[i][0] == 0) && ((UInt32)m_dtContents.Rows[i]["m_nOffset"] == uint.MaxValue); i++)
                    {
                        dataGridViewContents.Rows[i].Visible = false;
                    }

                    m_dtContents.Rows[e.RowIndex][0] = 1U;
                    dataGridViewContents.Invalidate();
                }
            }
        }

        /// <summary>
        /// Draws every shown cell itself: a blue fill with white text when selected, otherwise the
        /// default background with black text, plus a dark gray border. Each column's rule for what
        /// text to show is given below; Handled stops the grid from drawing the cell again.
        /// </summary>
        private void dataGridViewContents_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0) return;

            if (e.Value == null) return;

            // Centres the text vertically, two pixels lower.
            int nMarginHeight = (e.CellBounds.Height - e.CellStyle.Font.Height) / 2 + 2;

            Brush brush = null;

            int nMarginWidth = 5;

            if ((e.State & DataGridViewElementStates.Selected) != 0)
            {
                e.Graphics.FillRectangle(Brushes.Blue, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height);
                brush = Brushes.White;
            }
            else
            {
                using (Brush brushBack = new System.Drawing.SolidBrush(dataGridViewContents.DefaultCellStyle.BackColor))
                    e.Graphics.FillRectangle(brushBack, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height);
                brush = Brushes.Black;
            }

            // Draw border
            Pen p = new Pen(Brushes.DarkGray, 1.0F);
            // The border is drawn one pixel up and to the left, so neighbouring cells share their
            // edge lines.
            e.Graphics.DrawRectangle(p, e.CellBounds.X - 1, e.CellBounds.Y - 1, e.CellBounds.Width, e.CellBounds.Height);
            p.Dispose();

            // Column 0 shows "+" for a collapsed register, "-" for an expanded one and nothing for
            // state 0.
            if (e.ColumnIndex == 0)
            {
                if ((UInt32)m_dtContents.Rows[e.RowIndex][e.ColumnIndex] == 1U)
                {
                    e.Graphics.DrawString("+", e.CellStyle.Font,
                        brush, e.CellBounds.X + nMarginWidth, e.CellBounds.Y + nMarginHeight);
                }
                else if ((UInt32)m_dtContents.Rows[e.RowIndex][e.ColumnIndex] == 2U)
                {
                    e.Graphics.DrawString("-", e.CellStyle.Font,
                        brush, e.CellBounds.X + nMarginWidth, e.CellBounds.Y + nMarginHeight);
                }
                e.Handled = true;
            }
            else if (e.ColumnIndex == 1)
            {
                // Negative order numbers, which field rows get, are left blank.
                Int32 nOrder = (Int32)e.Value;
                if (nOrder >= 0)
                {
                    e.Graphics.DrawString(e.Value.ToString(), e.CellStyle.Font,
                        brush, e.CellBounds.X + nMarginWidth, e.CellBounds.Y + nMarginHeight);
                }

                e.Handled = true;
            }
            else if (e.ColumnIndex == 2)
            {
                // Tile and port are left blank on field rows.
                UInt32 nOffset = (UInt32)m_dtContents.Rows[e.RowIndex]["m_nOffset"];
                if (nOffset != uint.MaxValue)
                {
                    String strTile = (String)e.Value;
                    e.Graphics.DrawString(strTile, e.CellStyle.Font,
                        brush, e.CellBounds.X + nMarginWidth, e.CellBounds.Y + nMarginHeight);
                }
                e.Handled = true;
            }
            else if (e.ColumnIndex == 3)
            {
                UInt32 nOffset = (UInt32)m_dtContents.Rows[e.RowIndex]["m_nOffset"];
                if (nOffset != uint.MaxValue)
                {
                    String strPort = (String)e.Value;
                    e.Graphics.DrawString(strPort, e.CellStyle.Font,
                        brush, e.CellBounds.X + nMarginWidth, e.CellBounds.Y + nMarginHeight);
                }
                e.Handled = true;
            }
            else if (e.ColumnIndex == 4)
            {
                // Offsets are shown as eight hex digits, and the uint.MaxValue marker of field
                // rows as blank.
                String strOffset = "";
                strOffset = String.Format("{0:X8}", e.Value);
                if ((UInt32)e.Value == uint.MaxValue)
                    strOffset = "";

                e.Graphics.DrawString(strOffset, e.CellStyle.Font,
                    brush, e.CellBounds.X + nMarginWidth, e.CellBounds.Y + nMarginHeight);
                e.Handled = true;
            }
            else if (e.ColumnIndex == 5)
            {
                // Shows the range as "high:low" bit positions. nLow is the lowest set bit and
                // nHigh is the last set bit before the first clear bit above it, so 0x0000FF00
                // shows "15:8".
                UInt32 nRange = (UInt32)e.Value;
                Int32 nLow = 0;
                Int32 nHigh = 0;

                for (nLow = 0; nLow < 32; nLow++)
                {
                    if ((nRange & (((UInt64)0x1) << nLow)) != 0)
                    {
                        break;
                    }
                }

                if (nLow < 31)
                {
                    nHigh = nLow + 1;
                    for (nHigh = nLow + 1; nHigh < 32; nHigh++)
                    {
                        if ((nRange & (((UInt64)0x1) << nHigh)) == 0)
                        {
                            nHigh--;
                            break;
                        }
                    }

                    // For 0xFFFFFFFF no clear bit stops the loop, so nHigh ends at 32 and is
                    // clamped to give "31:0".
                    if (nHigh > 31)
                        nHigh = 31;

                }
                else
                {
                    // When nLow is 31, only bit 31 can be set, so the range shows "31:31".
                    nHigh = 31;
                }

                string strRange = string.Format("{1}:{0}", nLow, nHigh);
                e.Graphics.DrawString(strRange, e.CellStyle.Font, brush, e.CellBounds.X + nMarginWidth, e.CellBounds.Y + nMarginHeight);

                e.Handled = true;
            }
            else if (e.ColumnIndex == 6)
            {
                String strValue = (String)e.Value;
                e.Graphics.DrawString(strValue, e.CellStyle.Font,
                    brush, e.CellBounds.X + nMarginWidth, e.CellBounds.Y + nMarginHeight);
                e.Handled = true;
            }
            else if (e.ColumnIndex == 7)
            {
                String strDesc = (String)e.Value;
                e.Graphics.DrawString(strDesc, e.CellStyle.Font,
                    brush, e.CellBounds.X + nMarginWidth, e.CellBounds.Y + nMarginHeight);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Deletes the whole block that contains the current cell's row, whether that row is the
        /// register or one of its fields. First it moves to the index just past the block, then it
        /// removes rows backward until it has removed a row that has an offset.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataGridViewContents.ClearSelection();
            // The current cell is the one that the right-click in dataGridViewContents_MouseDown
            // made current.
            int nRowIndex = dataGridViewContents.CurrentCell.RowIndex;
            UInt32 nOffset = (UInt32)m_dtContents.Rows[nRowIndex]["m_nOffset"];

            if (nOffset != uint.MaxValue)
            {
                nRowIndex += 1;
                if (nRowIndex < m_dtContents.Rows.Count)
                {
                    while (nRowIndex < m_dtContents.Rows.Count && (UInt32)m_dtContents.Rows[nRowIndex]["m_nOffset"] == uint.MaxValue)
                    {
                        nRowIndex++;
                    }
                }
            }
            else
            {
                while (nRowIndex < m_dtContents.Rows.Count && (UInt32)m_dtContents.Rows[nRowIndex]["m_nOffset"] == uint.MaxValue)
                {
                    nRowIndex++;
                }
            }

            // Example: rows R0 F1 F2 R3 with F1 current. The index reaches 3, then F2, F1 and R0
            // are removed in that order, and the loop stops after R0.
            do
            {
                nRowIndex -= 1;
                if (nRowIndex < 0) break;

                nOffset = (UInt32)m_dtContents.Rows[nRowIndex]["m_nOffset"];
                m_dtContents.Rows.RemoveAt(nRowIndex);
            }
            while (nOffset == uint.MaxValue);

            dataGridViewContents.CurrentCell = null;

            // Only the grid's last row is checked again: it is hidden when it is a field row.
            nRowIndex = dataGridViewContents.RowCount - 1;
            if (nRowIndex >= 0)
            {
                if ((UInt32)dataGridViewContents.Rows[nRowIndex].Cells["m_nOffset"].Value == uint.MaxValue)
                    dataGridViewContents.Rows[nRowIndex].Visible = false;
            }

            dataGridViewContents.Invalidate();
        }

        /// <summary>
        /// Acts on the row pressed on the first click, which replaces the event's row, so a scroll
        /// caused by the press cannot change the target.
        /// </summary>
        private void dataGridViewContents_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            e = new DataGridViewCellEventArgs(e.ColumnIndex, m_nDownRow);
            if (e.RowIndex < 0) return;

            UInt32 nPageNum = (UInt32)m_dtContents.Rows[e.RowIndex]["m_nAttribute"];
            // The page number is padded to four digits, e.g. 37 gives /A "page=0037" in front of
            // the file path.
            string strPageNum = string.Format("/A \"page={0:D4}\" ", nPageNum);

            string strDatasheetFile = "";

            if (m_nECSize == 2)
            {
                strDatasheetFile = PanelEdit.datasheet;
            }
            else
            {
                strDatasheetFile = PanelEEPROM.datasheet;
            }

            // A double-click on a description whose page is not zero starts the reader executable
            // named below with the page option and the datasheet path.
            if (e.ColumnIndex == 7)
            {
                if (nPageNum != 0)
                {

                    Process process = new Process();
                    process.StartInfo.FileName = "AcroRd32.exe";
                    process.StartInfo.Arguments = strPageNum + strDatasheetFile;
                    process.Start();
                }
            }

            // A double-click on a field row's value merges that value into its register row's
            // value.
            if (e.ColumnIndex == 6)
            {
                UInt32 nOffset = (UInt32)m_dtContents.Rows[e.RowIndex]["m_nOffset"];
                if (nOffset == uint.MaxValue)
                {
                    UInt32 nRange = (UInt32)m_dtContents.Rows[e.RowIndex]["m_nRange"];
                    // The field's register is the nearest row above it that has an offset.
                    m_nCurrentRowIndex = e.RowIndex;
                    while ((UInt32)m_dtContents.Rows[m_nCurrentRowIndex]["m_nOffset"] == uint.MaxValue)
                    {
                        m_nCurrentRowIndex--;
                    }
                    string hexValue = (string)m_dtContents.Rows[m_nCurrentRowIndex]["m_nValue"];
                    UInt32 nValue = Convert.ToUInt32(hexValue, 16);
                    // Clears the field bits in the register's value, then ORs in the field value
                    // shifted up to the range's lowest set bit and kept within the range. E.g.
                    // 0x1234ABCD with range 0x0000FF00 and field "5A" gives 0x12345ACD.
                    nValue &= ~nRange;

                    for (int cnt = 0; cnt < 32; cnt++)
                    {
                        if ((nRange & (((UInt64)0x1) << cnt)) != 0)
                        {
                            hexValue = (string)m_dtContents.Rows[e.RowIndex]["m_nValue"];
                            nValue |= (Convert.ToUInt32(hexValue, 16) << cnt) & nRange;
                            break;
                        }
                    }

                    // Only the register row is rewritten, as eight hex digits; the other field
                    // rows keep the values they show until the register is collapsed and expanded
                    // again.
                    m_dtContents.Rows[m_nCurrentRowIndex]["m_nValue"] = String.Format("{0:X8}", nValue); ;
                }
            }
        }

        /// <summary>
        /// Clear empties the whole list and restarts the order numbering, whichever cell was
        /// right-clicked.
        /// </summary>
        private void clearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ClearContents();
        }
    }
}
