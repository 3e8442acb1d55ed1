// Stand-in for Unity's Addressables and ResourceManagement packages (not available here): every load completes at once with a blank placeholder asset.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.AddressableAssets
{
	public static class Addressables
	{
		public static AsyncOperationHandle<TObject> LoadAssetAsync<TObject>(object key)
		{
			return new AsyncOperationHandle<TObject>(Placeholder<TObject>(key));
		}

		public static AsyncOperationHandle<IList<TObject>> LoadAssetsAsync<TObject>(object key, Action<TObject> callback)
		{
			TObject asset = Placeholder<TObject>(key);
			if (callback != null) callback(asset);
			// This gives a one-item list, whereas Addressables gives every asset under the key or
			// label.
			return new AsyncOperationHandle<IList<TObject>>(new List<TObject> { asset });
		}

		/// <summary>
		/// This does nothing here; Addressables drops the handle's reference and may unload the
		/// asset.
		/// </summary>
		public static void Release<TObject>(AsyncOperationHandle<TObject> handle) { }

		// Missing art is a blank placeholder named, as the engine names assets, after its key's file name.
		static TObject Placeholder<TObject>(object key)
		{
			object asset = typeof(TObject) == typeof(Texture2D) ? new Texture2D(1, 1) : Activator.CreateInstance(typeof(TObject), true);
			if (asset is Object o) o.name = System.IO.Path.GetFileNameWithoutExtension(key.ToString());
			return (TObject)asset;
		}
	}
}

namespace UnityEngine.ResourceManagement.AsyncOperations
{
	public struct AsyncOperationHandle<TObject> : IEnumerator
	{
		readonly bool done;

		internal AsyncOperationHandle(TObject result)
		{
			Result = result;
			done = true;
		}

		public TObject Result { get; }
		public bool IsDone { get { return done; } }

		object IEnumerator.Current { get { return null; } }
		bool IEnumerator.MoveNext() { return !IsDone; }
		void IEnumerator.Reset() { }
	}
}

namespace UnityEngine.ResourceManagement.Diagnostics
{
	public class DiagnosticEventCollector : MonoBehaviour
	{
		static DiagnosticEventCollector instance;

		public static DiagnosticEventCollector FindOrCreateGlobalInstance()
		{
			if (instance == null) instance = new GameObject("EventCollector").AddComponent<DiagnosticEventCollector>();
			return instance;
		}
	}
}
