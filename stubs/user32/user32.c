/*
 * Stand-in for user32.dll's DestroyIcon on Linux, built as libuser32.so beside LordeRioClasses.
 * The shell32 stand-in's icons are libgdiplus images, so destroying one disposes that image.
 */
#include <stddef.h>

int GdipDisposeImage(void *image);

int DestroyIcon(void *icon)
{
	return icon != NULL && GdipDisposeImage(icon) == 0;
}
