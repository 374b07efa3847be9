/*
 * A PresentationException for an invalid group name; only code in its own assembly can create one.
 */
namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    public class InvalidGroupNameException : PresentationException
    {
        internal InvalidGroupNameException()
        { }
    }
}
