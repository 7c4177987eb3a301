// Stand-in for the update server (a server that can't be had): a plain HTTP file server on 127.0.0.1.
// It serves the files of one folder by their path: GET /<path> answers the file <folder>/<path>, else 404.
// AutoUpdater reads system.ini [AutoUpdate] UrlRoot (this server, e.g. http://127.0.0.1:8765/) and
// ConfigFilePath (the update list in the folder, e.g. update.xml), then fetches UrlRoot + each source:
//   <UpdateRoot><TaxVersion><root>
//     <update key="主程序" version="V1.0.0.2" description="说明" source="files/ZalsaZa.exe" destination="\ZalsaZa.exe"/>
//     <execute key="..."/>   (runs the update of the same key once downloaded)
//   </root></TaxVersion></UpdateRoot>
// Optional pictures: VersionExplain/<version without V>/UpdateInfo.xml listing <Img>file</Img>.
// Start: mono UpdateServer.exe <folder> [port]   (port 8765 if not given)
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace UpdateServer
{
    public class FileServer : IDisposable
    {
        private readonly string m_root;
        private readonly HttpListener m_listener = new HttpListener();

        /// <summary>The address to put in UrlRoot, ending in "/".</summary>
        public string UrlRoot { get; private set; }

        public FileServer(string folder, int port)
        {
            m_root = Path.GetFullPath(folder);
            UrlRoot = "http://127.0.0.1:" + port + "/";
            m_listener.Prefixes.Add(UrlRoot);
            m_listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = m_listener.GetContext(); }
                catch (Exception) { return; }
                using (HttpListenerResponse response = context.Response)
                {
                    string path = Path.GetFullPath(Path.Combine(m_root, Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/')));
                    if (!path.StartsWith(m_root + Path.DirectorySeparatorChar) || !File.Exists(path))
                    {
                        response.StatusCode = 404;
                        continue;
                    }
                    byte[] data = File.ReadAllBytes(path);
                    response.ContentLength64 = data.Length;
                    try { response.OutputStream.Write(data, 0, data.Length); }
                    catch (Exception) { }
                }
            }
        }

        public void Dispose()
        {
            m_listener.Close();
        }

        static void Main(string[] args)
        {
            if (args.Length < 1 || !Directory.Exists(args[0]))
            {
                Console.WriteLine("usage: mono UpdateServer.exe <folder> [port]");
                return;
            }
            using (FileServer server = new FileServer(args[0], args.Length > 1 ? int.Parse(args[1]) : 8765))
            {
                Console.WriteLine("serving " + args[0] + " at " + server.UrlRoot + " (Ctrl+C stops)");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
