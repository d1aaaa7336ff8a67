/* Stand-in for the two User32 calls that this library makes, for Mono on Linux (not Windows' own
 * library): GetKeyState reads Shift and Ctrl from the X display that DISPLAY names, and
 * UpdateWindow only answers. stubs/MACTrackBar.csproj builds it as libuser32.so, and
 * Directory.Build.targets puts it beside each assembly as libuser32.so and libUser32.so. */
#include <X11/Xlib.h>
#include <X11/keysym.h>

static Display *display;

static int down(const char *keys, KeySym sym)
{
	KeyCode code = XKeysymToKeycode(display, sym);
	return code != 0 && (keys[code / 8] & (1 << (code % 8)));
}

short GetKeyState(int key)
{
	char keys[32];
	KeySym left, right;
	if (key == 0x10) {
		left = XK_Shift_L;
		right = XK_Shift_R;
	} else if (key == 0x11) {
		left = XK_Control_L;
		right = XK_Control_R;
	} else {
		return 0;
	}
	if (display == NULL && (display = XOpenDisplay(NULL)) == NULL)
		return 0;
	XQueryKeymap(display, keys);
	return (down(keys, left) || down(keys, right)) ? (short)0x8000 : 0;
}

int UpdateWindow(void *wnd)
{
	return wnd != NULL;
}
