using System;
using System.Collections;
using System.Xml;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Security;

namespace CodeMgr
{
	/// <summary> TNode.cs
	/// The code snippet datatype (class) TNode.cs encapsulates code snippets along with 
	/// information to build a tree code repository where the code is stored in xml 
	/// non serialized formatted files
	/// 
	/// these class should correspond to the xml file structured like:
	/// 
	/// &lt;TNODE&gt;
	///  &lt;NODEID&gt;
	///  &lt;TREEINFO&gt;
	///   &lt;PARENTID&gt;
	///   &lt;INDEX&gt;
	///   &lt;HASCHILDREN&gt;
	///  &lt;/TREEINFO&gt;
	///  &lt;INFO&gt;
	///   &lt;TITLE&gt;
	///   &lt;DESCRIPTION&gt;
	///   &lt;AUTHOR&gt;
	///   &lt;TIMESTAMP&gt;
	///  &lt;/INFO&gt;
	///  &lt;SCODE&gt;..
	/// &lt;/TNODE&gt;
	///
	/// </summary>
	
	public class TNode
	{
		// member variables
		private Info info;
		private TreeInfo treeInfo;
		private TextCode code;
		private int nodeID;
		
		
		/// <summary> Default constructor </summary>
		public TNode()
		{
			info = new Info();
			treeInfo = new TreeInfo();
			code = new TextCode();
			
			nodeID = 0;
		}


		/// <summary> Reads in all nodes from a file </summary>
		/// <param name="repoName"> path of file </param>
		/// <param name="repoSchema"> repository schema to vailidate against </param>
		/// <returns> arraylist with all the nodes inside it or null if failed</returns>

		public ArrayList LoadNodes(string repoName, string repoSchema)
		{
			ArrayList nodes = null;
			
			XmlDataDocument doc = new XmlDataDocument();
			// With a null resolver, Load does not fetch external DTDs or entities referenced by
			// the repository file.
			doc.XmlResolver = null;
			DataSet ds = doc.DataSet;
			
			try
			{
				ds.ReadXmlSchema(repoSchema);
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.ToString());
			}

			try
			{
				// An IOException makes the method return null. Any other load error is only shown,
				// and parsing continues on whatever the DataSet holds.
				doc.Load(repoName);
			}
			catch(System.IO.IOException)
			{
				System.Windows.Forms.MessageBox.Show("Device not ready. Network communication issue.");
				return null;
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.ToString());
			}
			nodes = new ArrayList();
					
			// navigate through document
			DataRow row;
			// Rows of TNODE, TREEINFO and INFO are paired by the same index i. Every add and
			// delete must keep the three tables in the same order and length.
			for(int i = 0; i < ds.Tables["TNODE"].Rows.Count; i++)
			{
				// TNODE tag
				row = ds.Tables["TNODE"].Rows[i];
				
				TNode node = new TNode();
				
				// Int32.Parse throws if NODEID is empty or non-numeric. That exception is not
				// caught and ends the whole load.
				node.nodeID = System.Int32.Parse(row[ds.Tables["TNODE"].Columns["NODEID"]].ToString());
				
				node.code.setCode(row[ds.Tables["TNODE"].Columns["SCODE"]].ToString());
					
				// TREEINFO tag
				row = ds.Tables["TREEINFO"].Rows[i];
				
				node.getTreeInfo().setParentID(System.Int32.Parse(row[ds.Tables["TREEINFO"].Columns["PARENTID"]].ToString()));
				node.getTreeInfo().setIndex(System.Int32.Parse(row[ds.Tables["TREEINFO"].Columns["INDEX"]].ToString()));
				node.getTreeInfo().setHasChildren(System.Boolean.Parse(row[ds.Tables["TREEINFO"].Columns["HASCHILDREN"]].ToString()));
				
				// INFO tag
				row = ds.Tables["INFO"].Rows[i];
				
				node.getInfo().setAuthor(row[ds.Tables["INFO"].Columns["AUTHOR"]].ToString());
				node.getInfo().setVersion(row[ds.Tables["INFO"].Columns["VERSION"]].ToString());
				node.getInfo().setDescription(row[ds.Tables["INFO"].Columns["DESCRIPTION"]].ToString());
				node.getInfo().setTitle(row[ds.Tables["INFO"].Columns["TITLE"]].ToString());
				node.getInfo().setTimeStamp(row[ds.Tables["INFO"].Columns["TIMESTAMP"]].ToString());
				
				nodes.Add(node);
			}
			
