using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;

namespace CodeMgr
{
	/// <summary> Options.cs
	/// 
	/// Allows us to store important data that is necessary for various purposes.
	/// 
	/// </summary>

	public class Options
	{
		// keep in memory all repo file names
		private ArrayList repoFileNames;
		/// <summary>
		/// The options file is always looked up in the application's startup directory, never in a
		/// caller-supplied path.
		/// </summary>
		private const string FILE_NAME = "Options.ini";
		private int arrLength = 0;
		private string message = null;
		

		/// <summary> Constructor </summary>
		public Options()
		{
			repoFileNames = new ArrayList();
		}
		
		
		/// <summary> ArrayList accessors </summary>
		public ArrayList RepoFileNames
		{
			get { return repoFileNames; }
			set { repoFileNames = value; }
		}
		
		
		/// <summary> primitive array size accessors </summary>
		public int ArrLength
		{
			get { return arrLength; }
			set { arrLength = value; }
		}

		/// <summary> status message accessors </summary>
		public string Message
		{
			get { return message; }
			set { message = value; }
		}
		
		
		/// <summary> Reads repository file names from options file </summary>
		/// <param name="marker"> a string that denotes where value begins </param>
		/// <returns> status message </returns>
			
		public string getRepoFiles(String marker)
		{
			// retrieve .net's executable directory, store TNodes options file
			Directory.SetCurrentDirectory(System.Windows.Forms.Application.StartupPath);
			// SetCurrentDirectory changes the working directory for the whole process. Other
			// methods open the bare FILE_NAME, which resolves only because of this call.
			string fileName = Directory.GetCurrentDirectory() + "\\" + FILE_NAME;
			
			try
			{
				if(!File.Exists(fileName))
				{                    // if options file does not exist
					message = "File Options.ini does not exist.";    // report problem
					System.Windows.Forms.MessageBox.Show(message);
					return null;
				}
				StreamReader repoReader = File.OpenText(fileName);   // open options file for reading
				string line;
				int i = 0;
				
				while((line = repoReader.ReadLine()) != null)           // read until end of options file
				{
					// Only lines that begin with the marker count. The match is case-sensitive and
					// leading spaces stop it.
					if(line.StartsWith(marker))                  // if this is Repo = repo file line
					{
						// The value is everything after the first colon. For "Repo: C:\a.xml" the
						// first colon is at index 4, giving " C:\a.xml", which Trim turns into
						// "C:\a.xml". The drive colon survives. A line with no colon gives IndexOf
						// -1, so the whole line is kept.
						line = line.Substring((line.IndexOf(":") + 1));  // read Repo = <filepath> return filepath
						// The list is never cleared here, so calling this twice adds every path a
						// second time.
						repoFileNames.Add(line.Trim());
						i++;
						// arrLength counts only the lines added during this call, not the total
						// size of repoFileNames.
						arrLength = i;
					}
				}
				repoReader.Close();
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.ToString());
			}
			
