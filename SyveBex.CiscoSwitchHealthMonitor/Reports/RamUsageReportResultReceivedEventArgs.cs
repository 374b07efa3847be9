namespace SyveBex.CiscoSwitchHealthMonitor.Reports {
	using System.Diagnostics.CodeAnalysis;
	using SyveBex.CiscoSwitchHealthMonitor.Nodes;

	/// <summary>
	/// Event arguments for the ResultReceived event on a <see cref="RamUsageReport"/>.
	/// </summary>
	public sealed class RamUsageReportResultReceivedEventArgs : ReportResultReceivedEventArgs {
		/// <summary>
		/// The amount of ram currently used in bytes.
		/// </summary>
		private readonly uint usedRam;

		/// <summary>
		/// The total amount of ram the switch contains in bytes.
		/// </summary>
		private readonly uint totalRam;

		/// <summary>
		/// Gets the amount of ram currently used in bytes.
		/// </summary>
		public uint UsedRam {
			// Values are in bytes and unsigned 32-bit, so they can hold no more than about 4 GB.
			get { return this.usedRam; }
		}

		/// <summary>
		/// Gets the total amount of ram the switch contains in bytes.
		/// </summary>
		public uint TotalRam {
			get { return this.totalRam; }
		}

		/// <summary>
		/// Initialises a new instance of the RamUsageReport class.
		/// </summary>
		/// <param name="theSwitch">The <see cref="Switch"/> to which the results relate.</param>
		/// <param name="usedRam">The amount of ram currently used in bytes.</param>
		/// <param name="totalRam">The total amount of ram the switch contains in bytes.</param>
		internal RamUsageReportResultReceivedEventArgs(Switch theSwitch, uint usedRam, uint totalRam)
			: base(theSwitch) {
			// Used memory is not checked against the total, so a caller working out a percentage
			// must guard against a total of zero.
			this.usedRam = usedRam;
			this.totalRam = totalRam;
		}
	}
}
