/*
 * Stand-in for the handheld terminal's native libraries (spHardWareInterface.dll, WifiModule.dll,
 * coredll.dll / CoreDll.DLL, iphlpapi.dll, CEprinter.dll, zp_sdk.dll), written from the DllImports of
 * ZenbeNia.Device. The terminal is a device and is not rebuilt: this file only lets the code run.
 * The Makefile builds it once and places it under each library name.
 *
 * Readings: key=value lines in the file named by ZENBENIA_DEVICE, read afresh at each call; a missing
 * key reads as 0 or empty. Actions: one line each, appended to the file named by ZENBENIA_DEVICE_LOG,
 * or to stderr when that is unset. State that the code changes (WIFI loaded, input method, display
 * orientation, GPRS connected) is kept here; its starting value is a reading.
 */
#include <arpa/inet.h>
#include <netinet/ip.h>
#include <netinet/ip_icmp.h>
#include <poll.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/time.h>
#include <unistd.h>

/* ---- readings and the action log ---- */

static const char *reading(const char *key)
{
    static char value[4096];
    char line[4096];
    size_t n = strlen(key);
    const char *path = getenv("ZENBENIA_DEVICE");
    FILE *f = path ? fopen(path, "r") : NULL;
    value[0] = 0;
    if (!f)
        return value;
    while (fgets(line, sizeof line, f)) {
        if (strncmp(line, key, n) == 0 && line[n] == '=') {
            line[strcspn(line, "\r\n")] = 0;
            strcpy(value, line + n + 1);
            break;
        }
    }
    fclose(f);
    return value;
}

static int reading_int(const char *key)
{
    return atoi(reading(key));
}

static void act(const char *fmt, ...)
{
    const char *path = getenv("ZENBENIA_DEVICE_LOG");
    FILE *f = path && *path ? fopen(path, "a") : stderr;
    va_list ap;
    if (!f)
        return;
    va_start(ap, fmt);
    vfprintf(f, fmt, ap);
    va_end(ap);
    fputc('\n', f);
    if (f != stderr)
        fclose(f);
}

/* Copies a reading into a caller's buffer of len bytes; returns the bytes copied. */
static int copy_reading(const char *key, unsigned char *buf, int len)
{
    const char *v = reading(key);
    int n = (int)strlen(v);
    if (n > len)
        n = len;
    memcpy(buf, v, n);
    return n;
}

/* ---- spHardWareInterface: system ---- */

static int input_method = -1, wifi_loaded = -1, gprs_connected;

int IsSolviraNK(void) { return reading_int("nk"); }
int SpHardWareInit(void) { act("SpHardWareInit"); return 1; }
void SpHardWareDeInit(void) { act("SpHardWareDeInit"); }

int SpGetSerialNumber(unsigned char *sernum, int *len)
{
    *len = copy_reading("serial", sernum, *len);
    return *len > 0;
}

int SpReadSIMCARDIMSI(unsigned char *id) { return copy_reading("imsi", id, 50); }
int SpReadVersion(void) { return reading_int("core_version"); }
void SpGetSysVersion(int *version) { *version = reading_int("sys_version"); }

int SpGetBatState(unsigned int *millivolts)
{
    *millivolts = (unsigned int)reading_int("battery_mv");
    return reading_int("power");
}

typedef struct {
    uint16_t year, month, day_of_week, day, hour, minute, second, milliseconds;
} SystemTime;

int SpSetTime(SystemTime *t)
{
    act("SpSetTime %04u-%02u-%02u %02u:%02u:%02u", t->year, t->month, t->day, t->hour, t->minute, t->second);
    return 1;
}

