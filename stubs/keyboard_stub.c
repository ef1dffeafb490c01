/*
 * Stand-in for the keyboard, for the tests under Mono only (mapped by tests/BelteTor.dll.config, built with ini_stub.c).
 * It exports the setupapi, hid and kernel32 calls that Win32API.UsbHidCtrl makes on the way to the
 * keyboard, and offers one HID interface of an M90_RT (VID 0x2E3C, PID 0x5745) with 65-byte
 * reports on usage page 0xFFA0. As the keyboard it answers each report with the report itself:
 * a Set (command bit 0x80) keeps its records, a Get gets back the records that were kept under the
 * same command and record id, and ORDER_FACTORY forgets them all. A read with no report waiting
 * stays pending until CancelIo, and a report that arrives meanwhile completes that read instead.
 * Errors are set in errno too, where Mono takes Marshal.GetLastWin32Error from. Strings are
 * narrow (UTF-8), as Mono passes them for CharSet.Auto.
 */
#include <errno.h>
#include <string.h>
#include <strings.h>
#include <stdint.h>

#define REPORT_SIZE 65
#define KEYBOARD 100
#define ERROR_ACCESS_DENIED 5
#define ERROR_INVALID_HANDLE 6
#define ERROR_OPERATION_ABORTED 995
#define ERROR_IO_INCOMPLETE 996
#define ERROR_NO_MORE_ITEMS 259
#define ERROR_IO_PENDING 997

static const char *path = "\\\\?\\hid#vid_2e3c&pid_5745&mi_01#7&1a2b3c4d&0&0000#{4d1e55b2-f16f-11cf-88cb-001111000030}";
static unsigned last_error;
static int is_open, can_read, read_pending;
static int next_event = 1000;

/* Records kept per command: record size (0: the whole payload is one record) and id length. */
struct record { unsigned char cmd, len, data[REPORT_SIZE]; };
static struct record store[512];
static int stored;
static unsigned char reply[REPORT_SIZE];
static int has_reply;

static void command_layout(unsigned char cmd, int *size, int *id)
{
    switch (cmd) {
    case 0x00: *size = 0; *id = 1; break;  /* order: order id */
    case 0x10: *size = 5; *id = 3; break;  /* key: key, key high byte, layout */
    case 0x11: *size = 8; *id = 2; break;  /* MT */
    case 0x12: *size = 6; *id = 2; break;  /* TGL */
    case 0x13: *size = 0; *id = 2; break;  /* DKS */
    case 0x17: *size = 5; *id = 2; break;  /* key colour */
    case 0x19: *size = 0; *id = 2; break;  /* macro data: address */
    case 0x1C: *size = 2; *id = 2; break;
    case 0x1D: case 0x1F: *size = 4; *id = 2; break;  /* single trigger, DT */
    case 0x1E: *size = 5; *id = 2; break;  /* RT */
    case 0x20: *size = 6; *id = 2; break;  /* key macro */
    case 0x23: *size = 3; *id = 2; break;  /* ST */
    default: *size = 0; *id = 0; break;    /* LED effect and the rest: one record */
    }
}

static struct record *find(unsigned char cmd, const unsigned char *rec, int id)
{
    for (int i = 0; i < stored; i++)
        if (store[i].cmd == cmd && memcmp(store[i].data, rec, id) == 0) return &store[i];
    return 0;
}

static void process(const unsigned char *report)
{
    unsigned char cmd = report[3] & 0x7F, len = report[2];
    int size, id, write = report[3] & 0x80;
    command_layout(cmd, &size, &id);
    memcpy(reply, report, REPORT_SIZE);
    if (cmd == 0x00 && write && report[5] == 0x05) stored = 0;  /* ORDER_FACTORY */
    int count = size ? (len + size - 1) / size : 1;
    for (int r = 0; r < count; r++) {
        int at = 5 + r * size, n = size ? size : len;
        if (at + n > REPORT_SIZE) n = REPORT_SIZE - at;
        struct record *s = find(cmd, report + at, id);
        if (write) {
            if (!s && stored < 512) s = &store[stored++];
            if (!s) continue;
            s->cmd = cmd; s->len = (unsigned char)n;
            memcpy(s->data, report + at, n);
        } else if (s) {
            memcpy(reply + at, s->data, s->len);
            if (!size && s->len > reply[2]) reply[2] = s->len;
        }
    }
    has_reply = !read_pending;
    read_pending = 0;
}

static int fail(unsigned error) { last_error = error; errno = (int)error; return 0; }

