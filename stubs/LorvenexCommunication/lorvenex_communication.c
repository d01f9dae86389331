/*
 * STAND-IN for the native instrument driver LORVENEXCommunication.dll / LORVENEXCommunicationX64.dll
 * and for the USB instrument behind it. It is not the maker's driver: it is a small emulation written
 * from the calls of Lorvenex.Instruments's Instruments/Core/Wrapper/LORVENEXCommunicationAPIWrapper.cs, so that the
 * local instrument provider runs here. It emulates one instrument on "USB_1" (an Acquire Quantum EFX,
 * family 24, subfamily 0) that answers the XML commands of Lorvenex.Instruments and Lorvenex.Instruments.MiniEFX from a small device memory.
 *
 * - What is connected: LORVENEX_STUB_INSTRUMENT = efx (default when unset) | none | other
 *   (another family: 25), read at init and at every listAllInstruments; StubSetInstrument overrides it.
 * - The driver's licence check stays in force: init/init2 always refuse with RCI_ERR_INIT, except after a
 *   test's own call StubAllowInit(1). No provider key is accepted or made.
 * - The return code numbers follow the declaration order of Lorvenex.Data's ReturnCodes (RCI_GEN_ERROR = -1,
 *   RCI_NO_ERROR = 0, ...); each can be overridden with -D.
 */
#include <ctype.h>
#include <pthread.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define EXPORT __attribute__((visibility("default")))
#if defined(__i386__)
#define CALL __attribute__((stdcall))
#else
#define CALL
#endif

#ifndef RCI_NO_ERROR
#define RCI_NO_ERROR 0
#endif
#ifndef RCI_ERR_INIT
#define RCI_ERR_INIT 2
#endif
#ifndef RCI_ERR_PARAM
#define RCI_ERR_PARAM 6
#endif
#ifndef RCI_ERR_FULL
#define RCI_ERR_FULL 16
#endif
#ifndef RCI_ERR_TIMEOUT
#define RCI_ERR_TIMEOUT 29
#endif
#ifndef RCI_ERR_NOT_FOUND
#define RCI_ERR_NOT_FOUND 32
#endif
#ifndef RCI_ERR_WRONGCOMMANDID
#define RCI_ERR_WRONGCOMMANDID 90
#endif
#ifndef RCI_ERR_XMLDOCERROR
#define RCI_ERR_XMLDOCERROR 116
#endif
#ifndef RCI_ERR_MSGBUFFER
#define RCI_ERR_MSGBUFFER 119
#endif
#ifndef RCI_ERR_NOTEXIST
#define RCI_ERR_NOTEXIST 130
#endif
#ifndef RCI_ERR_MISSING_PARAM
#define RCI_ERR_MISSING_PARAM 142
#endif
#ifndef RCI_ERR_NOTINITIALIZED
#define RCI_ERR_NOTINITIALIZED 177
#endif

#define IDENTIFIER "USB_1"
#define MAX_MEASUREMENTS 1000

/* ---------------------------------------------------------------- small helpers */

typedef struct { char *p; size_t n, cap; } sbuf;

static void sb_add(sbuf *s, const char *t, size_t len)
{
    if (s->n + len + 1 > s->cap) {
        s->cap = (s->n + len + 1) * 2;
        s->p = realloc(s->p, s->cap);
    }
    memcpy(s->p + s->n, t, len);
    s->n += len;
    s->p[s->n] = 0;
}

static void sb_f(sbuf *s, const char *fmt, ...)
{
    char tmp[512];
    va_list ap;
    va_start(ap, fmt);
    int len = vsnprintf(tmp, sizeof tmp, fmt, ap);
    va_end(ap);
    sb_add(s, tmp, len < (int)sizeof tmp ? (size_t)len : sizeof tmp - 1);
}

static void sb_esc(sbuf *s, const char *t)
{
    for (; t && *t; t++) {
        switch (*t) {
        case '&': sb_add(s, "&amp;", 5); break;
        case '<': sb_add(s, "&lt;", 4); break;
        case '>': sb_add(s, "&gt;", 4); break;
        case '"': sb_add(s, "&quot;", 6); break;
        default: sb_add(s, t, 1);
        }
    }
}

/* Writes <Type Name="name" Value="value"/>. */
static void sb_value(sbuf *s, const char *type, const char *name, const char *value)
{
    sb_f(s, "<%s Name=\"", type);
    sb_esc(s, name);
    sb_add(s, "\" Value=\"", 9);
    sb_esc(s, value);
    sb_add(s, "\"/>", 3);
}

static void sb_int(sbuf *s, const char *name, long v)
{
    char t[32];
    snprintf(t, sizeof t, "%ld", v);
    sb_value(s, "Int32", name, t);
}

/* Locale-independent float with two decimals. */
static void sb_float(sbuf *s, const char *name, long hundredths)
{
    char t[40];
    snprintf(t, sizeof t, "%s%ld.%02ld", hundredths < 0 ? "-" : "", labs(hundredths) / 100, labs(hundredths) % 100);
    sb_value(s, "Float", name, t);
}

