namespace SyveBex.CiscoSwitchHealthMonitor.Snmp
{
    // 1.3.6.1.4.1.9.9.586.1.3.1.1.4
    internal enum CiscoNetworkProtocol
    {
        // 1
        Ip = 1,
        // 2
        Decnet = 2,
        // 3
        Pup = 3,
        // 4
        Chaos = 4,
        // 5
        Xns = 5,
        // 6
        X121 = 6,
        // 7
        Appletalk = 7,
        // 8
        Clns = 8,
        // 9
        Lat = 9,
        // 10
        Vines = 10,
        // 11
        Cons = 11,
        // 12
        Apollo = 12,
        // 13
        Stun = 13,
        // 14
        Novell = 14,
        // 15
        Qllc = 15,
        // 16
        Snapshot = 16,
        // 17
        AtmIlmi = 17,
        // 18
        Bstun = 18,
        // 19
        X25pvc = 19,
        // 20
        Ipv6 = 20,
        // 21, Version 1.3.6.1.4.1.9.9.586.1.3.1.1.5.1.21 = STRING: 01:00:00:0c:cc:cc:cc
        Cdm = 21,
        // 22, Version 1.3.6.1.4.1.9.9.586.1.3.1.1.5.1.22 = STRING: xx:xx:xx:xx:xx:xx:xx
        Nbf = 22,
        // 23, Version 1.3.6.1.4.1.9.9.586.1.3.1.1.5.1.23 = STRING: xx:xx:xx
        BpxIgx = 23,
        // 24, Version 1.3.6.1.4.1.9.9.586.1.3.1.1.5.1.24 = STRING: xx:xx:xx:xx:xx:xx
        ClnsPfx = 24,
        // 25
        Http = 25,
        // Fon unrecongnized protocol
        Unknown = 65535
    }
}
