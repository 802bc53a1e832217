/* Stand-in for IIT's native EUSignCP library (libEUSignCP), which can't be had here. It exports the functions
   that 022's wrapper reaches for enveloping and developing data, password protection, contexts and private
   keys, client/server sessions, the secure-connection client and transport/crypto headers, and does
   reversible work instead of real cryptography: data is XORed with a key stream (from the password, the
   session key, or a fixed envelope key) and wrapped in small tagged formats, so that what is enveloped
   develops back, what a password protects unprotects with it alone, and a session pair exchanges data.
   Certificates are taken as opaque bytes: their "serial" is the hex of their first bytes. */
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
static char *serial_of(const BYTE *cert, DWORD len) {
    char *s = malloc(17); s[0] = 0;
    for (DWORD i = 0; i < len && i < 8; i++) sprintf(s + 2 * i, "%02X", cert[i]);
    return s;
}
static void fill_info(SUBJECT_INFO *info, const BYTE *cert, DWORD len, const char *subjectCN) {
    char subject[128];
    memset(info, 0, sizeof *info);
    info->filled = 1;
    info->issuer = dup(ISSUER); info->issuerCN = dup("Stand-in CA"); info->serial = serial_of(cert, len);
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

/* ---- envelopes: "EUENV1" | n | (len, cert)* | senderLen | sender | dataLen | data ^ stream ---- */
static void put32(BYTE **p, uint32_t v) { memcpy(*p, &v, 4); *p += 4; }
static int get32(const BYTE **p, const BYTE *end, uint32_t *v) { if (end - *p < 4) return 0; memcpy(v, *p, 4); *p += 4; return 1; }
static const uint32_t ENVELOPE_KEY = 0x45555349u;

static int envelop(int n, BYTE **certs, DWORD *lens, const BYTE *sender, DWORD senderLen, const BYTE *data, DWORD len, BYTE **out, DWORD *outLen) {
    if (n <= 0 || !certs || !data) return EU_ERROR_BAD_PARAMETER;
    DWORD size = 6 + 4 + 4 + senderLen + 4 + len;
    for (int i = 0; i < n; i++) size += 4 + lens[i];
    BYTE *env = malloc(size), *p = env;
    memcpy(p, "EUENV1", 6); p += 6;
    put32(&p, (uint32_t)n);
    for (int i = 0; i < n; i++) { put32(&p, lens[i]); memcpy(p, certs[i], lens[i]); p += lens[i]; }
    put32(&p, senderLen); if (senderLen) memcpy(p, sender, senderLen); p += senderLen;
    put32(&p, len); memcpy(p, data, len); xor_stream(p, len, ENVELOPE_KEY);
    *out = env; *outLen = size;
    return EU_ERROR_NONE;
}
typedef struct { uint32_t n; const BYTE *cert[64]; uint32_t certLen[64]; const BYTE *sender; uint32_t senderLen; const BYTE *data; uint32_t len; } ENVELOPE;
static int parse_envelope(const BYTE *env, DWORD size, ENVELOPE *e) {
    const BYTE *p = env + 6, *end = env + size;
    if (!env || size < 6 || memcmp(env, "EUENV1", 6) || !get32(&p, end, &e->n) || e->n > 64) return EU_ERROR_BAD_DATA;
    for (uint32_t i = 0; i < e->n; i++) {
        if (!get32(&p, end, &e->certLen[i]) || (DWORD)(end - p) < e->certLen[i]) return EU_ERROR_BAD_DATA;
        e->cert[i] = p; p += e->certLen[i];
    }
    if (!get32(&p, end, &e->senderLen) || (DWORD)(end - p) < e->senderLen) return EU_ERROR_BAD_DATA;
    e->sender = p; p += e->senderLen;
    if (!get32(&p, end, &e->len) || (DWORD)(end - p) < e->len) return EU_ERROR_BAD_DATA;
    e->data = p;
    return EU_ERROR_NONE;
}
static int develop(const char *text, const BYTE *bin, DWORD binLen, const PRIVATE_KEY *key, BYTE **data, DWORD *len, SUBJECT_INFO *sender) {
    DWORD size; BYTE *owned; ENVELOPE e;
    const BYTE *env = input(text, bin, binLen, &size, &owned);
    int result = parse_envelope(env, size, &e);
    if (result == EU_ERROR_NONE && key) {
        result = EU_ERROR_NOT_RECIPIENT;
        for (uint32_t i = 0; i < e.n; i++)
            if (e.certLen[i] == key->certLen && !memcmp(e.cert[i], key->cert, key->certLen)) result = EU_ERROR_NONE;
    }
    if (result == EU_ERROR_NONE) {
        *data = copy(e.data, e.len); *len = e.len; xor_stream(*data, e.len, ENVELOPE_KEY);
        if (sender) fill_info(sender, e.sender, e.senderLen, "Sender");
    }
    free(owned);
    return result;
}

int EUEnvelopDataToRecipientsEx(int n, BYTE **certs, DWORD *lens, int appendType, int signData, const BYTE *data, DWORD len,
                                char **envText, BYTE **env, DWORD *envLen) {
    (void)appendType; (void)signData;
    BYTE *out; DWORD outLen;
    int result = envelop(n, certs, lens, NULL, 0, data, len, &out, &outLen);
    return result ? result : output(out, outLen, envText, env, envLen);
}
int EUDevelopDataEx(const char *envText, const BYTE *env, DWORD envLen, const BYTE *senderCert, DWORD senderLen,
                    BYTE **data, DWORD *len, SUBJECT_INFO *sender) {
    (void)senderCert; (void)senderLen;
    return develop(envText, env, envLen, NULL, data, len, sender);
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

/* ---- contexts and private keys: a key's certificate is the key's bytes ---- */
int EUCtxCreate(void **context) { *context = calloc(1, sizeof(int)); return EU_ERROR_NONE; }
int EUCtxFree(void *context) { free(context); return EU_ERROR_NONE; }
int EUCtxSetParameter(void *context, const char *name, const void *value, DWORD size) {
    return context && name && value && size ? EU_ERROR_NONE : EU_ERROR_BAD_PARAMETER;
}
int EUCtxReadPrivateKeyBinary(void *context, const BYTE *key, DWORD len, const char *password, void **privateKey, SUBJECT_INFO *owner) {
    if (!context || !key || !len || !password || !*password) return EU_ERROR_BAD_PARAMETER;
    PRIVATE_KEY *pk = malloc(sizeof *pk);
    pk->cert = copy(key, len); pk->certLen = len;
    *privateKey = pk;
    fill_info(owner, key, len, "Key owner");
    return EU_ERROR_NONE;
}
int EUCtxFreePrivateKey(PRIVATE_KEY *key) { if (key) { free(key->cert); free(key); } return EU_ERROR_NONE; }
int EUCtxEnvelopData(PRIVATE_KEY *key, int n, BYTE **certs, DWORD *lens, int appendType, int signData, int appendCert,
                     const BYTE *data, DWORD len, BYTE **env, DWORD *envLen) {
    (void)appendType; (void)signData; (void)appendCert;
    return key ? envelop(n, certs, lens, key->cert, key->certLen, data, len, env, envLen) : EU_ERROR_BAD_PARAMETER;
}
int EUCtxDevelopData(PRIVATE_KEY *key, const char *envText, const BYTE *env, DWORD envLen, const BYTE *senderCert, DWORD senderLen,
                     BYTE **data, DWORD *len, SUBJECT_INFO *sender) {
    (void)senderCert; (void)senderLen;
    return key ? develop(envText, env, envLen, key, data, len, sender) : EU_ERROR_BAD_PARAMETER;
}
static int with_envelope(const char *text, const BYTE *bin, DWORD binLen, ENVELOPE *e, BYTE **owned) {
    DWORD size; const BYTE *env = input(text, bin, binLen, &size, owned);
    return parse_envelope(env, size, e);
}
int EUCtxGetSenderInfo(void *context, const char *text, const BYTE *bin, DWORD binLen, const BYTE *recipient, DWORD recipientLen,
                       int *dynamicKey, SUBJECT_INFO **info, BYTE **cert, DWORD *certLen) {
    (void)context; (void)recipient; (void)recipientLen;
    ENVELOPE e; BYTE *owned;
    int result = with_envelope(text, bin, binLen, &e, &owned);
    if (result == EU_ERROR_NONE && !e.senderLen) result = EU_ERROR_NOT_FOUND;
    if (result == EU_ERROR_NONE) {
        *dynamicKey = 0;
        *info = malloc(sizeof **info); fill_info(*info, e.sender, e.senderLen, "Sender");
        if (cert) { *cert = copy(e.sender, e.senderLen); *certLen = e.senderLen; }
    }
    free(owned);
    return result;
}
int EUGetSenderInfo(const char *text, const BYTE *bin, DWORD binLen, const BYTE *recipient, DWORD recipientLen,
                    int *dynamicKey, SUBJECT_INFO **info, BYTE **cert, DWORD *certLen) {
    return EUCtxGetSenderInfo(NULL, text, bin, binLen, recipient, recipientLen, dynamicKey, info, cert, certLen);
}
int EUCtxGetRecipientsCount(void *context, const char *text, const BYTE *bin, DWORD binLen, int *count) {
    (void)context; ENVELOPE e; BYTE *owned;
    int result = with_envelope(text, bin, binLen, &e, &owned);
    if (result == EU_ERROR_NONE) *count = (int)e.n;
    free(owned);
    return result;
}
int EUCtxGetRecipientInfo(void *context, int index, const char *text, const BYTE *bin, DWORD binLen,
                          int *type, char **issuer, char **serial, char **keyID) {
    (void)context; ENVELOPE e; BYTE *owned;
    int result = with_envelope(text, bin, binLen, &e, &owned);
    if (result == EU_ERROR_NONE && (index < 0 || (uint32_t)index >= e.n)) result = EU_ERROR_BAD_PARAMETER;
    if (result == EU_ERROR_NONE) {
        *type = 1; *issuer = dup(ISSUER); *serial = serial_of(e.cert[index], e.certLen[index]); *keyID = dup("");
    }
    free(owned);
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
    fill_info(info, peer, 4, session->isServer ? "Client" : "Server");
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