int SpSleep(void) { act("SpSleep"); return 1; }
int SpAutoSleepEN(void) { act("SpAutoSleepEN"); return 1; }
int SpAutoSleepDI(void) { act("SpAutoSleepDI"); return 1; }
int SpOpenLCD(void) { act("SpOpenLCD"); return 1; }
int SpCloseLCD(void) { act("SpCloseLCD"); return 1; }
int SpSetLCDBackLight(int brightness) { act("SpSetLCDBackLight %d", brightness); return 1; }
int SpPowerOffSystem(void) { act("SpPowerOffSystem"); return 1; }
void SpCallControlPanel(int num) { act("SpCallControlPanel %d", num); }
void SpSingleVibrate(void) { act("SpSingleVibrate"); }
void SpBeeper(int mode) { act("SpBeeper %d", mode); }
void SpOpenMoney(void) { act("SpOpenMoney"); }

int SpGetCurrentIM(int *code)
{
    if (input_method < 0)
        input_method = reading_int("input_method");
    *code = input_method;
    return 1;
}

int SpSetCurrentIM(int code)
{
    input_method = code;
    act("SpSetCurrentIM %d", code);
    return 1;
}

/* ---- spHardWareInterface: barcode scanner ---- */

int SpScanPwrOn(void) { act("SpScanPwrOn"); return 1; }
int SpScanPwrOff(void) { act("SpScanPwrOff"); return 1; }
void SpScanReminder(int mode) { act("SpScanReminder %d", mode); }
void SpSetTrigger(int mode) { act("SpSetTrigger %d", mode); }
int SpSetScanCode(int code, int state, int exten) { act("SpSetScanCode %d %d %d", code, state, exten); return 1; }
int SpReSetScan(void) { act("SpReSetScan"); return 1; }
int SpScanToPC(void) { act("SpScanToPC"); return 1; }
int SpStartScan(unsigned char *bar, int len) { return copy_reading("barcode", bar, len); }
int SpGetCodeID(int *code) { *code = reading_int("code_id"); return 1; }

/* ---- spHardWareInterface: RFID ---- */

int SpRPwrOn(void) { act("SpRPwrOn"); return 1; }
int SpRPwrOff(void) { act("SpRPwrOff"); return 1; }
int SpRStartScan(void) { act("SpRStartScan"); return 1; }
int SpRStopScan(void) { act("SpRStopScan"); return 1; }
int SpRConfig(int range, int mode) { act("SpRConfig %d %d", range, mode); return 1; }
int SpRClearList(void) { act("SpRClearList"); return 1; }

/* Writes the tag reading as UTF-16 into datas (at most len bytes) and its length in characters. */
int SpRGetResult(unsigned char *datas, int len, int *chars)
{
    const unsigned char *s = (const unsigned char *)reading("rfid_tags");
    int n = 0;
    while (*s) {
        unsigned int c = *s++;
        if (c >= 0xe0 && s[0] && s[1]) {
            c = ((c & 0x0f) << 12) | ((s[0] & 0x3f) << 6) | (s[1] & 0x3f);
            s += 2;
        } else if (c >= 0xc0 && s[0]) {
            c = ((c & 0x1f) << 6) | (s[0] & 0x3f);
            s += 1;
        }
        if (2 * n + 1 < len) {
            datas[2 * n] = (unsigned char)(c & 0xff);
            datas[2 * n + 1] = (unsigned char)(c >> 8);
        }
        n++;
    }
    *chars = n;
    return 1;
}

/* ---- spHardWareInterface: GPRS and WIFI loading ---- */

int SpReadSignal(void) { return reading_int("signal"); }

int SpGPRSConnect(int *signal)
{
    int result = reading_int("dial_result");
    *signal = reading_int("signal");
    gprs_connected = result == 1;
    act("SpGPRSConnect signal=%d result=%d connected=%d", *signal, result, gprs_connected);
    return result;
}

void SpGPRSDisConnect(void)
{
    gprs_connected = 0;
    act("SpGPRSDisConnect connected=%d", gprs_connected);
}

int SpQueryConnections(void) { return reading_int("connection"); }

