/*
 * Port states defined as single-bit flags that can be combined with bitwise OR; Other is zero, so
 * it is the empty combination and HasFlag(Other) is always true.
 */
using System;

namespace SyveBex.CiscoSwitchHealthMonitor.Snmp
{
    [Flags]
    public enum PortStatus
    {
        Other           =   0,
        Connected       =   1,
        Standby         =   2,
        Faulty          =   4,
        NotConnected    =   8,
        Inactive        =  16,
        Shutdown        =  32,
        DripDis         =  64,
        Disabled        = 128,
        Monitor         = 256,
        ErrDisable      = 512,
        LinkFaulty      = 1024,
        OnHook          = 2048,
        OffHook         = 4096,
        Reflector       = 8192
    }
}