static void now_text(char *out, size_t cap)
{
    time_t t = time(NULL);
    struct tm tm;
    gmtime_r(&t, &tm);
    strftime(out, cap, "%Y-%m-%dT%H:%M:%S+00:00", &tm);
}

/* ---------------------------------------------------------------- a minimal XML reader */

typedef struct node {
    char *name, *text;
    int nattr, nkids;
    char **an, **av;
    struct node **kids;
} node;

static void decode_entities(char *s)
{
    char *w = s;
    while (*s) {
        if (*s == '&') {
            char *semi = strchr(s, ';');
            if (semi) {
                size_t len = semi - s;
                long c = -1;
                if (!strncmp(s, "&lt;", 4)) c = '<';
                else if (!strncmp(s, "&gt;", 4)) c = '>';
                else if (!strncmp(s, "&amp;", 5)) c = '&';
                else if (!strncmp(s, "&quot;", 6)) c = '"';
                else if (!strncmp(s, "&apos;", 6)) c = '\'';
                else if (s[1] == '#') c = s[2] == 'x' ? strtol(s + 3, NULL, 16) : strtol(s + 2, NULL, 10);
                if (c >= 0 && len < 12) {
                    if (c < 0x80) *w++ = (char)c;
                    else if (c < 0x800) { *w++ = (char)(0xC0 | (c >> 6)); *w++ = (char)(0x80 | (c & 0x3F)); }
                    else if (c < 0x10000) { *w++ = (char)(0xE0 | (c >> 12)); *w++ = (char)(0x80 | ((c >> 6) & 0x3F)); *w++ = (char)(0x80 | (c & 0x3F)); }
                    else { *w++ = (char)(0xF0 | (c >> 18)); *w++ = (char)(0x80 | ((c >> 12) & 0x3F)); *w++ = (char)(0x80 | ((c >> 6) & 0x3F)); *w++ = (char)(0x80 | (c & 0x3F)); }
                    s = semi + 1;
                    continue;
                }
            }
        }
        *w++ = *s++;
    }
    *w = 0;
}

static void node_free(node *n)
{
    if (!n) return;
    for (int i = 0; i < n->nkids; i++) node_free(n->kids[i]);
    for (int i = 0; i < n->nattr; i++) { free(n->an[i]); free(n->av[i]); }
    free(n->an); free(n->av); free(n->kids); free(n->name); free(n->text);
    free(n);
}

static char *dup_range(const char *a, const char *b)
{
    char *r = malloc(b - a + 1);
    memcpy(r, a, b - a);
    r[b - a] = 0;
    return r;
}

/* Skips whitespace, declarations, comments and doctype. */
static const char *skip_misc(const char *p)
{
    for (;;) {
        while (isspace((unsigned char)*p)) p++;
        if (!strncmp(p, "<?", 2)) { const char *e = strstr(p, "?>"); if (!e) return NULL; p = e + 2; }
        else if (!strncmp(p, "<!--", 4)) { const char *e = strstr(p, "-->"); if (!e) return NULL; p = e + 3; }
        else if (!strncmp(p, "<!", 2) && strncmp(p, "<![CDATA[", 9)) { const char *e = strchr(p, '>'); if (!e) return NULL; p = e + 1; }
        else return p;
    }
}

static node *parse_element(const char **pp, int depth)
{
    const char *p = *pp;
    if (*p != '<' || depth > 64) return NULL;
    p++;
    const char *ns = p;
    while (*p && !isspace((unsigned char)*p) && *p != '>' && *p != '/') p++;
    if (p == ns) return NULL;
    node *n = calloc(1, sizeof *n);
    n->name = dup_range(ns, p);
    for (;;) {
        while (isspace((unsigned char)*p)) p++;
        if (*p == '/' && p[1] == '>') { *pp = p + 2; return n; }
        if (*p == '>') { p++; break; }
        const char *as = p;
        while (*p && *p != '=' && !isspace((unsigned char)*p)) p++;
        const char *ae = p;
        while (isspace((unsigned char)*p)) p++;
        if (*p != '=') goto fail;
        p++;
        while (isspace((unsigned char)*p)) p++;
        char q = *p;
        if (q != '"' && q != '\'') goto fail;
        const char *vs = ++p;
        while (*p && *p != q) p++;
        if (!*p) goto fail;
        n->an = realloc(n->an, sizeof(char *) * (n->nattr + 1));
        n->av = realloc(n->av, sizeof(char *) * (n->nattr + 1));
        n->an[n->nattr] = dup_range(as, ae);
        n->av[n->nattr] = dup_range(vs, p);
        decode_entities(n->av[n->nattr++]);
        p++;
    }
    sbuf text = {0};
    for (;;) {
        if (!*p) { free(text.p); goto fail; }
        if (!strncmp(p, "<![CDATA[", 9)) {
            const char *e = strstr(p, "]]>");
            if (!e) { free(text.p); goto fail; }
            sb_add(&text, p + 9, e - p - 9);
            p = e + 3;
        } else if (!strncmp(p, "<!--", 4) || !strncmp(p, "<?", 2)) {
            p = skip_misc(p);
            if (!p) { free(text.p); goto fail; }
        } else if (p[0] == '<' && p[1] == '/') {
            const char *e = strchr(p, '>');
            if (!e) { free(text.p); goto fail; }
            *pp = e + 1;
            break;
        } else if (*p == '<') {
            node *k = parse_element(&p, depth + 1);
            if (!k) { free(text.p); goto fail; }
            n->kids = realloc(n->kids, sizeof(node *) * (n->nkids + 1));
            n->kids[n->nkids++] = k;
        } else {
            const char *ts = p;
            while (*p && *p != '<') p++;
            char *raw = dup_range(ts, p);
            decode_entities(raw);
            sb_add(&text, raw, strlen(raw));
            free(raw);
        }
    }
    n->text = text.p;
    return n;
fail:
    node_free(n);
    return NULL;
}

