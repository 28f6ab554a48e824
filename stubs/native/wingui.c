/*
 * Stands in for the Windows entry points that the soundings editor calls at start and while laying out its
 * main window: kernel32 AttachConsole and gdi32 GetDeviceCaps.
 * AttachConsole: the process already shares its parent's terminal; true when one of the standard streams is a terminal.
 * GetDeviceCaps: HORZRES and DESKTOPHORZRES are the width in pixels of the default X screen (X has no separate
 * logical width), read through libX11 at run time; other indexes and no display give 0.
 */
#include <dlfcn.h>
#include <stdint.h>
#include <unistd.h>

#define HORZRES 8
#define DESKTOPHORZRES 118

int32_t AttachConsole(int32_t processId)
{
	return isatty(0) || isatty(1) || isatty(2);
}

static int screen_width(void)
{
	void *x11 = dlopen("libX11.so.6", RTLD_NOW | RTLD_LOCAL);
	if (!x11) return 0;
	void *(*open)(const char *) = (void *(*)(const char *))dlsym(x11, "XOpenDisplay");
	int (*screen)(void *) = (int (*)(void *))dlsym(x11, "XDefaultScreen");
	int (*width)(void *, int) = (int (*)(void *, int))dlsym(x11, "XDisplayWidth");
	int (*close)(void *) = (int (*)(void *))dlsym(x11, "XCloseDisplay");
	int w = 0;
	void *d = open && screen && width && close ? open(NULL) : NULL;
	if (d) {
		w = width(d, screen(d));
		close(d);
	}
	dlclose(x11);
	return w;
}

int32_t GetDeviceCaps(void *hdc, int32_t index)
{
	return index == HORZRES || index == DESKTOPHORZRES ? screen_width() : 0;
}
