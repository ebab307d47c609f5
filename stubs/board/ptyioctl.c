/*
 * Stand-in for what a USB serial adapter's Windows driver gives a program (LD_PRELOAD library).
 * 1. Modem lines: a pseudo-terminal has no DTR/RTS/CTS lines, so the kernel rejects TIOCMGET,
 *    TIOCMSET, TIOCMBIS and TIOCMBIC, and Mono's SerialPort.Open() fails with "Inappropriate
 *    ioctl for device". When one of those fails, ioctl keeps the line state itself and succeeds.
 * 2. ReadExisting on an empty port: .NET returns "" at once; Mono asks the bytes waiting
 *    (FIONREAD), then polls the port with the read timeout (by default forever) before reading
 *    them, so it hangs when nothing is waiting. A poll of a serial port (a terminal that a
 *    modem-line ioctl was used on) that comes right after a FIONREAD of 0 on it (within 2 ms:
 *    that ReadExisting) returns at once, and Mono reads 0 bytes.
 * Build: gcc -shared -fPIC -O2 -o libptyioctl.so ptyioctl.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <poll.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <time.h>
#include <unistd.h>

#define MAX_FD 4096
#define EMPTY_READ_WINDOW_NS 2000000LL

static int modem_lines = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
/* Terminals that a modem-line ioctl was used on (serial ports), and when FIONREAD last found
   one empty (monotonic ns), or 0. */
static char serial_fd[MAX_FD];
static long long empty_at[MAX_FD];

static long long now_ns(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec * 1000000000LL + ts.tv_nsec;
}

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list ap;
    void *arg;
    int rc;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    rc = real_ioctl(fd, request, arg);
    if (fd >= 0 && fd < MAX_FD)
    {
        if (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)
            serial_fd[fd] = isatty(fd);
        else if (request == FIONREAD && rc == 0)
            empty_at[fd] = (serial_fd[fd] && *(int *)arg == 0 && isatty(fd)) ? now_ns() : 0;
    }
    if (rc == -1 && (errno == ENOTTY || errno == EINVAL) && arg != 0)
    {
        int *bits = (int *)arg;
        switch (request)
        {
        case TIOCMGET: *bits = modem_lines; return 0;
        case TIOCMSET: modem_lines = *bits; return 0;
        case TIOCMBIS: modem_lines |= *bits; return 0;
        case TIOCMBIC: modem_lines &= ~*bits; return 0;
        }
    }
    return rc;
}

int poll(struct pollfd *fds, nfds_t nfds, int timeout)
{
    static int (*real_poll)(struct pollfd *, nfds_t, int);
    int fd;

    if (!real_poll)
        real_poll = (int (*)(struct pollfd *, nfds_t, int))dlsym(RTLD_NEXT, "poll");
    fd = (nfds == 1) ? fds[0].fd : -1;
    if (fd >= 0 && fd < MAX_FD && empty_at[fd] != 0 && (fds[0].events & POLLIN))
    {
        long long since = now_ns() - empty_at[fd];
        empty_at[fd] = 0;
        if (since < EMPTY_READ_WINDOW_NS && real_poll(fds, nfds, 0) == 0)
        {
            fds[0].revents = POLLIN;
            return 1;
        }
    }
    return real_poll(fds, nfds, timeout);
}
