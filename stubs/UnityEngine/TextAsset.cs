/* Stand-in for UnityEngine.TextAsset: a text file loaded through Resources. */
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] _bytes;

        public TextAsset(byte[] bytes)
        {
            _bytes = bytes;
        }

        public byte[] bytes { get { return _bytes; } }
        public string text { get { return Encoding.UTF8.GetString(_bytes).TrimStart('\uFEFF'); } }

        public override string ToString()
        {
            return text;
        }
    }
}
