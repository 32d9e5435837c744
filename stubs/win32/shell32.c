/* Host stand-in for the Windows shell (shell32.dll), built into libshell32.so beside the programs.
   Mono has no shell32; it finds this library for the programs' [DllImport("shell32.dll")].
   It holds only the entry points that the programs call. */
#include <stddef.h>

typedef struct {
  void *hIcon;
  int iIcon;
  unsigned int dwAttributes;
  char szDisplayName[260];
  char szTypeName[80];
} SHFILEINFO;

extern int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, void *scan0, void **bitmap);
extern int GdipCreateHICONFromBitmap(void *bitmap, void **hicon);
extern int GdipDisposeImage(void *image);
extern int GdiplusStartup(unsigned long *token, const void *input, void *output);

typedef struct { unsigned int version; void *debugCallback; int suppressThread; int suppressCodecs; } GdiplusStartupInput;

#define SHGFI_ICON 0x100
#define PixelFormat32bppARGB 0x26200A
#define GdiplusNotInitialized 18

/* There are no file-type icons on this host: every type gets a blank 16x16 icon. */
void *SHGetFileInfo(const char *path, unsigned int attributes, SHFILEINFO *info, unsigned int size, unsigned int flags) {
  void *bitmap = NULL;
  (void)path; (void)attributes; (void)size;
  info->hIcon = NULL;
  if (!(flags & SHGFI_ICON))
    return (void *)1;
  int status = GdipCreateBitmapFromScan0(16, 16, 0, PixelFormat32bppARGB, NULL, &bitmap);
  if (status == GdiplusNotInitialized) {
    /* Nothing of the program has drawn yet: start GDI+ as Windows would have it running. */
    GdiplusStartupInput input = { 1, NULL, 0, 0 };
    unsigned long token;
    GdiplusStartup(&token, &input, NULL);
    status = GdipCreateBitmapFromScan0(16, 16, 0, PixelFormat32bppARGB, NULL, &bitmap);
  }
  if (status != 0)
    return NULL;
  GdipCreateHICONFromBitmap(bitmap, &info->hIcon);
  GdipDisposeImage(bitmap);
  return info->hIcon ? (void *)1 : NULL;
}
