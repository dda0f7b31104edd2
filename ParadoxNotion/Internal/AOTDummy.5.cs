/*
 * Forces concrete instantiations of six FlowCanvas generic node types into the compiled assembly
 * by declaring one empty private subclass per closed generic base inside the partial class
 * AOTDummy. A class declaration must name its base with concrete type arguments, so each line puts
 * a constructed type such as FlowCanvas.Nodes.RemoveListItem<UnityEngine.Vector3> into the
 * assembly metadata. An ahead-of-time compiler such as Unity's IL2CPP can then see that
 * instantiation and generate native code for it. The nested classes have no members and share no
 * state. They are grouped by base node type, and within each group the type arguments follow one
 * fixed order.
 */
namespace ParadoxNotion.Internal
{
    internal partial class AOTDummy
    {
        /// <summary>
        /// Each class name is built from its base type and type argument by replacing dots with
        /// underscores, so FlowCanvas.Nodes.RelayValueInput&lt;UnityEngine.Rect&gt; becomes
        /// FlowCanvas_Nodes_RelayValueInput_UnityEngine_Rect. This RelayValueInput group begins at
        /// UnityEngine.Rect and runs through the shared order to UnityEngine.LayerMask, which makes
        /// 13 entries. The empty body means each subclass inherits everything from its base and
        /// adds nothing.
        /// </summary>
        private class FlowCanvas_Nodes_RelayValueInput_UnityEngine_Rect : FlowCanvas.Nodes.RelayValueInput<UnityEngine.Rect> { }
        private class FlowCanvas_Nodes_RelayValueInput_UnityEngine_ContactPoint : FlowCanvas.Nodes.RelayValueInput<UnityEngine.ContactPoint> { }
        private class FlowCanvas_Nodes_RelayValueInput_UnityEngine_ContactPoint2D : FlowCanvas.Nodes.RelayValueInput<UnityEngine.ContactPoint2D> { }
        private class FlowCanvas_Nodes_RelayValueInput_UnityEngine_Collision : FlowCanvas.Nodes.RelayValueInput<UnityEngine.Collision> { }
        private class FlowCanvas_Nodes_RelayValueInput_UnityEngine_Collision2D : FlowCanvas.Nodes.RelayValueInput<UnityEngine.Collision2D> { }
        private class FlowCanvas_Nodes_RelayValueInput_UnityEngine_RaycastHit : FlowCanvas.Nodes.RelayValueInput<UnityEngine.RaycastHit> { }
        private class FlowCanvas_Nodes_RelayValueInput_UnityEngine_RaycastHit2D : FlowCanvas.Nodes.RelayValueInput<UnityEngine.RaycastHit2D> { }
        private class FlowCanvas_Nodes_RelayValueInput_UnityEngine_Space : FlowCanvas.Nodes.RelayValueInput<UnityEngine.Space> { }
        /// <summary>
        /// Point is written without a namespace, so it binds by ordinary name lookup, starting from
        /// inside AOTDummy and moving outward through ParadoxNotion.Internal and ParadoxNotion to
        /// the global namespace. If a type named Point is ever declared at one of those inner
        /// levels, every Point line in this class will bind to it instead. The name segment is
        /// simply Point because the written name has no dots to replace.
        /// </summary>
        private class FlowCanvas_Nodes_RelayValueInput_Point : FlowCanvas.Nodes.RelayValueInput<Point> { }
        /// <summary>
        /// The qualified name OddsData.SYMBOLS becomes OddsData_SYMBOLS under the dot-to-underscore
        /// rule. It keeps its exact casing, so a search for this type argument across the groups
        /// should use that spelling.
        /// </summary>
        private class FlowCanvas_Nodes_RelayValueInput_OddsData_SYMBOLS : FlowCanvas.Nodes.RelayValueInput<OddsData.SYMBOLS> { }
        /// <summary>
        /// The C# keyword aliases appear in class names under their System type names. For example,
        /// double produces System_Double here, and long on the next line produces System_Int64. A
        /// new keyword-typed entry should follow the same convention so that it sorts and searches
        /// like the others.
        /// </summary>
        private class FlowCanvas_Nodes_RelayValueInput_System_Double : FlowCanvas.Nodes.RelayValueInput<double> { }
        private class FlowCanvas_Nodes_RelayValueInput_System_Int64 : FlowCanvas.Nodes.RelayValueInput<long> { }
        /// <summary>
        /// UnityEngine.LayerMask is the last type argument in each group that runs the full order.
        /// A new type argument added to that order would go after it in every group where it is
        /// needed.
        /// </summary>
        private class FlowCanvas_Nodes_RelayValueInput_UnityEngine_LayerMask : FlowCanvas.Nodes.RelayValueInput<UnityEngine.LayerMask> { }

