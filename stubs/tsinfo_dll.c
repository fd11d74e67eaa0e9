/*
 * Stand-in for tsinfo_dll.dll, the modulator maker's native library, which is not to be had here.
 * Built by stubs.targets into libtsinfo_dll.so beside Creator.exe. Only the members that the main
 * window calls; each returns 1 on success and 0 on failure.
 *   filter_null_pkt:    does the real work: rewrites the file without its null packets.
 *   creat_file_ts_info: the modulator's own step, a device that is not rebuilt: checks the file
 *                       and prints one line with what it was given.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define PKT_LEN 188

/* Reads the whole file; returns NULL when it cannot be read. */
static unsigned char *read_file(const char *path, long *size)
{
    FILE *f = fopen(path, "rb");
    unsigned char *data;
    if (f == NULL)
        return NULL;
    fseek(f, 0, SEEK_END);
    *size = ftell(f);
    fseek(f, 0, SEEK_SET);
    data = malloc(*size > 0 ? *size : 1);
    if (data != NULL && fread(data, 1, *size, f) != (size_t)*size)
    {
        free(data);
        data = NULL;
    }
    fclose(f);
    return data;
}

int filter_null_pkt(unsigned char *pfile_name)
{
    const char *path = (const char *)pfile_name;
    long size = 0, pos, kept = 0;
    unsigned char *data = read_file(path, &size);
    FILE *out;
    if (data == NULL)
        return 0;
    for (pos = 0; pos < size; pos += PKT_LEN)
    {
        long len = size - pos < PKT_LEN ? size - pos : PKT_LEN;
        /* A null packet: sync byte 0x47 and PID 0x1FFF. */
        if (len == PKT_LEN && data[pos] == 0x47 && (data[pos + 1] & 0x1F) == 0x1F && data[pos + 2] == 0xFF)
            continue;
        if (kept != pos)
            memmove(data + kept, data + pos, len);
        kept += len;
    }
    out = fopen(path, "wb");
    if (out == NULL || fwrite(data, 1, kept, out) != (size_t)kept)
    {
        if (out != NULL)
            fclose(out);
        free(data);
        return 0;
    }
    fclose(out);
    free(data);
    return 1;
}

int creat_file_ts_info(unsigned char *pfile_name)
{
    const char *path = (const char *)pfile_name;
    FILE *f = fopen(path, "rb");
    long size;
    if (f == NULL)
        return 0;
    fseek(f, 0, SEEK_END);
    size = ftell(f);
    fclose(f);
    printf("creat_file_ts_info stand-in: %s, %ld packets of 188 bytes\n", path, size / PKT_LEN);
    fflush(stdout);
    return 1;
}
