// Stand-in for ParadoxNotion.Design's editor attributes (the graph editor is not rebuilt): they only label
// node types and fields for the editor, so they carry their values and nothing reads them at run time.
using System;

namespace ParadoxNotion.Design{

	///Menu path under which a node type is listed.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public class CategoryAttribute : Attribute{
		public readonly string category;
		public CategoryAttribute(string category){
			this.category = category;
		}
	}

	///Title shown for a node type instead of its class name.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public class NameAttribute : Attribute{
		public readonly string name;
		public NameAttribute(string name){
			this.name = name;
		}
	}

	///Help text of a node type.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public class DescriptionAttribute : Attribute{
		public readonly string description;
		public DescriptionAttribute(string description){
			this.description = description;
		}
	}

	///Colour of a node type in the editor, as a hex string such as "ed53aa".
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public class ColorAttribute : Attribute{
		public readonly string hexColor;
		public ColorAttribute(string hexColor){
			this.hexColor = hexColor;
		}
	}

	///Keeps a node type out of the editor's node menu.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public class DoNotListAttribute : Attribute{}

	///Shows a string field as a tag picker.
	[AttributeUsage(AttributeTargets.Field)]
	public class TagFieldAttribute : Attribute{}

	///Lists a generic node type once per type of the editor's preferred type list.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public class AppendListTypesAttribute : Attribute{}
}