			return nodes;
		}
		
		
		/// <summary> Reads in all nodes from a file and filters out nodes that contain
		/// contents of argument node </summary>
		/// <param name="repoName"> path of file </param>
		/// <param name="repoSchema"> repository schema to vailidate against </param>
		/// <param name="argNode"> node to filter for </param>
		/// <returns> arraylist with the matching nodes inside it</returns>
		public ArrayList filterNodes(string repoName, string repoSchema, TNode argNode)
		{
			ArrayList nodes = new ArrayList();
			
			XmlDataDocument doc = new XmlDataDocument();
			doc.XmlResolver = null;
			DataSet ds = doc.DataSet;
			
			try
			{
				ds.ReadXmlSchema(repoSchema);
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.ToString());
			}

			try
			{
				doc.Load(repoName);
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.ToString());
			}

			// navigate through document
			DataRow row;
			for(int i = 0; i < ds.Tables["TNODE"].Rows.Count; i++)
			{
				// TNODE tag
				row = ds.Tables["TNODE"].Rows[i];
				
				TNode node = new TNode();
				
				node.nodeID = System.Int32.Parse(row[ds.Tables["TNODE"].Columns["NODEID"]].ToString());
				
				node.code.setCode(row[ds.Tables["TNODE"].Columns["SCODE"]].ToString());
					
				// TREEINFO tag
				row = ds.Tables["TREEINFO"].Rows[i];
				
				node.getTreeInfo().setParentID(System.Int32.Parse(row[ds.Tables["TREEINFO"].Columns["PARENTID"]].ToString()));
				node.getTreeInfo().setIndex(System.Int32.Parse(row[ds.Tables["TREEINFO"].Columns["INDEX"]].ToString()));
				node.getTreeInfo().setHasChildren(System.Boolean.Parse(row[ds.Tables["TREEINFO"].Columns["HASCHILDREN"]].ToString()));
				
				// INFO tag
				row = ds.Tables["INFO"].Rows[i];
				
				node.getInfo().setAuthor(row[ds.Tables["INFO"].Columns["AUTHOR"]].ToString());
				node.getInfo().setVersion(row[ds.Tables["INFO"].Columns["VERSION"]].ToString());
				node.getInfo().setDescription(row[ds.Tables["INFO"].Columns["DESCRIPTION"]].ToString());
				node.getInfo().setTitle(row[ds.Tables["INFO"].Columns["TITLE"]].ToString());
				node.getInfo().setTimeStamp(row[ds.Tables["INFO"].Columns["TIMESTAMP"]].ToString());
				

				// Only nodes matching the filter are returned. An empty list means no match, not a
				// failure.
				if(node.Contains(argNode))
					nodes.Add(node);
			}
			
			return nodes;
		}



		/// <summary> determines whether the information contained in a node is a subset of information
		/// contained in the current node </summary>
		/// <param name="node"> node to compare to </param>
		/// <returns> true if node matches, false otherwise
		/// </returns>
		private bool Contains(TNode node)
		{
			bool retVal = false;
			
			string[] myInfo = new string[] { getInfo().getTitle(), getInfo().getAuthor(), getInfo().getDescription(), 
							getInfo().getTimeStamp(), getCode().getCode() };
			string[] yourInfo = new string[] { node.getInfo().getTitle(), node.getInfo().getAuthor(), node.getInfo().getDescription(), 
							     node.getInfo().getTimeStamp(), node.getCode().getCode() };

			for(int i = 0; i < myInfo.Length; i++)
			{
				// A node matches when any one non-empty field of the filter node occurs as a
				// substring of the same field here. Empty filter fields are skipped, so an
				// all-empty filter matches nothing.
				if(myInfo[i].IndexOf(yourInfo[i]) >= 0 && yourInfo[i].Length > 0)
				{
					retVal = true;
					break;
				}
			}
				
			return retVal; 
		}


		/// <summary> getter methods </summary>
		public int getNodeID()
		{
			return nodeID;
		}
		
		public int getNodeIDInt()
		{
			return nodeID;
		}
		
		public Info getInfo()
		{
			return info;
		}
		
		public TreeInfo getTreeInfo()
		{
			return treeInfo;
		}
		
		public TextCode getCode()
		{
			return code;
		}
		
		
		/// <summary> setter methods </summary>
		public void setNodeID(int argNodeID)
		{
			nodeID = argNodeID;
		}
		
		public void setInfo(Info argInfo)
		{
			info = argInfo;
		}
		
		public void setTreeInfo(TreeInfo argTreeInfo)
		{
			treeInfo = argTreeInfo;
		}
		
		public void setCode(TextCode argTextCode)
		{
			code = argTextCode;
		}
		
		
		/// <summary> used to save node to xml </summary>
		/// <returns> entire node as xml </returns>
		public string ToXML()
		{
			System.Text.StringBuilder strBuilder = new System.Text.StringBuilder("");
			strBuilder.Append("<TNODE>\r\n");
			strBuilder.Append("	<NODEID>" + nodeID + "</NODEID>\r\n");
			strBuilder.Append(treeInfo.ToXML());
			strBuilder.Append(info.ToXML());
			strBuilder.Append(code.ToXML());
			strBuilder.Append("</TNODE>");
			return strBuilder.ToString();
		}


		/// <summary> strings are replaced with non XML specific code
		/// e.g. &lt; is replaced by &amp;lt; </summary>
		/// <param name="argStr"> string to replace </param>
		/// <returns> new string object()
		/// </returns>

		public string ReplaceSpecial(string argStr)
		{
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
			corrected = corrected.Replace("&amp;", "&");
			return corrected;
		}


		/// <summary> finds node with matching id and loads it into this node </summary>
		/// <param name="argID"> id to match </param>
		/// <param name="filePath"> repository path </param>
		/// <param name="repoSchema"> repository schema to vailidate against </param>
		/// <returns> 0
		/// </returns>
		public int Load(int argID, string filePath, string repoSchema)
		{
			int opRes = 0;
			
			XmlDataDocument doc = new XmlDataDocument();
			doc.XmlResolver = null;
			DataSet ds = doc.DataSet;
			// Unlike the other loaders, schema and load errors here are not caught and reach the
			// caller.
			ds.ReadXmlSchema(repoSchema);
			doc.Load(filePath);
			DataRow row;
			
			int numNodes = ds.Tables["TNODE"].Rows.Count;
			if(numNodes > 0)
			{
				int j;
				// If no NODEID equals argID, j ends at numNodes. Rows[j] then throws inside the
				// empty catch, this node keeps its previous values, and 0 is still returned.
				for(j = 0; j < numNodes; j++)
				{
					row = ds.Tables["TNODE"].Rows[j];
					
					if((System.Int32.Parse(row["NODEID"].ToString()) == argID))
						break;
				}
				
				try
				{
					// TNODE tag
					row = ds.Tables["TNODE"].Rows[j];
					
					// nodeID is set only after the TNODE row was read successfully.
					nodeID = argID;
					
					code.setCode(row[ds.Tables["TNODE"].Columns["SCODE"]].ToString());
					
					// TREEINFO tag
					row = ds.Tables["TREEINFO"].Rows[j];
					
					getTreeInfo().setParentID(System.Int32.Parse(row[ds.Tables["TREEINFO"].Columns["PARENTID"]].ToString()));
					getTreeInfo().setIndex(System.Int32.Parse(row[ds.Tables["TREEINFO"].Columns["INDEX"]].ToString()));
					getTreeInfo().setHasChildren(System.Boolean.Parse(row[ds.Tables["TREEINFO"].Columns["HASCHILDREN"]].ToString()));
					
					// INFO tag
					row = ds.Tables["INFO"].Rows[j];
					
					getInfo().setAuthor(row[ds.Tables["INFO"].Columns["AUTHOR"]].ToString());
					getInfo().setVersion(row[ds.Tables["INFO"].Columns["VERSION"]].ToString());
					getInfo().setTitle(row[ds.Tables["INFO"].Columns["TITLE"]].ToString());
					getInfo().setDescription(row[ds.Tables["INFO"].Columns["DESCRIPTION"]].ToString());
					getInfo().setTimeStamp(row[ds.Tables["INFO"].Columns["TIMESTAMP"]].ToString());
				}
				catch(Exception)
				{
				}
			}

			// Always returns 0, so callers such as UpdateParent cannot tell a missing node from a
			// loaded one.
			return opRes;
		}


		/// <summary> saves new node to file </summary>
		/// <param name="filePath"> repository path </param>
		/// <param name="repoSchema"> repository schema to vailidate against </param>
		/// <returns> new node id if successful, -1 otherwise
		/// </returns>
		public int SaveNew(string filePath, string repoSchema)
		{
			int opRes = 0;
				
			XmlDataDocument doc = new XmlDataDocument();
			doc.XmlResolver = null;
			DataSet ds = doc.DataSet;
			try
			{
				ds.ReadXmlSchema(repoSchema);
				doc.Load(filePath);
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.ToString());
				opRes = - 1;
				return opRes;
			}

			// determine max ID used
			DataRow row;
			int numNodes = ds.Tables["TNODE"].Rows.Count;
			int maxID = 0;
			
			for(int i = 0; i < numNodes; i++)
			{
					row = ds.Tables["TNODE"].Rows[i];
					// The new id is the highest existing id plus one. For ids 1, 3 and 7 the new
					// node gets 8, and an empty repository gives 1.
					if(System.Int32.Parse(row["NODEID"].ToString()) > maxID)
						maxID = System.Int32.Parse(row["NODEID"].ToString());
			
					// if parent node found
					if(System.Int32.Parse(row["NODEID"].ToString()) == getTreeInfo().getParentID())
					{
						// TREEINFO
						row = ds.Tables["TREEINFO"].Rows[i];
						
						// update whether it has kids or not
						row["HASCHILDREN"] = "True";
					}
			}
			
			// the nodeID becomes the maxID plus one
			nodeID = ++maxID;
			
			// TNODE
			row = ds.Tables["TNODE"].NewRow();
			// Each of the three new rows is appended last in its table, which keeps the index
			// pairing between the tables.
			row[ds.Tables["TNODE"].Columns["NODEID"]] = nodeID;
			row[ds.Tables["TNODE"].Columns["SCODE"]] = code.getCode();
			ds.Tables["TNODE"].Rows.Add(row);
				
			// TREEINFO
			row = ds.Tables["TREEINFO"].NewRow();
			row[ds.Tables["TREEINFO"].Columns["PARENTID"]] = getTreeInfo().getParentID();
			row[ds.Tables["TREEINFO"].Columns["INDEX"]] = getTreeInfo().getIndex();
			row[ds.Tables["TREEINFO"].Columns["HASCHILDREN"]] = getTreeInfo().getHasChildren();
			ds.Tables["TREEINFO"].Rows.Add(row);
				
			// INFO
			row = ds.Tables["INFO"].NewRow();
			row[ds.Tables["INFO"].Columns["AUTHOR"]] = getInfo().getAuthor();
			row[ds.Tables["INFO"].Columns["VERSION"]] = getInfo().getVersion();
			row[ds.Tables["INFO"].Columns["TITLE"]] = getInfo().getTitle();
			row[ds.Tables["INFO"].Columns["DESCRIPTION"]] = getInfo().getDescription();
			row[ds.Tables["INFO"].Columns["TIMESTAMP"]] = getInfo().getTimeStamp();
			ds.Tables["INFO"].Rows.Add(row);
				
			// write out to file
			try
			{
				// AcceptChanges commits the added and edited rows before the document is written
				// back to the same path.
				doc.DataSet.AcceptChanges();
				doc.Save(filePath);
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.ToString());
				opRes = - 1;
				return opRes;
			}
			
			opRes = nodeID;
			return opRes;
		}


		/// <summary> update parent node </summary>
		/// <param name="filePath"> repository path </param>
		/// <param name="repoSchema"> repository schema to vailidate against </param>
		/// <returns> 0 if successful, -1 otherwise
		/// </returns>
		public int UpdateParent(string filePath, string repoSchema)
		{
			int opRes = 0;
			
			TNode parent = new TNode();
			// Load reports 0 even when the parent id is absent. In that case Update runs on
			// whatever values parent ends up holding.
			opRes = parent.Load(treeInfo.getParentID(), filePath, repoSchema);
			
			if(opRes == 0)
			{
				parent.getTreeInfo().setHasChildren(true);				
				opRes = parent.Update(filePath, repoSchema);
			}
		
			return opRes;
		}


		/// <summary> update existing node with values the node holds </summary>
		/// <param name="filePath"> repository file path </param>
		/// <param name="repoSchema"> repository schema to vailidate against </param>
		/// <returns> 0 if successful, -1 otherwise
		/// </returns>
		public int Update(string filePath, string repoSchema)
		{
			int opRes = 0;
			
			XmlDataDocument doc = new XmlDataDocument();
			doc.XmlResolver = null;
			DataSet ds = doc.DataSet;
			try
			{
				ds.ReadXmlSchema(repoSchema);
				doc.Load(filePath);
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.ToString());
				opRes = - 1;
				return opRes;
			}
			
			// find row of node with matching id
			DataRow row;
			int numNodes = ds.Tables["TNODE"].Rows.Count;
			
			int i;
			// If no row has this nodeID, i equals numNodes. The Rows[i] access below then throws,
			// outside any catch.
			for(i = 0; i < numNodes; i++)
			{
					row = ds.Tables["TNODE"].Rows[i];
					if(System.Int32.Parse(row["NODEID"].ToString()) == nodeID)
						break;
			}
				
			// TNODE
			row = ds.Tables["TNODE"].Rows[i];
			row[ds.Tables["TNODE"].Columns["SCODE"]] = code.getCode();
			
			// TREEINFO
			row = ds.Tables["TREEINFO"].Rows[i];
			row[ds.Tables["TREEINFO"].Columns["PARENTID"]] = getTreeInfo().getParentID();
			row[ds.Tables["TREEINFO"].Columns["INDEX"]] = getTreeInfo().getIndex();
			row[ds.Tables["TREEINFO"].Columns["HASCHILDREN"]] = getTreeInfo().getHasChildren();
				
			// INFO
			row = ds.Tables["INFO"].Rows[i];
			row[ds.Tables["INFO"].Columns["AUTHOR"]] = getInfo().getAuthor();
			row[ds.Tables["INFO"].Columns["VERSION"]] = getInfo().getVersion();
			row[ds.Tables["INFO"].Columns["TITLE"]] = getInfo().getTitle();
			row[ds.Tables["INFO"].Columns["DESCRIPTION"]] = getInfo().getDescription();
			row[ds.Tables["INFO"].Columns["TIMESTAMP"]] = getInfo().getTimeStamp();
				
			// write out to file
			try
			{
				doc.DataSet.AcceptChanges();
				doc.Save(filePath);
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.ToString());
				opRes = -1;
				return opRes;
			}
			
			return opRes;
		}


		/// <summary> remove node and its children </summary>
		/// <param name="filePath"> repository file path </param>
		/// <param name="repoSchema"> repository schema to vailidate against </param>
		/// <returns> 0 if successful, -1 otherwise
		/// </returns>
		public int RemoveNodes(string filePath, string repoSchema)
		{
			int opRes = 0;
			// The repository is read once, before any deletion. The child list below comes from
			// this snapshot; the siblings are read again after the removal.
			ArrayList nodes = LoadNodes(filePath, repoSchema);
			// Children are removed first and depth first. Each recursive call reloads and rewrites
			// the file.
			if(getTreeInfo().getHasChildren())
			{
				ArrayList children = GetMyChildren(nodes);

				for(int i = 0; i < children.Count; i++)
				{
					TNode node = (TNode) children[i];
					node.RemoveNodes(filePath, repoSchema);
				}
				
				children = null;
			}
		
			// The return value of Remove is ignored, so this method can report 0 even when this
			// node's removal failed.
			Remove(filePath, repoSchema);
		
			try
			{
					TNode parent = new TNode();
					parent.Load(getTreeInfo().getParentID(), filePath, repoSchema);
					ArrayList siblings = parent.GetMyChildren(LoadNodes(filePath, repoSchema));
					// GetMyChildren returns null when the parent is not flagged as having
					// children. That case skips the update.
					if(siblings != null && siblings.Count == 0)
					{
						// load parent into DOM and update hasChildren to false
						XmlDataDocument doc = new XmlDataDocument();
						doc.XmlResolver = null;
						DataSet ds = doc.DataSet;
						ds.ReadXmlSchema(repoSchema);
						doc.Load(filePath);
						
						// find parent row
						DataRow row;
						int numNodes = ds.Tables["TNODE"].Rows.Count;
						int i;
						for(i = 0; i < numNodes; i++)
						{
							row = ds.Tables["TNODE"].Rows[i];
							
							if(System.Int32.Parse(row["NODEID"].ToString()) == getTreeInfo().getParentID())
								break;
						}
							
						// TREEINFO
						row = ds.Tables["TREEINFO"].Rows[i];
							
						// update whether it has kids or not
						row["HASCHILDREN"] = "False";
							
						// write out to file
						try
						{
							doc.DataSet.AcceptChanges();
							doc.Save(filePath);
						}
						catch(Exception e)
						{
							System.Windows.Forms.MessageBox.Show(e.ToString());
							opRes = -1;
							return opRes;
						}
					}
					
					siblings = null;
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.ToString());
			}
			
			nodes = null;
			
			return opRes;
		}

		/// <summary> clears contents of repository by deleting and creating anew </summary>
		/// <param name="filePath"> repository file path </param>
		/// <param name="repoSchema"> repository schema to vailidate against </param>
		/// <returns> 0 if successful, -1 otherwise
		/// </returns>
		public int Clear(string filePath, string repoSchema)
		{
			int opRes = 0;
			
			try
			{
				FileInfo file = new FileInfo(filePath);
				// FileInfo.Delete does not throw when the file is absent, so clearing a missing
				// repository still goes on to create it.
				file.Delete();
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.ToString());
				opRes = -1;
				return opRes;
			}
			
			if(opRes == 0)
			{
				try
				{
					// createNewRepo shows its own errors and does not rethrow them, so a failed
					// creation still leaves opRes at 0.
					createNewRepo(filePath, repoSchema);
				}
				catch(Exception e)
				{
					System.Windows.Forms.MessageBox.Show(e.ToString());
					opRes = -1;
				}
			}
			
			return opRes;
		}


		/// <summary> removes based on node id </summary>
		/// <param name="filePath"> repository path </param>
		/// <param name="repoSchema"> repository schema to vailidate against </param>
		/// <returns> 0 if successful, -1 otherwise
		/// </returns>
		public int Remove(string filePath, string repoSchema)
		{
			int opRes = 0;
			XmlDataDocument doc = new XmlDataDocument();
			doc.XmlResolver = null;
			DataSet ds = doc.DataSet;
			ds.ReadXmlSchema(repoSchema);
			doc.Load(filePath);
			
			try
			{
				DataRow row;
				int numNodes = ds.Tables["TNODE"].Rows.Count;
				int i;
				for(i = 0; i < numNodes; i++)
				{
					row = ds.Tables["TNODE"].Rows[i];
						
					if(System.Int32.Parse(row["NODEID"].ToString()) == nodeID)
						break;
				}
					
				// TNODE
				row = ds.Tables["TNODE"].Rows[i];
				// Delete followed by AcceptChanges removes the rows. The same index i is used in
				// all three tables to drop one node's full record.
				row.Delete();
					
				// TREEINFO
				row = ds.Tables["TREEINFO"].Rows[i];
				row.Delete();
					
				// INFO
				row = ds.Tables["INFO"].Rows[i];
				row.Delete();
					
				// write out to file
				doc.DataSet.AcceptChanges();
				doc.Save(filePath);
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.ToString());
				opRes = -1;
				return opRes;
			}
			
			return opRes;
		}


		/// <summary> gets nodes whose parent is this node </summary>
		/// <param name="nodes">list containing nodes in repository</param>
		/// <returns> arraylist containing this nodes children if it has any, null otherwise
		/// </returns>
		public ArrayList GetMyChildren(ArrayList nodes)
		{
			ArrayList returnNodesList = null;
			// Returns null, not an empty list, when this node is not flagged as having children,
			// even if nodes name it as parent.
			if(getTreeInfo().getHasChildren())
			{ 
				returnNodesList = new ArrayList();
				for(int i = 0; i < nodes.Count; i++)
				{
					// Matching is only on parent id. The index field does not affect which
					// children are returned or their order.
					if(((TNode) nodes[i]).getTreeInfo().getParentID() == nodeID)
					{
						returnNodesList.Add(nodes[i]);
					}
				}
			}
			return returnNodesList;
		}


		/// <summary> Create new repository </summary>
		/// <param name="fileName">path of repo </param>
		/// <param name="repoSchema"> repository schema to vailidate against </param>
		public void createNewRepo(string fileName, string repoSchema)
		{
			XmlDataDocument doc = new XmlDataDocument();
			DataSet ds = doc.DataSet;
			try
			{
				ds.ReadXmlSchema(repoSchema);
				// Writes a document with no rows whose structure comes from the schema, ready for
				// SaveNew to add nodes.
				ds.WriteXml(fileName);
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.ToString());
			}
		}
	}
}