        /// <summary>
        /// This RelayValueOutput group holds the complete shared order of 23 type arguments: bool,
        /// float, int, Vector2, Vector3, Vector4, Quaternion, Keyframe, Bounds, Color, Rect,
        /// ContactPoint, ContactPoint2D, Collision, Collision2D, RaycastHit, RaycastHit2D, Space,
        /// Point, OddsData.SYMBOLS, double, long and LayerMask. Nested type names must be unique
        /// within AOTDummy, so two lines with the same name fail to compile. Any new line needs a
        /// name that is not already used in the class.
        /// </summary>
        private class FlowCanvas_Nodes_RelayValueOutput_System_Boolean : FlowCanvas.Nodes.RelayValueOutput<bool> { }
        /// <summary>
        /// float appears in names as System_Single, just as bool appears as System_Boolean on the
        /// line above and int as System_Int32 on the next line. Each name uses the runtime type
        /// name rather than the C# keyword.
        /// </summary>
        private class FlowCanvas_Nodes_RelayValueOutput_System_Single : FlowCanvas.Nodes.RelayValueOutput<float> { }
        private class FlowCanvas_Nodes_RelayValueOutput_System_Int32 : FlowCanvas.Nodes.RelayValueOutput<int> { }
        private class FlowCanvas_Nodes_RelayValueOutput_UnityEngine_Vector2 : FlowCanvas.Nodes.RelayValueOutput<UnityEngine.Vector2> { }
        private class FlowCanvas_Nodes_RelayValueOutput_UnityEngine_Vector3 : FlowCanvas.Nodes.RelayValueOutput<UnityEngine.Vector3> { }
        private class FlowCanvas_Nodes_RelayValueOutput_UnityEngine_Vector4 : FlowCanvas.Nodes.RelayValueOutput<UnityEngine.Vector4> { }
        private class FlowCanvas_Nodes_RelayValueOutput_UnityEngine_Quaternion : FlowCanvas.Nodes.RelayValueOutput<UnityEngine.Quaternion> { }
        private class FlowCanvas_Nodes_RelayValueOutput_UnityEngine_Keyframe : FlowCanvas.Nodes.RelayValueOutput<UnityEngine.Keyframe> { }
        private class FlowCanvas_Nodes_RelayValueOutput_UnityEngine_Bounds : FlowCanvas.Nodes.RelayValueOutput<UnityEngine.Bounds> { }
        private class FlowCanvas_Nodes_RelayValueOutput_UnityEngine_Color : FlowCanvas.Nodes.RelayValueOutput<UnityEngine.Color> { }
        private class FlowCanvas_Nodes_RelayValueOutput_UnityEngine_Rect : FlowCanvas.Nodes.RelayValueOutput<UnityEngine.Rect> { }
        private class FlowCanvas_Nodes_RelayValueOutput_UnityEngine_ContactPoint : FlowCanvas.Nodes.RelayValueOutput<UnityEngine.ContactPoint> { }
        private class FlowCanvas_Nodes_RelayValueOutput_UnityEngine_ContactPoint2D : FlowCanvas.Nodes.RelayValueOutput<UnityEngine.ContactPoint2D> { }
        private class FlowCanvas_Nodes_RelayValueOutput_UnityEngine_Collision : FlowCanvas.Nodes.RelayValueOutput<UnityEngine.Collision> { }
        private class FlowCanvas_Nodes_RelayValueOutput_UnityEngine_Collision2D : FlowCanvas.Nodes.RelayValueOutput<UnityEngine.Collision2D> { }
        private class FlowCanvas_Nodes_RelayValueOutput_UnityEngine_RaycastHit : FlowCanvas.Nodes.RelayValueOutput<UnityEngine.RaycastHit> { }
        private class FlowCanvas_Nodes_RelayValueOutput_UnityEngine_RaycastHit2D : FlowCanvas.Nodes.RelayValueOutput<UnityEngine.RaycastHit2D> { }
        private class FlowCanvas_Nodes_RelayValueOutput_UnityEngine_Space : FlowCanvas.Nodes.RelayValueOutput<UnityEngine.Space> { }
        private class FlowCanvas_Nodes_RelayValueOutput_Point : FlowCanvas.Nodes.RelayValueOutput<Point> { }
        private class FlowCanvas_Nodes_RelayValueOutput_OddsData_SYMBOLS : FlowCanvas.Nodes.RelayValueOutput<OddsData.SYMBOLS> { }
        private class FlowCanvas_Nodes_RelayValueOutput_System_Double : FlowCanvas.Nodes.RelayValueOutput<double> { }
        private class FlowCanvas_Nodes_RelayValueOutput_System_Int64 : FlowCanvas.Nodes.RelayValueOutput<long> { }
        private class FlowCanvas_Nodes_RelayValueOutput_UnityEngine_LayerMask : FlowCanvas.Nodes.RelayValueOutput<UnityEngine.LayerMask> { }

