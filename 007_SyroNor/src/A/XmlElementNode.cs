/*
 * Builds a small tree of XML elements. Parse walks an XmlReader and keeps, for each element, its
 * name, an attribute table and a child list, dropping text, comments and all other node kinds.
 * Typed getters read attribute values, fall back to a given default and swallow parse errors.
 * Children and Attributes create their collections on first access, while HasChildren, FirstChild
 * and LastChild never allocate.
 */
using System;
using System.Collections;
using System.Xml;


namespace A
{

internal class XmlElementNode
{

	internal string name;


	internal ArrayList children;





	/// <summary>
	/// Keyed by the attribute's local name, so any prefix is dropped; values are kept as the raw
	/// strings read.
	/// </summary>
	internal Hashtable attributes;





	internal XmlElementNode()
	{
	}



	public override string ToString()
	{
		return this.name;
	}



	internal bool HasChildren
	{
		get
		{

			if (this.children != null)
			{

				return this.children.Count > 0;

			}
			return false;
		}
	}


	internal ArrayList Children
	{
		get
		{

			if (this.children == null)
			{

				this.children = new ArrayList();

			}

			return this.children;
		}

	}



	internal XmlElementNode FirstChild
	{
		get
		{

			if (this.children == null || this.children.Count < 1)
			{

				return null;

			}

			return (this.children[0] as XmlElementNode);
		}

	}



	internal XmlElementNode LastChild
	{
		get
		{

			if (this.children == null || this.children.Count < 1)
			{

				return null;

			}

			return (this.children[this.children.Count - 1] as XmlElementNode);
		}

	}



	internal Hashtable Attributes
	{
		get
		{
			if (this.attributes == null)
			{
				this.attributes = new Hashtable();
			}
			return this.attributes;
		}
	}



	/// <summary>
	/// The stack starts with an unnamed sentinel node. Each element is added to whichever node is
	/// on top of the stack, and non-empty elements are pushed and later popped at their EndElement.
	/// Empty elements are not pushed because the reader gives no EndElement for them. The sentinel
	/// is returned, so &lt;a&gt;&lt;b/&gt;&lt;c&gt;&lt;/c&gt;&lt;/a&gt; gives sentinel, then a,
	/// with children b and c.
	/// </summary>
	internal static XmlElementNode Parse(XmlReader xmlReader)
	{
		ArrayList stack = new ArrayList();
		stack.Add(new XmlElementNode());

		while (xmlReader.Read())
		{

			switch (xmlReader.NodeType)
			{

			case XmlNodeType.Element:

				bool isEmpty = xmlReader.IsEmptyElement;

				XmlElementNode node = new XmlElementNode();

				node.name = xmlReader.Name;
				if (xmlReader.HasAttributes)
				{
					xmlReader.MoveToFirstAttribute();

					node.Attributes.Add(xmlReader.LocalName, xmlReader.Value);

					while (xmlReader.MoveToNextAttribute())
					{
						node.Attributes.Add(xmlReader.LocalName, xmlReader.Value);
					}

				}
				XmlElementNode parent = stack[stack.Count - 1] as XmlElementNode;

				parent.Children.Add(node);

				if (!isEmpty)
				{
					stack.Add(node);
				}
				break;

			case XmlNodeType.EndElement:

				stack.RemoveAt(stack.Count - 1);

				break;

			default:
				break;
			}
		}


		return (XmlElementNode)stack[0];
	}



	/// <summary>
	/// Looks only at direct children with an exact name match, and returns a new list, empty when
	/// none match.
	/// </summary>
	internal ArrayList GetChildren(string qName)
	{

		ArrayList arrayList = new ArrayList();

		if (this.children == null)
		{

			return arrayList;

		}

		IEnumerator enumerator = this.children.GetEnumerator();

		try
		{

			while (enumerator.MoveNext())
			{

				XmlElementNode node = (XmlElementNode)enumerator.Current;

				if (node.name == qName)
				{

					arrayList.Add(node);

				}
			}
		}
		finally
		{

			IDisposable disposable = enumerator as IDisposable;

			if (disposable != null)
			{
				disposable.Dispose();
			}
		}

		return arrayList;

	}



	/// <summary>
	/// This getter and the others below return valDef when there are no attributes, the key is
	/// absent or parsing fails, and they parse numbers in the invariant culture.
	/// </summary>
	internal int GetInt(string key, int valDef)
	{

		int result = valDef;

		try
		{

			if (this.attributes != null)
			{
				object obj = this.attributes[key];

				if (obj != null)
				{

					result = int.Parse((string)obj, System.Globalization.NumberFormatInfo.InvariantInfo);

				}
			}
		}
		catch
		{

		}

		return result;

	}



	internal long GetLong(string key, long valDef)
	{

		long result = valDef;

		try
		{

			if (this.attributes != null)
			{
				object obj = this.attributes[key];

				if (obj != null)
				{

					result = long.Parse((string)obj, System.Globalization.NumberStyles.Integer, System.Globalization.NumberFormatInfo.InvariantInfo);

				}
			}
		}
		catch
		{

		}

		return result;

	}



	internal float GetFloat(string key, float valDef)
	{

		float result = valDef;

		try
		{
			if (this.attributes != null)
			{
				object obj = this.attributes[key];

				if (obj != null)
				{

					result = float.Parse((string)obj, System.Globalization.NumberFormatInfo.InvariantInfo);

				}
			}
		}
		catch
		{

		}

		return result;

	}



	/// <summary>
	/// The attribute holds a tick count, as Save writes it; ticks outside the DateTime range make
	/// the constructor throw, and the default is kept.
	/// </summary>
	internal DateTime GetDateTime(string key, DateTime valDef)
	{
		DateTime result = valDef;
		try
		{

			if (this.attributes != null)
			{
				object obj = this.attributes[key];

				if (obj != null)
				{

					long ticks = long.Parse((string)obj, System.Globalization.NumberStyles.Integer, System.Globalization.NumberFormatInfo.InvariantInfo);

					result = new DateTime(ticks);
				}
			}
		}
		catch
		{

		}

		return result;

	}



	internal bool GetBool(string key, bool valDef)
	{

		bool result = valDef;

		try
		{

			if (this.attributes != null)
			{

				object obj = this.attributes[key];

				if (obj != null)
				{

					// bool.Parse accepts True or False in any case, with surrounding whitespace;
					// any other text keeps the default.
					result = bool.Parse((string)obj);

				}
			}
		}
		catch
		{

		}

		return result;

	}



	/// <summary>
	/// Returns the stored string as is, without trimming or conversion.
	/// </summary>
	internal string GetString(string key, string valDef)
	{
		string result = valDef;

		try
		{

			if (this.attributes != null)
			{
				object obj = this.attributes[key];
				if (obj != null)
				{

					result = (string)obj;

				}
			}
		}
		catch
		{

		}

		return result;
	}

}
}
