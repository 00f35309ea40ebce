/*
 * Checks the snippet repository against a real XML file. Each test gets its own temporary
 * directory, creates a repository, adds snippets through Add and reads them back through fresh
 * TNode instances, so results come from the file and not from memory. Tests run one at a time
 * across the assembly because CloseMessageBoxes closes every open form in the process and the
 * options tests rewrite one shared Options.ini.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using CodeMgr;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public class CodeMgrTests : IDisposable
	{
		private string dir;
		private string repo;
		private string schema;

		public CodeMgrTests()
		{
			// xUnit makes a new instance per test, and the GUID in "N" form gives each one a
			// separate directory.
			dir = Path.Combine(Path.GetTempPath(), "codemgr-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			repo = Path.Combine(dir, "Repository.xml");
			// The schema comes from the test output directory and is shared by every test rather
			// than copied.
			schema = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Repository.xsd");
		}

		public void Dispose()
		{
			// Deleting recursively removes the repository along with anything else a test wrote.
			Directory.Delete(dir, true);
		}

		/// <summary> Runs a call whose error path shows a MessageBox, closing the box. </summary>
		internal static T CloseMessageBoxes<T>(Func<T> call)
		{
			// The Windows Forms timer ticks only while the thread pumps messages, such as during a
			// modal loop inside call, and every 200 ms it closes each open form.
			using(System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
			{
				timer.Interval = 200;
				timer.Tick += delegate
				{
					// The forms are copied first because closing one removes it from OpenForms,
					// which would change the collection during enumeration.
					foreach(Form form in new ArrayList(Application.OpenForms))
						form.Close();
				};
				timer.Start();
				// Returning inside using disposes the timer once call returns or throws, so it
				// stops ticking.
				return call();
			}
		}

		private TNode Add(string title, int parentID, string code)
		{
			TNode node = new TNode();
			// The timestamp ends in the title's length, so "child" ends in 5 and "beta" in 4; the
			// load and filter tests rely on this.
			node.setInfo(new Info(title, "1.0", "author of " + title, "2026-12-" + title.Length, "about " + title));
			node.setCode(new TextCode(code));
			node.getTreeInfo().setParentID(parentID);
			// A failed save stops the test here instead of at a later, less clear assertion.
			Assert.True(node.SaveNew(repo, schema) > 0);
			return node;
		}

		private TNode Load(int id)
		{
			TNode node = new TNode();
			node.Load(id, repo, schema);
			return node;
		}

		private ArrayList Ids(ArrayList nodes)
		{
			ArrayList ids = new ArrayList();
			foreach(TNode node in nodes)
				ids.Add(node.getNodeID());
			return ids;
		}

		[Fact]
		public void CreateNewRepo_WritesAnEmptyRepository()
		{
			new TNode().createNewRepo(repo, schema);

			Assert.True(File.Exists(repo));
			Assert.Empty(new TNode().LoadNodes(repo, schema));
		}

		[Fact]
		public void SaveNew_GivesHighestIdPlusOneAndFlagsTheParent()
		{
			new TNode().createNewRepo(repo, schema);
			TNode first = Add("first", 0, "a");
			TNode second = Add("second", 0, "b");
			Assert.Equal(1, first.getNodeID());
			Assert.Equal(2, second.getNodeID());
			Assert.False(Load(1).getTreeInfo().getHasChildren());

			// After node 1 is removed, one node is left, but the next id is 3: highest id plus
			// one, not count plus one.
			Load(1).Remove(repo, schema);
			TNode child = Add("child", 2, "c");

			Assert.Equal(3, child.getNodeID());
			// Saving a child is expected to set the HasChildren flag of the node it names.
			Assert.True(Load(2).getTreeInfo().getHasChildren());
			Assert.Equal(2, Load(3).getTreeInfo().getParentID());
		}

		[Fact]
		public void LoadNodesLoadAndGetMyChildren_ReadSnippetsBack()
		{
			new TNode().createNewRepo(repo, schema);
			Add("parent", 0, "int a = 1;");
			Add("child", 1, "int b = 2;");
			Add("other", 0, "int c = 3;");

			ArrayList nodes = new TNode().LoadNodes(repo, schema);
			Assert.Equal(new ArrayList { 1, 2, 3 }, Ids(nodes));

			TNode child = Load(2);
			Assert.Equal("child", child.getInfo().getTitle());
			Assert.Equal("1.0", child.getInfo().getVersion());
			Assert.Equal("author of child", child.getInfo().getAuthor());
			Assert.Equal("about child", child.getInfo().getDescription());
			Assert.Equal("2026-12-5", child.getInfo().getTimeStamp());
			Assert.Equal("int b = 2;", child.getCode().getCode());
			Assert.Equal(1, child.getTreeInfo().getParentID());

			Assert.Equal(new ArrayList { 2 }, Ids(Load(1).GetMyChildren(nodes)));
			// a node not flagged as having children gives null
			Assert.Null(Load(3).GetMyChildren(nodes));
		}

		[Fact]
		public void LoadNodes_MissingRepositoryGivesNull()
		{
			// A missing repository file takes the error path that shows a message box, and
			// LoadNodes is expected to give null.
			Assert.Null(CloseMessageBoxes(() => new TNode().LoadNodes(Path.Combine(dir, "missing.xml"), schema)));
		}

		[Fact]
		public void UpdateAndUpdateParent_EditASnippetAndFlagItsParent()
		{
			new TNode().createNewRepo(repo, schema);
			Add("parent", 0, "old");
			Add("child", 0, "old");

			TNode child = Load(2);
			child.getInfo().setTitle("edited");
			child.getCode().setCode("new");
			child.getTreeInfo().setParentID(1);
			// Both calls are expected to return 0. Re-parenting node 2 from 0 to 1 needs
			// UpdateParent so that node 1 gets its HasChildren flag.
			Assert.Equal(0, child.Update(repo, schema));
			Assert.Equal(0, child.UpdateParent(repo, schema));

			Assert.Equal("edited", Load(2).getInfo().getTitle());
			Assert.Equal("new", Load(2).getCode().getCode());
			// UpdateParent changes only the parent's flag, not its other fields.
			Assert.Equal("parent", Load(1).getInfo().getTitle());
			Assert.True(Load(1).getTreeInfo().getHasChildren());
			Assert.Equal(new ArrayList { 2 }, Ids(Load(1).GetMyChildren(new TNode().LoadNodes(repo, schema))));
		}

		[Fact]
		public void FilterNodes_MatchesAnyFieldAndAnEmptyFilterMatchesNothing()
		{
			new TNode().createNewRepo(repo, schema);
			Add("alpha", 0, "Console.Write");
			Add("beta", 0, "File.Open");
			TNode tool = new TNode();

			TNode byTitle = new TNode();
			// A part of a field is enough: "lph" matches "alpha".
			byTitle.getInfo().setTitle("lph");
			TNode byAuthor = new TNode();
			byAuthor.getInfo().setAuthor("of beta");
			TNode byDescription = new TNode();
			byDescription.getInfo().setDescription("about alpha");
			TNode byTimeStamp = new TNode();
			// Matches only "beta", whose four-letter title set the last digit to 4.
			byTimeStamp.getInfo().setTimeStamp("2026-12-4");
			TNode byCode = new TNode();
			byCode.getCode().setCode("Open");

			Assert.Equal(new ArrayList { 1 }, Ids(tool.filterNodes(repo, schema, byTitle)));
			Assert.Equal(new ArrayList { 2 }, Ids(tool.filterNodes(repo, schema, byAuthor)));
			Assert.Equal(new ArrayList { 1 }, Ids(tool.filterNodes(repo, schema, byDescription)));
			Assert.Equal(new ArrayList { 2 }, Ids(tool.filterNodes(repo, schema, byTimeStamp)));
			Assert.Equal(new ArrayList { 2 }, Ids(tool.filterNodes(repo, schema, byCode)));
			// A filter with every field empty matches nothing rather than everything.
			Assert.Empty(tool.filterNodes(repo, schema, new TNode()));
		}

		[Fact]
		public void RemoveNodes_RemovesTheSubtreeAndUnflagsTheParentOfItsLastChild()
		{
			new TNode().createNewRepo(repo, schema);
			Add("root", 0, "r");
			Add("child", 1, "c");
			Add("grandchild", 2, "g");
			Add("other", 0, "o");

			// Removing node 2 also removes grandchild 3; node 1 loses its only child, so its flag
			// is cleared, and node 4 stays.
			Assert.Equal(0, Load(2).RemoveNodes(repo, schema));

			Assert.Equal(new ArrayList { 1, 4 }, Ids(new TNode().LoadNodes(repo, schema)));
			Assert.False(Load(1).getTreeInfo().getHasChildren());
			Assert.Equal("other", Load(4).getInfo().getTitle());
		}

		[Fact]
		public void Clear_EmptiesTheRepository()
		{
			new TNode().createNewRepo(repo, schema);
			Add("one", 0, "1");

			Assert.Equal(0, new TNode().Clear(repo, schema));

			Assert.Empty(new TNode().LoadNodes(repo, schema));
		}

		[Fact]
		public void ToXmlAndSpecialCharacters()
		{
			TNode node = new TNode();
			node.setNodeID(7);
			node.setInfo(new Info("T", "2", "A", "S", "D"));
			node.setTreeInfo(new TreeInfo(3, 1, true));
			node.setCode(new TextCode("x"));

			// The layout uses CRLF line ends and one tab per level, writes the boolean as "True"
			// and indents the code two tabs inside SCODE.
			Assert.Equal("<TNODE>\r\n	<NODEID>7</NODEID>\r\n"
				+ "	<TREEINFO>\r\n		<PARENTID>3</PARENTID>\r\n		<INDEX>1</INDEX>\r\n		<HASCHILDREN>True</HASCHILDREN>\r\n	</TREEINFO>\r\n"
				+ "	<INFO>\r\n		<TITLE>T</TITLE>\r\n		<VERSION>2</VERSION>\r\n		<AUTHOR>A</AUTHOR>\r\n		<TIMESTAMP>S</TIMESTAMP>\r\n		<DESCRIPTION>D</DESCRIPTION>\r\n	</INFO>\r\n"
				+ "	<SCODE>\r\n		x\r\n	</SCODE>\r\n</TNODE>", node.ToXML());

			// Equality ignores the version but not the author.
			Assert.True(node.getInfo().Equals(new Info("T", "other version", "A", "S", "D")));
			Assert.False(node.getInfo().Equals(new Info("T", "2", "B", "S", "D")));

			Assert.Equal("if(a &lt; b &amp; c &gt; d)", node.ReplaceSpecial("if(a < b & c > d)"));
			node.setInfo(new Info("R&D <x>", "2", "A", "S", "D"));
			// ToXML escapes the title itself but writes code as stored, so code is escaped before
			// setCode; "&lt;" becomes "&amp;lt;", and ReverseSpecial brings it back to "&lt;".
			node.setCode(new TextCode(node.ReplaceSpecial("a&&b < &lt;")));
			System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
			xml.LoadXml(node.ToXML());
			Assert.Equal("R&D <x>", xml.SelectSingleNode("/TNODE/INFO/TITLE").InnerText);
			// Trim removes the line breaks and tabs around the code inside SCODE.
			Assert.Equal("a&&b < &lt;", xml.SelectSingleNode("/TNODE/SCODE").InnerText.Trim());
			Assert.Equal("a&&b < &lt;", node.getCode().ReverseSpecial(node.getCode().getCode()));
		}
	}
}
