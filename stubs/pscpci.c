/* Stand-in for the PCI driver library pscpci.dll (libpscpci.so): lists the ports of the simulated
 * chip (chip.c) as PCI devices and reads and writes their configuration space. */
#include <stdio.h>
#include "chip.h"

uintptr_t PscPci_initialize(void)
{
    chip_init();
    return 1;
}

void PscPci_destroy(uintptr_t hHandle)
{
    (void)hHandle;
}

int PscPci_getDeviceCount(uintptr_t hHandle)
{
    (void)hHandle;
    return chip_count();
}

uint32_t PscPci_getDeviceIdByIndex(uintptr_t hLibrary, int iIndex)
{
    (void)hLibrary;
    return chip_read(iIndex, 0);
}

uint32_t PscPci_getDeviceBusIdByIndex(uintptr_t hLibrary, int iIndex)
{
    (void)hLibrary;
    return chip_busid(iIndex);
}

/* UTF-16, e.g. "Bus 1 Dev 0 Fn 0 Port 0 (Upstream)"; valid until the next call for that index. */
const uint16_t *PscPci_getDeviceStringByIndex(uintptr_t hLibrary, int iIndex)
{
    static uint16_t names[CHIP_MAXDEV][64];
    char s[64];
    uint32_t bus = chip_busid(iIndex);
    int i;
    (void)hLibrary;
    if (iIndex < 0 || iIndex >= chip_count())
        return names[0] + 63;
    snprintf(s, sizeof s, "Bus %u Dev %u Fn %u Port %u (%s)", bus >> 16, (bus >> 8) & 0xFF, bus & 0xF,
             chip_read(iIndex, 0x74) >> 24, ((chip_read(iIndex, 0x68) >> 20) & 0xF) == 6 ? "Downstream" : "Upstream");
    for (i = 0; s[i]; i++)
        names[iIndex][i] = (uint8_t)s[i];
    names[iIndex][i] = 0;
    return names[iIndex];
}

uint32_t PscPci_readPciRegisterDword(uintptr_t hLibrary, int iIndex, int iOffset)
{
    (void)hLibrary;
    return chip_read(iIndex, (uint32_t)iOffset);
}

void PscPci_writePciRegisterDword(uintptr_t hLibrary, int iIndex, int iOffset, uint32_t dwValue)
{
    (void)hLibrary;
    chip_write(iIndex, (uint32_t)iOffset, dwValue);
}
