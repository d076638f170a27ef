using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using TORTEZA.Writer;

namespace TORTEZA.MboxWriter
{
    /// <summary>
    /// The writer of .mbox files; MboxWriterExecution does the work.
    /// </summary>
    public abstract class MboxWriter : IWriter
    {
    }

    /// <summary>
    /// Opens files by a \\?\ long path through kernel32 (Windows only).
    /// </summary>
    internal static class FilePathCreation
    {
        public enum EFileAccess : uint
        {
            GenericWrite = 0x40000000
        }

        public enum EFileShare : uint
        {
            None = 0
        }

        public enum ECreationDisposition : uint
        {
            CreateAlways = 2,
            OpenAlways = 4
        }

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern SafeFileHandle CreateFile(string lpFileName, EFileAccess dwDesiredAccess, EFileShare dwShareMode, IntPtr lpSecurityAttributes, ECreationDisposition dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);
    }
}