unsigned GetLastError(void) { return last_error; }

void HidD_GetHidGuid(unsigned char *guid)
{
    static const unsigned char hid[16] = { 0xb2,0x55,0x1e,0x4d, 0x6f,0xf1, 0xcf,0x11, 0x88,0xcb,0x00,0x11,0x11,0x00,0x00,0x30 };
    memcpy(guid, hid, 16);
}

void *SetupDiGetClassDevs(void *guid, unsigned enumerator, void *hwnd, int flags) { return (void *)1; }
int SetupDiDestroyDeviceInfoList(void *set) { return 1; }

int SetupDiEnumDeviceInterfaces(void *set, void *info, void *guid, unsigned index, void *data)
{
    if (index == 0) return 1;
    last_error = ERROR_NO_MORE_ITEMS;
    return 0;
}

int SetupDiGetDeviceInterfaceDetail(void *set, void *data, unsigned char *detail, int size, int *required, void *info)
{
    int need = 4 + (int)strlen(path) + 1;
    *required = need;
    if (!detail || size < need) { last_error = 122; return 0; }
    strcpy((char *)detail + 4, path);
    return 1;
}

int CreateFile(const char *name, unsigned access, unsigned share, void *security, unsigned disposition, unsigned flags, void *templ)
{
    if (strcasecmp(name, path) != 0) { last_error = 2; return -1; }
    is_open = 1;
    can_read = (access & 0x80000000u) != 0;
    has_reply = read_pending = 0;
    return KEYBOARD;
}

int CloseHandle(int handle)
{
    if (handle == KEYBOARD) is_open = 0;
    return 1;
}

int HidD_GetAttributes(int handle, unsigned char *attributes)
{
    if (handle != KEYBOARD || !is_open) return 0;
    uint16_t vid = 0x2E3C, pid = 0x5745, ver = 0x0100;
    memcpy(attributes + 4, &vid, 2);
    memcpy(attributes + 6, &pid, 2);
    memcpy(attributes + 8, &ver, 2);
    return 1;
}

int HidD_GetPreparsedData(int handle, unsigned *data) { *data = 1; return handle == KEYBOARD && is_open; }
int HidD_FreePreparsedData(unsigned data) { return 1; }

int HidP_GetCaps(unsigned data, uint16_t *caps)
{
    caps[0] = 0x01;          /* Usage */
    caps[1] = 0xFFA0;        /* UsagePage */
    caps[2] = REPORT_SIZE;   /* InputReportByteLength */
    caps[3] = REPORT_SIZE;   /* OutputReportByteLength */
    return 0x00110000;
}

static int copy_string(int handle, char *buffer, unsigned length, const char *text)
{
    if (handle != KEYBOARD || !is_open || length <= strlen(text)) return 0;
    strcpy(buffer, text);
    return 1;
}
int HidD_GetProductString(int handle, char *buffer, unsigned length) { return copy_string(handle, buffer, length, "M90_RT"); }
int HidD_GetManufacturerString(int handle, char *buffer, unsigned length) { return copy_string(handle, buffer, length, "Stand-in"); }
int HidD_GetSerialNumberString(int handle, char *buffer, unsigned length) { return copy_string(handle, buffer, length, "0001"); }

void *CreateEvent(void *security, int manual, int initial, const char *name) { return (void *)(intptr_t)next_event++; }
int WaitForSingleObject(int handle, int milliseconds) { return 0x102; }
int GetOverlappedResult(int handle, void *overlapped, unsigned *transferred, int wait) { return fail(wait ? ERROR_OPERATION_ABORTED : ERROR_IO_INCOMPLETE); }
int CancelIo(int handle) { read_pending = 0; return 1; }

int WriteFile(int handle, const unsigned char *buffer, unsigned length, unsigned *written, void *overlapped)
{
    if (handle != KEYBOARD || !is_open) return fail(ERROR_INVALID_HANDLE);
    if (length >= REPORT_SIZE) process(buffer);
    *written = length;
    return 1;
}

int ReadFile(int handle, unsigned char *buffer, unsigned length, unsigned *read, void *overlapped)
{
    if (handle != KEYBOARD || !is_open) return fail(ERROR_INVALID_HANDLE);
    if (!can_read) return fail(ERROR_ACCESS_DENIED);
    if (!has_reply) { read_pending = 1; return fail(ERROR_IO_PENDING); }
    memcpy(buffer, reply, length < REPORT_SIZE ? length : REPORT_SIZE);
    *read = length;
    has_reply = 0;
    return 1;
}
