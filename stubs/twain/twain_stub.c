/*
 * Stand-in for twain_32.dll (the TWAIN data source manager, entry DSM_Entry, ordinal #1) with one
 * scanner behind it, and for the kernel32 Global* memory calls that go with it.  There is no TWAIN
 * manager, scanner or kernel32 on Linux; Mono maps the DllImports of Twain.cs and BMPUtils.cs here
 * with a <dllmap> in the config of the assembly that declares them.
 *
 * The scanner takes the capabilities it is given, and when enabled reports XferReady on the next
 * ProcessEvent; each native transfer then hands over the next BMP file of its feeder folder, in
 * name order, as a packed DIB in a global handle, and EndXfer counts the pending transfers down; after the last
 * one the source asks the application to close it (CloseDSReq on the next ProcessEvent).
 * The scanner's product name is $SYVIVIA_SCANNER_NAME, else "TWAIN stand-in scanner".
 * The feeder folder is $SYVIVIA_SCANNER_FOLDER, else $HOME/Syvivia/scanner.  An empty feeder asks
 * the application to close the source (CloseDSReq).  Setup (EnableDSUIOnly) shows no UI: the
 * source answers CloseDSOK at once, as if its dialog had been confirmed.
 *
 * Structures are laid out as Twain.cs declares them (Pack 2; Id and handles pointer-sized).
 * Built with gcc by stubs/twain/twain_stub.targets into libtwain_stub.so.
 */
#include <dirent.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#pragma pack(push, 2)
typedef struct { int16_t MajorNum, MinorNum, Language, Country; char Info[34]; } TW_VERSION;
typedef struct {
    void *Id; TW_VERSION Version; int16_t ProtocolMajor, ProtocolMinor; int32_t SupportedGroups;
    char Manufacturer[34], ProductFamily[34], ProductName[34];
} TW_IDENTITY;
typedef struct { uint16_t Cap, ConType; void *hContainer; } TW_CAPABILITY;
typedef struct { int16_t ShowUI, ModalUI; void *hParent; } TW_USERINTERFACE;
typedef struct { void *pEvent; int16_t TWMessage; } TW_EVENT;
typedef struct { int16_t Count; int32_t EOJ; } TW_PENDINGXFERS;
#pragma pack(pop)

enum { TWRC_SUCCESS = 0, TWRC_FAILURE = 1, TWRC_DSEVENT = 4, TWRC_NOTDSEVENT = 5, TWRC_XFERDONE = 6, TWRC_ENDOFLIST = 7 };
enum { DAT_CAPABILITY = 1, DAT_EVENT = 2, DAT_IDENTITY = 3, DAT_PARENT = 4, DAT_PENDINGXFERS = 5, DAT_USERINTERFACE = 9, DAT_IMAGENATIVEXFER = 0x104 };
enum {
    MSG_GET = 1, MSG_GETDEFAULT = 3, MSG_GETFIRST = 4, MSG_GETNEXT = 5, MSG_SET = 6,
    MSG_XFERREADY = 0x101, MSG_CLOSEDSREQ = 0x102, MSG_CLOSEDSOK = 0x103,
    MSG_OPENDSM = 0x301, MSG_CLOSEDSM = 0x302, MSG_OPENDS = 0x401, MSG_CLOSEDS = 0x402, MSG_USERSELECT = 0x403,
    MSG_DISABLEDS = 0x501, MSG_ENABLEDS = 0x502, MSG_ENABLEDSUIONLY = 0x503, MSG_PROCESSEVENT = 0x601, MSG_ENDXFER = 0x701
};
enum { TWON_ENUMERATION = 4, TWON_ONEVALUE = 5 };
enum { TWTY_INT16 = 1, TWTY_UINT16 = 4, TWTY_BOOL = 6, TWTY_FIX32 = 7, TWTY_STR255 = 0xC };
enum { CAP_SERIALNUMBER = 0x1024, ICAP_PIXELTYPE = 0x0101, ICAP_XRESOLUTION = 0x1118, ICAP_YRESOLUTION = 0x1119,
       ICAP_BRIGHTNESS = 0x1101, ICAP_CONTRAST = 0x1103 };

/* ---- kernel32 global memory: a handle is the block itself (GMEM_FIXED behaviour) ---- */
void *GlobalAlloc(int flags, int size) { return (flags & 0x40) ? calloc(1, size) : malloc(size); }
void *GlobalLock(void *handle) { return handle; }
int GlobalUnlock(void *handle) { (void)handle; return 0; }
void *GlobalFree(void *handle) { free(handle); return NULL; }

/* ---- the scanner ---- */
/* Capabilities it supports and their current values; the vendor ones it has not. */
static const uint16_t caps[] = { 0x0001, 0x0101, 0x0102, 0x0103, 0x1002, 0x1007, 0x100B, 0x1013, 0x103B,
                                 0x1101, 0x1103, 0x1118, 0x1119, 0x112B, 0x1159 };
