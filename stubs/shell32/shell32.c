/*
 * Stand-in for the Windows shell (shell32.dll) on Linux: the four entry points that
 * LordeRioClasses imports, working on this machine's files. Mono binds DllImport("shell32.dll")
 * to this libshell32.so beside the calling assembly. There is no shell UI: ShellExecute and
 * ShellExecuteEx only report what they were asked for, and icons are blank placeholders.
 */
#include <errno.h>
#include <spawn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/wait.h>
#include <unistd.h>

extern char **environ;

#define FO_MOVE 1
#define FO_COPY 2
#define FO_DELETE 3
#define FOF_MULTIDESTFILES 0x0001
#define SHGFI_SMALLICON 0x0001

typedef struct {
	void *hwnd;
	unsigned int wFunc;
	const uint16_t *pFrom;
	const uint16_t *pTo;
	unsigned short fFlags;
	int fAnyOperationsAborted;
	void *hNameMappings;
	const uint16_t *lpszProgressTitle;
} SHFILEOPSTRUCTW;

typedef struct {
	int cbSize;
	unsigned int fMask;
	void *hwnd;
	const char *lpVerb;
	const char *lpFile;
	const char *lpParameters;
	const char *lpDirectory;
	int nShow;
	void *hInstApp;
	void *lpIDList;
	const char *lpClass;
	void *hkeyClass;
	unsigned int dwHotKey;
	void *hIcon;
	void *hProcess;
} SHELLEXECUTEINFO;

typedef struct {
	void *hIcon;
	void *iIcon;
	unsigned int dwAttributes;
	char szDisplayName[260];
	char szTypeName[80];
} SHFILEINFO;

/* libgdiplus, the GDI+ that Mono's System.Drawing runs on */
typedef struct {
	unsigned int GdiplusVersion;
	void *DebugEventCallback;
	int SuppressBackgroundThread;
	int SuppressExternalCodecs;
} GdiplusStartupInput;
int GdiplusStartup(uintptr_t *token, const GdiplusStartupInput *input, void *output);
int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, void *scan0, void **bitmap);
int GdipCreateHICONFromBitmap(void *bitmap, void **hicon);
int GdipDisposeImage(void *image);
#define PixelFormat32bppARGB 0x26200A

/* Converts one entry of a UTF-16 path list to UTF-8; returns the start of the next entry. */
static const uint16_t *next_path(const uint16_t *s, char *out, size_t size)
{
	size_t n = 0;
	for (; *s; s++) {
		uint32_t c = *s;
		if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000)
			c = 0x10000 + ((c - 0xD800) << 10) + (*++s - 0xDC00);
		if (n + 5 >= size)
			continue;
		if (c < 0x80) {
			out[n++] = c;
		} else if (c < 0x800) {
			out[n++] = 0xC0 | c >> 6;
			out[n++] = 0x80 | (c & 0x3F);
		} else if (c < 0x10000) {
			out[n++] = 0xE0 | c >> 12;
			out[n++] = 0x80 | (c >> 6 & 0x3F);
			out[n++] = 0x80 | (c & 0x3F);
		} else {
			out[n++] = 0xF0 | c >> 18;
			out[n++] = 0x80 | (c >> 12 & 0x3F);
			out[n++] = 0x80 | (c >> 6 & 0x3F);
			out[n++] = 0x80 | (c & 0x3F);
		}
	}
	out[n] = 0;
	return s + 1;
}

/* Runs cp, mv or rm on one path (and its destination); returns the tool's exit status. */
static int run_tool(const char *tool, const char *option, const char *from, const char *to)
{
	char *argv[] = { (char *)tool, (char *)option, "--", (char *)from, (char *)to, NULL };
	pid_t pid;
	int status;
	if (posix_spawnp(&pid, tool, NULL, NULL, argv, environ) != 0)
		return 1;
	if (waitpid(pid, &status, 0) < 0 || !WIFEXITED(status))
		return 1;
	return WEXITSTATUS(status);
}

int SHFileOperationW(SHFILEOPSTRUCTW *op)
{
	char from[4096], to[4096];
	const uint16_t *f = op->pFrom, *t = op->pTo;
	int result = 0;
	to[0] = 0;
	if (f == NULL || *f == 0)
		return ENOENT;
	while (*f) {
		f = next_path(f, from, sizeof from);
		if (op->wFunc != FO_DELETE && t != NULL && (to[0] == 0 || (op->fFlags & FOF_MULTIDESTFILES)))
			t = *t ? next_path(t, to, sizeof to) : t;
		if (op->wFunc == FO_DELETE)
			result |= run_tool("rm", "-r", from, NULL);
		else if (to[0] == 0)
			result |= ENOENT;
		else if (op->wFunc == FO_COPY)
			result |= run_tool("cp", "-R", from, to);
		else
			result |= run_tool("mv", "-f", from, to);
	}
	return result;
}

void *ShellExecute(void *hwnd, const char *verb, const char *file, const char *parameters, const char *directory, int show)
{
	fprintf(stderr, "shell32 stand-in: %s %s\n", verb ? verb : "open", file ? file : "");
	return (void *)(intptr_t)(file != NULL && access(file, F_OK) == 0 ? 42 : 2);
}

int ShellExecuteEx(SHELLEXECUTEINFO *info)
{
	if (info->cbSize != sizeof(SHELLEXECUTEINFO)) {
		errno = EINVAL;
		return 0;
	}
	fprintf(stderr, "shell32 stand-in: %s %s\n", info->lpVerb ? info->lpVerb : "open", info->lpFile ? info->lpFile : "");
	if (info->lpFile == NULL || access(info->lpFile, F_OK) != 0) {
		errno = ENOENT;
		return 0;
	}
	info->hInstApp = (void *)42;
	return 1;
}

void *SHGetFileInfo(const char *path, unsigned int attributes, SHFILEINFO *info, unsigned int size, unsigned int flags)
{
	static uint32_t pixels[32 * 32];
	GdiplusStartupInput input = { 1, NULL, 0, 0 };
	static uintptr_t token;
	void *bitmap = NULL;
	int side = (flags & SHGFI_SMALLICON) ? 16 : 32;
	struct stat st;
	info->hIcon = NULL;
	if (path == NULL || stat(path, &st) != 0)
		return NULL;
	if ((token == 0 && GdiplusStartup(&token, &input, NULL) != 0)
	    || GdipCreateBitmapFromScan0(side, side, side * 4, PixelFormat32bppARGB, pixels, &bitmap) != 0)
		return NULL;
	GdipCreateHICONFromBitmap(bitmap, &info->hIcon);
	GdipDisposeImage(bitmap);
	return info->hIcon;
}