static node *parse_xml(const uint8_t *data, uint32_t len)
{
    char *s = data ? dup_range((const char *)data, (const char *)data + len) : strdup("");
    const char *p = s;
    if ((unsigned char)p[0] == 0xEF && (unsigned char)p[1] == 0xBB && (unsigned char)p[2] == 0xBF) p += 3;
    p = skip_misc(p);
    node *n = p ? parse_element(&p, 0) : NULL;
    free(s);
    return n;
}

static const char *attr(const node *n, const char *name)
{
    for (int i = 0; n && i < n->nattr; i++)
        if (!strcmp(n->an[i], name)) return n->av[i];
    return NULL;
}

static node *kid(const node *n, const char *name)
{
    for (int i = 0; n && i < n->nkids; i++)
        if (!strcmp(n->kids[i]->name, name)) return n->kids[i];
    return NULL;
}

/* A value is written either as the Value attribute or, when long, as the element's text. */
static const char *value_of(const node *n)
{
    const char *v = attr(n, "Value");
    if (v) return v;
    return n->text ? n->text : "";
}

/* The parameter with the given Name inside <Parameters>, or NULL. */
static node *param(const node *cmd, const char *name)
{
    node *ps = kid(cmd, "Parameters");
    for (int i = 0; ps && i < ps->nkids; i++) {
        const char *pn = attr(ps->kids[i], "Name");
        if (pn && !strcmp(pn, name)) return ps->kids[i];
    }
    return NULL;
}

/* ---------------------------------------------------------------- the emulated device */

typedef struct { char *group, *name, *type, *value; } entry;

/* Settings groups: Set<Group> writes into a writable group, Get<Group> reads any group. */
static const struct { const char *name, *wrapper; int result, writable; } groups[] = {
    { "CalibrationInterval", "DataValueCollection", 1, 1 },
    { "BlueMetallicCheckInterval", "DataValueCollection", 1, 1 },
    { "GUIScheme", "DataValueCollection", 1, 1 },
    { "Language", "DataValueCollection", 1, 1 },
    { "Identification", "DataValueCollection", 1, 1 },
    { "UserSettings", "DataValueCollection", 1, 1 },
    { "SwitchOffTime", "DataValueCollection", 1, 1 },
    { "CommonSettings", "DataValueCollection", 1, 1 },
    { "InstrumentInfo", "DataValueCollection", 1, 0 },
    { "FirmwareVersion", "Int32Collection", 0, 0 },
    { "WhiteStandardSerialnumber", "DataValueCollection", 1, 0 },
};

/* The device's factory state. */
static const char *const factory[][4] = {
    { "CalibrationInterval", "CalibrationInterval", "Int32", "90" },
    { "BlueMetallicCheckInterval", "BlueMetallicCheckInterval", "Int32", "30" },
    { "GUIScheme", "GUIScheme", "String", "Ixriza" },
    { "Language", "Language", "String", "english" },
    { "Identification", "Identification", "String", "" },
    { "UserSettings", "BeeperOn", "Bool", "true" },
    { "UserSettings", "LedOn", "Bool", "true" },
    { "UserSettings", "MeasureMeanCount", "Int32", "1" },
    { "SwitchOffTime", "SwitchOffTime", "Int32", "300" },
    { "CommonSettings", "InstrumentName", "String", "Acquire Quantum EFX" },
    { "InstrumentInfo", "UnitIdentCode", "String", "QEFX" },
    { "InstrumentInfo", "SerialNumber", "String", "100001" },
    { "InstrumentInfo", "CatalogNumber", "Int32", "6840" },
    { "InstrumentInfo", "BootloaderVersion", "String", "1.0.0" },
    { "InstrumentInfo", "FirmwareVersion", "String", "1.4.0" },
    { "InstrumentInfo", "MechOpticVersion", "String", "A" },
    { "InstrumentInfo", "InstrumentNumber", "Int32", "1" },
    { "InstrumentInfo", "FamilyType", "Int32", "24" },
    { "InstrumentInfo", "SubFamilyType", "Int32", "0" },
    { "InstrumentInfo", "BoardSerialNumber", "String", "B100001" },
    { "InstrumentInfo", "CertificationDate", "DateTime", "2024-01-15T00:00:00+00:00" },
    { "FirmwareVersion", "MainVersion", "Int32", "1" },
    { "FirmwareVersion", "SubVersion", "Int32", "4" },
    { "FirmwareVersion", "BuildVersion", "Int32", "0" },
    { "FirmwareVersion", "RevisionVersion", "Int32", "0" },
    { "WhiteStandardSerialnumber", "WhiteStandardSerialnumber", "String", "WS100001" },
};

