using System.Collections;
using System;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class GoSheets : MonoBehaviour
{
    private string cachedURL;
    private string cachedSheet;

    /// <summary>
    /// Starts the fetch as a coroutine, so the callback runs in a later frame, never inside this
    /// call; a failed download logs its error and does not call it.
    /// </summary>
    public void GetCell(string url, int column, int row, Action<string, int, int, string> method)
    {
        StartCoroutine(GetSheet(url, column, row, method));
    }

    /// <summary>
    /// Forces the next GetCell to download again, even for the same URL.
    /// </summary>
    public void ClearCache()
    {
        cachedURL = String.Empty;
        cachedSheet = String.Empty;
    }

    public IEnumerator GetSheet(string url, int column, int row, Action<string, int, int, string> method)
    {
        // gets the URL, sends request, gets back text, stores text in cache
        // since accessing a google sheet by url doesn't change, we only need to load it once
        // if the user doesn't change urls.
        if (cachedURL != url)
        {
            var webRequest = new WWW(url);

            yield return webRequest;

            // A failed download is neither cached nor read, so the next call fetches again.
            if (!String.IsNullOrEmpty(webRequest.error))
            {
                Debug.LogError(webRequest.error);
                yield break;
            }

            cachedURL = url;
            cachedSheet = webRequest.text;
        }
        else
        {
            // Yields even on a cache hit so both paths call back asynchronously.
            yield return null;
        }

        string[] lines = cachedSheet.Split('\n');
        int startIndex = 0;
        int index = 0;
        int lastStart = 0;

        // -1 because programmers like to start counting at 0
        row = row - 1;

        // reads through the row, takes a step, then reads on until it gets to the
        // desired start point
        // index is end of current column (separated by \t)
        // lastStart is beginning of current column
        // startIndex is the total number of SUCCESSFUL steps.
        while (startIndex < column)
        {
            lastStart = index + 1;
            index = lines[row].IndexOf("\t", lastStart);
            if (index == -1)
            {
                // The last cell runs to the end of the line.
                index = lines[row].Length;
            }
            startIndex++;
        }

        // the first column starts at the very beginning of the row
        if (column == 1)
        {
            // Same cell as the general case, since lastStart is 1 after the first step.
            method.Invoke(url, column, row + 1, lines[row].Substring(lastStart - 1, index + 1 - lastStart));
        }

        else
        {
            method.Invoke(url, column, row + 1, lines[row].Substring(lastStart, index - lastStart));
        }
    }
}
