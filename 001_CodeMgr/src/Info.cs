using System;

namespace CodeMgr
{
	/// <summary> Info.cs
	/// includes all valuable information that a node may need
	/// 
	/// </summary>
	
	public class Info
	{
		// member variables
		private string title;
		private string version;
		private string author;
		private string timeStamp;
		private string description;
		
		
		/// <summary> Constructor </summary>
		public Info(string titleArg, string verArg, string authArg, string timeArg, string descArg)
		{
			title = titleArg;
			version = verArg;
			author = authArg;
			timeStamp = timeArg;
			description = descArg;
		}
		
		
		/// <summary> Default constructor </summary>
		public Info()
		{
			// Empty strings rather than null let Equals and the Contains search call string
			// methods without null checks.
			title = "";
			version = "";
			author = "";
			timeStamp = "";
			description = "";
		}
		
		
		public void setTitle(string argTitle)
		{
			title = argTitle;
		}
		
		
		public string getTitle()
		{
			return title;
		}
		
		
		public void setVersion(string argVersion)
		{
			version = argVersion;
		}
		
		
		public string getVersion()
		{
			return version;
		}
		
		
		public void setAuthor(string argAuthor)
		{
			author = argAuthor;
		}
		
		
		public string getAuthor()
		{
			return author;
		}
		
		
		public void setTimeStamp(string argTime)
		{
			timeStamp = argTime;
		}
		
		
		public string getTimeStamp()
		{
			return timeStamp;
		}

		
		public void setDescription(string argDescription)
		{
			description = argDescription;
		}
		
		
		public string getDescription()
		{
			return description;
		}
		
		
		/// <summary> determines contents equality based on member variables </summary>
		/// <param name="argInfo"> Info object to compare to </param>
		public bool Equals(Info argInfo)
		{
			bool retVal = false;
			
			// Version is not compared, so two Infos that differ only in version are equal. A null
			// field on this side throws NullReferenceException.
			if(getAuthor().Equals(argInfo.getAuthor()) &&
				getTitle().Equals(argInfo.getTitle()) && 
				getDescription().Equals(argInfo.getDescription()) && 
				getTimeStamp().Equals(argInfo.getTimeStamp()))
			{
				retVal = true;
			}
			
			return retVal;
		}
		
		
		/// <summary> used to save Info to xml </summary>
		/// <returns>string of xml non_serialized data</returns>
		public string ToXML()
		{
			System.Text.StringBuilder strBuilder = new System.Text.StringBuilder("");
			strBuilder.Append("	<INFO>\r\n");
			// Field values are escaped, so an ampersand or angle bracket in them stays text.
			strBuilder.Append("		<TITLE>");strBuilder.Append(System.Security.SecurityElement.Escape(title));strBuilder.Append("</TITLE>\r\n");
			strBuilder.Append("		<VERSION>");strBuilder.Append(System.Security.SecurityElement.Escape(version));strBuilder.Append("</VERSION>\r\n");
			strBuilder.Append("		<AUTHOR>");strBuilder.Append(System.Security.SecurityElement.Escape(author));strBuilder.Append("</AUTHOR>\r\n");
			strBuilder.Append("		<TIMESTAMP>");strBuilder.Append(System.Security.SecurityElement.Escape(timeStamp));strBuilder.Append("</TIMESTAMP>\r\n");
			strBuilder.Append("		<DESCRIPTION>");strBuilder.Append(System.Security.SecurityElement.Escape(description));strBuilder.Append("</DESCRIPTION>\r\n");
			strBuilder.Append("	</INFO>\r\n");
			
			return strBuilder.ToString();
		}
	}
}
