/*
 * Starts the update run with a default version and a manual update type unless both are passed as
 * arguments.
 */
using System;
using System.Windows.Forms;

namespace AutoUpdater
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            String version = "v1.0.0.1";
            String type = "manualUpdate";
            // A single argument is ignored and both defaults stay.
            if (args.Length>1)
            {
                version = args[0];
                type = args[1];
            }
            CheckVertion.getInstance().RunUpdateProcess(version,type);
        }
    }
}
