/*
 * Stand-in for the Windows API functions that Snaptop's Win32 class declares
 * in user32.dll and gdi32.dll, which these Linux machines lack. Mono maps
 * both DLL names to this library through Snaptop.exe.config. The work is
 * done on the X display: the "device context" of the screen is a connection
 * to the display, and StretchBlt copies screen pixels (XGetImage) into the
 * libgdiplus Graphics that Mono's Graphics.GetHdc() hands out. X11 has no
 * system menu, so GetSystemMenu and DeleteMenu only answer success.
 */
#include <stdint.h>
#include <stdlib.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>

typedef struct { int left, top, right, bottom; } RECT;

/* libgdiplus, as Mono's System.Drawing calls it */
extern int GdipReleaseDC(void *graphics, void *hdc);
extern int GdipGetDC(void *graphics, void **hdc);
extern int GdipCreateBitmapFromScan0(int width, int height, int stride,
                                     int format, uint8_t *scan0, void **bitmap);
extern int GdipDrawImageRectI(void *graphics, void *image,
                              int x, int y, int width, int height);
extern int GdipDisposeImage(void *image);
#define PixelFormat32bppARGB 0x0026200A

static Display *shared_display(void)
{
    static Display *display;
    if (!display)
        display = XOpenDisplay(NULL);
    return display;
}

void *GetSystemMenu(void *hwnd, int revert) { return hwnd; }

int DeleteMenu(void *menu, int position, int flags) { return 1; }

/* The top-level window that has the input focus; where focus follows the
 * pointer, the one under the pointer; else, as Windows does, the desktop. */
void *GetForegroundWindow(void)
{
    Display *d = shared_display();
    Window focus, root, parent, *children;
    unsigned int n;
    int revert, rx, ry, wx, wy;
    unsigned int mask;

    if (!d)
        return NULL;
    root = DefaultRootWindow(d);
    XGetInputFocus(d, &focus, &revert);
    if (focus == PointerRoot || focus == None || focus == root) {
        if (!XQueryPointer(d, root, &root, &focus, &rx, &ry, &wx, &wy, &mask)
            || focus == None)
            return (void *)root;
    }
    for (;;) {
        if (!XQueryTree(d, focus, &root, &parent, &children, &n))
            return NULL;
        if (children)
            XFree(children);
        if (parent == root)
            return (void *)focus;
        focus = parent;
    }
}

int GetWindowRect(void *hwnd, RECT *rect)
{
    Display *d = shared_display();
    XWindowAttributes attributes;
    Window child;
    int x, y;

    if (!d || !hwnd || !XGetWindowAttributes(d, (Window)hwnd, &attributes))
        return 0;
    XTranslateCoordinates(d, (Window)hwnd, attributes.root, 0, 0, &x, &y, &child);
    rect->left = x - attributes.border_width;
    rect->top = y - attributes.border_width;
    rect->right = x + attributes.width + attributes.border_width;
    rect->bottom = y + attributes.height + attributes.border_width;
    return 1;
}

void *CreateDC(void *driver, const char *device, void *output, void *data)
{
    return XOpenDisplay(NULL);
}

int DeleteDC(void *hdc)
{
    return hdc ? (XCloseDisplay((Display *)hdc), 1) : 0;
}

int StretchBlt(void *dest, int x, int y, int width, int height, void *src,
               int xs, int ys, int ws, int hs, uint32_t rop)
{
    Display *d = src;
    XImage *image;
    uint8_t *pixels;
    void *bitmap = NULL;
    int row, col, ok;

    if (!d || ws <= 0 || hs <= 0)
        return 0;
    image = XGetImage(d, DefaultRootWindow(d), xs, ys, ws, hs, AllPlanes, ZPixmap);
    if (!image)
        return 0;
    pixels = malloc((size_t)ws * hs * 4);
    for (row = 0; row < hs; row++)
        for (col = 0; col < ws; col++) {
            unsigned long p = XGetPixel(image, col, row);
            uint8_t *out = pixels + ((size_t)row * ws + col) * 4;
            out[0] = (p & image->blue_mask) >> __builtin_ctzl(image->blue_mask);
            out[1] = (p & image->green_mask) >> __builtin_ctzl(image->green_mask);
            out[2] = (p & image->red_mask) >> __builtin_ctzl(image->red_mask);
            out[3] = 0xFF;
        }
    XDestroyImage(image);

    /* Mono's GetHdc() gave out the Graphics itself and marked it busy */
    GdipReleaseDC(dest, dest);
    ok = GdipCreateBitmapFromScan0(ws, hs, ws * 4, PixelFormat32bppARGB,
                                   pixels, &bitmap) == 0
         && GdipDrawImageRectI(dest, bitmap, x, y, width, height) == 0;
    if (bitmap)
        GdipDisposeImage(bitmap);
    GdipGetDC(dest, &dest);
    free(pixels);
    return ok;
}
