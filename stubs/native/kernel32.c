/*
 * STAND-IN for the INI functions of the Win32 kernel32.dll (GetPrivateProfileString and
 * WritePrivateProfileString), built as libkernel32.so and mapped by <dllmap> in
 * TORDEREL.Customizing.dll.config. Win32 semantics the callers rely on: section and key names
 * match without regard to case, values are trimmed, a missing file, section or key gives the
 * default, the result is cut to the buffer size; writing creates the file, the section and the
 * key, replaces an existing value, removes the key for a null value (the section for a null key).
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

/* Reads the whole file; returns NULL when it can't be read. */
static char *read_file(const char *file, long *len)
{
    FILE *f = fopen(file, "rb");
    char *buf;
    if (!f)
        return NULL;
    fseek(f, 0, SEEK_END);
    *len = ftell(f);
    fseek(f, 0, SEEK_SET);
    buf = malloc(*len + 1);
    *len = (long)fread(buf, 1, *len, f);
    buf[*len] = 0;
    fclose(f);
    return buf;
}

/* Trims [*b, *e) of blanks and line ends. */
static void trim(const char **b, const char **e)
{
    while (*b < *e && isspace((unsigned char)**b))
        (*b)++;
    while (*e > *b && isspace((unsigned char)(*e)[-1]))
        (*e)--;
}

static int same(const char *b, const char *e, const char *name)
{
    return (size_t)(e - b) == strlen(name) && strncasecmp(b, name, e - b) == 0;
}

/* Line kinds: 0 other, 1 section header (name in nb..ne), 2 key=value (key in nb..ne, value in vb..ve). */
static int parse_line(const char *line, const char *end, const char **nb, const char **ne, const char **vb, const char **ve)
{
    const char *b = line, *e = end, *eq;
    trim(&b, &e);
    if (b < e && *b == '[') {
        const char *close = memchr(b, ']', e - b);
        if (!close)
            return 0;
        *nb = b + 1;
        *ne = close;
        trim(nb, ne);
        return 1;
    }
    if (b == e || *b == ';')
        return 0;
    eq = memchr(b, '=', e - b);
    if (!eq)
        return 0;
    *nb = b;
    *ne = eq;
    trim(nb, ne);
    *vb = eq + 1;
    *ve = e;
    trim(vb, ve);
    return 2;
}

int GetPrivateProfileString(const char *app, const char *key, const char *def, char *ret, int size, const char *file)
{
    long len;
    char *buf = read_file(file, &len);
    const char *value = def ? def : "";
    size_t n = strlen(value);
    int in_section = 0;

    if (buf) {
        const char *p = buf, *end = buf + len;
        while (p < end) {
            const char *eol = memchr(p, '\n', end - p), *nb, *ne, *vb, *ve;
            int kind;
            if (!eol)
                eol = end;
            kind = parse_line(p, eol, &nb, &ne, &vb, &ve);
            if (kind == 1)
                in_section = same(nb, ne, app);
            else if (kind == 2 && in_section && same(nb, ne, key)) {
                if (ve - vb >= 2 && (*vb == '"' || *vb == '\'') && ve[-1] == *vb) {
                    vb++;
                    ve--;
                }
                value = vb;
                n = ve - vb;
                break;
            }
            p = eol + 1;
        }
    }
    if (size <= 0) {
        free(buf);
        return 0;
    }
    if (n > (size_t)size - 1)
        n = size - 1;
    memmove(ret, value, n);
    ret[n] = 0;
    free(buf);
    return (int)n;
}

int WritePrivateProfileString(const char *app, const char *key, const char *value, const char *file)
{
    long len = 0;
    char *buf = read_file(file, &len);
    const char *p, *end;
    const char *sec_start = NULL, *sec_end = NULL, *key_b = NULL, *key_e = NULL;
    int in_section = 0;
    FILE *f;

    if (!app)
        return 0;
    if (!buf) {
        buf = calloc(1, 1);
        len = 0;
    }
    p = buf;
    end = buf + len;
    /* Finds the section (header to the end of its last key line) and the key's line. */
    while (p < end) {
        const char *eol = memchr(p, '\n', end - p), *nb, *ne, *vb, *ve, *next;
        int kind;
        if (!eol)
            eol = end;
        next = eol < end ? eol + 1 : end;
        kind = parse_line(p, eol, &nb, &ne, &vb, &ve);
        if (kind == 1) {
            in_section = !sec_start && same(nb, ne, app);
            if (in_section)
                sec_start = sec_end = p;
        }
        if (in_section && kind != 0)
            sec_end = next;
        if (in_section && kind == 2 && key && !key_b && same(nb, ne, key)) {
            key_b = p;
            key_e = next;
        }
        p = next;
    }

    if ((!key && !sec_start) || (key && !value && !key_b)) {
        /* Nothing to remove. */
        free(buf);
        return 1;
    }
    f = fopen(file, "wb");
    if (!f) {
        free(buf);
        return 0;
    }
    if (!key) {
        /* A null key removes the whole section. */
        fwrite(buf, 1, sec_start - buf, f);
        fwrite(sec_end, 1, end - sec_end, f);
    } else if (key_b) {
        /* Replaces the key's line, or drops it for a null value. */
        fwrite(buf, 1, key_b - buf, f);
        if (value)
            fprintf(f, "%s=%s\r\n", key, value);
        fwrite(key_e, 1, end - key_e, f);
    } else if (sec_start) {
        /* Appends the key after the section's last entry. */
        fwrite(buf, 1, sec_end - buf, f);
        if (sec_end > buf && sec_end[-1] != '\n')
            fputs("\r\n", f);
        fprintf(f, "%s=%s\r\n", key, value);
        fwrite(sec_end, 1, end - sec_end, f);
    } else {
        /* Appends a new section at the end of the file. */
        fwrite(buf, 1, len, f);
        if (len > 0 && buf[len - 1] != '\n')
            fputs("\r\n", f);
        fprintf(f, "[%s]\r\n%s=%s\r\n", app, key, value);
    }
    fclose(f);
    free(buf);
    return 1;
}