int spIsWIFILoaded(void)
{
    if (wifi_loaded < 0)
        wifi_loaded = reading_int("wifi_loaded") ? 1 : 0;
    return wifi_loaded;
}

int SpWifiAutoLoader(void)
{
    wifi_loaded = !spIsWIFILoaded();
    act("SpWifiAutoLoader %s", wifi_loaded ? "loaded" : "unloaded");
    return 1;
}

/* ---- spHardWareInterface: built-in printer ---- */

int SpPrintInit(void) { act("SpPrintInit"); return 0; }
int SpBTPrintInit(void) { act("SpBTPrintInit"); return 0; }
int SpStartPrint(void) { act("SpStartPrint"); return 1; }
void SpEndPrint(void) { act("SpEndPrint"); }
void SpPrintDeInit(void) { act("SpPrintDeInit"); }
int SpSetPrinter(int printer) { act("SpSetPrinter %d", printer); return 1; }
void SpPrinter(const char *data) { act("SpPrinter %s", data); }
int SpPrintData(const char *data, int len) { act("SpPrintData %.*s", len, data); return len; }
int SpGetBthCom(void) { return reading_int("bt_printer_com"); }

/* ---- WifiModule ---- */

int GetFirstWirelessRssi(void) { return reading_int("wifi_rssi"); }
int GetFirstWirelessCard(unsigned char *card) { return copy_reading("wifi_card", card, 50) > 0; }

int ClearFirstAPInfo(void)
{
    int ok = reading_int("wifi_clear");
    act("ClearFirstAPInfo %s", ok ? "cleared" : "failed");
    return ok;
}

/* ---- coredll ---- */

typedef struct { /* Windows CE's DEVMODEW: 192 bytes, only the members used here */
    char pad0[68];
    short dmSize;
    int dmFields;
    char pad1[112];
    int dmDisplayOrientation;
} DEVMODE;

static int orientation = -1;

int FindWindow(const char *name, const char *class_name)
{
    (void)class_name;
    return name && strcmp(name, "HHTaskBar") == 0 ? 0x7a5b : 0;
}

int ShowWindow(int hwnd, int cmd)
{
    act("ShowWindow %#x %s", hwnd, cmd ? "show" : "hide");
    return 1;
}

void *LocalAlloc(unsigned int flags, unsigned int bytes) { (void)flags; return calloc(1, bytes ? bytes : 1); }
void *LocalFree(void *mem) { free(mem); return NULL; }

int ChangeDisplaySettingsEx(const char *device, DEVMODE *dm, void *hwnd, int flags, void *lparam)
{
    (void)device; (void)hwnd; (void)lparam;
    if (dm->dmSize != sizeof(DEVMODE))
        return -5; /* DISP_CHANGE_BADPARAM */
    if (orientation < 0)
        orientation = reading_int("orientation");
    if (flags == 2) {
        dm->dmDisplayOrientation = orientation;
    } else if (flags == 0) {
        orientation = dm->dmDisplayOrientation;
        act("ChangeDisplaySettingsEx orientation=%d", orientation);
    }
    return 0;
}

int PlaySound(const unsigned char *sound, void *module, int flags)
{
    (void)module;
    if (flags & 0x4) /* SND_MEMORY: a WAV image, its size in the RIFF header */
        act("PlaySound memory %u bytes", 8u + (sound[4] | sound[5] << 8 | sound[6] << 16 | (unsigned)sound[7] << 24));
    else
        act("PlaySound %s", (const char *)sound);
    return 1;
}

/* ---- iphlpapi: ICMP echo, to loopback only ---- */

typedef struct {
    uint8_t ttl, tos, flags, options_size;
    void *options_data;
} IPOptions;

typedef struct {
    uint32_t address, status, round_trip_time;
    uint16_t data_size, reserved;
    void *data;
    uint8_t ttl, tos, flags, options_size;
    void *options_data;
} IcmpEchoReply;

