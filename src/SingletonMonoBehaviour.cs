/*
 * Instance lazily finds the scene object of type T, caches it and logs an error when none exists.
 * CheckInstance destroys any other object of the type.
 */
using UnityEngine;

public abstract class SingletonMonoBehaviour<T> : MonoBehaviour
                where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if(instance == null)
			{
				instance = ((T)FindObjectOfType(typeof(T)));
				if(instance == null)
				{
					Debug.LogError(typeof(T) + "is nothing");
				}
			}

			return instance;
		}
	}

	protected void Awake()
	{
		CheckInstance ();
	}


	protected bool CheckInstance()
	{
		if(this == Instance){
			return true;
		}
		Destroy(gameObject);
		return false;
	}
}
