/* Stand-in for the RS-485 USB adapter's driver, preloaded by stubs/adapter: it gives a
   pseudo-terminal the adapter's answers to the modem-line requests (success, no lines set), and
   ends a read that waits with no time limit once its port is closed, as the driver does. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <poll.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

#define MAX_FD 4096
static unsigned closes[MAX_FD];

int ioctl(int fd, unsigned long request, ...)
{
    static int (*next)(int, unsigned long, void *);
    va_list args;
    va_start(args, request);
    void *arg = va_arg(args, void *);
    va_end(args);
    if (!next) next = dlsym(RTLD_NEXT, "ioctl");
    int result = next(fd, request, arg);
    if (result < 0 && errno == ENOTTY && isatty(fd) && (request == TIOCMGET || request == TIOCMSET
        || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET) *(int *)arg = 0;
        return 0;
    }
    return result;
}

int close(int fd)
{
    static int (*next)(int);
    if (!next) next = dlsym(RTLD_NEXT, "close");
    if (fd >= 0 && fd < MAX_FD) closes[fd]++;
    return next(fd);
}

int poll(struct pollfd *fds, nfds_t count, int timeout)
{
    static int (*next)(struct pollfd *, nfds_t, int);
    if (!next) next = dlsym(RTLD_NEXT, "poll");
    if (count != 1 || timeout >= 0 || fds->fd < 0 || fds->fd >= MAX_FD || !isatty(fds->fd))
        return next(fds, count, timeout);
    unsigned opened = closes[fds->fd];
    for (;;)
    {
        int result = next(fds, 1, 200);
        /* After a close the number may already name the port opened anew: its data is not ours. */
        if (closes[fds->fd] != opened)
        {
            fds->revents = POLLNVAL;
            return 1;
        }
        if (result != 0) return result;
    }
}
