/* A stand-in for the native LIN interface library linlib and its device, for machines without
   them: two channels that keep their settings; frames go nowhere. */
#include <time.h>

enum { OK = 0, NOTRUNNING = -3, RUNNING = -4, MASTERONLY = -5, SLAVEONLY = -6, PARAM = -7,
       NOTFOUND = -8, NOTINITIALIZED = -12, INVHANDLE = -14, NO_ACCESS = -23 };
enum { MASTER = 1, SLAVE = 2 };

static struct { int open, mode, on; unsigned bps, flags; unsigned long opened; } ch[2];
static int ready;

static unsigned long ms(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return t.tv_sec * 1000UL + t.tv_nsec / 1000000;
}

static int bad(int h) { return h < 0 || h > 1 || !ch[h].open; }

/* Checks a handle, the mode it must not have (0 for none), whether it must be bus on, and an id. */
static int check(int h, int notMode, int needOn, unsigned id)
{
    if (bad(h)) return INVHANDLE;
    if (ch[h].mode == notMode) return notMode == SLAVE ? MASTERONLY : SLAVEONLY;
    if (needOn && !ch[h].on) return NOTRUNNING;
    return id > 63 ? PARAM : OK;
}

static int bus(int h, int on)
{
    if (bad(h)) return INVHANDLE;
    ch[h].on = on;
    return OK;
}

void linInitializeLibrary(void) { ready = 1; }

void linUnloadLibrary(void)
{
    ch[0].open = ch[1].open = 0;
    ready = 0;
}

int linOpenChannel(int channel, int flags)
{
    if (!ready) return NOTINITIALIZED;
    if (channel < 0 || channel > 1) return NOTFOUND;
    if (flags != MASTER && flags != SLAVE) return PARAM;
    if (ch[channel].open) return NO_ACCESS;
    ch[channel].open = 1;
    ch[channel].mode = flags;
    ch[channel].on = 0;
    ch[channel].opened = ms();
    return channel;
}

int linClose(int h)
{
    if (bad(h)) return INVHANDLE;
    ch[h].open = 0;
    return OK;
}

int linSetBitrate(int h, unsigned bps)
{
    if (bad(h)) return INVHANDLE;
    if (ch[h].on) return RUNNING;
    if (bps < 1000 || bps > 20000) return PARAM;
    ch[h].bps = bps;
    return OK;
}

int linSetupLIN(int h, unsigned flags, unsigned bps)
{
    int status = linSetBitrate(h, bps);
    if (status == OK) ch[h].flags = flags;
    return status;
}

int linBusOn(int h) { return bus(h, 1); }
int linBusOff(int h) { return bus(h, 0); }

unsigned long linReadTimer(int h) { return bad(h) ? 0 : ms() - ch[h].opened; }

int linRequestMessage(int h, unsigned id) { return check(h, SLAVE, 1, id); }
int linWriteSync(int h, unsigned long timeout) { return check(h, SLAVE, 1, 0); }
int linWriteWakeup(int h, unsigned count, unsigned interval) { return check(h, 0, 1, 0); }
int linSetupIllegalMessage(int h, unsigned id, unsigned cFlags, unsigned delay) { return check(h, MASTER, 0, id); }
int linClearMessage(int h, unsigned id) { return check(h, MASTER, 0, id); }
