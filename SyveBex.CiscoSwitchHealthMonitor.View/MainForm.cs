/*
 * Holds the main window's control fields, its working state (queued presentation events, report
 * tracking, counters and lookup tables), a Win32 message import and its disposal logic. The
 * readonly fields can only be assigned while the form is being constructed. The report, count and
 * collection fields can be changed at any point in the form's life. Disposal frees the component
 * container first and then hands off to the base form.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SyveBex.CiscoSwitchHealthMonitor.Presentation;
using SyveBex.CiscoSwitchHealthMonitor.Presentation.Data;
using SyveBex.CiscoSwitchHealthMonitor.View.Controls;
using SyveBex.CiscoSwitchHealthMonitor.View.Utilities;

using SyveBex.CiscoSwitchHealthMonitor.View.Properties;

#endregion

namespace SyveBex.CiscoSwitchHealthMonitor.View
{
    internal sealed partial class MainForm : Form
    {
        #region Controls

        /// <summary>
        /// Container for non-control components such as timers, the tooltip and the image list. It
        /// can stay null, which is why Dispose checks it before releasing it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private TabControl tabContainer;
        private TabPage mainTab;
        private TabPage settingsTab;
        private TabPage aboutTab;
        private SplitContainer splitContainer1;
        private Label copyrightLabel;
        private LinkLabel lnkWebsiteLink;
        private Panel aboutTabPanel;
        private ContextMenuStrip switchMenu;
        private ToolStripMenuItem mnuFindErrDisablePorts;
        private ToolStripMenuItem mnuFindHalfDuplexPorts;
        private ToolStripMenuItem mnuFindHighErrorPorts;
        private TextBox txtCommunityString;
        private Label lblCommunityString;
        private Label lblPingTimeout;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem mnuAddSubGroup;
        private ToolStripMenuItem mnuRenameGroup;
        private ToolStripMenuItem mnuDeleteGroup;
        private ImageList statusImageList;
        private ToolStripMenuItem mnuCheckReachability;
        private ToolStripMenuItem mnuDeleteSwitch;
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, so its handler can touch tree nodes
        /// and other controls without marshalling.
        /// </summary>
        private Timer tmrTreeNodeExpander;
        private Label lblPingRetryAttempts;
        private ToolStripMenuItem mnuCopyIP;
        private ToolStripMenuItem mnuExportSwitches;
        private ToolStripMenuItem mnuImportSwitches;
        private ToolStripSeparator toolStripSeparator2;
        private ToolTip toolTip;
        private OpenFileDialog importFileDialog;
        private ToolStripMenuItem mnuAddSwitch;
        private FlickerFreeListView reportResults;
        private FlickerFreeTreeView switchDisplay;
        private SaveFileDialog exportFileDialog;
        private ToolStripMenuItem mnuRefreshHostnames;
        private ToolStripMenuItem mnuRefreshHostname;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private ToolStripStatusLabel toolStripStatusLabel3;
        private ToolStripStatusLabel totalSwitchesCount;
        private ToolStripStatusLabel reachableSwitchesCount;
        private ContextMenuStrip reportMenu;
        private ToolStripMenuItem mnuCopyResult;
        private Label lblCurrentReport;
        private Button btnCancelReport;
        private Label lblMaxConcurrentPings;
        private NumericUpDown maxConcurrentPings;
        private NumericUpDown pingRetryAttempts;
        private NumericUpDown pingTimeout;
        private NumericUpDown maxConcurrentSnmpRequests;
        private NumericUpDown snmpRetryAttempts;
        private NumericUpDown snmpTimeout;
        private Label lblMaxConcurrentSnmpRequests;
        private Label lblSnmpRetryAttempts;
        private Label lblSnmpTimeout;
        /// <summary>
        /// Like the tree-node timer, this Windows Forms timer ticks on the UI thread, so its
        /// handler can update labels and the progress bar directly.
        /// </summary>
        private Timer updaterTimer;
        private Label lblCurrentHostNameReports;
        private Label lblCurrentReachabilityReports;
        private Label lblGreenSwitchesCount;
        private Label lblTotalSwitchesCount;
        private PictureBox pictureBox1;
        private PictureBox pictureBox3;
        private PictureBox pictureBox2;
        private Label lblRedSwitchesCount;
        private Label lblYellowSwitchesCount;
        private ProgressBar progressBar;
        private ToolStripMenuItem mnuDeleteNodes;
        private ToolStripMenuItem mnuFindCpuLoad;
        private ToolStripMenuItem mnuFindRamUsage;
        private ToolStripMenuItem mnuFindInventory;
        private ToolStripMenuItem mnuFindCdpNeighbours;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem mnuFindUpTime;
        private ToolStripMenuItem mnuFindMacAddress;
        private ToolStripMenuItem mnuFindIPAddress;
        private CheckBox chkRemoveDuplicates;
        private TabPage toolsTab;
        private LinkLabel flashDriveLink;
        private LinkLabel netflowTrafficLink;
        private LinkLabel aesEncryptionLink;
        private LinkLabel jitterTesterLink;
        private LinkLabel tftpServerLink;
        private LinkLabel ipScannerLink;
        private LinkLabel netflowAnalyzerLink;
        private Label lblToolsTitle;
        private SaveFileDialog saveDatastoreDialog;
        private ToolStripMenuItem mnuFindSpanningTreeType;
        private ToolStripMenuItem mnuFindLocalTime;
        private ToolStripMenuItem mnuFindDuplexMismatch;
        private ToolStripMenuItem mnuFindSystemFaults;

        #endregion Controls

        #region Fields

        /// <summary>
        /// Readonly fixes which presenter the form talks to once construction ends. The object's
        /// own state can still change.
        /// </summary>
        private readonly IPresenter presenter;
        private readonly TreeNodeMap nodeMap;
        private readonly SwitchGroupMap groupMap;
        /// <summary>
        /// Two separate views are declared so that import and export progress can be shown
        /// independently.
        /// </summary>
        private readonly IProgressView importProgressView, exportProgressView;
        /// <summary>
        /// A Queue hands items back first-in, first-out, so presentation events are taken out in
        /// the order they were enqueued. Readonly fixes only the queue instance, not its contents.
        /// </summary>
        private readonly Queue<PresentationEventArgs> pendingData;
        /// <summary>
        /// Nullable, so null means no report type is currently stored. Code reading it must check
        /// HasValue before using Value.
        /// </summary>
        private ReportType? currentReport;
        /// <summary>
        /// Plain ints that start at zero. Each one can be raised or lowered on its own, independent
        /// of the other.
        /// </summary>
        private int reachabilityReportCount, hostnameReportCount;
        /// <summary>
        /// Kept apart from currentReport so that the previous report type survives after the
        /// current one is cleared to null.
        /// </summary>
        private ReportType? lastReport;
        /// <summary>
        /// String-keyed lookup to list view items. With a Dictionary, Add on an existing key
        /// throws, whereas assigning through the indexer replaces the entry.
        /// </summary>
        private IDictionary<string, ListViewItem> hostnameToLvi;
        /// <summary>
        /// Not readonly, so the list can be replaced as a whole, not only cleared.
        /// </summary>
        private List<ListViewItem> removedItems;
        /// <summary>
        /// Null until assigned, so callers must handle the case where no custom path has been
        /// chosen.
        /// </summary>
        private string customDatastoreSavePath;

        #endregion Fields

        #region Native Methods

        /// <summary>
        /// Imports the Win32 SendMessage function, which sends a message straight to a window's
        /// procedure and waits until it is processed. Both message parameters are declared as int
        /// here.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(IntPtr hWnd, int wMsg, int wParam, int lParam);

        #endregion

        #region Destructors

        protected override void Dispose(bool disposing)
        {
            // When disposing is false the call comes from finalization, so other managed objects
            // must not be touched.
            if (disposing && (components != null))
            {
                // Releases every component registered with the container in one call.
                components.Dispose();
            }
            // Always runs, whatever the value of disposing, so the base form still frees its
            // window handle and child controls.
            base.Dispose(disposing);
        }

        #endregion
    }
}
