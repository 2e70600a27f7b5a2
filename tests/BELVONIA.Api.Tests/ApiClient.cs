/*
 * Static helpers shared by the tests for calling the API over HTTP and for inspecting what it
 * leaves on disk. Every call blocks on .Result, so the tests run synchronously. Any non-success
 * status becomes an HttpRequestException carrying the status code and the body. Root is found
 * once, by walking up to the folder that holds start.sh, and the database and mail folder paths
 * are built from it.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace BELVONIA.Api.Tests
{
    // Talks to the running API as the site does, and reads what a job leaves behind:
    // the SQLite database, the mail relay's maildir and the blob store.
    public static class ApiClient
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromMinutes(2) };
        public static readonly string Root = FindRoot();
        public static readonly string Url = (Environment.GetEnvironmentVariable("API_URL") ?? "http://127.0.0.1:8080").TrimEnd('/') + "/api/";

        /// <summary>
        /// Starts from the test binaries' folder and climbs one parent at a time. The loop has no
        /// exit other than finding start.sh, so that file must sit in an ancestor folder.
        /// </summary>
        static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!System.IO.File.Exists(Path.Combine(dir, "start.sh")))
            {
                // Without TrimEnd, a trailing slash would make GetDirectoryName return the same
                // folder again.
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            }
            return dir;
        }

        public static string Get(string path)
        {
            return Read(http.GetAsync(Url + path).Result);
        }

        public static JToken GetJson(string path)
        {
            return JToken.Parse(Get(path));
        }

        public static string PostJson(string path, object body)
        {
            var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            return Read(http.PostAsync(Url + path, content).Result);
        }

        // A multipart form: text fields, and files as (field, file name, bytes).
        public static string PostForm(string path, object fields, params Tuple<string, string, byte[]>[] files)
        {
            var form = new MultipartFormDataContent();
            foreach (var field in JObject.FromObject(fields).Properties())
            {
                // Each property of the anonymous fields object becomes one text part, named after
                // the property.
                form.Add(new StringContent((string)field.Value), field.Name);
            }
            foreach (var file in files)
            {
                // Each tuple supplies, in order, the form field name, the file name and the bytes.
                form.Add(new ByteArrayContent(file.Item3), file.Item1, file.Item2);
            }
            return Read(http.PostAsync(Url + path, form).Result);
        }

        public static Tuple<string, string, byte[]> File(string field, string name, string text)
        {
            return Tuple.Create(field, name, Encoding.UTF8.GetBytes(text));
        }

        public static byte[] Download(string url)
        {
            return http.GetByteArrayAsync(url).Result;
        }

        static string Read(HttpResponseMessage response)
        {
            string body = response.Content.ReadAsStringAsync().Result;
            if (!response.IsSuccessStatusCode)
            {
                // The code and the body go into the message so a failure shows the server's reply.
                // Tests that expect a failing status catch this exception.
                throw new HttpRequestException((int)response.StatusCode + ": " + body);
            }
            return body;
        }

        // Runs SQL on the API's database with the sqlite3 shell; rows come back as lines, columns split by '|'.
        public static string Sql(string sql)
        {
            // The database path is quoted so that it stays one argument even if Root contains
            // spaces.
            var psi = new ProcessStartInfo("sqlite3", "\"" + Path.Combine(Root, "src", "App_Data", "dortario.db") + "\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false
            };
            using (var p = Process.Start(psi))
            {
                // Makes the shell wait up to 5000 ms for a lock held by the running API, instead
                // of failing at once.
                p.StandardInput.WriteLine(".timeout 5000");
                p.StandardInput.WriteLine(sql);
                // Closing stdin ends the shell's input. The shell then exits after the statement,
                // which lets ReadToEnd finish.
                p.StandardInput.Close();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                // A single value comes back bare, such as "1". A statement that prints nothing
                // gives an empty string.
                return output.Trim();
            }
        }

        // The messages the mail relay stand-in received that contain the marker.
        public static List<string> Mails(string marker)
        {
            // Every message file under .run/mail/new is read on each call, so older messages are
            // searched too. Markers are made unique per test to keep counts exact.
            return Directory.GetFiles(Path.Combine(Root, ".run", "mail", "new"))
                .Select(f => System.IO.File.ReadAllText(f))
                .Where(m => m.Contains(marker))
                .ToList();
        }

        public static string Unique(string prefix)
        {
            // Appends the first eight hex characters of a new GUID to the prefix.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }
    }
}
