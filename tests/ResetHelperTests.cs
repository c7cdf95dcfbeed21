/*
 * Runs the reset helper under mono as a separate process, with XDG_DATA_HOME pointed at a fresh
 * temporary folder that holds a shell script at the meter's path. The script writes a marker file
 * that says whether a watched process was still alive when the script ran, so a test can see
 * whether the helper started the meter and when. xUnit builds a new instance for each test, so
 * each test gets its own folder, and Dispose deletes it recursively.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the built helper as a process, with LocalApplicationData pointed at a temporary folder
/// (XDG_DATA_HOME under Mono), where a script stands at the meter's path and writes a marker file.
/// </summary>
public class ResetHelperTests : IDisposable
{
    readonly string dataHome = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    readonly string meterPath;
    string Marker { get { return Path.Combine(dataHome, "meter-started"); } }

    public ResetHelperTests()
    {
        string productDirectory = Path.Combine(Path.Combine(dataHome, "Jordan Software"), "CPU_Meter");
        Directory.CreateDirectory(productDirectory);
        meterPath = Path.Combine(productDirectory, "CPU_Meter_App.exe");
    }

    public void Dispose()
    {
        Directory.Delete(dataHome, true);
    }

    static Process Run(string file, string arguments, string dataHome = null)
    {
        ProcessStartInfo start = new ProcessStartInfo(file, arguments) { UseShellExecute = false };
        if (dataHome != null)
        {
            start.EnvironmentVariables["XDG_DATA_HOME"] = dataHome;
        }
        return Process.Start(start);
    }

    /// <summary>The meter's stand-in records whether the given process was still running.</summary>
    void WriteMeter(int watchedProcessId)
    {
        // kill -0 sends no signal and only tests whether the process id still exists; the marker
        // is written only if the script runs.
        File.WriteAllText(meterPath, "#!/bin/sh\nif kill -0 " + watchedProcessId + " 2>/dev/null; then echo running; else echo ended; fi > '" + Marker + "'\n");
        Run("chmod", "+x '" + meterPath + "'").WaitForExit();
    }

    void RunHelper(string processId, string word)
    {
        string helper = typeof(CPU_Meter_Reset_App.Program).Assembly.Location;
        using (Process process = Run("mono", "'" + helper + "' " + processId + " " + word, dataHome))
        {
            // Waits at most 40 seconds, so a helper that hangs fails the test instead of blocking
            // the run.
            Assert.True(process.WaitForExit(40000), "the helper did not exit");
            Assert.Equal(0, process.ExitCode);
        }
    }

    [Fact]
    public void Starts_the_meter_once_the_process_has_ended()
    {
        using (Process meter = Run("sleep", "1"))
        {
            WriteMeter(meter.Id);
            RunHelper(meter.Id.ToString(), "JordanSmith");
            Assert.Equal("ended", File.ReadAllText(Marker).Trim());
        }
    }

    [Fact]
    public void Starts_nothing_without_a_process_id_and_the_word()
    {
        int endedId;
        using (Process ended = Run("true", ""))
        {
            ended.WaitForExit();
            endedId = ended.Id;
        }
        WriteMeter(endedId);
        // The word in other casing and a non-numeric id must each leave the marker absent.
        RunHelper(endedId.ToString(), "jordansmith");
        RunHelper("abc", "JordanSmith");
        Assert.False(File.Exists(Marker));
    }
}
