/*
 * Tests run the built console program as a child process through dotnet, pass it paths of files in
 * a fresh temporary folder, and check its exit code, output and the file names left behind. Run
 * writes each file with its own name as content, so a renamed file can be traced back, and Names
 * returns the folder's file names sorted.
 */
namespace Console4FileRenameNow.Tests {
    public class ProgramTests {
        private static (int code, string output) Run(string folder, params string[] names) {
            var start = new System.Diagnostics.ProcessStartInfo("dotnet", ["Console4FileRenameNow.dll"]) {
                RedirectStandardOutput = true, WorkingDirectory = System.AppContext.BaseDirectory
            };
            foreach (var name in names) {
                System.IO.File.WriteAllText(System.IO.Path.Combine(folder, name), name);
                start.ArgumentList.Add(System.IO.Path.Combine(folder, name));
            }
            using var process = System.Diagnostics.Process.Start(start);
            // Reading standard output before waiting for exit keeps a full pipe from blocking the
            // child.
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return (process.ExitCode, output);
        }

        private static string[] Names(string folder) {
            var names = System.Array.ConvertAll(System.IO.Directory.GetFiles(folder), System.IO.Path.GetFileName);
            System.Array.Sort(names);
            return names;
        }

        [Xunit.Fact]
        public void OneFileIsRenamedToTheCurrentTime() {
            var folder = System.IO.Directory.CreateTempSubdirectory().FullName;
            // One second is taken off because the name drops fractions: a run at 12:00:00.7 gives
            // 12:00:00.0, earlier than a start taken at 12:00:00.5.
            var before = System.DateTime.Now.AddSeconds(-1);
            var (code, _) = Run(folder, "photo.txt");
            var after = System.DateTime.Now;

            Xunit.Assert.Equal(0, code);
            var name = Xunit.Assert.Single(Names(folder));
            Xunit.Assert.InRange(System.DateTime.ParseExact(name, "yyyyMMdd_HHmmss'.txt'", null), before, after);
            // The unchanged content shows the file was renamed, not recreated.
            Xunit.Assert.Equal("photo.txt", System.IO.File.ReadAllText(System.IO.Path.Combine(folder, name)));
        }

        [Xunit.Fact]
        public void SeveralFilesShareOneTimeAndAreNumberedInArgumentOrder() {
            var folder = System.IO.Directory.CreateTempSubdirectory().FullName;
            var (code, _) = Run(folder, "b.png", "c", "a.jpg");

            Xunit.Assert.Equal(0, code);
            var names = Names(folder);
            // The first 15 characters are the yyyyMMdd_HHmmss time, which all three names share.
            var base_name = names[0].Substring(0, 15);
            Xunit.Assert.Equal(new[] { base_name + "_01.png", base_name + "_02", base_name + "_03.jpg" }, names);
        }

        [Xunit.Fact]
        public void NoFileSaysSoAndExitsZero() {
            // With no names the folder is never used and the program gets no arguments.
            var (code, output) = Run("");

            Xunit.Assert.Equal(0, code);
            Xunit.Assert.Contains("no file", output);
        }
    }
}
