using UnityEngine;

/// <summary>
/// Instance is the live one: set by the subclass, else found in the scene, else made on a new
/// GameObject that survives scene loads.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<T> ();
				if (instance == null)
				{
					GameObject go = new GameObject (typeof(T).Name);
					DontDestroyOnLoad (go);
					instance = go.AddComponent<T> ();
				}
			}
			return instance;
		}
		protected set
		{
			instance = value;
		}
	}
}
