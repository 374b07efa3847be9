using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SyveBex.CiscoSwitchHealthMonitor.View;
using SyveBex.CiscoSwitchHealthMonitor.View.Controls;
using Xunit;

namespace SyveBex.CiscoSwitchHealthMonitor.Tests
{
    /// <summary>
    /// The program's main window as Program starts it (under Xvfb), with the means to drive it as
    /// its user does: its controls, menus and dialogs.
    /// </summary>
    /// <remarks>
    /// Every window of the test process runs, one after another, on one long-lived UI thread:
    /// Mono's X11 driver keeps process-wide state (the clipboard's and the input method's windows,
    /// the wake-up of waiting message loops) that a second UI thread, or one that has ended,
    /// leaves unserved.
    /// </remarks>
    internal sealed class Window : IDisposable
    {
        private static readonly BlockingCollection<Action> Runs = StartUIThread();

        private static Window previous;

        private readonly ManualResetEventSlim ended = new ManualResetEventSlim();
        private Exception failure;

        public Window()
        {
            Assert.True(previous == null || previous.ended.IsSet, "an earlier window did not close");
            previous = this;
            var shown = new ManualResetEventSlim();
            // Mono's file dialogs open on the desktop folder and complain when it is missing.
            System.IO.Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            Runs.Add(() =>
            {
                try
                {
                    // As Program starts it.
                    Form = new MainForm();
                    Form.Shown += (sender, e) => shown.Set();
                    Application.Run(Form);
                }
                catch (Exception e)
                {
                    failure = e;
                    shown.Set();
                }
                finally
                {
                    ended.Set();
                }
            });
            Assert.True(shown.Wait(TimeSpan.FromSeconds(60)), "the window did not show");
            Assert.Null(failure);
        }

