/* Stand-in for IIT's native EUSignCP library (libEUSignCP), which can't be had here. It exports the functions
   that 022's wrapper reaches for enveloping and developing data and files, password protection, contexts and
   private keys, client/server sessions, the secure-connection client, transport/crypto headers and raw hash
   verification, and does reversible work instead of real cryptography: data is XORed with a key stream (from
   the password, the session key, or a fixed envelope key) and wrapped in small tagged formats, so that what is enveloped
   develops back, what a password protects unprotects with it alone, and a session pair exchanges data.
   A certificate's serial is the serial number of its DER (the hex of a hash of its bytes when they aren't DER);
   an envelope names its recipients by serial (or by organisation code), and a key develops it when its
   certificate's serial (or code) is among them. A private key is its certificate protected by its password, as
   EUProtectDataByPassword makes it; the key media device is a file in the working directory. */
#define _GNU_SOURCE
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <stdio.h>

#define EU_ERROR_NONE 0x0000
#define EU_ERROR_BAD_PARAMETER 0x0002
#define EU_ERROR_BAD_DATA 0x0010
#define EU_ERROR_BAD_PASSWORD 0x0013
#define EU_ERROR_NOT_RECIPIENT 0x0014
#define EU_ERROR_NOT_FOUND 0x0015
#define EU_ERROR_BAD_SIGNATURE 0x0016

typedef unsigned char BYTE;
typedef uint32_t DWORD;
typedef struct { uint16_t year, month, dayOfWeek, day, hour, minute, second, milliseconds; } SYSTEMTIME;
/* the layout IEUSignCP.Core.cs reads (NATIVE_SUBJECT_INFO): sign, sender, certificate and owner infos */
typedef struct { int filled; char *issuer, *issuerCN, *serial, *subject, *subjectCN; int timeAvail; SYSTEMTIME time; } SUBJECT_INFO;
typedef struct { BYTE *cert; DWORD certLen; } PRIVATE_KEY;
typedef struct { int isServer, initialized; uint32_t nonce, key; } SESSION;

static const char ISSUER[] = "O=Stand-in CA;CN=Stand-in CA";

/* ---- memory, strings, key stream ---- */
void EUFreeMemory(void *memory) { free(memory); }
void EUCtxFreeMemory(void *context, void *memory) { (void)context; free(memory); }

static char *dup(const char *s) { char *r = malloc(strlen(s) + 1); strcpy(r, s); return r; }
static BYTE *copy(const BYTE *data, DWORD len) { BYTE *r = malloc(len ? len : 1); memcpy(r, data, len); return r; }
static uint32_t hash(const BYTE *data, size_t len) { uint32_t h = 2166136261u; while (len--) h = (h ^ *data++) * 16777619u; return h; }
static void xor_stream(BYTE *data, DWORD len, uint32_t key) {
    for (DWORD i = 0; i < len; i++) { key = key * 1103515245u + 12345u; data[i] ^= (BYTE)(key >> 16); }
}
/* a DER header at *p with this tag: moves past it and gives the length of the contents, 0 if they don't fit */
static int der(const BYTE **p, const BYTE *end, BYTE tag, DWORD *len) {
    DWORD n, k;
    if (end - *p < 2 || **p != tag) return 0;
    n = (*p)[1]; *p += 2;
    if (n & 0x80) {
        if ((k = n & 0x7F) > 3 || (DWORD)(end - *p) < k) return 0;
        for (n = 0; k--; ) n = n << 8 | *(*p)++;
    }
    *len = n;
    return (DWORD)(end - *p) >= n;
}
/* Certificate ::= SEQUENCE { tbsCertificate SEQUENCE { [0] version OPTIONAL, serialNumber INTEGER, ... } ... } */
static char *serial_of(const BYTE *cert, DWORD len) {
    const BYTE *p = cert, *end = cert + len; DWORD n; char *s;
    if (cert && der(&p, end, 0x30, &n) && der(&p, end, 0x30, &n) && (p == end || *p != 0xA0 || (der(&p, end, 0xA0, &n) && (p += n)))
        && der(&p, end, 0x02, &n) && n) {
        s = malloc(2 * n + 1);
        for (DWORD i = 0; i < n; i++) sprintf(s + 2 * i, "%02X", p[i]);
        return s;
    }
    s = malloc(9); sprintf(s, "%08X", cert ? hash(cert, len) : 0);
    return s;
}
/* takes the serial it is given */
static void fill_info(SUBJECT_INFO *info, char *serial, const char *subjectCN) {
    char subject[128];
    memset(info, 0, sizeof *info);
    info->filled = 1;
    info->issuer = dup(ISSUER); info->issuerCN = dup("Stand-in CA"); info->serial = serial;
    snprintf(subject, sizeof subject, "CN=%s", subjectCN);
    info->subject = dup(subject); info->subjectCN = dup(subjectCN);
}
static void free_info(SUBJECT_INFO *info) {
    if (!info || !info->filled) return;
    free(info->issuer); free(info->issuerCN); free(info->serial); free(info->subject); free(info->subjectCN);
    info->filled = 0;
}
void EUFreeSignInfo(SUBJECT_INFO *info) { free_info(info); }
void EUCtxFreeSignInfo(void *context, SUBJECT_INFO *info) { (void)context; free_info(info); }
void EUFreeSenderInfo(SUBJECT_INFO *info) { free_info(info); }
void EUCtxFreeSenderInfo(void *context, SUBJECT_INFO *info) { (void)context; free_info(info); }
int EUFreeCertificateInfo(SUBJECT_INFO *info) { free_info(info); return EU_ERROR_NONE; }
int EUFreeCertificateInfoEx(SUBJECT_INFO *info) { free_info(info); free(info); return EU_ERROR_NONE; }
int EUCtxFreeCertificateInfoEx(void *context, SUBJECT_INFO *info) { (void)context; return EUFreeCertificateInfoEx(info); }
int EUCtxFreeCertOwnerInfo(void *context, SUBJECT_INFO *info) { (void)context; free_info(info); return EU_ERROR_NONE; }
int EUFreeCertOwnerInfo(SUBJECT_INFO *info) { free_info(info); return EU_ERROR_NONE; }

