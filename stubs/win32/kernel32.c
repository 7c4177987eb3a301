/* Stand-in for Windows kernel32 under Mono: the INI profile functions do the real work on the file; SetProcessWorkingSetSize does nothing. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* A piece of text [s, e). */
typedef struct { const char *s, *e; } span;

/* A growing buffer. */
typedef struct { char *p; size_t n, cap; } buf;

static void add(buf *b, const char *s, size_t n)
{
    if (b->n + n + 1 > b->cap) {
        b->cap = (b->n + n + 1) * 2;
        b->p = realloc(b->p, b->cap);
    }
    memcpy(b->p + b->n, s, n);
    b->n += n;
    b->p[b->n] = 0;
}

static void adds(buf *b, const char *s) { add(b, s, strlen(s)); }

/* Adds one NUL-terminated item to a double-NUL list. */
static void item(buf *b, span t)
{
    add(b, t.s, t.e - t.s);
    add(b, "", 1);
}

/* Windows paths may come with backslashes: they become slashes. */
static char *path_of(const char *file)
{
    char *p = strdup(file), *c;
    for (c = p; *c; c++)
        if (*c == '\\') *c = '/';
    return p;
}

/* The whole file, NUL-terminated, or NULL when it cannot be read. */
static char *load(const char *file, size_t *len)
{
    char *path = path_of(file), *text = NULL;
    FILE *f = fopen(path, "rb");
    free(path);
    if (!f) return NULL;
    buf b = { 0 };
    char chunk[4096];
    size_t n;
    add(&b, "", 0);
    while ((n = fread(chunk, 1, sizeof chunk, f)) > 0) add(&b, chunk, n);
    fclose(f);
    text = b.p;
    *len = b.n;
    return text;
}

static int save(const char *file, buf *b)
{
    char *path = path_of(file);
    FILE *f = fopen(path, "wb");
    free(path);
    if (!f) return 0;
    int ok = fwrite(b->p ? b->p : "", 1, b->n, f) == b->n;
    return fclose(f) == 0 && ok;
}

static span trim(const char *s, const char *e)
{
    while (s < e && isspace((unsigned char)*s)) s++;
    while (e > s && isspace((unsigned char)e[-1])) e--;
    span t = { s, e };
    return t;
}

static int same(span a, const char *name)
{
    size_t n = strlen(name);
    return (size_t)(a.e - a.s) == n && strncasecmp(a.s, name, n) == 0;
}

/* One line of an INI file: a [section] header, a key[=value] entry, or neither (blank or ;comment). */
typedef struct {
    const char *start, *next; /* the line with its line break is [start, next) */
    int header, entry;
    span name, key, value, text;
} line;

static int next_line(const char **pos, const char *end, line *l)
{
    const char *s = *pos, *e = s;
    if (s >= end) return 0;
    while (e < end && *e != '\n') e++;
    l->start = s;
    l->next = *pos = e < end ? e + 1 : e;
    l->text = trim(s, e);
    l->header = l->entry = 0;
    if (l->text.s < l->text.e && *l->text.s == '[') {
        const char *c = l->text.s + 1;
        while (c < l->text.e && *c != ']') c++;
        l->header = 1;
        l->name = trim(l->text.s + 1, c);
    } else if (l->text.s < l->text.e && *l->text.s != ';') {
        const char *c = l->text.s;
        while (c < l->text.e && *c != '=') c++;
        l->entry = 1;
        l->key = trim(l->text.s, c);
        l->value = c < l->text.e ? trim(c + 1, l->text.e) : trim(c, c);
    }
    return 1;
}

/* Copies a double-NUL list into the caller's buffer the Windows way: cut short, it still ends in two NULs and gives size - 2. */
static int put_list(buf *list, char *out, int size)
{
    int n = (int)list->n;
    if (size < 2) {
        if (size == 1) out[0] = 0;
        return 0;
    }
    if (n + 1 <= size) {
        if (n) memcpy(out, list->p, n);
        out[n] = 0;
        if (n == 0) out[1] = 0;
        return n;
    }
    memcpy(out, list->p, size - 2);
    out[size - 2] = out[size - 1] = 0;
    return size - 2;
}

/* Copies one string, cut to size - 1 characters if need be; gives the length copied. */
static int put_string(span v, char *out, int size)
{
    int n = (int)(v.e - v.s);
    if (size <= 0) return 0;
    if (n > size - 1) n = size - 1;
    memcpy(out, v.s, n);
    out[n] = 0;
    return n;
}

/* With a NULL section: the section names; with a NULL key: the key names of the section; else the key's value
   (surrounding quotes dropped), or the default without its trailing blanks when the key is not there. */
