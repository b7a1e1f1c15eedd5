using System;

namespace BradaVan.Common.Audio.Utils
{
	public static class ArrayExtensions
	{
		/// <summary>
		/// A copy of count elements starting at offset.
		/// </summary>
		public static T[] GetSubset<T>(this T[] array, int offset, int count)
		{
			var subset = new T[count];
			Array.Copy(array, offset, subset, 0, count);
			return subset;
		}
	}
}