/* ---- base64, for the string forms ---- */
static const char B64[] = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";
static char *to_base64(const BYTE *data, DWORD len) {
    char *out = malloc(4 * ((len + 2) / 3) + 1), *p = out;
    for (DWORD i = 0; i < len; i += 3) {
        uint32_t v = data[i] << 16 | (i + 1 < len ? data[i + 1] << 8 : 0) | (i + 2 < len ? data[i + 2] : 0);
        *p++ = B64[v >> 18 & 63]; *p++ = B64[v >> 12 & 63];
        *p++ = i + 1 < len ? B64[v >> 6 & 63] : '='; *p++ = i + 2 < len ? B64[v & 63] : '=';
    }
    *p = 0;
    return out;
}
static BYTE *from_base64(const char *text, DWORD *len) {
    size_t n = strlen(text); BYTE *out = malloc(n / 4 * 3 + 1); uint32_t v = 0; int bits = 0; *len = 0;
    for (size_t i = 0; i < n && text[i] != '='; i++) {
        const char *c = strchr(B64, text[i]);
        if (!c) continue;
        v = v << 6 | (uint32_t)(c - B64); bits += 6;
        if (bits >= 8) { bits -= 8; out[(*len)++] = (BYTE)(v >> bits); }
    }
    return out;
}
/* an input given as a string (base64) or as bytes; *owned tells whether to free it */
static const BYTE *input(const char *text, const BYTE *data, DWORD len, DWORD *outLen, BYTE **owned) {
    *owned = NULL;
    if (text) { *owned = from_base64(text, outLen); return *owned; }
    *outLen = len; return data;
}
/* an output as a string (base64) or as bytes */
static int output(BYTE *data, DWORD len, char **text, BYTE **out, DWORD *outLen) {
    if (text) *text = to_base64(data, len);
    if (out) { *out = data; *outLen = len; } else free(data);
    return EU_ERROR_NONE;
}

/* ---- password protection: "EUPWD1" | hash(password) | data ^ stream(password) ---- */
int EUProtectDataByPassword(const BYTE *data, DWORD len, const char *password, char **text, BYTE **out, DWORD *outLen) {
    if (!data || !password) return EU_ERROR_BAD_PARAMETER;
    uint32_t key = hash((const BYTE *)password, strlen(password));
    BYTE *p = malloc(10 + len);
    memcpy(p, "EUPWD1", 6); memcpy(p + 6, &key, 4); memcpy(p + 10, data, len); xor_stream(p + 10, len, key);
    return output(p, 10 + len, text, out, outLen);
}
int EUUnprotectDataByPassword(const char *text, const BYTE *bin, DWORD binLen, const char *password, BYTE **data, DWORD *len) {
    DWORD size; BYTE *owned; uint32_t key, stored;
    if (!password) return EU_ERROR_BAD_PARAMETER;
    const BYTE *p = input(text, bin, binLen, &size, &owned);
    int result = p && size >= 10 && !memcmp(p, "EUPWD1", 6) ? EU_ERROR_NONE : EU_ERROR_BAD_DATA;
    key = hash((const BYTE *)password, strlen(password));
    if (result == EU_ERROR_NONE) { memcpy(&stored, p + 6, 4); if (stored != key) result = EU_ERROR_BAD_PASSWORD; }
    if (result == EU_ERROR_NONE) { *len = size - 10; *data = copy(p + 10, *len); xor_stream(*data, *len, key); }
    free(owned);
    return result;
}

/* ---- files, for the file forms of the data functions ---- */
static int read_file(const char *name, BYTE **data, DWORD *len) {
    FILE *f = name ? fopen(name, "rb") : NULL;
    long size;
    if (!f) return EU_ERROR_BAD_PARAMETER;
    fseek(f, 0, SEEK_END); size = ftell(f); rewind(f);
    *data = malloc(size ? size : 1); *len = (DWORD)fread(*data, 1, size, f);
    fclose(f);
    return EU_ERROR_NONE;
}
/* writes and frees the data */
static int write_file(const char *name, BYTE *data, DWORD len) {
    FILE *f = name ? fopen(name, "wb") : NULL;
    int written = f && fwrite(data, 1, len, f) == len;
    if (f) fclose(f);
    free(data);
    return written ? EU_ERROR_NONE : EU_ERROR_BAD_PARAMETER;
}

/* ---- envelopes: "EUENV2" | flags | n | (len, recipient)* | senderLen | sender | dataLen | data ^ stream;
   a recipient is a certificate's serial or "O=" and an organisation code ---- */
static void put32(BYTE **p, uint32_t v) { memcpy(*p, &v, 4); *p += 4; }
static int get32(const BYTE **p, const BYTE *end, uint32_t *v) { if (end - *p < 4) return 0; memcpy(v, *p, 4); *p += 4; return 1; }
static const uint32_t ENVELOPE_KEY = 0x45555349u;
#define DYNAMIC_KEY 1
#define MAX_RECIPIENTS 64

