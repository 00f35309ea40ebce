using System;

namespace CodeMgr
{
	/// <summary> TreeInfo.cs
	/// another helper class that holds helpfull information to a TNode
	/// 
	/// </summary>
	
	public class TreeInfo
	{
		// member variables
		private int parentID;
		private int index;
		private bool hasChildren;
		
		
		/// <summary> Constructor </summary>
		public TreeInfo(int parentIDArg, int indexArg, bool hasChildrenArg)
		{
			parentID = parentIDArg;
			index = indexArg;
			hasChildren = hasChildrenArg;
		}
		
		
		/// <summary> Default constructor </summary>
		public TreeInfo()
		{
			parentID = 0;
			// By default a node has parent 0 and index 1, with no children.
			index = 1;
			hasChildren = false;
		}
		
		
		public void setParentID(int argParentID)
		{
			parentID = argParentID;
		}
		
		
		public void setParentIDInt(string arg)
		{
			// Convert.ToInt32 turns null into 0 and throws FormatException on non-numeric text.
			parentID = System.Convert.ToInt32(arg);
		}
		
		
		public int getParentID()
		{
			return parentID;
		}
		
		
		public int getParentIDInt()
		{
			return parentID;
		}
		
		
		public void setHasChildren(bool argHasChildren)
		{
			hasChildren = argHasChildren;
		}
		
		
		public bool getHasChildren()
		{
			return hasChildren;
		}
		
		
		public void setIndex(int argIndex)
		{
			index = argIndex;
		}
		
		
		public int getIndex()
		{
			return index;
		}
		
		
		/// <summary> used to save treeInfo to xml </summary>
		/// <returns>string of xml non_serialized data</returns>
		public string ToXML()
		{
			System.Text.StringBuilder strBuilder = new System.Text.StringBuilder("");
			strBuilder.Append("	<TREEINFO>\r\n");
			strBuilder.Append("		<PARENTID>");strBuilder.Append(parentID);strBuilder.Append("</PARENTID>\r\n");
			strBuilder.Append("		<INDEX>");strBuilder.Append(index);strBuilder.Append("</INDEX>\r\n");
			// The bool is written as "True" or "False", which is the form Boolean.Parse reads back
			// when loading.
			strBuilder.Append("		<HASCHILDREN>");strBuilder.Append(hasChildren);strBuilder.Append("</HASCHILDREN>\r\n");
			strBuilder.Append("	</TREEINFO>\r\n");
			
			return strBuilder.ToString();
		}
	}
}