typedef struct { int id; char target[32]; char time[40]; } measurement;

static struct {
    entry *store;
    int nstore;
    measurement *meas;
    int nmeas, next_id;
    int total_measurements, customer_measurements, blue_checks;
    int cal_count[3];          /* color, effect, pin */
    char cal_date[3][40];      /* empty: never calibrated */
    int factory_loaded;
} dev;

static const char *const cal_names[3] = { "Color", "Effect", "Pin" };

static entry *store_find(const char *group, const char *name)
{
    for (int i = 0; i < dev.nstore; i++)
        if (!strcmp(dev.store[i].group, group) && !strcmp(dev.store[i].name, name)) return &dev.store[i];
    return NULL;
}

static void store_put(const char *group, const char *name, const char *type, const char *value)
{
    entry *e = store_find(group, name);
    if (!e) {
        dev.store = realloc(dev.store, sizeof(entry) * (dev.nstore + 1));
        e = &dev.store[dev.nstore++];
        e->group = strdup(group);
        e->name = strdup(name);
    } else {
        free(e->type);
        free(e->value);
    }
    e->type = strdup(type);
    e->value = strdup(value);
}

static void load_factory(void)
{
    for (int i = 0; i < dev.nstore; i++) {
        free(dev.store[i].group); free(dev.store[i].name); free(dev.store[i].type); free(dev.store[i].value);
    }
    dev.nstore = 0;
    for (size_t i = 0; i < sizeof factory / sizeof factory[0]; i++)
        store_put(factory[i][0], factory[i][1], factory[i][2], factory[i][3]);
    dev.nmeas = 0;
    dev.customer_measurements = 0;
    dev.factory_loaded = 1;
}

static int kind = -1;              /* connected instrument: 0 none, 1 EFX, 2 other family */

/* The identity the instrument reports follows what is connected. */
static void apply_kind_info(void)
{
    store_put("InstrumentInfo", "FamilyType", "Int32", kind == 2 ? "25" : "24");
    store_put("InstrumentInfo", "SerialNumber", "String", kind == 2 ? "200001" : "100001");
}

static int find_group(const char *name)
{
    for (size_t i = 0; i < sizeof groups / sizeof groups[0]; i++)
        if (!strcmp(groups[i].name, name)) return (int)i;
    return -1;
}

/* ---------------------------------------------------------------- command handlers */

typedef struct { sbuf *out; const node *cmd; } ctx;

/* Opens <Data><DataValueCollection> with Result OK; close_collection ends it. */
static void open_collection(ctx *c)
{
    sb_add(c->out, "<Data><DataValueCollection>", 27);
    sb_value(c->out, "String", "Result", "OK");
}

static void close_collection(ctx *c) { sb_add(c->out, "</DataValueCollection></Data>", 29); }

static void result_ok(ctx *c)
{
    sb_add(c->out, "<Data>", 6);
    sb_value(c->out, "String", "Result", "OK");
    sb_add(c->out, "</Data>", 7);
}

static int error(ctx *c, int code, const char *text)
{
    sb_f(c->out, "<Error Code=\"%d\">", code);
    sb_esc(c->out, text);
    sb_add(c->out, "</Error>", 8);
    return code;
}

/* Set<Group>: keeps every parameter by name; ParameterX is kept as X, an enum as its value name. */
static int h_set(ctx *c, int g)
{
    node *ps = kid(c->cmd, "Parameters");
    if (!ps || ps->nkids == 0) return error(c, RCI_ERR_MISSING_PARAM, "Missing parameter.");
    for (int i = 0; i < ps->nkids; i++) {
        const node *p = ps->kids[i];
        const char *name = attr(p, "Name");
        const char *type = strncmp(p->name, "Parameter", 9) ? p->name : p->name + 9;
        if (!name || !*type) return error(c, RCI_ERR_PARAM, "Invalid parameter.");
        if (!strcmp(type, "Enum")) type = "String";
        store_put(groups[g].name, name, type, value_of(p));
    }
    result_ok(c);
    return 0;
}

/* Get<Group>: answers every value the group holds. */
static int h_get(ctx *c, int g)
{
    sb_f(c->out, "<Data><%s>", groups[g].wrapper);
    if (groups[g].result) sb_value(c->out, "String", "Result", "OK");
    for (int i = 0; i < dev.nstore; i++)
        if (!strcmp(dev.store[i].group, groups[g].name))
            sb_value(c->out, dev.store[i].type, dev.store[i].name, dev.store[i].value);
    sb_f(c->out, "</%s></Data>", groups[g].wrapper);
    return 0;
}

static int h_white_calibration(ctx *c)
{
    node *p = param(c->cmd, "CalibrationTarget");
    if (!p) return error(c, RCI_ERR_MISSING_PARAM, "Missing parameter 'CalibrationTarget'.");
    const char *t = value_of(p);
    int all = !strcmp(t, "All"), done = 0;
    char now[40];
    now_text(now, sizeof now);
    for (int i = 0; i < 3; i++) {
        if (all || !strcmp(t, cal_names[i]) || (i == 2 && !strcmp(t, "Pins"))) {
            dev.cal_count[i]++;
            strcpy(dev.cal_date[i], now);
            done = 1;
        }
    }
    if (!done) return error(c, RCI_ERR_PARAM, "Unknown calibration target.");
    open_collection(c);
    close_collection(c);
    return 0;
}

