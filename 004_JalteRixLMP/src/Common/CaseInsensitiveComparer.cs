/*
 * Orders strings by ordinal comparison that ignores case, for any place that needs an
 * IComparer<string>.
 */
using System;
using System.Collections.Generic;

namespace JalteRix.LMP.Common
{
	public class CaseInsensitiveComparer : IComparer<string>
	{
		public int Compare(string x, string y)
		{
			return string.Compare(x, y, StringComparison.OrdinalIgnoreCase);
		}
	}
}
