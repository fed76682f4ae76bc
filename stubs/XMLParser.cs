// Stand-in for the XML parser that AppSettings reads its asset with, parsing with the framework's
// own XML reader: an element is an XMLNode (a hashtable) holding "_name", "_text" and, for each
// child tag, an XMLNodeList (an array list) of those child elements.
using System.Collections;
using System.Xml;

public class XMLNode : Hashtable { }

public class XMLNodeList : ArrayList { }

public class XMLParser
{
	/// <summary>A node whose child tags are the document's root element.</summary>
	public XMLNode Parse(string content)
	{
		XmlDocument document = new XmlDocument();
		document.LoadXml(content);
		return Node(document);
	}

	static XMLNode Node(XmlNode xml)
	{
		XMLNode node = new XMLNode();
		node["_name"] = xml.Name;
		string text = "";
		foreach (XmlNode child in xml.ChildNodes)
		{
			if (child is XmlText || child is XmlCDataSection) text += child.Value;
			if (!(child is XmlElement)) continue;
			if (!node.ContainsKey(child.Name)) node[child.Name] = new XMLNodeList();
			((XMLNodeList)node[child.Name]).Add(Node(child));
		}
		node["_text"] = text;
		return node;
	}
}
