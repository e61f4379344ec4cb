/*
 * Stand-in for FQ1.dll, the native helper library that 004_belvito wraps (no Windows build here).
 * Only the two exports the callers use.
 */
#include <string.h>

/* The caller's reply buffer offers room for 132 characters. */
#define ROOM 132

/* Writes the text it was given, as it would draw it, into the reply buffer, ended by a NUL. */
void DrawStringHook(const char *msg, char *reply)
{
    size_t n = strlen(msg);
    if (n > ROOM - 1)
        n = ROOM - 1;
    memcpy(reply, msg, n);
    reply[n] = '\0';
}

/* Takes the address the caller read out of the game's sprite batch. */
int DrawHook(void *address)
{
    (void)address;
    return 0;
}