#define IP_REQ_TIMED_OUT 11010

void *IcmpCreateFile(void) { return calloc(1, 1); }
int IcmpCloseHandle(void *handle) { free(handle); return 1; }

static uint16_t checksum(const uint8_t *p, size_t n)
{
    uint32_t sum = 0;
    for (; n > 1; p += 2, n -= 2)
        sum += p[0] << 8 | p[1];
    if (n)
        sum += p[0] << 8;
    while (sum >> 16)
        sum = (sum & 0xffff) + (sum >> 16);
    return htons((uint16_t)~sum);
}

static long now_ms(void)
{
    struct timeval tv;
    gettimeofday(&tv, NULL);
    return tv.tv_sec * 1000L + tv.tv_usec / 1000;
}

unsigned int IcmpSendEcho2(void *handle, void *event, void *apc, void *context, uint32_t address, const void *data,
                           uint16_t size, IPOptions *options, void *reply_buffer, unsigned int reply_size, unsigned int timeout)
{
    IcmpEchoReply *reply = reply_buffer;
    uint8_t packet[sizeof(struct icmphdr) + 65535], in[sizeof packet + 60];
    struct icmphdr *icmp = (struct icmphdr *)packet;
    struct sockaddr_in to = {0};
    uint16_t id = (uint16_t)getpid(), seq = (uint16_t)now_ms();
    long start = now_ms();
    int s, ttl = options && options->ttl ? options->ttl : 64;
    (void)handle; (void)event; (void)apc; (void)context;

    memset(reply, 0, sizeof *reply);
    reply->address = address;
    reply->status = IP_REQ_TIMED_OUT;
    to.sin_family = AF_INET;
    to.sin_addr.s_addr = address;
    if ((ntohl(address) >> 24) != 127) {
        act("IcmpSendEcho2 %s: not loopback, timed out", inet_ntoa(to.sin_addr));
        return 0;
    }
    if ((s = socket(AF_INET, SOCK_RAW, IPPROTO_ICMP)) < 0)
        return 0;
    setsockopt(s, IPPROTO_IP, IP_TTL, &ttl, sizeof ttl);
    memset(icmp, 0, sizeof *icmp);
    icmp->type = ICMP_ECHO;
    icmp->un.echo.id = htons(id);
    icmp->un.echo.sequence = htons(seq);
    memcpy(packet + sizeof *icmp, data, size);
    icmp->checksum = checksum(packet, sizeof *icmp + size);
    sendto(s, packet, sizeof *icmp + size, 0, (struct sockaddr *)&to, sizeof to);

    for (;;) {
        long left = (long)timeout - (now_ms() - start);
        struct pollfd pfd = {s, POLLIN, 0};
        struct sockaddr_in from;
        socklen_t from_len = sizeof from;
        ssize_t n;
        struct ip *ip = (struct ip *)in;
        struct icmphdr *echo;
        if (left <= 0 || poll(&pfd, 1, (int)left) <= 0)
            break;
        n = recvfrom(s, in, sizeof in, 0, (struct sockaddr *)&from, &from_len);
        if (n < (ssize_t)sizeof(struct ip) || n < ip->ip_hl * 4 + (ssize_t)sizeof *echo)
            continue;
        echo = (struct icmphdr *)(in + ip->ip_hl * 4);
        if (echo->type != ICMP_ECHOREPLY || echo->un.echo.id != htons(id) || echo->un.echo.sequence != htons(seq))
            continue;
        n -= ip->ip_hl * 4 + sizeof *echo;
        if ((size_t)n > reply_size - sizeof *reply)
            n = reply_size - sizeof *reply;
        reply->address = from.sin_addr.s_addr;
        reply->status = 0;
        reply->round_trip_time = (uint32_t)(now_ms() - start);
        reply->data_size = (uint16_t)n;
        reply->data = (uint8_t *)reply_buffer + sizeof *reply;
        memcpy(reply->data, (uint8_t *)echo + sizeof *echo, n);
        reply->ttl = ip->ip_ttl;
        reply->tos = ip->ip_tos;
        close(s);
        act("IcmpSendEcho2 %s: reply in %u ms", inet_ntoa(to.sin_addr), reply->round_trip_time);
        return 1;
    }
    close(s);
    act("IcmpSendEcho2 %s: timed out", inet_ntoa(to.sin_addr));
    return 0;
}

