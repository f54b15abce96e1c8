/* Stand-in for the serial I2C adapter (src/PscI2C.cs) with the switch chip behind it: a pseudo-terminal
 * linked as /dev/ttyUSB0 (or argv[1]) that answers the adapter's line commands; r/w reach chip.c, and the
 * chip's logic analyzer (src/PanelEmLA.cs) samples a 32-bit counter. Every received line goes to stdout. */
#define _GNU_SOURCE
#include <fcntl.h>
#include <poll.h>
#include <signal.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <termios.h>
#include <time.h>
#include <unistd.h>
#include "chip.h"

#define ADDR 0xD0
#define LA_SIZE 4096

static const char *link_name = "/dev/ttyUSB0";
static int fd, dev = -1;
/* analyzer: armed by J; when its trigger can match, the capture from la_trig is done after la_left more
 * samples; the capture memory then holds la_size samples from la_mem */
static int la_armed, la_match, la_left;
static uint32_t la_trig, la_mem, la_size;

static void quit(int sig)
{
    (void)sig;
    unlink(link_name);
    _exit(0);
}

/* The inputs count up at 1 MHz. */
static uint32_t counter(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return (uint32_t)(t.tv_sec * 1000000ull + t.tv_nsec / 1000);
}

/* First c >= c0 (wrapping at 2^32) with (c & mask) == pat, where pat lies within mask. */
static uint32_t first_match(uint32_t c0, uint32_t mask, uint32_t pat)
{
    int i;
    if ((c0 & mask) == pat)
        return c0;
    /* c keeps c0's bits above some bit i where c0 has 0 and c has 1, and the least bits below */
    for (i = 0; i < 32; i++) {
        uint32_t bit = 1u << i, hi = i == 31 ? 0 : ~((bit << 1) - 1);
        if (!(c0 & bit) && (c0 & hi & mask) == (pat & hi) && (!(mask & bit) || (pat & bit)))
            return (c0 & hi) | bit | (pat & (bit - 1));
    }
    return pat;
}

static void reply(const char *s)
{
    if (write(fd, s, strlen(s)) < 0)
        perror("write");
}

/* "J<mode1> <mask1> <pattern1> <mode2> <mask2> <pattern2> <option1> <option2>": each trigger whose mode is
 * not 0 must match; one that cannot match keeps the analyzer waiting. */
static int arm(const char *a)
{
    char m1[8], m2[8];
    unsigned mask1, pat1, mask2, pat2, opt1, opt2;
    if (sscanf(a, "%7s %x %x %7s %x %x %x %x", m1, &mask1, &pat1, m2, &mask2, &pat2, &opt1, &opt2) != 8)
        return 0;
    if (!strcmp(m1, "0"))
        mask1 = pat1 = 0;
    if (!strcmp(m2, "0"))
        mask2 = pat2 = 0;
    la_armed = 1;
    la_left = LA_SIZE;
    la_match = !((pat1 & ~mask1) | (pat2 & ~mask2) | ((pat1 ^ pat2) & mask1 & mask2));
    if (la_match)
        la_trig = first_match(counter(), mask1 | mask2, pat1 | pat2);
    return 1;
}

static void command(char *s)
{
    char out[512];
    unsigned a, v;
    int n = 0, i;

    printf("%s\n", s);
    fflush(stdout);
    out[0] = 0;
    switch (s[0]) {
    case 'L':   /* list the devices on the bus */
        if (chip_count())
            snprintf(out, sizeof out, "%02X ++\r\n", ADDR);
        else
            strcpy(out, "--\r\n");
        break;
    case 'Z':   /* the device address in use */
        snprintf(out, sizeof out, "++%02X\r\n", ADDR);
        break;
    case 'A':
        if (sscanf(s + 1, "%x", &a) == 1 && a == ADDR)
            snprintf(out, sizeof out, "++%02X\r\n", ADDR);
        else
            strcpy(out, "--\r\n");
        break;
    case 'm':
        strcpy(out, "++\r\n");
        break;
    case 'p':   /* select a port by its number (hex) */
        if (sscanf(s + 1, "%x", &a) == 1 && (dev = chip_find_port(a)) >= 0)
            snprintf(out, sizeof out, "++Port %X selected\r\n", a);
        else
            strcpy(out, "--no such port\r\n");
        break;
    case 'r':
        if (dev >= 0 && sscanf(s + 1, "%x", &a) == 1)
            snprintf(out, sizeof out, "++%08X\r\n", chip_read(dev, a));
        else
            strcpy(out, "--\r\n");
        break;
    case 'w':
        if (dev >= 0 && sscanf(s + 1, "%x %x", &a, &v) == 2) {
            chip_write(dev, a, v);
            strcpy(out, "++\r\n");
        } else
            strcpy(out, "--\r\n");
        break;
    case 'J':
        strcpy(out, arm(s + 1) ? "++\r\n" : "--\r\n");
        break;
    case 'N':   /* "N": samples still to capture, 0 when done; "N 1": end the capture */
        if (sscanf(s + 1, "%d", &n) == 1 && n == 1) {
            la_armed = 0;
            strcpy(out, "++\r\n");
            break;
        }
        if (la_armed && la_match && la_left > 0 && (la_left -= 1500) <= 0) {
            la_left = 0;
            la_mem = la_trig;
            la_size = LA_SIZE;
        }
        snprintf(out, sizeof out, "++%016d\r\n", la_armed ? la_left : 0);
        break;
    case 'K':   /* "K<index> <count>": count words of the capture memory from index (hex) */
        if (sscanf(s + 1, "%x %d", &a, &n) != 2 || n < 0 || n > 50) {
            strcpy(out, "--\r\n");
            break;
        }
        strcpy(out, "++");
        for (i = 0; i < n; i++)
            sprintf(out + strlen(out), "%08X ", a + i < la_size ? la_mem + a + i : 0);
        strcat(out, "\r\n");
        break;
    default:
        strcpy(out, "--unknown command\r\n");
    }
    reply(out);
}

int main(int argc, char **argv)
{
    char line[256];
    int len = 0, open_ = 0, s;
    struct termios t;

    if (argc > 1)
        link_name = argv[1];
    chip_init();
    fd = posix_openpt(O_RDWR | O_NOCTTY);
    if (fd < 0 || grantpt(fd) || unlockpt(fd)) {
        perror("pty");
        return 1;
    }
    /* Raw line without echo; opening and closing the far end once makes poll report POLLHUP until the
     * program opens it. */
    s = open(ptsname(fd), O_RDWR | O_NOCTTY);
    tcgetattr(s, &t);
    cfmakeraw(&t);
    tcsetattr(s, TCSANOW, &t);
    close(s);
    unlink(link_name);
    if (symlink(ptsname(fd), link_name)) {
        perror(link_name);
        return 1;
    }
    signal(SIGTERM, quit);
    signal(SIGINT, quit);
    signal(SIGHUP, quit);

    for (;;) {
        struct pollfd p = { fd, POLLIN, 0 };
        char c;
        poll(&p, 1, 20);
        if (p.revents & POLLHUP) {
            open_ = 0;
            usleep(20000);
            continue;
        }
        if (!open_) {   /* the port has been opened: greet once its settings are made */
            open_ = 1;
            len = 0;
            usleep(20000);
            reply("I2C adapter ready\r\n");
        }
        if (!(p.revents & POLLIN) || read(fd, &c, 1) != 1)
            continue;
        if (c == '\n') {
            line[len] = 0;
            if (len)
                command(line);
            len = 0;
        } else if (c != '\r' && len < (int)sizeof line - 1)
            line[len++] = c;
    }
}
