/*
 * Runs the compiled example under mono with a deliberately wrong key file and checks that it
 * refuses to start. The key is written beside the test output folder and always deleted
 * afterwards, whether the assertions pass or fail.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace NanoVNA_Leitung.Tests
{
    public class LicenceTests
    {
        // Job 1: the example starts with CCommon.setJWD(); a key that does not match the start
        // drive's serial is refused. No key that could pass is ever written.
        [Fact]
        public void ExampleRefusesAWrongKey()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Trimming the trailing separator first matters, because GetParent on a path ending in
            // a separator returns that same folder, not its parent.
            string key = Path.Combine(Directory.GetParent(dir.TrimEnd(Path.DirectorySeparatorChar)).FullName, "Form1.jwd");
            File.WriteAllText(key, "falsch");
            try
            {
                var psi = new ProcessStartInfo("mono", "NanoVNA_Leitung.Example.exe")
                {
                    WorkingDirectory = dir,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                };
                psi.EnvironmentVariables["MONO_IOMAP"] = "all";
                using (Process p = Process.Start(psi))
                {
                    // Both streams are read to the end before WaitForExit, so the refusal text is
                    // complete when it is checked.
                    string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                    p.WaitForExit();
                    Assert.Equal(1, p.ExitCode);
                    Assert.Contains("Lizenz abgelehnt", output);
                }
            }
            finally
            {
                // Removing the key in finally keeps the wrong key from lingering after a failed
                // assertion.
                File.Delete(key);
            }
        }
    }
}