typedef struct { int n; char *id[MAX_RECIPIENTS]; } RECIPIENTS;
static void free_recipients(RECIPIENTS *r) { while (r->n) free(r->id[--r->n]); }
static int add_recipient(RECIPIENTS *r, char *id) {
    if (r->n == MAX_RECIPIENTS) { free(id); return EU_ERROR_BAD_PARAMETER; }
    r->id[r->n++] = id;
    return EU_ERROR_NONE;
}
static int by_certs(RECIPIENTS *r, int n, BYTE **certs, DWORD *lens) {
    int result = n > 0 && certs && lens ? EU_ERROR_NONE : EU_ERROR_BAD_PARAMETER;
    for (int i = 0; i < n && result == EU_ERROR_NONE; i++) result = add_recipient(r, serial_of(certs[i], lens[i]));
    return result;
}
/* issuers and serials: strings one after another, each zero-terminated, and one more zero at the end */
static int by_serials(RECIPIENTS *r, const char *issuers, const char *serials) {
    int result = issuers && serials && *serials ? EU_ERROR_NONE : EU_ERROR_BAD_PARAMETER;
    for (; result == EU_ERROR_NONE && *serials; issuers += strlen(issuers) + 1, serials += strlen(serials) + 1)
        result = *issuers ? add_recipient(r, dup(serials)) : EU_ERROR_BAD_PARAMETER;
    return result;
}

static void envelop(const RECIPIENTS *r, uint32_t flags, const BYTE *sender, DWORD senderLen, const BYTE *data, DWORD len, BYTE **out, DWORD *outLen) {
    DWORD size = 6 + 4 + 4 + 4 + senderLen + 4 + len;
    for (int i = 0; i < r->n; i++) size += 4 + (DWORD)strlen(r->id[i]);
    BYTE *env = malloc(size), *p = env;
    memcpy(p, "EUENV2", 6); p += 6;
    put32(&p, flags); put32(&p, (uint32_t)r->n);
    for (int i = 0; i < r->n; i++) { DWORD n = (DWORD)strlen(r->id[i]); put32(&p, n); memcpy(p, r->id[i], n); p += n; }
    put32(&p, senderLen); if (senderLen) memcpy(p, sender, senderLen); p += senderLen;
    put32(&p, len); if (len) memcpy(p, data, len); xor_stream(p, len, ENVELOPE_KEY);
    *out = env; *outLen = size;
}
typedef struct { uint32_t flags, n; const BYTE *id[MAX_RECIPIENTS]; uint32_t idLen[MAX_RECIPIENTS]; const BYTE *sender; uint32_t senderLen; const BYTE *data; uint32_t len; } ENVELOPE;
static int parse_envelope(const BYTE *env, DWORD size, ENVELOPE *e) {
    const BYTE *p = env + 6, *end = env + size;
    if (!env || size < 6 || memcmp(env, "EUENV2", 6) || !get32(&p, end, &e->flags) || !get32(&p, end, &e->n) || e->n > MAX_RECIPIENTS)
        return EU_ERROR_BAD_DATA;
    for (uint32_t i = 0; i < e->n; i++) {
        if (!get32(&p, end, &e->idLen[i]) || (DWORD)(end - p) < e->idLen[i]) return EU_ERROR_BAD_DATA;
        e->id[i] = p; p += e->idLen[i];
    }
    if (!get32(&p, end, &e->senderLen) || (DWORD)(end - p) < e->senderLen) return EU_ERROR_BAD_DATA;
    e->sender = p; p += e->senderLen;
    if (!get32(&p, end, &e->len) || (DWORD)(end - p) < e->len) return EU_ERROR_BAD_DATA;
    e->data = p;
    return EU_ERROR_NONE;
}
/* an envelope given as a string (base64), as bytes, or (when file names one) in a file; *owned is what to free */
static int open_envelope(const char *text, const BYTE *bin, DWORD binLen, const char *file, ENVELOPE *e, BYTE **owned) {
    DWORD size; const BYTE *env;
    if (file && read_file(file, owned, &size)) { *owned = NULL; return EU_ERROR_BAD_PARAMETER; }
    env = file ? *owned : input(text, bin, binLen, &size, owned);
    return parse_envelope(env, size, e);
}
static int is_recipient(const ENVELOPE *e, const BYTE *cert, DWORD certLen) {
    char *serial = serial_of(cert, certLen);
    int found = 0;
    for (uint32_t i = 0; i < e->n && !found; i++)
        found = e->idLen[i] > 2 && !memcmp(e->id[i], "O=", 2)
            ? memmem(cert, certLen, e->id[i] + 2, e->idLen[i] - 2) != NULL
            : e->idLen[i] == strlen(serial) && !memcmp(e->id[i], serial, e->idLen[i]);
    free(serial);
    return found;
}
/* what the key's certificate (if any) may develop; the sender's info */
static int develop(const char *text, const BYTE *bin, DWORD binLen, const char *envFile, const PRIVATE_KEY *key,
                   BYTE **data, DWORD *len, SUBJECT_INFO *sender) {
    BYTE *owned; ENVELOPE e;
    int result = open_envelope(text, bin, binLen, envFile, &e, &owned);
    if (result == EU_ERROR_NONE && key && !is_recipient(&e, key->cert, key->certLen)) result = EU_ERROR_NOT_RECIPIENT;
    if (result == EU_ERROR_NONE) {
        *data = copy(e.data, e.len); *len = e.len; xor_stream(*data, e.len, ENVELOPE_KEY);
        if (sender) fill_info(sender, serial_of(e.sender, e.senderLen), e.senderLen ? "Sender" : "Dynamic key");
    }
    free(owned);
    return result;
}
static int develop_file(const char *envFile, const PRIVATE_KEY *key, const char *file, SUBJECT_INFO *sender) {
    BYTE *data; DWORD len;
    int result = develop(NULL, NULL, 0, envFile, key, &data, &len, sender);
    return result ? result : write_file(file, data, len);
}
/* the data to the recipients, as a string or bytes or (when file names the output) into a file; frees the recipients */
static int envelop_to(RECIPIENTS *r, int result, uint32_t flags, const PRIVATE_KEY *key, const BYTE *data, DWORD len,
                      char **envText, BYTE **env, DWORD *envLen, const char *file) {
    BYTE *out; DWORD outLen;
    if (result == EU_ERROR_NONE && !data) result = EU_ERROR_BAD_PARAMETER;
    if (result == EU_ERROR_NONE) {
        envelop(r, flags, key ? key->cert : NULL, key ? key->certLen : 0, data, len, &out, &outLen);
        result = file ? write_file(file, out, outLen) : output(out, outLen, envText, env, envLen);
    }
    free_recipients(r);
    return result;
}
static int envelop_file_to(RECIPIENTS *r, int result, uint32_t flags, const PRIVATE_KEY *key, const char *file, const char *envFile) {
    BYTE *data = NULL; DWORD len;
    if (result == EU_ERROR_NONE) result = read_file(file, &data, &len);
    result = envelop_to(r, result, flags, key, data, len, NULL, NULL, NULL, envFile);
    free(data);
    return result;
}

