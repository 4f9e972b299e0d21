/*
 * Sends fire-and-forget JSON-RPC 2.0 requests to a local HTTP endpoint. Post copies the method
 * name and params into a request with id 0 and hands it to Http.PostUrl on a thread-pool task. The
 * response is read and then discarded, and PostUrl logs failures and returns an empty string
 * instead of throwing.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;

namespace TPartEditor
{
    class NCJsonRpc
    {
        /// <summary>
        /// Local endpoint that receives every request made by Post.
        /// </summary>
        private static string Url = "http://localhost:5060/fsNc";

        public static void Post(JObject obj)
        {
            try
            {
                var jsonCmd = new JObject();
                jsonCmd.Add("jsonrpc", "2.0");
                // e.g. {"method":"EditAndLoadFile","params":["a.stp"]} becomes
                // {"jsonrpc":"2.0","method":"EditAndLoadFile","params":["a.stp"],"id":0}.
                jsonCmd.Add("method", obj["method"]);

                jsonCmd["params"] = obj["params"];
                jsonCmd.Add("id", 0);

                TEditorProxyer.Proxy.AddRecordLog(jsonCmd.ToString());

                // The task is not awaited, so Post returns before the request is sent, and HTTP
                // errors never reach the caller; only PostUrl logs them.
                Task.Run(() => Http.PostUrl(Url, jsonCmd.ToString(), "utf-8"));    //异步模式
            }
            catch (Exception)
            {
                TEditorProxyer.Proxy.AddRecordLog("jsonrpc错误 " + obj.ToString());
                throw;
            }
        }
    }
        
    class Http
    {
        public static string PostUrl(string uri, string postData, string encoding = "utf-8")
        {
            var returnValue = string.Empty;
            var bytePostData = Encoding.GetEncoding(encoding).GetBytes(postData);
            try
            {
                var webrequest = (HttpWebRequest)WebRequest.Create(new Uri(uri));

                webrequest.Method = "post";
                webrequest.ContentType = "application/json";
                // The length must be the encoded byte count, not the string length, because UTF-8
                // can use several bytes per character.
                webrequest.ContentLength = bytePostData.Length;

                var requestStream = webrequest.GetRequestStream();
                requestStream.Write(bytePostData, 0, bytePostData.Length);
                requestStream.Close();

                var webResponse = (HttpWebResponse)webrequest.GetResponse();

                // 处理返回
                using (var webStream = webResponse.GetResponseStream())
                {
                    using (var webStreamReader = new StreamReader(webStream, Encoding.GetEncoding(encoding)))
                    {
                        returnValue = webStreamReader.ReadToEnd();
                    }
                }

                webResponse.Close();
                webrequest.Abort();

            }
            catch (Exception ex)
            {
                // Any failure while building, sending or reading the request is logged and
                // reported as an empty string.
                TEditorProxyer.Proxy.AddRecordLog("http错误 " + uri + " " + ex.Message);
                returnValue = string.Empty;
            }

            return returnValue;
        }
    }
}
