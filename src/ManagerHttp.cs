/*
 * Coroutines that download a URL with WWW and pass its text or bytes to the callback once the
 * request completes. They must be run with StartCoroutine.
 */
using System.Collections;
using System;
using UnityEngine;

public class ManagerHttp
{
    public static IEnumerator GetText(string path,Action<string> callback)
    {
        WWW www = new WWW(path);
        yield return www;
        callback(www.text);
    }

    public static IEnumerator GetBytes(string path, Action<byte[]> callback)
    {
        WWW www = new WWW(path);
        yield return www;
        callback(www.bytes);
    }
}
