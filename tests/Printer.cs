using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace LOGOToolKit.Tests
{
    /// <summary>
    /// Runs the printer stand-in (stubs/printer.py) on a port path of its own and reads the bytes
    /// that reach it.
    /// </summary>
    sealed class Printer : IDisposable
    {
        private static int s_intCount;
        private readonly Process objProcess;
        public readonly string Port;
        public readonly string OutFile = Path.GetTempFileName();

        public Printer()
        {
            string strRoot = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(strRoot, "stubs")))
            {
                strRoot = Path.GetDirectoryName(strRoot.TrimEnd('/'));
            }
            Port = "/dev/ttyUSB" + Process.GetCurrentProcess().Id + "_" + Interlocked.Increment(ref s_intCount);
            objProcess = Process.Start(new ProcessStartInfo("python3", Path.Combine(strRoot, "stubs", "printer.py") + " " + Port + " " + OutFile) { UseShellExecute = false });
            Wait(() => File.Exists(Port));
        }

        /// <summary>
        /// Waits until at least p_intLength bytes have arrived, and a little longer for any more.
        /// </summary>
        public byte[] Received(int p_intLength)
        {
            Wait(() => new FileInfo(OutFile).Length >= p_intLength);
            Thread.Sleep(300);
            return File.ReadAllBytes(OutFile);
        }

        public static void Wait(Func<bool> p_funDone)
        {
            for (int i = 0; i < 200 && !p_funDone(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            objProcess.Kill();
            objProcess.WaitForExit();
            File.Delete(OutFile);
            File.Delete(Port);
        }

        /// <summary>
        /// Opens frmMain as Program.Main does, with the port box pointed at this printer.
        /// </summary>
        public frmMain Open()
        {
            frmMain form = new frmMain();
            form.Show();
            Application.DoEvents();
            Control<ComboBox>(form, "cboPorts").Text = Port;
            return form;
        }

        /// <summary>
        /// Runs a job and answers each message box that it shows with the button labelled p_result,
        /// as a user would. Returns the boxes' captions.
        /// </summary>
        public static List<string> Answer(DialogResult p_result, Action p_job)
        {
            List<string> captions = new List<string>();
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => !(f is frmMain)).ToList())
                    {
                        captions.Add(box.Text);
                        box.Controls.OfType<Button>().First(b => b.Text == p_result.ToString()).PerformClick();
                    }
                };
                timer.Start();
                p_job();
            }
            return captions;
        }

        public static T Control<T>(frmMain p_form, string p_strName)
        {
            return (T)typeof(frmMain).GetField(p_strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(p_form);
        }

        public static object Call(frmMain p_form, string p_strName, params object[] p_objArgs)
        {
            return typeof(frmMain).GetMethod(p_strName, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(p_form, p_objArgs);
        }
    }
}
