/* Stand-in for the Windows user32 window calls under Mono. SendMessage to a window of this process is handed to Mono's own
   window system (System.Windows.Forms.XplatUI.SendMessage, reached through Mono's embedding API), so the window's WndProc gets
   the message as on Windows; a window of another process, which Mono does not know, gets nothing. The other calls have no
   Win32 windows to act on: each does nothing and reports that nothing was done. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stddef.h>
#include <stdint.h>

typedef void *(*domain_fn)(void);
typedef void *(*attach_fn)(void *domain);
typedef void *(*name_new_fn)(const char *name);
typedef void *(*loaded_fn)(void *aname);
typedef void (*name_free_fn)(void *aname);
typedef void *(*image_fn)(void *assembly);
typedef void *(*class_fn)(void *image, const char *name_space, const char *name);
typedef void *(*method_fn)(void *klass, const char *name, int param_count);
typedef void *(*invoke_fn)(void *method, void *obj, void **params, void **exc);
typedef void *(*unbox_fn)(void *obj);

/* Mono's XplatUI.SendMessage(IntPtr, Msg, IntPtr, IntPtr), found once; NULL outside Mono or before Windows Forms is loaded. */
static void *send_method;
static domain_fn domain_get, root_domain;
static attach_fn attach;
static invoke_fn invoke;
static unbox_fn unbox;

static void *find_send_method(void)
{
    name_new_fn name_new = (name_new_fn)dlsym(RTLD_DEFAULT, "mono_assembly_name_new");
    loaded_fn loaded = (loaded_fn)dlsym(RTLD_DEFAULT, "mono_assembly_loaded");
    name_free_fn name_free = (name_free_fn)dlsym(RTLD_DEFAULT, "mono_assembly_name_free");
    image_fn image = (image_fn)dlsym(RTLD_DEFAULT, "mono_assembly_get_image");
    class_fn class_from_name = (class_fn)dlsym(RTLD_DEFAULT, "mono_class_from_name");
    method_fn method_from_name = (method_fn)dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
    void *aname, *assembly, *klass;
    domain_get = (domain_fn)dlsym(RTLD_DEFAULT, "mono_domain_get");
    root_domain = (domain_fn)dlsym(RTLD_DEFAULT, "mono_get_root_domain");
    attach = (attach_fn)dlsym(RTLD_DEFAULT, "mono_thread_attach");
    invoke = (invoke_fn)dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
    unbox = (unbox_fn)dlsym(RTLD_DEFAULT, "mono_object_unbox");
    if (!domain_get || !root_domain || !attach || !name_new || !loaded || !name_free || !image || !class_from_name || !method_from_name
        || !invoke || !unbox)
        return NULL;
    aname = name_new("System.Windows.Forms");
    assembly = aname ? loaded(aname) : NULL;
    if (aname) name_free(aname);
    klass = assembly ? class_from_name(image(assembly), "System.Windows.Forms", "XplatUI") : NULL;
    return klass ? method_from_name(klass, "SendMessage", 4) : NULL;
}

/* The program declares wParam as int, so it is taken as one and widened; Msg is an int enum in Mono. */
intptr_t SendMessage(void *hwnd, unsigned msg, int wParam, intptr_t lParam)
{
    intptr_t wide = wParam;
    int32_t message = (int32_t)msg;
    void *params[] = { &hwnd, &message, &wide, &lParam }, *exc = NULL, *result;
    if (!send_method) send_method = find_send_method();
    if (!send_method) return 0;
    /* A thread that came from managed code already runs in its own domain (a test host's is not the root one). */
    if (!domain_get()) attach(root_domain());
    result = invoke(send_method, NULL, params, &exc);
    return exc || !result ? 0 : *(intptr_t *)unbox(result);
}

intptr_t SetWindowLong(void *hwnd, int index, int newLong) { return 0; }

int ShowWindowAsync(void *hwnd, int cmdShow) { return 0; }

int SetForegroundWindow(void *hwnd) { return 0; }

void *GetForegroundWindow(void) { return 0; }

int AnimateWindow(void *hwnd, int time, int flags) { return 0; }
