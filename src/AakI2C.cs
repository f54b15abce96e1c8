/*
 * Reads and writes 32-bit device registers over I2C through the first attached adapter. The
 * constructor opens adapter 0 only when Exist finds one, and the finalizer closes the handle.
 * ReadReg and WriteReg build the same tile, port and offset header, led by command byte 4 for a
 * read or 3 for a write.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace  PCIBuddy
{
internal class AakI2C
{
	public bool m_fFound = false;
	public int handle;
	/// <summary>
	/// Kept in 8-bit form; the register calls shift it right once, so 0xD0 addresses 0x68 on the
	/// bus.
	/// </summary>
	public byte m_Addr = 0xD0; //default address=0xD0
	public byte m_Port = 0;
	public byte m_Tile = 0;
	public string m_Database;
	public string m_Datasheet;

	public bool Exist
	{
		get
		{
			// Reset on each read, so m_fFound tracks only the latest scan.
			m_fFound = false;
			ushort [] devices = new ushort[16];
			uint [] uniqueIds = new uint[16];
			 
			//  find all the attached devices 
			int numDevices = TotalPhase.AardvarkApi.aa_find_devices_ext(16, devices, 16,
					uniqueIds);
			if(numDevices>0)
				m_fFound=true;
			return m_fFound;
		}
	}

	public string Database {
		get{return m_Database;}
		set{ m_Database=value;}
	}

	public string Datasheet {
		get{return m_Datasheet;}
		set{ m_Datasheet=value;}
	}


	public byte Device_ID
	{
		set{ m_Addr=value;}
		get{return m_Addr;}
	}


	public byte Port_Number
	{
		set{ m_Port=value;}
		get{return m_Port;}
	}


	public byte Tile_Number
	{
		set{ m_Tile=value;}
		get{return m_Tile;}
	}

	
	public AakI2C()
	{
		if(Exist)
		{
			//open the 1st adapter
			handle=TotalPhase.AardvarkApi.aa_open(0);
			if(handle<=0)
			{
				TotalPhase.AardvarkApi.aa_close(0);
			}
		}
	}

	~AakI2C()
	{
		if(handle>0)
			TotalPhase.AardvarkApi.aa_close(handle);
	}

	private bool IsAllLettersOrDigits(string s)
	{
		foreach (char c in s)
		{
			if (!char.IsLetterOrDigit(c))
				return false;
		}
		return true;
	}

	public void DebugOut(string op, object Buffer)
	{
		byte[] a_byte;
		a_byte = Buffer as byte[];
		string s = System.Text.Encoding.ASCII.GetString(a_byte);
		Debug.WriteLine(op + "  " + s);
	}

	public uint ReadReg(uint nOffset)
	{
		uint nData = 0;
		byte addr;

		addr = (byte)(m_Addr >> 1);
		byte Port = (byte)((m_Port) << 7);
		
		long nAck;
		byte[] OutBuf= new byte[4];
		byte[] InBuf= new byte[4];
		ushort NOut=0,NIn=0;

		OutBuf[0]=4;
		// Tile fills the upper nibble and port bits above bit 0 fill the lower; port bit 0 goes to
		// bit 7 of the next byte.
		OutBuf[1]=(byte)((m_Tile << 4)+(m_Port>>1));
		// Offset bits from 10 up plus 0x3C, then the word index in the next byte; offset 0x404 on
		// port 0 gives 0x3D, 0x01.
		OutBuf[2]=(byte)((nOffset>>10)+Port+0x3C);
		OutBuf[3]=(byte)(nOffset>>2);

		nAck = TotalPhase.AardvarkApi.aa_i2c_write_read(handle,addr,
			TotalPhase.AardvarkI2cFlags.AA_I2C_NO_FLAGS,
			4, OutBuf, ref NOut,4, InBuf, ref NIn);

		// Reply bytes are big-endian.
		nData=(uint)(InBuf[0]<<24)|(uint)(InBuf[1]<<16)
			|(uint)(InBuf[2]<<8)|InBuf[3];

		return (nData);
	}

	public void WriteReg(uint nOffset, uint nValue)
	{
		byte addr;
		addr = (byte)(m_Addr >> 1);
		byte Port = (byte)((m_Port) << 7);
		long nAck;
		byte[] OutBuf= new byte[8];

		OutBuf[0]=3;
		OutBuf[1]=(byte)((m_Tile << 4)+(m_Port>>1));
		OutBuf[2]=(byte)((nOffset>>10)+Port+0x3C);
		OutBuf[3]=(byte)(nOffset>>2);
		// Value follows the header, most significant byte first.
		OutBuf[4]=(byte)(nValue>>24);
		OutBuf[5]=(byte)(nValue>>16);
		OutBuf[6]=(byte)(nValue>>8);
		OutBuf[7]=(byte)(nValue);
		
		nAck = TotalPhase.AardvarkApi.aa_i2c_write(handle,addr,
			TotalPhase.AardvarkI2cFlags.AA_I2C_NO_FLAGS,
			8, OutBuf);
	}
}

}
