using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Loads assets from the bundles downloaded at start, falling back to the copy in Resources, and
/// keeps each loaded asset and each downloaded picture for the next caller.
/// </summary>
public class AssetManager : Singleton<AssetManager>
{
    // A coroutine cannot return a value, so getOrLoadAsync leaves its asset here.
    public UnityEngine.Object asset;
    // The bundle download in progress, for the update window's progress bar.
    public WWW www;
    public bool AllAssetsUpdateSuccess = true;

    private Dictionary<string, AssetBundle> _bundles = new Dictionary<string, AssetBundle>();
    private Dictionary<string, UnityEngine.Object> _assets = new Dictionary<string, UnityEngine.Object>();
    private Dictionary<string, Texture2D> _textures = new Dictionary<string, Texture2D>();

    /// <summary>
    /// A bundle is known by its file name, the name getResVersion looks it up by.
    /// </summary>
    public IEnumerator loadAsset(string url, int version)
    {
        www = WWW.LoadFromCacheOrDownload(url, version);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            _bundles[Path.GetFileNameWithoutExtension(url)] = www.assetBundle;
        }
        else
        {
            AllAssetsUpdateSuccess = false;
            DebugProcess.addError("load asset fail: " + url + " " + www.error);
        }
        www.Dispose();
        www = null;
    }

    public IEnumerator loadAssets(List<KeyValuePair<string, int>> files)
    {
        foreach (KeyValuePair<string, int> file in files)
        {
            IEnumerator load = loadAsset(file.Key, file.Value);
            while (load.MoveNext())
            {
                yield return load.Current;
            }
        }
    }

    /// <summary>
    /// The asset shares its bundle's name.
    /// </summary>
    public UnityEngine.Object getOrLoadAsset(string name, string path)
    {
        return getOrLoadAsset(name, name, typeof(UnityEngine.Object), path);
    }

    public UnityEngine.Object getOrLoadAsset(string bundleName, string name, string path)
    {
        return getOrLoadAsset(bundleName, name, typeof(UnityEngine.Object), path);
    }

    /// <summary>
    /// path is the asset's folder under Resources, used when no downloaded bundle holds it.
    /// </summary>
    public UnityEngine.Object getOrLoadAsset(string bundleName, string name, Type type, string path)
    {
        string key = path + name;
        UnityEngine.Object o = null;
        if (_assets.TryGetValue(key, out o) && o != null)
        {
            return o;
        }
        AssetBundle bundle = null;
        if (_bundles.TryGetValue(bundleName, out bundle) && bundle != null)
        {
            o = bundle.LoadAsset(name, type);
        }
        if (o == null)
        {
            o = Resources.Load(key, type);
        }
        if (o != null)
        {
            _assets[key] = o;
        }
        return o;
    }

    public IEnumerator getOrLoadAsync(string name, string path)
    {
        asset = getOrLoadAsset(name, path);
        yield break;
    }

    /// <summary>
    /// Pictures are kept by file name; null until downloadTexture has fetched one.
    /// </summary>
    public Texture2D getTexture(string filename)
    {
        Texture2D tex = null;
        _textures.TryGetValue(filename, out tex);
        return tex;
    }

    public IEnumerator downloadTexture(string url, Action<Texture2D> onLoaded = null)
    {
        WWW request = new WWW(url);
        yield return request;
        Texture2D tex = null;
        if (string.IsNullOrEmpty(request.error))
        {
            tex = new Texture2D(2, 2);
            if (tex.LoadImage(request.bytes))
            {
                _textures[Path.GetFileName(url)] = tex;
            }
            else
            {
                tex = null;
            }
        }
        request.Dispose();
        if (onLoaded != null)
        {
            onLoaded(tex);
        }
    }
}
