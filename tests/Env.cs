/*
 * Sets up what every test shares and provides helpers that drive WinForms from the test thread.
 * The static constructor runs once, on first use of Env: it switches the working folder to a new
 * temp folder and starts the StoreServer with the built framework DLL. Reset then clears what one
 * test leaves for the next, and Start, Pump and WhenShown let the add-in's work run on this
 * thread's message loop. Parallel runs are turned off for the assembly because all tests share
 * that folder, store.config, AppDomain data and static state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ExcelAddIn1;
using ExcelInterFace;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ExcelStore.Tests
{
    /// <summary>
    /// One working folder for the run (C:\excelapp lies in it), the store server stand-in on localhost:5000
    /// and the add-in pointed at it, as the README starts them.
    /// </summary>
    static class Env
    {
        static Env()
        {
            Environment.SetEnvironmentVariable("EXCELSTORE_LOCALHOST", "1");
            var dir = Path.Combine(Path.GetTempPath(), "excelstore-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Every relative path of the run, such as the load- and home- folders made by other
            // tests, now lands in this folder.
            Directory.SetCurrentDirectory(dir);
            // Started once here, a single listener serves the whole run from a background thread.
            StoreServer.Start(Out("ExcelAppStoreMainWPF.dll"));
        }

        /// <summary>
        /// Files beside the test assembly, that is, the build output holding the add-in, the
        /// framework and the sample DLLs.
        /// </summary>
        public static string Out(string file) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);

        public static string Apps => Path.GetFullPath(@"C:\excelapp");

        /// <summary>
        /// Closes what earlier tests left open, empties C:\excelapp and writes store.config; awaits in the
        /// add-in go on in this thread's message loop, as on Excel's UI thread.
        /// </summary>
        public static void Reset(string config = "{}")
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // ToList copies the open forms first, because closing a form removes it from OpenForms
            // while the loop would still be reading it.
            foreach (var form in Application.OpenForms.Cast<Form>().ToList())
            {
                form.Close();
            }
            if (Directory.Exists(Apps))
            {
                Directory.Delete(Apps, true);
            }
            // The folder is recreated because the config may lie under the folder just deleted,
            // and File.WriteAllText does not create folders.
            Directory.CreateDirectory(Path.GetDirectoryName(ExcelStoreConfig.ExcelStoreConfigPath));
            File.WriteAllText(ExcelStoreConfig.ExcelStoreConfigPath, config);
            // Clears the mark that Z应用.Start leaves, so Started stays null unless an app runs in
            // this test.
            AppDomain.CurrentDomain.SetData("started", null);
        }

        public static void AddApp(string source, string name)
        {
            // Names may include a subfolder, as in sub/testsapp.dll. File.Copy without overwrite
            // throws if the file already exists, which Reset's deletion prevents.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Apps, name)));
            File.Copy(source, Path.Combine(Apps, name));
        }

        public static ExcelHost Start(bool wps = false)
        {
            var host = ExcelHost.Start(Out("ExcelAddIn1.dll"), wps);
            // An until that is never true makes Pump run the full 300 ms, giving load-time work
            // posted to the message loop time to finish.
            Pump(() => false, 300);
            return host;
        }

        public static void Pump(Func<bool> until, int ms = 8000)
        {
            // until is checked before every round of DoEvents plus a 20 ms sleep. On timeout Pump
            // returns quietly, leaving the failure to the caller's assertion; 8000 ms allows at
            // most about 400 rounds.
            var watch = Stopwatch.StartNew();
            while (!until() && watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static T Private<T>(object o, string name)
        {
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
            // o may be a Type so that a static member can be read; FieldInfo and PropertyInfo
            // ignore the instance argument for statics.
            var type = o as Type ?? o.GetType();
            // Fields are tried first, then properties. A field whose value is null also falls
            // through to the property lookup, and a name that is neither makes GetProperty return
            // null, so the call throws NullReferenceException.
            return (T)(type.GetField(name, flags)?.GetValue(o) ?? type.GetProperty(name, flags).GetValue(o));
        }

        public static void SetStatic(Type type, string name, object value)
        {
            // Only non-public static properties match, such as MainFrameworkManager's; a public
            // property or a field is not found.
            type.GetProperty(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
        }

        public static void Call(object o, string name, params object[] args)
        {
            // Reaches private event handlers; any exception they throw arrives wrapped in
            // TargetInvocationException.
            o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        /// <summary>A right-click: the control gets WM_CONTEXTMENU and opens its ContextMenuStrip.</summary>
        public static void RightClick(Control control)
        {
            var message = Message.Create(control.Handle, 0x7B, control.Handle, IntPtr.Zero);
            // Calling WndProc directly handles the message inside this call, without going through
            // the message queue.
            typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { message });
        }

        /// <summary>Does act on the first form of type T once a modal ShowDialog has opened it.</summary>
        public static void WhenShown<T>(Action<T> act) where T : Form
        {
            // The timer must be running before the caller's modal ShowDialog, which blocks until
            // the form closes; its ticks still arrive through the dialog's own message loop. It
            // keeps ticking every 100 ms until such a form appears.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (form != null)
                {
                    timer.Stop();
                    act(form);
                }
            };
            timer.Start();
        }

        public static IEnumerable<T> Find<T>(Control root) where T : Control
        {
            // Searches depth-first through all descendants: the children of a match are searched
            // too, and root itself is never returned.
            return root.Controls.Cast<Control>().SelectMany(c => (c is T t ? new[] { t } : new T[0]).Concat(Find<T>(c)));
        }

        /// <summary>
        /// Single throws unless exactly one store control is found.
        /// </summary>
        public static ExcelAddIn1.ExcelStore Store(ExcelHost host) => Find<ExcelAddIn1.ExcelStore>(host).Single();

        public static List<AppButtonControl> Buttons(ExcelHost host) => Find<AppButtonControl>(Store(host)).ToList();

        public static string Config() => File.ReadAllText(ExcelStoreConfig.ExcelStoreConfigPath);

        /// <summary>
        /// The name stored by the last app Start, or null after Reset.
        /// </summary>
        public static string Started => AppDomain.CurrentDomain.GetData("started") as string;
    }

    /// <summary>Mini-apps of the tests: the tests DLL copied as *app.dll shows them in ExcelStore.</summary>
    public class Z应用 : BaseExcelApp
    {
        public override string Name => "Z应用";

        public override void Start(Excel.Application excel, Excel.Workbook workbook, string user2)
        {
            // Env.Started reads this value, so a test can tell whether a click launched an app.
            AppDomain.CurrentDomain.SetData("started", Name);
        }
    }

    public class A应用 : Z应用
    {
        public override string Name => "A应用";
    }

    public class 过期应用 : Z应用
    {
        /// <summary>
        /// The listed name differs from the class name; the app-list test expects this name to come
        /// last.
        /// </summary>
        public override string Name => "已过期";
    }
}
