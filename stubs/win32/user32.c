/* Host stand-in for the Windows window manager (user32.dll), built into libuser32.so beside the
   programs. Mono has no user32; it finds this library for the programs' [DllImport("user32.dll")].
   It holds only the entry points that the programs call. */