#define NCAPS (sizeof caps / sizeof caps[0])
static int32_t values[NCAPS] = { -1, 0, 0, 0, 1, 1, 1, 0, 1, 0, 0, 200, 200, 8, 0 };
static const int32_t resolutions[] = { 100, 150, 200, 240, 300, 400, 600 };

static char **files; static int nfiles, next_file, pending, event_msg;

static int cap_index(uint16_t cap)
{
    for (size_t i = 0; i < NCAPS; i++) if (caps[i] == cap) return (int)i;
    return -1;
}

static int by_name(const void *a, const void *b) { return strcmp(*(char *const *)a, *(char *const *)b); }

/* Lays the paper of the feeder folder in: every *.bmp, in name order. */
static void load_feeder(void)
{
    char dir[4096];
    const char *env = getenv("SYVIVIA_SCANNER_FOLDER");
    if (env && *env) snprintf(dir, sizeof dir, "%s", env);
    else snprintf(dir, sizeof dir, "%s/Syvivia/scanner", getenv("HOME") ? getenv("HOME") : ".");
    for (int i = 0; i < nfiles; i++) free(files[i]);
    free(files); files = NULL; nfiles = next_file = 0;
    DIR *d = opendir(dir);
    if (!d) return;
    struct dirent *e;
    while ((e = readdir(d)) != NULL) {
        size_t n = strlen(e->d_name);
        if (n < 4 || strcasecmp(e->d_name + n - 4, ".bmp") != 0) continue;
        files = realloc(files, (nfiles + 1) * sizeof *files);
        files[nfiles] = malloc(strlen(dir) + n + 2);
        sprintf(files[nfiles++], "%s/%s", dir, e->d_name);
    }
    closedir(d);
    qsort(files, nfiles, sizeof *files, by_name);
}

static void set_identity(TW_IDENTITY *id)
{
    memset(id, 0, sizeof *id);
    id->Id = (void *)1;
    id->Version.MajorNum = 1;
    id->Version.Language = 13;
    id->Version.Country = 1;
    strcpy(id->Version.Info, "stand-in");
    id->ProtocolMajor = 2;
    id->SupportedGroups = 3;
    strcpy(id->Manufacturer, "Syvivia");
    strcpy(id->ProductFamily, "Stand-in");
    /* $SYVIVIA_SCANNER_NAME names the scanner (e.g. "ISR stand-in", for Twain.cs's ISR branch), else a plain one */
    snprintf(id->ProductName, sizeof id->ProductName, "%s", getenv("SYVIVIA_SCANNER_NAME") ? getenv("SYVIVIA_SCANNER_NAME") : "TWAIN stand-in scanner");
}

/* An enumeration container: ItemType, NumItems, CurrentIndex, DefaultIndex, then the items. */
static void *enumeration(uint16_t type, const int32_t *items, int n, int current, int size)
{
    char *p = calloc(1, 14 + n * size);
    *(uint16_t *)p = type;
    *(int32_t *)(p + 2) = n;
    *(int32_t *)(p + 6) = current;
    *(int32_t *)(p + 10) = current;
    for (int i = 0; i < n; i++) {
        if (size == 2) *(int16_t *)(p + 14 + i * 2) = (int16_t)items[i];
        else *(int32_t *)(p + 14 + i * 4) = items[i] & 0xFFFF;   /* FIX32: Whole, Frac 0 */
    }
    return p;
}

static int get_cap(TW_CAPABILITY *c)
{
    int i = cap_index(c->Cap);
    if (c->Cap == CAP_SERIALNUMBER) {
        char *p = calloc(1, 2 + 256);
        *(uint16_t *)p = TWTY_STR255;
        strcpy(p + 2, "STANDIN-0001");
        c->ConType = TWON_ONEVALUE; c->hContainer = p;
        return TWRC_SUCCESS;
    }
    if (i < 0) return TWRC_FAILURE;
    if (c->Cap == ICAP_XRESOLUTION || c->Cap == ICAP_YRESOLUTION) {
        int32_t list[8]; int n = 0, cur = -1;
        for (int k = 0; k < 7; k++) { if (resolutions[k] == values[i]) cur = n; list[n++] = resolutions[k]; }
        if (cur < 0) { cur = n; list[n++] = values[i]; }
        c->hContainer = enumeration(TWTY_FIX32, list, n, cur, 4);
    } else if (c->Cap == ICAP_PIXELTYPE) {
        int32_t list[] = { 0, 1, 2 };
        c->hContainer = enumeration(TWTY_UINT16, list, 3, values[i] >= 0 && values[i] <= 2 ? values[i] : 0, 2);
    } else if (c->Cap == ICAP_BRIGHTNESS || c->Cap == ICAP_CONTRAST) {
        int32_t list[21];
        for (int k = 0; k < 21; k++) list[k] = -1000 + 100 * k;
        int cur = (values[i] + 1000 + 50) / 100;
        c->hContainer = enumeration(TWTY_FIX32, list, 21, cur < 0 ? 0 : cur > 20 ? 20 : cur, 4);
    } else {
        char *p = calloc(1, 6);
        *(uint16_t *)p = c->Cap == 0x0001 ? TWTY_INT16 : TWTY_BOOL;
        *(int32_t *)(p + 2) = values[i];
        c->ConType = TWON_ONEVALUE; c->hContainer = p;
        return TWRC_SUCCESS;
    }
    c->ConType = TWON_ENUMERATION;
    return TWRC_SUCCESS;
}

