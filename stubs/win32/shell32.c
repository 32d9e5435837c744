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

#include <stdlib.h>
#include <string.h>
#include <unistd.h>

typedef unsigned short wchar16;

/* Splits a UTF-16 command line as Windows does: white space separates arguments, quotes group,
   2n backslashes before a quote give n and the quote counts, 2n+1 give n and a literal quote, and
   "" inside quotes is a literal quote. The array and its strings come back in one malloc'd block,
   which Marshal.FreeHGlobal releases. An empty line gives the program's own path. */
wchar16 **CommandLineToArgvW(const wchar16 *line, int *count) {
  size_t len = 0, i, argc = 0, slots;
  wchar16 exe[4096];
  if (line == NULL || line[0] == 0) {
    char path[4096];
    ssize_t n = readlink("/proc/self/exe", path, sizeof(path) - 1);
    if (n < 0) n = 0;
    for (i = 0; i < (size_t)n; i++) exe[i] = (unsigned char)path[i];
    exe[n] = 0;
    line = exe;
  }
  while (line[len]) len++;
  slots = len / 2 + 2;
  wchar16 **argv = malloc(slots * sizeof(wchar16 *) + (len + slots) * sizeof(wchar16));
  if (argv == NULL) return NULL;
  wchar16 *out = (wchar16 *)(argv + slots);
  const wchar16 *p = line;
  for (;;) {
    while (*p == ' ' || *p == '\t') p++;
    if (*p == 0) break;
    argv[argc++] = out;
    int quoted = 0;
    while (*p && (quoted || (*p != ' ' && *p != '\t'))) {
      if (*p == '\\') {
        size_t n = 0;
        while (*p == '\\') { n++; p++; }
        if (*p == '"') {
          for (i = 0; i < n / 2; i++) *out++ = '\\';
          if (n % 2) { *out++ = '"'; p++; }
        } else {
          for (i = 0; i < n; i++) *out++ = '\\';
        }
      } else if (*p == '"') {
        if (quoted && p[1] == '"') { *out++ = '"'; p += 2; }
        else { quoted = !quoted; p++; }
      } else {
        *out++ = *p++;
      }
    }
    *out++ = 0;
  }
  argv[argc] = NULL;
  *count = (int)argc;
  return argv;
}

#include <errno.h>
#include <sys/types.h>
#include <sys/wait.h>

typedef struct {
  int cbSize;
  unsigned int fMask;
  void *hwnd;
  const char *lpVerb;
  const char *lpFile;
  const char *lpParameters;
  const char *lpDirectory;
  unsigned int nShow;
  void *hInstApp;
  void *lpIDList;
  const char *lpClass;
  void *hkeyClass;
  unsigned int dwHotKey;
  void *hIcon;
  void *hProcess;
} SHELLEXECUTEINFO;

static char *host_path(const char *path) {
  char *copy = strdup(path), *p;
  for (p = copy; *p; p++)
    if (*p == '\\') *p = '/';
  return copy;
}

/* Starts lpFile, a managed program, under mono with lpParameters split as Windows splits them,
   in lpDirectory; backslashes in the file and folder are folder separators. TRUE when it started. */
int ShellExecuteEx(SHELLEXECUTEINFO *info) {
  size_t i, n = 0;
  int argc = 0;
  wchar16 **split = NULL;
  if (info == NULL || info->lpFile == NULL) { errno = EINVAL; return 0; }
  char *file = host_path(info->lpFile);
  if (access(file, F_OK) != 0) { free(file); errno = ENOENT; return 0; }
  if (info->lpParameters != NULL && info->lpParameters[0] != 0) {
    while (info->lpParameters[n]) n++;
    wchar16 *wide = malloc((n + 1) * sizeof(wchar16));
    for (i = 0; i <= n; i++) wide[i] = (unsigned char)info->lpParameters[i];
    split = CommandLineToArgvW(wide, &argc);
    free(wide);
  }
  char **argv = calloc(argc + 3, sizeof(char *));
  argv[0] = "mono";
  argv[1] = file;
  for (i = 0; i < (size_t)argc; i++) {
    size_t len = 0;
    while (split[i][len]) len++;
    argv[i + 2] = malloc(len + 1);
    for (n = 0; n <= len; n++) argv[i + 2][n] = (char)split[i][n];
  }
  pid_t child = fork();
  if (child == 0) {
    /* The started program is not this program's child: it outlives it and leaves no zombie. */
    if (fork() == 0) {
      if (info->lpDirectory != NULL && info->lpDirectory[0] != 0 && chdir(host_path(info->lpDirectory)) != 0) _exit(127);
      setsid();
      execvp("mono", argv);
      _exit(127);
    }
    _exit(0);
  }
  if (child > 0) waitpid(child, NULL, 0);
  for (i = 0; i < (size_t)argc; i++) free(argv[i + 2]);
  free(argv);
  free(split);
  free(file);
  if (child < 0) return 0;
  return 1;
}
