/*
 * Stand-in for the maker's native licence manager (alfaLM32.dll / alfaLM64.dll), which cannot
 * be had here. Built as libalfaLM64.so (and libalfaLM32.so) so that Mono finds it by the library
 * name FennoDex's alfaLMWrapper imports. It always refuses: no caption, no licence found, no
 * application name for any feature.
 */
#include <stddef.h>

typedef unsigned short lm_wchar; /* UTF-16, as CharSet.Unicode marshals strings */

void *LmGetLicenseCaptionW(const lm_wchar *appName)
{
    (void)appName;
    return NULL;
}

void *LmFindFirstLicenseW(const lm_wchar **appName)
{
    *appName = NULL;
    return NULL;
}

int LmFindNextLicenseW(void *handle, const lm_wchar **appName)
{
    (void)handle;
    *appName = NULL;
    return 0;
}

int LmFindCloseLicense(void *handle)
{
    (void)handle;
    return 0;
}

void *LmGetAppNameFromFeatureNameW(const lm_wchar *featureName)
{
    (void)featureName;
    return NULL;
}
