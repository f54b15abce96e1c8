/* Stand-in for the PCIe switch chip behind every adapter: the simulated chip model shared by
 * libpscpci.so (PCI driver stand-in, which the Aardvark stand-in also reaches) and the serial
 * adapter stand-in. What the chip holds at power-up comes from chip.txt. */
#ifndef CHIP_H
#define CHIP_H
#include <stdint.h>

#define CHIP_MAXDEV 16

/* Loads the chip once (file named by $PCIBUDDY_CHIP, else chip.txt in the current directory);
 * returns the number of ports, each one PCI device. */
int chip_init(void);
int chip_count(void);
/* Device index whose port number (0x74 bits 31:24) is portnum, or -1. */
int chip_find_port(int portnum);
/* Bus id of a device: bus in bits 31:16, device in bits 15:8, function in bits 3:0. */
uint32_t chip_busid(int dev);
uint32_t chip_read(int dev, uint32_t off);
void chip_write(int dev, uint32_t off, uint32_t val);

/* PHY window (phy.c): chip.c hands every access to 0x5C0..0x5FF here. */
uint32_t phy_read(int dev, uint32_t off);
void phy_write(int dev, uint32_t off, uint32_t val);
/* Eye opening from chip.txt, set by chip_init before any PHY access. */
extern int chip_eye_phase, chip_eye_volt;
#endif
