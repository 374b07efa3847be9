using System;
using System.Globalization;
using System.Linq;
using System.Net.NetworkInformation;
using SyveBex.CiscoSwitchHealthMonitor.Presentation;

namespace SyveBex.CiscoSwitchHealthMonitor.View.Dialogs
{
    /// <summary>
    /// Asks for the MAC address to search for: six bytes in hex, as 00-1A-2B-3C-4D-5E,
    /// 00:1a:2b:3c:4d:5e, 001a.2b3c.4d5e or 001A2B3C4D5E.
    /// </summary>
    internal sealed class MacAddressDialog : TextEntryDialog
    {
        public MacAddressDialog(IPresenter presenter)
            : base("MAC Address Search", "MAC address:", string.Empty)
        {
        }

        public PhysicalAddress MacAddress { get; private set; }

        protected override bool Accept(string value)
        {
            string digits = new string(value.Where(c => c != '-' && c != ':' && c != '.').ToArray());
            if (digits.Length != 12 || !digits.All(c => Uri.IsHexDigit(c)))
                return Refuse("Please enter a valid MAC address, such as 00-1A-2B-3C-4D-5E.", "Invalid MAC Address");

            this.MacAddress = new PhysicalAddress(Enumerable.Range(0, 6)
                .Select(i => byte.Parse(digits.Substring(i * 2, 2), NumberStyles.HexNumber)).ToArray());
            return true;
        }
    }
}
