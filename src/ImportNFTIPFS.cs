/*
 * When the object wakes, downloads a texture from the URL in _mediaURL and puts it on this
 * object's MeshRenderer material. If the request fails at network or HTTP level, it logs the error
 * instead.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class ImportNFTIPFS : MonoBehaviour

{
    public string _mediaURL;

    private void Awake()
    {
        StartCoroutine(DownloadImage(_mediaURL));
    }
    IEnumerator DownloadImage(string MediaUrl)
    {
        UnityWebRequest request = UnityWebRequestTexture.GetTexture(MediaUrl);
        yield return request.SendWebRequest();
        if (request.isNetworkError || request.isHttpError)
            Debug.Log(request.error);
        else
            gameObject.GetComponent<MeshRenderer>().material.mainTexture = ((DownloadHandlerTexture)request.downloadHandler).texture;
        request.Dispose();
    }

}
