// Stand-in for updater.exe, the separate program that the update job starts beside the program
// once BizClientUpdate.zip is downloaded. A plain stand-in: it says so and ends.
using System;

namespace DalveLor.Stubs
{
    static class Updater
    {
        static int Main()
        {
            Console.WriteLine("updater stand-in: started; it installs nothing.");
            return 0;
        }
    }
}
