/*
 * Sends a JSON body by HTTP POST and returns the response body as text. One encoding name is used
 * both to turn the request into bytes and to decode the reply. Any exception inside the request is
 * caught and returned as an empty string, so an empty result can mean either an empty reply or a
 * failed request.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace EvneTo
{
    class THttp
    {
        /// <summary>
        /// 发起post请求
        /// </summary>
        /// <param name="uri">url</param>
        /// <param name="postData">post数据，json格式</param>
        /// <param name="encoding">编码格式</param>
        /// <returns>返回的响应结果，json格式</returns>
        public static string post(string uri, string postData, string encoding = "utf-8")
        {
            string result = string.Empty;
            // This conversion runs before the try, so an unknown encoding name or a null postData
            // throws to the caller instead of returning empty.
            byte[] byteArray = Encoding.GetEncoding(encoding).GetBytes(postData);

            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
                request.Method = "post";
                request.ContentType = "application/json";
                // ContentLength is the byte count, not the character count; with "utf-8", a
                // two-character Chinese string becomes 6 bytes.
                request.ContentLength = byteArray.Length;
                Stream reqStream = request.GetRequestStream();
                reqStream.Write(byteArray, 0, byteArray.Length);
                reqStream.Close();

                // GetResponse throws WebException on error status codes, and the catch below turns
                // that into an empty result.
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                using (Stream stream = response.GetResponseStream())
                {
                    if (stream != null)
                    {
                        using (StreamReader sr = new StreamReader(stream, Encoding.GetEncoding(encoding)))
                        {
                            result = sr.ReadToEnd();
                        }
                    }
                }

                response.Close();
                request.Abort();
            }
            catch (Exception)
            {
                result = string.Empty;
            }

            return result;
        }
    }
}
