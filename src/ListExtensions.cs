/*
 * List helpers for a random pick, removing null entries and reading the last element.
 */
using UnityEngine;
using System.Collections.Generic;


public static class ListExtensions
{
	public static T RandomItem<T>(this List<T> list)
	{
		return list[ Random.Range(0, list.Count) ];
	}
	public static int CheckEmptyItems<T>(this List<T> list)
	{
		int emptyCount = 0;
		for (int i = 0; i < list.Count; i++)
		{
			// Removes nulls in place and returns how many were removed. The i-- re-checks the
			// element that shifted into slot i, so [a, null, null, b] becomes [a, b] and returns
			// 2.
			if (list[i] == null)
			{
				list.RemoveAt(i);	
				i--;
				emptyCount ++;
			}
		}
		return emptyCount;
	}
	public static T LastItem<T>(this List<T> list)
	{
		// An empty list gives index -1, which is out of range.
		return list[list.Count-1];
	}
}
