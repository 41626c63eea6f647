using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace TelbeRia.Tests
{
    /// <summary>
    /// Drives a shown form the way a user would: controls by name, clicks, and the message loop.
    /// </summary>
    static class Ui
    {
        public static T Show<T>(T form) where T : Form
        {
            form.Show();
            Pump(100);
            return form;
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        public static void Pump(int milliseconds)
        {
            var clock = Stopwatch.StartNew();
            do
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            } while (clock.ElapsedMilliseconds < milliseconds);
        }

        /// <summary>
        /// Clicks the button while a timer waits for the message box it opens, closes it and
        /// returns its title ("" when none opened).
        /// </summary>
        public static string ClickAndCloseMessageBox(Form form, string buttonName)
        {
            string title = "";
            var timer = new Timer { Interval = 300 };
            timer.Tick += delegate
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                {
                    title = box.Text;
                    box.Close();
                }
            };
            timer.Start();
            Find<Button>(form, buttonName).PerformClick();
            Pump(600);
            timer.Dispose();
            return title;
        }
    }
}
