/*
 * Runs sibling console programs from the test output directory as child processes and checks their
 * output: one must take at least six seconds and print three lines in order, the other must print
 * each number once under a forced processor count of three.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

public class ProgramTests
{
    static string[] Run(string program, string processorCount = null)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, program + ".dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        // This makes the child runtime report the given processor count, so the printed core count
        // does not depend on the host.
        if (processorCount != null) start.Environment["DOTNET_PROCESSOR_COUNT"] = processorCount;
        using var process = Process.Start(start);
        // Closing input at once means any read in the child gets end of input instead of blocking.
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        Assert.Equal(0, process.ExitCode);
        return output.Split('\n');
    }

    [Fact]
    public void DetachedTasksWaitsForAttachedInnerTask()
    {
        var clock = Stopwatch.StartNew();
        string[] lines = Run("DetachedTasks");
        Assert.True(clock.Elapsed >= TimeSpan.FromSeconds(6), clock.Elapsed.ToString());
        Assert.StartsWith("Task 1 ", lines[0]);
        Assert.StartsWith("Task 2 ", lines[1]);
        Assert.StartsWith("Program sonu ", lines[2]);
    }

    [Fact]
    public void ParallelismRunsEachValueOnceInBothLoops()
    {
        string[] lines = Run("Parallelism", "3");
        Assert.Equal("İşlemci/Çekirdek Sayısı : 3 , Iterasyon Boyutu 16", lines[1]);
        // Range(48, 50) yields 48 through 97; sorting the parsed numbers before comparing checks
        // each appears exactly once, whatever order the parallel loop printed them in.
        foreach (string line in new[] { lines[0], lines[^1] })
            Assert.Equal(Enumerable.Range(48, 50), line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).Order());
    }
}
