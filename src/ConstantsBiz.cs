/*
 * Declares the shared enumerations for verification beeps, check-in and check-out slots, person
 * kinds, scan states and HTTP verbs; each member takes the default underlying value, counting up
 * from zero in declaration order.
 */
using System.IO.Compression;
using ICSharpCode.SharpZipLib.Zip;
using System.Security.Cryptography;
using Newtonsoft.Json;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace DalveLor
{
    public enum Beeps
    {
        Verified,
        NotVerified,
        Error
    }
    public enum Slots
    {
        CheckIn,
        CheckOut
    }
     public enum PersonType
    {
        Learner,
        Employee
    }

    public enum ScanStatus
    {
        Started,
        Stopped,
        Running,
        Opened,
        Closed,
        Nothing
    }
    public enum HttpVerb
    {
        GET,
        POST,
        PUT,
        DELETE
    }

}