        /// <summary>
        /// The RemoveListItem group repeats all 23 type arguments in the shared order. A derived
        /// class with no constructor and no members compiles only under three conditions: its base
        /// is not sealed, the base has a parameterless constructor it can reach, and the base has
        /// no abstract member left without an implementation. Any change to these generic node
        /// bases must keep those conditions, or every line in that group stops compiling.
        /// </summary>
        private class FlowCanvas_Nodes_RemoveListItem_System_Boolean : FlowCanvas.Nodes.RemoveListItem<bool> { }
        private class FlowCanvas_Nodes_RemoveListItem_System_Single : FlowCanvas.Nodes.RemoveListItem<float> { }
        private class FlowCanvas_Nodes_RemoveListItem_System_Int32 : FlowCanvas.Nodes.RemoveListItem<int> { }
        private class FlowCanvas_Nodes_RemoveListItem_UnityEngine_Vector2 : FlowCanvas.Nodes.RemoveListItem<UnityEngine.Vector2> { }
        private class FlowCanvas_Nodes_RemoveListItem_UnityEngine_Vector3 : FlowCanvas.Nodes.RemoveListItem<UnityEngine.Vector3> { }
        private class FlowCanvas_Nodes_RemoveListItem_UnityEngine_Vector4 : FlowCanvas.Nodes.RemoveListItem<UnityEngine.Vector4> { }
        private class FlowCanvas_Nodes_RemoveListItem_UnityEngine_Quaternion : FlowCanvas.Nodes.RemoveListItem<UnityEngine.Quaternion> { }
        private class FlowCanvas_Nodes_RemoveListItem_UnityEngine_Keyframe : FlowCanvas.Nodes.RemoveListItem<UnityEngine.Keyframe> { }
        private class FlowCanvas_Nodes_RemoveListItem_UnityEngine_Bounds : FlowCanvas.Nodes.RemoveListItem<UnityEngine.Bounds> { }
        private class FlowCanvas_Nodes_RemoveListItem_UnityEngine_Color : FlowCanvas.Nodes.RemoveListItem<UnityEngine.Color> { }
        private class FlowCanvas_Nodes_RemoveListItem_UnityEngine_Rect : FlowCanvas.Nodes.RemoveListItem<UnityEngine.Rect> { }
        private class FlowCanvas_Nodes_RemoveListItem_UnityEngine_ContactPoint : FlowCanvas.Nodes.RemoveListItem<UnityEngine.ContactPoint> { }
        private class FlowCanvas_Nodes_RemoveListItem_UnityEngine_ContactPoint2D : FlowCanvas.Nodes.RemoveListItem<UnityEngine.ContactPoint2D> { }
        private class FlowCanvas_Nodes_RemoveListItem_UnityEngine_Collision : FlowCanvas.Nodes.RemoveListItem<UnityEngine.Collision> { }
        private class FlowCanvas_Nodes_RemoveListItem_UnityEngine_Collision2D : FlowCanvas.Nodes.RemoveListItem<UnityEngine.Collision2D> { }
        private class FlowCanvas_Nodes_RemoveListItem_UnityEngine_RaycastHit : FlowCanvas.Nodes.RemoveListItem<UnityEngine.RaycastHit> { }
        private class FlowCanvas_Nodes_RemoveListItem_UnityEngine_RaycastHit2D : FlowCanvas.Nodes.RemoveListItem<UnityEngine.RaycastHit2D> { }
        private class FlowCanvas_Nodes_RemoveListItem_UnityEngine_Space : FlowCanvas.Nodes.RemoveListItem<UnityEngine.Space> { }
        private class FlowCanvas_Nodes_RemoveListItem_Point : FlowCanvas.Nodes.RemoveListItem<Point> { }
        private class FlowCanvas_Nodes_RemoveListItem_OddsData_SYMBOLS : FlowCanvas.Nodes.RemoveListItem<OddsData.SYMBOLS> { }
        private class FlowCanvas_Nodes_RemoveListItem_System_Double : FlowCanvas.Nodes.RemoveListItem<double> { }
        private class FlowCanvas_Nodes_RemoveListItem_System_Int64 : FlowCanvas.Nodes.RemoveListItem<long> { }
        private class FlowCanvas_Nodes_RemoveListItem_UnityEngine_LayerMask : FlowCanvas.Nodes.RemoveListItem<UnityEngine.LayerMask> { }

