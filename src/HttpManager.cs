/*
 * Sends a legacy WWW request from a coroutine on this singleton, then passes the callback the
 * parsed status code and body text, or 0 and an empty string when the response has no STATUS
 * header.
 */
using UnityEngine; 
using System; 
using System.Collections; 

public class HttpManager : Singleton<HttpManager> {

	public void SendRequest(WWW request, Action<int, string> callback)
    {
        StartCoroutine(HandleWWW(request, callback));
    } 

	private IEnumerator HandleWWW(WWW request, Action<int, String> callback)
    { 
        // Yields on the request itself, which also returns at once for a request already done, so
        // the callback fires a single time.
        yield return request;

        if (request.responseHeaders.ContainsKey("STATUS"))
        {
            var statusCode = ParseResponseCode(request.responseHeaders["STATUS"]); callback(statusCode, request.text);
        }
        else
        {
            callback(0, string.Empty);
        }
    } 

	/// <summary>
	/// For example, "HTTP/1.1 200 OK" splits into three parts and yields 200. "HTTP/1.1 200", with
	/// no reason text, has two parts and yields 0, as does a non-numeric code.
	/// </summary>
	private static int ParseResponseCode(string statusLine)
    {
        int code = 0;

        string[] components = statusLine.Split(new[] {' '});
        if (components.Length < 3)
        {
            Debug.LogError("invalid response status: " + statusLine);
        }
        else if (!int.TryParse(components[1], out code))
        {
            Debug.LogError("invalid response code: " + components[1]);
        } return code; 
    }
}
