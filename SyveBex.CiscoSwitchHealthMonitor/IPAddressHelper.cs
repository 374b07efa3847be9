namespace SyveBex.CiscoSwitchHealthMonitor
{
    using System;
    using System.Net;
    using System.Net.Sockets;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Validates IPv4 addresses given in dotted-quad form only.
    /// </summary>
    public static class IPAddressHelper
    {
        /// <summary>
        /// Each octet is limited to 0-255; the pattern is unanchored, so callers that need a whole
        /// match must check the edges themselves.
        /// </summary>
        internal const String IPv4AddressRegex = @"(?:(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)";

        private static readonly IPAddress MaxAddress;
        private static readonly IPAddress MinAddress;

        public static Boolean TryParse(String ipString, out IPAddress address)
        {
            // IPAddress.TryParse accepts forms such as "10.1" or IPv6, so the regex also requires
            // four dotted octets, and the address must be IPv4 (an IPv6 address can end in them).
            if (IPAddress.TryParse(ipString, out address) &&
                address.AddressFamily == AddressFamily.InterNetwork &&
                !address.Equals(MinAddress) &&
                !address.Equals(MaxAddress) &&
                Regex.IsMatch(ipString, IPv4AddressRegex, RegexOptions.Compiled))
            {
                var addressBytes = address.GetAddressBytes();

                // Rejects any address in 0.x.x.x or 255.x.x.x, not just the all-zero and all-ones
                // addresses excluded above.
                if (addressBytes[0] != 0x0 && addressBytes[0] != 0xff)
                {
                    return true;
                }
            }

            address = null;
            return false;
        }

        static IPAddressHelper()
        {
            MaxAddress = new IPAddress(new Byte[] { 255, 255, 255, 255 });

            MinAddress = new IPAddress(new Byte[4]);
        }
    }
}