int EUEnvelopDataToRecipientsEx(int n, BYTE **certs, DWORD *lens, int appendType, int signData, const BYTE *data, DWORD len,
                                char **envText, BYTE **env, DWORD *envLen) {
    (void)appendType; (void)signData; RECIPIENTS r = { 0 };
    return envelop_to(&r, by_certs(&r, n, certs, lens), 0, NULL, data, len, envText, env, envLen, NULL);
}
int EUEnvelopFileToRecipientsEx(int n, BYTE **certs, DWORD *lens, int appendType, int signData, const char *file, const char *envFile) {
    (void)appendType; (void)signData; RECIPIENTS r = { 0 };
    return envelop_file_to(&r, by_certs(&r, n, certs, lens), 0, NULL, file, envFile);
}
int EUEnvelopDataEx(const char *issuers, const char *serials, int signData, const BYTE *data, DWORD len, char **envText, BYTE **env, DWORD *envLen) {
    (void)signData; RECIPIENTS r = { 0 };
    return envelop_to(&r, by_serials(&r, issuers, serials), 0, NULL, data, len, envText, env, envLen, NULL);
}
int EUEnvelopDataToRecipientsWithOCode(const char *code, int appendType, int signData, const BYTE *data, DWORD len,
                                       char **envText, BYTE **env, DWORD *envLen) {
    (void)appendType; (void)signData; RECIPIENTS r = { 0 };
    char *id = NULL;
    if (code && *code) { id = malloc(strlen(code) + 3); sprintf(id, "O=%s", code); }
    return envelop_to(&r, id ? add_recipient(&r, id) : EU_ERROR_BAD_PARAMETER, 0, NULL, data, len, envText, env, envLen, NULL);
}
/* dynamic key: made with a key of the moment, not the sender's */
int EUEnvelopDataExWithDynamicKey(const char *issuers, const char *serials, int signData, int appendCert, const BYTE *data, DWORD len,
                                  char **envText, BYTE **env, DWORD *envLen) {
    (void)signData; (void)appendCert; RECIPIENTS r = { 0 };
    return envelop_to(&r, by_serials(&r, issuers, serials), DYNAMIC_KEY, NULL, data, len, envText, env, envLen, NULL);
}
int EUEnvelopFileExWithDynamicKey(const char *issuers, const char *serials, int signData, int appendCert, const char *file, const char *envFile) {
    (void)signData; (void)appendCert; RECIPIENTS r = { 0 };
    return envelop_file_to(&r, by_serials(&r, issuers, serials), DYNAMIC_KEY, NULL, file, envFile);
}
int EUEnvelopDataToRecipientsWithDynamicKey(int n, BYTE **certs, DWORD *lens, int signData, int appendCert, const BYTE *data, DWORD len,
                                            char **envText, BYTE **env, DWORD *envLen) {
    (void)signData; (void)appendCert; RECIPIENTS r = { 0 };
    return envelop_to(&r, by_certs(&r, n, certs, lens), DYNAMIC_KEY, NULL, data, len, envText, env, envLen, NULL);
}
int EUEnvelopFileToRecipientsWithDynamicKey(int n, BYTE **certs, DWORD *lens, int signData, int appendCert, const char *file, const char *envFile) {
    (void)signData; (void)appendCert; RECIPIENTS r = { 0 };
    return envelop_file_to(&r, by_certs(&r, n, certs, lens), DYNAMIC_KEY, NULL, file, envFile);
}
int EUDevelopDataEx(const char *envText, const BYTE *env, DWORD envLen, const BYTE *senderCert, DWORD senderLen,
                    BYTE **data, DWORD *len, SUBJECT_INFO *sender) {
    (void)senderCert; (void)senderLen;
    return develop(envText, env, envLen, NULL, NULL, data, len, sender);
}
int EUDevelopFileEx(const char *envFile, const BYTE *senderCert, DWORD senderLen, const char *file, SUBJECT_INFO *sender) {
    (void)senderCert; (void)senderLen;
    return develop_file(envFile, NULL, file, sender);
}

/* ---- appending a recipient: the data enveloped again to the previous envelope's recipients and one more, the
   holder of the key (Ctx forms), else the given sender's certificate, else the certificate the envelope carries ---- */
