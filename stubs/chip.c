/* Stand-in for the PCIe switch chip: its ports (one PCI device each, 4 KB of configuration space),
 * the EEPROM engine at 0x308/0x30C, the LTSSM trace at 0x734; power-up contents from chip.txt. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "chip.h"

#define EE_CTRL 0x308
#define EE_DATA 0x30C
#define LTSSM 0x734
#define TRACE_DEPTH 4096

int chip_eye_phase, chip_eye_volt;

static struct port {
    int num, up;
    uint32_t busid;
    uint32_t cfg[1024];
} ports[CHIP_MAXDEV];
static int count = -1;
static uint32_t id;                 /* dword 0 of every port: device ID << 16 | vendor ID */
static uint8_t eeprom[0x10000];     /* byte addressed, read and written a 16-bit word at a time */
static int wel;                     /* write enable latch: set by write enable, used up by write/erase */
static uint32_t trace[TRACE_DEPTH]; /* time << 20 | state code; unused entries read 0 */
static int trace_pos;

/* Fields a port's hardware fixes: identity, port type, port number. */
static void fix(struct port *p)
{
    p->cfg[0] = id;
    p->cfg[0x68 / 4] = (p->cfg[0x68 / 4] & ~0x00F00000u) | (p->up ? 5u : 6u) << 20;
    p->cfg[0x74 / 4] = (p->cfg[0x74 / 4] & 0x00FFFFFFu) | (uint32_t)p->num << 24;
}

/* chip.txt: one item a line, '#' starts a comment; see the file for the items. */
int chip_init(void)
{
    static uint32_t common[1024];
    const char *name = getenv("PCIBUDDY_CHIP");
    char line[256], word[16], type[16];
    long a, b, c, d;
    int n = 0, traces = 0;
    FILE *f;

    if (count >= 0)
        return count;
    count = 0;
    memset(eeprom, 0xFF, sizeof eeprom);
    if (!name)
        name = "chip.txt";
    f = fopen(name, "r");
    if (!f) {
        fprintf(stderr, "chip: cannot open %s\n", name);
        return 0;
    }
    while (fgets(line, sizeof line, f)) {
        n++;
        line[strcspn(line, "#\r\n")] = 0;
        if (sscanf(line, "%15s", word) != 1)
            continue;
        if (!strcmp(word, "id") && sscanf(line, "%*s %li %li", &a, &b) == 2)
            id = (uint32_t)(b << 16 | (a & 0xFFFF));
        else if (!strcmp(word, "port") && count < CHIP_MAXDEV
                 && sscanf(line, "%*s %li %15s %li %li %li", &a, type, &b, &c, &d) == 5) {
            struct port *p = &ports[count++];
            p->num = (int)(a & 0xFF);
            p->up = !strcmp(type, "up");
            p->busid = (uint32_t)((b & 0xFFFF) << 16 | (c & 0xFF) << 8 | (d & 0xF));
            memcpy(p->cfg, common, sizeof common);
        } else if (!strcmp(word, "reg") && sscanf(line, "%*s %li %li", &a, &b) == 2)
            (count ? ports[count - 1].cfg : common)[(a & 0xFFF) / 4] = (uint32_t)b;
        else if (!strcmp(word, "trace") && traces < TRACE_DEPTH
                 && sscanf(line, "%*s %li %li", &a, &b) == 2)
            trace[traces++] = (uint32_t)((a & 0xFFF) << 20 | (b & 0xFFFFF));
        else if (!strcmp(word, "eye") && sscanf(line, "%*s %li %li", &a, &b) == 2) {
            chip_eye_phase = (int)a;
            chip_eye_volt = (int)b;
        } else
            fprintf(stderr, "chip: %s:%d: not understood: %s\n", name, n, line);
    }
    fclose(f);
    for (n = 0; n < count; n++)
        fix(&ports[n]);
    return count;
}

int chip_count(void)
{
    return count > 0 ? count : 0;
}

int chip_find_port(int portnum)
{
    int i;
    for (i = 0; i < chip_count(); i++)
        if (ports[i].num == portnum)
            return i;
    return -1;
}

uint32_t chip_busid(int dev)
{
    return dev >= 0 && dev < chip_count() ? ports[dev].busid : 0;
}

uint32_t chip_read(int dev, uint32_t off)
{
    uint32_t v;
    if (dev < 0 || dev >= chip_count())
        return 0xFFFFFFFF;
    off &= 0xFFC;
    if (off >= 0x5C0 && off <= 0x5FC)
        return phy_read(dev, off);
    if (off == LTSSM) {
        /* The read pointer walks the whole trace memory and wraps, so every full read of it
         * starts again at the first entry. */
        v = trace[trace_pos];
        trace_pos = (trace_pos + 1) % TRACE_DEPTH;
        return v;
    }
    return ports[dev].cfg[off / 4];
}

/* Runs the EEPROM command in the control word (command byte in bits 23:16, like a serial
 * EEPROM's opcode); bit 31 (addresses over 64K) reaches the same 64 KB. */
static void eeprom_command(uint32_t *cfg)
{
    uint32_t d = cfg[EE_DATA / 4], a = d & 0xFFFF;
    switch ((cfg[EE_CTRL / 4] >> 16) & 0xFF) {
    case 0x03: /* read: byte address in, word out in bits 31:16 */
        cfg[EE_DATA / 4] = (uint32_t)(eeprom[a] | eeprom[(a + 1) & 0xFFFF] << 8) << 16 | a;
        break;
    case 0x02: /* write: (data << 16) | address */
        if (wel) {
            eeprom[a] = (uint8_t)(d >> 16);
            eeprom[(a + 1) & 0xFFFF] = (uint8_t)(d >> 24);
        }
        wel = 0;
        break;
    case 0x06: /* write enable */
        wel = 1;
        break;
    case 0x05: /* status: bit 16 write in progress (never: every command finishes at once), bit 17 write enabled */
        cfg[EE_DATA / 4] = (uint32_t)wel << 17;
        break;
    case 0xC7: /* chip erase */
        if (wel)
            memset(eeprom, 0xFF, sizeof eeprom);
        wel = 0;
        break;
    }
    cfg[EE_CTRL / 4] &= ~1u;
}

void chip_write(int dev, uint32_t off, uint32_t val)
{
    struct port *p;
    if (dev < 0 || dev >= chip_count())
        return;
    p = &ports[dev];
    off &= 0xFFC;
    if (off >= 0x5C0 && off <= 0x5FC) {
        phy_write(dev, off, val);
        return;
    }
    if (off == LTSSM) {
        trace_pos = 0;
        return;
    }
    p->cfg[off / 4] = val;
    if (off == EE_CTRL && (val & 1))
        eeprom_command(p->cfg);
    fix(p);
}
