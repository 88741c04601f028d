/*
 * Runs Program.Main with its working folder two levels below a new temporary folder, with or
 * without a .ruby-version file at that top, and checks the lines it prints. The old working folder
 * and console output are put back, and the temporary tree is deleted, even when Main throws.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public class ProgramTests {
    static string[] RunIn(bool withVersionFile) {
        string top = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        string folder = Path.Combine(top, "a", "b");
        Directory.CreateDirectory(folder);
        if (withVersionFile)
            File.WriteAllText(Path.Combine(top, ".ruby-version"), "3.3.0");
        string before = Directory.GetCurrentDirectory();
        TextWriter output = Console.Out;
        StringWriter printed = new StringWriter();
        Directory.SetCurrentDirectory(folder);
        Console.SetOut(printed);
        try {
            Program.Main(new string[0]);
        } finally {
            Console.SetOut(output);
            Directory.SetCurrentDirectory(before);
            Directory.Delete(top, true);
        }
        return printed.ToString().Split(new[]{Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries);
    }

    [Fact]
    public void FindsTheVersionFileTwoFoldersUp() {
        string[] lines = RunIn(true);
        Assert.EndsWith(@"\a\b", lines[0]);
        Assert.Equal(3, lines.Length);
        Assert.Equal(lines[0] + @"\..\..\.ruby-version", lines[2]);
    }

    [Fact]
    public void PrintsFalseAfterTheDepthOfTheLastPathTried() {
        string[] lines = RunIn(false);
        // Number of backslashes in the first printed line; for C:\t\x\a\b it is 4, so the
        // remaining lines must be 4, 8 and false.
        int depth = lines[0].Split('\\').Length - 1;
        Assert.Equal(new[]{depth.ToString(), (2 * depth).ToString(), "false"}, lines.Skip(1));
    }
}
