/*
 * Appends timestamped error lines to a .log file with the given name in the application's base
 * directory, one line per LogError call.
 */
using System;
using System.IO;

namespace Logger
{
    /// <summary>
    /// Appends error lines to &lt;name&gt;.log beside the running program.
    /// </summary>
    public class ExceptionLogger
    {
        /// <summary>
        /// The lock is static, so all logger instances share it and writes from different threads
        /// do not interleave within this process.
        /// </summary>
        private static readonly object s_objLock = new object();
        private string m_strLogFilePath;

        public ExceptionLogger(string p_strName)
        {
            m_strLogFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, p_strName + ".log");
        }

        public void LogError(string p_strClassName, string p_strMethodName, string p_strMessage)
        {
            try
            {
                lock (s_objLock)
                {
                    // Any exception from writing is swallowed, so logging does not throw into its
                    // caller.
                    File.AppendAllText(m_strLogFilePath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " ERROR " + p_strClassName + "->" + p_strMethodName + ": " + p_strMessage + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
