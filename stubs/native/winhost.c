/* Stand-in for the Windows COM/OLE host entry points that vdRegTLB calls (ole32, oleaut32, kernel32):
   type libraries are read from the .tlb file's own header and registered in a plain list file
   ($TYPELIB_REGISTRY, else ~/.typelib-registry); LoadLibrary/GetProcAddress/FreeLibrary are dlopen/dlsym/dlclose. */
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define S_OK 0
#define E_NOTIMPL ((int32_t)0x80004001)
#define E_NOINTERFACE ((int32_t)0x80004002)
#define TYPE_E_REGISTRYACCESS ((int32_t)0x8002801C)
#define TYPE_E_CANTLOADLIBRARY ((int32_t)0x80029C4A)

typedef struct { uint8_t guid[16]; int32_t lcid; int32_t syskind; uint16_t major, minor, flags; } TLIBATTR;
typedef struct TypeLib { void **vtbl; int refs; TLIBATTR attr; } TypeLib;

static int32_t tl_qi(TypeLib *t, const uint8_t *iid, void **out)
{
	/* IUnknown {00000000-...} and ITypeLib {00020402-...}, both ending C000-000000000046 */
	static const uint8_t tail[8] = { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 };
	uint32_t d1 = iid[0] | iid[1] << 8 | iid[2] << 16 | (uint32_t)iid[3] << 24;
	if ((d1 == 0 || d1 == 0x00020402) && memcmp(iid + 8, tail, 8) == 0) { t->refs++; *out = t; return S_OK; }
	*out = NULL;
	return E_NOINTERFACE;
}
static uint32_t tl_addref(TypeLib *t) { return ++t->refs; }
static uint32_t tl_release(TypeLib *t) { int r = --t->refs; if (r == 0) free(t); return r; }
static int32_t tl_count(TypeLib *t) { return 0; }
static int32_t tl_notimpl(void) { return E_NOTIMPL; }
static int32_t tl_getlibattr(TypeLib *t, TLIBATTR **out)
{
	*out = malloc(sizeof(TLIBATTR));
	**out = t->attr;
	return S_OK;
}
static void tl_releaseattr(TypeLib *t, TLIBATTR *a) { free(a); }

static void *tl_vtbl[] = { tl_qi, tl_addref, tl_release, tl_count, tl_notimpl, tl_notimpl, tl_notimpl,
	tl_getlibattr, tl_notimpl, tl_notimpl, tl_notimpl, tl_notimpl, tl_releaseattr };

static int32_t rd32(const uint8_t *p) { return p[0] | p[1] << 8 | p[2] << 16 | (uint32_t)p[3] << 24; }

/* Reads the MSFT type library header: lcid, syskind, version and, through the segment directory, the library's guid. */
static int read_tlb(const char *path, TLIBATTR *a)
{
	uint8_t buf[65536];
	FILE *f = fopen(path, "rb");
	if (!f) return 0;
	size_t n = fread(buf, 1, sizeof buf, f);
	fclose(f);
	if (n < 0x54 || memcmp(buf, "MSFT", 4) != 0) return 0;
	int32_t posguid = rd32(buf + 8), varflags = rd32(buf + 20), version = rd32(buf + 24), ntypes = rd32(buf + 32);
	memset(a, 0, sizeof *a);
	a->lcid = rd32(buf + 12);
	a->syskind = varflags & 0xf;
	a->major = version & 0xffff;
	a->minor = (uint32_t)version >> 16;
	a->flags = rd32(buf + 28) & 0xffff;
	size_t seg = 0x54 + ((varflags & 0x100) ? 4 : 0) + 4 * (size_t)ntypes + 5 * 16; /* segment 5: guid table */
	if (ntypes < 0 || seg + 16 > n || posguid < 0) return 0;
	size_t g = (size_t)rd32(buf + seg) + posguid;
	if (g + 16 > n) return 0;
	memcpy(a->guid, buf + g, 16);
	return 1;
}

int32_t LoadTypeLibEx(const char *file, int regkind, TypeLib **out)
{
	TLIBATTR a;
	*out = NULL;
	if (!read_tlb(file, &a)) return TYPE_E_CANTLOADLIBRARY;
	TypeLib *t = calloc(1, sizeof *t);
	t->vtbl = tl_vtbl;
	t->refs = 1;
	t->attr = a;
	*out = t;
	return S_OK;
}

static const char *registry(void)
{
	static char path[4096];
	const char *e = getenv("TYPELIB_REGISTRY");
	if (e && *e) return e;
	snprintf(path, sizeof path, "%s/.typelib-registry", getenv("HOME") ? getenv("HOME") : ".");
	return path;
}

static void key(char *k, size_t len, const uint8_t *g, int major, int minor, int lcid, int syskind)
{
	snprintf(k, len, "{%02X%02X%02X%02X-%02X%02X-%02X%02X-%02X%02X-%02X%02X%02X%02X%02X%02X} %d.%d %d %d",
		g[3], g[2], g[1], g[0], g[5], g[4], g[7], g[6], g[8], g[9], g[10], g[11], g[12], g[13], g[14], g[15],
		major, minor, lcid, syskind);
}

/* Rewrites the list without the entry of key k, then adds line add if given; returns whether k was there. */
static int rewrite(const char *k, const char *add)
{
	char tmp[4200], line[8192];
	int found = 0;
	snprintf(tmp, sizeof tmp, "%s.tmp", registry());
	FILE *out = fopen(tmp, "w");
	if (!out) return -1;
	FILE *in = fopen(registry(), "r");
	if (in) {
		while (fgets(line, sizeof line, in)) {
			if (strncmp(line, k, strlen(k)) == 0 && line[strlen(k)] == ' ') found = 1;
			else fputs(line, out);
		}
		fclose(in);
	}
	if (add) fprintf(out, "%s\n", add);
	fclose(out);
	return rename(tmp, registry()) == 0 ? found : -1;
}

int32_t RegisterTypeLib(TypeLib *t, const char *path, const char *helpdir)
{
	char k[128], line[8400];
	TLIBATTR *a;
	((int32_t (*)(TypeLib *, TLIBATTR **))t->vtbl[7])(t, &a);
	key(k, sizeof k, a->guid, a->major, a->minor, a->lcid, a->syskind);
	((void (*)(TypeLib *, TLIBATTR *))t->vtbl[12])(t, a);
	snprintf(line, sizeof line, "%s %s", k, path);
	return rewrite(k, line) < 0 ? TYPE_E_REGISTRYACCESS : S_OK;
}

int32_t UnRegisterTypeLib(const uint8_t *guid, int16_t major, int16_t minor, int32_t lcid, int32_t syskind)
{
	char k[128];
	key(k, sizeof k, guid, major, minor, lcid, syskind);
	return rewrite(k, NULL) == 1 ? S_OK : TYPE_E_REGISTRYACCESS;
}

int32_t OleInitialize(void *reserved) { return S_OK; }
void OleUninitialize(void) { }
void *LoadLibrary(const char *name) { return dlopen(name, RTLD_NOW | RTLD_LOCAL); }
void *GetProcAddress(void *module, const char *name) { return module ? dlsym(module, name) : NULL; }
void *FreeLibrary(void *module) { return (void *)(intptr_t)(dlclose(module) == 0); }