static int append(const BYTE *added, DWORD addedLen, const BYTE *data, DWORD len, const char *prevText, const BYTE *prev, DWORD prevLen,
                  const char *prevFile, char **envText, BYTE **env, DWORD *envLen, const char *file) {
    RECIPIENTS r = { 0 }; BYTE *owned; ENVELOPE e = { 0 };
    int result = open_envelope(prevText, prev, prevLen, prevFile, &e, &owned);
    PRIVATE_KEY sender = { (BYTE *)e.sender, e.senderLen };
    if (result == EU_ERROR_NONE && !(added && addedLen) && !(added = e.sender, addedLen = e.senderLen)) result = EU_ERROR_NOT_FOUND;
    for (uint32_t i = 0; result == EU_ERROR_NONE && i < e.n; i++) {
        char *id = malloc(e.idLen[i] + 1); memcpy(id, e.id[i], e.idLen[i]); id[e.idLen[i]] = 0;
        result = add_recipient(&r, id);
    }
    if (result == EU_ERROR_NONE) result = add_recipient(&r, serial_of(added, addedLen));
    result = envelop_to(&r, result, e.flags, e.senderLen ? &sender : NULL, data, len, envText, env, envLen, file);
    free(owned);
    return result;
}
static int append_data(const BYTE *added, DWORD addedLen, const BYTE *data, DWORD len, const char *prevText, const BYTE *prev, DWORD prevLen,
                       char **envText, BYTE **env, DWORD *envLen) {
    return append(added, addedLen, data, len, prevText, prev, prevLen, NULL, envText, env, envLen, NULL);
}
static int append_file(const BYTE *added, DWORD addedLen, const char *file, const char *prevFile, const char *envFile) {
    BYTE *data; DWORD len;
    int result = read_file(file, &data, &len);
    if (result) return result;
    result = append(added, addedLen, data, len, NULL, NULL, 0, prevFile, NULL, NULL, NULL, envFile);
    free(data);
    return result;
}
int EUEnvelopAppendData(const BYTE *data, DWORD len, const char *prevText, const BYTE *prev, DWORD prevLen, char **envText, BYTE **env, DWORD *envLen) {
    return append_data(NULL, 0, data, len, prevText, prev, prevLen, envText, env, envLen);
}
int EUEnvelopAppendDataEx(const BYTE *data, DWORD len, const BYTE *senderCert, DWORD senderLen, const char *prevText, const BYTE *prev, DWORD prevLen,
                          char **envText, BYTE **env, DWORD *envLen) {
    return append_data(senderCert, senderLen, data, len, prevText, prev, prevLen, envText, env, envLen);
}
int EUEnvelopAppendFile(const char *file, const char *prevFile, const char *envFile) { return append_file(NULL, 0, file, prevFile, envFile); }
int EUEnvelopAppendFileEx(const char *file, const BYTE *senderCert, DWORD senderLen, const char *prevFile, const char *envFile) {
    return append_file(senderCert, senderLen, file, prevFile, envFile);
}
int EUCtxEnvelopAppendData(PRIVATE_KEY *key, const BYTE *data, DWORD len, const BYTE *senderCert, DWORD senderLen, const BYTE *prev, DWORD prevLen,
                           BYTE **env, DWORD *envLen) {
    (void)senderCert; (void)senderLen;
    return key ? append_data(key->cert, key->certLen, data, len, NULL, prev, prevLen, NULL, env, envLen) : EU_ERROR_BAD_PARAMETER;
}
int EUCtxEnvelopAppendFile(PRIVATE_KEY *key, const char *file, const BYTE *senderCert, DWORD senderLen, const char *prevFile, const char *envFile) {
    (void)senderCert; (void)senderLen;
    return key ? append_file(key->cert, key->certLen, file, prevFile, envFile) : EU_ERROR_BAD_PARAMETER;
}

