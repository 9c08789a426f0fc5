// Stand-in for System.ServiceProcess.ServiceControllerStatus of the .NET Framework (the Windows service
// control manager's service states). The Windows service control manager does not exist here; see
// ServiceController.cs in this folder.
namespace System.ServiceProcess
{
    /// <summary>
    /// The state of a service, with the values the Windows service control manager uses.
    /// </summary>
    public enum ServiceControllerStatus
    {
        Stopped         = 1,
        StartPending    = 2,
        StopPending     = 3,
        Running         = 4,
        ContinuePending = 5,
        PausePending    = 6,
        Paused          = 7
    }
}
