namespace SyveBex.CiscoSwitchHealthMonitor.Nodes {
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// The event details associated with a <see cref="Group"/> event.
	/// </summary>
	public class GroupEventArgs : EventArgs {
		/// <summary>
		/// The collection of groups the event related to.
		/// </summary>
		private readonly IEnumerable<Group> groups;

		/// <summary>
		/// Gets the collection of groups the event applies to.
		/// </summary>
		public IEnumerable<Group> Groups {
			get { return this.groups; }
		}

		/// <summary>
		/// Initialises a new instance of the GroupEventArgs class.
		/// </summary>
		/// <param name="groupsAffected">The <see cref="Group"/>s affected by this event.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Done")]
		internal GroupEventArgs(IEnumerable<Group> groupsAffected) {
			// The sequence is stored as passed, without copying, so later changes to it are
			// visible through Groups.
			this.groups = groupsAffected;
		}
	}
}
