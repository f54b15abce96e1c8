// Stand-in for the Aardvark I2C adapter library (TotalPhase.AardvarkApi): one adapter whose I2C
// target, at 7-bit address 0x68, is the chip stand-in reached through the PCI driver stand-in.
using PCIBuddy;

namespace TotalPhase
{
    public static class AardvarkApi
    {
        const ushort CHIP_ADDRESS = 0xD0 >> 1;
        const int AA_I2C_NAK = -7;
        const int AA_INVALID_HANDLE = -9;
        static PscPci m_xChip;

        public static int aa_find_devices_ext(int num_devices, ushort[] devices, int num_ids, uint[] unique_ids)
        {
            // This stub always reports one adapter, at port 0 with unique ID 1, while the library
            // returns how many adapters it actually found.
            if (num_devices > 0)
                devices[0] = 0;
            if (num_ids > 0)
                unique_ids[0] = 1;
            return 1;
        }

        public static int aa_open(int port_number)
        {
            // Any port opens here as handle port_number + 1, while the library returns a negative
            // error code when it cannot open the port.
            return port_number + 1;
        }

        public static int aa_close(int aardvark)
        {
            return 1;
        }

        public static int aa_i2c_write_read(int aardvark, ushort slave_addr, AardvarkI2cFlags flags, ushort out_num_bytes, byte[] out_data,
            ref ushort num_written, ushort in_num_bytes, byte[] in_data, ref ushort num_read)
        {
            uint nValue = 0;
            if (aardvark < 1)   // aa_open hands out handles from 1: this one was never opened
                return AA_INVALID_HANDLE;
            if (!Access(slave_addr, out_data, false, ref nValue))
                return AA_I2C_NAK;
            for (int i = 0; i < 4 && i < in_num_bytes; i++)
                in_data[i] = (byte)(nValue >> (24 - 8 * i));
            num_written = out_num_bytes;
            num_read = (ushort)System.Math.Min(4, (int)in_num_bytes);
            return 0;
        }

        public static int aa_i2c_write(int aardvark, ushort slave_addr, AardvarkI2cFlags flags, ushort num_bytes, byte[] data_out)
        {
            uint nValue = (uint)(data_out[4] << 24 | data_out[5] << 16 | data_out[6] << 8 | data_out[7]);
            if (aardvark < 1)
                return AA_INVALID_HANDLE;
            return Access(slave_addr, data_out, true, ref nValue) ? num_bytes : AA_I2C_NAK;
        }

        // Frame: [4 read / 3 write, tile << 4 | port >> 1, 0x3C + (offset >> 10) + (port bit 0 << 7), offset bits 9:2].
        static bool Access(ushort slave_addr, byte[] frame, bool fWrite, ref uint nValue)
        {
            if (slave_addr != CHIP_ADDRESS)
                return false;
            int nPort = (frame[1] & 0xF0) | ((frame[1] & 0x0F) << 1) | (frame[2] >> 7);
            int nOffset = (((frame[2] & 0x7F) - 0x3C) << 10) | (frame[3] << 2);
            lock (typeof(AardvarkApi))
            {
                if (m_xChip == null)
                    m_xChip = new PscPci();
                m_xChip.PortNumber = nPort;
                if (m_xChip.PortNumber != nPort)
                    nValue = 0;
                else if (fWrite)
                    m_xChip.WriteCFG(nOffset, nValue);
                else
                    nValue = m_xChip.ReadCFG(nOffset);
            }
            return true;
        }
    }
}
