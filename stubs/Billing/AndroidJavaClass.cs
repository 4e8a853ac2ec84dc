/* Stands in for Unity's AndroidJavaClass: a Java class by name (see AndroidJavaObject). */
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }
    }
}
