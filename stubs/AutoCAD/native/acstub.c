/* Stand-in for the CAD host's native library (the host cannot be had here): the plug-ins
   reach acedTrans by P/Invoke into "acad.exe" and "acCore.dll"; Mono finds this library under
   the names libacad.exe.so and libacCore.dll.so beside them. The transform itself is done by
   the API stand-in (Interop.cs), which hands its handler in through acstub_set_trans. */
typedef int (*acstub_trans)(const double *point, void *from, void *to, int disp, double *result);

static acstub_trans handler;

void acstub_set_trans(acstub_trans f)
{
    handler = f;
}

int acedTrans(const double *point, void *from, void *to, int disp, double *result)
{
    return handler ? handler(point, from, to, disp, result) : -5001;
}