        /// <summary>
        /// The RemoveListItemAt group lists the same 23 type arguments in the same order as the
        /// RemoveListItem group. Because the two groups line up by position, an entry missing from
        /// one of them is easy to spot.
        /// </summary>
        private class FlowCanvas_Nodes_RemoveListItemAt_System_Boolean : FlowCanvas.Nodes.RemoveListItemAt<bool> { }
        private class FlowCanvas_Nodes_RemoveListItemAt_System_Single : FlowCanvas.Nodes.RemoveListItemAt<float> { }
        private class FlowCanvas_Nodes_RemoveListItemAt_System_Int32 : FlowCanvas.Nodes.RemoveListItemAt<int> { }
        private class FlowCanvas_Nodes_RemoveListItemAt_UnityEngine_Vector2 : FlowCanvas.Nodes.RemoveListItemAt<UnityEngine.Vector2> { }
        private class FlowCanvas_Nodes_RemoveListItemAt_UnityEngine_Vector3 : FlowCanvas.Nodes.RemoveListItemAt<UnityEngine.Vector3> { }
        private class FlowCanvas_Nodes_RemoveListItemAt_UnityEngine_Vector4 : FlowCanvas.Nodes.RemoveListItemAt<UnityEngine.Vector4> { }
        private class FlowCanvas_Nodes_RemoveListItemAt_UnityEngine_Quaternion : FlowCanvas.Nodes.RemoveListItemAt<UnityEngine.Quaternion> { }
        private class FlowCanvas_Nodes_RemoveListItemAt_UnityEngine_Keyframe : FlowCanvas.Nodes.RemoveListItemAt<UnityEngine.Keyframe> { }
        private class FlowCanvas_Nodes_RemoveListItemAt_UnityEngine_Bounds : FlowCanvas.Nodes.RemoveListItemAt<UnityEngine.Bounds> { }
        private class FlowCanvas_Nodes_RemoveListItemAt_UnityEngine_Color : FlowCanvas.Nodes.RemoveListItemAt<UnityEngine.Color> { }
        private class FlowCanvas_Nodes_RemoveListItemAt_UnityEngine_Rect : FlowCanvas.Nodes.RemoveListItemAt<UnityEngine.Rect> { }
        private class FlowCanvas_Nodes_RemoveListItemAt_UnityEngine_ContactPoint : FlowCanvas.Nodes.RemoveListItemAt<UnityEngine.ContactPoint> { }
        private class FlowCanvas_Nodes_RemoveListItemAt_UnityEngine_ContactPoint2D : FlowCanvas.Nodes.RemoveListItemAt<UnityEngine.ContactPoint2D> { }
        private class FlowCanvas_Nodes_RemoveListItemAt_UnityEngine_Collision : FlowCanvas.Nodes.RemoveListItemAt<UnityEngine.Collision> { }
        private class FlowCanvas_Nodes_RemoveListItemAt_UnityEngine_Collision2D : FlowCanvas.Nodes.RemoveListItemAt<UnityEngine.Collision2D> { }
        private class FlowCanvas_Nodes_RemoveListItemAt_UnityEngine_RaycastHit : FlowCanvas.Nodes.RemoveListItemAt<UnityEngine.RaycastHit> { }
        private class FlowCanvas_Nodes_RemoveListItemAt_UnityEngine_RaycastHit2D : FlowCanvas.Nodes.RemoveListItemAt<UnityEngine.RaycastHit2D> { }
        private class FlowCanvas_Nodes_RemoveListItemAt_UnityEngine_Space : FlowCanvas.Nodes.RemoveListItemAt<UnityEngine.Space> { }
        private class FlowCanvas_Nodes_RemoveListItemAt_Point : FlowCanvas.Nodes.RemoveListItemAt<Point> { }
        private class FlowCanvas_Nodes_RemoveListItemAt_OddsData_SYMBOLS : FlowCanvas.Nodes.RemoveListItemAt<OddsData.SYMBOLS> { }
        private class FlowCanvas_Nodes_RemoveListItemAt_System_Double : FlowCanvas.Nodes.RemoveListItemAt<double> { }
        private class FlowCanvas_Nodes_RemoveListItemAt_System_Int64 : FlowCanvas.Nodes.RemoveListItemAt<long> { }
        private class FlowCanvas_Nodes_RemoveListItemAt_UnityEngine_LayerMask : FlowCanvas.Nodes.RemoveListItemAt<UnityEngine.LayerMask> { }