/* ---- contexts and private keys: a key is its certificate protected by the key's password ---- */
int EUCtxCreate(void **context) { *context = calloc(1, sizeof(int)); return EU_ERROR_NONE; }
int EUCtxFree(void *context) { free(context); return EU_ERROR_NONE; }
int EUCtxSetParameter(void *context, const char *name, const void *value, DWORD size) {
    return context && name && value && size ? EU_ERROR_NONE : EU_ERROR_BAD_PARAMETER;
}
int EUCtxReadPrivateKeyBinary(void *context, const BYTE *key, DWORD len, const char *password, void **privateKey, SUBJECT_INFO *owner) {
    BYTE *cert; DWORD certLen;
    if (!context || !key || !len || !password || !*password) return EU_ERROR_BAD_PARAMETER;
    int result = EUUnprotectDataByPassword(NULL, key, len, password, &cert, &certLen);
    if (result) return result;
    PRIVATE_KEY *pk = malloc(sizeof *pk);
    pk->cert = cert; pk->certLen = certLen;
    *privateKey = pk;
    fill_info(owner, serial_of(cert, certLen), "Key owner");
    return EU_ERROR_NONE;
}
/* the key media device: the file EUSignCP-key-<type>-<device>.dat in the working directory holds its key */
typedef struct { int typeIndex, deviceIndex; char password[65]; } KEY_MEDIA;
int EUCtxReadPrivateKey(void *context, const KEY_MEDIA *media, void **privateKey, SUBJECT_INFO *owner) {
    char name[64]; BYTE *key; DWORD len;
    if (!media) return EU_ERROR_BAD_PARAMETER;
    snprintf(name, sizeof name, "EUSignCP-key-%d-%d.dat", media->typeIndex, media->deviceIndex);
    if (read_file(name, &key, &len)) return EU_ERROR_NOT_FOUND;
    int result = EUCtxReadPrivateKeyBinary(context, key, len, media->password, privateKey, owner);
    free(key);
    return result;
}
int EUCtxFreePrivateKey(PRIVATE_KEY *key) { if (key) { free(key->cert); free(key); } return EU_ERROR_NONE; }
int EUCtxEnvelopData(PRIVATE_KEY *key, int n, BYTE **certs, DWORD *lens, int appendType, int signData, int appendCert,
                     const BYTE *data, DWORD len, BYTE **env, DWORD *envLen) {
    (void)appendType; (void)signData; (void)appendCert; RECIPIENTS r = { 0 };
    return envelop_to(&r, key ? by_certs(&r, n, certs, lens) : EU_ERROR_BAD_PARAMETER, 0, key, data, len, NULL, env, envLen, NULL);
}
int EUCtxEnvelopFile(PRIVATE_KEY *key, int n, BYTE **certs, DWORD *lens, int appendType, int signData, int appendCert,
                     const char *file, const char *envFile) {
    (void)appendType; (void)signData; (void)appendCert; RECIPIENTS r = { 0 };
    return envelop_file_to(&r, key ? by_certs(&r, n, certs, lens) : EU_ERROR_BAD_PARAMETER, 0, key, file, envFile);
}
int EUCtxDevelopData(PRIVATE_KEY *key, const char *envText, const BYTE *env, DWORD envLen, const BYTE *senderCert, DWORD senderLen,
                     BYTE **data, DWORD *len, SUBJECT_INFO *sender) {
    (void)senderCert; (void)senderLen;
    return key ? develop(envText, env, envLen, NULL, key, data, len, sender) : EU_ERROR_BAD_PARAMETER;
}
int EUCtxDevelopFile(PRIVATE_KEY *key, const char *envFile, const BYTE *senderCert, DWORD senderLen, const char *file, SUBJECT_INFO *sender) {
    (void)senderCert; (void)senderLen;
    return key ? develop_file(envFile, key, file, sender) : EU_ERROR_BAD_PARAMETER;
}
/* the sender of an envelope: its certificate, or a dynamic key */
static int sender_info(const char *text, const BYTE *bin, DWORD binLen, const char *file,
                       int *dynamicKey, SUBJECT_INFO **info, BYTE **cert, DWORD *certLen) {
    BYTE *owned; ENVELOPE e;
    int result = open_envelope(text, bin, binLen, file, &e, &owned);
    if (result == EU_ERROR_NONE && !e.senderLen && !(e.flags & DYNAMIC_KEY)) result = EU_ERROR_NOT_FOUND;
    if (result == EU_ERROR_NONE) {
        *dynamicKey = (e.flags & DYNAMIC_KEY) != 0;
        *info = malloc(sizeof **info);
        fill_info(*info, serial_of(e.sender, e.senderLen), e.senderLen ? "Sender" : "Dynamic key");
        if (cert) { *cert = copy(e.sender, e.senderLen); *certLen = e.senderLen; }
    }
    free(owned);
    return result;
}
int EUCtxGetSenderInfo(void *context, const char *text, const BYTE *bin, DWORD binLen, const BYTE *recipient, DWORD recipientLen,
                       int *dynamicKey, SUBJECT_INFO **info, BYTE **cert, DWORD *certLen) {
    (void)context; (void)recipient; (void)recipientLen;
    return sender_info(text, bin, binLen, NULL, dynamicKey, info, cert, certLen);
}
int EUGetSenderInfo(const char *text, const BYTE *bin, DWORD binLen, const BYTE *recipient, DWORD recipientLen,
                    int *dynamicKey, SUBJECT_INFO **info, BYTE **cert, DWORD *certLen) {
    return EUCtxGetSenderInfo(NULL, text, bin, binLen, recipient, recipientLen, dynamicKey, info, cert, certLen);
}
int EUCtxGetFileSenderInfo(void *context, const char *file, const BYTE *recipient, DWORD recipientLen,
                           int *dynamicKey, SUBJECT_INFO **info, BYTE **cert, DWORD *certLen) {
    (void)context; (void)recipient; (void)recipientLen;
    return sender_info(NULL, NULL, 0, file, dynamicKey, info, cert, certLen);
}
static int recipients_count(const char *text, const BYTE *bin, DWORD binLen, const char *file, int *count) {
    BYTE *owned; ENVELOPE e;
    int result = open_envelope(text, bin, binLen, file, &e, &owned);
    if (result == EU_ERROR_NONE) *count = (int)e.n;
    free(owned);
    return result;
}
int EUCtxGetRecipientsCount(void *context, const char *text, const BYTE *bin, DWORD binLen, int *count) {
    (void)context;
    return recipients_count(text, bin, binLen, NULL, count);
}
int EUCtxGetFileRecipientsCount(void *context, const char *file, int *count) {
    (void)context;
    return recipients_count(NULL, NULL, 0, file, count);
}
static int recipient_info(const char *text, const BYTE *bin, DWORD binLen, const char *file, int index,
                          int *type, char **issuer, char **serial, char **keyID) {
    BYTE *owned; ENVELOPE e;
    int result = open_envelope(text, bin, binLen, file, &e, &owned);
    if (result == EU_ERROR_NONE && (index < 0 || (uint32_t)index >= e.n)) result = EU_ERROR_BAD_PARAMETER;
    if (result == EU_ERROR_NONE) {
        *type = 1; *issuer = dup(ISSUER); *keyID = dup("");
        *serial = malloc(e.idLen[index] + 1); memcpy(*serial, e.id[index], e.idLen[index]); (*serial)[e.idLen[index]] = 0;
    }
    free(owned);
    return result;
}
int EUCtxGetRecipientInfo(void *context, int index, const char *text, const BYTE *bin, DWORD binLen,
                          int *type, char **issuer, char **serial, char **keyID) {
    (void)context;
    return recipient_info(text, bin, binLen, NULL, index, type, issuer, serial, keyID);
}
int EUCtxGetFileRecipientInfo(void *context, int index, const char *file, int *type, char **issuer, char **serial, char **keyID) {
    (void)context;
    return recipient_info(NULL, NULL, 0, file, index, type, issuer, serial, keyID);
}

