/*
 * Computes the 32-bit FNV-1a hash. Starting from 2166136261, each char is XORed in and then
 * multiplied by 16777619 with unchecked uint wraparound; null yields 0.
 */
using System.Runtime.CompilerServices;

internal sealed class StringHasher
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static uint ComputeStringHash(string s)
	{
		uint hash = 0u;
		if (s != null)
		{
			hash = 2166136261u;
			for (int i = 0; i < StringHasher.GetLength(s); i++)
			{
				hash = (StringHasher.CharAt(s, i) ^ hash) * 16777619u;
			}
		}
		return hash;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static char CharAt(object text, int index)
	{
		return ((string)text)[index];
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static int GetLength(object text)
	{
		return ((string)text).Length;
	}
}
