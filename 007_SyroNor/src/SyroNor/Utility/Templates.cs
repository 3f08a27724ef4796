/*
 * Declares small internal types for SyroNor.Utility: sealed classes that each hold a single static
 * field named fontList, plus four enums. No type here has methods or constructors, and none refers
 * to another in this file, so nothing flows between them and no call order applies. The only state
 * is the static fields, one copy per class shared by the whole program.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace SyroNor.Utility {
	/// <summary>
	/// With no initializer and no static constructor, this static readonly field can never be
	/// assigned and stays null; the same holds for every static readonly fontList below. Protected
	/// internal on a sealed class grants nothing beyond internal, since no class can derive from
	/// it.
	/// </summary>
	internal sealed class TemplateOptions {
		
		protected internal static readonly TemplateOptions fontList;
	}

	internal sealed class TemplateStack {
		
		protected internal static readonly TemplateStack fontList;
	}

	/// <summary>
	/// The values are distinct powers of two, so they combine bitwise: fontList | windowSet gives
	/// 6. No member equals 0, so default(TextFileSettings) matches no named value. Without a Flags
	/// attribute, ToString on 6 prints "6" rather than the member names.
	/// </summary>
	internal enum TextFileSettings {
		fontList = 2,
		windowSet = 4,
		parentUserData = 8,
	}

	internal sealed class ToolbarContext {
		
		protected internal static readonly ToolbarContext fontList;
	}

	internal sealed class ToolbarDictionary {
		
		protected internal static readonly ToolbarDictionary fontList;
	}

	internal sealed class ToolbarEventArgs {
		
		internal static readonly ToolbarEventArgs fontList;
	}

	internal sealed class ToolbarInfo {
		
		internal static readonly ToolbarInfo fontList;
		protected internal static readonly ToolbarInfo windowSet;
	}

	internal sealed class ToolboxLoader {
		
		protected internal static readonly ToolboxLoader fontList;
	}

	/// <summary>
	/// Values run 0, 1, 2, so an uninitialized ToolboxOptions equals fontList.
	/// </summary>
	internal enum ToolboxOptions {
		fontList = 0,
		windowSet = 1,
		parentUserData = 2,
	}

	internal sealed class ToolboxSerializer {
		
		protected internal static readonly ToolboxSerializer fontList;
	}

	internal sealed class ToolboxService {
		
		protected internal static readonly ToolboxService fontList;
	}

	internal sealed class ToolboxToken {
		
		protected internal static readonly ToolboxToken fontList;
	}

	/// <summary>
	/// Same 0, 1, 2 numbering as ToolboxOptions; the two enums share member names but are distinct
	/// types and need a cast to convert.
	/// </summary>
	internal enum ToolboxTree {
		fontList = 0,
		windowSet = 1,
		parentUserData = 2,
	}

	internal sealed class TreeNodeLoader {
		
		protected internal static readonly TreeNodeLoader fontList;
	}

	internal sealed class TreeNodeQueue {
		
		internal static readonly TreeNodeQueue fontList;
	}

	internal sealed class TreeNodeScope {
		
		/// <summary>
		/// Not readonly, so any code in the assembly can replace this XDocument; it is null until
		/// assigned, and one document is shared by every user in the process.
		/// </summary>
		internal static System.Xml.Linq.XDocument fontList;
	}

	internal sealed class TreeNodeSerializer {
		
		protected internal static readonly TreeNodeSerializer fontList;
	}

	internal sealed class Vector {
		
		internal static readonly Vector fontList;
	}

	internal sealed class VectorEditor {
		
		protected internal static readonly VectorEditor fontList;
	}

	internal sealed class VectorLayout {
		
		internal static readonly VectorLayout fontList;
	}

	internal sealed class VectorOptions {
		
		internal static readonly VectorOptions fontList;
	}

	internal sealed class VectorProvider {
		
		protected internal static readonly VectorProvider fontList;
	}

	internal sealed class VectorSettings {
		
		internal static readonly VectorSettings fontList;
	}

	internal sealed class VectorStack {
		
		protected internal static readonly VectorStack fontList;
	}

	internal sealed class VectorTree {
		
		protected internal static readonly VectorTree fontList;
	}

	internal sealed class ViewFactory {
		
		internal static readonly ViewFactory fontList;
	}

	internal sealed class ViewSerializer {
		
		protected internal static readonly ViewSerializer fontList;
	}

	internal sealed class WindowInfo {
		
		internal static readonly WindowInfo fontList;
	}

	internal sealed class WindowLoader {
		
		internal static readonly WindowLoader fontList;
	}

	internal sealed class WindowQueue {
		
		protected internal static readonly WindowQueue fontList;
	}

	internal sealed class WindowSet {
		
		protected internal static readonly WindowSet fontList;
	}

	internal sealed class WindowStack {
		
		/// <summary>
		/// Unlike its neighbours, this field is writable and typed EditorConverter rather than
		/// WindowStack; it holds null until something assigns it.
		/// </summary>
		internal static EditorConverter fontList;
	}

	internal sealed class XmlFile {
		
		protected internal static readonly XmlFile fontList;
	}

	internal sealed class XmlFileContext {
		
		protected internal static readonly XmlFileContext fontList;
	}

	internal sealed class XmlFileFactory {
		
		protected internal static readonly XmlFileFactory fontList;
	}

	internal sealed class XmlFileProvider {
		
		internal static readonly XmlFileProvider fontList;
	}

	internal sealed class XmlFileQueue {
		
		internal static readonly XmlFileQueue fontList;
	}

	internal sealed class XmlFileSerializer {
		
		internal static readonly XmlFileSerializer fontList;
	}

	internal sealed class XmlFileStream {
		
		protected internal static readonly XmlFileStream fontList;
	}

	/// <summary>
	/// Follows the 0, 1, 2 pattern, so default(XmlFileType) is fontList.
	/// </summary>
	internal enum XmlFileType {
		fontList = 0,
		windowSet = 1,
		parentUserData = 2,
	}
}
