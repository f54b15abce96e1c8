/* Stand-in for the chip's PHY window (configuration 0x5C0..0x5FF) and the 16-bit PHY registers behind
 * it, with a receiver eye (size from chip.txt) that the scope registers measure. */
#include "chip.h"

#define CTRL 0x5C0
#define READY 0x10000u
#define PORTS 4
#define LANES 16

/* PHY registers (address with the lane bits 8-11 taken out). */
#define RX_STAT_LD_VAL_1 0x1080
#define RX_STAT_SMPL_CNT1 0x1086
#define RX_STAT_STAT_CNT_3 0x108A
#define ANA_RX_DAC_CTRL 0x10AD
#define ANA_RX_SCOPE 0x10B2

/* One window for the chip, whatever port's configuration space it is reached through:
 * win[0] control, win[1 + port] data of PHY port 0..3 (address << 16 | data), the rest plain. */
static uint32_t win[16];
static uint16_t regs[PORTS][LANES][4096];

static uint16_t *reg(int port, uint32_t addr)
{
    return &regs[port][(addr >> 8) & 0xF][((addr >> 4) & 0xF00) | (addr & 0xFF)];
}

/* Sampling phase (ANA_RX_SCOPE bits 4-11, 64 steps a unit interval) and voltage (ANA_RX_DAC_CTRL
 * bits 7:0, centre 128) against the eye. The eye's centre lies off phase 0 by a skew of the port
 * and lane (-4, 0, 4 or 8 steps); its opening is chip_eye_phase wide and chip_eye_volt high, a
 * diamond. The scope counts the samples that match the selected data bit: deep inside (less than
 * half way to its edge) all of them; towards the edge the count falls to half; outside, 15 of 32. */
static double error_ratio(int port, int lane, uint32_t addr)
{
    int phase = (*reg(port, ANA_RX_SCOPE | addr) >> 4) & 0xFF;
    int volt = *reg(port, ANA_RX_DAC_CTRL | addr) & 0xFF;
    int dp = ((phase - ((port + lane) % 4 * 4 - 4)) % 64 + 64) % 64;
    double m;

    if (dp > 32)
        dp -= 64;
    if (chip_eye_phase <= 0 || chip_eye_volt <= 0)
        return 15.0 / 32;
    m = 2.0 * (dp < 0 ? -dp : dp) / chip_eye_phase + 2.0 * (volt < 128 ? 128 - volt : volt - 128) / chip_eye_volt;
    if (m >= 1)
        return 15.0 / 32;
    if (m < 0.5)
        return 1;
    return 1 - 2 * (m - 0.5) * (m - 0.5);
}

/* A write of bit 15 of RX_STAT_LD_VAL_1 runs a measurement of LD_VAL_1 bits 14:0 samples at once:
 * SMPL_CNT1 gets bit 15 (done) and the sample count, STAT_CNT_3 the counted samples. */
static void reg_write(int port, uint32_t addr, uint16_t val)
{
    uint32_t lanebits = addr & 0x0F00;
    int samples;

    *reg(port, addr) = val;
    if ((addr & ~0x0F00u) != RX_STAT_LD_VAL_1 || !(val & 0x8000))
        return;
    samples = val & 0x7FFF;
    *reg(port, RX_STAT_LD_VAL_1 | lanebits) = (uint16_t)samples;
    *reg(port, RX_STAT_SMPL_CNT1 | lanebits) = (uint16_t)(0x8000 | samples);
    *reg(port, RX_STAT_STAT_CNT_3 | lanebits) =
        (uint16_t)(error_ratio(port, (int)(lanebits >> 8), lanebits) * samples + 0.5);
}

uint32_t phy_read(int dev, uint32_t off)
{
    (void)dev;
    return win[((off - CTRL) / 4) & 15];
}

/* A write of the control word runs the accesses it enables at once (bit port: write the data
 * register's data to its address; bit 8 + port: read the address into its data) and sets ready. */
void phy_write(int dev, uint32_t off, uint32_t val)
{
    int p;
    (void)dev;
    win[((off - CTRL) / 4) & 15] = val;
    if (off != CTRL)
        return;
    for (p = 0; p < PORTS; p++) {
        if (val & (1u << p))
            reg_write(p, win[1 + p] >> 16, (uint16_t)win[1 + p]);
        if (val & (0x100u << p))
            win[1 + p] = (win[1 + p] & 0xFFFF0000u) | *reg(p, win[1 + p] >> 16);
    }
    win[0] = val | READY;
}
