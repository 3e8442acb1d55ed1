/*
 * Provides lazily created global instances. Singleton finds and caches the first scene object of
 * type T on first access, returning null and searching again on the next access when none exists;
 * SingletonNoMono creates its instance with new T().
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Component
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = (T)FindObjectOfType(typeof(T));
			}

			return _instance;
		}
	}
}

public class SingletonNoMono<T> where T : new()
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new T();
			}

			return _instance;
		}
	}
}
