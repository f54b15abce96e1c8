/* Part of the serial adapter stand-in (i2cdev.c), loaded into Mono with LD_PRELOAD: a pseudo-terminal has
 * no modem lines, so the line status that Mono's SerialPort.Open reads (TIOCMGET) is answered here. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

int ioctl(int fd, unsigned long req, ...)
{
    static int (*real)(int, unsigned long, void *);
    va_list ap;
    void *arg;
    int r;

    va_start(ap, req);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real)
        real = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    r = real(fd, req, arg);
    if (r < 0 && errno == ENOTTY && req == TIOCMGET && isatty(fd)) {
        /* an adapter that is present: clear to send, data set ready, carrier */
        *(int *)arg = TIOCM_CTS | TIOCM_DSR | TIOCM_CAR;
        return 0;
    }
    return r;
}
