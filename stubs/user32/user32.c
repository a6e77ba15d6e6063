/*
 * Stand-in for user32's PostMessage, as libuser32.so. The message goes to Mono's own WinForms
 * queue through Mono's embedding API (XplatUI.PostMessage), so the window's WndProc gets it on
 * its UI thread, as on Windows. The embedding functions are taken from the running mono.
 */
#include <dlfcn.h>
#include <stddef.h>
#include <stdint.h>

typedef void *(*ImageLoadedFn)(const char *);
typedef void *(*ClassFromNameFn)(void *, const char *, const char *);
typedef void *(*MethodFromNameFn)(void *, const char *, int);
typedef void *(*RuntimeInvokeFn)(void *, void *, void **, void **);
typedef void *(*ObjectUnboxFn)(void *);

int PostMessage(intptr_t hWnd, uint32_t Msg, int wParam, int lParam)
{
    static void *s_pMethod = NULL;
    RuntimeInvokeFn pInvoke = (RuntimeInvokeFn)dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
    ObjectUnboxFn pUnbox = (ObjectUnboxFn)dlsym(RTLD_DEFAULT, "mono_object_unbox");
    if (s_pMethod == NULL)
    {
        ImageLoadedFn pImageLoaded = (ImageLoadedFn)dlsym(RTLD_DEFAULT, "mono_image_loaded");
        ClassFromNameFn pClassFromName = (ClassFromNameFn)dlsym(RTLD_DEFAULT, "mono_class_from_name");
        MethodFromNameFn pMethodFromName = (MethodFromNameFn)dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
        void *pImage = pImageLoaded ? pImageLoaded("System.Windows.Forms") : NULL;
        void *pClass = pImage ? pClassFromName(pImage, "System.Windows.Forms", "XplatUI") : NULL;
        s_pMethod = pClass ? pMethodFromName(pClass, "PostMessage", 4) : NULL;
    }
    if (s_pMethod == NULL || pInvoke == NULL)
        return 0;
    intptr_t nWParam = wParam, nLParam = lParam;
    int32_t nMsg = (int32_t)Msg;
    void *args[4] = { &hWnd, &nMsg, &nWParam, &nLParam };
    void *pException = NULL;
    void *pResult = pInvoke(s_pMethod, NULL, args, &pException);
    if (pException != NULL || pResult == NULL)
        return 0;
    return *(uint8_t *)pUnbox(pResult) != 0;
}
