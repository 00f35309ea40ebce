/*
 * Checks Options against a known Options.ini written into Application.StartupPath before each
 * test. The file holds two Repo lines plus a schema, a URL and a debug flag. Dispose restores the
 * file's earlier text or deletes it, and deletes the Options.ini_OLD backup unless one existed
 * before.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using CodeMgr;
using Xunit;

namespace Tests
{
	/// <summary> Options always reads Options.ini in Application.StartupPath: these tests write
	/// theirs there and put back what was there before. </summary>
	public class OptionsTests : IDisposable
	{
		private string file = Path.Combine(Application.StartupPath, "Options.ini");
		private string saved;
		private bool backupExisted;

		public OptionsTests()
		{
			if(File.Exists(file))
				saved = File.ReadAllText(file);
			backupExisted = File.Exists(file + "_OLD");
			// Each line is "Key: value"; reading is expected to return the text after the key and
			// colon.
			File.WriteAllText(file, "Repo: first.xml\nRepo: second.xml\nSchema: Repository.xsd\nUrl: http://localhost/CodeMgr/\nDebug: true\n");
		}

		public void Dispose()
		{
			if(saved != null)
				File.WriteAllText(file, saved);
			else
				File.Delete(file);
			if(!backupExisted)
				File.Delete(file + "_OLD");
		}

		[Fact]
		public void ReadsEverySetting()
		{
			Options options = new Options();

			// getRepoFiles returns null but fills RepoFileNames in file order; ArrLength counts
			// those names.
			Assert.Null(options.getRepoFiles("Repo"));
			Assert.Equal(new ArrayList { "first.xml", "second.xml" }, options.RepoFileNames);
			Assert.Equal(2, options.ArrLength);
			Assert.Equal("Repository.xsd", options.getRepoSchema("Schema"));
			Assert.Equal("http://localhost/CodeMgr/", options.getDownloadUrl("Url"));
			Assert.Equal("true", options.getDebugMode("Debug"));
			// A key absent from the file gives null.
			Assert.Null(options.getDebugMode("Missing"));
		}

		[Fact]
		public void MissingOptionsFileSetsMessageAndGivesNull()
		{
			// With the file gone, a read is expected to set Message and return null.
			File.Delete(file);
			Options options = new Options();

			Assert.Null(CodeMgrTests.CloseMessageBoxes(() => options.getRepoSchema("Schema")));
			Assert.Equal("File Options.ini does not exist.", options.Message);
		}

		[Fact]
		public void AddEntryAppendsAndRemEntryRemovesTheLine()
		{
			Options options = new Options();

			options.addEntry("Repo: third.xml");
			// Index 5 is the sixth line, just after the five written lines, so the entry is
			// appended at the end.
			Assert.Equal("Repo: third.xml", File.ReadAllLines(file)[5]);

			options.remEntry("Repo: third.xml");
			Assert.Equal(new[] { "Repo: first.xml", "Repo: second.xml", "Schema: Repository.xsd", "Url: http://localhost/CodeMgr/", "Debug: true" }, File.ReadAllLines(file));
			// remEntry leaves the previous text in the _OLD file, which still holds the removed
			// line.
			Assert.Contains("Repo: third.xml", File.ReadAllLines(file + "_OLD"));
		}
	}
}
