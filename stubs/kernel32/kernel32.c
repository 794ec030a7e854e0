/*
 * Stand-in for the two kernel32 private-profile functions that IniFile calls, which Linux lacks.
 * The build compiles it next to the program as libkernel32.so, so that Mono loads it for
 * DllImport("kernel32"). Sections and keys match whatever their case; a missing key gives the
 * default; the value read is cut to the buffer's size; a write creates the file, the section or
 * the key, or replaces the value.
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s)) s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1])) *--end = 0;
    return s;
}

/* Reads a line that is already trimmed: 1 for a section header (its name in *name), 2 for a
   key=value line (the key in *name, the value in *value), 0 for anything else. */
static int parse(char *s, char **name, char **value)
{
    char *mark;
    if (*s == '[' && (mark = strchr(s, ']')) != NULL) {
        *mark = 0;
        *name = trim(s + 1);
        return 1;
    }
    if (*s != ';' && (mark = strchr(s, '=')) != NULL) {
        *mark = 0;
        *name = trim(s);
        *value = trim(mark + 1);
        return 2;
    }
    return 0;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *path)
{
    char *line = NULL, *found = NULL, *name, *value;
    const char *result = def ? def : "";
    size_t cap = 0;
    int in_section = 0, n = 0, kind;
    FILE *f = fopen(path, "r");

    while (f && !found && getline(&line, &cap, f) != -1) {
        kind = parse(trim(line), &name, &value);
        if (kind == 1) in_section = strcasecmp(name, section) == 0;
        else if (kind == 2 && in_section && strcasecmp(name, key) == 0) found = strdup(value);
    }
    if (f) fclose(f);
    free(line);
    if (found) result = found;
    if (size > 0) {
        n = (int)strlen(result);
        if (n > size - 1) n = size - 1;
        memcpy(ret, result, n);
        ret[n] = 0;
    }
    free(found);
    return n;
}

long WritePrivateProfileString(const char *section, const char *key, const char *val,
                               const char *path)
{
    char **lines = NULL, *line = NULL, *copy, *name, *value;
    size_t count = 0, cap = 0, i;
    long at = -1, after = -1; /* the line that holds the key; the line a new key follows */
    int in_section = 0, kind;
    FILE *f = fopen(path, "r");

    while (f && getline(&line, &cap, f) != -1) {
        lines = realloc(lines, (count + 1) * sizeof *lines);
        lines[count++] = line;
        line = NULL;
        cap = 0;
    }
    if (f) fclose(f);
    free(line);

    for (i = 0; i < count && at < 0; i++) {
        copy = strdup(lines[i]);
        kind = parse(trim(copy), &name, &value);
        if (kind == 1) in_section = strcasecmp(name, section) == 0;
        if (in_section && kind != 0) after = (long)i;
        if (in_section && kind == 2 && strcasecmp(name, key) == 0) at = (long)i;
        free(copy);
    }

    f = fopen(path, "w");
    for (i = 0; f && i < count; i++) {
        if ((long)i == at) fprintf(f, "%s=%s\n", key, val);
        else fprintf(f, "%s%s", lines[i], strchr(lines[i], '\n') ? "" : "\n");
        if ((long)i == after && at < 0) fprintf(f, "%s=%s\n", key, val);
    }
    if (f && after < 0) fprintf(f, "[%s]\n%s=%s\n", section, key, val);
    for (i = 0; i < count; i++) free(lines[i]);
    free(lines);
    if (!f) return 0;
    return fclose(f) == 0;
}
