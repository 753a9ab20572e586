/*
 * Array helpers for random picks, membership and listing children.
 */
using UnityEngine;

public static class ArrayExtensions
{
	public static T RandomItem<T>(this T[] array)
	{
		// The integer Random.Range excludes array.Length, so every index can come up. An empty
		// array makes the index invalid.
		return array[ Random.Range( 0, array.Length ) ];
	}
	public static T[] RandomArray<T>(this T[] array, int count)
	{
		T[] results = new T[count];
		for(int i = 0; i < count; i++)
		{
			// Only when count is smaller than the array are picks kept distinct by redrawing until
			// the picks so far don't hold it. Otherwise repeats are allowed.
			if(count < array.Length)
			{
				T obj = array.RandomItem();
				while(System.Array.IndexOf(results, obj, 0, i) >= 0)
					obj = array.RandomItem();
				results[i] = obj;
			}
			else
				results[i] = array.RandomItem();
		}
		return results;
	}
	public static T[] RandomArray<T>(this T[] array, int count, bool canRepeat)
	{
		T[] results = new T[count];
		for(int i = 0; i < count; i++)
		{
			if(count < array.Length)
			{
				T obj = array.RandomItem();
				// canRepeat true skips the distinctness redraw even when count is below the array
				// length.
				if(!canRepeat) 
					while(System.Array.IndexOf(results, obj, 0, i) >= 0)
						obj = array.RandomItem();
				results[i] = obj;
			}
			else
				results[i] = array.RandomItem();
		}
		return results;
	}
	public static bool Contains<T>(this T[] array, T obj)
	{
		for(int i = 0; i < array.Length; i++)
		{
			// Null entries, including unfilled slots of a new reference array, never count as a
			// match.
			if (array[i] != null && array[i].Equals(obj))
				return true;
		}
		return false;
	}
	public static Transform[] Childs(this Transform transform)
	{
		Transform[] childs = new Transform[ transform.childCount ];
		for(int i = 0; i < transform.childCount; i++)
		{
			childs[i] = transform.GetChild(i);
		}
		return childs;
	}
}
