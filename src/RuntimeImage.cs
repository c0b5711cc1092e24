using System;
using UnityEngine;
using UnityEngine.UI;
using BestHTTP;

/// <summary>
/// Shows a remote picture on this object's RawImage.
/// </summary>
public class RuntimeImage : MonoBehaviour
{
    public void Download(string url, string sceneName)
    {
        HTTPRequest req = new HTTPRequest(new Uri(url), delegate (HTTPRequest request, HTTPResponse response)
        {
            // The object may be gone by the time the picture arrives.
            if (response == null || !response.IsSuccess || this == null)
            {
                return;
            }
            RawImage rImg = GetComponent<RawImage>();
            if (rImg)
            {
                Texture2D imgTexture = new Texture2D(0, 0, TextureFormat.RGBA32, false);
                imgTexture.wrapMode = TextureWrapMode.Clamp;
                imgTexture.LoadImage(response.Data);
                rImg.texture = imgTexture;
            }
        });
        req.Send();
    }
}
