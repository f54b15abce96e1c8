/*
 * Wraps a native PCI access library through P/Invoke. The constructor opens a library handle,
 * counts the devices and caches each one's description string, then CollectData fills the ID and
 * bus fields for the selected index. All register reads and writes, and the subtree save, act on
 * the device at the current Index, so select a device before reading or writing per-device values.
 * PortNumber and PortType read configuration space again on every get, while DeviceID and the bus
 * fields return values cached at the last selection. The finalizer releases the native handle.
 */
using System;
using System.Runtime.InteropServices;

namespace PCIBuddy
{
    public delegate void DelegateMessagePanelCh32();

    class PscPci
    {
        /// <summary>
        /// Returned by PortNumber and PortType when no valid device is selected.
        /// </summary>
        public const int PORT_TYPE_NONE = -1;
        public const int PORT_TYPE_DOWNSTREAM = 0;
        public const int PORT_TYPE_UPSTREAM = 1;

        public string m_Database;
        public string m_Datasheet;


        #region DLL Routine import

        /// <summary>
        /// Every import uses the cdecl convention, and each call after PscPci_initialize takes that
        /// returned handle as its first argument.
        /// </summary>
        [DllImport("pscpci.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UIntPtr PscPci_initialize();

        [DllImport("pscpci.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void PscPci_destroy(UIntPtr hHandle);

        [DllImport("pscpci.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int PscPci_getDeviceCount(UIntPtr hHandle);

        [DllImport("pscpci.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt32 PscPci_getDeviceIdByIndex(UIntPtr hLibrary, int iIndex);

        [DllImport("pscpci.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt32 PscPci_getDeviceBusIdByIndex(UIntPtr hLibrary, int iIndex);

        /// <summary>
        /// Returns a pointer to a UTF-16 string, which the constructor converts with
        /// PtrToStringUni.
        /// </summary>
        [DllImport("pscpci.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr PscPci_getDeviceStringByIndex(UIntPtr hLibrary, int iIndex);

        [DllImport("pscpci.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern UInt32 PscPci_readPciRegisterDword(UIntPtr hLibrary, int iIndex, int iOffset);

        [DllImport("pscpci.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void PscPci_writePciRegisterDword(UIntPtr hLibrary, int iIndex, int iOffset, UInt32 dwValue);

        /// <summary>
        /// The file name is marshalled as a one-byte ANSI string, unlike the UTF-16 device strings
        /// read back from the library.
        /// </summary>
        [DllImport("pscpci.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern void PscPci_SavePciSubtree(UIntPtr hLibrary, int iIndex, [MarshalAs(UnmanagedType.LPStr)] string strFileName);

        #endregion

        #region API functions

        public string Database
        {
            get
            {
                return m_Database;
            }
            set
            {
                m_Database = value;
            }
        }
        public string Datasheet
        {
            get
            {
                return m_Datasheet;
            }
            set
            {
                m_Datasheet = value;
            }
        }
        #endregion
        #region Private members

        /// <summary>
        /// Stays zero if initialization failed or threw, in which case Count stays 0 and Index
        /// stays -1.
        /// </summary>
        UIntPtr m_hHandle = UIntPtr.Zero;
        /// <summary>
        /// One cached description per device, filled once in the constructor; null when no device
        /// was found.
        /// </summary>
        String[] m_strDeviceString = null;
        int m_nCount = 0;
        /// <summary>
        /// A value of -1 means no selection; the constructor sets it to 0 when at least one device
        /// exists.
        /// </summary>
        int m_nIndex = -1;
        UInt32 m_nDeviceId = 0;
        /// <summary>
        /// Packed location that the bus, device and function properties below unpack.
        /// </summary>
        UInt32 m_nDeviceBusId = 0;
        #endregion

        public int Count
        {
            get
            {
                return m_nCount;
            }
        }
        public int Index
        {
            get
            {
                return m_nIndex;
            }
            set
            {
                // An in-range value selects that device and reloads its cached IDs; any
                // out-of-range value falls back to device 0, or to -1 when there are no devices.
                // For example, with Count 3, setting 5 selects device 0.
                if (value >= 0 && value < m_nCount)
                {
                    if (m_nCount > 0)
                    {
                        m_nIndex = value;
                        CollectData(m_nIndex);
                    }
                }
                else
                {
                    if (m_nCount > 0)
                    {
                        m_nIndex = 0;
                        CollectData(m_nIndex);
                    }
                    else
                        m_nIndex = -1;
                }
            }
        }
        public UInt32 DeviceID
        {
            get
            {
                return m_nDeviceId;
            }
        }
        /// <summary>
        /// Example: a packed value 0x00030810 gives bus 3, device 8 and function 0.
        /// </summary>
        public int BusNumber
        {
            get
            {
                return (int)((m_nDeviceBusId >> 16) & 0xFFFF);
            }
        }
        public int DeviceNumber
        {
            get
            {
                return (int)((m_nDeviceBusId >> 8) & 0xFF);
            }
        }
        public int FunctionNumber
        {
            get
            {
                return (int)(m_nDeviceBusId & 0xF);
            }
        }
        public string DeviceString
        {
            get
            {
                return m_strDeviceString[m_nIndex];
            }
        }
        public int PortNumber
        {
            get
            {
                // Reads the dword at configuration offset 0x74 of the selected device on every
                // call and returns its top byte, so 0x05000000 yields 5.
                if (m_nIndex >= 0 && m_nIndex < m_nCount)
                {
                    UInt32 value;
                    value = ReadCFG(0x74);
                    value = (value >> 24) & 0xFF;
                    return (int)value;
                }
                else
                    return PORT_TYPE_NONE;
            }
            // Scans every device for a matching port number and leaves Index on the first match,
            // with DeviceID and the bus fields of that device. With no match the old index is
            // restored.
            set
            {
                int i;
                int tmpIndex = m_nIndex;
                // Each probe moves m_nIndex because ReadCFG always reads the currently selected
                // device.
                for (i = 0; i < m_nCount; i++)
                {
                    m_nIndex = i;
                    UInt32 portValue;
                    portValue = ReadCFG(0x74);
                    portValue = (portValue >> 24) & 0xFF;
                    if (portValue == value)
                        break;
                }
                // i equals Count only when the loop ran out without a match; m_nIndex then holds
                // the last probed index, so it has to be put back.
                if (i == m_nCount)
                    m_nIndex = tmpIndex;
                else
                    CollectData(m_nIndex);
            }
        }
        public int PortType
        {
            get
            {
                if (m_nIndex >= 0 && m_nIndex < m_nCount)
                {
                    UInt32 value;
                    value = ReadCFG(0x68);
                    // Takes bits 20 to 23 of the dword at offset 0x68, so 0x00600000 gives 6. Only
                    // the value 6 maps to downstream, and every other value maps to upstream.
                    value = (value >> 20) & 0xF;
                    if (value == 6)
                        return PORT_TYPE_DOWNSTREAM;
                    else
                        return PORT_TYPE_UPSTREAM;
                }
                else
                    return PORT_TYPE_NONE;
            }
        }
        /// <summary>
        /// True exactly when the selected device reports upstream; with no selection PortType is
        /// PORT_TYPE_NONE, so the result is false.
        /// </summary>
        public bool SupportEEPROM
        {
            get
            {
                if (PortType == PORT_TYPE_UPSTREAM)
                    return true;
                else
                    return false;
            }
        }
        public override String ToString()
        {
            return m_strDeviceString[m_nIndex];
        }

        #region Operation

        public PscPci()
        {
            // An exception from the first native call, such as the library failing to load, is
            // swallowed and leaves the handle zero, so the object is still created with Count 0.
            try
            {
                m_hHandle = PscPci_initialize();
            }
            catch (System.Exception)
            {
            }
            finally
            {
            }
            if (m_hHandle != UIntPtr.Zero)
            {
                m_nCount = PscPci_getDeviceCount(m_hHandle);
                if (m_nCount > 0)
                {
                    m_nIndex = 0;
                    m_strDeviceString = new String[m_nCount];
                    // Strings are fetched only here; later selection changes refresh just the ID
                    // fields through CollectData.
                    for (int i = 0; i < m_nCount; i++)
                    {
                        m_strDeviceString[i] = Marshal.PtrToStringUni(PscPci_getDeviceStringByIndex(m_hHandle, i));
                    }
                    CollectData(m_nIndex);
                }
            }
        }
        /// <summary>
        /// Frees the native handle when the object is finalized; zeroing the field afterwards marks
        /// the handle as released.
        /// </summary>
        ~PscPci()
        {
            if (m_hHandle != UIntPtr.Zero)
            {
                PscPci_destroy(m_hHandle);
                m_hHandle = UIntPtr.Zero;
            }
        }
        /// <summary>
        /// Called on every selection change, because the DeviceID and bus getters return these
        /// cached fields without querying the library.
        /// </summary>
        private void CollectData(int index)
        {
            m_nDeviceId = PscPci_getDeviceIdByIndex(m_hHandle, index);
            m_nDeviceBusId = PscPci_getDeviceBusIdByIndex(m_hHandle, index);
        }
        /// <summary>
        /// Reads one 32-bit configuration register of the currently selected device at the given
        /// byte offset.
        /// </summary>
        public UInt32 ReadCFG(int nOffset)
        {
            return PscPci_readPciRegisterDword(m_hHandle, m_nIndex, nOffset);
        }
        /// <summary>
        /// Writes to the device at the current Index, so set the target device before calling.
        /// </summary>
        public void WriteCFG(int nOffset, UInt32 nValue)
        {
            PscPci_writePciRegisterDword(m_hHandle, m_nIndex, nOffset, nValue);
        }
        /// <summary>
        /// Passes the current Index and the file name to the library, which saves that device's
        /// subtree to the file.
        /// </summary>
        public void SavePciSubtree(string strFileName)
        {
            PscPci_SavePciSubtree(m_hHandle, m_nIndex, strFileName);
        }
        #endregion
    }
}
