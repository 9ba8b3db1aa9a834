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
        /// <summary>
        /// The button that message boxes are answered with where they have it; others are closed.
        /// </summary>
        public static DialogResult Answer = DialogResult.No;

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
                    var buttons = (Button[])box.GetType().GetField("buttons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    Button answer = buttons.FirstOrDefault(b => b != null && b.Text.Replace("&", "") == Answer.ToString());
                    if (answer != null)
                    {
                        answer.PerformClick();
                    }
                    else
                    {
                        box.Close();
                    }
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
            for (int i = 0; i < 5; i++)
            {
                Application.DoEvents(); // takes the quit messages that an earlier Application.Exit left behind
            }
            timer.Start();
            try
            {
                start();
            }
            finally
            {
                timer.Dispose();
                Application.ThreadException -= onError;
                // The windows that a program leaves open end with its process; here they end with the test.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    form.Dispose();
                }
                Answer = DialogResult.No;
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

        /// <summary>
        /// Runs a main window as ShotPut's Program.Main does, so that an Application.Exit from a modal
        /// dialog ends the loop under Mono too.
        /// </summary>
        public static void Run(Form main)
        {
            var context = new ApplicationContext(main);
            main.Disposed += (sender, e) => context.MainForm = null;
            Application.Run(context);
        }

        public static void RaiseEvent(Control control, string onEvent, EventArgs e) => control.GetType().GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });

        public static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        public static void RunProgram(string assembly, params string[] args)
        {
            MethodInfo main = Assembly.Load(assembly).EntryPoint;
            main.Invoke(null, main.GetParameters().Length == 0 ? null : new object[] { args });
        }
    }
}
