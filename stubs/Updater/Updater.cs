// Stand-in for updater.exe, the separate program that the update job starts beside the program
// once BizClientUpdate.zip is downloaded. A plain stand-in: it says what it found and ends.
using System;
using System.IO;

namespace DalveLor.Stubs
{
    static class Updater
    {
        static int Main()
        {
            string package = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BizClientUpdate.zip");
            Console.WriteLine(File.Exists(package) ? "Update package found: " + package : "No update package.");
            return 0;
        }
    }
}
