using System;
using System.Windows.Forms;

namespace ShotPut_Pro
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application. The licence check runs in the main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            ApplicationContext context = new ApplicationContext(new ShotPut_Controller(false));
            // Under Mono, Application.Exit from a modal dialog disposes the main window and the quit
            // message sent to it is lost; without a main window it reaches this loop.
            context.MainForm.Disposed += (sender, e) => context.MainForm = null;
            Application.Run(context);
        }
    }
}
