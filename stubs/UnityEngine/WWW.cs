/* Stand-in for UnityEngine.WWW: a download that starts at once. File paths and file:// URLs are read
   from disk; http(s) goes through HttpClient on a background task. */
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's WWW, assetBundle yields an empty new AssetBundle whatever bytes arrived, and
    /// Dispose does nothing.
    /// </summary>
    public sealed class WWW : IDisposable
    {
        private static readonly HttpClient _client = new HttpClient();
        private readonly Task<byte[]> _task;

        public WWW(string url)
        {
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                _task = _client.GetByteArrayAsync(url);
            }
            else
            {
                string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url;
                try
                {
                    _task = Task.FromResult(File.ReadAllBytes(path));
                }
                catch (Exception e)
                {
                    _task = Task.FromException<byte[]>(e);
                }
            }
        }

        public bool isDone { get { return _task.IsCompleted; } }

        public string error
        {
            get { return _task.IsFaulted ? _task.Exception.GetBaseException().Message : null; }
        }

        public byte[] bytes
        {
            get { return _task.IsCompletedSuccessfully ? _task.Result : new byte[0]; }
        }

        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        public AssetBundle assetBundle { get { return isDone && error == null ? new AssetBundle() : null; } }

        public void Dispose()
        {
        }
    }
}
