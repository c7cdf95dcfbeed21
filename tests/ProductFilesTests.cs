/*
 * Tests directory listing with DirProcessor.GetFiles, the product paths and reset-helper removal
 * in VendorSpecific, the embedded helper resource, and the Run-key setting. Each test gets a fresh
 * random folder under the temp path; the constructor points XDG_DATA_HOME there and Dispose
 * restores the old value and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CPU_Meter_2;
using Xunit;

public class ProductFilesTests : IDisposable
{
    readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    readonly string savedDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");

    public ProductFilesTests()
    {
        Directory.CreateDirectory(root);
        // LocalApplicationData under Mono.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", root);
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", savedDataHome);
        Directory.Delete(root, true);
    }

    [Fact]
    public void GetFiles_lists_a_file_or_a_folder_with_or_without_its_subfolders_and_counts_its_folders()
    {
        string file = Path.Combine(root, "top.txt");
        string inner = Path.Combine(Path.Combine(root, "a"), "inner.txt");
        Directory.CreateDirectory(Path.Combine(root, "a"));
        Directory.CreateDirectory(Path.Combine(root, "b"));
        File.WriteAllText(file, "");
        File.WriteAllText(inner, "");
        int count;

        // A file path lists just that file and counts no folders.
        Assert.Equal(new List<string> { file }, new DirProcessor().GetFiles(file, true, false, false, out count));
        Assert.Equal(0, count);

        // Recursing from root finds both files, and the count of 3 is root plus "a" and "b",
        // including the empty "b".
        List<string> files = new DirProcessor().GetFiles(root, true, false, false, out count);
        // Sorting makes the comparison independent of listing order; the path ending in
        // "a/inner.txt" sorts before "top.txt".
        files.Sort();
        Assert.Equal(new List<string> { inner, file }, files);
        Assert.Equal(3, count);

        // Without recursion only the top file is listed, and only root is counted.
        Assert.Equal(new List<string> { file }, new DirProcessor().GetFiles(root, false, false, false, out count));
        Assert.Equal(1, count);
    }

    [Fact]
    public void GetFiles_throws_on_a_missing_path_unless_told_to_ignore_it()
    {
        string missing = Path.Combine(root, "missing");
        int count;
        // Assert.Throws needs exactly System.Exception, so a subclass such as
        // DirectoryNotFoundException would fail this test.
        Assert.Throws<Exception>(() => new DirProcessor().GetFiles(missing, true, false, false, out count));
        // The third argument set to true turns the missing path into an empty result.
        Assert.Empty(new DirProcessor().GetFiles(missing, true, true, false, out count));
    }

    [Fact]
    public void Start_prepares_the_product_folder_where_the_helper_looks_and_removes_a_left_helper()
    {
        VendorSpecific.Perform();
        // The reset helper must compute the same product path.
        Assert.Equal(CPU_Meter_Reset_App.Program.ProductPath, VendorSpecific.ProductPath);
        string helper = Path.Combine(VendorSpecific.ProductDirectory, "CPU_Meter_Reset_App.exe");
        File.WriteAllText(helper, "");

        VendorSpecific.DeleteResetTool();
        Assert.False(File.Exists(helper));
        // The second call meets no file and must still not throw.
        VendorSpecific.DeleteResetTool();
    }

    [Fact]
    public void The_meter_carries_the_built_helper_for_a_repair()
    {
        // The embedded resource must be byte-for-byte the same as the built helper assembly.
        Assert.Equal(File.ReadAllBytes(typeof(CPU_Meter_Reset_App.Program).Assembly.Location), CPU_Meter_2.Properties.Resources.CPU_Meter_Reset_App);
    }

    [Fact]
    public void Run_on_startup_reads_back_what_was_set()
    {
        // This writes to the current user's real Run key and ends with the value removed.
        StartupShortcut.RunOnStartUp = true;
        Assert.True(StartupShortcut.RunOnStartUp);
        StartupShortcut.RunOnStartUp = false;
        Assert.False(StartupShortcut.RunOnStartUp);
    }
}
