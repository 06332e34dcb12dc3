// Replacement for the maker's helper library (Class_tools), which can't be had here:
// the string helpers that src/ calls, and one HTTP call through the framework's WebClient.
using Class_tools.Struct;
using System.Linq;
using System.Net;
using System.Text;

namespace Class_tools.Struct
{
    public class HttpItem
    {
        public string URL, Method, Postdata, ContentType;
    }
}

namespace Class_tools
{
    public static class Tu_string
    {
        // 取 key 第一次出现之前的部分, 没有 key 时为空
        public static string GetLeft(string s, string key) => s.Contains(key) ? s.Substring(0, s.IndexOf(key)) : "";
        // 同上, 没有 key 时为整个字符串
        public static string GetLeft_k(string s, string key) => s.Contains(key) ? GetLeft(s, key) : s;
        // 取 key 第一次出现之后的部分, 没有 key 时为空
        public static string GetRight_K(string s, string key) => s.Contains(key) ? s.Substring(s.IndexOf(key) + key.Length) : "";
        public static bool NotNullOrWhite(string s) => !string.IsNullOrWhiteSpace(s);
        // 任何一个为空即为 true
        public static bool IsNullOrWhiteSpace(string[] values) => values.Any(string.IsNullOrWhiteSpace);
    }

    public class Tu_MyHttp
    {
        public string GetHtml(HttpItem item)
        {
            using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
            {
                if (item.Method != "POST")
                    return client.DownloadString(item.URL);
                client.Headers[HttpRequestHeader.ContentType] = item.ContentType;
                return client.UploadString(item.URL, item.Postdata ?? "");
            }
        }
    }
}
