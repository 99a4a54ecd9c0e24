/*
 * Stand-in for WPOCmd.dll, the printer maker's Windows image library, which is not to be had here.
 * Built into libWPOCmd.so beside the exe and mapped to the DllImport's name in App.config, it reads
 * a 1-bit-per-pixel BMP file and lays out its dots as the printer's commands take them, with only
 * the three functions that frmMain calls. A dot is printed where its palette colour is dark.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct
{
    unsigned int width, height, stride;
    int topDown;
    int dark[2];
    unsigned char *file, *rows;
} Bitmap;

static unsigned int readLE(const unsigned char *p, int n)
{
    unsigned int value = 0;

    while (n-- > 0)
        value = value << 8 | p[n];
    return value;
}

/* Reads an uncompressed 1-bit-per-pixel BMP; returns 0 for any other file. */
static int readBitmap(const char *path, Bitmap *bmp)
{
    FILE *f = fopen(path, "rb");
    long size;
    unsigned int headerSize, offset, i;
    int height;
    const unsigned char *colour;

    bmp->file = NULL;
    if (f == NULL)
        return 0;
    fseek(f, 0, SEEK_END);
    size = ftell(f);
    rewind(f);
    if (size >= 62 && (bmp->file = malloc(size)) != NULL && fread(bmp->file, 1, size, f) == (size_t)size)
    {
        headerSize = readLE(bmp->file + 14, 4);
        offset = readLE(bmp->file + 10, 4);
        bmp->width = readLE(bmp->file + 18, 4);
        height = (int)readLE(bmp->file + 22, 4);
        bmp->topDown = height < 0;
        bmp->height = bmp->topDown ? -height : height;
        bmp->stride = (bmp->width + 31) / 32 * 4;
        if (memcmp(bmp->file, "BM", 2) == 0 && headerSize >= 40 && readLE(bmp->file + 28, 2) == 1 &&
            readLE(bmp->file + 30, 4) == 0 && bmp->width > 0 && bmp->height > 0 &&
            14 + headerSize + 8 <= (unsigned long)size &&
            offset + (unsigned long long)bmp->stride * bmp->height <= (unsigned long)size)
        {
            for (i = 0; i < 2; i++)
            {
                colour = bmp->file + 14 + headerSize + 4 * i; /* blue, green, red */
                bmp->dark[i] = 299 * colour[2] + 587 * colour[1] + 114 * colour[0] < 128000;
            }
            bmp->rows = bmp->file + offset;
            fclose(f);
            return 1;
        }
    }
    fclose(f);
    free(bmp->file);
    return 0;
}

/* Whether the dot at column x of row y, counted from the top, is printed. */
static int isDot(const Bitmap *bmp, unsigned int x, unsigned int y)
{
    const unsigned char *row;

    if (x >= bmp->width || y >= bmp->height)
        return 0;
    row = bmp->rows + (size_t)bmp->stride * (bmp->topDown ? y : bmp->height - 1 - y);
    return bmp->dark[row[x / 8] >> (7 - x % 8) & 1];
}

/* Sets the image's size in dots and returns the byte count of its raster rows. */
unsigned int getImageSize(unsigned int *height, unsigned int *width, const char *path)
{
    Bitmap bmp;

    if (!readBitmap(path, &bmp))
        return 0;
    *height = bmp.height;
    *width = bmp.width;
    free(bmp.file);
    return bmp.stride * bmp.height;
}

/* Rows from top to bottom, each (width + 31) / 32 * 4 bytes, the leftmost dot in the high bit. */
unsigned int getRasterBitImage(unsigned char *buffer, unsigned int height, unsigned int width, const char *path)
{
    Bitmap bmp;
    unsigned int stride = (width + 31) / 32 * 4, x, y;

    if (!readBitmap(path, &bmp))
        return 0;
    memset(buffer, 0, (size_t)stride * height);
    for (y = 0; y < height; y++)
        for (x = 0; x < width; x++)
            if (isDot(&bmp, x, y))
                buffer[y * stride + x / 8] |= 0x80 >> x % 8;
    free(bmp.file);
    return stride * height;
}

/* Columns from left to right, each height / 8 bytes from the top, the top dot in the high bit. */
unsigned int getNVBitImage(unsigned char *buffer, unsigned int height, unsigned int width, const char *path)
{
    Bitmap bmp;
    unsigned int column = height / 8, x, y;

    if (!readBitmap(path, &bmp))
        return 0;
    memset(buffer, 0, (size_t)(width + 31) / 32 * 4 * height);
    for (x = 0; x < width; x++)
        for (y = 0; y < column * 8; y++)
            if (isDot(&bmp, x, y))
                buffer[x * column + y / 8] |= 0x80 >> y % 8;
    free(bmp.file);
    return width * column;
}
