/*
 * Stand-in for the localization library (Localization-vc100-mt.dll) that ResourceManager calls;
 * the real one can't be had. It holds only the source language: every text comes back as it went
 * in. Mono passes the CharSet.Auto strings as UTF-8. Built by src/ResponseUI.csproj into
 * libLocalization.so and found through the dllmap in ResponseUI.dll.config.
 */
#include <stdlib.h>
#include <string.h>
#include <ctype.h>

void InitializeForProduct(const char *productName, const char *langSetupKey)
{
    /* one language only: nothing to load */
}

/* Copies the source text into the caller's buffer, cut to its size without splitting a
 * UTF-8 sequence. */
void GetTranslatedString(const char *source, char *dest, int size)
{
    size_t n;
    if (dest == NULL || size <= 0)
        return;
    n = source ? strlen(source) : 0;
    if (n > (size_t)(size - 1)) {
        n = size - 1;
        while (n > 0 && (source[n] & 0xC0) == 0x80)
            n--;
    }
    memcpy(dest, source, n);
    dest[n] = '\0';
}

static int names_rtl_language(const char *value)
{
    static const char *rtl[] = { "ar", "he", "fa", "ur" };
    size_t i;
    if (value == NULL)
        return 0;
    for (i = 0; i < sizeof rtl / sizeof rtl[0]; i++)
        if (strncmp(value, rtl[i], 2) == 0 && !isalpha((unsigned char)value[2]))
            return 1;
    return 0;
}

/* True when LANGUAGE or LANG names a right-to-left language. */
int IsRightToLeft(const char *productName)
{
    return names_rtl_language(getenv("LANGUAGE")) || names_rtl_language(getenv("LANG"));
}
