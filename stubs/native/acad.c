/*
 * Stands in for the CAD host executable's AutoLISP exports acedPutSym, acedGetSym and acedInvoke.
 * Keeps the Lisp symbols (names compared without case, values stored as copies of resbuf chains) and
 * hands acedInvoke calls to the function the host registers with acedStandInSetInvoke.
 * resbuf layout (64-bit): next pointer, short restype, 24-byte value union; strings are UTF-16.
 * Chains are allocated with malloc and released with free.
 */
#include <stdlib.h>
#include <string.h>
#include <stdint.h>

#define RTNORM 5100
#define RTERROR (-5001)

struct resbuf {
	struct resbuf *rbnext;
	short restype;
	union {
		double rreal;
		double rpoint[3];
		short rint;
		int32_t rlong;
		uint16_t *rstring;
		int64_t rlname[2];
	} resval;
};

struct sym {
	uint16_t *name;
	struct resbuf *value;
	struct sym *next;
};

static struct sym *symbols;

/* The host's handler leaves its result owned by itself; acedInvoke gives the caller a copy. */
typedef int (*invoke_fn)(const struct resbuf *args, struct resbuf **result);
static invoke_fn invoke_handler;

static int is_text(short t) { return t == 5005 || (t >= 1000 && t <= 1009); }

static size_t wlen(const uint16_t *s) { size_t n = 0; while (s && s[n]) n++; return n; }

static uint16_t *wdup(const uint16_t *s)
{
	size_t n = wlen(s);
	uint16_t *d = malloc((n + 1) * sizeof(uint16_t));
	if (s) memcpy(d, s, n * sizeof(uint16_t));
	d[n] = 0;
	return d;
}

static uint16_t fold(uint16_t c) { return (c >= 'a' && c <= 'z') ? c - 32 : c; }

static int same_name(const uint16_t *a, const uint16_t *b)
{
	for (; *a && *b; a++, b++)
		if (fold(*a) != fold(*b)) return 0;
	return *a == *b;
}

static void release(struct resbuf *rb)
{
	while (rb) {
		struct resbuf *next = rb->rbnext;
		if (is_text(rb->restype)) free(rb->resval.rstring);
		free(rb);
		rb = next;
	}
}

static struct resbuf *copy(const struct resbuf *rb)
{
	struct resbuf *head = NULL, **tail = &head;
	for (; rb; rb = rb->rbnext) {
		struct resbuf *n = malloc(sizeof *n);
		*n = *rb;
		n->rbnext = NULL;
		if (is_text(rb->restype)) n->resval.rstring = wdup(rb->resval.rstring);
		*tail = n;
		tail = &n->rbnext;
	}
	return head;
}

static struct sym *find(const uint16_t *name)
{
	struct sym *s;
	for (s = symbols; s; s = s->next)
		if (same_name(s->name, name)) return s;
	return NULL;
}

/* Sets the symbol to a copy of value; a NULL value or a single nil makes it nil (unset). */
int acedPutSym(const uint16_t *name, const struct resbuf *value)
{
	struct sym *s;
	if (!name || !name[0]) return RTERROR;
	s = find(name);
	if (!s) {
		s = calloc(1, sizeof *s);
		s->name = wdup(name);
		s->next = symbols;
		symbols = s;
	}
	release(s->value);
	s->value = (value && !(value->restype == 5019 && !value->rbnext)) ? copy(value) : NULL;
	return RTNORM;
}

/* Gives a copy of the symbol's value for the caller to free; NULL for a nil symbol. */
int acedGetSym(const uint16_t *name, struct resbuf **value)
{
	struct sym *s;
	*value = NULL;
	if (!name || !name[0]) return RTERROR;
	s = find(name);
	if (s && s->value) *value = copy(s->value);
	return RTNORM;
}

/* Calls the Lisp function named by the first string of args with the rest of them. */
int acedInvoke(const struct resbuf *args, struct resbuf **result)
{
	struct resbuf *out = NULL;
	int status;
	*result = NULL;
	if (!invoke_handler || !args || !is_text(args->restype)) return RTERROR;
	status = invoke_handler(args, &out);
	if (status == RTNORM) *result = copy(out);
	return status;
}

void acedStandInSetInvoke(invoke_fn handler)
{
	invoke_handler = handler;
}