int GetPrivateProfileString(const char *section, const char *key, const char *def, char *out, int size, const char *file)
{
    size_t len;
    char *text = load(file, &len);
    const char *pos = text, *end = text ? text + len : NULL;
    buf list = { 0 };
    int in = 0, result = -1;
    line l;
    add(&list, "", 0);
    while (text && next_line(&pos, end, &l)) {
        if (l.header) {
            in = section && same(l.name, section);
            if (!section) item(&list, l.name);
        } else if (in && l.entry && !key) {
            item(&list, l.key);
        } else if (in && l.entry && same(l.key, key)) {
            span v = l.value;
            if (v.e - v.s >= 2 && (*v.s == '"' || *v.s == '\'') && v.e[-1] == *v.s) v.s++, v.e--;
            result = put_string(v, out, size);
            break;
        }
    }
    if (!section || !key) result = put_list(&list, out, size);
    else if (result < 0) {
        span d = { def ? def : "", def ? def + strlen(def) : "" };
        while (d.e > d.s && d.e[-1] == ' ') d.e--;
        result = put_string(d, out, size);
    }
    free(list.p);
    free(text);
    return result;
}

int GetPrivateProfileStringA(const char *section, const char *key, const char *def, char *out, int size, const char *file)
{
    return GetPrivateProfileString(section, key, def, out, size, file);
}

int GetPrivateProfileSectionNamesA(char *out, int size, const char *file)
{
    return GetPrivateProfileString(NULL, NULL, NULL, out, size, file);
}

/* The section's entries as a double-NUL list of "key=value" lines. */
int GetPrivateProfileSection(const char *section, char *out, int size, const char *file)
{
    size_t len;
    char *text = load(file, &len);
    const char *pos = text, *end = text ? text + len : NULL;
    buf list = { 0 };
    int in = 0, result;
    line l;
    add(&list, "", 0);
    while (text && next_line(&pos, end, &l)) {
        if (l.header) in = same(l.name, section);
        else if (in && l.entry) item(&list, l.text);
    }
    result = put_list(&list, out, size);
    free(list.p);
    free(text);
    return result;
}

/* Rewrites the file: sets key=value in the section (making the file, section or key as needed), deletes the key
   (value NULL) or the whole section (key NULL); with body set, the section's entries become the body's lines. */
static int rewrite(const char *section, const char *key, const char *value, const char *body, int replace, const char *file)
{
    size_t len = 0;
    char *text = load(file, &len);
    const char *pos = text, *end = text ? text + len : NULL;
    buf out = { 0 }, blanks = { 0 }, entry = { 0 };
    int in = 0, found = 0, done = 0, ok;
    line l;
    if (section == NULL) {
        free(text);
        return 0;
    }
    add(&out, "", 0);
    add(&blanks, "", 0);
    if (replace) {
        for (const char *b = body; b && *b; b += strlen(b) + 1) adds(&entry, b), adds(&entry, "\r\n");
    } else if (key && value) {
        adds(&entry, key), adds(&entry, "="), adds(&entry, value), adds(&entry, "\r\n");
    }
    add(&entry, "", 0);
    while (text && next_line(&pos, end, &l)) {
        if (l.header) {
            if (in && !done && entry.n) add(&out, entry.p, entry.n), done = 1;
            add(&out, blanks.p, blanks.n), blanks.n = 0;
            in = same(l.name, section);
            found |= in;
            if (in && key == NULL && !replace) continue;
        } else if (in) {
            if (key == NULL && !replace) continue;
            if (replace && l.text.s < l.text.e) continue;
            if (l.text.s == l.text.e) {
                add(&blanks, l.start, l.next - l.start);
                continue;
            }
            add(&out, blanks.p, blanks.n), blanks.n = 0;
            if (l.entry && same(l.key, key)) {
                if (!done) add(&out, entry.p, entry.n);
                done = 1;
                continue;
            }
        }
        add(&out, l.start, l.next - l.start);
    }
    if (in && !done && entry.n) {
        if (out.n && out.p[out.n - 1] != '\n') adds(&out, "\r\n");
        add(&out, entry.p, entry.n);
    }
    add(&out, blanks.p, blanks.n);
    if (!found && entry.n) {
        if (out.n && out.p[out.n - 1] != '\n') adds(&out, "\r\n");
        adds(&out, "["), adds(&out, section), adds(&out, "]\r\n");
        add(&out, entry.p, entry.n);
    }
    ok = (!text && !entry.n) ? 1 : save(file, &out);
    free(text), free(out.p), free(blanks.p), free(entry.p);
    return ok;
}

long WritePrivateProfileString(const char *section, const char *key, const char *value, const char *file)
{
    return rewrite(section, key, value, NULL, 0, file);
}

/* body is a double-NUL list of "key=value" lines; NULL deletes the section. */
int WritePrivateProfileSection(const char *section, const char *body, const char *file)
{
    return body ? rewrite(section, "", NULL, body, 1, file) : rewrite(section, NULL, NULL, NULL, 0, file);
}

int SetProcessWorkingSetSize(void *process, int minSize, int maxSize)
{
    return 1;
}
