using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Suite.Tests
{
    /// <summary>Drives the programs' forms under Xvfb: private parts by name, a pumped wait.</summary>
    static class FormHost
    {
        /// <summary>Points ApplicationData at a new folder, as XDG_CONFIG_HOME does under Mono.</summary>
        public static string NewAppData()
        {
            string dir = Catalogue.NewFolder();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
            Assert.Equal(dir, Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            return dir;
        }

        public static T Get<T>(object target, string name)
        {
            var field = target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return (T)field.GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            var method = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return method.Invoke(target, args);
        }

        public static void Until(Func<bool> done, int seconds = 20)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static void Pump(int milliseconds)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        public static void ClickHeader(DataGridView grid, int column)
        {
            grid.GetType().GetMethod("OnColumnHeaderMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(grid, new object[] { new DataGridViewCellMouseEventArgs(column, -1, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)) });
        }

        /// <summary>Presses and releases the mouse over a cell, as a user's click does.</summary>
        public static void ClickCell(DataGridView grid, int column, int row)
        {
            var cell = grid.GetCellDisplayRectangle(column, row, false);
            var e = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
            foreach (string step in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                typeof(DataGridView).GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { e });
            Application.DoEvents();
        }

        /// <summary>
        /// Clicks each column's header twice: the rows' names come in the given order, then reversed.
        /// </summary>
        public static void AssertHeaderSorts(DataGridView grid, Func<string> names, Action settle, params Tuple<int, string>[] sorts)
        {
            foreach (var sort in sorts)
                foreach (string order in new[] { sort.Item2, string.Join(",", sort.Item2.Split(',').Reverse()) })
                {
                    ClickHeader(grid, sort.Item1);
                    settle();
                    Assert.Equal(order, names());
                }
        }

        /// <summary>
        /// The programs start the engine from Application.StartupPath, which in a test run is the
        /// test host's folder: the engine stand-in goes there under the given names while the test
        /// runs. Gives its emptied log.
        /// </summary>
        public static string PlaceEngine(params string[] names)
        {
            foreach (string name in names)
            {
                string target = Path.Combine(Application.StartupPath, name);
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EngineStandIn.exe"), target, true);
                Placed.Add(target);
            }
            string log = Path.Combine(Application.StartupPath, "engine.log");
            File.Delete(log);
            Placed.Add(log);
            return log;
        }

        static readonly System.Collections.Generic.List<string> Placed = new System.Collections.Generic.List<string>();

        public static void RemoveEngine()
        {
            Placed.ForEach(File.Delete);
            Placed.Clear();
        }

        public static string[] WaitForLog(string log, string program)
        {
            Until(() => File.Exists(log) && File.ReadAllLines(log).Any(l => l.StartsWith(program + " ")));
            return File.ReadAllLines(log);
        }

        /// <summary>
        /// Answers the next dialog that opens by clicking its button with this text, after picking
        /// the tree node with the given text (a folder dialog's folder).
        /// </summary>
        public static void Answer(string button, string node = null)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    var target = All(form).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == button);
                    if (target != null)
                    {
                        timer.Stop();
                        foreach (var tree in All(form).OfType<TreeView>())
                            tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>()))
                                .FirstOrDefault(n => n.Text == node) ?? tree.SelectedNode;
                        target.PerformClick();
                    }
                }
            };
            timer.Start();
        }
    }
}
