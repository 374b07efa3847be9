namespace SyveBex.CiscoSwitchHealthMonitor.Reports {
	using System.Diagnostics.CodeAnalysis;
    using SyveBex.CiscoSwitchHealthMonitor.Nodes;

	/// <summary>
	/// Event arguments for the ResultReceived event on a <see cref="PacketErrorReport"/>.
	/// </summary>
	public sealed class PacketErrorReportResultReceivedEventArgs : ReportResultReceivedEventArgs {
		/// <summary>
		/// The quantity of errors.
		/// </summary>
		private readonly uint errorCount;

		/// <summary>
		/// The interface description.
		/// </summary>
		private readonly string interfaceDescription;

		/// <summary>
		/// The interface alias.
		/// </summary>
		private readonly string interfaceAlias;

		/// <summary>
		/// Gets the number of packet errors.
		/// </summary>
		public uint ErrorCount {
			// The count is an unsigned 32-bit value and cannot be negative.
			get { return this.errorCount; }
		}

		/// <summary>
		/// Gets the interface description.
		/// </summary>
		public string InterfaceDescription {
			get { return this.interfaceDescription; }
		}

		/// <summary>
		/// Gets the interface alias.
		/// </summary>
		public string InterfaceAlias {
			get { return this.interfaceAlias; }
		}

		/// <summary>
		/// Initialises a new instance of the PacketErrorReport class.
		/// </summary>
		/// <param name="theSwitch">The <see cref="Switch"/> to which the results relate.</param>
		/// <param name="interfaceDescription">The interface description.</param>
		/// <param name="interfaceAlias">The interface alias.</param>
		/// <param name="errorCount">Contains the number of packets with errors</param>
		internal PacketErrorReportResultReceivedEventArgs(Switch theSwitch, string interfaceDescription, string interfaceAlias, uint errorCount)
			: base(theSwitch) {
			// Both text fields are stored as given, and either one may be null.
			this.interfaceDescription = interfaceDescription;
			this.interfaceAlias = interfaceAlias;
			this.errorCount = errorCount;
		}
	}
}
