/*
 * Formats colors as "#AARRGGBB" hex and parses color strings.
 */
using System.Windows.Media;

namespace Velnetro.Components.Common
{
	public static class ColorHelper
	{
		public static string ToString(Color color)
		{
			// Opaque red formats as "#FFFF0000".
			return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", color.A, color.R, color.G, color.B);
		}

		public static bool TryToColor(string str, out Color color)
		{
			try
			{
				if (!string.IsNullOrWhiteSpace(str))
				{
					color = (Color)ColorConverter.ConvertFromString(str);
					return true;
				}
			}
			catch { }
			// Null, blank or unparsable input yields Transparent and false.
			color = Colors.Transparent;
			return false;
		}
    }
}
