using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SyveBex.CiscoSwitchHealthMonitor.Presentation;
using SyveBex.CiscoSwitchHealthMonitor.View.Controls;
using SyveBex.CiscoSwitchHealthMonitor.View.Dialogs;
using SyveBex.CiscoSwitchHealthMonitor.View.Properties;
using SyveBex.CiscoSwitchHealthMonitor.View.Utilities;

namespace SyveBex.CiscoSwitchHealthMonitor.View
{
	/// <summary>
	/// The main form.
	/// </summary>
	internal sealed partial class MainForm
		: Form
	{
		/// <summary>
		/// Holds no invariants; Code Contracts tooling calls it to check object state.
		/// </summary>
		[ContractInvariantMethod]
		private void ObjectInvariant()
		{
		}

		#region Private Properties

		private FlickerFreeTreeView.TreeViewNodeCollection SelectedNodes
		{
			get
			{
				return switchDisplay.SelectedNodes;
			}
		}

		private string CommunityString
		{
			get
			{
				return txtCommunityString.Text;
			}
		}

		#endregion Private Properties

		#region Public Constructors

		public MainForm()
		{
			InitializeComponent();

			FileVersionInfo versionInfo = null;

			try
			{
				// A missing entry assembly file leaves versionInfo null, so the title and label
				// below fall back to the bare application title; other exceptions are not caught.
				versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);
			}
			catch (FileNotFoundException)
			{
			}

			Text = (versionInfo != null) ? string.Format("{0} {1}", Resources.ApplicationTitle, versionInfo.FileVersion) : Resources.ApplicationTitle;
			Text += " from Fabrikam Tools ( www.fabrikam.example )";
			// With no version, {1} becomes empty, so the first label line is the title followed by
			// a single trailing space.
			copyrightLabel.Text = string.Format("{0} {1}\r\n{2}", Resources.ApplicationTitle, (versionInfo != null) ? versionInfo.FileVersion : string.Empty, "Copyright 2010 Fabrikam Tools, LLC");

			nodeMap = new TreeNodeMap();
			groupMap = new SwitchGroupMap();

			presenter = new Presenter();

			pendingData = new Queue<PresentationEventArgs>();
			currentReport = null;

			importProgressView = new ImportProgressView();
			exportProgressView = new ExportProgressView();

			switchDisplay.Sorted = true;
			// The sorter is given nodeMap, so the map must be created before this line.
			switchDisplay.TreeViewNodeSorter = new TreeNodeSorter(nodeMap);

			SubscribeEvents();
			LoadSettings();

			presenter.Initialise();
			// Values come straight from Settings.Default, not from the controls just filled, so
			// both start from the same stored values.
			presenter.SetSettings(Settings.Default.SnmpCommunityString, Settings.Default.PingTimeout, Settings.Default.PingRetryAttempts, Settings.Default.MaxConcurrentPings, Settings.Default.SnmpTimeout, Settings.Default.SnmpRetryAttempts, Settings.Default.MaxConcurrentSnmpRequests);
		}

		#endregion Public Constructors

		#region Private Methods

		private void LoadSettings()
		{
			txtCommunityString.Text = Settings.Default.SnmpCommunityString;
			pingTimeout.Value = Settings.Default.PingTimeout;
			pingRetryAttempts.Value = Settings.Default.PingRetryAttempts;
			maxConcurrentPings.Value = Settings.Default.MaxConcurrentPings;
			snmpTimeout.Value = Settings.Default.SnmpTimeout;
			snmpRetryAttempts.Value = Settings.Default.SnmpRetryAttempts;
			maxConcurrentSnmpRequests.Value = Settings.Default.MaxConcurrentSnmpRequests;
		}

		private void SaveSettings()
		{
			Settings.Default.SnmpCommunityString = txtCommunityString.Text;
			// Each (int) cast drops any fractional part of the control's decimal value before it
			// is stored.
			Settings.Default.PingTimeout = (int)pingTimeout.Value;
			Settings.Default.PingRetryAttempts = (int)pingRetryAttempts.Value;
			Settings.Default.MaxConcurrentPings = (int)maxConcurrentPings.Value;
			Settings.Default.SnmpTimeout = (int)snmpTimeout.Value;
			Settings.Default.SnmpRetryAttempts = (int)snmpRetryAttempts.Value;
			Settings.Default.MaxConcurrentSnmpRequests = (int)maxConcurrentSnmpRequests.Value;

			// Pushes the newly stored values in the same argument order as the constructor call,
			// so the presenter matches the controls.
			presenter.SetSettings(Settings.Default.SnmpCommunityString, Settings.Default.PingTimeout, Settings.Default.PingRetryAttempts, Settings.Default.MaxConcurrentPings, Settings.Default.SnmpTimeout, Settings.Default.SnmpRetryAttempts, Settings.Default.MaxConcurrentSnmpRequests);
		}

		#endregion Private Methods
	}
}
