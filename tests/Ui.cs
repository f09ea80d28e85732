using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Flowgorithm.Tests
{
    /// <summary>
    /// Runs test bodies on one long-lived thread that starts the program as Program.Main does
    /// (Main.Setup, FormsApp.Setup), so every window lives on the thread that made it.
    /// </summary>
    static class Ui
    {
        static readonly BlockingCollection<Action> work = start();

        /// <summary>
        /// Before the first test starts the program, the whole run's settings go to a registry folder
        /// of its own, so the program's own settings stay as they are; the folder is removed, for the
        /// current user and machine-wide, when the run ends.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void KeepSettingsApart()
        {
            Settings.RegistryFolder = "FlowchartEditor Test Run " + Guid.NewGuid().ToString("N");
            // The test runner unloads the run's application domain when the run ends.
            AppDomain.CurrentDomain.DomainUnload += (sender, e) => RemoveSettings(Settings.RegistryFolder);
        }

        /// <summary>Removes a registry folder of settings, for the current user and machine-wide.</summary>
        public static void RemoveSettings(string folder)
        {
            foreach (Microsoft.Win32.RegistryKey root in new[] { Microsoft.Win32.Registry.CurrentUser, Microsoft.Win32.Registry.LocalMachine })
                try { root.DeleteSubKeyTree(@"Software\" + folder, false); } catch { }
        }

        static BlockingCollection<Action> start()
        {
            var queue = new BlockingCollection<Action>();
            var thread = new Thread(() => { foreach (var action in queue.GetConsumingEnumerable()) action(); });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return queue;
        }

        public static void Run(Action body)
        {
            Exception failure = null;
            using (var done = new ManualResetEventSlim())
            {
                work.Add(() => { try { body(); } catch (Exception x) { failure = x; } finally { done.Set(); } });
                Assert.True(done.Wait(TimeSpan.FromSeconds(60)), "the window action did not finish");
            }
            if (failure != null)
                throw new Exception(failure.Message, failure);
        }

        /// <summary>
        /// Starts the program's windows on this thread as Program.Main does, then loads a program
        /// whose Main body is the given statements, followed by the given functions.
        /// </summary>
        public static void Load(string body, string functions = "")
        {
            if (Main.Program == null) Main.Setup();
            Main.Program.Reset();
            FormsApp.Setup("");
            FormsApp.MustPromptLanguage = false;
            FormsApp.EditorWindow.Show();
            GUI.Halt();
            string path = Path.Combine(Path.GetTempPath(), "runwin-" + Guid.NewGuid() + ".fprg");
            File.WriteAllText(path, "<?xml version=\"1.0\"?><program fileversion=\"3.0\"><function name=\"Main\" type=\"None\" variable=\"\"><parameters/><body>" + body + "</body></function>" + functions + "</program>");
            Main.Program.Open(path);
            File.Delete(path);
        }

        /// <summary>Closes every window, so no later test meets a window of this thread.</summary>
        public static void CloseAll()
        {
            Run(() =>
            {
                GUI.Halt();
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray()) form.Dispose();
                FormsApp.EditorWindow?.Dispose();
            });
        }

        /// <summary>A field of the owner, declared on its class or a base class.</summary>
        public static object Field(object owner, string name)
        {
            for (Type type = owner.GetType(); ; type = type.BaseType)
            {
                FieldInfo info = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (info != null) return info.GetValue(owner);
            }
        }

        /// <summary>Lets the window messages run for a moment.</summary>
        public static void Pump()
        {
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Starts the editor as Program.Main does, shows it and lets its Shown run.</summary>
        public static void Start(string argument)
        {
            Main.Program.Reset();
            FormsApp.Setup(argument);
            FormsApp.MustPromptLanguage = false;
            FormsApp.EditorWindow.Show();
            Pump();
        }

        /// <summary>Runs an action on the first window of type T that is shown and ready.</summary>
        public static System.Windows.Forms.Timer WhenShown<T>(Action<T> action, Func<T, bool> ready = null) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (ready == null || ready(f)));
                if (form != null)
                {
                    timer.Stop();
                    action(form);
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>Closes the first modal window of the given type that opens, and keeps its text.</summary>
        public static System.Windows.Forms.Timer CloseWhenShown<T>(Action<T> seen) where T : Form
        {
            return WhenShown<T>(form => { seen(form); form.Close(); });
        }
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>The compiler's mark for a module initializer, which .NET Framework 4.8 does not hold.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    sealed class ModuleInitializerAttribute : Attribute { }
}
