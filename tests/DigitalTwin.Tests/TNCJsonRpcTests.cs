/*
 * Runs an HttpListener on localhost:5060 and checks that TNCJsonRpc.Post sends its method and
 * params as a JSON-RPC 2.0 request to /fsNc, and that it returns the answer's body. The listener
 * side reads the body, answers with result true, and hands back the path and body joined by a
 * space. The test splits them apart after Post returns.
 */
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using DigitalTwin;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DigitalTwin.Tests
{
    /// <summary>
    /// The JSON-RPC 2.0 post to the NC host, answered by a listener on the loopback port the code
    /// names.
    /// </summary>
    public class TNCJsonRpcTests
    {
        [Fact]
        public async Task PostSendsAJsonRpcRequestToTheNcAndReturnsItsAnswer()
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:5060/");
            listener.Start();
            try
            {
                // GetContext blocks until Post's request arrives, so it runs on a pool task while
                // the test thread makes the call.
                Task<string> served = Task.Run(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                        body = reader.ReadToEnd();
                    byte[] answer = Encoding.UTF8.GetBytes("{\"jsonrpc\":\"2.0\",\"result\":true,\"id\":0}");
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                    return context.Request.Url.AbsolutePath + " " + body;
                });

                string reply = TNCJsonRpc.Post(new JObject
                {
                    ["method"] = "PositionerMoveTo",
                    ["params"] = new JArray(1, 0.0, 0.0, 0.0)
                });

                string seen = await served;
                // The path holds no space, so the first space separates it from the body.
                string path = seen.Substring(0, seen.IndexOf(' '));
                JObject request = JObject.Parse(seen.Substring(path.Length + 1));
                Assert.Equal("/fsNc", path);
                Assert.Equal("2.0", (string)request["jsonrpc"]);
                Assert.Equal("PositionerMoveTo", (string)request["method"]);
                Assert.Equal(new JArray(1, 0.0, 0.0, 0.0), request["params"]);
                // The JObject given to Post has only method and params, so jsonrpc "2.0" and id 0
                // must be added by Post.
                Assert.Equal(0, (int)request["id"]);
                Assert.True((bool)JObject.Parse(reply)["result"]);
            }
            finally
            {
                // Closing in finally frees the prefix even when an assert fails.
                listener.Close();
            }
        }
    }
}
