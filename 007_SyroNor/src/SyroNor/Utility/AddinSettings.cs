/*
 * Builds an in-memory tree from an XmlReader and answers typed lookups on it. Parse keeps a stack
 * of open nodes: it attaches each element to the node on top and pushes it while its end tag is
 * still pending. Each node holds a name, a child list created on first use and an attribute table
 * created on first use. The Get methods read one attribute as a string and convert it with a
 * culture-supplied format, falling back to the caller's default when the table, the key or the
 * conversion is missing or fails. StoreLoader.Load walks the tree this returns.
 */
using System;
using System.Xml;
using System.Collections;

namespace SyroNor.Utility
{
	/// <summary>
	/// Summary description for AddinSettings.
	/// </summary>
	internal class AddinSettings
	{
		/// <summary>
		/// Returned by ToString and matched by FindChildren and by StoreLoader.Load to tell element
		/// kinds apart.
		/// </summary>
		internal string name;
		internal ArrayList children;
		internal Hashtable attributes;

		internal AddinSettings(){}

		public override string ToString(){ 
			return name; 
		}

		internal bool HasChildren{
			get{
				// With no list yet created, the answer is a fixed value from WindowSettings rather
				// than a count, so reading HasChildren never allocates the list.
				if(children != null)
					return RegistryList.GenerateCondition(children) > WindowSettings.GenerateCondition(13492);
				return WindowSettings.GenerateCondition(13496) != 0;
			}
		}

		internal ArrayList Children{
			get{
				// Reading Children allocates the list on first access, so code that only needs to
				// test for children checks the field instead, as HasChildren and FindChildren do.
				if(this.children == null)
					this.children = new ArrayList();
				return this.children;
			}
		}

		internal AddinSettings FirstChild{
			get{
				// Returns null both when no list was ever created and when the count from
				// RegistryList is below the threshold, so callers must check the result before
				// use.
				if(this.children == null || RegistryList.GenerateCondition(children) < WindowSettings.GenerateCondition(13500)) return null;
				return BuilderManager.GenerateCondition(SymbolAttribute.GenerateCondition(children, WindowSettings.GenerateCondition(13504)));
			}
		}

		internal AddinSettings LastChild{
			get{
				if(this.children == null || RegistryList.GenerateCondition(children) < WindowSettings.GenerateCondition(13508)) return null;
				// The index is the child count minus a WindowSettings constant, so it moves with
				// every Add to Children.
				return BuilderManager.GenerateCondition(SymbolAttribute.GenerateCondition(children, RegistryList.GenerateCondition(children) - WindowSettings.GenerateCondition(13512)));
			}
		}

		internal Hashtable Attributes{
			get{
				if(this.attributes == null)
					this.attributes = new Hashtable();
				return this.attributes;
			}
		}


		internal static AddinSettings Parse(XmlReader xmlTR)
		{
			// settingsList works as a stack of open elements, and its first entry is a placeholder
			// node that collects the top-level elements; Load later reads that node's FirstChild.
			ArrayList settingsList = new ArrayList();
			int x = settingsList.Add(new AddinSettings());
			while(xmlTR.Read())
			{
				XmlNodeType nType = xmlTR.NodeType;
				if(nType == XmlNodeType.Element)
				{
					// IsEmptyElement is true for a self-closing tag, and the reader emits no
					// EndElement for it. Pushing such a node would make the next end tag pop the
					// wrong entry, so it is attached to its parent but never pushed.
					bool hasChildren = xmlTR.IsEmptyElement;
					AddinSettings settings = new AddinSettings();
					settings.name = AssemblySerializer.GenerateCondition(xmlTR);
					if(ComponentSet.GenerateCondition(xmlTR))
					{
						// The result of MoveToFirstAttribute is not checked, and the first
						// attribute is stored before the loop reads the rest.
						bool bFound = xmlTR.MoveToFirstAttribute();
						ProcessDesigner.GenerateCondition(settings.Attributes, BookmarkManager.GenerateCondition(xmlTR), MethodToken.GenerateCondition(xmlTR));
						while(xmlTR.MoveToNextAttribute())
						{
							ProcessDesigner.GenerateCondition(settings.Attributes, BookmarkManager.GenerateCondition(xmlTR), MethodToken.GenerateCondition(xmlTR));
						}
					}
					
					// The node on top of the stack is the parent of the element just read.
					var setBranch = BuilderManager.GenerateCondition(SymbolAttribute.GenerateCondition(settingsList, RegistryList.GenerateCondition(settingsList) - WindowSettings.GenerateCondition(13524)));
					int y = setBranch.Children.Add(settings);
					if(hasChildren == false)
					{
						int z = settingsList.Add(settings);
					}

				}else if(nType == XmlNodeType.EndElement)
				{
					// Each end tag pops the node that its start tag pushed. Malformed XML makes
					// XmlReader throw, and the exception leaves Parse uncaught.
					settingsList.RemoveAt(RegistryList.GenerateCondition(settingsList) - WindowSettings.GenerateCondition(13528));
				}
			}
			// With balanced tags every push has been matched by a pop, so only the placeholder is
			// left on the stack here.
			return BuilderManager.GenerateCondition(SymbolAttribute.GenerateCondition(settingsList, WindowSettings.GenerateCondition(13532)));
		}

