/*
 * Runs one download on its own GameObject: Get makes the object, GetBundle starts a coroutine that
 * reports progress each frame, then passes the result to the callback and destroys the object.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class NetManager : MonoBehaviour
{
    public static NetManager Get()
    {
        GameObject _newObj = new GameObject("NetManager");
        return _newObj.AddComponent<NetManager>();
    }

    /// <summary>
    /// Downloads the bundle; on success the result's extraData is the downloaded byte[].
    /// </summary>
    public void GetBundle(string _url, Action<float> _onProgress, Action<PResult> _onFinished)
    {
        StartCoroutine(Co_GetBundle(_url, _onProgress, _onFinished));
    }

    IEnumerator Co_GetBundle(string _url, Action<float> _onProgress, Action<PResult> _onFinished)
    {
        UnityWebRequest _request = UnityWebRequest.Get(_url);
        _request.SendWebRequest();

        while (!_request.isDone)
        {
            _onProgress?.Invoke(_request.downloadProgress);
            yield return null;
        }
        // Progress ends at 1 even when the request failed.
        _onProgress?.Invoke(1f);

        var _result = new PResult();
        // No reply leaves responseCode 0, which NetCode turns into the connection-failure message;
        // any other code but 200, such as 404, counts as a server error.
        if (_request.responseCode != 200)
        {
            _result.SetFail(PResultCode.SERVER_ERROR, NetCode.ToMsg(_request.responseCode, _request.error));
        }
        else
        {
            _result.SetSuccess(_request.downloadHandler.data);
        }

        _onFinished?.Invoke(_result);
        _request.Dispose();
        Destroy(gameObject);
    }
}
