/*
 * Stand-in glue for the Bluetooth module's serial link, which here is one end of a pseudo-terminal
 * pair (socat). Mono's SerialPort.Open sets and reads the modem-control lines (DTR, RTS), which a
 * pseudo-terminal refuses with ENOTTY. Preloaded (LD_PRELOAD), this lets exactly those ioctls
 * (TIOCMBIS, TIOCMBIC, TIOCMGET) succeed on such a device; every other call goes through unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list ap;
    void *arg;
    int result;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, arg);
    if (result < 0 && errno == ENOTTY && (request == TIOCMBIS || request == TIOCMBIC || request == TIOCMGET)) {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
