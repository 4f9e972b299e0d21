/*
 * Sends JSON-RPC 2.0 requests over HTTP to a local service. Post wraps the caller's method and
 * params in an envelope with id 0, logs it and hands it to THttp.PostUrl, which returns the
 * response body, or an empty string on any failure. PositionerMoveTo packs a bench index and three
 * values into a positional params array and ignores the reply.
 */
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace DigitalTwin
{
    class TNCJsonRpc
    {
        static string Url = "http://localhost:5060/fsNc";
        public static string Post(JObject obj) {
            try {
                JObject jRequest = new JObject();
                jRequest.Add("jsonrpc", "2.0");
                jRequest.Add("method", obj["method"]);
                jRequest["params"] = obj["params"];
                // The id is always 0, so replies cannot be matched to requests by id.
                jRequest.Add("id", 0);

                Proxyer.Proxy.AddRecordLog(jRequest.ToString());

                // PostUrl already turns HTTP failures into an empty string, so this catch sees
                // only errors while building or logging the request; it logs the original object
                // and rethrows.
                return THttp.PostUrl(Url, jRequest.ToString());
            } catch (Exception e) {
                Proxyer.Proxy.AddRecordLog("jsonrpc错误 " + obj.ToString());
                throw;
            }
        }
        public static void PositionerMoveTo(int benchIdx, double rx, double ry, double rz) {
            JObject objRpc = new JObject();
            objRpc["method"] = "PositionerMoveTo";
            JArray jarr = new JArray();
            jarr.Add(benchIdx);
            jarr.Add(rx);
            jarr.Add(ry);
            jarr.Add(rz);
            objRpc["params"] = jarr;
            TNCJsonRpc.Post(objRpc);
        }
    }
    class THttp{
        public static string PostUrl(string uri, string postData, string encoding = "utf-8"){
            string result = string.Empty;
            // The same encoding is used for the request body and the response; ContentLength is
            // the byte count, so a character taking three UTF-8 bytes counts as three.
            byte[] byteData = Encoding.GetEncoding(encoding).GetBytes(postData);
            try {
                var req = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(new Uri(uri));
                req.Method = "post";
                req.ContentType = "application/json";
                req.ContentLength = byteData.Length;
                var postStream = req.GetRequestStream();
                postStream.Write(byteData, 0, byteData.Length);
                postStream.Close();
                var res = (System.Net.HttpWebResponse)req.GetResponse();
                using (Stream stream = res.GetResponseStream()) {
                    using (StreamReader sr = new StreamReader(stream, Encoding.GetEncoding(encoding))) {
                        result = sr.ReadToEnd();
                    }
                }
                res.Close();
                req.Abort();
            } catch (Exception ex) {
                Proxyer.Proxy.AddRecordLog("http错误 " + uri + " " + ex.Message);
                result = string.Empty;
            }
            return result;
        }
    }
}