        /// <summary>
        /// The SendEvent group again covers the full 23-entry order from bool to
        /// UnityEngine.LayerMask. Each line closes the generic SendEvent node over one payload
        /// type.
        /// </summary>
        private class FlowCanvas_Nodes_SendEvent_System_Boolean : FlowCanvas.Nodes.SendEvent<bool> { }
        private class FlowCanvas_Nodes_SendEvent_System_Single : FlowCanvas.Nodes.SendEvent<float> { }
        private class FlowCanvas_Nodes_SendEvent_System_Int32 : FlowCanvas.Nodes.SendEvent<int> { }
        private class FlowCanvas_Nodes_SendEvent_UnityEngine_Vector2 : FlowCanvas.Nodes.SendEvent<UnityEngine.Vector2> { }
        private class FlowCanvas_Nodes_SendEvent_UnityEngine_Vector3 : FlowCanvas.Nodes.SendEvent<UnityEngine.Vector3> { }
        private class FlowCanvas_Nodes_SendEvent_UnityEngine_Vector4 : FlowCanvas.Nodes.SendEvent<UnityEngine.Vector4> { }
        private class FlowCanvas_Nodes_SendEvent_UnityEngine_Quaternion : FlowCanvas.Nodes.SendEvent<UnityEngine.Quaternion> { }
        private class FlowCanvas_Nodes_SendEvent_UnityEngine_Keyframe : FlowCanvas.Nodes.SendEvent<UnityEngine.Keyframe> { }
        private class FlowCanvas_Nodes_SendEvent_UnityEngine_Bounds : FlowCanvas.Nodes.SendEvent<UnityEngine.Bounds> { }
        private class FlowCanvas_Nodes_SendEvent_UnityEngine_Color : FlowCanvas.Nodes.SendEvent<UnityEngine.Color> { }
        private class FlowCanvas_Nodes_SendEvent_UnityEngine_Rect : FlowCanvas.Nodes.SendEvent<UnityEngine.Rect> { }
        private class FlowCanvas_Nodes_SendEvent_UnityEngine_ContactPoint : FlowCanvas.Nodes.SendEvent<UnityEngine.ContactPoint> { }
        private class FlowCanvas_Nodes_SendEvent_UnityEngine_ContactPoint2D : FlowCanvas.Nodes.SendEvent<UnityEngine.ContactPoint2D> { }
        private class FlowCanvas_Nodes_SendEvent_UnityEngine_Collision : FlowCanvas.Nodes.SendEvent<UnityEngine.Collision> { }
        private class FlowCanvas_Nodes_SendEvent_UnityEngine_Collision2D : FlowCanvas.Nodes.SendEvent<UnityEngine.Collision2D> { }
        private class FlowCanvas_Nodes_SendEvent_UnityEngine_RaycastHit : FlowCanvas.Nodes.SendEvent<UnityEngine.RaycastHit> { }
        private class FlowCanvas_Nodes_SendEvent_UnityEngine_RaycastHit2D : FlowCanvas.Nodes.SendEvent<UnityEngine.RaycastHit2D> { }
        private class FlowCanvas_Nodes_SendEvent_UnityEngine_Space : FlowCanvas.Nodes.SendEvent<UnityEngine.Space> { }
        private class FlowCanvas_Nodes_SendEvent_Point : FlowCanvas.Nodes.SendEvent<Point> { }
        private class FlowCanvas_Nodes_SendEvent_OddsData_SYMBOLS : FlowCanvas.Nodes.SendEvent<OddsData.SYMBOLS> { }
        private class FlowCanvas_Nodes_SendEvent_System_Double : FlowCanvas.Nodes.SendEvent<double> { }
        private class FlowCanvas_Nodes_SendEvent_System_Int64 : FlowCanvas.Nodes.SendEvent<long> { }
        private class FlowCanvas_Nodes_SendEvent_UnityEngine_LayerMask : FlowCanvas.Nodes.SendEvent<UnityEngine.LayerMask> { }