static int h_calibration_status(ctx *c)
{
    char key[64];
    open_collection(c);
    for (int i = 0; i < 3; i++) {
        snprintf(key, sizeof key, "%sCalibrationStatus", cal_names[i]);
        sb_value(c->out, "String", key, dev.cal_count[i] ? "OK" : "NOK");
        snprintf(key, sizeof key, "%sCalibrationCnt", cal_names[i]);
        sb_int(c->out, key, dev.cal_count[i]);
        if (dev.cal_count[i]) {
            snprintf(key, sizeof key, "%sCalibrationDate", cal_names[i]);
            sb_value(c->out, "DateTime", key, dev.cal_date[i]);
        }
    }
    close_collection(c);
    return 0;
}

static void write_measurement(ctx *c, const measurement *m)
{
    const entry *serial = store_find("InstrumentInfo", "SerialNumber");
    sb_f(c->out, "<MeasureValue Name=\"Measurement\" Guid=\"%08x-0000-4000-8000-%012x\" CatalogNumber=\"6840\" SerialNumber=\"",
         (unsigned)m->id, (unsigned)m->id);
    sb_esc(c->out, serial ? serial->value : "");
    sb_f(c->out, "\" TimeStamp=\"%s\" Type=\"MeasureValue\">", m->time);
    sb_int(c->out, "JobListRecordId", m->id);
    sb_value(c->out, "String", "MeasureTarget", m->target);
    /* A plausible reading that differs per record. */
    sb_float(c->out, "L", 5000 + (m->id * 379) % 4000);
    sb_float(c->out, "a", (m->id * 211) % 2000 - 1000);
    sb_float(c->out, "b", (m->id * 137) % 2000 - 1000);
    sb_add(c->out, "</MeasureValue>", 15);
}

static int h_measure(ctx *c)
{
    node *p = param(c->cmd, "MeasureTarget");
    if (!p) return error(c, RCI_ERR_MISSING_PARAM, "Missing parameter 'MeasureTarget'.");
    if (dev.nmeas >= MAX_MEASUREMENTS) return error(c, RCI_ERR_FULL, "Measurement memory is full.");
    dev.meas = realloc(dev.meas, sizeof(measurement) * (dev.nmeas + 1));
    measurement *m = &dev.meas[dev.nmeas++];
    m->id = ++dev.next_id;
    snprintf(m->target, sizeof m->target, "%s", value_of(p));
    now_text(m->time, sizeof m->time);
    dev.total_measurements++;
    dev.customer_measurements++;
    open_collection(c);
    write_measurement(c, m);
    close_collection(c);
    return 0;
}

static int h_measurement_ids(ctx *c)
{
    open_collection(c);
    sb_add(c->out, "<Int32Collection Name=\"MeasurementIdList\">", 42);
    for (int i = 0; i < dev.nmeas; i++) sb_int(c->out, "JobListRecordId", dev.meas[i].id);
    sb_add(c->out, "</Int32Collection>", 18);
    close_collection(c);
    return 0;
}

static int h_retrieve(ctx *c)
{
    node *p = param(c->cmd, "JobListRecordId");
    if (!p) return error(c, RCI_ERR_MISSING_PARAM, "Missing parameter 'JobListRecordId'.");
    int id = atoi(value_of(p));
    for (int i = 0; i < dev.nmeas; i++) {
        if (dev.meas[i].id == id) {
            open_collection(c);
            write_measurement(c, &dev.meas[i]);
            close_collection(c);
            return 0;
        }
    }
    return error(c, RCI_ERR_NOTEXIST, "The measurement does not exist.");
}

static int h_delete_measurements(ctx *c)
{
    dev.nmeas = 0;
    result_ok(c);
    return 0;
}

static int h_stored_samples(ctx *c)
{
    open_collection(c);
    sb_int(c->out, "NumberOfStoredSamples", dev.nmeas);
    close_collection(c);
    return 0;
}

static int h_blue_check(ctx *c)
{
    dev.blue_checks++;
    open_collection(c);
    close_collection(c);
    return 0;
}

static int h_diagnosis(ctx *c)
{
    open_collection(c);
    sb_int(c->out, "TotalNoMeasurements", dev.total_measurements);
    sb_int(c->out, "CustomerNoMeasurements", dev.customer_measurements);
    sb_int(c->out, "OperatingCounter", dev.total_measurements + dev.cal_count[0] + dev.cal_count[1] + dev.cal_count[2] + dev.blue_checks);
    sb_int(c->out, "MaxTempLimit", 40);
    sb_int(c->out, "MinTempLimit", 10);
    sb_int(c->out, "NoWhiteCalibrationColor", dev.cal_count[0]);
    sb_int(c->out, "NoWhiteCalibrationEffect", dev.cal_count[1]);
    sb_int(c->out, "NoBlueMetallicCheck", dev.blue_checks);
    sb_int(c->out, "NoPinCalibration", dev.cal_count[2]);
    close_collection(c);
    return 0;
}

