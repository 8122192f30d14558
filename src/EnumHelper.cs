/*
 * Returns all values of enum type T as a T array; a non-enum T throws.
 */
using System;

public class EnumHelper
{
	public static T[] ToValuesArray<T>()
	{
		return (T[]) Enum.GetValues(typeof(T));
	}
}
