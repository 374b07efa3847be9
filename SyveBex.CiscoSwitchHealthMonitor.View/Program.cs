/*
 * Enables visual styles and runs MainForm on a single-threaded apartment thread until the form
 * closes.
 */
using System;
using System.Windows.Forms;

namespace SyveBex.CiscoSwitchHealthMonitor.View
{
    /// <summary>
    /// Starts the program.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
