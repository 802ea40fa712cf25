/*
 * Starts the built program as a separate dotnet process with empty standard input. Checks that it
 * exits with code 0 and prints the cake, mixing and oven messages.
 */
using System.Diagnostics;
using System.Text;
using Xunit;

namespace TAP.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void Main_robi_tort_z_piekarnikiem_bez_wejscia()
        {
            var start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8,
                UseShellExecute = false
            };
            start.ArgumentList.Add(typeof(Program).Assembly.Location);
            using (var proces = Process.Start(start))
            {
                // Closing stdin at once makes any console read see the end of input, so the
                // program has to finish without user input.
                proces.StandardInput.Close();
                // Reading all output before WaitForExit keeps the child process from blocking on a
                // full output pipe.
                string wyjscie = proces.StandardOutput.ReadToEnd();
                proces.WaitForExit();

                Assert.Equal(0, proces.ExitCode);
                Assert.Contains("Zaczynamy robić Tort!", wyjscie);
                Assert.Contains("śmietana - zmiksowany", wyjscie);
                Assert.Contains("mleko - zmiksowany", wyjscie);
                Assert.Contains("Piekarnik Piekiełko rozgrzany", wyjscie);
                Assert.Contains("Piekarnik piecze już", wyjscie);
            }
        }
    }
}
