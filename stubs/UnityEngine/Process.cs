// Stand-in of the Process class of the Mono runtime that Unity's player runs the scripts on. The scripts print a
// ticket by shell-executing its PDF with the verb "Print"; Mono on Linux opens the file with xdg-open whatever the
// verb, while .NET refuses every verb but "open". Assembly-CSharp is compiled against this class instead of .NET's
// (see its project file); the work is handed on to .NET's Process through reflection.
using System.Reflection;
using System.Threading.Tasks;

namespace System.Diagnostics
{
    public enum ProcessWindowStyle { Normal, Hidden, Minimized, Maximized }

    public class ProcessStartInfo
    {
        public string FileName = "", Arguments = "", Verb = "";
        public bool UseShellExecute, CreateNoWindow;
        public ProcessWindowStyle WindowStyle;
    }

    public class Process : IDisposable
    {
        static readonly Type Real = Type.GetType("System.Diagnostics.Process, System.Diagnostics.Process");
        static readonly Type RealInfo = Type.GetType("System.Diagnostics.ProcessStartInfo, System.Diagnostics.Process");
        object real;

        public ProcessStartInfo StartInfo = new ProcessStartInfo();
        public bool EnableRaisingEvents;
        public event EventHandler Exited;
        /// <summary>
        /// This is set only for processes from GetProcesses and stays null after Start, while the
        /// real class reports the started process's name.
        /// </summary>
        public string ProcessName { get; private set; }

        public bool Start()
        {
            bool open = StartInfo.UseShellExecute && !StartInfo.FileName.EndsWith(".exe");
            object info = Activator.CreateInstance(RealInfo, open ? "xdg-open" : StartInfo.FileName, open ? StartInfo.FileName : StartInfo.Arguments);
            RealInfo.GetProperty("UseShellExecute").SetValue(info, false);
            real = Real.GetMethod("Start", new[] { RealInfo }).Invoke(null, new[] { info });
            Task.Run(() => { WaitForExit(); if (EnableRaisingEvents && Exited != null) Exited(this, EventArgs.Empty); });
            return true;
        }

        public void WaitForExit()
        {
            try { Real.GetMethod("WaitForExit", Type.EmptyTypes).Invoke(real, null); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        public void Dispose() => (real as IDisposable)?.Dispose();

        public static Process[] GetProcesses()
        {
            Array all = (Array)Real.GetMethod("GetProcesses", Type.EmptyTypes).Invoke(null, null);
            Process[] list = new Process[all.Length];
            for (int i = 0; i < all.Length; i++)
                list[i] = new Process { real = all.GetValue(i), ProcessName = (string)Real.GetProperty("ProcessName").GetValue(all.GetValue(i)) };
            return list;
        }
    }
}
