/*
 * Doubles underscores so WPF menu text shows them literally instead of marking an access key.
 */
using System.Text;

namespace Velnetro.Components.Common
{
	public static class MenuHelper
	{
		/// <summary>
		/// ex) Hoge_Fuga => Hoge__Fuga (escape)
		/// </summary>
		public static string EscapeAccelerateChar(string str)
		{
			if (TryEscapeAccelerateChar(str, out StringBuilder sb))
				return sb.ToString();
			return str;
		}

		/// <summary>
		/// ex) Hoge_Fuga => Hoge__Fuga (escape)
		/// </summary>
		public static bool TryEscapeAccelerateChar(string str, out StringBuilder sb)
		{
			if (string.IsNullOrWhiteSpace(str))
			{
				sb = null;
				return false;
			}
			else if (str.IndexOf('_') < 0)
			{
				sb = null;
				return false;
			}

			sb = new StringBuilder(str);
			// Walking backwards means each insertion shifts only later characters, so index i
			// still matches str; "a_b_c" becomes "a__b__c".
			for (var i = sb.Length - 1; i >= 0; i--)
				if (str[i] == '_')
					sb.Insert(i, '_');
			return true;
		}

	}
}
