/*
 * Gives each subclass a static Instance that finds the scene object of that type on first use and
 * caches it. OnDestroy clears the cache, so the next access searches again.
 */
using UnityEngine;

public abstract class SingletonMonobehaviour<T>: MonoBehaviour where T: class, new()
{
	private static T instance;
	
	public static T Instance
	{
		get
		{
			if( instance == null )
			{
				instance = FindObjectOfType(typeof(T)) as T;
			}
			
			return instance;
		}
	}
	
	protected SingletonMonobehaviour()
	{
		
	}
	
	void OnDestroy( )
	{
		instance = null;
	}
}
