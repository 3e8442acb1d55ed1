// Stand-in for UnityEngine.Networking's UnityWebRequest (engine not available here): there is no network, so every request ends with a network error.
using System;

namespace UnityEngine.Networking
{
	public class UnityWebRequest : IDisposable
	{
		UnityWebRequest() { }

		public int timeout { get; set; }
		public bool isNetworkError { get; private set; }
		public bool isHttpError { get { return false; } }

		public static UnityWebRequest Put(string uri, string bodyData) { return new UnityWebRequest(); }

		public AsyncOperation SendWebRequest()
		{
			isNetworkError = true;
			return new AsyncOperation();
		}

		public void Dispose() { }
	}
}
