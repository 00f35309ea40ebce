/*
 * Runs the snippet repository through one round trip and prints each call's result to the console.
 * It reads the repository name, schema, URL and debug flag from Options.ini, and creates the
 * repository only if its file is missing. It then saves a parent snippet and a child under it and
 * prints the tree. After that it filters by code text, edits and reloads the child, and removes
 * the parent together with its child.
 */
using System;
using System.Collections;
using System.IO;

namespace CodeMgr.Example
{
	/// <summary> Program.cs
	/// 
	/// Example of CodeMgr: reads Options.ini, keeps a snippet and its child in the repository,
	/// searches, edits and removes them, and prints what each step returned.
	/// 
	/// </summary>

	class Program
	{
		static void Main(string[] args)
		{
			Options options = new Options();
			options.getRepoFiles("Repo");
			// With no Repo entry there is nothing to open, so the program prints options.Message
			// and stops.
			if(options.RepoFileNames.Count == 0)
			{
				Console.WriteLine("No repository in Options.ini: " + options.Message);
				return;
			}
			// Only the first listed repository is used; any further Repo entries are ignored.
			string repo = (string) options.RepoFileNames[0];
			string schema = options.getRepoSchema("Schema");
			Console.WriteLine("Repository " + repo + ", schema " + schema + ", url " + options.getDownloadUrl("Url") + ", debug " + options.getDebugMode("Debug"));

			TNode node = new TNode();
			// An existing repository is kept, so the snippets saved below are added to whatever it
			// already holds.
			if(!File.Exists(repo))
			{
				node.createNewRepo(repo, schema);
				Console.WriteLine("createNewRepo: " + repo + " created");
			}

			TNode parent = new TNode();
			parent.setInfo(new Info("Hello world", "1.0", "Example", DateTime.Now.ToString("s"), "prints a greeting"));
			parent.setCode(new TextCode("Console.WriteLine(\"Hello, world\");"));
			Console.WriteLine("SaveNew parent: id " + parent.SaveNew(repo, schema));

			TNode child = new TNode();
			child.setInfo(new Info("Read a file", "1.0", "Example", DateTime.Now.ToString("s"), "reads a whole text file"));
			child.setCode(new TextCode("string text = File.ReadAllText(path);"));
			// The child's parent id is read from the parent after its SaveNew, so the parent has
			// to be saved first.
			child.getTreeInfo().setParentID(parent.getNodeID());
			Console.WriteLine("SaveNew child: id " + child.SaveNew(repo, schema));

			Console.WriteLine("LoadNodes and GetMyChildren:");
			ArrayList nodes = node.LoadNodes(repo, schema);
			// Only top-level nodes, with parent id 0, start a printout; Print reaches their
			// descendants, so each node is printed once under its parent.
			foreach(TNode top in nodes)
				if(top.getTreeInfo().getParentID() == 0)
					Print(top, nodes, "  ");

			TNode filter = new TNode();
			filter.getCode().setCode("ReadAllText");
			Console.WriteLine("filterNodes for code \"ReadAllText\": " + node.filterNodes(repo, schema, filter).Count + " match(es)");

			TNode edit = new TNode();
			edit.Load(child.getNodeID(), repo, schema);
			edit.getInfo().setDescription("reads a whole text file at once");
			Console.WriteLine("Update child: " + edit.Update(repo, schema) + ", UpdateParent: " + edit.UpdateParent(repo, schema));
			// Reloading from the file shows the stored description rather than the one edited in
			// memory.
			edit.Load(child.getNodeID(), repo, schema);
			Console.WriteLine("Load child: " + edit.getInfo().getTitle() + " - " + edit.getInfo().getDescription());

			edit.Load(parent.getNodeID(), repo, schema);
			// The string is built left to right, so RemoveNodes runs before the count of remaining
			// nodes is read.
			Console.WriteLine("RemoveNodes parent with its child: " + edit.RemoveNodes(repo, schema) + ", " + node.LoadNodes(repo, schema).Count + " node(s) left");
		}

		/// <summary>
		/// Prints depth first, adding two spaces of indent per level.
		/// </summary>
		static void Print(TNode node, ArrayList nodes, string indent)
		{
			Console.WriteLine(indent + node.getNodeID() + " " + node.getInfo().getTitle() + ": " + node.getCode().getCode());
			ArrayList children = node.GetMyChildren(nodes);
			// GetMyChildren gives null for a node not flagged as having children.
			if(children != null)
				foreach(TNode child in children)
					Print(child, nodes, indent + "  ");
		}
	}
}
