/*
 * Vector3 helpers. The one-argument forms keep the named components of a vector and zero the rest.
 * The two-argument forms keep vec's named components and take the others from replacement.
 * RandomVector returns each component in [0, 1].
 */
using UnityEngine;

public static class VectorExtensions  {
	// get
	public static Vector3 X(this Vector3 vec)
	{
		return new Vector3(vec.x, 0, 0);
	}
	public static Vector3 Y(this Vector3 vec)
	{
		return new Vector3(0, vec.y, 0);
	}
	public static Vector3 Z(this Vector3 vec)
	{
		return new Vector3(0, 0, vec.z);
	}
	public static Vector3 XY(this Vector3 vec)
	{
		return new Vector3(vec.x, vec.y, 0);
	}
	public static Vector3 XZ(this Vector3 vec)
	{
		return new Vector3(vec.x, 0, vec.z);
	}
	public static Vector3 YZ(this Vector3 vec)
	{
		return new Vector3(0, vec.y, vec.z);
	}
	// set
	public static Vector3 X(this Vector3 vec, Vector3 replacement)
	{
		// Example: (1,2,3).X((4,5,6)) gives (1,5,6).
		return new Vector3(vec.x, replacement.y, replacement.z);
	}
	public static Vector3 Y(this Vector3 vec, Vector3 replacement)
	{
		return new Vector3(replacement.x, vec.y, replacement.z);
	}
	public static Vector3 Z(this Vector3 vec, Vector3 replacement)
	{
		return new Vector3(replacement.x, replacement.y, vec.z);
	}
	public static Vector3 XY(this Vector3 vec, Vector3 replacement)
	{
		return new Vector3(vec.x, vec.y, replacement.z);
	}
	public static Vector3 XZ(this Vector3 vec, Vector3 replacement)
	{
		// Example: (1,2,3).XZ((4,5,6)) gives (1,5,3).
		return new Vector3(vec.x, replacement.y, vec.z);
	}
	public static Vector3 YZ(this Vector3 vec, Vector3 replacement)
	{
		return new Vector3(replacement.x, vec.y, vec.z);
	}
	public static Vector3 XYZ(this Vector3 vec)
	{
		// Returns a new vector with the same three components.
		return new Vector3(vec.x, vec.y, vec.z);
	}
	public static Vector3 RandomVector()
	{
		Vector3 random = new Vector3(Random.value, Random.value, Random.value);
		return(random);
	}

}
