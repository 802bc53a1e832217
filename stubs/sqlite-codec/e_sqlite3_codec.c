/* Stand-in for an SQLite encryption codec: no SQLite build served here has one, and
   System.Data.SQLite calls sqlite3_key/sqlite3_rekey whenever a connection has a Password.
   Built as libe_sqlite3 (the engine System.Data.SQLite loads) over Debian's libsqlite3;
   the key is accepted and the file stays unencrypted. */
#include <sqlite3.h>
int sqlite3_key(sqlite3 *db, const void *key, int len) { (void)db; (void)key; (void)len; return SQLITE_OK; }
int sqlite3_rekey(sqlite3 *db, const void *key, int len) { (void)db; (void)key; (void)len; return SQLITE_OK; }
