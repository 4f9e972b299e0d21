/*
 * Sends blocking HTTP requests and returns the whole response body as a string: Get issues a GET
 * with no proxy or keep-alive and accepts gzip, while Post sends aData as a UTF-8 JSON body. Error
 * statuses surface as a WebException thrown from GetResponse.
 */
using System.IO;
using System.Net;
using System.Text;

namespace CyvoZo
{
    class bcsHTTPClient
    {
        //Get访问
        public static string Get(string aUrl)
        {
            var request = (HttpWebRequest)WebRequest.Create(aUrl);
            request.Proxy = null;
            request.KeepAlive = false;
            request.Method = "GET";
            request.ContentType = "application/x-www-form-urlencoded";
            request.AutomaticDecompression = DecompressionMethods.GZip;

            // The body is decoded as UTF-8 whatever charset the server declares.
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            Stream stream = response.GetResponseStream();
            StreamReader sr = new StreamReader(stream, Encoding.UTF8);
            string text = sr.ReadToEnd();
            sr.Close();
            stream.Close();
            if (response != null)
                response.Close();
            if (request != null)
                request.Abort();
            return text;
        }

        //Post访问
        public static string Post(string aUrl, string aData, string aReferer = "")
        {
            HttpWebRequest http = (HttpWebRequest)WebRequest.Create(aUrl);
            http.Method = "POST";
            http.Referer = aReferer;
            // ContentLength must be the UTF-8 byte count, not the string length: "é" is one char
            // but two bytes.
            byte[] bytes = Encoding.UTF8.GetBytes(aData);
            http.ContentType = "application/json; charset=UTF-8";
            http.ContentLength = bytes.Length;
            Stream stream = http.GetRequestStream();
            stream.Write(bytes, 0, bytes.Length);

            HttpWebResponse response = (HttpWebResponse)http.GetResponse();
            StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
            string text = sr.ReadToEnd();
            sr.Close();
            // The request stream is closed only after the response has been read.
            stream.Close();
            if (response != null)
                response.Close();
            if (http != null)
                http.Abort();
            return text;
        }
    }
}
