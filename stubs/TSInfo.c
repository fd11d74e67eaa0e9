/*
 * Stand-in for TSInfo.dll, the M3558 modulator's native library: a device that is not rebuilt.
 * Built by stubs.targets into libTSInfo.so beside Creator.exe. It checks that the file is there
 * and prints one line with what it was given; 1 on success, 0 for a missing file.
 */
#include <stdio.h>

int My3558TSInfoSet(unsigned char *pFilePath, unsigned int nKey, unsigned int nMode, unsigned int nTSRate)
{
    const char *path = (const char *)pFilePath;
    FILE *f = fopen(path, "rb");
    long size;
    if (f == NULL)
        return 0;
    fseek(f, 0, SEEK_END);
    size = ftell(f);
    fclose(f);
    printf("My3558TSInfoSet stand-in: %s, key %u, mode %u, rate %u bit/s, %ld packets of 188 bytes\n",
           path, nKey, nMode, nTSRate, size / 188);
    fflush(stdout);
    return 1;
}