/* ---- raw signatures: the stand-in's form is the signer's serial, a zero, and the hash it signs ---- */
int EURawVerifyHash(const char *hashText, const BYTE *hash, DWORD hashLen, const char *signText, const BYTE *sign, DWORD signLen, SUBJECT_INFO *info) {
    DWORD h, s; BYTE *hashOwned, *signOwned;
    const BYTE *hashBytes = input(hashText, hash, hashLen, &h, &hashOwned), *signature = input(signText, sign, signLen, &s, &signOwned);
    const BYTE *zero = signature ? memchr(signature, 0, s) : NULL;
    int result = !hashBytes || !signature ? EU_ERROR_BAD_PARAMETER
        : zero && zero > signature && (DWORD)(signature + s - zero - 1) == h && !memcmp(zero + 1, hashBytes, h) ? EU_ERROR_NONE : EU_ERROR_BAD_SIGNATURE;
    if (result == EU_ERROR_NONE) fill_info(info, dup((const char *)signature), "Signer");
    free(hashOwned); free(signOwned);
    return result;
}

/* ---- sessions: step 1 exchanges nonces, step 2 proves the key; data is XORed with the session key ---- */
static uint32_t next_nonce(void) { static uint32_t n = 0x1234567u; return n = n * 2654435761u + 97u; }
static BYTE *message(const char *tag, uint32_t value, DWORD *len) {
    BYTE *m = malloc(9); memcpy(m, tag, 5); memcpy(m + 5, &value, 4); *len = 9; return m;
}
static int read_message(const BYTE *m, DWORD len, const char *tag, uint32_t *value) {
    if (!m || len != 9 || memcmp(m, tag, 5)) return EU_ERROR_BAD_DATA;
    memcpy(value, m + 5, 4); return EU_ERROR_NONE;
}
int EUClientSessionCreateStep1(int expireTime, SESSION **session, BYTE **data, DWORD *len) {
    (void)expireTime;
    *session = calloc(1, sizeof **session); (*session)->nonce = next_nonce();
    *data = message("EUSC1", (*session)->nonce, len);
    return EU_ERROR_NONE;
}
int EUServerSessionCreateStep1(int expireTime, const BYTE *client, DWORD clientLen, SESSION **session, BYTE **data, DWORD *len) {
    (void)expireTime; uint32_t clientNonce;
    int result = read_message(client, clientLen, "EUSC1", &clientNonce);
    if (result) return result;
    *session = calloc(1, sizeof **session); (*session)->isServer = 1; (*session)->nonce = next_nonce();
    (*session)->key = clientNonce ^ (*session)->nonce;
    *data = message("EUSS1", (*session)->nonce, len);
    return EU_ERROR_NONE;
}
int EUClientSessionCreateStep2(SESSION *session, const BYTE *server, DWORD serverLen, BYTE **data, DWORD *len) {
    uint32_t serverNonce;
    int result = session ? read_message(server, serverLen, "EUSS1", &serverNonce) : EU_ERROR_BAD_PARAMETER;
    if (result) return result;
    session->key = session->nonce ^ serverNonce; session->initialized = 1;
    if (data) *data = message("EUSC2", hash((const BYTE *)&session->key, 4), len);
    return EU_ERROR_NONE;
}
int EUServerSessionCreateStep2(SESSION *session, const BYTE *client, DWORD clientLen) {
    uint32_t proof;
    int result = session ? read_message(client, clientLen, "EUSC2", &proof) : EU_ERROR_BAD_PARAMETER;
    if (result) return result;
    if (proof != hash((const BYTE *)&session->key, 4)) return EU_ERROR_BAD_DATA;
    session->initialized = 1;
    return EU_ERROR_NONE;
}
int EUClientDynamicKeySessionCreate(int expireTime, const char *issuer, const char *serial, const BYTE *cert, DWORD certLen,
                                    SESSION **session, BYTE **data, DWORD *len) {
    (void)expireTime;
    if (!(issuer && serial) && !(cert && certLen)) return EU_ERROR_BAD_PARAMETER;
    *session = calloc(1, sizeof **session); (*session)->key = next_nonce(); (*session)->initialized = 1;
    *data = message("EUDK1", (*session)->key, len);
    return EU_ERROR_NONE;
}
int EUServerDynamicKeySessionCreate(int expireTime, const BYTE *client, DWORD clientLen, SESSION **session) {
    (void)expireTime; uint32_t key;
    int result = read_message(client, clientLen, "EUDK1", &key);
    if (result) return result;
    *session = calloc(1, sizeof **session); (*session)->isServer = 1; (*session)->key = key; (*session)->initialized = 1;
    return EU_ERROR_NONE;
}
int EUSessionIsInitialized(SESSION *session) { return session && session->initialized; }
int EUSessionCheckCertificates(SESSION *session) { return session && session->initialized ? EU_ERROR_NONE : EU_ERROR_BAD_PARAMETER; }
int EUSessionDestroy(SESSION *session) { free(session); return EU_ERROR_NONE; }
int EUSessionSave(SESSION *session, BYTE **data, DWORD *len) {
    if (!session) return EU_ERROR_BAD_PARAMETER;
    *data = malloc(6 + sizeof *session); memcpy(*data, "EUSES1", 6); memcpy(*data + 6, session, sizeof *session);
    *len = 6 + sizeof *session;
    return EU_ERROR_NONE;
}
int EUSessionLoad(const BYTE *data, DWORD len, SESSION **session) {
    if (!data || len != 6 + sizeof **session || memcmp(data, "EUSES1", 6)) return EU_ERROR_BAD_DATA;
    *session = malloc(sizeof **session); memcpy(*session, data + 6, sizeof **session);
    return EU_ERROR_NONE;
}
static int session_xor(SESSION *session, BYTE *data, DWORD len) {
    if (!session || !session->initialized) return EU_ERROR_BAD_PARAMETER;
    xor_stream(data, len, session->key);
    return EU_ERROR_NONE;
}
int EUSessionEncrypt(SESSION *session, const BYTE *data, DWORD len, BYTE **out, DWORD *outLen) {
    BYTE *copyOf = copy(data, len);
    int result = session_xor(session, copyOf, len);
    if (result) { free(copyOf); return result; }
    *out = copyOf; *outLen = len;
    return EU_ERROR_NONE;
}
int EUSessionDecrypt(SESSION *session, const BYTE *data, DWORD len, BYTE **out, DWORD *outLen) { return EUSessionEncrypt(session, data, len, out, outLen); }
int EUSessionEncryptContinue(SESSION *session, BYTE *data, DWORD len) { return session_xor(session, data, len); }
int EUSessionDecryptContinue(SESSION *session, BYTE *data, DWORD len) { return session_xor(session, data, len); }
int EUSessionGetPeerCertificateInfo(SESSION *session, SUBJECT_INFO *info) {
    if (!session || !session->initialized) return EU_ERROR_BAD_PARAMETER;
    BYTE peer[4]; memcpy(peer, &session->key, 4);
    fill_info(info, serial_of(peer, 4), session->isServer ? "Client" : "Server");
    return EU_ERROR_NONE;
}

