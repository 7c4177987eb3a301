/*
 * Starts the Windows Forms application as a single instance. The first process holds a named
 * mutex, runs the dongle and license checks, shows a splash screen and waits for a helper to
 * start. It then builds the main form, stores that form's window handle in handle.ini, passes any
 * command-line paths to it and runs the message loop. A later process waits on the same mutex,
 * reads the stored handle back and forwards its own paths to that window with WM_COPYDATA, then
 * brings the window to the front and exits. handle.ini is the state the processes share, so the
 * first process must write the handle before it releases the mutex.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;
using IniClass;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Net.NetworkInformation;
using System.Net;
using System.Net.Mail;
using System.IO;

namespace ZalsaZa
{
    static class Program
    {
        #region Win32 消息常量
        /// <summary>
        /// Standard Win32 message for passing a block of memory to another process's window; lParam
        /// points to a COPYDATASTRUCT that holds a tag, a byte count and a data pointer.
        /// </summary>
        public const int WM_COPYDATA = 0x4A;
        // Not WM_USER+1 (0x401): Mono sends that number to every window as its own mouse-enter message,
        // which would ask for the project list each time the pointer enters the main window.
        public const int WM_USER_PROJLIST = 0x410;
        #endregion

        /// <summary>
        /// The second process uses these to restore and activate the first process's window, and
        /// both processes use SendMessage to reach the main window.
        /// </summary>
        [DllImport("User32.dll ")]
        static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);
        [DllImport("User32.dll ")]
        static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("User32.dll ")]
        static extern int SendMessage(IntPtr hWnd, uint Msg, int wParam, IntPtr lParam);

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            bool createdNew;
            IntPtr mainWindowHandle = IntPtr.Zero;
            //用来确保单实例，第一个实例载入其他实例发消息给它
            Mutex instanceMutex = new Mutex(true, "CymerioClientTax_FormMain", out createdNew);
            // With initiallyOwned true, only the process that created the mutex owns it. A later
            // process gets createdNew false and must call WaitOne before it reads handle.ini.
            if (createdNew)
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                CommonFunctions.UpdateDLL();

                // If this check fails, the program ends before the splash screen or main form
                // appears.
                if (!Verify.CheckDog())
                {
                    return;
                }

                // license.dat is read only when one of the four conditions fails. For example, if
                // GetCurrentNo is "  ", Trim gives length 0, so the whole condition is negated to
                // true and an existing license file is checked.
                if (!(Verify.IsAvailable && Verify.GetCurrentNo.Trim().Length > 0 && !Verify.IsOverTime && Verify.IsPlug))
                {
                    string licensePath = SystemPath.ApplicationPath + "\\license.dat";
                    if (System.IO.File.Exists(licensePath))
                        // 增加软件使用时限控制（override有效期控制/单例LICENSE控制）
                        FormMain.CheckLicenseFile(licensePath);
                }

                Splasher.Show(typeof(FormSplashScreen));

                System.Threading.Thread.Sleep(500);
                ProgressBarExtend.Init();
                // The loop has no upper bound, so startup continues only once IsRunning becomes
                // true.
                while (!ProgressBarExtend.IsRunning)
                {
                    System.Threading.Thread.Sleep(100);
                }
                ProgressBarExtend.Hide();
                FormMain mainForm = new FormMain();
                // Reading Handle forces the window to be created before Show or Application.Run.
                // That gives a real handle to store and to receive the messages sent below.
                mainWindowHandle = mainForm.Handle;
                try
                {
                    string handleFile = SystemPath.ApplicationPath + "\\handle.ini";

                    INIClass iniClass = new INIClass(handleFile);
                    if (iniClass.ExistINIFile())
                    {
                        // Resets attributes such as read-only on an existing file so that the
                        // write below can replace the value.
                        System.IO.File.SetAttributes(handleFile, System.IO.FileAttributes.Normal);
                    }
                    // The handle is stored as a decimal string, and a later process parses it back
                    // with long.TryParse.
                    iniClass.IniWriteValue("HandleNo", "MainWindow", mainWindowHandle.ToString());
                }
                catch (Exception e)
                {
                    // Exits before the form is shown, so handle.ini keeps whatever value it held
                    // before.
                    PopMessage.PopupMessage("写入主窗口句柄异常");
                    PopMessage.WriteLog(e);

                    return;
                }
                mainForm.Show();

                //double click open
                OpenFileByInstance(mainWindowHandle);
                //Release the mutex
                instanceMutex.ReleaseMutex();

                // Runs after the mutex is released, so a second process can already forward its
                // paths while this runs.
                AutoUpdate.ExecuteAutoUpdate();

                //运行
                Application.Run(mainForm);
                //关闭系统时也关闭工序数据库进程
                ProgressBarExtend.Close();

                AutoUpdate.ExitAutoUpdate();
                // Keeps the mutex object reachable until Main ends. This stops the mutex being
                // finalized while the message loop runs, which would free the name for a new first
                // instance.
                GC.KeepAlive(instanceMutex);
            }
            else
            {
                // Blocks until the first process has stored its handle and released the mutex, so
                // the value read below is current.
                instanceMutex.WaitOne();
                Process runningProcess = GetInstance();
                INIClass iniClass = new INIClass(SystemPath.ApplicationPath + "\\handle.ini");
                long handleNo = 0;
                try
                {
                    string handle = iniClass.IniReadValue("HandleNo", "MainWindow");
                    if (long.TryParse(handle, out handleNo))
                    {
                        mainWindowHandle = (IntPtr)handleNo;
                    }
                    // An empty or non-numeric value leaves handleNo at 0. For example, "" makes
                    // TryParse return false, so the process reports the failure and exits without
                    // forwarding anything.
                    if (handleNo == 0)
                    {
                        PopMessage.PopupMessage("无法读取主窗口句柄，打开工程失败");
                        return;
                    }
                }
                catch (Exception e)
                {
                    PopMessage.PopupMessage("读取主窗口句柄异常");
                    PopMessage.WriteLog(e);
                    return;
                }

                //double click open
                OpenFileByInstance(mainWindowHandle);

                //bring to the front and active
                ShowWindowAsync(mainWindowHandle, 5);
                SetForegroundWindow(mainWindowHandle);

                // Release the mutex
                instanceMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// 获取另一个实例，返回Null则说明这是第一个实例
        /// </summary>
        /// <returns></returns>
        private static Process GetInstance()
        {
            //get the others running instance.
            Process current = Process.GetCurrentProcess();
            // Matches on process name, then skips the current process id and requires the same
            // executable path. Of the matches it keeps the one with the earliest StartTime, and it
            // returns null when no other match exists.
            Process[] processes =
                Process.GetProcessesByName(current.ProcessName);
            Process oldestProcess = null;
            foreach (Process process in processes)
            {
                // Reading MainModule or StartTime can throw for another process; such processes
                // are skipped.
                try
                {
                    if (process.Id != current.Id && //not the instance
                        process.MainModule.FileName == current.MainModule.FileName)
                    {
                        if (oldestProcess == null || oldestProcess.StartTime > process.StartTime)
                        {
                            oldestProcess = process;
                        }
                    }
                }
                catch (Exception)
                {
                    //无法读取该进程的主模块，跳过
                }
            }
            return oldestProcess;
        }
        /// <summary>
        /// Element 0 of the arguments is the executable path itself, and it goes through the same
        /// checks. The two checks below are independent, so one argument can match both and send
        /// two messages.
        /// </summary>
        private static void OpenFileByInstance(IntPtr mainWindowHandle)
        {
            bool openFile = false;
            string[] args = Environment.GetCommandLineArgs();
            foreach (string s in args)
            {
                string fullPathFileName = System.IO.Path.GetFullPath(s);
                //判断是否是配料文件
                if (System.IO.File.Exists(fullPathFileName)
                    && (fullPathFileName.EndsWith(SystemPath.DISTRIBUTION_RATION_FILE_TYPE)
                    || fullPathFileName.EndsWith(SystemPath.DISTRIBUTION_BILL_FILE_TYPE)
                    || fullPathFileName.EndsWith(SystemPath.BATCH_PROJECT_FILE_TYPE)))
                {
                    // Create data to send to the other instance.
                    IntPtr ptrCopyData = Marshal.StringToHGlobalAnsi(fullPathFileName);
                    CopyDataStruct copyData;
                    // Tag 0 tells the receiving window that the path is one of the three project
                    // or distribution file types.
                    copyData.dwData = (uint)0;
                    // The byte count uses the system default ANSI code page, the same encoding
                    // StringToHGlobalAnsi writes, and it leaves out the terminating null. For
                    // example, "C:\a.xls" gives 8 bytes in an ASCII-compatible code page.
                    copyData.cbData = (uint)System.Text.Encoding.Default.GetByteCount(
                        fullPathFileName.ToCharArray(), 0, fullPathFileName.Length);
                    copyData.lpData = ptrCopyData;

                    // Allocate memory for the data and copy
                    IntPtr ptrCopyData2 = Marshal.AllocHGlobal(
                        Marshal.SizeOf(copyData));
                    // Copies the struct into unmanaged memory, whose address becomes lParam.
                    // SendMessage does not return until the receiver has handled the message, so
                    // both blocks stay valid while it reads them.
                    Marshal.StructureToPtr(copyData, ptrCopyData2, true);

                    //发送打开工程消息
                    SendMessage(mainWindowHandle, WM_COPYDATA,
                        -1, ptrCopyData2);

                    openFile = true;
                }
                //判断是否是单位工程文件
                if ((System.IO.File.Exists(fullPathFileName)
                       && fullPathFileName.ToLower().EndsWith(".xls")) // for compare
                    || System.IO.Directory.Exists(s))
                {
                    // Create data to send to the other instance.
                    IntPtr ptrCopyData = Marshal.StringToHGlobalAnsi(fullPathFileName);
                    CopyDataStruct copyData;
                    // Tag 1 marks an .xls file or a directory, so the receiver can tell which
                    // branch sent the path.
                    copyData.dwData = (uint)1;
                    copyData.cbData = (uint)System.Text.Encoding.Default.GetByteCount(
                        fullPathFileName.ToCharArray(), 0, fullPathFileName.Length);
                    copyData.lpData = ptrCopyData;

                    // Allocate memory for the data and copy
                    IntPtr ptrCopyData2 = Marshal.AllocHGlobal(
                        Marshal.SizeOf(copyData));
                    Marshal.StructureToPtr(copyData, ptrCopyData2, true);

                    //发送打开工程消息
                    SendMessage(mainWindowHandle, WM_COPYDATA,
                        -1, ptrCopyData2);

                    openFile = true;
                }
            }
            // When no argument matched, a null lParam asks the main window to show its project
            // list. This happens in the first process and also in any later process started
            // without a file.
            if (!openFile)
            {
                // At least two elements means a user argument exists after the executable path; it
                // is only logged.
                if (Environment.GetCommandLineArgs().Count() >= 2)
                {
                    string fileName = Environment.GetCommandLineArgs()[1];

                    PopMessage.WriteLog("1. VAR :" + fileName);
                    string fullPathFileName = System.IO.Path.GetFullPath(fileName);
                    PopMessage.WriteLog("2. turn to fullpath: :" + fullPathFileName);
                }
                SendMessage(mainWindowHandle, WM_USER_PROJLIST, -1, IntPtr.Zero);
            }

        }

        // try send the email once after the program is run
        private static void sendMail()
        {
            try
            {
                string s_CymerioTax_Keyfile = System.Environment.GetFolderPath(System.Environment.SpecialFolder.System);
                s_CymerioTax_Keyfile += @"\comtop_zaojia.ini";
                // A marker file in the system folder makes the mail go out at most once per
                // machine, because the marker is written only after a successful send.
                if (File.Exists(s_CymerioTax_Keyfile)) return;

                INIClass i = new INIClass(SystemPath.ApplicationPath + "\\handle.ini");
                String host = i.IniReadValue("Email", "Host");
                String accont = i.IniReadValue("Email", "Account");
                String pwd = i.IniReadValue("Email", "Pwd");
                String from = i.IniReadValue("Email", "From");
                String to = i.IniReadValue("Email", "To");


                string pingip = host;
                Ping popen = new Ping();    //create ping   
                PingOptions popt = new PingOptions();
                popt.DontFragment = true;//let popen no dispart package,send package on the same time
                string data = @"Test Data!";

                byte[] buf = Encoding.ASCII.GetBytes(data);    //change  sring to bytes array
                int overtime = 1000;    //set timeout

                // Pings the mail host with a 1000 ms timeout and a 10-byte payload, and mails only
                // on IPStatus.Success. An unresolvable host throws, and the empty catch below
                // absorbs it.
                PingReply repy = popen.Send(pingip, overtime, buf, popt);    //create result
                if (repy.Status == IPStatus.Success)
                {
                    SmtpClient client = new SmtpClient();
                    client.DeliveryMethod = SmtpDeliveryMethod.Network;
                    client.Host = host;
                    client.Credentials = new NetworkCredential(accont, pwd);

                    MailMessage message = new MailMessage(from, to);

                    // Specify the subject of e-mail
                    message.Subject = Verify.GetCurrentNo;
                    // A blank license number stops the send, so no marker is written and the next
                    // call tries again.
                    if (StringExtend.IsBlank(message.Subject)) return;
                    message.Body = System.Net.Dns.GetHostName();
                    message.BodyEncoding = System.Text.Encoding.UTF8;
                    message.IsBodyHtml = true;
                    message.Priority = MailPriority.High;
                    client.Send(message);
                    // If writing the marker into the system folder fails, the catch hides it and
                    // the mail will be sent again on a later call.
                    i = new INIClass(s_CymerioTax_Keyfile);
                    i.IniWriteValue("CymerioTax", "Checked", "1");
                }
            }
            catch
            {
            }
        }
    }
}
