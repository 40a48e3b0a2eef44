/* Stand-in for the one advapi32.dll call of the Windows service (PulseService.cs SetServiceStatus).
   Under mono-service no Windows service control manager exists: ServiceBase already tells
   mono-service its state, so this only accepts the status and reports success. Built to
   libadvapi32.so by PulseWindowsService.csproj (gcc). */
int SetServiceStatus(void *handle, void *serviceStatus)
{
    (void)handle;
    (void)serviceStatus;
    return 1;
}
