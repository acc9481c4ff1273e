/*
 * Fetches three pieces of ad data from the configured server when the object starts: an image, a
 * link text and a status text. Each result is stored on the GameManager singleton for other code
 * to read. The three coroutines start together in Start and run independently, so their results
 * can arrive in any order. Each request is skipped entirely when the device reports no internet
 * reachability. On a network or HTTP error it only logs, and the matching GameManager field keeps
 * whatever value it had.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadImage : MonoBehaviour
{
    // The ad server's address, set in the scene.
    public string AdServer = "http://203.0.113.10";
    private string WebUrl;
    /// <summary>
    /// Placeholder texture; LoadImageIntoTexture resizes it to the downloaded image, so the initial
    /// 4x4 size does not limit the result.
    /// </summary>
    private Texture2D tex;
    private WWW Link;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(LoadImageInternet());
        StartCoroutine(GetTextLInk());
        StartCoroutine(GetTextBool());
    }

    IEnumerator LoadImageInternet()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            WebUrl = AdServer + "/unity-ads/api/getAdImg?id=6";
            tex = new Texture2D(4, 4, TextureFormat.DXT1, false);
            Link = new WWW(WebUrl);
            yield return Link;
            if (!string.IsNullOrEmpty(Link.error))
            {
                Debug.Log(Link.error);
            }
            else
            {
                Link.LoadImageIntoTexture(tex);
                GameManager.Instance.texture = tex;
                Analytics.LogEvent("Image is Loaded", "Image is Loaded");
            }
            // Dispose runs on both the error and the success path; by then the texture already
            // holds the decoded pixels.
            Link.Dispose();
        }
    }

    IEnumerator GetTextLInk()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            using (UnityEngine.Networking.UnityWebRequest www = UnityEngine.Networking.UnityWebRequest.Get(AdServer + "/unity-ads/api/getAdPs?id=6"))
            {
                yield return www.SendWebRequest();

                if (www.isNetworkError || www.isHttpError)
                {
                    Debug.Log(www.error);
                }
                else
                {
                    // The raw response body is stored unparsed as the link.
                    GameManager.Instance.link = www.downloadHandler.text;
                    Debug.Log(www.downloadHandler.text);
                    Analytics.LogEvent("The Game Link is ", GameManager.Instance.link);
                }
            }
        }
    }

    IEnumerator GetTextBool()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            using (UnityEngine.Networking.UnityWebRequest www = UnityEngine.Networking.UnityWebRequest.Get(AdServer + "/unity-ads/api/getAdStatus?id=6"))
            {
                yield return www.SendWebRequest();

                if (www.isNetworkError || www.isHttpError)
                {
                    Debug.Log(www.error);
                }
                else
                {
                    // Show results as text
                    Debug.Log(www.downloadHandler.text);
                    // The status stays the raw response string and is not converted to a bool, so
                    // readers must compare the text themselves.
                    GameManager.Instance.boolyesno = www.downloadHandler.text;
                }
            }
        }
    }
}
