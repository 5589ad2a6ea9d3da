/*
 * Stand-in for Windows' ole32.dll (structured storage), for running Ease.Excel under Mono.
 * It is not ole32: it holds only what WorkBook.Save calls. StgCreateDocfile returns an
 * IStorage whose CreateStream gives IStreams that gather bytes in memory; IStorage.Commit
 * writes them as a compound file through libgsf, which does all compound-file work.
 * Mono does not apply PreserveSig = false to P/Invoke, so StgCreateDocfile returns the
 * IStorage pointer itself. Methods that Save does not call answer E_NOTIMPL.
 */
#include <gsf/gsf.h>
#include <gsf/gsf-output-stdio.h>
#include <gsf/gsf-outfile-msole.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef int32_t HRESULT;
typedef uint16_t WCHAR;
#define S_OK 0
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define E_FAIL ((HRESULT)0x80004005)
#define E_OUTOFMEMORY ((HRESULT)0x8007000E)
#define STG_E_CANTSAVE ((HRESULT)0x80030103)

typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;
static const GUID IID_IUnknown = {0x00000000, 0, 0, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};
static const GUID IID_IStorage = {0x0000000B, 0, 0, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};
static const GUID IID_IStream = {0x0000000C, 0, 0, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};

typedef void *Method;

typedef struct Stream {
	Method *vtbl;
	int refs;
	char *name;
	GByteArray *data;
	struct Stream *next;
} Stream;

typedef struct {
	Method *vtbl;
	int refs;
	char *fileName;
	Stream *streams;
} Storage;

static HRESULT not_impl(void) { return E_NOTIMPL; }

static HRESULT query(void *self, const GUID *iid, void **out, const GUID *own, int *refs)
{
	if (memcmp(iid, &IID_IUnknown, sizeof(GUID)) && memcmp(iid, own, sizeof(GUID))) {
		*out = NULL;
		return E_NOINTERFACE;
	}
	*out = self;
	(*refs)++;
	return S_OK;
}

static char *utf8(const WCHAR *s)
{
	glong n = 0;
	while (s[n]) n++;
	return g_utf16_to_utf8(s, n, NULL, NULL, NULL);
}

/* IStream */
static HRESULT stream_query(Stream *self, const GUID *iid, void **out) { return query(self, iid, out, &IID_IStream, &self->refs); }
static uint32_t stream_addref(Stream *self) { return ++self->refs; }
static uint32_t stream_release(Stream *self) { return --self->refs; }

static HRESULT stream_write(Stream *self, const void *pv, uint32_t cb, uint32_t *written)
{
	g_byte_array_append(self->data, pv, cb);
	if (written) *written = cb;
	return S_OK;
}

/* The bytes stay in memory until the storage commits. */
static HRESULT stream_commit(Stream *self, uint32_t flags) { return S_OK; }

static Method stream_vtbl[14] = {
	(Method)stream_query, (Method)stream_addref, (Method)stream_release,
	(Method)not_impl, (Method)stream_write, (Method)not_impl, (Method)not_impl,
	(Method)not_impl, (Method)stream_commit, (Method)not_impl, (Method)not_impl,
	(Method)not_impl, (Method)not_impl, (Method)not_impl
};

/* IStorage */
static HRESULT storage_query(Storage *self, const GUID *iid, void **out) { return query(self, iid, out, &IID_IStorage, &self->refs); }
static uint32_t storage_addref(Storage *self) { return ++self->refs; }

static uint32_t storage_release(Storage *self)
{
	if (--self->refs > 0)
		return self->refs;
	while (self->streams) {
		Stream *s = self->streams;
		self->streams = s->next;
		g_free(s->name);
		g_byte_array_free(s->data, TRUE);
		free(s);
	}
	g_free(self->fileName);
	free(self);
	return 0;
}

static HRESULT storage_create_stream(Storage *self, const WCHAR *name, uint32_t mode, uint32_t r1, uint32_t r2, Stream **out)
{
	Stream *s = calloc(1, sizeof(Stream));
	if (!s) return E_OUTOFMEMORY;
	s->vtbl = stream_vtbl;
	s->refs = 1;
	s->name = utf8(name);
	s->data = g_byte_array_new();
	s->next = self->streams;
	self->streams = s;
	*out = s;
	return S_OK;
}

/* libgsf registers its types on first use without a lock, so workbooks saved on
 * several threads at once take turns here. */
G_LOCK_DEFINE_STATIC(gsf);

/* Writes the file anew with every stream created so far, oldest first. */
static HRESULT storage_commit(Storage *self, uint32_t flags)
{
	GError *err = NULL;
	G_LOCK(gsf);
	gsf_init();
	GsfOutput *file = gsf_output_stdio_new(self->fileName, &err);
	if (!file) {
		G_UNLOCK(gsf);
		g_clear_error(&err);
		return STG_E_CANTSAVE;
	}
	GsfOutfile *ole = gsf_outfile_msole_new(file);
	GPtrArray *order = g_ptr_array_new();
	for (Stream *s = self->streams; s; s = s->next)
		g_ptr_array_insert(order, 0, s);
	gboolean ok = TRUE;
	for (guint i = 0; i < order->len; i++) {
		Stream *s = g_ptr_array_index(order, i);
		GsfOutput *child = gsf_outfile_new_child(ole, s->name, FALSE);
		ok = ok && gsf_output_write(child, s->data->len, s->data->data);
		ok = gsf_output_close(child) && ok;
		g_object_unref(child);
	}
	g_ptr_array_free(order, TRUE);
	/* Closing the compound file closes the file under it too. */
	ok = gsf_output_close(GSF_OUTPUT(ole)) && ok;
	g_object_unref(ole);
	g_object_unref(file);
	G_UNLOCK(gsf);
	return ok ? S_OK : STG_E_CANTSAVE;
}

static Method storage_vtbl[18] = {
	(Method)storage_query, (Method)storage_addref, (Method)storage_release,
	(Method)storage_create_stream, (Method)not_impl, (Method)not_impl, (Method)not_impl,
	(Method)not_impl, (Method)not_impl, (Method)storage_commit, (Method)not_impl,
	(Method)not_impl, (Method)not_impl, (Method)not_impl, (Method)not_impl,
	(Method)not_impl, (Method)not_impl, (Method)not_impl
};

void *StgCreateDocfile(const WCHAR *name, uint32_t mode, uint32_t reserved)
{
	Storage *stg = calloc(1, sizeof(Storage));
	if (!stg) return NULL;
	stg->vtbl = storage_vtbl;
	stg->refs = 1;
	stg->fileName = utf8(name);
	return stg;
}
