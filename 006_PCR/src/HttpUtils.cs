/*
 * Wraps a method name and its parameters in a JSON-RPC 2.0 request with id 0 and posts it as JSON
 * to a fixed local address, returning the response body as text. ReplayMessage and
 * SendCloseMessage both go through Post and then PostUrl. Any exception inside the request gives
 * an empty string.
 */
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json.Linq;

namespace PCR
{
    /// <summary>
    /// JSON-RPC 2.0 posts to the MelriNex host. A post that fails returns an empty string, so
    /// nothing happens when no host listens.
    /// </summary>
    public class HttpUtils
    {
        static string Url = "http://localhost:5060/fsNc";

        public static string ReplayMessage(string message)
        {
            // The params member is a one-element array. For example, ReplayMessage("ok") posts
            // {"jsonrpc":"2.0","method":"ReplayMessage","params":["ok"],"id":0}.
            return Post("ReplayMessage", new JArray { message });
        }

        public static string SendCloseMessage()
        {
            return Post("CloseMessage", new JArray());
        }

        private static string Post(string method, JArray param)
        {
            JObject jRequest = new JObject
            {
                ["jsonrpc"] = "2.0",
                ["method"] = method,
                ["params"] = param,
                ["id"] = 0
            };
            return PostUrl(Url, jRequest.ToString());
        }

        private static string PostUrl(string uri, string postData, string encoding = "utf-8")
        {
            string result = string.Empty;
            // The body is encoded before the try block, so an unknown encoding name throws to the
            // caller instead of returning an empty string.
            byte[] byteData = Encoding.GetEncoding(encoding).GetBytes(postData);
            try
            {
                var req = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(new Uri(uri));
                req.Method = "post";
                req.ContentType = "application/json";
                // ContentLength is the byte count, not the character count; for example, one
                // Chinese character takes three UTF-8 bytes.
                req.ContentLength = byteData.Length;
                var postStream = req.GetRequestStream();
                postStream.Write(byteData, 0, byteData.Length);
                postStream.Close();
                // GetResponse throws a WebException for a non-success HTTP status, which lands in
                // the catch and gives an empty string.
                var res = (System.Net.HttpWebResponse)req.GetResponse();
                using (Stream stream = res.GetResponseStream())
                {
                    using (StreamReader sr = new StreamReader(stream, Encoding.GetEncoding(encoding)))
                    {
                        result = sr.ReadToEnd();
                    }
                }
                res.Close();
                req.Abort();
            }
            catch (Exception)
            {
                result = string.Empty;
            }
            return result;
        }
    }
}
