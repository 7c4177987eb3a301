using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace FileConverter
{
	internal class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			bool flag;
			// A named mutex allows only one instance at a time. A second launch just exits without
			// showing anything.
			Mutex mutex = new Mutex(true, "FileConverter", out flag);
			if (flag)
			{
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);
				Form form = null;
                // Opens straight into automatic conversion only when given exactly one argument
                // that is an existing ".ctpprj" file. Otherwise the manual form is shown.
                if (args != null && args.Length == 1)
				{
					string text = args[0];
					if (File.Exists(text) && text.EndsWith(".ctpprj"))
					{
						form = new FileAutoConvertForm(text, text);
					}
				}
				if (form == null)
				{
					form = new FileConvertForm();
				}
				form.Show();
				// The mutex is released once the form is shown, so only a launch during startup is
				// blocked.
				mutex.ReleaseMutex();
				Application.Run(form);
			}
		}
	}
}
