// Stand-in for UnityEngine.Networking's UnityWebRequest (engine not available here): there is no network, so every request ends with a network error.
using System;

namespace UnityEngine.Networking
{
	public class UnityWebRequest : IDisposable
	{
		// Host side: each request the game sent ("url body"), none of which reaches a network here.
		public static readonly System.Collections.Generic.List<string> Sent = new System.Collections.Generic.List<string>();

		readonly string request;

		UnityWebRequest(string request) { this.request = request; }

		public int timeout { get; set; }
		public bool isNetworkError { get; private set; }
		public bool isHttpError { get { return false; } }

		public static UnityWebRequest Put(string uri, string bodyData) { return new UnityWebRequest(uri + " " + bodyData); }

		public AsyncOperation SendWebRequest()
		{
			Sent.Add(request);
			isNetworkError = true;
			return new AsyncOperation();
		}

		public void Dispose() { }
	}
}