static int h_factory_reset(ctx *c)
{
    load_factory();
    apply_kind_info();
    result_ok(c);
    return 0;
}

static const struct { const char *name; int (*fn)(ctx *); } commands[] = {
    { "PerformWhiteCalibration", h_white_calibration },
    { "GetCalibrationStatus", h_calibration_status },
    { "PerformMeasure", h_measure },
    { "RetrieveMeasurementIdList", h_measurement_ids },
    { "RetrieveMeasurement", h_retrieve },
    { "DeleteAllMeasureValues", h_delete_measurements },
    { "GetNumberOfStoredSamples", h_stored_samples },
    { "PerformBlueMetallicCheck", h_blue_check },
    { "GetDiagnosisData", h_diagnosis },
    { "FactoryReset", h_factory_reset },
};

/* Answers one XML command with its <CommandResult>. */
static void run_command(const uint8_t *data, uint32_t len, sbuf *out)
{
    node *cmd = parse_xml(data, len);
    const char *id = attr(cmd, "Id"), *name = attr(cmd, "Name");
    ctx c = { out, cmd };
    sb_f(out, "<CommandResult Id=\"%d\"", id ? atoi(id) : 0);
    if (name) { sb_add(out, " Name=\"", 7); sb_esc(out, name); sb_add(out, "\"", 1); }
    sb_add(out, ">", 1);
    if (!cmd || strcmp(cmd->name, "Command") || !name) {
        error(&c, RCI_ERR_XMLDOCERROR, "The command is no valid XML command.");
    } else {
        size_t i, n = sizeof commands / sizeof commands[0];
        for (i = 0; i < n && strcmp(commands[i].name, name); i++) {}
        int g = (!strncmp(name, "Set", 3) || !strncmp(name, "Get", 3)) ? find_group(name + 3) : -1;
        if (i < n) commands[i].fn(&c);
        else if (g >= 0 && name[0] == 'S' && groups[g].writable) h_set(&c, g);
        else if (g >= 0 && name[0] == 'G') h_get(&c, g);
        else error(&c, RCI_ERR_WRONGCOMMANDID, "Unknown command.");
    }
    sb_add(out, "</CommandResult>", 16);
    node_free(cmd);
}

/* ---------------------------------------------------------------- driver state */

typedef struct reply { struct reply *next; uint32_t len; uint8_t data[]; } reply;
typedef void (*event_callback)(uint32_t, const char *, uint32_t);

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t wake = PTHREAD_COND_INITIALIZER;
static int allow_init, initialized, cancelled;
/* Counts init, deInit and cancel: a waiter ends once the generation it began in is over. */
static unsigned generation;
static char *kind_override;
static reply *replies;
static uint32_t events[16];
static int nevents;
static event_callback callback;

static int read_kind(void)
{
    const char *v = kind_override ? kind_override : getenv("LORVENEX_STUB_INSTRUMENT");
    if (!v || !*v || !strcmp(v, "efx")) return 1;
    if (!strcmp(v, "other") || !strcmp(v, "other-family")) return 2;
    return 0;
}

/* Reads what is connected; a change while running is reported as removed/added events. */
static void update_kind(void)
{
    int k = read_kind();
    if (k == kind) return;
    int old = kind;
    kind = k;
    apply_kind_info();
    if (!initialized || old < 0) return;
    if (old > 0 && nevents < 16) events[nevents++] = 2;
    if (kind > 0 && nevents < 16) events[nevents++] = 1;
    pthread_cond_broadcast(&wake);
}

static int known_interface(const char *iface)
{
    return iface && kind > 0 && !strcmp(iface, IDENTIFIER);
}

static void clear_replies(void)
{
    while (replies) { reply *r = replies; replies = r->next; free(r); }
}

static void push_reply(const void *data, uint32_t len)
{
    reply *r = malloc(sizeof *r + len), **tail = &replies;
    r->next = NULL;
    r->len = len;
    memcpy(r->data, data, len);
    while (*tail) tail = &(*tail)->next;
    *tail = r;
}

static int do_init(void)
{
    pthread_mutex_lock(&lock);
    int rc = RCI_ERR_INIT;
    if (allow_init) {
        if (!dev.factory_loaded) load_factory();
        initialized = 1;
        cancelled = 0;
        generation++;
        nevents = 0;
        kind = -1;
        update_kind();
        clear_replies();
        rc = RCI_NO_ERROR;
    }
    pthread_mutex_unlock(&lock);
    return rc;
}

/* ---------------------------------------------------------------- test-only exports */

/* Only tests call this: it lets init pass the driver's licence check (1) or not (0). */
EXPORT int CALL StubAllowInit(int allow)
{
    pthread_mutex_lock(&lock);
    allow_init = allow != 0;
    pthread_mutex_unlock(&lock);
    return RCI_NO_ERROR;
}

/* Only tests call this: sets what is connected ("none", "efx", "other"); NULL returns to the
 * environment variable. While running, a change is reported as instrument removed/added events. */