        /// <summary>
        /// The SendGlobalEvent group follows the same order but stops after UnityEngine.Collision,
        /// so it has 14 entries. Collision2D, RaycastHit, RaycastHit2D, Space, Point,
        /// OddsData.SYMBOLS, double, long and LayerMask have no SendGlobalEvent entry among these
        /// lines.
        /// </summary>
        private class FlowCanvas_Nodes_SendGlobalEvent_System_Boolean : FlowCanvas.Nodes.SendGlobalEvent<bool> { }
        private class FlowCanvas_Nodes_SendGlobalEvent_System_Single : FlowCanvas.Nodes.SendGlobalEvent<float> { }
        private class FlowCanvas_Nodes_SendGlobalEvent_System_Int32 : FlowCanvas.Nodes.SendGlobalEvent<int> { }
        private class FlowCanvas_Nodes_SendGlobalEvent_UnityEngine_Vector2 : FlowCanvas.Nodes.SendGlobalEvent<UnityEngine.Vector2> { }
        private class FlowCanvas_Nodes_SendGlobalEvent_UnityEngine_Vector3 : FlowCanvas.Nodes.SendGlobalEvent<UnityEngine.Vector3> { }
        private class FlowCanvas_Nodes_SendGlobalEvent_UnityEngine_Vector4 : FlowCanvas.Nodes.SendGlobalEvent<UnityEngine.Vector4> { }
        private class FlowCanvas_Nodes_SendGlobalEvent_UnityEngine_Quaternion : FlowCanvas.Nodes.SendGlobalEvent<UnityEngine.Quaternion> { }
        private class FlowCanvas_Nodes_SendGlobalEvent_UnityEngine_Keyframe : FlowCanvas.Nodes.SendGlobalEvent<UnityEngine.Keyframe> { }
        private class FlowCanvas_Nodes_SendGlobalEvent_UnityEngine_Bounds : FlowCanvas.Nodes.SendGlobalEvent<UnityEngine.Bounds> { }
        private class FlowCanvas_Nodes_SendGlobalEvent_UnityEngine_Color : FlowCanvas.Nodes.SendGlobalEvent<UnityEngine.Color> { }
        private class FlowCanvas_Nodes_SendGlobalEvent_UnityEngine_Rect : FlowCanvas.Nodes.SendGlobalEvent<UnityEngine.Rect> { }
        private class FlowCanvas_Nodes_SendGlobalEvent_UnityEngine_ContactPoint : FlowCanvas.Nodes.SendGlobalEvent<UnityEngine.ContactPoint> { }
        private class FlowCanvas_Nodes_SendGlobalEvent_UnityEngine_ContactPoint2D : FlowCanvas.Nodes.SendGlobalEvent<UnityEngine.ContactPoint2D> { }
        private class FlowCanvas_Nodes_SendGlobalEvent_UnityEngine_Collision : FlowCanvas.Nodes.SendGlobalEvent<UnityEngine.Collision> { }
    }
}