		/// <summary>
		/// Searches through child Settings for those containing the name property and returns a list of them.
		/// </summary>
		internal ArrayList FindChildren(string name)
		{
			ArrayList settings = new ArrayList();
			// Returns a new empty list without creating the child list. The caller owns the
			// returned list, and match rules are those of ControlStream.
			if(this.children == null) return settings;

			foreach(AddinSettings sub in children)
			{
				if(ControlStream.GenerateCondition(sub.name, name)) settings.Add(sub);
			}
			return settings;
		}


		internal int GetInt(string name, int iniValue)
		{
			int intValue = iniValue;
			// The catch-all covers a value that is not a string (failed cast) as well as format
			// and overflow failures, and each of these returns iniValue.
			try
			{
				if(this.attributes != null)
				{
					object strValue = FormResolver.GenerateCondition(attributes, name);
					if(strValue != null) intValue = LineHelper.GenerateCondition((string)strValue, SelectionStream.GenerateCondition(ActivityEditor.GenerateCondition()));
				}
			}catch{}
			return intValue;
		}

		internal long GetLong(string name, long iniValue)
		{
			long intValue = iniValue;
			try
			{
				if(this.attributes != null)
				{
					object strValue = FormResolver.GenerateCondition(attributes, name);
					if(strValue != null) intValue = PcitureTree.GenerateCondition((string)strValue, (System.Globalization.NumberStyles)WindowSettings.GenerateCondition(13536), SelectionStream.GenerateCondition(ActivityEditor.GenerateCondition()));
				}
			}catch{}
			return intValue;
		}

		internal float GetFloat(string name, float iniValue)
		{
			float intValue = iniValue;
			try
			{
				if(this.attributes != null)
				{
					object strValue = FormResolver.GenerateCondition(attributes, name);
					if(strValue != null) intValue = FileList.GenerateCondition((string)strValue, SelectionStream.GenerateCondition(ActivityEditor.GenerateCondition()));
				}
			}catch{}
			return intValue;
		}

		internal DateTime GetDate(string name, DateTime iniValue)
		{
			DateTime dtValue = iniValue;
			try
			{
				if(this.attributes != null)
				{
					object strValue = FormResolver.GenerateCondition(this.attributes, name);
					if(strValue != null)
					{
						// The value is parsed as a long because Save writes dates as Ticks.
						// ComponentConverter receives dtValue by ref, so if parsing throws first,
						// the default stays.
						long val = PcitureTree.GenerateCondition((string)strValue, (System.Globalization.NumberStyles)WindowSettings.GenerateCondition(13540), SelectionStream.GenerateCondition(ActivityEditor.GenerateCondition()));
						ComponentConverter.GenerateCondition(ref dtValue, val);
					}
				}
			}catch{}
			return dtValue;
		}

		internal bool GetBool(string name, bool iniValue)
		{
			bool intValue = iniValue;
			try
			{
				if(this.attributes != null)
				{
					object strValue = FormResolver.GenerateCondition(this.attributes, name);
					// PartitionProvider decides which strings count as true, and any exception
					// keeps iniValue.
					if(strValue != null) intValue = PartitionProvider.GenerateCondition((string)strValue);
				}
			}catch{}
			return intValue;
		}

		internal string GetString(string name, string iniValue)
		{
			string strValue = iniValue;
			try
			{
				if(this.attributes != null)
				{
					object opValue = FormResolver.GenerateCondition(this.attributes, name);
					// A stored value that is not a string makes this cast throw, and iniValue is
					// returned.
					if(opValue != null) strValue = (string)opValue;
				}
			}catch{}
			return strValue;
		}

	}
}
