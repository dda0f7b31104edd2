/*
 * Declares a public string constant and eight private static dictionaries mapping strings to
 * integers, shared by all parts of this partial class.
 */
using System.Collections.Generic;

public partial class ConstantReelsDefinitions
{
    public const string VARIABLE = "VARIABLE";

    /// <summary>
    /// With no initializer here, each field holds null until some code assigns it.
    /// </summary>
    static Dictionary<string, int> equal_icon_dic_31;
    static Dictionary<string, int> equal_icon_dic_32;
    static Dictionary<string, int> equal_icon_dic_33;
    static Dictionary<string, int> equal_icon_dic_34;
    static Dictionary<string, int> equal_icon_dic_35;
    static Dictionary<string, int> equal_icon_dic_36;
    static Dictionary<string, int> equal_icon_dic_37;
    static Dictionary<string, int> equal_icon_dic_38;
}
