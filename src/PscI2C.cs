/*
 * Finds a device on a serial port by probing every port name the system lists at 115200 baud with
 * a fixed handshake, keeps the first port that completes it open, and then drives the device with
 * short ASCII commands ending in CR LF. Each command is sent through SendData, followed by a fixed
 * sleep and a read of the reply, and register replies are parsed from the hex digits after "++".
 * ScanPort fills a list of port numbers from two register reads, one after selecting with p0 and
 * one after p20. Port and Port_Number then pick an entry from that list and send a p command.
 * Port_Type, ReadCFG, WriteCFG, ReadPhy, WritePhy and Phy use the same send, sleep and read
 * pattern, and while the stored address is "00", SendData and RecvData do nothing.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq.Expressions;

namespace PCIBuddy
{
    /// <summary>
    /// One instance owns one SerialPort for its whole life: the constructor leaves it open on the
    /// port it settles on, and Close releases it. Each member that talks to the device blocks the
    /// calling thread, first for its fixed sleep and then in SerialPort.Read, which waits up to
    /// ReadTimeout for at least one byte and throws TimeoutException if none arrives.
    /// </summary>
    class PscI2C
    {
        /// <summary>
        /// Sixteen is both the offset added to every port number from the second pass of ScanPort
        /// and the threshold at which Port and Port_Number re-encode a stored number before sending
        /// it. The two ranges stay apart: first-pass numbers are 0 to 7, second-pass numbers 16 to
        /// 23.
        /// </summary>
        const int MAX_NUM_OF_PORT = 16;
        /// <summary>
        /// Set by the constructor while probing and reset before the next port is tried; the Exist
        /// getter overwrites it with the result of its own name lookup.
        /// </summary>
        private bool m_fFound = false;
        /// <summary>
        /// Name of the port that completed the handshake; it is the only value Exist compares
        /// against.
        /// </summary>
        private string m_strPortName = "";
        /// <summary>
        /// Two characters taken from the Z reply, or the value given to the Address setter. The
        /// value "00" turns SendData and RecvData into no-ops, and the Address setter stores it
        /// whenever a change is refused or not confirmed.
        /// </summary>
        private string m_strAddr = "";
        /// <summary>
        /// An index into m_lstPort, not a port number; -1 marks a rejected selection, and every
        /// member that indexes the list checks the range first.
        /// </summary>
        private int m_nPort = 0;
        /// <summary>
        /// Created once and reused for every port probed; the same instance carries all later
        /// traffic.
        /// </summary>
        private SerialPort m_SerialPort = null;
        /// <summary>
        /// Port numbers in the order ScanPort adds them: first-pass entries, then second-pass
        /// entries shifted by MAX_NUM_OF_PORT. It is cleared at the start of each scan, so an index
        /// held in m_nPort can point at a different number, or past the end, after a rescan.
        /// </summary>
        List<int> m_lstPort = new List<int>();
        /// <summary>
        /// Written only by the Port and Port_Number setters and by ReadCFG and ReadPhy, and so also
        /// by ScanPort through ReadCFG; writes and Phy leave it as it was.
        /// </summary>
        private int m_nError = 0;

        /// <summary>
        /// Tries each name in turn and stops at the first port that passes four steps: it sends
        /// something unprompted within 500 ms of opening, answers "L" with "++" at index 3, answers
        /// "Z" with a reply starting "++", and then answers "m1". A port that passes keeps its
        /// name, address and open connection, because the break skips the reset at the bottom of
        /// the loop. Any other port is closed and the next is tried. A port that stays silent after
        /// a command holds the constructor for up to the 60 s read timeout.
        /// </summary>
        public PscI2C()
        {
            // One 8 KB buffer serves every read in the probe. GetString below decodes the whole
            // buffer, so each string has 8192 characters and the Substring calls at fixed
            // positions cannot run past its end.
            byte[] buffer = new byte[8192];
            m_SerialPort = new SerialPort();

            // The list is taken once, so a port that appears later is never probed by this
            // instance.
            string[] sPortList = SerialPort.GetPortNames();

            for (int nIndex = 0; nIndex < sPortList.Length; nIndex++)
            {
                try
                {
                    // PortName cannot be changed on an open SerialPort, so any port still open is
                    // closed before the settings for the next name are applied.
                    if (m_SerialPort.IsOpen)
                    {
                        m_SerialPort.Close();
                    }

                    // 115200 baud, 8 data bits and one stop bit, with parity left at the
                    // SerialPort default. Both timeouts are 60 s, which bounds every blocking Read
                    // and Write made later through this port.
                    m_SerialPort.PortName = sPortList[nIndex];
                    m_SerialPort.BaudRate = 115200;
                    m_SerialPort.DataBits = 8;
                    m_SerialPort.StopBits = StopBits.One;
                    m_SerialPort.ReadTimeout = 60000;
                    m_SerialPort.WriteTimeout = 60000;
                    m_SerialPort.Open();

                    // Only bytes that arrive within this half second count in the check below, so
                    // a device that is slower to speak is skipped.
                    Thread.Sleep(500);

                    // Drains everything pending; the content is ignored, and any byte at all marks
                    // the port as a candidate and records its name.
                    while (m_SerialPort.BytesToRead > 0)
                    {
                        int nRxByte = m_SerialPort.Read(buffer, 0, buffer.Length);
                        m_fFound = true;
                        m_strPortName = sPortList[nIndex];
                    }

                    // The flag only says that the port spoke first; the commands below decide
                    // whether it is kept.
                    if(m_fFound)
                    {
                        // L, CR and LF go out as three writes 10 ms apart, then 100 ms pass before
                        // the reply is read. Unless the reply holds "++" at indexes 3 and 4, the
                        // probe of this port ends without an exception.
                        SendData(Encoding.ASCII.GetBytes("L"));
                        Thread.Sleep(10);
                        SendData(Encoding.ASCII.GetBytes("\r"));
                        Thread.Sleep(10);
                        SendData(Encoding.ASCII.GetBytes("\n"));
                        Thread.Sleep(100);

                        // This Read blocks for up to the 60 s timeout, so a port that spoke once
                        // but never answers "L" is left only through the TimeoutException and the
                        // catch below.
                        int nRxByte = m_SerialPort.Read(buffer, 0, buffer.Length);
                        if (nRxByte > 0)
                        {
                            string _strAddrList = Encoding.ASCII.GetString(buffer);
                            if(_strAddrList.Substring(3, 2) == "++")
                            {
                                // The second command goes out as one write, and its reply must
                                // start with "++". The two characters after it become the address,
                                // so a reply "++3A" followed by more text stores "3A".
                                SendData(Encoding.ASCII.GetBytes("Z\r\n"));
                                Thread.Sleep(200);
                                nRxByte = m_SerialPort.Read(buffer, 0, buffer.Length);
                                if (nRxByte > 0)
                                {
                                    string sAddr = Encoding.ASCII.GetString(buffer);
                                    if (sAddr.Substring(0, 2) == "++")
                                    {
                                        m_strAddr = sAddr.Substring(2, 2);
                                        // The m1 reply is not inspected: any byte starts ScanPort,
                                        // and the break follows whether or not ScanPort added
                                        // ports. A timeout on this read throws into the catch
                                        // instead, which clears the address, and the port is then
                                        // closed like any other failed one.
                                        SendData(Encoding.ASCII.GetBytes("m1\r\n"));
                                        Thread.Sleep(200);
                                        nRxByte = m_SerialPort.Read(buffer, 0, buffer.Length);
                                        if (nRxByte > 0)
                                        {
                                            ScanPort();
                                        }

                                        // Leaving the loop here, instead of falling through, is
                                        // what keeps this port open and its name and found flag
                                        // set. The reset after the try only runs for ports that
                                        // did not get this far.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A port that is busy or stops answering leaves no address behind.
                    m_strAddr = "";
                }

                // Ports that did not give a full handshake are forgotten and closed before the
                // next name is tried.
                m_fFound = false;
                m_strPortName = "";
                if (m_SerialPort.IsOpen)
                {
                    m_SerialPort.Close();
                }
            }
        }

        /// <summary>
        /// Reports whether the name of the port chosen by the constructor is still listed by the
        /// system. It only compares names: it does not check that the port is open or that the
        /// device answers, and it rewrites m_fFound as a side effect.
        /// </summary>
        public bool Exist
        {
            get
            {
                // Cleared first, so a true left by the constructor does not survive a lookup that
                // finds no match.
                m_fFound = false;

                string[] sPortList = SerialPort.GetPortNames();

                for (int nIndex = 0; nIndex < sPortList.Length; nIndex++)
                {
                    if (sPortList[nIndex] == m_strPortName)
                    {
                        m_fFound = true;
                        break;
                    }
                }

                return m_fFound;
            }
        }

        /// <summary>
        /// The getter returns whatever is stored, including "00" after a refused or unconfirmed
        /// change.
        /// </summary>
        public string Address
        {
            get { return m_strAddr; }
            // A change is sent only while the port is open and the new value is not "00";
            // otherwise the address becomes "00". When the reply contains the new address,
            // ScanPort rebuilds the port list; a reply without it also sets "00". If nothing
            // arrives within the read timeout, SerialPort.Read throws out of this setter with the
            // new address already stored.
            set
            {
                if (m_SerialPort.IsOpen && value != "00")
                {
                    // Stored before sending because SendData checks the stored address: a current
                    // address of "00" would otherwise block the very command that changes it.
                    m_strAddr = value;

                    byte[] buffer = new byte[8192];
                    // For address "3A" the command is "A 3A" followed by CR LF.
                    SendData(Encoding.ASCII.GetBytes("A " + m_strAddr + "\r\n"));
                    Thread.Sleep(200);

                    string sRes;
                    int nRxByte = m_SerialPort.Read(buffer, 0, buffer.Length);
                    if (nRxByte > 0)
                    {
                        sRes = Encoding.ASCII.GetString(buffer);
                        // The match is a substring search over the whole 8 KB buffer, so the
                        // address counts as confirmed wherever it appears in the decoded text.
                        if (sRes.IndexOf(m_strAddr) != -1)
                        {
                            // m_nPort is not reset by the rescan and may afterwards point at a
                            // different entry or past the end of the new list.
                            ScanPort();
                        }
                        else
                        {
                            // From here on, SendData and RecvData do nothing until a later call to
                            // this setter is confirmed.
                            m_strAddr = "00";
                        }
                    }
                }
                else
                {
                    m_strAddr = "00";
                }
            }
        }

        /// <summary>
        /// Selects on the device the entry at this index of the scanned list. The index is stored
        /// before it is checked; an index outside the list, or a closed port, turns it into -1 and
        /// nothing is sent. Error changes only when a reply arrives.
        /// </summary>
        public int Port
        {
            get { return m_nPort; }
            set
            {
                m_nPort = value;

                if (0 <= m_nPort && m_nPort < m_lstPort.Count && m_SerialPort != null && m_SerialPort.IsOpen)
                {
                    // Numbers from the first pass, 0 to 7, go out unchanged, so 6 is sent as "p6".
                    // Numbers from the second pass are rebuilt as 0x20 plus their low four bits,
                    // so 23 becomes 0x27 and is sent as "p27", in the same range as the p20 that
                    // ScanPort used for them.
                    int nPort = m_lstPort[m_nPort];
                    if ( !( nPort < MAX_NUM_OF_PORT))
                    {
                        nPort = 0x20 | (nPort & 0xF);
                    }
                    
                    SendData(Encoding.ASCII.GetBytes("p" + nPort.ToString("X") + "\r\n"));
                    // Only 10 ms pass before the read, which returns whatever has arrived by then,
                    // and the search for "selected" looks only at that text.
                    Thread.Sleep(10);

                    byte[] buffer = new byte[8192];

                    int nRxByte = m_SerialPort.Read(buffer, 0, buffer.Length);
                    if (nRxByte > 0)
                    {
                        string sRes = Encoding.ASCII.GetString(buffer);
                        if (sRes.IndexOf("selected") != -1)
                        {
                            // Error records the outcome of the last port selection or register
                            // read: here 0 when the reply contains "selected", -1 otherwise. If
                            // nothing is received, it keeps its earlier value.
                            m_nError = 0;
                        }
                        else
                        {
                            m_nError = -1;
                        }
                    }
                }
                else
                {
                    // A rejected index is not kept, so the Port and Port_Number getters then
                    // return -1 and Port_Type returns -1.
                    m_nPort = -1;
                }
            }
        }

        /// <summary>
        /// Works with port numbers instead of indexes. The getter maps m_nPort through the list and
        /// returns -1 when it is out of range, and the setter looks up the first index that holds
        /// the given number.
        /// </summary>
        public int Port_Number
        {
            get
            {
                if(0 <= m_nPort && m_nPort < m_lstPort.Count)
                {
                    return m_lstPort[m_nPort];
                }

                return -1;
            }
            set
            {
                int nIndex;

                // Only the first match is taken. Each pass adds distinct numbers, and the two
                // passes use separate ranges, so a value such as 18 can only have come from the
                // second pass.
                for(nIndex = 0; nIndex < m_lstPort.Count; nIndex++)
                {
                    if(m_lstPort[nIndex] == value)
                    {
                        m_nPort = nIndex;
                        break;
                    }
                }

                // If the loop ran to the end without a match, the value is not in the scanned list,
                // or if the serial port is closed, nothing is sent to the adapter.
                if(nIndex == m_lstPort.Count || !m_SerialPort.IsOpen)
                    m_nPort = -1;
                else
                {
                    // Sent in the same form as the Port setter sends it: hex, with numbers of the
                    // second scan re-encoded as 0x2N, so stored value 18 is sent as "p22".
                    int nPort = m_lstPort[m_nPort];
                    if ( !( nPort < MAX_NUM_OF_PORT))
                        nPort = 0x20 | (nPort & 0xF);
                    SendData(Encoding.ASCII.GetBytes("p" + nPort.ToString("X") + "\r\n"));
                    Thread.Sleep(10);

                    byte[] buffer = new byte[8192];

                    int nRxByte = m_SerialPort.Read(buffer, 0, buffer.Length);
                    if (nRxByte > 0)
                    {
                        string sRes = Encoding.ASCII.GetString(buffer);
                        if (sRes.IndexOf("selected") != -1)
                        {
                            m_nError = 0;
                        }
                        else
                        {
                            m_nError = -1;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Size of the list from the most recent ScanPort; it is zero before any scan and when
        /// neither pass added anything.
        /// </summary>
        public int Port_Count
        {
            get
            {
                return m_lstPort.Count;
            }
        }

        /// <summary>
        /// Sends "r68" and parses the reply at fixed positions, unlike ReadCFG. The reply needs
        /// "++" at the start and the CR exactly at index 10, which means eight characters between
        /// them. It returns 1 or 0 for a reply of that shape, and -1 when no entry is selected, the
        /// port is closed or the reply has any other shape.
        /// </summary>
        public int Port_Type
        {
            get
            {
                byte[] buffer = new byte[128];

                if (0 <= m_nPort && m_nPort < m_lstPort.Count && m_SerialPort.IsOpen)
                {
                    SendData(Encoding.ASCII.GetBytes("r68\r\n"));
                    Thread.Sleep(100);

                    Array.Clear(buffer, 0, buffer.Length);
                    int nRxByte = m_SerialPort.Read(buffer, 0, buffer.Length);
                    if (nRxByte > 0)
                    {
                        string sRes = Encoding.ASCII.GetString(buffer);
                        Debug.WriteLine(sRes);

                        // A reply read only in part has no CR after the eight digits.
                        if (sRes.Substring(0, 2) == "++" && sRes.IndexOf('\r') == 10)
                        {
                            // The eight characters after "++" parse as a hexadecimal 32-bit word.
                            // Bits 23..20 are then isolated; for a reply of "++00500000",
                            // (0x00500000 >> 20) & 0xF is 5, which is reported as PCIe.
                            UInt32 nData = Convert.ToUInt32(sRes.Substring(2, 8), 16);
                            nData = (nData >> 20) & 0xf;
                            // Every other value of those four bits, including 0, is reported as 0.
                            if (nData == 5)
                                return 1;   // PCIE
                            else
                                return 0;   // PCI
                        }
                    }
                }

                return -1;
            }
        }


        /// <summary>
        /// 0 means the last selection or register read succeeded and -1 that it did not; before any
        /// such call it holds 0.
        /// </summary>
        public int Error
        {
            get
            {
                return m_nError;
            }
        }

        /// <summary>
        /// Last value given to Phy; the getter returns it without asking the device.
        /// </summary>
        private int m_nPhy = 0;

        public int Phy
        {
            get
            {
                return m_nPhy;
            }
            // Sends "F" and the value in hexadecimal, so 10 goes out as "F A", then reads one
            // reply through RecvData and discards it. Error is not changed, and the value is
            // stored even when SendData sends nothing because the address is "00".
            set
            {
                m_nPhy = value;
                SendData(Encoding.ASCII.GetBytes("F " + m_nPhy.ToString("X") + "\r\n"));
                Thread.Sleep(5);
                byte[] buffer = null;
                int nRxByte = RecvData(out buffer);

            }
        }

        /// <summary>
        /// Rebuilds m_lstPort in two passes that follow the same steps: select with a p command
        /// (p0, then p20), check that the reply contains "Port", send "r348", and map its reply to
        /// a set of port numbers. A pass whose replies do not match adds nothing, but the other
        /// pass still runs. Any exception, such as a read timeout or a reply that is not hex, ends
        /// the scan with whatever was added so far and is swallowed by the catch.
        /// </summary>
        private void ScanPort()
        {
            byte[] buffer = new byte[8192];
            string sRes;
            int nRxByte;
            UInt32 nData = 0;

            try
            {
                // Cleared first, so a scan that fails early leaves an empty or partial list and
                // not the previous one.
                m_lstPort.Clear();

                SendData(Encoding.ASCII.GetBytes("p0\r\n"));
                Thread.Sleep(100);

                nRxByte = m_SerialPort.Read(buffer, 0, buffer.Length);
                if (nRxByte > 0)
                {
                    sRes = Encoding.ASCII.GetString(buffer);
                    if (sRes.IndexOf("Port") != -1)
                    {
                        SendData(Encoding.ASCII.GetBytes("r348\r\n"));
                        Thread.Sleep(100);

                        // Clearing matters here because GetString decodes all 8192 bytes: without
                        // it, any text from the p0 reply that extends past the new reply would
                        // still be in the string.
                        Array.Clear(buffer, 0, buffer.Length);
                        nRxByte = m_SerialPort.Read(buffer, 0, buffer.Length);
                        if (nRxByte > 0)
                        {
                            sRes = Encoding.ASCII.GetString(buffer);
                            Debug.WriteLine(sRes);

                            // The value is always taken from the eight characters at positions 2
                            // to 9. A character there that is not a hex digit throws
                            // FormatException, which ends the scan in the catch.
                            if (sRes.Substring(0, 2) == "++")
                            {
                                // The eight characters after "++" are read as hex again. Only
                                // bits 8..6 (mask 0x1C0) are kept, which gives one of eight values
                                // in steps of 0x40.
                                nData = Convert.ToUInt32(sRes.Substring(2, 8), 16);
                                nData &= 0x1C0;

                                // Six of the eight masked values have a case; 0x180 and 0x1C0 add
                                // no ports. The fixed cases give 0x040 two ports (0 and 4), 0x080
                                // three, 0x100 five and 0x140 all eight. Cases 0x000 and 0x0C0
                                // read one more register to choose their set.
                                switch (nData)
                                {
                                    case 0x000:
                                        // ReadCFG sends "r 55C" and also overwrites Error. Both
                                        // low bits must be set for the inner switch to apply, and
                                        // a failed ReadCFG returns 0, which adds port 0 alone.
                                        // Bits 7..4 then pick the set: for 0x23, (0x23 & 3) is 3
                                        // and (0x23 & 0xF0) >> 4 is 2, giving ports 0, 4 and 6.
                                        // Field values other than 1 to 3 add port 0 alone.
                                        nData = ReadCFG(0x55C);
                                        if((nData & 0x03) == 0x03)
                                        {
                                            switch((nData & 0xF0) >> 4)
                                            {
                                                case 0x01:
                                                    m_lstPort.Add(0x00);
                                                    m_lstPort.Add(0x04);
                                                    break;
                                                case 0x02:
                                                    m_lstPort.Add(0x00);
                                                    m_lstPort.Add(0x04);
                                                    m_lstPort.Add(0x06);
                                                    break;
                                                case 0x03:
                                                    m_lstPort.Add(0x00);
                                                    m_lstPort.Add(0x02);
                                                    m_lstPort.Add(0x04);
                                                    m_lstPort.Add(0x06);
                                                    break;
                                                default:
                                                    m_lstPort.Add(0x00);
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            m_lstPort.Add(0x00);
                                        }
                                        break;
                                    case 0x040:
                                        m_lstPort.Add(0x00);
                                        m_lstPort.Add(0x04);
                                        break;
                                    case 0x080:
                                        m_lstPort.Add(0x00);
                                        m_lstPort.Add(0x04);
                                        m_lstPort.Add(0x06);
                                        break;
                                    case 0x0C0:
                                        // Same gate as case 0x000, but the set comes from bits
                                        // 11..8. For 0x2F3 the low bits are 3 and (0x2F3 & 0xF00)
                                        // >> 8 is 2, giving ports 0, 2, 4, 5 and 6. Each field
                                        // value from 1 to 15 has its own set, and each set holds
                                        // 0, 2, 4 and 6 plus one to four of 1, 3, 5 and 7, with 15
                                        // giving all eight. A field of 0, or a failed gate, gives
                                        // 0, 2, 4 and 6.
                                        nData = ReadCFG(0x55C);
                                        if ((nData & 0x03) == 0x03)
                                        {
                                            switch ((nData & 0xF00) >> 8)
                                            {
                                                case 0x01:
                                                    m_lstPort.Add(0x00);
                                                    m_lstPort.Add(0x02);
                                                    m_lstPort.Add(0x04);
                                                    m_lstPort.Add(0x06);
                                                    m_lstPort.Add(0x07);
                                                    break;
                                                case 0x02:
                                                    m_lstPort.Add(0x00);
                                                    m_lstPort.Add(0x02);
                                                    m_lstPort.Add(0x04);
                                                    m_lstPort.Add(0x05);
                                                    m_lstPort.Add(0x06);
                                                    break;
                                                case 0x03:
                                                    m_lstPort.Add(0x00);
                                                    m_lstPort.Add(0x02);
                                                    m_lstPort.Add(0x03);
                                                    m_lstPort.Add(0x04);
                                                    m_lstPort.Add(0x06);
                                                    break;
                                                case 0x04:
                                                    m_lstPort.Add(0x00);
                                                    m_lstPort.Add(0x01);
                                                    m_lstPort.Add(0x02);
                                                    m_lstPort.Add(0x04);
                                                    m_lstPort.Add(0x06);
                                                    break;
                                                case 0x05:
                                                    m_lstPort.Add(0x00);
                                                    m_lstPort.Add(0x02);
                                                    m_lstPort.Add(0x04);
                                                    m_lstPort.Add(0x05);
                                                    m_lstPort.Add(0x06);
                                                    m_lstPort.Add(0x07);
                                                    break;
                                                case 0x06:
                                                    m_lstPort.Add(0x00);
                                                    m_lstPort.Add(0x02);
                                                    m_lstPort.Add(0x03);
                                                    m_lstPort.Add(0x04);
                                                    m_lstPort.Add(0x06);
                                                    m_lstPort.Add(0x07);
                                                    break;
                                                case 0x07:
                                                    m_lstPort.Add(0x00);
                                                    m_lstPort.Add(0x01);
                                                    m_lstPort.Add(0x02);
                                                    m_lstPort.Add(0x04);
                                                    m_lstPort.Add(0x06);
                                                    m_lstPort.Add(0x07);
                                                    break;
                                                case 0x08:
                                                    m_lstPort.Add(0x00);
                                                    m_lstPort.Add(0x02);
                                                    m_lstPort.Add(0x03);
                                                    m_lstPort.Add(0x04);
                                                    m_lstPort.Add(0x05);
                                                    m_lstPort.Add(0x06);
                                                    break;
                                                case 0x09:
                                                    m_lstPort.Add(0x00);
                                                    m_lstPort.Add(0x01);
                                                    m_lstPort.Add(0x02);
                                                    m_lstPort.Add(0x04);
                                                    m_lstPort.Add(0x05);
                                                    m_lstPort.Add(0x06);
                                                    break;
                                                case 0x0A:
                                                    m_lstPort.Add(0x00);
                                                    m_lstPort.Add(0x01);
                                                    m_lstPort.Add(0x02);
                                                    m_lstPort.Add(0x03);
                                                    m_lstPort.Add(0x04);
                                                    m_lstPort.Add(0x06);
                                                    break;
                                                case 0x0B:
                                                    m_lstPort.Add(0x00);
                                                    m_lstPort.Add(0x02);
                                                    m_lstPort.Add(0x03);
                                                    m_lstPort.Add(0x04);
                                                    m_lstPort.Add(0x05);
                                                    m_lstPort.Add(0x06);
                                                    m_lstPort.Add(0x07);
                                                    break;
                                                case 0x0C:
                                                    m_lstPort.Add(0x00);
                                                    m_lstPort.Add(0x01);
                                                    m_lstPort.Add(0x02);
                                                    m_lstPort.Add(0x04);
                                                    m_lstPort.Add(0x05);
                                                    m_lstPort.Add(0x06);
                                                    m_lstPort.Add(0x07);
                                                    break;
                                                case 0x0D:
                                                    m_lstPort.Add(0x00);
                                                    m_lstPort.Add(0x01);
                                                    m_lstPort.Add(0x02);
                                                    m_lstPort.Add(0x03);
                                                    m_lstPort.Add(0x04);
                                                    m_lstPort.Add(0x06);
                                                    m_lstPort.Add(0x07);
                                                    break;
                                                case 0x0E:
                                                    m_lstPort.Add(0x00);
                                                    m_lstPort.Add(0x01);
                                                    m_lstPort.Add(0x02);
                                                    m_lstPort.Add(0x03);
                                                    m_lstPort.Add(0x04);
                                                    m_lstPort.Add(0x05);
                                                    m_lstPort.Add(0x06);
                                                    break;
                                                case 0x0F:
                                                    m_lstPort.Add(0x00);
                                                    m_lstPort.Add(0x01);
                                                    m_lstPort.Add(0x02);
                                                    m_lstPort.Add(0x03);
                                                    m_lstPort.Add(0x04);
                                                    m_lstPort.Add(0x05);
                                                    m_lstPort.Add(0x06);
                                                    m_lstPort.Add(0x07);
                                                    break;
                                                default:
                                                    m_lstPort.Add(0x00);
                                                    m_lstPort.Add(0x02);
                                                    m_lstPort.Add(0x04);
                                                    m_lstPort.Add(0x06);
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            m_lstPort.Add(0x00);
                                            m_lstPort.Add(0x02);
                                            m_lstPort.Add(0x04);
                                            m_lstPort.Add(0x06);
                                        }
                                        break;
                                    case 0x100:
                                        m_lstPort.Add(0x00);
                                        m_lstPort.Add(0x04);
                                        m_lstPort.Add(0x05);
                                        m_lstPort.Add(0x06);
                                        m_lstPort.Add(0x07);
                                        break;
                                    case 0x140:
                                        m_lstPort.Add(0x00);
                                        m_lstPort.Add(0x01);
                                        m_lstPort.Add(0x02);
                                        m_lstPort.Add(0x03);
                                        m_lstPort.Add(0x04);
                                        m_lstPort.Add(0x05);
                                        m_lstPort.Add(0x06);
                                        m_lstPort.Add(0x07);
                                        break;
                                }
                            }
                        }
                    }
                }

                // The second pass repeats the first after selecting with p20, and every number it
                // adds is the first-pass number plus 16, so a 0x040 reply adds 16 and 20. It runs
                // even when the first pass added nothing.
                int nPort = MAX_NUM_OF_PORT;
                // This is the last selection ScanPort sends, and m_nPort is not changed to match
                // it.
                SendData(Encoding.ASCII.GetBytes("p20\r\n"));
                Thread.Sleep(100);

                nRxByte = m_SerialPort.Read(buffer, 0, buffer.Length);
                if (nRxByte > 0)
                {
                    sRes = Encoding.ASCII.GetString(buffer);
                    if (sRes.IndexOf("Port") != -1)
                    {
                        SendData(Encoding.ASCII.GetBytes("r348\r\n"));
                        Thread.Sleep(100);

                        Array.Clear(buffer, 0, buffer.Length);
                        nRxByte = m_SerialPort.Read(buffer, 0, buffer.Length);
                        if (nRxByte > 0)
                        {
                            sRes = Encoding.ASCII.GetString(buffer);
                            Debug.WriteLine(sRes);

                            if (sRes.Substring(0, 2) == "++")
                            {
                                nData = Convert.ToUInt32(sRes.Substring(2, 8), 16);
                                nData &= 0x1C0;

                                switch (nData)
                                {
                                    case 0x000:
                                        // ReadCFG is sent after the p20 selection here; the gate
                                        // and bit fields are the same as in the first pass.
                                        nData = ReadCFG(0x55C);
                                        if ((nData & 0x03) == 0x03)
                                        {
                                            switch ((nData & 0xF0) >> 4)
                                            {
                                                case 0x01:
                                                    m_lstPort.Add(0x00 + nPort);
                                                    m_lstPort.Add(0x04 + nPort);
                                                    break;
                                                case 0x02:
                                                    m_lstPort.Add(0x00 + nPort);
                                                    m_lstPort.Add(0x04 + nPort);
                                                    m_lstPort.Add(0x06 + nPort);
                                                    break;
                                                case 0x03:
                                                    m_lstPort.Add(0x00 + nPort);
                                                    m_lstPort.Add(0x02 + nPort);
                                                    m_lstPort.Add(0x04 + nPort);
                                                    m_lstPort.Add(0x06 + nPort);
                                                    break;
                                                default:
                                                    m_lstPort.Add(0x00 + nPort);
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            m_lstPort.Add(0x00 + nPort);
                                        }
                                        break;
                                    case 0x040:
                                        m_lstPort.Add(0x00 + nPort);
                                        m_lstPort.Add(0x04 + nPort);
                                        break;
                                    case 0x080:
                                        m_lstPort.Add(0x00 + nPort);
                                        m_lstPort.Add(0x04 + nPort);
                                        m_lstPort.Add(0x06 + nPort);
                                        break;
                                    case 0x0C0:
                                        nData = ReadCFG(0x55C);
                                        if ((nData & 0x03) == 0x03)
                                        {
                                            switch ((nData & 0xF00) >> 8)
                                            {
                                                case 0x01:
                                                    m_lstPort.Add(0x00 + nPort);
                                                    m_lstPort.Add(0x02 + nPort);
                                                    m_lstPort.Add(0x04 + nPort);
                                                    m_lstPort.Add(0x06 + nPort);
                                                    m_lstPort.Add(0x07 + nPort);
                                                    break;
                                                case 0x02:
                                                    m_lstPort.Add(0x00 + nPort);
                                                    m_lstPort.Add(0x02 + nPort);
                                                    m_lstPort.Add(0x04 + nPort);
                                                    m_lstPort.Add(0x05 + nPort);
                                                    m_lstPort.Add(0x06 + nPort);
                                                    break;
                                                case 0x03:
                                                    m_lstPort.Add(0x00 + nPort);
                                                    m_lstPort.Add(0x02 + nPort);
                                                    m_lstPort.Add(0x03 + nPort);
                                                    m_lstPort.Add(0x04 + nPort);
                                                    m_lstPort.Add(0x06 + nPort);
                                                    break;
                                                case 0x04:
                                                    m_lstPort.Add(0x00 + nPort);
                                                    m_lstPort.Add(0x01 + nPort);
                                                    m_lstPort.Add(0x02 + nPort);
                                                    m_lstPort.Add(0x04 + nPort);
                                                    m_lstPort.Add(0x06 + nPort);
                                                    break;
                                                case 0x05:
                                                    m_lstPort.Add(0x00 + nPort);
                                                    m_lstPort.Add(0x02 + nPort);
                                                    m_lstPort.Add(0x04 + nPort);
                                                    m_lstPort.Add(0x05 + nPort);
                                                    m_lstPort.Add(0x06 + nPort);
                                                    m_lstPort.Add(0x07 + nPort);
                                                    break;
                                                case 0x06:
                                                    m_lstPort.Add(0x00 + nPort);
                                                    m_lstPort.Add(0x02 + nPort);
                                                    m_lstPort.Add(0x03 + nPort);
                                                    m_lstPort.Add(0x04 + nPort);
                                                    m_lstPort.Add(0x06 + nPort);
                                                    m_lstPort.Add(0x07 + nPort);
                                                    break;
                                                case 0x07:
                                                    m_lstPort.Add(0x00 + nPort);
                                                    m_lstPort.Add(0x01 + nPort);
                                                    m_lstPort.Add(0x02 + nPort);
                                                    m_lstPort.Add(0x04 + nPort);
                                                    m_lstPort.Add(0x06 + nPort);
                                                    m_lstPort.Add(0x07 + nPort);
                                                    break;
                                                case 0x08:
                                                    m_lstPort.Add(0x00 + nPort);
                                                    m_lstPort.Add(0x02 + nPort);
                                                    m_lstPort.Add(0x03 + nPort);
                                                    m_lstPort.Add(0x04 + nPort);
                                                    m_lstPort.Add(0x05 + nPort);
                                                    m_lstPort.Add(0x06 + nPort);
                                                    break;
                                                case 0x09:
                                                    m_lstPort.Add(0x00 + nPort);
                                                    m_lstPort.Add(0x01 + nPort);
                                                    m_lstPort.Add(0x02 + nPort);
                                                    m_lstPort.Add(0x04 + nPort);
                                                    m_lstPort.Add(0x05 + nPort);
                                                    m_lstPort.Add(0x06 + nPort);
                                                    break;
                                                case 0x0A:
                                                    m_lstPort.Add(0x00 + nPort);
                                                    m_lstPort.Add(0x01 + nPort);
                                                    m_lstPort.Add(0x02 + nPort);
                                                    m_lstPort.Add(0x03 + nPort);
                                                    m_lstPort.Add(0x04 + nPort);
                                                    m_lstPort.Add(0x06 + nPort);
                                                    break;
                                                case 0x0B:
                                                    m_lstPort.Add(0x00 + nPort);
                                                    m_lstPort.Add(0x02 + nPort);
                                                    m_lstPort.Add(0x03 + nPort);
                                                    m_lstPort.Add(0x04 + nPort);
                                                    m_lstPort.Add(0x05 + nPort);
                                                    m_lstPort.Add(0x06 + nPort);
                                                    m_lstPort.Add(0x07 + nPort);
                                                    break;
                                                case 0x0C:
                                                    m_lstPort.Add(0x00 + nPort);
                                                    m_lstPort.Add(0x01 + nPort);
                                                    m_lstPort.Add(0x02 + nPort);
                                                    m_lstPort.Add(0x04 + nPort);
                                                    m_lstPort.Add(0x05 + nPort);
                                                    m_lstPort.Add(0x06 + nPort);
                                                    m_lstPort.Add(0x07 + nPort);
                                                    break;
                                                case 0x0D:
                                                    m_lstPort.Add(0x00 + nPort);
                                                    m_lstPort.Add(0x01 + nPort);
                                                    m_lstPort.Add(0x02 + nPort);
                                                    m_lstPort.Add(0x03 + nPort);
                                                    m_lstPort.Add(0x04 + nPort);
                                                    m_lstPort.Add(0x06 + nPort);
                                                    m_lstPort.Add(0x07 + nPort);
                                                    break;
                                                case 0x0E:
                                                    m_lstPort.Add(0x00 + nPort);
                                                    m_lstPort.Add(0x01 + nPort);
                                                    m_lstPort.Add(0x02 + nPort);
                                                    m_lstPort.Add(0x03 + nPort);
                                                    m_lstPort.Add(0x04 + nPort);
                                                    m_lstPort.Add(0x05 + nPort);
                                                    m_lstPort.Add(0x06 + nPort);
                                                    break;
                                                case 0x0F:
                                                    m_lstPort.Add(0x00 + nPort);
                                                    m_lstPort.Add(0x01 + nPort);
                                                    m_lstPort.Add(0x02 + nPort);
                                                    m_lstPort.Add(0x03 + nPort);
                                                    m_lstPort.Add(0x04 + nPort);
                                                    m_lstPort.Add(0x05 + nPort);
                                                    m_lstPort.Add(0x06 + nPort);
                                                    m_lstPort.Add(0x07 + nPort);
                                                    break;
                                                default:
                                                    m_lstPort.Add(0x00 + nPort);
                                                    m_lstPort.Add(0x02 + nPort);
                                                    m_lstPort.Add(0x04 + nPort);
                                                    m_lstPort.Add(0x06 + nPort);
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            m_lstPort.Add(0x00 + nPort);
                                            m_lstPort.Add(0x02 + nPort);
                                            m_lstPort.Add(0x04 + nPort);
                                            m_lstPort.Add(0x06 + nPort);
                                        }
                                        break;
                                    case 0x100:
                                        m_lstPort.Add(0x00 + nPort);
                                        m_lstPort.Add(0x04 + nPort);
                                        m_lstPort.Add(0x05 + nPort);
                                        m_lstPort.Add(0x06 + nPort);
                                        m_lstPort.Add(0x07 + nPort);
                                        break;
                                    case 0x140:
                                        m_lstPort.Add(0x00 + nPort);
                                        m_lstPort.Add(0x01 + nPort);
                                        m_lstPort.Add(0x02 + nPort);
                                        m_lstPort.Add(0x03 + nPort);
                                        m_lstPort.Add(0x04 + nPort);
                                        m_lstPort.Add(0x05 + nPort);
                                        m_lstPort.Add(0x06 + nPort);
                                        m_lstPort.Add(0x07 + nPort);
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Char.IsLetterOrDigit accepts any Unicode letter or digit, not only ASCII ones, and a
        /// null string makes All throw ArgumentNullException.
        /// </summary>
        private bool IsAllLettersOrDigits(string s)
        {
            // It returns true for an empty string.
            return s.All(Char.IsLetterOrDigit);
        }


        /// <summary>
        /// Writes the operation name and the buffer decoded as ASCII to the debug listeners.
        /// Debug.WriteLine is compiled only into builds with DEBUG defined, but the decoding runs
        /// in every build. Buffer must be a byte array: anything else becomes null and GetString
        /// throws.
        /// </summary>
        public void DebugOut(String op, object Buffer)
        {
            byte[] debugBuffer = Buffer as byte[];
            string sRes = System.Text.Encoding.ASCII.GetString(debugBuffer);

            System.Diagnostics.Debug.WriteLine(op + "  " + sRes);
        }

        /// <summary>
        /// Writes a byte array to the port unless the argument is null or the address is "00";
        /// every command in this class goes out through here. Write errors are logged and
        /// swallowed. An exception whose HResult equals the constant below leaves the port open,
        /// and any other closes it, after which the members that check IsOpen skip their commands.
        /// </summary>
        public void SendData(object sendBuffer)
        {
            if (sendBuffer != null && m_strAddr != "00")
            {
                byte[] data = sendBuffer as byte[];

                DebugOut("send", data);
                try
                {
                    m_SerialPort.Write(data, 0, data.Length);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Debug.WriteLine(ex.HResult);
                    System.Diagnostics.Debug.WriteLine(ex);
                    if (ex.HResult != -2146233083)
                    {
                        m_SerialPort.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Reads once into a new 512-byte array and returns the byte count. When the address is
        /// "00", nothing is read, the count is 0 and the out array is null. Unlike SendData, any
        /// exception here, a read timeout included, is logged, closes the port and returns 0 with
        /// the array still allocated.
        /// </summary>
        public int RecvData(out byte[] recvBuffer)
        {
            int nRxByte = 0;
            recvBuffer = null;

            if (m_strAddr != "00")
            {
                byte[] byBuffer = new byte[512];
                recvBuffer = byBuffer;

                try
                {
                    nRxByte = m_SerialPort.Read(byBuffer, 0, byBuffer.Length);
                    // DebugOut decodes all 512 bytes, so the debug text includes the unused tail
                    // of the array.
                    DebugOut("recv", byBuffer);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Debug.WriteLine(ex.HResult);
                    System.Diagnostics.Debug.WriteLine(ex);
                    m_SerialPort.Close();
                }
            }

            return nRxByte;
        }

        /// <summary>
        /// Closes only when the port is open, so calls after the first do nothing.
        /// </summary>
        public void Close()
        {
            if (m_SerialPort.IsOpen)
            {
                m_SerialPort.Close();
            }
        }

        /// <summary>
        /// Bytes already received and not yet read; SerialPort.BytesToRead throws
        /// InvalidOperationException when the port is closed.
        /// </summary>
        public int RxDataAvailable()
        {
            return m_SerialPort.BytesToRead;
        }

        /// <summary>
        /// Sends "r", a space and the offset in hexadecimal, so 0x55C becomes "r 55C", waits 40 ms
        /// and reads once through RecvData. A reply "++0000ABCD" followed by CR gives pIndex 2, a
        /// CR at index 10, nLength 8 and the value 0xABCD. Text before "++" is skipped, unlike the
        /// fixed-position parsing in ScanPort and Port_Type. A failure also returns 0, so only
        /// Error tells a real reading of 0 apart from a failure.
        /// </summary>
        public UInt32 ReadCFG(int nOffset)
        {
            UInt32 nData = 0;
            SendData(Encoding.ASCII.GetBytes("r " + nOffset.ToString("X") + "\r\n"));
            Thread.Sleep(40);
            byte[] buffer = null;
            int nRxByte = RecvData(out buffer);

            string sRes = Encoding.ASCII.GetString(buffer);

            // Error is -1 when no value came back (a failed receive, an error reply or a reply
            // read only in part); ReadCFG then returns 0.
            m_nError = -1;
            int pIndex = sRes.IndexOf("++");
            if(pIndex >= 0)
            {
                pIndex += 2;

                // The value lies between "++" and the first CR after it. A reply read only in part
                // has no CR there, and nLength goes negative.
                int nLength = sRes.IndexOf('\r', pIndex) - pIndex;

                // This also parses as hexadecimal.
                if (nLength > 0)
                {
                    // A value between "++" and the CR that holds characters other than hex digits,
                    // or more than eight significant digits, makes Convert.ToUInt32 throw to the
                    // caller.
                    nData = Convert.ToUInt32(sRes.Substring(pIndex, nLength), 16);
                    m_nError = 0;
                }
            }

            return nData;
        }

        /// <summary>
        /// Sends "w", then the offset and the value in hexadecimal, separated by spaces, so
        /// WriteCFG(0x68, 255) sends "w 68 FF". After 5 ms it reads the reply only to consume it;
        /// the reply is not inspected, and Error keeps its earlier value.
        /// </summary>
        public void WriteCFG(int nOffset, UInt32 nValue)
        {
            SendData(Encoding.ASCII.GetBytes("w " + nOffset.ToString("X") + " " + nValue.ToString("X") + "\r\n"));
            Thread.Sleep(5);
            byte[] buffer = null;
            int nRxByte = RecvData(out buffer);
        }

        /// <summary>
        /// Same exchange and parsing as ReadCFG, but with the command letter "Y" and a 5 ms wait
        /// instead of 40 ms; ReadPhy(0x1A) sends "Y 1A".
        /// </summary>
        public UInt32 ReadPhy(int nOffset)
        {
            UInt32 nData = 0;
            SendData(Encoding.ASCII.GetBytes("Y " + nOffset.ToString("X") + "\r\n"));
            Thread.Sleep(5);
            byte[] buffer = null;
            int nRxByte = RecvData(out buffer);

            string sRes = Encoding.ASCII.GetString(buffer);

            // As in ReadCFG, Error is -1 when no whole value came back.
            m_nError = -1;
            int pIndex = sRes.IndexOf("++");
            if (pIndex >= 0)
            {
                pIndex += 2;

                int nLength = sRes.IndexOf('\r', pIndex) - pIndex;

                if (nLength > 0)
                {
                    nData = Convert.ToUInt32(sRes.Substring(pIndex, nLength), 16);
                    m_nError = 0;
                }
            }

            return nData;
        }
        /// <summary>
        /// Counterpart of WriteCFG with the letter "U": WritePhy(2, 0x1234) sends "U 2 1234", and
        /// the reply is read and dropped.
        /// </summary>
        public void WritePhy(int nOffset, UInt32 nValue)
        {
            SendData(Encoding.ASCII.GetBytes("U " + nOffset.ToString("X") + " " + nValue.ToString("X") + "\r\n"));
            Thread.Sleep(5);
            byte[] buffer = null;
            int nRxByte = RecvData(out buffer);
        }

    }
}
