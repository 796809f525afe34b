/*
 * Passes text through unchanged, or HTML-encodes it when isHtml is set.
 */
namespace ParsecParser
{
	public static class StringHelper
	{
		public static string Escape(this string s, bool isHtml)
		{
			if (!isHtml)
			{
				return s;
			}

			return System.Net.WebUtility.HtmlEncode(s);
		}
	}
}
