using SyveBex.CiscoSwitchHealthMonitor.Presentation;
using SyveBex.CiscoSwitchHealthMonitor.Presentation.Data;

namespace SyveBex.CiscoSwitchHealthMonitor.View.Dialogs
{
    /// <summary>
    /// Asks for a group's new name and renames it.
    /// </summary>
    internal sealed class RenameGroupDialog : TextEntryDialog
    {
        private readonly IPresenter presenter;
        private readonly GroupData group;

        public RenameGroupDialog(IPresenter presenter, GroupData group)
            : base("Rename Group", "Group name:", group.Name)
        {
            this.presenter = presenter;
            this.group = group;
        }

        protected override bool Accept(string value)
        {
            return AddGroupDialog.AcceptGroupName(() => this.presenter.RenameGroupRequest(this.group, value),
                "The parent group already holds a group with this name.");
        }
    }
}
