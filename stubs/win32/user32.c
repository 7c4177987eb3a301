/* Plain stand-in for the Windows user32 window calls under Mono: there are no Win32 windows to act on, so each call does nothing and reports that nothing was done. */
#include <stdint.h>

intptr_t SendMessage(void *hwnd, unsigned msg, intptr_t wParam, intptr_t lParam) { return 0; }

intptr_t SetWindowLong(void *hwnd, int index, int newLong) { return 0; }

int ShowWindowAsync(void *hwnd, int cmdShow) { return 0; }

int SetForegroundWindow(void *hwnd) { return 0; }

void *GetForegroundWindow(void) { return 0; }

int AnimateWindow(void *hwnd, int time, int flags) { return 0; }
