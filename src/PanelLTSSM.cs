/*
 * Captures a trace of link state codes from one device register and stores trigger, tile and port
 * settings in an EEPROM partition. The Run button starts a worker that reads register 1844 4096
 * times, over I2C when the serial interface is set or PCI config space otherwise. It then fills
 * the bound DataTable with the leading run of samples whose low 20 bits name a known state. The
 * Save button starts a second worker that reads the partition, adds or rewrites a 12-word settings
 * block at its end, reprograms the whole image with an ID and CRC trailer, and reads it back to
 * compare CRCs. Every EEPROM command is a pair of writes to a control register, polled until bit 0
 * clears, with data passing through an address/data register; m_nSelect picks PCI or I2C for this
 * path. Workers touch controls only through Invoke, which blocks until the UI thread has run the
 * delegate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace PCIBuddy
{
	public class PanelLTSSM : UserControl
	{
		/// <summary>
		/// Rows shown by the grid: index, time, hex state code and state name, keyed on the index
		/// column.
		/// </summary>
		private DataTable m_dtLtssm;

		/// <summary>
		/// CRC that EepromWritePartition accumulates over the words it programs; the save worker
		/// compares it with rCRC.
		/// </summary>
		private ushort wCRC;

		/// <summary>
		/// Word read two bytes after rID; set only when EepromReadPartition finds the 5398 header,
		/// otherwise it keeps its previous value.
		/// </summary>
		private ushort rCRC;

		/// <summary>
		/// Word read right after the partition data; the save status reports "Without CRC" unless
		/// it equals 5398.
		/// </summary>
		private ushort rID;

		private ToolStripProgressBar m_xProgressBar;

		private ToolStripStatusLabel m_xProgressMessage;

		/// <summary>
		/// Port and tile, one hex digit as typed, kept in step with the text boxes by their
		/// TextChanged handlers; the save worker packs them into the settings block.
		/// </summary>
		private int nPortSelect = 0;

		private int nTileSelect = 0;

		/// <summary>
		/// Offsets of the EEPROM control register and of the address/data register, reached through
		/// ReadCFG/WriteCFG or ReadReg/WriteReg.
		/// </summary>
		private const int EEPROM_CTRL = 776;

		private const int EEPROM_ADDRESS_DATA = 780;

		/// <summary>
		/// Command codes written to EEPROM_CTRL; EEPROM_Start (bit 0) is added to launch one, and
		/// EEPROM_Busy is a mask for the status word rather than a command.
		/// </summary>
		private const int EEPROM_Erase = 13041696;

		private const int EEPROM_WriteEnable = 393248;

		private const int EEPROM_Write = 131104;

		private const int EEPROM_Read = 196640;

		private const int EEPROM_Status = 327712;

		private const int EEPROM_Start = 1;

		private const int EEPROM_Busy = 196609;

		/// <summary>
		/// Word buffer reused by every EepromReadPartition call; callers get a copy from ToArray.
		/// </summary>
		private List<int> m_lstContents;

		private PscPci m_xPCI = null;

		private AakI2C m_xI2C = null;

		/// <summary>
		/// Next row index while the table is filled; after a capture it holds the number of rows
		/// added.
		/// </summary>
		private int m_nItemCount = 0;

		private DataGridView.HitTestInfo m_xHit;

		/// <summary>
		/// 0 sends the EEPROM methods through PCI config space, any other value through I2C.
		/// </summary>
		private int m_nSelect = 0;

		/// <summary>
		/// Becomes 1 after the first switch to I2C, so the layout shift and settings load in
		/// SelectInterface run once.
		/// </summary>
		private int m_nLoad = 0;

		public bool Over64K = false;

		/// <summary>
		/// Last worker thread started by Run or Save; each click replaces the reference.
		/// </summary>
		private Thread m_threadButton = null;

		/// <summary>
		/// ORed into every command written to EEPROM_CTRL; the partition read and write methods set
		/// or clear it by probing words 0 to 4 before other accesses.
		/// </summary>
		public uint EEPROM_Over64K = 0u;

		/// <summary>
		/// Held while each partition word is read and appended to m_lstContents.
		/// </summary>
		private object m_xLock = new object();

		private IContainer components = null;

		private DataGridView dataGridViewItems;

		private GroupBox groupBox1;

		private ComboBox comboBoxTriggerSelect;

		private Label label2;

		private Button buttonRun;

		private ContextMenuStrip contextMenuStrip;

		private ToolStripMenuItem saveToolStripMenuItem;

		private SaveFileDialog saveFileDialog;

		private TextBox Port_textBox;

		private Label label1;

		private Label label3;

		private TextBox Tile_textBox;

		private Button buttonSave;

		/// <summary>
		/// The setter casts to PscPci, so any other type throws InvalidCastException; null is
		/// accepted.
		/// </summary>
		public object HardwareInterface
		{
			get
			{
				return m_xPCI;
			}
			set
			{
				m_xPCI = (PscPci)value;
			}
		}

		/// <summary>
		/// The setter casts to AakI2C, so any other type throws InvalidCastException; null is
		/// accepted.
		/// </summary>
		public object SerialInterface
		{
			get
			{
				return m_xI2C;
			}
			set
			{
				m_xI2C = (AakI2C)value;
			}
		}

		/// <summary>
		/// Besides storing the selection, the first time it becomes 1 the grid grows by 115 pixels,
		/// the settings group and Run button move down by the same amount, and the saved settings
		/// are loaded from the EEPROM.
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
				if (m_xProgressMessage != null)
				{
					m_xProgressMessage.Text = "";
					m_xProgressMessage.Invalidate();
				}
				if (m_nLoad == 0 && m_nSelect == 1)
				{
					Size size = dataGridViewItems.Size;
					size.Height += 115;
					dataGridViewItems.Size = size;
					Point location = groupBox1.Location;
					location.Y += 115;
					groupBox1.Location = location;
					Point location2 = buttonRun.Location;
					location2.Y += 115;
					buttonRun.Location = location2;
					// Runs on the caller's thread and blocks it while the whole partition is read.
					PanelLTSSM_Load();
					m_nLoad = 1;
				}
			}
		}

		/// <summary>
		/// Optional status-bar controls; every use checks them for null, so the panel works without
		/// them.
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
		/// Combo order matters: the trigger code saved is SelectedIndex + 1, so Detect is 1 and
		/// Recovery is 10, and PanelLTSSM_Load maps a stored code back by subtracting 1.
		/// </summary>
		public PanelLTSSM()
		{
			InitializeComponent();
			comboBoxTriggerSelect.Items.Clear();
			comboBoxTriggerSelect.Items.Add("Detect state");
			comboBoxTriggerSelect.Items.Add("Polling state");
			comboBoxTriggerSelect.Items.Add("Configuration state");
			comboBoxTriggerSelect.Items.Add("L0 state");
			comboBoxTriggerSelect.Items.Add("L1 state");
			comboBoxTriggerSelect.Items.Add("L2 state");
			comboBoxTriggerSelect.Items.Add("Disable state");
			comboBoxTriggerSelect.Items.Add("Hot Reset state");
			comboBoxTriggerSelect.Items.Add("Loopback state");
			comboBoxTriggerSelect.Items.Add("Recovery state");
			comboBoxTriggerSelect.SelectedIndex = 0;
			m_dtLtssm = CreateLtssmDataTable();
			SetDoubleBuffered(dataGridViewItems);
			// Mono rebinds the grid when its handle is created, which regenerates the columns and
			// drops the settings below, so the handle is created before binding.
			_ = dataGridViewItems.Handle;
			m_dtLtssm.Clear();
			dataGridViewItems.ClearSelection();
			dataGridViewItems.DataSource = m_dtLtssm;
			// These lookups need the columns generated from m_dtLtssm, so they come after
			// DataSource is set.
			dataGridViewItems.Columns["m_nIndex"].HeaderText = "Index";
			dataGridViewItems.Columns["m_nIndex"].Width = 50;
			dataGridViewItems.Columns["m_nIndex"].SortMode = DataGridViewColumnSortMode.NotSortable;
			dataGridViewItems.Columns["m_nTime"].HeaderText = "Time";
			dataGridViewItems.Columns["m_nTime"].Width = 50;
			dataGridViewItems.Columns["m_nTime"].SortMode = DataGridViewColumnSortMode.NotSortable;
			dataGridViewItems.Columns["m_nValue"].HeaderText = "Value";
			dataGridViewItems.Columns["m_nValue"].Width = 50;
			dataGridViewItems.Columns["m_nValue"].SortMode = DataGridViewColumnSortMode.NotSortable;
			dataGridViewItems.Columns["m_strDesc"].HeaderText = "Description";
			dataGridViewItems.Columns["m_strDesc"].Width = 350;
			dataGridViewItems.Columns["m_strDesc"].SortMode = DataGridViewColumnSortMode.NotSortable;
			m_lstContents = new List<int>();
		}

		/// <summary>
		/// The Aardvark handle is reopened at device 0 before the partition read, which runs over
		/// I2C because SelectInterface calls this with m_nSelect at 1. The settings block is
		/// recognized by the markers 228, 452 and 460 at fixed distances from the partition's end.
		/// </summary>
		private void PanelLTSSM_Load()
		{
			if (m_xI2C != null)
			{
				TotalPhase.AardvarkApi.aa_close(m_xI2C.handle);
				m_xI2C.handle = TotalPhase.AardvarkApi.aa_open(0);
			}
			int[] partition = EepromReadPartition(0);
			if (partition != null && partition.Length >= 12 && partition[partition.Length - 3] == 460 && partition[partition.Length - 7] == 452 && partition[partition.Length - 11] == 228)
			{
				// Tile and port come from the block's first word, which keeps all 4 bits of each;
				// the trigger word holds only 3.
				int nTile = (partition[partition.Length - 12] >> 8) & 0xF;
				int nPort = partition[partition.Length - 12] & 0xF;
				int nTrigger = partition[partition.Length - 6] & 0xF;
				// Setting these texts fires the TextChanged handlers, so nTileSelect and
				// nPortSelect take the loaded values and a later Save writes them back unchanged.
				// Example: word 517 gives tile 2, port 5.
				Tile_textBox.Text = nTile.ToString("X");
				Port_textBox.Text = nPort.ToString("X");
				// A stored trigger of 4 selects index 3, "L0 state"; this also fires
				// SelectedIndexChanged, which enables Save.
				comboBoxTriggerSelect.SelectedIndex = nTrigger - 1;
				// The EEPROM reads left the I2C tile at 0; this puts back the saved tile for later
				// register reads.
				m_xI2C.Tile_Number = Convert.ToByte(nTile);
			}
		}

		/// <summary>
		/// Index is Int32 and time UInt32; the text export unboxes cells with these exact types.
		/// The primary key makes a second row with the same index throw, and each capture restarts
		/// the index at 0 after buttonRun_Click has cleared the table.
		/// </summary>
		private DataTable CreateLtssmDataTable()
		{
			DataTable dataTable = new DataTable();
			DataColumn dataColumn = new DataColumn();
			dataColumn.DataType = Type.GetType("System.Int32");
			dataColumn.ColumnName = "m_nIndex";
			dataTable.Columns.Add(dataColumn);
			dataColumn = new DataColumn();
			dataColumn.DataType = Type.GetType("System.UInt32");
			dataColumn.ColumnName = "m_nTime";
			dataTable.Columns.Add(dataColumn);
			dataColumn = new DataColumn();
			dataColumn.DataType = Type.GetType("System.String");
			dataColumn.ColumnName = "m_nValue";
			dataTable.Columns.Add(dataColumn);
			dataColumn = new DataColumn();
			dataColumn.DataType = Type.GetType("System.String");
			dataColumn.ColumnName = "m_strDesc";
			dataTable.Columns.Add(dataColumn);
			dataTable.PrimaryKey = new DataColumn[1]
			{
				dataTable.Columns["m_nIndex"]
			};
			return dataTable;
		}

		/// <summary>
		/// Turns on the non-public DoubleBuffered property by reflection; it is left off in a
		/// Terminal Services session.
		/// </summary>
		public static void SetDoubleBuffered(Control c)
		{
			if (!SystemInformation.TerminalServerSession)
			{
				PropertyInfo property = typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
				property.SetValue(c, true, null);
			}
		}

		/// <summary>
		/// Returns false and adds nothing when the code is unknown, which ends the fill loop in
		/// ButtonThreadProc. Example: 3,211,265 is 3 &lt;&lt; 20 plus 65537, giving time 3, value
		/// "10001" and "detect_quiet_set".
		/// </summary>
		public bool InsertItemToTable(uint nValue)
		{
			// The low 20 bits are the state code, shown as five hex digits; bits 31:20 are the time.
			string strDesc = ValueToStringLTSSM(nValue & 0xFFFFF);
			if (strDesc == "")
			{
				return false;
			}
			DataRow dataRow = m_dtLtssm.NewRow();
			dataRow["m_nIndex"] = m_nItemCount;
			dataRow["m_nTime"] = (nValue >> 20) & 0xFFF;
			dataRow["m_nValue"] = $"{nValue & 0xFFFFF:X5}";
			dataRow["m_strDesc"] = strDesc;
			m_dtLtssm.Rows.Add(dataRow);
			return true;
		}

		/// <summary>
		/// Maps a 20-bit code to its state name and returns "" for any other value. 655361 and
		/// 655376 both give rcv_lock_set, and 657408 and 657409 both give rcv_wait_set, so only the
		/// Value column tells those codes apart.
		/// </summary>
		private string ValueToStringLTSSM(uint ulValue)
		{
			string result = "";
			switch (ulValue)
			{
			case 65537u:
				result = "detect_quiet_set";
				break;
			case 65538u:
				result = "detect_txdet_set";
				break;
			case 65540u:
				result = "detect_wait_set";
				break;
			case 65544u:
				result = "detect_cycle_set";
				break;
			case 65552u:
				result = "detect_latch_set";
				break;
			case 65568u:
				result = "detect_end_set";
				break;
			case 131105u:
				result = "poll_active_set";
				break;
			case 131106u:
				result = "poll_compliance0_set";
				break;
			case 131138u:
				result = "poll_compliance1_set";
				break;
			case 131202u:
				result = "poll_compliance2_set";
				break;
			case 131330u:
				result = "poll_compliance3_set";
				break;
			case 131586u:
				result = "poll_compliance4_set";
				break;
			case 132098u:
				result = "poll_compliance5_set";
				break;
			case 133122u:
				result = "poll_compliance6_set";
				break;
			case 135170u:
				result = "poll_compliance7_set";
				break;
			case 139266u:
				result = "poll_compliance8_set";
				break;
			case 147490u:
				result = "poll_compliance9_set";
				break;
			case 131108u:
				result = "poll_config_set";
				break;
			case 131112u:
				result = "poll_2detect_set";
				break;
			case 131120u:
				result = "poll_wait_set";
				break;
			case 196609u:
				result = "cfg_start_set";
				break;
			case 196610u:
				result = "cfg_lnwth_accept_set";
				break;
			case 196612u:
				result = "cfg_lanum_wait_set";
				break;
			case 196616u:
				result = "cfg_lanum_accept_set";
				break;
			case 196624u:
				result = "cfg_complete_set";
				break;
			case 196640u:
				result = "cfg_idle_set";
				break;
			case 196672u:
				result = "cfg2det_set";
				break;
			case 196736u:
				result = "cfg2lp_set";
				break;
			case 196864u:
				result = "cfg2disable_set";
				break;
			case 197120u:
				result = "cfgwait_set";
				break;
			case 197632u:
				result = "crosslink_set";
				break;
			case 198656u:
				result = "upconfig_set";
				break;
			case 200704u:
				result = "lane_chg_set";
				break;
			case 204800u:
				result = "cfg2l0_set";
				break;
			case 212992u:
				result = "cfg2recovery_set";
				break;
			case 229376u:
				result = "lanedet_chg_set";
				break;
			case 262145u:
				result = "l0_idle_set";
				break;
			case 262146u:
				result = "l0_idle_l0s_entry_set";
				break;
			case 262148u:
				result = "l0_idle_l0s_idle_set";
				break;
			case 262152u:
				result = "l0_idle_l0s_exit_set";
				break;
			case 262160u:
				result = "l0_idle_l0s_fts_set";
				break;
			case 262176u:
				result = "l0_idle_l0s_sds_set";
				break;
			case 262208u:
				result = "l0_idle_l1_tlp_set";
				break;
			case 262272u:
				result = "l0_idle_l1_dlp_set";
				break;
			case 262400u:
				result = "l0_idle_l1_tx_recv_set";
				break;
			case 262656u:
				result = "l0_idle_aspml1_tlp_set";
				break;
			case 263168u:
				result = "l0_idle_aspml1_dlp_set";
				break;
			case 264192u:
				result = "l0_idle_aspml1_tx_set";
				break;
			case 266240u:
				result = "l0_idle_l1_pm_send_set";
				break;
			case 270336u:
				result = "l0_idle_l1_pm_done_set";
				break;
			case 278528u:
				result = "l0_idle_l23_tlp_set";
				break;
			case 294912u:
				result = "l0_idle_l23_dlp_set";
				break;
			case 524289u:
				result = "hotreset_entry_set";
				break;
			case 524290u:
				result = "hotreset_mas_active_set";
				break;
			case 524292u:
				result = "hotreset_slv_active_set";
				break;
			case 524296u:
				result = "hotreset_exit_set";
				break;
			case 589825u:
				result = "loopback_entry_set";
				break;
			case 589826u:
				result = "loopback_chg_rate_set";
				break;
			case 589828u:
				result = "loopback_entry_judge_set";
				break;
			case 589832u:
				result = "loopback_get_coef_set";
				break;
			case 589840u:
				result = "loopback_chg_coef_set";
				break;
			case 589856u:
				result = "loopback_eq_set";
				break;
			case 589888u:
				result = "loopback_active_set";
				break;
			case 589952u:
				result = "loopback_exit_eios_set";
				break;
			case 590080u:
				result = "loopback_exit_eidle_set";
				break;
			case 590336u:
				result = "loopback_exit_det_set";
				break;
			case 458753u:
				result = "disable_entry_set";
				break;
			case 458754u:
				result = "disable_eios_set";
				break;
			case 458756u:
				result = "disable_eios_done_set";
				break;
			case 458760u:
				result = "disable_chage_rate_set";
				break;
			case 458768u:
				result = "disable_change_pwr_set";
				break;
			case 458784u:
				result = "disable_active_set";
				break;
			case 458816u:
				result = "disable_exit_set";
				break;
			case 655361u:
				result = "rcv_lock_set";
				break;
			case 655362u:
				result = "rcv_cfg_set";
				break;
			case 655364u:
				result = "rcv_idle_set";
				break;
			case 655368u:
				result = "rcv_speed_set";
				break;
			case 659472u:
				result = "rcv_eq0_set";
				break;
			case 663568u:
				result = "rcv_eq1_set";
				break;
			case 671760u:
				result = "rcv_eq2_set";
				break;
			case 688144u:
				result = "rcv_eq3_set";
				break;
			case 655376u:
				result = "rcv_lock_set";
				break;
			case 655392u:
				result = "rcv_2det_set";
				break;
			case 655424u:
				result = "rcv_2loop_set";
				break;
			case 655488u:
				result = "rcv_2config_set";
				break;
			case 655616u:
				result = "rcv_2dis_set";
				break;
			case 655872u:
				result = "rcv_2hotreset_set";
				break;
			case 656384u:
				result = "rcv_2l0_set";
				break;
			case 657408u:
				result = "rcv_wait_set";
				break;
			case 657409u:
				result = "rcv_wait_set";
				break;
			}
			return result;
		}

		/// <summary>
		/// Runs on the thread started by buttonRun_Click. Each UI update goes through Invoke, which
		/// waits for the UI thread, so the captured i is the count just reached when the bar is
		/// set. The else branches do the same work when no marshalling is needed.
		/// </summary>
		private void ButtonThreadProc()
		{
			// All 4096 samples are kept locally and decoded only after reading ends, so the table
			// is not touched during the capture.
			uint[] trace = new uint[4096];
			int i = 0;
			if (buttonRun.InvokeRequired)
			{
				buttonRun.Invoke((MethodInvoker)delegate
				{
					if (m_xProgressMessage != null)
					{
						m_xProgressMessage.Text = "Moving Data...";
						m_xProgressMessage.Invalidate();
					}
					if (m_xProgressBar != null)
					{
						m_xProgressBar.Minimum = 0;
						m_xProgressBar.Maximum = 4096;
						m_xProgressBar.Value = 0;
						m_xProgressBar.Visible = true;
						m_xProgressBar.Invalidate();
					}
				});
			}
			else
			{
				if (m_xProgressMessage != null)
				{
					m_xProgressMessage.Text = "Moving Data...";
					m_xProgressMessage.Invalidate();
				}
				if (m_xProgressBar != null)
				{
					m_xProgressBar.Minimum = 0;
					m_xProgressBar.Maximum = 4096;
					m_xProgressBar.Value = 0;
					m_xProgressBar.Visible = true;
					m_xProgressBar.Invalidate();
				}
			}
			// Register 1844 is read 4096 times and each result is kept in order. Under I2C only
			// the port is set here. The tile stays as last set: the saved tile after
			// PanelLTSSM_Load, or 0 after any EEPROM access.
			while (i < 4096)
			{
				if (m_xI2C != null)
				{
					m_xI2C.Port_Number = 0;
					trace[i] = m_xI2C.ReadReg(1844u);
				}
				else
				{
					trace[i] = m_xPCI.ReadCFG(1844);
				}
				i++;
				// One synchronous Invoke per sample, so a capture makes 4096 round trips to the UI
				// thread.
				if (buttonRun.InvokeRequired)
				{
					buttonRun.Invoke((MethodInvoker)delegate
					{
						if (m_xProgressBar != null)
						{
							m_xProgressBar.Value = i;
							m_xProgressBar.Invalidate();
						}
					});
				}
				else
				{
					if (m_xProgressBar != null)
					{
						m_xProgressBar.Value = i;
						m_xProgressBar.Invalidate();
					}
				}
			}
			if (buttonRun.InvokeRequired)
			{
				buttonRun.Invoke((MethodInvoker)delegate
				{
					if (m_xProgressMessage != null)
					{
						m_xProgressMessage.Text = "Done";
						m_xProgressMessage.Invalidate();
					}
					if (m_xProgressBar != null)
					{
						m_xProgressBar.Visible = false;
						m_xProgressBar.Invalidate();
					}
				});
			}
			else
			{
				if (m_xProgressMessage != null)
				{
					m_xProgressMessage.Text = "Done";
					m_xProgressMessage.Invalidate();
				}
				if (m_xProgressBar != null)
				{
					m_xProgressBar.Visible = false;
					m_xProgressBar.Invalidate();
				}
			}
			// Rows are added in sample order until the first unknown code; samples after it are
			// dropped even if they are known. If sample 0 is unknown, the table stays empty.
			if (dataGridViewItems.InvokeRequired)
			{
				dataGridViewItems.Invoke((MethodInvoker)delegate
				{
					m_nItemCount = 0;
					while (m_nItemCount < 4096 && InsertItemToTable(trace[m_nItemCount]))
					{
						m_nItemCount++;
					}
					dataGridViewItems.ClearSelection();
					dataGridViewItems.Refresh();
				});
			}
			else
			{
				m_nItemCount = 0;
				while (m_nItemCount < 4096 && InsertItemToTable(trace[m_nItemCount]))
				{
					m_nItemCount++;
				}
				dataGridViewItems.ClearSelection();
				dataGridViewItems.Refresh();
			}
			// Run and the trigger list were disabled by buttonRun_Click and come back only here,
			// at the end of the capture.
			if (buttonRun.InvokeRequired)
			{
				buttonRun.Invoke((MethodInvoker)delegate
				{
					buttonRun.Enabled = true;
					comboBoxTriggerSelect.Enabled = true;
				});
			}
			else
			{
				buttonRun.Enabled = true;
				comboBoxTriggerSelect.Enabled = true;
			}
		}

		/// <summary>
		/// Clears the table on the UI thread before the worker starts, so the new indexes starting
		/// at 0 do not collide with rows of the previous capture.
		/// </summary>
		private void buttonRun_Click(object sender, EventArgs e)
		{
			m_dtLtssm.Clear();
			buttonRun.Enabled = false;
			comboBoxTriggerSelect.Enabled = false;
			m_threadButton = new Thread(ButtonThreadProc);
			m_threadButton.Start();
		}

		/// <summary>
		/// Reads the partition, puts the 12-word settings block at its end, programs the full
		/// image, then reads it back to set rID and rCRC for the status message.
		/// </summary>
		private void ButtonSaveThreadProc()
		{
			// The trigger code is SelectedIndex + 1, read on the UI thread inside Invoke; with no
			// selection it is 0.
			int nTrigger = 0;
			if (buttonSave.InvokeRequired)
			{
				buttonSave.Invoke((MethodInvoker)delegate
				{
					if (m_xProgressMessage != null)
					{
						m_xProgressMessage.Text = "Saving";
						m_xProgressMessage.Invalidate();
					}
					buttonSave.Enabled = false;
					nTrigger = comboBoxTriggerSelect.SelectedIndex + 1;
				});
			}
			else
			{
				if (m_xProgressMessage != null)
				{
					m_xProgressMessage.Text = "Saving";
					m_xProgressMessage.Invalidate();
				}
				buttonSave.Enabled = false;
				nTrigger = comboBoxTriggerSelect.SelectedIndex + 1;
			}
			// Three cases follow: no partition, a partition already ending with the block, and a
			// partition without it.
			int[] partition = EepromReadPartition(0);
			if (partition == null)
			{
				// No 5398 header at offset 0: a fresh image of header 5398 and length 0 is built,
				// the block appended and the length raised to 24, the block's 12 words at 2 bytes
				// each. EepromReadPartition reads this back as 2 header words plus 12.
				partition = new int[2];
				partition[0] = 5398;
				partition[1] = 0;
				int[] contents = new int[partition.Length + 12];
				Array.Copy(partition, contents, partition.Length);
				contents[partition.Length] = ((nPortSelect & 0xF) | ((nTileSelect & 0xF) << 8));
				contents[partition.Length + 1] = 228;
				contents[partition.Length + 2] = 49155;
				contents[partition.Length + 3] = 36608;
				contents[partition.Length + 4] = ((nPortSelect & 0xF) | ((nTileSelect & 0xF) << 8));
				contents[partition.Length + 5] = 452;
				// Word 6 holds the trigger in bits 3:0 but only the low 3 bits of port and tile.
				// Example: tile 2, port 5, trigger 4 gives 4 + 1280 + 4096 = 5380, while words 0,
				// 4 and 8 are 5 + 512 = 517.
				contents[partition.Length + 6] = ((nTrigger & 0xF) | ((nPortSelect & 7) << 8) | ((nTileSelect & 7) << 11));
				contents[partition.Length + 7] = 0;
				contents[partition.Length + 8] = ((nPortSelect & 0xF) | ((nTileSelect & 0xF) << 8));
				contents[partition.Length + 9] = 460;
				contents[partition.Length + 10] = 1;
				contents[partition.Length + 11] = 0;
				contents[1] += 24;
				if (EepromWritePartition(0, contents))
				{
					// The read-back refreshes rID and rCRC for the status check below; if the
					// write fails they keep their earlier values.
					EepromReadPartition(0);
				}
			}
			else if (partition.Length >= 12 && partition[partition.Length - 3] == 460 && partition[partition.Length - 7] == 452 && partition[partition.Length - 11] == 228)
			{
				// The block is already there: its 12 words are overwritten in place and the length
				// word is left as is.
				int[] contents = new int[partition.Length];
				Array.Copy(partition, contents, partition.Length);
				contents[partition.Length - 12] = ((nPortSelect & 0xF) | ((nTileSelect & 0xF) << 8));
				contents[partition.Length - 11] = 228;
				contents[partition.Length - 10] = 49155;
				contents[partition.Length - 9] = 36608;
				contents[partition.Length - 8] = ((nPortSelect & 0xF) | ((nTileSelect & 0xF) << 8));
				contents[partition.Length - 7] = 452;
				contents[partition.Length - 6] = ((nTrigger & 0xF) | ((nPortSelect & 7) << 8) | ((nTileSelect & 7) << 11));
				contents[partition.Length - 5] = 0;
				contents[partition.Length - 4] = ((nPortSelect & 0xF) | ((nTileSelect & 0xF) << 8));
				contents[partition.Length - 3] = 460;
				contents[partition.Length - 2] = 1;
				contents[partition.Length - 1] = 0;
				if (EepromWritePartition(0, contents))
				{
					EepromReadPartition(0);
				}
			}
			else
			{
				// No block yet: the 12 words go after the existing data and the length grows by 24
				// bytes.
				int[] contents = new int[partition.Length + 12];
				Array.Copy(partition, contents, partition.Length);
				contents[partition.Length] = ((nPortSelect & 0xF) | ((nTileSelect & 0xF) << 8));
				contents[partition.Length + 1] = 228;
				contents[partition.Length + 2] = 49155;
				contents[partition.Length + 3] = 36608;
				contents[partition.Length + 4] = ((nPortSelect & 0xF) | ((nTileSelect & 0xF) << 8));
				contents[partition.Length + 5] = 452;
				contents[partition.Length + 6] = ((nTrigger & 0xF) | ((nPortSelect & 7) << 8) | ((nTileSelect & 7) << 11));
				contents[partition.Length + 7] = 0;
				contents[partition.Length + 8] = ((nPortSelect & 0xF) | ((nTileSelect & 0xF) << 8));
				contents[partition.Length + 9] = 460;
				contents[partition.Length + 10] = 1;
				contents[partition.Length + 11] = 0;
				contents[1] += 24;
				if (EepromWritePartition(0, contents))
				{
					EepromReadPartition(0);
				}
			}
			// The status compares the trailer read back with what the write produced: an ID other
			// than 5398 means no CRC was found, otherwise rCRC must equal wCRC.
			if (buttonSave.InvokeRequired)
			{
				buttonSave.Invoke((MethodInvoker)delegate
				{
					if (m_xProgressMessage != null)
					{
						if (rID != 5398)
						{
							m_xProgressMessage.Text = "Without CRC";
						}
						else if (rCRC != wCRC)
						{
							m_xProgressMessage.Text = "CRC Error !!!";
						}
						else
						{
							m_xProgressMessage.Text = "Done";
						}
						m_xProgressMessage.Invalidate();
					}
					buttonSave.Enabled = true;
				});
				return;
			}
			if (m_xProgressMessage != null)
			{
				if (rID != 5398)
				{
					m_xProgressMessage.Text = "Without CRC";
				}
				else if (rCRC != wCRC)
				{
					m_xProgressMessage.Text = "CRC Error !!!";
				}
				else
				{
					m_xProgressMessage.Text = "Done";
				}
				m_xProgressMessage.Invalidate();
			}
			buttonSave.Enabled = true;
		}

		/// <summary>
		/// Polls bit 0 of the control register (EEPROM_CTRL) every 2 ms, at most 400 times. A
		/// command that never finishes therefore fails after at least 0.8 s. Under I2C, the EEPROM
		/// registers are always reached at tile 0, port 0.
		/// </summary>
		private bool EepromWaitForStop()
		{
			int nPoll;
			for (nPoll = 0; nPoll < 400; nPoll++)
			{
				Thread.Sleep(2);
				if (m_nSelect == 0)
				{
					if ((m_xPCI.ReadCFG(EEPROM_CTRL) & EEPROM_Start) == 0)
					{
						break;
					}
					continue;
				}
				m_xI2C.Tile_Number = 0;
				m_xI2C.Port_Number = 0;
				if ((m_xI2C.ReadReg(EEPROM_CTRL) & EEPROM_Start) == 0)
				{
					break;
				}
			}
			// nPoll reaches 400 only if no poll saw bit 0 clear; a break leaves it lower.
			if (nPoll == 400)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Sends the status command (EEPROM_Status) and tests bits 0, 16 and 17 of the data
		/// register (mask EEPROM_Busy, 0x30001). Each round sleeps 100 ms, so 400
		/// rounds can block the worker for over 40 s before false is returned.
		/// </summary>
		private bool EepromCheckBusy()
		{
			int nRound = 0;
			int nStatus = 0;
			for (nRound = 0; nRound < 400; nRound++)
			{
				if (m_nSelect == 0)
				{
					// The status command is issued again each round, so every sample of the status
					// word is a new one.
					m_xPCI.WriteCFG(EEPROM_CTRL, EEPROM_Status | EEPROM_Over64K);
					m_xPCI.WriteCFG(EEPROM_CTRL, EEPROM_Status + EEPROM_Start | EEPROM_Over64K);
				}
				else
				{
					m_xI2C.Tile_Number = 0;
					m_xI2C.Port_Number = 0;
					m_xI2C.WriteReg(EEPROM_CTRL, EEPROM_Status | EEPROM_Over64K);
					m_xI2C.WriteReg(EEPROM_CTRL, EEPROM_Status + EEPROM_Start | EEPROM_Over64K);
				}
				if (!EepromWaitForStop())
				{
					return false;
				}
				Thread.Sleep(100);
				if (m_nSelect == 0)
				{
					nStatus = (int)m_xPCI.ReadCFG(EEPROM_ADDRESS_DATA);
				}
				else
				{
					m_xI2C.Tile_Number = 0;
					m_xI2C.Port_Number = 0;
					nStatus = (int)m_xI2C.ReadReg(EEPROM_ADDRESS_DATA);
				}
				if ((nStatus & EEPROM_Busy) == 0)
				{
					break;
				}
			}
			if (nRound == 400)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Write enable comes first, then the erase command (EEPROM_Erase). The erase
		/// only counts as done once the status poll reports idle.
		/// </summary>
		private bool EepromErase()
		{
			if (m_nSelect == 0)
			{
				m_xPCI.WriteCFG(EEPROM_CTRL, EEPROM_WriteEnable | EEPROM_Over64K);
				m_xPCI.WriteCFG(EEPROM_CTRL, EEPROM_WriteEnable + EEPROM_Start | EEPROM_Over64K);
			}
			else
			{
				m_xI2C.Tile_Number = 0;
				m_xI2C.Port_Number = 0;
				m_xI2C.WriteReg(EEPROM_CTRL, EEPROM_WriteEnable | EEPROM_Over64K);
				m_xI2C.WriteReg(EEPROM_CTRL, EEPROM_WriteEnable + EEPROM_Start | EEPROM_Over64K);
			}
			if (!EepromWaitForStop())
			{
				return false;
			}
			if (m_nSelect == 0)
			{
				m_xPCI.WriteCFG(EEPROM_CTRL, EEPROM_Erase | EEPROM_Over64K);
				m_xPCI.WriteCFG(EEPROM_CTRL, EEPROM_Erase + EEPROM_Start | EEPROM_Over64K);
			}
			else
			{
				m_xI2C.Tile_Number = 0;
				m_xI2C.Port_Number = 0;
				m_xI2C.WriteReg(EEPROM_CTRL, EEPROM_Erase | EEPROM_Over64K);
				m_xI2C.WriteReg(EEPROM_CTRL, EEPROM_Erase + EEPROM_Start | EEPROM_Over64K);
			}
			if (!EepromWaitForStop())
			{
				return false;
			}
			if (!EepromCheckBusy())
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns the 16-bit word at byte offset nOffset, taken from bits 31:16 of the
		/// address/data register after the read command completes. A timeout returns 0, the same
		/// value as a stored 0, so callers cannot tell them apart.
		/// </summary>
		private int EepromReadWord(int nOffset)
		{
			int nData = 0;
			if (m_nSelect == 0)
			{
				m_xPCI.WriteCFG(EEPROM_ADDRESS_DATA, (uint)nOffset);
				m_xPCI.WriteCFG(EEPROM_CTRL, EEPROM_Read | EEPROM_Over64K);
				m_xPCI.WriteCFG(EEPROM_CTRL, EEPROM_Read + EEPROM_Start | EEPROM_Over64K);
			}
			else
			{
				m_xI2C.Tile_Number = 0;
				m_xI2C.Port_Number = 0;
				m_xI2C.WriteReg(EEPROM_ADDRESS_DATA, (uint)nOffset);
				m_xI2C.WriteReg(EEPROM_CTRL, EEPROM_Read | EEPROM_Over64K);
				m_xI2C.WriteReg(EEPROM_CTRL, EEPROM_Read + EEPROM_Start | EEPROM_Over64K);
			}
			if (!EepromWaitForStop())
			{
				return 0;
			}
			if (m_nSelect == 0)
			{
				nData = (int)m_xPCI.ReadCFG(EEPROM_ADDRESS_DATA);
			}
			else
			{
				m_xI2C.Tile_Number = 0;
				m_xI2C.Port_Number = 0;
				nData = (int)m_xI2C.ReadReg(EEPROM_ADDRESS_DATA);
			}
			return (nData >> 16) & 0xFFFF;
		}

		/// <summary>
		/// Returns true once the word is written and the status poll reports idle; any timeout
		/// returns false at once.
		/// </summary>
		private bool EepromWriteWord(int nOffset, int nData)
		{
			if (m_nSelect == 0)
			{
				// Every command goes to the control register twice: first as is, then with bit 0
				// (EEPROM_Start) added. Because + binds tighter than |, the flag is ORed onto the
				// started command. EEPROM_WriteEnable is sent before every write.
				m_xPCI.WriteCFG(EEPROM_CTRL, EEPROM_WriteEnable | EEPROM_Over64K);
				m_xPCI.WriteCFG(EEPROM_CTRL, EEPROM_WriteEnable + EEPROM_Start | EEPROM_Over64K);
			}
			else
			{
				m_xI2C.Tile_Number = 0;
				m_xI2C.Port_Number = 0;
				m_xI2C.WriteReg(EEPROM_CTRL, EEPROM_WriteEnable | EEPROM_Over64K);
				m_xI2C.WriteReg(EEPROM_CTRL, EEPROM_WriteEnable + EEPROM_Start | EEPROM_Over64K);
			}
			if (!EepromWaitForStop())
			{
				return false;
			}
			// Data goes in bits 31:16 and the offset in bits 15:0. Example: offset 4, data 5398
			// gives 5398 × 65536 + 4 = 353,763,332. Data of 32768 or more makes the int negative,
			// but the uint cast keeps the same 32 bits.
			nData <<= 16;
			nData |= (nOffset & 0xFFFF);
			if (m_nSelect == 0)
			{
				m_xPCI.WriteCFG(EEPROM_ADDRESS_DATA, (uint)nData);
				m_xPCI.ReadCFG(EEPROM_ADDRESS_DATA);
				m_xPCI.WriteCFG(EEPROM_CTRL, EEPROM_Write | EEPROM_Over64K);
				m_xPCI.WriteCFG(EEPROM_CTRL, EEPROM_Write + EEPROM_Start | EEPROM_Over64K);
			}
			else
			{
				m_xI2C.Tile_Number = 0;
				m_xI2C.Port_Number = 0;
				m_xI2C.WriteReg(EEPROM_ADDRESS_DATA, (uint)nData);
				m_xI2C.ReadReg(EEPROM_ADDRESS_DATA);
				m_xI2C.WriteReg(EEPROM_CTRL, EEPROM_Write | EEPROM_Over64K);
				m_xI2C.WriteReg(EEPROM_CTRL, EEPROM_Write + EEPROM_Start | EEPROM_Over64K);
			}
			if (!EepromWaitForStop())
			{
				return false;
			}
			if (!EepromCheckBusy())
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Reads at byte offset nStart a 5398 header, a length word in bytes, then words until that
		/// many bytes are covered, followed by two trailer words stored in rID and rCRC. The array
		/// returned holds header, length and data words; null means the header did not match.
		/// </summary>
		private int[] EepromReadPartition(int nStart)
		{
			int nOffset = 0;
			m_lstContents.Clear();
			int nRemain = 0;
			int nWord0 = 0;
			int nWord4 = 0;
			// The probe reads with the flag set and clears it when words 0 and 4 read equal and
			// are not 65535. Word 2 is read but not used.
			EEPROM_Over64K = 2147483648u;
			nWord0 = EepromReadWord(0);
			EepromReadWord(2);
			nWord4 = EepromReadWord(4);
			if (nWord0 == nWord4 && nWord0 != 65535)
			{
				EEPROM_Over64K = 0u;
			}
			// The header read uses whichever flag state the probe just chose.
			int nWord = EepromReadWord(nStart + nOffset);
			if (nWord != 5398)
			{
				return null;
			}
			m_lstContents.Add(nWord);
			nOffset += 2;
			nWord = EepromReadWord(nStart + nOffset);
			m_lstContents.Add(nWord);
			nOffset += 2;
			nRemain = nWord;
			// The bar's maximum is the length in bytes, starting at the 4 bytes of header already
			// read.
			if (buttonSave.InvokeRequired)
			{
				buttonSave.Invoke((MethodInvoker)delegate
				{
					if (m_xProgressMessage != null)
					{
						m_xProgressMessage.Text = "Read";
						m_xProgressMessage.Invalidate();
					}
					if (m_xProgressBar != null)
					{
						m_xProgressBar.Minimum = 0;
						m_xProgressBar.Maximum = nWord;
						m_xProgressBar.Value = nOffset;
						m_xProgressBar.Visible = true;
						m_xProgressBar.Invalidate();
					}
				});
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
					m_xProgressBar.Maximum = nWord;
					m_xProgressBar.Value = nOffset;
					m_xProgressBar.Visible = true;
					m_xProgressBar.Invalidate();
				}
			}
			// The do-while reads at least one word, even for a length of 0. Example: length 24
			// reads 12 words at offsets 4 to 26, so the trailer is read at 28 and 30.
			do
			{
				lock (m_xLock)
				{
					nWord = EepromReadWord(nStart + nOffset);
					m_lstContents.Add(nWord);
					nOffset += 2;
					nRemain -= 2;
				}
				if (buttonSave.InvokeRequired)
				{
					buttonSave.Invoke((MethodInvoker)delegate
					{
						if (m_xProgressBar != null)
						{
							// The first pass leaves nOffset at 6, so the bar starts at 0 and
							// climbs 2 per word.
							m_xProgressBar.Value = nOffset - 6;
							m_xProgressBar.Invalidate();
						}
					});
					continue;
				}
				if (m_xProgressBar != null)
				{
					m_xProgressBar.Value = nOffset - 6;
					m_xProgressBar.Invalidate();
				}
			}
			while (nRemain > 0);
			rID = (ushort)EepromReadWord(nStart + nOffset);
			rCRC = (ushort)EepromReadWord(nStart + 2 + nOffset);
			if (buttonSave.InvokeRequired)
			{
				buttonSave.Invoke((MethodInvoker)delegate
				{
					if (m_xProgressMessage != null)
					{
						m_xProgressMessage.Text = "Read Done";
						m_xProgressMessage.Invalidate();
					}
					if (m_xProgressBar != null)
					{
						m_xProgressBar.Visible = false;
					}
				});
			}
			else
			{
				if (m_xProgressMessage != null)
				{
					m_xProgressMessage.Text = "Read Done";
					m_xProgressMessage.Invalidate();
				}
				if (m_xProgressBar != null)
				{
					m_xProgressBar.Visible = false;
				}
			}
			return m_lstContents.ToArray();
		}

		/// <summary>
		/// Programs contents word by word from byte offset nStart, then writes the 5398 trailer and
		/// the CRC after them. Test patterns at offsets 0, 2 and 4 first set the Over64K flag and
		/// decide whether an erase is needed; with nStart 0, as every call in this panel passes,
		/// the contents then overwrite those words.
		/// </summary>
		private bool EepromWritePartition(int nStart, int[] contents)
		{
			wCRC = 0;
			int nRetry = 0;
			bool fErased = false;
			int nWord2 = 0;
			int nWord0 = 0;
			// With the flag set, three different patterns are written, and the flag is cleared
			// when words 0 and 4 then read equal. The nWord2 read here is replaced below before
			// use.
			EEPROM_Over64K = 2147483648u;
			EepromWriteWord(0, 42330);
			EepromWriteWord(2, 23205);
			EepromWriteWord(4, 43605);
			nWord0 = EepromReadWord(0);
			nWord2 = EepromReadWord(2);
			int nWord4 = EepromReadWord(4);
			if (nWord0 == nWord4)
			{
				EEPROM_Over64K = 0u;
			}
			// Second pattern set; the erase below runs only when word 2 does not read back 42330.
			EepromWriteWord(0, 23205);
			EepromWriteWord(2, 42330);
			EepromWriteWord(4, 21930);
			nWord2 = EepromReadWord(2);
			if (nWord2 != 42330)
			{
				if (buttonSave.InvokeRequired)
				{
					buttonSave.Invoke((MethodInvoker)delegate
					{
						if (m_xProgressMessage != null)
						{
							m_xProgressMessage.Text = "Erase";
							m_xProgressMessage.Invalidate();
						}
					});
				}
				else
				{
					if (m_xProgressMessage != null)
					{
						m_xProgressMessage.Text = "Erase";
						m_xProgressMessage.Invalidate();
					}
				}
				// Erase is attempted at most three times; it fails only when all three failed.
				while (!(fErased = EepromErase()) && nRetry < 2)
				{
					nRetry++;
					if (buttonSave.InvokeRequired)
					{
						buttonSave.Invoke((MethodInvoker)delegate
						{
							if (m_xProgressMessage != null)
							{
								m_xProgressMessage.Text = "Erase, Retry = " + nRetry;
								m_xProgressMessage.Invalidate();
							}
						});
					}
					else
					{
						if (m_xProgressMessage != null)
						{
							m_xProgressMessage.Text = "Erase, Retry = " + nRetry;
							m_xProgressMessage.Invalidate();
						}
					}
				}
				if (!fErased)
				{
					// On false the caller skips the read-back and goes straight to the status
					// message.
					MessageBox.Show("Erase Fail");
					return false;
				}
			}
			if (buttonSave.InvokeRequired)
			{
				buttonSave.Invoke((MethodInvoker)delegate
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
				});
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
			// Words 0 and 1, header and length, are programmed but left out of the CRC. A failed
			// word returns false at once, before any trailer is written.
			for (int i = 0; i < contents.Length; i++)
			{
				ushort wData = (ushort)contents[i];
				if (!EepromWriteWord(nStart + i * 2, wData & 0xFFFF))
				{
					return false;
				}
				if (i > 1)
				{
					// Each byte, low then high, is XORed into the high byte of wCRC, then the
					// register shifts left once, XORing 0x1021 when bit 15 was set. Example from 0
					// with word 517: low byte 5 gives 1280, shifted to 2560; high byte 2 gives
					// 2048, shifted to 4096.
					wCRC = (ushort)(wCRC ^ ((wData & 0xFF) << 8));
					if ((wCRC & 0x8000) != 0)
					{
						wCRC = (ushort)((wCRC << 1) ^ 0x1021);
					}
					else
					{
						wCRC = (ushort)(wCRC << 1);
					}
					wCRC = (ushort)(wCRC ^ (((wData >> 8) & 0xFF) << 8));
					if ((wCRC & 0x8000) != 0)
					{
						wCRC = (ushort)((wCRC << 1) ^ 0x1021);
					}
					else
					{
						wCRC = (ushort)(wCRC << 1);
					}
				}
				if (buttonSave.InvokeRequired)
				{
					buttonSave.Invoke((MethodInvoker)delegate
					{
						if (m_xProgressBar != null)
						{
							m_xProgressBar.Value = i;
							m_xProgressBar.Invalidate();
						}
					});
					continue;
				}
				if (m_xProgressBar != null)
				{
					m_xProgressBar.Value = i;
					m_xProgressBar.Invalidate();
				}
			}
			// The trailer lands at nStart + 2 × contents.Length, where EepromReadPartition reads
			// rID when the length word is 2 × (contents.Length − 2), as the save worker sets it.
			ushort wTrailer = 5398;
			if (!EepromWriteWord(nStart + contents.Length * 2, wTrailer & 0xFFFF))
			{
				return false;
			}
			wTrailer = wCRC;
			if (!EepromWriteWord(nStart + 2 + contents.Length * 2, wTrailer & 0xFFFF))
			{
				return false;
			}
			if (buttonSave.InvokeRequired)
			{
				buttonSave.Invoke((MethodInvoker)delegate
				{
					if (m_xProgressMessage != null)
					{
						m_xProgressMessage.Text = "Done";
						m_xProgressMessage.Invalidate();
					}
					if (m_xProgressBar != null)
					{
						m_xProgressBar.Visible = false;
					}
				});
			}
			else
			{
				if (m_xProgressMessage != null)
				{
					m_xProgressMessage.Text = "Done";
					m_xProgressMessage.Invalidate();
				}
				if (m_xProgressBar != null)
				{
					m_xProgressBar.Visible = false;
				}
			}
			return true;
		}

		/// <summary>
		/// Any change of trigger enables Save.
		/// </summary>
		private void comboBoxTriggerSelect_SelectedIndexChanged(object sender, EventArgs e)
		{
			buttonSave.Enabled = true;
		}

		/// <summary>
		/// Writes the grid as comma-separated lines, a line of column titles then one line per row.
		/// The casts expect Int32 in column 0 and UInt32 in column 1, as CreateLtssmDataTable
		/// defines; another type would throw InvalidCastException.
		/// </summary>
		private void saveToolStripMenuItem_Click(object sender, EventArgs e)
		{
			saveFileDialog.Filter = "Txt File|*.txt";
			saveFileDialog.Title = "Save a result File";
			// ".\\" is taken relative to the process's current directory.
			saveFileDialog.InitialDirectory = ".\\";
			saveFileDialog.CheckPathExists = true;
			saveFileDialog.RestoreDirectory = true;
			if (saveFileDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			StreamWriter streamWriter = new StreamWriter(saveFileDialog.FileName);
			string strLine = "";
			for (int i = 0; i < m_dtLtssm.Columns.Count; i++)
			{
				if (dataGridViewItems.Columns[i].Visible)
				{
					strLine += dataGridViewItems.Columns[i].HeaderText;
					if (i < m_dtLtssm.Columns.Count - 1)
					{
						strLine += ",";
					}
				}
			}
			streamWriter.WriteLine(strLine);
			for (int j = 0; j < dataGridViewItems.RowCount; j++)
			{
				strLine = "";
				for (int i = 0; i < m_dtLtssm.Columns.Count; i++)
				{
					if (dataGridViewItems.Columns[i].Visible)
					{
						if (i == 0)
						{
							strLine += ((int)dataGridViewItems.Rows[j].Cells[i].Value).ToString();
						}
						else if (i == 1)
						{
							strLine += ((uint)dataGridViewItems.Rows[j].Cells[i].Value).ToString();
						}
						else if (i == 2 || i == 3)
						{
							strLine += dataGridViewItems.Rows[j].Cells[i].Value.ToString();
						}
						if (i < m_dtLtssm.Columns.Count - 1)
						{
							strLine += ",";
						}
					}
				}
				streamWriter.WriteLine(strLine);
			}
			streamWriter.Close();
		}

		/// <summary>
		/// A right-click on a cell makes it the current cell and opens the Save menu there; clicks
		/// on headers or empty space, or on an empty grid, show nothing.
		/// </summary>
		private void dataGridViewItems_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right && m_dtLtssm != null)
			{
				m_xHit = dataGridViewItems.HitTest(e.X, e.Y);
				if (dataGridViewItems.RowCount > 0 && m_xHit.Type == DataGridViewHitTestType.Cell)
				{
					dataGridViewItems.CurrentCell = dataGridViewItems[m_xHit.ColumnIndex, m_xHit.RowIndex];
					contextMenuStrip.Show(dataGridViewItems, e.X, e.Y);
				}
			}
		}

		/// <summary>
		/// Allows control keys and one hex digit: a key is dropped if it is not a hex digit, if the
		/// box already holds two or more characters, or if it holds one and nothing is selected.
		/// Example: with "3" typed, "7" is dropped, but after selecting "3" an "a" replaces it as
		/// "A".
		/// </summary>
		private void Tile_textBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!char.IsControl(e.KeyChar) && (!"0123456789abcdefABCDEF".Contains(e.KeyChar) || Tile_textBox.Text.Length > 1 || (Tile_textBox.Text.Length == 1 && Tile_textBox.SelectedText == "")))
			{
				e.Handled = true;
			}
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
			}
		}

		/// <summary>
		/// Empty text counts as 0; otherwise the text is parsed as hex into nTileSelect.
		/// </summary>
		private void Tile_textBox_TextChanged(object sender, EventArgs e)
		{
			string value = Tile_textBox.Text;
			if (Tile_textBox.Text == "")
			{
				nTileSelect = 0;
			}
			else
			{
				nTileSelect = byte.Parse(value, System.Globalization.NumberStyles.HexNumber);
			}
		}

		/// <summary>
		/// The worker disables Save itself through Invoke and enables it again when done.
		/// </summary>
		private void buttonSave_Click(object sender, EventArgs e)
		{
			m_threadButton = new Thread(ButtonSaveThreadProc);
			m_threadButton.Start();
		}

		/// <summary>
		/// Same rules as Tile_textBox_KeyPress, for the port digit.
		/// </summary>
		private void Port_textBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!char.IsControl(e.KeyChar) && (!"0123456789abcdefABCDEF".Contains(e.KeyChar) || Port_textBox.Text.Length > 1 || (Port_textBox.Text.Length == 1 && Port_textBox.SelectedText == "")))
			{
				e.Handled = true;
			}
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
			}
		}

		/// <summary>
		/// Same as Tile_textBox_TextChanged, for nPortSelect.
		/// </summary>
		private void Port_textBox_TextChanged(object sender, EventArgs e)
		{
			string value = Port_textBox.Text;
			if (Port_textBox.Text == "")
			{
				nPortSelect = 0;
			}
			else
			{
				nPortSelect = byte.Parse(value, System.Globalization.NumberStyles.HexNumber);
			}
		}

		/// <summary>
		/// Disposes the designer's component container, which holds the context menu, then the base
		/// control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out a read-only, full-row-select grid at the top, the Setting group with tile,
		/// port, trigger and Save below it, and the Run button to the right. The text box handlers
		/// are attached after their text is set to "0", so that initial text does not fire
		/// TextChanged.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			dataGridViewItems = new System.Windows.Forms.DataGridView();
			groupBox1 = new System.Windows.Forms.GroupBox();
			buttonSave = new System.Windows.Forms.Button();
			Tile_textBox = new System.Windows.Forms.TextBox();
			Port_textBox = new System.Windows.Forms.TextBox();
			label1 = new System.Windows.Forms.Label();
			label3 = new System.Windows.Forms.Label();
			comboBoxTriggerSelect = new System.Windows.Forms.ComboBox();
			label2 = new System.Windows.Forms.Label();
			buttonRun = new System.Windows.Forms.Button();
			contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(components);
			saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			((System.ComponentModel.ISupportInitialize)dataGridViewItems).BeginInit();
			groupBox1.SuspendLayout();
			contextMenuStrip.SuspendLayout();
			SuspendLayout();
			dataGridViewItems.AllowUserToAddRows = false;
			dataGridViewItems.AllowUserToDeleteRows = false;
			dataGridViewItems.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			dataGridViewItems.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridViewItems.Location = new System.Drawing.Point(3, 3);
			dataGridViewItems.MultiSelect = false;
			dataGridViewItems.Name = "dataGridViewItems";
			dataGridViewItems.ReadOnly = true;
			dataGridViewItems.RowHeadersVisible = false;
			dataGridViewItems.RowTemplate.Height = 24;
			dataGridViewItems.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			dataGridViewItems.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			dataGridViewItems.Size = new System.Drawing.Size(846, 349);
			dataGridViewItems.TabIndex = 2;
			dataGridViewItems.MouseDown += new System.Windows.Forms.MouseEventHandler(dataGridViewItems_MouseDown);
			groupBox1.Controls.Add(buttonSave);
			groupBox1.Controls.Add(Tile_textBox);
			groupBox1.Controls.Add(Port_textBox);
			groupBox1.Controls.Add(label1);
			groupBox1.Controls.Add(label3);
			groupBox1.Controls.Add(comboBoxTriggerSelect);
			groupBox1.Controls.Add(label2);
			groupBox1.Location = new System.Drawing.Point(14, 358);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(451, 40);
			groupBox1.TabIndex = 3;
			groupBox1.TabStop = false;
			groupBox1.Text = "Setting";
			buttonSave.Location = new System.Drawing.Point(375, 13);
			buttonSave.Name = "buttonSave";
			buttonSave.Size = new System.Drawing.Size(69, 23);
			buttonSave.TabIndex = 20;
			buttonSave.Text = "Save";
			buttonSave.UseVisualStyleBackColor = true;
			buttonSave.Click += new System.EventHandler(buttonSave_Click);
			Tile_textBox.Location = new System.Drawing.Point(69, 13);
			Tile_textBox.Name = "Tile_textBox";
			Tile_textBox.Size = new System.Drawing.Size(12, 20);
			Tile_textBox.TabIndex = 18;
			Tile_textBox.Text = "0";
			Tile_textBox.TextChanged += new System.EventHandler(Tile_textBox_TextChanged);
			Tile_textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Tile_textBox_KeyPress);
			Port_textBox.Location = new System.Drawing.Point(152, 13);
			Port_textBox.Name = "Port_textBox";
			Port_textBox.Size = new System.Drawing.Size(12, 20);
			Port_textBox.TabIndex = 17;
			Port_textBox.Text = "0";
			Port_textBox.TextChanged += new System.EventHandler(Port_textBox_TextChanged);
			Port_textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Port_textBox_KeyPress);
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(6, 16);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(57, 13);
			label1.TabIndex = 16;
			label1.Text = "Tile Select";
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(87, 16);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(59, 13);
			label3.TabIndex = 15;
			label3.Text = "Port Select";
			comboBoxTriggerSelect.FormattingEnabled = true;
			comboBoxTriggerSelect.Location = new System.Drawing.Point(249, 13);
			comboBoxTriggerSelect.Name = "comboBoxTriggerSelect";
			comboBoxTriggerSelect.Size = new System.Drawing.Size(111, 21);
			comboBoxTriggerSelect.TabIndex = 3;
			comboBoxTriggerSelect.SelectedIndexChanged += new System.EventHandler(comboBoxTriggerSelect_SelectedIndexChanged);
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(170, 16);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(73, 13);
			label2.TabIndex = 2;
			label2.Text = "Trigger Select";
			buttonRun.Location = new System.Drawing.Point(641, 368);
			buttonRun.Name = "buttonRun";
			buttonRun.Size = new System.Drawing.Size(94, 25);
			buttonRun.TabIndex = 5;
			buttonRun.Text = "LTSSM Read";
			buttonRun.UseVisualStyleBackColor = true;
			buttonRun.Click += new System.EventHandler(buttonRun_Click);
			contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[1] { saveToolStripMenuItem });
			contextMenuStrip.Name = "contextMenuStrip";
			contextMenuStrip.Size = new System.Drawing.Size(99, 26);
			saveToolStripMenuItem.Name = "saveToolStripMenuItem";
			saveToolStripMenuItem.Size = new System.Drawing.Size(98, 22);
			saveToolStripMenuItem.Text = "Save";
			saveToolStripMenuItem.Click += new System.EventHandler(saveToolStripMenuItem_Click);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(buttonRun);
			Controls.Add(groupBox1);
			Controls.Add(dataGridViewItems);
			base.Name = "PanelLTSSM";
			base.Size = new System.Drawing.Size(852, 415);
			((System.ComponentModel.ISupportInitialize)dataGridViewItems).EndInit();
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			contextMenuStrip.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
