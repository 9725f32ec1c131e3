/* Stand-in for the modem-control lines of a real serial port. LD_PRELOAD library for Mono's
 * System.IO.Ports.SerialPort on a pseudo-terminal (the BELTANIX dongle stand-in): a pty has no
 * modem lines, so ioctl(TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC) fails there and SerialPort.Open()
 * throws. On a tty these four requests succeed (TIOCMGET reports no lines); every other call
 * goes to the real ioctl. Build: sh build.sh */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if ((request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC) && isatty(fd))
    {
        if (request == TIOCMGET && arg)
            *(int *)arg = 0;
        return 0;
    }
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    return real_ioctl(fd, request, arg);
}
