// Stand-in for Unity's WWW download (http and https through HttpClient, which honours
// http_proxy as set when the download starts, and file:// paths; a yield on it ends when the
// download does, so a run stays repeatable on game time) and for the phone's Java bridge, which
// answers the package-manager calls from a list of installed package names, empty unless set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        private readonly Task<byte[]> download;

        public WWW(string url)
        {
            download = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)
                ? File.ReadAllBytesAsync(new Uri(url).LocalPath)
                : Client().GetByteArrayAsync(url);
        }

        private static HttpClient Client()
        {
            string proxy = Environment.GetEnvironmentVariable("http_proxy");
            var handler = new HttpClientHandler { UseProxy = proxy != null, Proxy = proxy == null ? null : new WebProxy(proxy) };
            return new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) };
        }

        public bool isDone { get { return download.IsCompleted; } }
        public override bool keepWaiting { get { return !((IAsyncResult)download).AsyncWaitHandle.WaitOne(); } }

        public string error
        {
            get
            {
                if (!isDone || download.Status == TaskStatus.RanToCompletion) return null;
                Exception e = download.Exception != null ? download.Exception.GetBaseException() : new TaskCanceledException();
                return e.Message;
            }
        }

        public byte[] bytes
        {
            get { return isDone && error == null ? download.Result : new byte[0]; }
        }

        // Width and height come from the PNG header; other data gives Unity's small 8x8 image.
        public void LoadImageIntoTexture(Texture2D texture)
        {
            byte[] data = bytes;
            bool png = data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
            texture.width = png ? ReadInt(data, 16) : 8;
            texture.height = png ? ReadInt(data, 20) : 8;
        }

        private static int ReadInt(byte[] data, int at)
        {
            return (data[at] << 24) | (data[at + 1] << 16) | (data[at + 2] << 8) | data[at + 3];
        }
    }

    public class AndroidJavaObject
    {
        // The packages installed on the phone; empty unless a caller sets it.
        public static readonly List<string> installedPackages = new List<string>();

        private readonly string kind;
        private readonly object value;

        public AndroidJavaObject(string className) : this(className, null) { }

        private AndroidJavaObject(string kind, object value)
        {
            this.kind = kind;
            this.value = value;
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject(fieldName, null);
        }

        public T Get<T>(string fieldName)
        {
            if (fieldName == "packageName") return (T)value;
            throw new InvalidOperationException("no field " + fieldName + " on " + kind);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "getPackageManager": return (T)(object)new AndroidJavaObject("PackageManager", null);
                case "getInstalledPackages": return (T)(object)new AndroidJavaObject("List", new List<string>(installedPackages));
                case "size": return (T)(object)((List<string>)value).Count;
                case "get": return (T)(object)new AndroidJavaObject("PackageInfo", ((List<string>)value)[(int)args[0]]);
            }
            throw new InvalidOperationException("no method " + methodName + " on " + kind);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
