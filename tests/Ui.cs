using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Drives the program's windows as a user would: a timer closes each message box (keeping its text)
    /// and otherwise runs the next step, retrying it while the window it needs is not open yet.
    /// </summary>
    static class Ui
    {
        public static List<string> Drive(Action start, params Action[] steps)
        {
            var messages = new List<string>();
            Exception failure = null;
            int next = 0, tries = 0;
            bool scheduled = false;
            var timer = new Timer { Interval = 200 };
            System.Threading.ThreadExceptionEventHandler onError = (s, e) => failure = e.Exception;
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box != null)
                {
                    messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
                else if (next < steps.Length && !scheduled)
                {
                    // The step runs from a timer of its own, so that this one keeps ticking in the modal
                    // windows that the step opens.
                    int current = next++;
                    scheduled = true;
                    var once = new Timer { Interval = 1 };
                    once.Tick += (s2, e2) =>
                    {
                        once.Dispose();
                        scheduled = false;
                        try
                        {
                            steps[current]();
                            tries = 0;
                        }
                        catch (Exception ex)
                        {
                            next = current;
                            if (++tries > 50)
                            {
                                failure = ex;
                                next = steps.Length;
                                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                                {
                                    form.Close();
                                }
                            }
                        }
                    };
                    once.Start();
                }
            };
            Application.ThreadException += onError;
            Application.DoEvents(); // takes the quit message that an earlier Application.Exit left behind
            timer.Start();
            try
            {
                start();
            }
            finally
            {
                timer.Dispose();
                Application.ThreadException -= onError;
            }
            if (failure != null)
            {
                throw new Exception("A step failed", failure);
            }
            Assert.Equal(steps.Length, next);
            return messages;
        }

        public static T Open<T>() where T : Form => Application.OpenForms.OfType<T>().Last(f => f.Visible);

        public static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        public static void Click(Control parent, string name) => Find<Button>(parent, name).PerformClick();

        public static void RunProgram(string assembly, params string[] args) => Assembly.Load(assembly).EntryPoint.Invoke(null, new object[] { args });
    }
}
