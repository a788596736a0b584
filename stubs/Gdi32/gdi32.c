/*
 * Stand-in for the one Windows GDI call the program's forms make (Gdi32.dll's CreateRoundRectRgn), for Mono,
 * where Gdi32.dll does not exist. Mono's Region.FromHrgn takes a libgdiplus region, so the region is made with
 * libgdiplus: a rectangle of the same bounds, without the rounded corners.
 */
#include <dlfcn.h>
#include <stddef.h>

typedef struct { float X, Y, Width, Height; } RectF;
typedef int (*CreateRegionRect)(const RectF *rect, void **region);

void *CreateRoundRectRgn(int left, int top, int right, int bottom, int widthEllipse, int heightEllipse)
{
    static CreateRegionRect create = NULL;
    void *region = NULL;
    if (create == NULL)
    {
        void *gdiplus = dlopen("libgdiplus.so.0", RTLD_LAZY);
        create = gdiplus == NULL ? NULL : (CreateRegionRect)dlsym(gdiplus, "GdipCreateRegionRect");
    }
    if (create != NULL)
    {
        RectF rect = { (float)left, (float)top, (float)(right - left), (float)(bottom - top) };
        create(&rect, &region);
    }
    return region;
}
