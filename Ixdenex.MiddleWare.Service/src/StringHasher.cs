using System.Runtime.CompilerServices;

internal sealed class StringHasher
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static uint ComputeStringHash(string s)
	{
		uint num = 0u;
		// Null hashes to 0. Other input starts from the FNV-1a offset basis, and overflow wraps
		// modulo 2^32.
		if (s != null)
		{
			num = 2166136261u;
			for (int i = 0; i < StringHasher.GetLength(s); i++)
			{
				num = (StringHasher.CharAt(s, i) ^ num) * 16777619u;
			}
		}
		return num;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static char CharAt(object a, int b)
	{
		return ((string)a)[b];
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static int GetLength(object a)
	{
		return ((string)a).Length;
	}
}
