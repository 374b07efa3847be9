namespace SyveBex.CiscoSwitchHealthMonitor.Presentation.Data
{
    /// <summary>The kind of tree node that a <see cref="NodeData"/> stands for.</summary>
    public enum NodeType
    {
        Group,
        Switch
    }
}
