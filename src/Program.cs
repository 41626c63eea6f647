using System;
using System.Windows.Forms;

namespace TelbeRia
{
    static class Program
    {
        /// <summary>
        /// Opens the master server dialog for the argument "setMaster", else the file permissions dialog.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "setMaster")
            {
                Application.Run(new setMaster());
            }
            else
            {
                Application.Run(new filePermissions());
            }
        }
    }
}
