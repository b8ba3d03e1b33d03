/* Stand-in for the two INI functions of Windows' kernel32 that Program.cs calls through DllImport("kernel32"):
 * GetPrivateProfileString and WritePrivateProfileString, reading and writing INI text files. Built by the build into
 * libkernel32.so beside Lanlaren.exe, where Mono's DllImport finds it. Backslashes in the path become '/'. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

/* Copies the path with '\' turned into '/'. */
static char *unixPath(const char *path)
{
    char *p = strdup(path);
    for (char *c = p; *c; c++)
    {
        if (*c == '\\')
        {
            *c = '/';
        }
    }
    return p;
}

/* Trims white space at both ends in place; returns the start. */
static char *trim(char *s)
{
    while (isspace((unsigned char)*s))
    {
        s++;
    }
    char *e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1]))
    {
        *--e = '\0';
    }
    return s;
}

/* True when the line is the header of the section (case-insensitive). */
static int isSection(char *line, const char *section)
{
    char *t = trim(line);
    size_t n = strlen(t);
    if (n < 2 || t[0] != '[' || t[n - 1] != ']')
    {
        return 0;
    }
    t[n - 1] = '\0';
    int match = strcasecmp(trim(t + 1), section) == 0;
    t[n - 1] = ']';
    return match;
}

/* Returns the key of a "key=value" line in key (trimmed), or 0 when the line has none. */
static int keyOf(const char *line, char *key, size_t size)
{
    const char *eq = strchr(line, '=');
    if (eq == NULL || (size_t)(eq - line) >= size)
    {
        return 0;
    }
    memcpy(key, line, eq - line);
    key[eq - line] = '\0';
    char *t = trim(key);
    memmove(key, t, strlen(t) + 1);
    return 1;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *retVal, int size, const char *filePath)
{
    const char *result = def ? def : "";
    char line[4096], k[4096], found[4096];
    char *path = unixPath(filePath);
    FILE *f = fopen(path, "r");
    free(path);
    if (f != NULL)
    {
        int inSection = 0;
        while (fgets(line, sizeof line, f))
        {
            char copy[4096];
            strcpy(copy, line);
            if (trim(copy)[0] == '[')
            {
                inSection = isSection(line, section);
            }
            else if (inSection && keyOf(line, k, sizeof k) && strcasecmp(k, key) == 0)
            {
                strcpy(found, trim(strchr(line, '=') + 1));
                result = found;
                break;
            }
        }
        fclose(f);
    }
    if (size <= 0)
    {
        return 0;
    }
    strncpy(retVal, result, size - 1);
    retVal[size - 1] = '\0';
    return (int)strlen(retVal);
}

long WritePrivateProfileString(const char *section, const char *key, const char *val, const char *filePath)
{
    char *path = unixPath(filePath);
    char *text = NULL;
    size_t len = 0;
    FILE *f = fopen(path, "r");
    if (f != NULL)
    {
        fseek(f, 0, SEEK_END);
        len = (size_t)ftell(f);
        fseek(f, 0, SEEK_SET);
        text = malloc(len + 1);
        len = fread(text, 1, len, f);
        text[len] = '\0';
        fclose(f);
    }
    f = fopen(path, "w");
    free(path);
    if (f == NULL)
    {
        free(text);
        return 0;
    }
    int inSection = 0, sectionSeen = 0, written = 0;
    char k[4096];
    char *line = text ? strtok(text, "\n") : NULL;
    for (; line != NULL; line = strtok(NULL, "\n"))
    {
        char copy[4096];
        strncpy(copy, line, sizeof copy - 1);
        copy[sizeof copy - 1] = '\0';
        if (trim(copy)[0] == '[')
        {
            if (inSection && !written)
            {
                fprintf(f, "%s=%s\n", key, val);
                written = 1;
            }
            inSection = isSection(line, section);
            sectionSeen |= inSection;
        }
        else if (inSection && keyOf(line, k, sizeof k) && strcasecmp(k, key) == 0)
        {
            if (!written)
            {
                fprintf(f, "%s=%s\n", key, val);
                written = 1;
            }
            continue;
        }
        fprintf(f, "%s\n", line);
    }
    if (!written)
    {
        if (!sectionSeen)
        {
            fprintf(f, "[%s]\n", section);
        }
        fprintf(f, "%s=%s\n", key, val);
    }
    fclose(f);
    free(text);
    return 1;
}
