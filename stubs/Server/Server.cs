// Stand-in for the remote server: serves every address the program calls under restAPIUrl (its
// login a plain sign-in stand-in over the data's centers and their passwords), the internet probe, the update packages and the driver files, from the JSON data file named on its
// command line and the files/ folder beside it. What is uploaded is kept, so a later download
// returns it. Start: mono Server.exe data.json [http://127.0.0.1:5080/]; it runs until stopped.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DalveLor.Stubs
{
    public class Server
    {
        readonly JObject data;
        readonly string files;
        readonly HttpListener listener = new HttpListener();

        public Server(string dataFile, string prefix)
        {
            data = JObject.Parse(File.ReadAllText(dataFile));
            files = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(dataFile)), "files");
            listener.Prefixes.Add(prefix);
        }

        public static void Main(string[] args)
        {
            Server server = new Server(args[0], args.Length > 1 ? args[1] : "http://127.0.0.1:5080/");
            server.Start();
            Console.WriteLine("Serving " + args[0] + " until stopped.");
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            listener.BeginGetContext(OnRequest, null);
        }

        public void Stop() { listener.Close(); }

        void OnRequest(IAsyncResult result)
        {
            HttpListenerContext context;
            try { context = listener.EndGetContext(result); }
            catch (ObjectDisposedException) { return; }
            catch (HttpListenerException) { return; }
            listener.BeginGetContext(OnRequest, null);
            try
            {
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                lock (data) Answer(context, context.Request.HttpMethod, context.Request.Url.AbsolutePath.Trim('/'), body);
            }
            catch (Exception ex)
            {
                Send(context, 500, ex.Message);
            }
        }

        static readonly string[] LearnerFields = { "learnerId", "batchId", "centerId", "learnerUUID", "fName", "mName", "lname", "certName", "gender", "mobile1", "dob", "learningStartDate", "learningEndDate" };
        static readonly string[] EmployeeFields = { "employeeId", "name", "gender", "dob", "email", "mobile" };
        static readonly string[] FingerprintFields = { "learnerId", "fingerId", "fpData", "captureDate", "usedForAttendance", "uploaded", "learnerFingerId", "uploadDate" };
        static readonly string[] AttendanceFields = { "learnerId", "fingerId", "attendanceDate", "status", "learnerFingerId", "mode", "uploaded", "uploadDate", "personRole", "smsSent", "smsSentDate" };

        void Answer(HttpListenerContext context, string method, string path, string body)
        {
            string center = context.Request.QueryString["centerId"];
            Match m;
            if (path == "" || path == "internet")
                Send(context, 200, "OK");
            else if ((m = Regex.Match(path, @"^files/([\w.-]+)$")).Success)
                SendFile(context, Path.Combine(files, m.Groups[1].Value));
            else if (path == "api/login" && method == "POST")
                Login(context, JObject.Parse(body));
            else if (path == "api/serverDateTime")
                Send(context, 200, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            else if (path == "api/courses")
                SendList(context, Rows("courses", "centerId", center), true, "courseId", "courseName", "duration");
            else if (path == "api/batches/shift")
                SendList(context, Rows("batches", "centerId", center), true, "batchId", "batchName", "courseId", "startDate", "endDate", "shiftStartTime", "shiftEndTime");
            else if (path == "api/states" || path == "api/districts" || path == "api/talukas")
                SendList(context, Rows(path.Substring(4)), true, "id", "name", "parentId");
            else if ((m = Regex.Match(path, @"^api/batches/(\d+)/learners$")).Success)
                SendList(context, Rows("learners", "batchId", m.Groups[1].Value), false, LearnerFields);
            else if ((m = Regex.Match(path, @"^api/center/(\d+)/employees$")).Success)
                SendList(context, Rows("employees", "centerId", m.Groups[1].Value), false, EmployeeFields);
            else if ((m = Regex.Match(path, @"^api/(learners|employees)/(\d+)/fingerPrintData$")).Success && method == "GET")
                SendList(context, Rows("fingerprints", "personRole", Role(m.Groups[1].Value)).Where(r => (string)r["learnerId"] == m.Groups[2].Value), true, FingerprintFields);
            else if ((m = Regex.Match(path, @"^api/(batches|employees/batch)/(\d+)/fingerPrintData$")).Success && method == "POST")
                SendJson(context, Upload(JArray.Parse(body), m.Groups[1].Value == "batches" ? "Learner" : "Employee"));
            else if ((m = Regex.Match(path, @"^api/(?:learners/(\d+)|batch/employees/(\d+)|employees)/(\d+)/attendance$")).Success)
                SendList(context, Rows("attendance", "personRole", m.Groups[2].Success || !m.Groups[1].Success ? "Employee" : "Learner")
                    .Where(r => (string)r["learnerId"] == m.Groups[3].Value), true, AttendanceFields);
            else if (path == "api/version")
                SendJson(context, new JObject { { "version", data["version"] } });
            else if ((m = Regex.Match(path, @"^api/(\d+)/betaCenter$")).Success)
                SendJson(context, new JObject { { "result", ((JArray)data["betaCenters"]).Any(c => (string)c == m.Groups[1].Value) } });
            else
                Send(context, 404, "Not found: " + path);
        }

        /// <summary>The center whose user name and password match, as the registration reads it; 401 for none.</summary>
        void Login(HttpListenerContext context, JObject login)
        {
            JObject center = Rows("centers").FirstOrDefault(c => (string)c["userName"] == (string)login["userName"] && (string)c["password"] == (string)login["password"]);
            if (center == null) Send(context, 401, "Wrong user name or password");
            else SendJson(context, new JObject(new[] { "centerId", "centerCode", "centerName", "mobileNumber", "email" }.Select(f => new JProperty(f, center[f]))));
        }

        static string Role(string plural) { return plural == "learners" ? "Learner" : "Employee"; }

        /// <summary>The rows of a list in the data, those whose field has the value when one is given.</summary>
        System.Collections.Generic.IEnumerable<JObject> Rows(string list, string field = null, string value = null)
        {
            JArray rows = (JArray)data[list] ?? new JArray();
            return rows.Cast<JObject>().Where(r => field == null || value == null || (string)r[field] == value);
        }

        /// <summary>
        /// Keeps each uploaded template, giving each person, finger and role one stable learnerFingerId. A learner's
        /// finger already used for attendance keeps the server's template, which the reply hands back with forceDownload 1.
        /// </summary>
        JArray Upload(JArray uploaded, string role)
        {
            JArray fingerprints = (JArray)(data["fingerprints"] ?? (data["fingerprints"] = new JArray()));
            JArray reply = new JArray();
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            foreach (JObject item in uploaded)
            {
                JObject kept = fingerprints.Cast<JObject>().FirstOrDefault(f => (string)f["personRole"] == role
                    && (string)f["learnerId"] == (string)item["learnerId"] && (string)f["fingerId"] == (string)item["fingerId"]);
                bool forced = kept != null && role == "Learner" && (int)kept["usedForAttendance"] == 1;
                if (kept == null)
                {
                    int next = fingerprints.Select(f => (int)f["learnerFingerId"]).DefaultIfEmpty(0).Max() + 1;
                    kept = new JObject { { "learnerId", item["learnerId"] }, { "fingerId", item["fingerId"] }, { "personRole", role }, { "learnerFingerId", next } };
                    fingerprints.Add(kept);
                }
                if (!forced)
                {
                    kept["fpData"] = item["fpData"];
                    kept["captureDate"] = item["captureDate"];
                    kept["usedForAttendance"] = item["usedForAttendance"];
                    kept["uploaded"] = 1;
                    kept["uploadDate"] = now;
                    kept["fpImage"] = item["fpImage"];
                }
                reply.Add(new JObject { { "forceDownload", forced ? 1 : 0 }, { "uploaded", 1 }, { "learnerId", kept["learnerId"] }, { "fingerId", kept["fingerId"] },
                    { "learnerFingerId", kept["learnerFingerId"] }, { "uploadDate", kept["uploadDate"] }, { "fpData", kept["fpData"] } });
            }
            return reply;
        }

        /// <summary>The rows with only the given fields, in that order; none is 404 where the caller reads 404 as no records.</summary>
        static void SendList(HttpListenerContext context, System.Collections.Generic.IEnumerable<JObject> rows, bool noneIs404, params string[] fields)
        {
            JArray list = new JArray(rows.Select(r => new JObject(fields.Select(f => new JProperty(f, r[f])))));
            if (list.Count == 0 && noneIs404) Send(context, 404, "No records found");
            else SendJson(context, list);
        }

        static void SendJson(HttpListenerContext context, JToken json)
        {
            Send(context, 200, json.ToString(Formatting.None), "application/json");
        }

        static void SendFile(HttpListenerContext context, string file)
        {
            if (!File.Exists(file)) { Send(context, 404, "No such file"); return; }
            Send(context, 200, File.ReadAllBytes(file), "application/octet-stream");
        }

        static void Send(HttpListenerContext context, int status, string text, string type = "text/plain")
        {
            Send(context, status, Encoding.UTF8.GetBytes(text), type);
        }

        static void Send(HttpListenerContext context, int status, byte[] body, string type)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = type;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
