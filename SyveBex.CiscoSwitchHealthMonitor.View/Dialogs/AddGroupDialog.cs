using System;
using SyveBex.CiscoSwitchHealthMonitor.Presentation;
using SyveBex.CiscoSwitchHealthMonitor.Presentation.Data;

namespace SyveBex.CiscoSwitchHealthMonitor.View.Dialogs
{
    /// <summary>
    /// Asks for the name of a new sub-group and adds it to the parent group.
    /// </summary>
    internal sealed class AddGroupDialog : TextEntryDialog
    {
        private readonly IPresenter presenter;
        private readonly GroupData parentGroup;

        public AddGroupDialog(IPresenter presenter, GroupData parentGroup)
            : base("New Group", "Group name:", string.Empty)
        {
            this.presenter = presenter;
            this.parentGroup = parentGroup;
        }

        protected override bool Accept(string value)
        {
            return AcceptGroupName(() => this.presenter.AddGroupRequest(this.parentGroup, value),
                "The group already holds a group with this name.");
        }

        /// <summary>
        /// Makes the presenter's request with the name, or tells the user why the presenter
        /// refused it.
        /// </summary>
        internal static bool AcceptGroupName(Action request, string duplicateMessage)
        {
            try
            {
                request();
                return true;
            }
            catch (InvalidGroupNameException)
            {
                return Refuse("Please enter a name for the group.", "Invalid Group Name");
            }
            catch (DuplicateGroupNameException)
            {
                return Refuse(duplicateMessage, "Duplicate Group Name");
            }
        }
    }
}
