/*
 * Holds a number, a byte length and a memory pointer, in declared order, for passing data between
 * two Windows processes.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Windows.Forms;

namespace ZalsaZa
{
    /// <summary>
    /// 计价cs与计价exe之间，传递消息的结构体。
    /// 使用CopyDataStruct在两个WINDOWS进程间传送数据
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct CopyDataStruct
    {
        public uint dwData;		// < 自定义数字型数据

        /// <summary>
        /// Counts bytes of the block that lpData points to.
        /// </summary>
        public uint cbData;		// < 数据长度

        public IntPtr lpData;	// < 待POST至接收进程的数据内存地址
    }
}