/* ---- secure-connection client: gates by port while running ---- */
static int scc_running;
static uint16_t scc_ports[32]; static int scc_gates;
int EUSCClientIsRunning(void) { return scc_running; }
int EUSCClientStart(void) { scc_running = 1; return EU_ERROR_NONE; }
int EUSCClientStop(void) { scc_running = 0; scc_gates = 0; return EU_ERROR_NONE; }
int EUSCClientAddGate(const char *name, uint16_t port, const char *address, uint16_t gatewayPort, const char *iface, const char *router) {
    (void)iface; (void)router; (void)gatewayPort;
    if (!scc_running || !name || !address || scc_gates == 32) return EU_ERROR_BAD_PARAMETER;
    for (int i = 0; i < scc_gates; i++) if (scc_ports[i] == port) return EU_ERROR_BAD_PARAMETER;
    scc_ports[scc_gates++] = port;
    return EU_ERROR_NONE;
}
int EUSCClientRemoveGate(uint16_t port) {
    for (int i = 0; i < scc_gates; i++)
        if (scc_ports[i] == port) { scc_ports[i] = scc_ports[--scc_gates]; return EU_ERROR_NONE; }
    return EU_ERROR_NOT_FOUND;
}
int EUSCClientGetStatistic(int64_t *active, int64_t *gated, int64_t *unprotected, int64_t *protectedData) {
    if (!scc_running) return EU_ERROR_BAD_PARAMETER;
    *active = 0; *gated = scc_gates; *unprotected = 0; *protectedData = 0;
    return EU_ERROR_NONE;
}

/* ---- transport header: "TRANSPORTABLE" | receipt | fields | crypto; crypto header: caType | type | size | data ---- */
int EUAppendTransportHeader(const char *caType, const char *fileName, const char *email, const BYTE *cert, DWORD certLen,
                            const BYTE *crypto, DWORD len, BYTE **out, DWORD *outLen) {
    (void)cert; (void)certLen;
    static uint32_t receipt;
    if (!caType || !fileName || !crypto) return EU_ERROR_BAD_PARAMETER;
    char fields[512];
    int n = snprintf(fields, sizeof fields, "%s\n%s\n%s", caType, fileName, email ? email : "");
    DWORD size = 14 + 4 + 4 + (DWORD)n + len;
    BYTE *p = malloc(size), *q = p;
    memcpy(q, "TRANSPORTABLE", 14); q += 14;
    put32(&q, ++receipt); put32(&q, (uint32_t)n); memcpy(q, fields, n); q += n; memcpy(q, crypto, len);
    *out = p; *outLen = size;
    return EU_ERROR_NONE;
}
int EUParseTransportHeader(const BYTE *data, DWORD len, DWORD *receipt, BYTE **crypto, DWORD *cryptoLen) {
    const BYTE *p = data + 14, *end = data + len; uint32_t n;
    if (!data || len < 22 || memcmp(data, "TRANSPORTABLE", 14) || !get32(&p, end, receipt) || !get32(&p, end, &n) || (DWORD)(end - p) < n)
        return EU_ERROR_BAD_DATA;
    p += n;
    *cryptoLen = (DWORD)(end - p); *crypto = copy(p, *cryptoLen);
    return EU_ERROR_NONE;
}
int EUAppendCryptoHeader(const char *caType, int headerType, const BYTE *crypto, DWORD len, BYTE **out, DWORD *outLen) {
    if (!caType || !crypto) return EU_ERROR_BAD_PARAMETER;
    DWORD header = (DWORD)strlen(caType) + 1 + 8, size = header + len;
    BYTE *p = malloc(size), *q = p;
    memcpy(q, caType, strlen(caType) + 1); q += strlen(caType) + 1;
    put32(&q, (uint32_t)headerType); put32(&q, header); memcpy(q, crypto, len);
    *out = p; *outLen = size;
    return EU_ERROR_NONE;
}
int EUParseCryptoHeader(const BYTE *data, DWORD len, char **caType, DWORD *headerType, DWORD *headerSize, BYTE **crypto, DWORD *cryptoLen) {
    const BYTE *zero = data ? memchr(data, 0, len) : NULL, *p, *end = data + len;
    if (!zero) return EU_ERROR_BAD_DATA;
    p = zero + 1;
    if (!get32(&p, end, headerType) || !get32(&p, end, headerSize) || *headerSize > len) return EU_ERROR_BAD_DATA;
    *caType = dup((const char *)data);
    *cryptoLen = len - *headerSize; *crypto = copy(data + *headerSize, *cryptoLen);
    return EU_ERROR_NONE;
}
