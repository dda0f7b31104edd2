// Stand-in for ParadoxNotion's ReflectionTools and StringUtils helpers (outside library, not rebuilt): only the
// calls the graph nodes make, used to name ports after types and parameters.
using System;
using System.Linq;
using System.Text;

namespace ParadoxNotion{

	public static class ReflectionTools{

		public static Type RTMakeGenericType(Type type, Type[] typeArgs){
			return type.MakeGenericType(typeArgs);
		}

		///A readable type name for port titles: "Transform", "List<Int32>", "ResultSymbolData[][]".
		public static string FriendlyName(Type type){
			if (type == null){
				return "NULL";
			}
			if (type.IsArray){
				return FriendlyName(type.GetElementType()) + "[" + new string(',', type.GetArrayRank() - 1) + "]";
			}
			if (!type.IsGenericType){
				return type.Name;
			}
			var name = type.Name;
			var tick = name.IndexOf('`');
			if (tick >= 0){
				name = name.Substring(0, tick);
			}
			return name + "<" + string.Join(", ", type.GetGenericArguments().Select(t => FriendlyName(t))) + ">";
		}
	}

	public static class StringUtils{

		///"hasBonus" becomes "Has Bonus", "itemID" becomes "Item ID": the first letter is raised and a space is put
		///before each capital that starts a new word.
		public static string SplitCamelCase(string s){
			if (string.IsNullOrEmpty(s)){
				return s;
			}
			var sb = new StringBuilder(s.Length + 4);
			for (int i = 0; i < s.Length; i++){
				var c = s[i];
				if (i == 0){
					sb.Append(char.ToUpperInvariant(c));
					continue;
				}
				var prev = s[i - 1];
				var nextIsLower = i + 1 < s.Length && char.IsLower(s[i + 1]);
				if (char.IsUpper(c) && prev != ' ' && prev != '_' && (char.IsLower(prev) || char.IsDigit(prev) || (char.IsUpper(prev) && nextIsLower))){
					sb.Append(' ');
				}
				sb.Append(c == '_' ? ' ' : c);
			}
			return sb.ToString().Trim();
		}
	}
}
