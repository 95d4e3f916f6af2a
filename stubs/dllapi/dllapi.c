/* STAND-IN of dllapi.dll (Apicrypt v1), for runs and tests on Linux: NOT THE REAL APICRYPT CIPHER.
   A plain reversible transform (the text XORed with the bytes of the key file, written in hex) behind the same
   entry points as MailStore's Module1 declares. Key files: {keyFolder}/clefs/{name}.1yy, a 224-byte header then
   the key bytes. Default key folder: $APICRYPT_KEYPATH, else $HOME/apicrypt/. Built by MailStore.csproj (gcc). */
#include <ctype.h>
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MARK "****APICRYPT STAND-IN****"
#define END "****FIN****"
#define PJMARK "APICRYPT-STAND-IN-PJ"

static void join(char *out, const char *folder, const char *name)
{
    size_t n = strlen(folder);
    snprintf(out, 1024, "%s%s%s", folder, n && folder[n - 1] != '/' && folder[n - 1] != '\\' ? "/" : "", name);
}

/* First key file name (no extension) of the folder, or the one named; 0 when found. */
static int findkey(const char *folder, const char *name, char *file, char *found)
{
    char dir[1024], best[256] = "";
    join(dir, folder, "clefs");
    DIR *d = opendir(dir);
    struct dirent *e;
    if (!d) return -1;
    while ((e = readdir(d)) != NULL) {
        char *dot = strrchr(e->d_name, '.');
        if (!dot || strlen(dot) != 4 || dot[1] != '1' || (size_t)(dot - e->d_name) >= sizeof best) continue;
        if (name && *name && ((size_t)(dot - e->d_name) != strlen(name) || strncmp(e->d_name, name, dot - e->d_name))) continue;
        if (!*best || strcmp(e->d_name, best) < 0) strcpy(best, e->d_name);
    }
    closedir(d);
    if (!*best) return -1;
    if (file) join(file, dir, best);
    if (found) { strcpy(found, best); *strrchr(found, '.') = 0; }
    return 0;
}

static unsigned char *readfile(const char *path, long *len)
{
    FILE *f = fopen(path, "rb");
    unsigned char *data;
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    *len = ftell(f);
    fseek(f, 0, SEEK_SET);
    data = malloc(*len + 1);
    if (fread(data, 1, *len, f) != (size_t)*len) { free(data); data = NULL; }
    fclose(f);
    if (data) data[*len] = 0;
    return data;
}

/* The key bytes (after the 224-byte header). */
static unsigned char *loadkey(const char *folder, const char *name, long *len, char *found)
{
    char file[1024];
    unsigned char *data, *key;
    if (findkey(folder, name, file, found) != 0 || !(data = readfile(file, len))) return NULL;
    if (*len <= 224) { free(data); return NULL; }
    *len -= 224;
    key = malloc(*len);
    memcpy(key, data + 224, *len);
    free(data);
    return key;
}

static void transform(unsigned char *data, long n, const unsigned char *key, long klen)
{
    for (long i = 0; i < n; i++) data[i] ^= key[i % klen];
}

int APICheminParDefaut(char *keyPath)
{
    const char *env = getenv("APICRYPT_KEYPATH"), *home = getenv("HOME");
    if (env && *env) snprintf(keyPath, 260, "%s", env);
    else snprintf(keyPath, 260, "%s/apicrypt/", home ? home : ".");
    return 0;
}

int APIClefParDefaut(char *keypath, char *userKey)
{
    return findkey(keypath, NULL, NULL, userKey);
}

int APICcrypterMem2(char *donnees, char **resultat, char *Username, char *keyFolderPath, char *fieldto, char *fieldcc, char *fieldbcc)
{
    long klen, n = (long)strlen(donnees);
    char name[256];
    unsigned char *key = loadkey(keyFolderPath, Username, &klen, name), *data;
    char *out, *p;
    if (!key) return -1;
    data = (unsigned char *)strdup(donnees);
    transform(data, n, key, klen);
    out = p = malloc(strlen(MARK) + strlen(name) + 2 * n + n / 32 * 2 + strlen(END) + 16);
    p += sprintf(p, "%s %s\r\n", MARK, name);
    for (long i = 0; i < n; i++) p += sprintf(p, "%02X%s", data[i], (i % 32 == 31 || i == n - 1) ? "\r\n" : "");
    sprintf(p, "%s\r\n", END);
    free(data);
    free(key);
    *resultat = out;
    return 0;
}

int APIDecrypterMem4(char *donnees, char **resultat, char *keyFolderPath, char *messageid)
{
    char *start = strstr(donnees, MARK), name[256], *p;
    long klen, n = 0;
    unsigned char *key, *out;
    unsigned int byte;
    if (!start || sscanf(start + strlen(MARK), " %255s", name) != 1) return 1;
    if (!(key = loadkey(keyFolderPath, name, &klen, NULL))) return -1;
    p = strchr(start, '\n');
    out = malloc(strlen(donnees) / 2 + 1);
    while (p && *p && strncmp(p, END, strlen(END)) != 0) {
        if (isxdigit((unsigned char)p[0]) && isxdigit((unsigned char)p[1]) && sscanf(p, "%2X", &byte) == 1) { out[n++] = (unsigned char)byte; p += 2; }
        else p++;
    }
    transform(out, n, key, klen);
    out[n] = 0;
    free(key);
    *resultat = (char *)out;
    return 0;
}

void APICApicDisposePtr(char *data)
{
    free(data);
}

int APICrypterPieceJointe(char *fileNameSourceFile, char *fileNameDestFile, char *userKey, char *keypath, int format, int verbose)
{
    long klen, n;
    char name[256];
    const char *base = strrchr(fileNameSourceFile, '/');
    unsigned char *key = loadkey(keypath, userKey, &klen, name), *data;
    FILE *f;
    if (!key) return -1;
    if (!(data = readfile(fileNameSourceFile, &n)) || !(f = fopen(fileNameDestFile, "wb"))) { free(key); free(data); return -2; }
    transform(data, n, key, klen);
    fprintf(f, "%s %s %s\n", PJMARK, name, base ? base + 1 : fileNameSourceFile);
    fwrite(data, 1, n, f);
    fclose(f);
    free(data);
    free(key);
    return 0;
}

int APIDecrypterPJ(char *fileNameSourceFile, char *pathDestFiles, char *keypath, int verbose)
{
    long klen, n;
    char name[256], file[256], dest[1024];
    unsigned char *data = readfile(fileNameSourceFile, &n), *key, *body;
    FILE *f;
    if (!data) return -2;
    if (strncmp((char *)data, PJMARK " ", strlen(PJMARK) + 1) || sscanf((char *)data + strlen(PJMARK), " %255s %255s", name, file) != 2
        || !(body = (unsigned char *)strchr((char *)data, '\n'))) { free(data); return 1; }
    body++;
    if (!(key = loadkey(keypath, name, &klen, NULL))) { free(data); return -1; }
    n -= body - data;
    transform(body, n, key, klen);
    join(dest, pathDestFiles, file);
    if ((f = fopen(dest, "wb")) != NULL) { fwrite(body, 1, n, f); fclose(f); }
    free(key);
    free(data);
    return f ? 0 : -2;
}

int APIGenererAccuse(char *typeaccuse, char *messageid, char *reponsearenvoyer)
{
    sprintf(reponsearenvoyer, "ACCUSE %s %s", typeaccuse, messageid);
    return 0;
}
