using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Windows.Forms;

namespace ZalsaZa
{
    /// <summary>
    /// 计价cs与计价exe之间，传递消息的结构体。
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct CopyDataStruct
    {
        public uint dwData;

        /// <summary>
        /// Number of bytes at lpData; the receiving executable reads exactly this many bytes.
        /// </summary>
        public uint cbData;

        public IntPtr lpData;
    }
}
