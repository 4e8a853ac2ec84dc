/*
 * Loads resources three ways. LoadRes loads from Resources synchronously and calls back at once.
 * LoadWWW and LoadFromAssetBundle are coroutines that fetch through WWW, share one WWW per URL,
 * and must be run with StartCoroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class ManagerResource
{
    private readonly Dictionary<string, WWW> _wwwDict;

    private ManagerResource()
    {
        _wwwDict = new Dictionary<string, WWW>();
    }

    private static readonly ManagerResource _instance = new ManagerResource();
    public static ManagerResource GetInstance()
    {
        return _instance;
    }

    //使用resources加载资源
    public void LoadRes<T>(string path, Action<T> callback) where T : UnityEngine.Object
    {
        callback(Resources.Load<T>(path));
    }

    public IEnumerator LoadWWW(string url, Action<WWW> callback)
    {
        // A path with no scheme is taken as relative to StreamingAssets, so "ui.bundle" becomes
        // streamingAssetsPath + "/ui.bundle".
        if (url.IndexOf("://") < 0)
        {
            url = GetFullStreamingAssetsPath(url);
        }

        WWW www;

        if (_wwwDict.ContainsKey(url))
        {
            www = _wwwDict[url];
            if (www.isDone)
            {
                yield return new WaitForEndOfFrame();
            }
            else
            {
                yield return www;
            }
        }
        else
        {
            www = new WWW(url);
            _wwwDict.Add(url, www);
            yield return www;
        }
        
        callback(www);
    }

    public IEnumerator LoadFromAssetBundle<T>(string assetBundlePath, string name, Action<T> callback) where T : UnityEngine.Object
    {
        return LoadWWW(assetBundlePath, result =>
            {
                AssetBundle bundle = result.assetBundle;
                T asset = (T)bundle.Load(name, typeof(T));
                callback(asset);
            });
    }

    public void UnloadAsset(UnityEngine.Object assetToUnload)
    {
        Resources.UnloadAsset(assetToUnload);
    }

    public AsyncOperation UnloadUnusedAssets()
    {
        return Resources.UnloadUnusedAssets();
    }

    private static string GetFullStreamingAssetsPath(string name)
    {
        return Application.streamingAssetsPath + "/" + name;
    }

}
