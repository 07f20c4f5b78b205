/*
 * Static helpers return the program directory, the user name and the machine name, each giving an
 * empty string instead of throwing when the lookup fails; the trace code uses them for file paths
 * and the log header.
 */
using System;
using System.IO;
using System.Reflection;

namespace Logik
{
    /// <summary>
    /// Zusammenfassung für Tools
    /// </summary>
    public class Tools
    {
        /// <summary>
        /// GetCallingAssembly gives the assembly of the code that calls this method, so the result
        /// is that assembly's folder.
        /// </summary>
        internal static string getCurrentDir()
        {
            string strRet = "";

            try
            {
                FileInfo fi = new FileInfo(Assembly.GetCallingAssembly().Location);
                strRet = fi.DirectoryName;
            }
            catch
            {
            }

            return strRet;
        }

        public static string getCurrentUser()
        {
            string strRet = "";

            try
            {
                strRet = Environment.UserName;
            }
            catch (Exception)
            {
            }

            return strRet;
        }

        public static string getMachineName()
        {
            string strRet = "";

            try
            {
                strRet = Environment.MachineName;
            }
            catch (Exception)
            {
            }

            return strRet;
        }
    }
}
