/*
 * Stand-in for the Windows private-profile functions that IniOperator imports, for the tests
 * under Mono only (mapped by tests/BelteTor.dll.config). It reads and writes plain INI files:
 * "[section]" lines and "key=value" lines, names compared without case. Strings come in as UTF-16
 * (CharSet.Unicode); the file holds UTF-8. Section and key listings (null names) are not offered.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <uchar.h>

#define LINE 1024

static void narrow(const char16_t *in, char *out, int size)
{
    int n = 0;
    for (; in && *in && n < size - 4; in++) {
        unsigned c = *in;
        if (c < 0x80) out[n++] = (char)c;
        else if (c < 0x800) { out[n++] = (char)(0xC0 | c >> 6); out[n++] = (char)(0x80 | (c & 0x3F)); }
        else { out[n++] = (char)(0xE0 | c >> 12); out[n++] = (char)(0x80 | (c >> 6 & 0x3F)); out[n++] = (char)(0x80 | (c & 0x3F)); }
    }
    out[n] = 0;
}

static int widen(const char *in, char16_t *out, int size)
{
    int n = 0;
    const unsigned char *p = (const unsigned char *)in;
    while (*p && n < size - 1) {
        unsigned c = *p++;
        if (c >= 0xE0 && p[0] && p[1]) { c = (c & 0x0F) << 12 | (p[0] & 0x3F) << 6 | (p[1] & 0x3F); p += 2; }
        else if (c >= 0xC0 && p[0]) { c = (c & 0x1F) << 6 | (p[0] & 0x3F); p++; }
        out[n++] = (char16_t)c;
    }
    out[n] = 0;
    return n;
}

static char *trim(char *s)
{
    while (*s == ' ' || *s == '\t') s++;
    char *e = s + strlen(s);
    while (e > s && (e[-1] == ' ' || e[-1] == '\t' || e[-1] == '\r' || e[-1] == '\n')) *--e = 0;
    return s;
}

/* Section name of a "[name]" line, or null for other lines. */
static char *section_of(char *line)
{
    char *s = trim(line), *e = strchr(s, ']');
    if (*s != '[' || !e) return 0;
    *e = 0;
    return trim(s + 1);
}

int GetPrivateProfileString(const char16_t *app, const char16_t *key, const char16_t *def, char16_t *ret, int size, const char16_t *file)
{
    char section[LINE], name[LINE], path[LINE], line[LINE], copy[LINE];
    if (!app || !key) { ret[0] = 0; if (size > 1) ret[1] = 0; return 0; }
    narrow(app, section, LINE); narrow(key, name, LINE); narrow(file, path, LINE);
    FILE *f = fopen(path, "r");
    int in = 0;
    while (f && fgets(line, LINE, f)) {
        strcpy(copy, line);
        char *s = section_of(copy);
        if (s) { in = strcasecmp(s, section) == 0; continue; }
        char *eq = strchr(line, '=');
        if (!in || !eq) continue;
        *eq = 0;
        if (strcasecmp(trim(line), name) == 0) { fclose(f); return widen(trim(eq + 1), ret, size); }
    }
    if (f) fclose(f);
    narrow(def, line, LINE);
    return widen(line, ret, size);
}

int WritePrivateProfileString(const char16_t *app, const char16_t *key, const char16_t *value, const char16_t *file)
{
    char section[LINE], name[LINE], text[LINE], path[LINE], line[LINE], copy[LINE];
    if (!app) return 0;
    narrow(app, section, LINE); narrow(key, name, LINE); narrow(value, text, LINE); narrow(file, path, LINE);
    size_t cap = 4096, len = 0;
    char *out = malloc(cap);
    int in = 0, done = 0;
    FILE *f = fopen(path, "r");
    #define EMIT(s) do { size_t l = strlen(s); while (len + l + 1 > cap) out = realloc(out, cap *= 2); memcpy(out + len, s, l); len += l; } while (0)
    while (f && fgets(line, LINE, f)) {
        strcpy(copy, line);
        char *s = section_of(copy);
        if (s) {
            if (in && !done && key && value) { EMIT(name); EMIT("="); EMIT(text); EMIT("\n"); done = 1; }
            in = strcasecmp(s, section) == 0;
            if (in && !key) continue;
            EMIT(line);
            continue;
        }
        if (in && !key) continue;
        strcpy(copy, line);
        char *eq = strchr(copy, '=');
        if (in && eq && (*eq = 0, strcasecmp(trim(copy), name) == 0)) {
            if (value && !done) { EMIT(name); EMIT("="); EMIT(text); EMIT("\n"); }
            done = 1;
            continue;
        }
        EMIT(line);
    }
    if (f) fclose(f);
    if (key && value && !done) {
        if (!in) { EMIT("["); EMIT(section); EMIT("]\n"); }
        EMIT(name); EMIT("="); EMIT(text); EMIT("\n");
    }
    f = fopen(path, "w");
    if (f) { fwrite(out, 1, len, f); fclose(f); }
    free(out);
    return f != 0;
}