        private static BlockingCollection<Action> StartUIThread()
        {
            var runs = new BlockingCollection<Action>();
            var thread = new Thread(() =>
            {
                Application.EnableVisualStyles();
                foreach (Action run in runs.GetConsumingEnumerable())
                    run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            return runs;
        }

        public MainForm Form { get; private set; }

        /// <summary>Runs on the UI thread and waits for it.</summary>
        public T Do<T>(Func<T> function)
        {
            Settle();
            return (T)Form.Invoke(function);
        }

        public void Do(Action action)
        {
            Settle();
            Form.Invoke(action);
        }

        /// <summary>Runs on the UI thread without waiting: for what opens a modal dialog.</summary>
        public void Begin(Action action)
        {
            Settle();
            Form.BeginInvoke(action);
        }

        /// <summary>
        /// Waits until the UI thread's innermost message loop is not that of a dialog that has
        /// been closed. Mono runs invoked calls inside its wait for the next window message, so a
        /// dialog that one of them closes ends its loop only at that message (the window's
        /// half-second timer at the latest), whereas a user's click is one. A call made before
        /// then would run inside the finished dialog's loop; the main window, closed there, would
        /// never end its own.
        /// </summary>
        private void Settle()
        {
            if (!Form.InvokeRequired)
                return;
            Type loopThread = typeof(Application).GetNestedType("MWFThread", BindingFlags.NonPublic);
            FieldInfo closing = typeof(Form).GetField("closing", BindingFlags.Instance | BindingFlags.NonPublic);
            Func<bool> inClosedDialog = () =>
            {
                object current = loopThread.GetProperty("Current", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);
                var loop = (ApplicationContext)loopThread.GetProperty("Context", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(current);
                return loop.MainForm != null && loop.MainForm.Modal && (bool)closing.GetValue(loop.MainForm);
            };
            DateTime end = DateTime.UtcNow.AddSeconds(60);
            while ((bool)Form.Invoke(inClosedDialog))
            {
                Assert.True(DateTime.UtcNow < end, "timed out waiting for a closed dialog's loop to end");
                Thread.Sleep(50);
            }
        }

        /// <summary>A private field of the window (a control, say), read on the UI thread.</summary>
        public T Get<T>(string field)
        {
            return Do(() => (T)typeof(MainForm).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form));
        }

        public TreeView Tree
        {
            get { return Get<TreeView>("switchDisplay"); }
        }

        public ListView Results
        {
            get { return Get<ListView>("reportResults"); }
        }

        public TreeNode Root
        {
            get { return Do(() => Tree.Nodes[0]); }
        }

        /// <summary>The node whose text starts with the given text, anywhere in the tree.</summary>
        public TreeNode Node(string text)
        {
            return Do(() => Flatten(Tree.Nodes).FirstOrDefault(node => node.Text.StartsWith(text, StringComparison.Ordinal)));
        }

        private static System.Collections.Generic.IEnumerable<TreeNode> Flatten(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(node => new[] { node }.Concat(Flatten(node.Nodes)));
        }

        /// <summary>Selects the node and clicks an item of its context menu, as a right click shows it.</summary>
        public void Click(TreeNode node, string menuItem)
        {
            Do(() => Tree.SelectedNode = node);
            Click(menuItem);
        }

        /// <summary>Clicks an item of the context menu of the selected nodes.</summary>
        public void Click(string menuItem)
        {
            Begin(() =>
            {
                TreeNode node = ((FlickerFreeTreeView)Tree).SelectedNodes[0];
                typeof(MainForm).GetMethod("DisplayTreeNodeMenu", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(Form, new object[] { Tree.PointToScreen(node.Bounds.Location) });
                var item = (ToolStripMenuItem)typeof(MainForm).GetField(menuItem, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
                Assert.True(item.Visible && item.Enabled, menuItem + " is not offered");
                item.Owner.Hide();
                item.PerformClick();
            });
            Do(() => { });
        }

        /// <summary>Waits until the condition holds on the UI thread.</summary>
        public void Until(Func<bool> condition, string what, int seconds = 60)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(seconds);
            while (!Do(condition))
            {
                Assert.True(DateTime.UtcNow < end, "timed out waiting for " + what);
                Thread.Sleep(100);
            }
        }

        /// <summary>Waits for a modal dialog of the given kind to open.</summary>
        public T Dialog<T>() where T : Form
        {
            T dialog = null;
            Until(() => (dialog = Application.OpenForms.OfType<T>().FirstOrDefault(form => form != Form && form.Visible)) != null,
                typeof(T).Name);
            return dialog;
        }

        /// <summary>Waits for another window than the main one (a message box, say) and returns its text.</summary>
        public string CloseMessage(DialogResult result = DialogResult.OK)
        {
            Form message = null;
            Until(() => (message = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Visible && form.GetType().Name == "MessageBoxForm")) != null,
                "a message box");
            string text = Do(() =>
            {
                // A message box draws its text itself, from its private msgbox_text.
                FieldInfo textField = message.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                message.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == result.ToString()).PerformClick();
                return (textField != null ? textField.GetValue(message) + " " : "") + message.Text;
            });
            // What follows the message box runs before the next call.
            Until(() => !message.Visible, "the message box to close");
            Do(() => { });
            return text;
        }

        /// <summary>Fills a dialog's text boxes in tab order and clicks its OK button.</summary>
        public void Fill(Form dialog, params string[] values)
        {
            Do(() =>
            {
                TextBox[] boxes = dialog.Controls.OfType<TextBox>().OrderBy(box => box.TabIndex).ToArray();
                for (int i = 0; i < values.Length; i++)
                    boxes[i].Text = values[i];
            });
            // The click may open a message box, which would hold a waiting call.
            Begin(() => dialog.Controls.OfType<Button>().Single(button => button.Text == "OK").PerformClick());
            Do(() => { });
        }

        /// <summary>Chooses a file in the open or save dialog that is showing.</summary>
        public void ChooseFile(string path)
        {
            Form dialog = null;
            Until(() => (dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Visible && form.GetType().Name == "DialogForm")) != null,
                "a file dialog");
            Do(() => dialog.Controls.OfType<ComboBox>().First(box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = path);
            Begin(() => dialog.Controls.OfType<Button>().Single(button => button.Text == "Open" || button.Text == "Save").PerformClick());
            Do(() => { });
        }

        public string Text(string control)
        {
            return Do(() => Get<Control>(control).Text);
        }

        public void Close()
        {
            if (!ended.IsSet)
            {
                Begin(() => Form.Close());
                Assert.True(ended.Wait(TimeSpan.FromSeconds(30)), "the window did not close");
            }
        }

        public void Dispose()
        {
            try
            {
                Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
