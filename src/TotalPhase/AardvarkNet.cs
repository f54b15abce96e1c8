/*
 * Defines the integer option sets for an adapter with I2C, SPI and GPIO interfaces: interface
 * modes, I2C transfer flags, SPI clock, bit-order and select settings, and GPIO pin masks.
 */
namespace TotalPhase
{
    /// <summary>
    /// AA_CONFIG_SPI_I2C (0x03) is AA_CONFIG_SPI_GPIO (0x01) and AA_CONFIG_GPIO_I2C (0x02) combined
    /// bitwise.
    /// </summary>
    public enum AardvarkConfig : int
    {
        AA_CONFIG_GPIO_ONLY = 0x00,
        AA_CONFIG_SPI_GPIO = 0x01,
        AA_CONFIG_GPIO_I2C = 0x02,
        AA_CONFIG_SPI_I2C = 0x03,
        AA_CONFIG_QUERY = 0x80,
    }

    /// <summary>
    /// Each flag is a distinct bit, so several flags can be OR-ed into one argument.
    /// </summary>
    public enum AardvarkI2cFlags : int
    {
        AA_I2C_NO_FLAGS = 0x00,
        AA_I2C_10_BIT_ADDR = 0x01,
        AA_I2C_COMBINED_FMT = 0x02,
        AA_I2C_NO_STOP = 0x04,
        AA_I2C_SIZED_READ = 0x10,
        AA_I2C_SIZED_READ_EXTRA1 = 0x20,
    }

    public enum AardvarkSpiPolarity : int
    {
        AA_SPI_POL_RISING_FALLING = 0,
        AA_SPI_POL_FALLING_RISING = 1,
    }

    public enum AardvarkSpiPhase : int
    {
        AA_SPI_PHASE_SAMPLE_SETUP = 0,
        AA_SPI_PHASE_SETUP_SAMPLE = 1,
    }

    public enum AardvarkSpiBitorder : int
    {
        AA_SPI_BITORDER_MSB = 0,
        AA_SPI_BITORDER_LSB = 1,
    }

    public enum AardvarkSpiSSPolarity : int
    {
        AA_SPI_SS_ACTIVE_LOW = 0,
        AA_SPI_SS_ACTIVE_HIGH = 1,
    }

    /// <summary>
    /// Each pin is one bit, so a set of pins is the OR of their masks; SCL and SDA together give
    /// 0x03.
    /// </summary>
    public enum AardvarkGpioBits : int
    {
        AA_GPIO_SCL = 0x01,
        AA_GPIO_SDA = 0x02,
        AA_GPIO_MISO = 0x04,
        AA_GPIO_SCK = 0x08,
        AA_GPIO_MOSI = 0x10,
        AA_GPIO_SS = 0x20,
    }
}
