/*
 * Decides whether the program may run by comparing a key file with the serial number of the drive
 * it starts from. setJWD reads Form1.jwd from the parent of the startup folder, decodes its text
 * with kodieren using a shift of -7, and compares the result as a string with the decimal serial
 * that GetVolumeSerial obtains from the Win32 GetVolumeInformation call.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace NanoVNA_Leitung
{
    public static class CCommon
    {
        [DllImport("kernel32.dll")]


        private static extern long GetVolumeInformation(
        string PathName,
        StringBuilder VolumeNameBuffer,
        uint VolumeNameSize,
        ref uint VolumeSerialNumber,
        ref uint MaximumComponentLength,
        ref uint FileSystemFlags,
        StringBuilder FileSystemNameBuffer,
        uint FileSystemNameSize);
        public static string GetVolumeSerial (string strDriveLetter)
        {
            uint serNum = 0;
            uint maxCompLen = 0;
            StringBuilder VolLabel = new StringBuilder(256); // Label
            UInt32 VolFlags = 0;
            StringBuilder FSName = new StringBuilder(256); // File System Name
            // The call expects a root path, so a bare drive letter such as C becomes C:\ here.
            strDriveLetter += ":\\";
            long Ret = GetVolumeInformation(
                    strDriveLetter, VolLabel, (UInt32)VolLabel.Capacity, ref serNum, ref maxCompLen, ref VolFlags, FSName, (UInt32)FSName.Capacity);
           
            return Convert.ToString(serNum);
        }

        private const string s0 = "A5X901BC263F847";
        private static int nmax = "A5X901BC263F847".Length;
        
        /// <summary>
        /// Replaces each character by the one n places further along s0, wrapping once around its
        /// length of 15. For example, index 3 with n = -7 gives -4, and adding 15 yields index 11.
        /// One wrap covers n from -15 to 15. The output ends at the first character not found in
        /// s0.
        /// </summary>
        private static string kodieren(string s, int n)
        {

            string ss = String.Empty;

            for (int p = 0; p < s.Length; p++)
            {
                char c = s.Substring(p)[0];
                int i = s0.IndexOf(c);

                if (i == -1) break;
                int j = i + n;
				if (!(j < nmax)) j -= nmax;
                if (j < 0) j += nmax;
                c = s0.Substring(j)[0];
                
                ss= ss+c;
            }

            return ss;
            
        }

        public static bool setJWD()
        {
            string Pfad;
            string s="";
            string ss = "";
            string SerioJob="";

            

            DirectoryInfo dir = new DirectoryInfo(Application.StartupPath);
            Pfad = dir.Parent.FullName;

            try
            {
                StreamReader sr = File.OpenText(Pfad+"\\Form1.jwd");
                s = sr.ReadToEnd();
            }
            catch (System.Exception)
            {
                MessageBox.Show("Schlüsseldatei Form1.jwd nicht gefunden!");

            }
            
            ss = kodieren(s, -7);

            SerioJob = CCommon.GetVolumeSerial(Application.StartupPath.Substring(0, 1));
            if (SerioJob== ss) return true;  else return false;
            

        }

    }
}
