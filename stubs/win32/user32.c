/* Host stand-in for the Windows window manager (user32.dll), built into libuser32.so beside the
   programs. Mono has no user32; it finds this library for the programs' [DllImport("user32.dll")].
   It holds only the entry points that the programs call. */
#include <stddef.h>

/* No window of another program can be found on this host: the programs' own windows are Mono's,
   which user32 does not know. */
void *FindWindow(const char *className, const char *windowName) {
  (void)className; (void)windowName;
  return NULL;
}

/* With no window found there is no receiver: nothing is delivered and 0 comes back. */
long SendMessage(void *hWnd, int msg, long wParam, void *lParam) {
  (void)hWnd; (void)msg; (void)wParam; (void)lParam;
  return 0;
}

/* The programs' windows are already in front under this host's window manager. */
int SetForegroundWindow(int hWnd) {
  (void)hWnd;
  return 1;
}

/* The shell's icons here are GDI+ images (see shell32.c): destroying one disposes of it. */
extern int GdipDisposeImage(void *image);

int DestroyIcon(void *hIcon) {
  return GdipDisposeImage(hIcon) == 0;
}
