/*
 * Blocking HTTP helpers. GET and the two POST forms share CreateRequest, which sets the method,
 * 10-second timeouts and an optional Bearer token, and ReadResponse, which reads the body. Each
 * call blocks its thread until the reply arrives or a timeout passes.
 */
using System.IO;
using System.Net;
using System.Text;

/// <summary>
/// HTTP 工具，同步请求，返回响应正文（UTF-8）。连接失败或服务器返回错误码时抛出 WebException。
/// </summary>
public static class HttpUtils
{
    /// <summary>
    /// GET，param 为不带 ? 的查询串，不为空时拼在 url 的 ? 后面
    /// </summary>
    public static string HttpGet(string url, string param, string token)
    {
        if (!string.IsNullOrEmpty(param))
        {
            // param is appended as is, so it must already be URL-encoded; for example, param
            // "id=3&page=1" sends the request to url?id=3&page=1.
            url = url + "?" + param;
        }
        HttpWebRequest request = CreateRequest(url, "GET", token);
        return ReadResponse(request);
    }

    /// <summary>
    /// POST 表单（application/x-www-form-urlencoded），param 原样作为正文
    /// </summary>
    public static string HttpPost(string url, string param, string token)
    {
        return Post(url, param, "application/x-www-form-urlencoded", token);
    }

    /// <summary>
    /// POST JSON
    /// </summary>
    public static string HttpPostByJosn(string url, string json, string token)
    {
        return Post(url, json, "application/json", token);
    }

    private static string Post(string url, string body, string contentType, string token)
    {
        HttpWebRequest request = CreateRequest(url, "POST", token);
        request.ContentType = contentType;
        // A null body is sent as empty with ContentLength 0. ContentLength has to be set before
        // GetRequestStream, which is why the bytes are encoded first.
        byte[] bytes = Encoding.UTF8.GetBytes(body ?? "");
        request.ContentLength = bytes.Length;
        using (Stream stream = request.GetRequestStream())
        {
            stream.Write(bytes, 0, bytes.Length);
        }
        return ReadResponse(request);
    }

    private static HttpWebRequest CreateRequest(string url, string method, string token)
    {
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
        request.Method = method;
        // Timeout covers getting the response, and ReadWriteTimeout covers each read or write on
        // the streams; both are in milliseconds.
        request.Timeout = 10000;
        request.ReadWriteTimeout = 10000;
        if (!string.IsNullOrEmpty(token))
        {
            request.Headers["Authorization"] = "Bearer " + token;
        }
        return request;
    }

    private static string ReadResponse(HttpWebRequest request)
    {
        using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
        using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
        {
            return reader.ReadToEnd();
        }
    }
}