EXPORT int CALL StubSetInstrument(const char *value)
{
    pthread_mutex_lock(&lock);
    free(kind_override);
    kind_override = value ? strdup(value) : NULL;
    if (initialized) update_kind();
    pthread_mutex_unlock(&lock);
    return RCI_NO_ERROR;
}

/* ---------------------------------------------------------------- init & deinit */

typedef struct { uint8_t ip[4]; uint8_t tcp, usb, usb_autoconnect; } init_settings;

EXPORT int CALL init(const char *user, const char *password)
{
    (void)user; (void)password;
    return do_init();
}

EXPORT int CALL init2(const char *user, const char *password, init_settings settings)
{
    (void)user; (void)password; (void)settings;
    return do_init();
}

EXPORT int CALL deInit(void)
{
    pthread_mutex_lock(&lock);
    int rc = initialized ? RCI_NO_ERROR : RCI_ERR_NOTINITIALIZED;
    initialized = 0;
    cancelled = 1;
    generation++;
    clear_replies();
    pthread_cond_broadcast(&wake);
    pthread_mutex_unlock(&lock);
    return rc;
}

EXPORT int CALL listAllInstruments(uint8_t *dst, uint32_t cap, int32_t *len)
{
    pthread_mutex_lock(&lock);
    if (!initialized) { pthread_mutex_unlock(&lock); return RCI_ERR_NOTINITIALIZED; }
    update_kind();
    sbuf s = {0};
    sb_add(&s, "<Instruments>", 13);
    if (kind == 1)
        sb_f(&s, "<Instrument Identifier=\"%s\" SerialNumber=\"100001\" Name=\"Acquire Quantum EFX\" LinkType=\"3\" "
                 "FamilyType=\"24\" SubfamilyType=\"0\" InternalNumber=\"0\" CatalogNumber=\"6840\"/>", IDENTIFIER);
    else if (kind == 2)
        sb_f(&s, "<Instrument Identifier=\"%s\" SerialNumber=\"200001\" Name=\"Spectro2Guide\" LinkType=\"3\" "
                 "FamilyType=\"25\" SubfamilyType=\"0\" InternalNumber=\"0\" CatalogNumber=\"7010\"/>", IDENTIFIER);
    sb_add(&s, "</Instruments>", 14);
    pthread_mutex_unlock(&lock);
    *len = (int32_t)s.n;
    int rc = RCI_ERR_MSGBUFFER;
    if (s.n <= cap) {
        memcpy(dst, s.p, s.n);
        rc = RCI_NO_ERROR;
    }
    free(s.p);
    return rc;
}

static int connection(const char *iface)
{
    pthread_mutex_lock(&lock);
    int rc = !initialized ? RCI_ERR_NOTINITIALIZED : known_interface(iface) ? RCI_NO_ERROR : RCI_ERR_NOT_FOUND;
    pthread_mutex_unlock(&lock);
    return rc;
}

EXPORT int CALL initConnection(const char *iface) { return connection(iface); }
EXPORT int CALL deinitConnection(const char *iface) { return connection(iface); }
EXPORT void CALL enableTCPIPConnections(void) {}

/* ---------------------------------------------------------------- send & receive */

EXPORT int CALL Send(const char *iface, const uint8_t *src, uint32_t len)
{
    pthread_mutex_lock(&lock);
    int rc = !initialized ? RCI_ERR_NOTINITIALIZED : known_interface(iface) ? RCI_NO_ERROR : RCI_ERR_NOT_FOUND;
    if (rc == RCI_NO_ERROR) {
        sbuf out = {0};
        run_command(src, src ? len : 0, &out);
        push_reply(out.p, (uint32_t)out.n);
        free(out.p);
    }
    pthread_mutex_unlock(&lock);
    return rc;
}

EXPORT int CALL ReceiveBufferSize(const char *iface, int32_t *len)
{
    pthread_mutex_lock(&lock);
    int rc = !initialized ? RCI_ERR_NOTINITIALIZED : known_interface(iface) ? RCI_NO_ERROR : RCI_ERR_NOT_FOUND;
    *len = rc == RCI_NO_ERROR && replies ? (int32_t)replies->len : 0;
    if (rc == RCI_NO_ERROR && !replies) rc = RCI_ERR_TIMEOUT;
    pthread_mutex_unlock(&lock);
    return rc;
}

/* Hands out the oldest reply; a too small buffer keeps it and reports the size needed. */
EXPORT int CALL Receive(const char *iface, uint8_t *dst, uint32_t cap, int32_t *len)
{
    pthread_mutex_lock(&lock);
    int rc = !initialized ? RCI_ERR_NOTINITIALIZED : known_interface(iface) ? RCI_NO_ERROR : RCI_ERR_NOT_FOUND;
    *len = 0;
    if (rc == RCI_NO_ERROR && !replies) rc = RCI_ERR_TIMEOUT;
    if (rc == RCI_NO_ERROR) {
        reply *r = replies;
        *len = (int32_t)r->len;
        if (r->len > cap) {
            rc = RCI_ERR_MSGBUFFER;
        } else {
            memcpy(dst, r->data, r->len);
            replies = r->next;
            free(r);
        }
    }
    pthread_mutex_unlock(&lock);
    return rc;
}

/* The emulated instrument knows no binary command: it answers each with the 8-byte error reply
 * (error code, command id) that BinaryCommandException reads. */
