/*
 * Returns one element of the array, picked at a random index.
 */
using UnityEngine;

public static class ArrayHelper {
	public static T RandomItem<T>(this T[] items) {
		return items[Random.Range(0, items.Length)];
	}
}
