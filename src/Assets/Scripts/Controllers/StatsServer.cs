/*
 * Sends diagnostic strings to the stats endpoint in alpha mode. UploadStats only queues a message,
 * and the StatsCO coroutine started in Start sends the queue head, removing it only after a
 * successful request. UploadStatsInstant sends one message directly, without retry, and does
 * nothing unless the caller starts it as a coroutine. Both paths drop the message when alpha mode
 * is off or DontSendTestInfo is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine;

public class StatsServer : MonoBehaviour
{
    private void Awake()
    {
        Globals.StatsServer = this;
    }

    private void Start()
    {
        if (Consts.ENV_ALPHA)
        {
            StartCoroutine(StatsCO());
        }
    }

    /// <summary>
    /// The wait objects are reused on every loop instead of being created for each wait.
    /// </summary>
    WaitForSecondsRealtime WFSRT1 = new WaitForSecondsRealtime(1f);
    WaitForSecondsRealtime WFSRT30 = new WaitForSecondsRealtime(30f);
    Queue<String> statQueue = new Queue<String>();
    IEnumerator StatsCO()
    {
        int numSentSinceWait = 0;

        while (true)
        {
            if (statQueue.Count == 0)
            {
                yield return WFSRT1;
                numSentSinceWait = 0;
                continue;
            }

            String sndStr = statQueue.Peek();

            int cnt = 0;
            bool sent = false;
            // Up to five attempts one second apart. After five failures it waits 30 seconds, and
            // the message, still at the head, is tried again.
            while (cnt < 5)
            {
                using (UnityWebRequest send = UnityWebRequest.Put("http://stats.example/alpha/send.php", sndStr))
                {
                    send.timeout = 30;
                    yield return send.SendWebRequest();
                    if (send.isNetworkError || send.isHttpError)
                    {
                        cnt++;
                        yield return WFSRT1;
                    }
                    else
                    {
                        sent = true;
                        statQueue.Dequeue();
                        break;
                    }
                }
            }
            if (!sent)
            {
                yield return WFSRT30;
            }

            // Counts messages since the queue was last empty; the sixth and each later message is
            // followed by a one-second pause.
            numSentSinceWait++;
            
            // Every 5 can be spaced out a bit for reducing
            if (numSentSinceWait > 5)
            {
                yield return WFSRT1;
            }
        }
    }

    public void UploadStats(String msg)
    {
        if (!(Consts.ENV_ALPHA && !Globals.DataStoreGeneral.Settings.DontSendTestInfo))
        {
            return;
        }

        statQueue.Enqueue(msg);
    }

    public IEnumerator UploadStatsInstant(string msg)
	{
		if (Consts.ENV_ALPHA && !Globals.DataStoreGeneral.Settings.DontSendTestInfo)
        {
			using (UnityWebRequest send = UnityWebRequest.Put("http://stats.example/alpha/send.php", msg))
			{
				send.timeout = 30;
				yield return send.SendWebRequest();
			}
		}
	}
}