EXPORT int CALL SendBin(const char *iface, const uint8_t *src, uint32_t srclen, uint32_t command, uint32_t source, uint32_t destination)
{
    (void)src; (void)srclen; (void)source; (void)destination;
    pthread_mutex_lock(&lock);
    int rc = !initialized ? RCI_ERR_NOTINITIALIZED : known_interface(iface) ? RCI_NO_ERROR : RCI_ERR_NOT_FOUND;
    if (rc == RCI_NO_ERROR) {
        uint32_t answer[2] = { (uint32_t)RCI_ERR_WRONGCOMMANDID, command };
        push_reply(answer, sizeof answer);
    }
    pthread_mutex_unlock(&lock);
    return rc;
}

EXPORT int CALL SendReceiveBin(const char *iface, const uint8_t *src, uint32_t srclen, uint8_t *dst, uint32_t cap,
                               int32_t *len, uint32_t command, uint32_t source, uint32_t destination)
{
    int rc = SendBin(iface, src, srclen, command, source, destination);
    return rc == RCI_NO_ERROR ? Receive(iface, dst, cap, len) : rc;
}

/* ---------------------------------------------------------------- events */

/* Blocks until an instrument event arrives; once cancelWaitForEvent, deInit or init has ended the
 * generation it began in (gen, or the current one for NULL) it returns event 0. */
static int wait_event(const unsigned *gen, uint32_t *received, char *identifier, uint32_t idlen, uint32_t *param)
{
    pthread_mutex_lock(&lock);
    unsigned began = gen ? *gen : generation;
    while (began == generation && initialized && !cancelled && nevents == 0) pthread_cond_wait(&wake, &lock);
    uint32_t ev = 0;
    if (began == generation && initialized && !cancelled && nevents > 0) {
        ev = events[0];
        memmove(events, events + 1, sizeof(uint32_t) * --nevents);
    }
    pthread_mutex_unlock(&lock);
    if (received) *received = ev;
    if (param) *param = 0;
    if (identifier && idlen > 0) snprintf(identifier, idlen, "%s", ev ? IDENTIFIER : "");
    return RCI_NO_ERROR;
}

EXPORT int CALL waitForEventDataEx(uint32_t wait, uint32_t *received, char *identifier, uint32_t idlen, uint32_t *param,
                                   uint8_t *data, uint32_t datalen, int32_t *received_len)
{
    (void)wait; (void)data; (void)datalen;
    if (received_len) *received_len = 0;
    return wait_event(NULL, received, identifier, idlen, param);
}

EXPORT int CALL cancelWaitForEvent(void)
{
    pthread_mutex_lock(&lock);
    cancelled = 1;
    generation++;
    pthread_cond_broadcast(&wake);
    pthread_mutex_unlock(&lock);
    return RCI_NO_ERROR;
}

/* The asynchronous mode hands each event to the callback on a thread of its own, until the
 * generation it was started in is over. */
typedef struct { event_callback cb; unsigned gen; } async_start;

static void *async_loop(void *arg)
{
    async_start start = *(async_start *)arg;
    event_callback cb = start.cb;
    char identifier[64];
    uint32_t ev, param;
    free(arg);
    for (;;) {
        wait_event(&start.gen, &ev, identifier, sizeof identifier, &param);
        pthread_mutex_lock(&lock);
        int current = callback == cb;
        pthread_mutex_unlock(&lock);
        if (ev == 0 || !current) return NULL;
        cb(ev, identifier, param);
    }
}

EXPORT int CALL startWaitForEventAsync(event_callback cb)
{
    pthread_t t;
    async_start *start = malloc(sizeof *start);
    pthread_mutex_lock(&lock);
    int rc = !initialized ? RCI_ERR_NOTINITIALIZED : !cb ? RCI_ERR_PARAM : RCI_NO_ERROR;
    if (rc == RCI_NO_ERROR) {
        callback = cb;
        cancelled = 0;
        *start = (async_start){ cb, generation };
    }
    pthread_mutex_unlock(&lock);
    if (rc == RCI_NO_ERROR && pthread_create(&t, NULL, async_loop, start) == 0) pthread_detach(t);
    else free(start);
    return rc;
}

EXPORT int CALL stopWaitForEventAsync(void)
{
    pthread_mutex_lock(&lock);
    callback = NULL;
    pthread_mutex_unlock(&lock);
    return cancelWaitForEvent();
}

EXPORT int CALL registerEventMessage(uint32_t command) { (void)command; return RCI_NO_ERROR; }
EXPORT int CALL unregisterEventMessage(uint32_t command) { (void)command; return RCI_NO_ERROR; }

/* ---------------------------------------------------------------- network: the instrument is on USB only */

EXPORT void CALL setIPAddressRangeEx(const uint8_t *bytes, uint32_t len) { (void)bytes; (void)len; }

/* Connection details are text lines; the second line is the IP address of a TCP/IP link. */
EXPORT void CALL getConnectionInfo(const char *iface, uint8_t *bytes, uint32_t len)
{
    if (bytes && len > 0) snprintf((char *)bytes, len, "%s\nUSB\n", iface ? iface : "");
}