static int set_cap(TW_CAPABILITY *c)
{
    int i = cap_index(c->Cap);
    if (i < 0 || c->ConType != TWON_ONEVALUE || !c->hContainer) return TWRC_FAILURE;
    const char *p = c->hContainer;
    uint16_t type = *(const uint16_t *)p;
    values[i] = type == TWTY_FIX32 ? *(const int16_t *)(p + 2)
              : type == TWTY_INT16 || type == TWTY_BOOL ? *(const int16_t *)(p + 2) : *(const int32_t *)(p + 2);
    return TWRC_SUCCESS;
}

/* Reads the next BMP of the feeder into a packed DIB (the file without its 14-byte header). */
static void *next_dib(void)
{
    FILE *f = fopen(files[next_file++], "rb");
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    long n = ftell(f) - 14;
    char sig[2] = { 0 };
    fseek(f, 0, SEEK_SET);
    if (n <= 40 || fread(sig, 1, 2, f) != 2 || sig[0] != 'B' || sig[1] != 'M' || fseek(f, 14, SEEK_SET) != 0) { fclose(f); return NULL; }
    void *dib = GlobalAlloc(0x42, (int)n);
    if (fread(dib, 1, n, f) != (size_t)n) { GlobalFree(dib); dib = NULL; }
    fclose(f);
    return dib;
}

uint16_t DSM_Entry(TW_IDENTITY *origin, TW_IDENTITY *dest, uint32_t dg, uint16_t dat, uint16_t msg, void *data)
{
    (void)origin; (void)dest; (void)dg;
    switch (dat) {
    case DAT_PARENT:
        return msg == MSG_OPENDSM || msg == MSG_CLOSEDSM ? TWRC_SUCCESS : TWRC_FAILURE;
    case DAT_IDENTITY:
        if (msg == MSG_GETNEXT) return TWRC_ENDOFLIST;
        if (msg == MSG_CLOSEDS) { event_msg = 0; return TWRC_SUCCESS; }
        if (msg == MSG_OPENDS || msg == MSG_USERSELECT || msg == MSG_GETDEFAULT || msg == MSG_GETFIRST) {
            set_identity((TW_IDENTITY *)data);
            return TWRC_SUCCESS;
        }
        return TWRC_FAILURE;
    case DAT_CAPABILITY:
        return msg == MSG_GET ? get_cap(data) : msg == MSG_SET ? set_cap(data) : TWRC_FAILURE;
    case DAT_USERINTERFACE:
        if (msg == MSG_ENABLEDS) {
            load_feeder();
            int want = values[cap_index(0x0001)];
            pending = want > 0 && want < nfiles ? want : nfiles;
            event_msg = pending > 0 ? MSG_XFERREADY : MSG_CLOSEDSREQ;
        } else if (msg == MSG_ENABLEDSUIONLY) {
            event_msg = MSG_CLOSEDSOK;
        } else if (msg == MSG_DISABLEDS) {
            event_msg = 0;
        } else return TWRC_FAILURE;
        return TWRC_SUCCESS;
    case DAT_EVENT: {
        TW_EVENT *e = data;
        e->TWMessage = (int16_t)event_msg;
        if (!event_msg) return TWRC_NOTDSEVENT;
        event_msg = 0;
        return TWRC_DSEVENT;
    }
    case DAT_IMAGENATIVEXFER:
        if (pending <= 0 || next_file >= nfiles) return TWRC_FAILURE;
        *(void **)data = next_dib();
        return *(void **)data ? TWRC_XFERDONE : TWRC_FAILURE;
    case DAT_PENDINGXFERS:
        if (msg != MSG_ENDXFER) return TWRC_FAILURE;
        if (pending > 0) pending--;
        if (pending == 0) event_msg = MSG_CLOSEDSREQ; /* the feeder ran empty: the source asks to be closed */
        ((TW_PENDINGXFERS *)data)->Count = (int16_t)pending;
        return TWRC_SUCCESS;
    }
    return TWRC_FAILURE;
}
