/*
 * Renames each file named on the command line to a timestamp taken once at start, keeping its
 * directory and extension. With more than one file, a two-digit counter starting at 1 is added so
 * the names stay distinct. A failed move prints its message and sets exit code 1, and the
 * remaining files are still tried.
 */
namespace Console4FileRenameNow {
    internal class Program {
        private static void Main(string[] args) {
            System.Console.WriteLine("VelraTra - Software for renaming to current time!");
            if (args.Length < 1) {
                System.Console.WriteLine("\n no file！");
                System.Console.WriteLine("\n Bye！");
                // With no arguments the program ends here with exit code 0.
                System.Environment.Exit(0);
            }

            // Every file shares this single timestamp, so only the counter separates their names.
            var dt = System.DateTime.Now;
            var filename_base = dt.ToString("yyyyMMdd_HHmmss");
            for (var i = 0; i < args.Length; i++) {
                var filename_out = "";
                var pathname_out = "";

                System.Console.Write("{0}番目のコマンドライン引数は{1}です。\n", i, args[i]);
                var file_in = new System.IO.FileInfo(args[i]);
                if (1 < args.Length) {
                    // For example, the third of several files named report.txt gets the base plus
                    // "_03.txt".
                    filename_out = filename_base + "_" + (i + 1).ToString("D2") + file_in.Extension;
                } else {
                    filename_out = filename_base + file_in.Extension;
                }
                System.Console.WriteLine(filename_out);
                System.Console.WriteLine("Renaming...");
                System.Console.WriteLine(file_in.Directory.FullName);
                System.Console.WriteLine(file_in.Name + " -> " + filename_out);
                pathname_out = System.IO.Path.Combine(file_in.Directory.FullName, filename_out);
                try {
                    // An IOException, such as one for an existing target name, is reported and the
                    // loop moves on to the next file.
                    file_in.MoveTo(pathname_out);
                } catch (System.IO.IOException e) {
                    System.Console.WriteLine(e.Message);
                    System.Environment.ExitCode = 1;
                }
            }

            System.Console.WriteLine("\n Bye！");
        }
    }
}
