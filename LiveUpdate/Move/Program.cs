using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using JALRITIA.Utils;

namespace JALRITIA.DORVITEC.LiveUpdate.Move
{
    /// <summary>
    /// Started by LiveUpdate when an update touches its own folder, with the arguments
    /// Coder64(move list) Coder64(path of LiveUpdate.exe). The list's first line is the download folder, each later
    /// line Coder64(downloaded file) Coder64(target) Coder64(back-up). Once LiveUpdate has let go of its files, the old
    /// targets go to the back-up, the downloaded files take their place, and LiveUpdate is started again.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            string[] lines = File.ReadAllLines(Coder64.Decode(args[0]));
            FileInfo liveUpdate = new FileInfo(Coder64.Decode(args[1]));
            for (int i = 1; i < lines.Length; i++)
            {
                string[] paths = lines[i].Split(' ');
                if (paths.Length < 3)
                    continue;
                string from = Coder64.Decode(paths[0]), to = Coder64.Decode(paths[1]), back = Coder64.Decode(paths[2]);
                for (int tries = 1; ; tries++)
                {
                    try
                    {
                        if (File.Exists(to))
                        {
                            Directory.CreateDirectory(new FileInfo(back).DirectoryName);
                            if (File.Exists(back))
                                File.Delete(back);
                            File.Move(to, back);
                        }
                        Directory.CreateDirectory(new FileInfo(to).DirectoryName);
                        File.Move(from, to);
                        break;
                    }
                    catch (IOException)
                    {
                        // LiveUpdate may still be closing and holding the file.
                        // After the last try the old file goes back in place.
                        if (tries == 20)
                        {
                            if (!File.Exists(to) && File.Exists(back))
                                File.Move(back, to);
                            throw;
                        }
                        Thread.Sleep(500);
                    }
                }
            }
            Directory.Delete(lines[0], true);
            Process.Start(new ProcessStartInfo(liveUpdate.FullName) { WorkingDirectory = liveUpdate.DirectoryName });
        }
    }
}
