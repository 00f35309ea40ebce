using System;

namespace CodeMgr
{
	/// <summary> TextCode.cs
	/// Encapsulates simple xml text code
	/// </summary>
	

	public class TextCode
	{
		private string code;
		
		
		public TextCode()
		{
			code = "";
		}
		
		
		public TextCode(string argCode)
		{
			code = argCode;
		}
		
		
		public string getCode()
		{
			return code;
		}
		
		
		public void setCode(string codeArg)
		{
			code = codeArg;
		}
		
		
		/// <summary> strings are replaced with non XML specific code
		/// e.g. &lt; is replaced by &amp;lt; </summary>
		/// <param name="argStr"> string to replace </param>
		/// <returns> new string object()
		/// </returns>

		public string ReplaceSpecial(string argStr)
		{
			// The ampersand is replaced first, so the entities added for the angle brackets are
			// not encoded again: "a & b<c" becomes "a &amp; b&lt;c".
			string corrected = argStr.Replace("&", "&amp;");
			corrected = corrected.Replace("<", "&lt;");
			corrected = corrected.Replace(">", "&gt;");
			return corrected;
		}
		
		
		/// <summary> strings are replaced with XML specific code
		/// e.g. &amp;lt; is replaced by &lt;
		/// </summary>
		/// <param name="argStr"> string to replace </param>
		/// <returns> new string object()
		/// </returns>

		public string ReverseSpecial(string argStr)
		{
			string corrected = argStr.Replace("&lt;", "<");
			corrected = corrected.Replace("&gt;", ">");
			// The ampersand is restored last, so an escaped "&amp;lt;" gives back the text "&lt;".
			corrected = corrected.Replace("&amp;", "&");
			return corrected;
		}
		
		
		/// <summary> used to save node snippet to xml </summary>
		/// <returns>string of xml non_serialized data</returns>

		public string ToXML()
		{
			System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
			// The code is inserted verbatim between the tags. Any escaping must already have been
			// applied by the caller.
			strBuilder.Append("	<SCODE>\r\n		" + code + "\r\n	</SCODE>\r\n");
			return strBuilder.ToString();
		}
	}
}