			// Returns the message field. It stays null after a successful read unless an earlier
			// call on this instance set it.
			return message;
		}
		
		
		/// <summary> Reads repository schema from options file </summary>
		/// <returns> option file repo schema or null if not found</returns>
		public string getRepoSchema(String marker)
		{
			// retrieve .net's executable directory, store TNodes options file
			Directory.SetCurrentDirectory(System.Windows.Forms.Application.StartupPath);
			string fileName = Directory.GetCurrentDirectory() + "\\" + FILE_NAME;
			string schema = null;
			
			try 
			{
				if(!File.Exists(fileName))
				{                    // if options file does not exist
					message = "File Options.ini does not exist.";    // report problem
					System.Windows.Forms.MessageBox.Show(message);
					return null;
				}
				// Opens the relative name. This resolves to the startup directory only because the
				// current directory was set above.
				StreamReader repoReader = File.OpenText(FILE_NAME);  // open options file for reading
				string line;
				
				while((line = repoReader.ReadLine()) != null)            // read until end of options file
				{
					if(line.StartsWith(marker))                  // if this is Repo = repo file line
					{
						line = line.Substring((line.IndexOf(":") + 1));  // read Repo = <filepath> return filepath
						schema = line.Trim();                     // path set
						// The first matching line wins and later duplicates are ignored.
						break;
					}
				}
				repoReader.Close();
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.ToString());
			}
			
			
			return schema;
		}


		/// <summary> Add entry with line information </summary>
		/// <param name="entry"> line entry </param>
		public void addEntry(string entry)
		{
			// retrieve .net's executable directory, store TNodes options file
			Directory.SetCurrentDirectory(System.Windows.Forms.Application.StartupPath);
			string fileName = Directory.GetCurrentDirectory() + "\\" + FILE_NAME;

			try
			{
				if(!File.Exists(fileName))
				{                      // if options file does not exist
					message = "File Options.ini does not exist.";    // report problem
					MessageBox.Show(message);
					return;
				}
				// Opens in append mode and adds the entry at the end without checking for an
				// existing identical line.
				StreamWriter repoWriter = new StreamWriter(FILE_NAME, true); // open options file for appending
				repoWriter.WriteLine(entry);                     // save to options file

				repoWriter.Close();                              // close
			}
			catch(Exception e)
			{
				MessageBox.Show(e.ToString());
			}
		}

		/// <summary> Removes matching entry in options file </summary>
		/// <param name="argEntry"> line entry </param>
		public void remEntry(String argEntry)
		{
			// retrieve .net's executable directory, store TNodes options file
			Directory.SetCurrentDirectory(System.Windows.Forms.Application.StartupPath);
			string fileName = Directory.GetCurrentDirectory() + "\\" + FILE_NAME;

			string line = null;
			
			try
			{
				if(!File.Exists(fileName))
				{                      // if options file does not exist
					message = "File Options.ini does not exist.";    // report problem
					System.Windows.Forms.MessageBox.Show(message);
					return;
				}

				// The backup "Options.ini_OLD" is overwritten on every call, so it holds only the
				// state before the latest removal.
				File.Copy(FILE_NAME, (FILE_NAME + "_OLD"), true);   // create backup copy of current options file

				StreamReader repoReader = new StreamReader(FILE_NAME); // open options file for reading
								
				// A line is kept only when IndexOf returns -1. A line that contains the entry
				// anywhere is dropped.
				ArrayList lines = new ArrayList();                     // store lines from options file
				while((line = repoReader.ReadLine()) != null)   // read options file
					if(line.IndexOf(argEntry) < 0)                         // all lines except the ones we want to remove
						lines.Add(line);                                   // store line to save back to options file
				repoReader.Close();

				// Passing false truncates the file, so the kept lines fully replace its contents.
				StreamWriter repoWriter = new StreamWriter(FILE_NAME, false);  // open options file for rewrite
				for(int i = 0; i < lines.Count; i++)
					repoWriter.WriteLine(lines[i]);  // save lines we want to options file

				repoWriter.Close();    // close options file
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.ToString());
			}
		}

		/// <summary> Gets url to download node from repository </summary>
		/// <param name="marker"> entry marker </param>
		public string getDownloadUrl(String marker)
		{
			// retrieve .net's executable directory, store TNodes options file
			Directory.SetCurrentDirectory(System.Windows.Forms.Application.StartupPath);
			string fileName = Directory.GetCurrentDirectory() + "\\" + FILE_NAME;
			string url = null;
			
			try
			{
				if(!File.Exists(fileName))
				{                    // if options file does not exist
					message = "File Options.ini does not exist.";    // report problem
					System.Windows.Forms.MessageBox.Show(message);
					return null;
				}
				// Reads the same way as getRepoSchema. The first line starting with the marker
				// supplies the value after its first colon.
				StreamReader reader = File.OpenText(FILE_NAME);      // open options file for reading
				string line;
				
				while((line = reader.ReadLine()) != null)            // read until end of options file
				{
					if(line.StartsWith(marker))                  // if this is repository url marker
					{
						line = line.Substring((line.IndexOf(":") + 1));  // read line and return repository url
						url = line.Trim();                   // url set
						break;
					}
				}
				reader.Close();
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.ToString());
			}

			return url;
		}
		
		/// <summary> Gets debug mode entry </summary>
		/// <param name="marker"> entry marker </param>
		public string getDebugMode(String marker)
		{
			// retrieve .net's executable directory, store TNodes options file
			Directory.SetCurrentDirectory(System.Windows.Forms.Application.StartupPath);
			string fileName = Directory.GetCurrentDirectory() + "\\" + FILE_NAME;
			string mode = null;
			
			try
			{
				if(!File.Exists(fileName))
				{                    // if options file does not exist
					message = "File Options.ini does not exist.";    // report problem
					System.Windows.Forms.MessageBox.Show(message);
					return null;
				}
				// The mode is returned as raw text. The caller decides how to interpret it, and
				// null means the file or the marker is missing.
				StreamReader reader = File.OpenText(FILE_NAME);      // open options file for reading
				string line;
				
				while((line = reader.ReadLine()) != null)            // read until end of options file
				{
					if(line.StartsWith(marker))                  // if this is debug mode marker
					{
						line = line.Substring((line.IndexOf(":") + 1));  // read line and return debug mode
						mode = line.Trim();                  // mode set
						break;
					}
				}
				reader.Close();
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.ToString());
			}

			return mode;
		}
	}
}