/* ---- CEprinter (YanKe printer) ---- */

int YkOpen(int port) { act("YkOpen %d", port); return 0; }
int YkInit(void) { act("YkInit"); return 0; }
int YkClose(void) { act("YkClose"); return 0; }
int YkPrintStr(const char *text) { act("YkPrintStr %s", text); return 0; }

int YkPrintBarcode(int type, const char *barcode, int height, int wide, int style)
{
    act("YkPrintBarcode %s type=%d height=%d wide=%d style=%d", barcode, type, height, wide, style);
    return 0;
}

/* ---- zp_sdk (ZK label printer) ---- */

int zp_open(int port, uint64_t baudrate) { act("zp_open %d %llu", port, (unsigned long long)baudrate); return 1; }
void zp_close(void) { act("zp_close"); }
int zp_page_create(double width, double height, int rotate) { act("zp_page_create %g %g %d", width, height, rotate); return 1; }
int zp_page_print(void) { act("zp_page_print"); return 1; }
void zp_page_free(void) { act("zp_page_free"); }
void zp_page_clear(void) { act("zp_page_clear"); }
void zp_page_set_pen(int width) { act("zp_page_set_pen %d", width); }
void zp_draw_text(double x, double y, const char *text) { act("zp_draw_text %g %g %s", x, y, text); }

void zp_draw_text_ex(float x, float y, const char *text, const char *font, float height, int angle, int bold, int italic, int underline)
{
    act("zp_draw_text_ex %g %g %s font=%s %g angle=%d bold=%d italic=%d underline=%d", x, y, text, font, height, angle, bold, italic, underline);
}

void zp_page_set_font(const char *font, double height, int angle, int bold, int italic, int underline)
{
    act("zp_page_set_font %s %g angle=%d bold=%d italic=%d underline=%d", font, height, angle, bold, italic, underline);
}

void zp_draw_line(double x0, double y0, double x1, double y1, int pen) { act("zp_draw_line %g %g %g %g pen=%d", x0, y0, x1, y1, pen); }
void zp_draw_rect(double l, double t, double r, double b, int pen) { act("zp_draw_rect %g %g %g %g pen=%d", l, t, r, b, pen); }
void zp_draw_bitmap(const char *file, double l, double t, double r, double b) { act("zp_draw_bitmap %s %g %g %g %g", file, l, t, r, b); }

int zp_draw_barcode(double x, double y, const char *data, int type, double height, int line_width, int rotate)
{
    act("zp_draw_barcode %g %g %s type=%d height=%g line=%d rotate=%d", x, y, data, type, height, line_width, rotate);
    return 1;
}

int zp_goto_mark_left(int mm) { act("zp_goto_mark_left %d", mm); return 1; }
int zp_goto_mark_right(int mm) { act("zp_goto_mark_right %d", mm); return 1; }
int zp_goto_mark_label(int mm) { act("zp_goto_mark_label %d", mm); return 1; }
int zp_goto_mark_any(int mm) { act("zp_goto_mark_any %d", mm); return 1; }
int zp_goto_mark_lable_begin(int mm) { act("zp_goto_mark_lable_begin %d", mm); return 1; }
int zp_goto_mark_lable_end(int mm) { act("zp_goto_mark_lable_end %d", mm); return 1; }
int zp_check_no_paper(void) { return reading_int("zk_no_paper"); }
int zp_check_cover_opened(void) { return reading_int("zk_cover_opened"); }
