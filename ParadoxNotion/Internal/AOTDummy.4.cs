/*
 * Makes the compiler emit closed generic node types ahead of time by declaring one empty nested
 * subclass for each pairing of a FlowCanvas node base with a type argument. No member is called
 * and no state is held. Each declaration only makes sure a constructed base type, such as
 * ReadFlowParameter<Vector3>, exists in the built assembly, so ahead-of-time code generation
 * covers it. ReadFlowParameter, PickValue, Identity, InsertListItem and GetVariable each take the
 * same 23 type arguments in the same order. RelayValueInput takes the first ten of those, and
 * GetRandomListItem takes LayerMask alone.
 */
namespace ParadoxNotion.Internal {

	//Note this is used to help Systems that use Reflection.Emit, like JsonFx to support AOT's limitations without
	//modyfing its source.
    partial class AOTDummy {

		//Generic ReadFlowParameter
	    class FlowCanvas_Nodes_ReadFlowParameter_System_Boolean : FlowCanvas.Nodes.ReadFlowParameter<System.Boolean> {}
	    /// <summary>
	    /// Each class is named from the base's full name and the argument's full name, with the
	    /// dots turned into underscores. For example, ReadFlowParameter&lt;UnityEngine.Vector2&gt;
	    /// becomes FlowCanvas_Nodes_ReadFlowParameter_UnityEngine_Vector2. Keeping this scheme
	    /// stops two nested classes from clashing, because a clash would stop the build. Because
	    /// each class has no body, the build also depends on the base being unsealed, having an
	    /// accessible parameterless constructor, and accepting the argument under any constraint
	    /// the base declares.
	    /// </summary>
	    class FlowCanvas_Nodes_ReadFlowParameter_System_Single : FlowCanvas.Nodes.ReadFlowParameter<System.Single> {}
	    class FlowCanvas_Nodes_ReadFlowParameter_System_Int32 : FlowCanvas.Nodes.ReadFlowParameter<System.Int32> {}
	    /// <summary>
	    /// Nested classes with no access modifier are private to AOTDummy, so nothing else can
	    /// refer to these names. Their only effect is the closed base type each one names, such as
	    /// ReadFlowParameter&lt;Vector2&gt; here.
	    /// </summary>
	    class FlowCanvas_Nodes_ReadFlowParameter_UnityEngine_Vector2 : FlowCanvas.Nodes.ReadFlowParameter<UnityEngine.Vector2> {}
	    class FlowCanvas_Nodes_ReadFlowParameter_UnityEngine_Vector3 : FlowCanvas.Nodes.ReadFlowParameter<UnityEngine.Vector3> {}
	    class FlowCanvas_Nodes_ReadFlowParameter_UnityEngine_Vector4 : FlowCanvas.Nodes.ReadFlowParameter<UnityEngine.Vector4> {}
	    class FlowCanvas_Nodes_ReadFlowParameter_UnityEngine_Quaternion : FlowCanvas.Nodes.ReadFlowParameter<UnityEngine.Quaternion> {}
	    class FlowCanvas_Nodes_ReadFlowParameter_UnityEngine_Keyframe : FlowCanvas.Nodes.ReadFlowParameter<UnityEngine.Keyframe> {}
	    class FlowCanvas_Nodes_ReadFlowParameter_UnityEngine_Bounds : FlowCanvas.Nodes.ReadFlowParameter<UnityEngine.Bounds> {}
	    class FlowCanvas_Nodes_ReadFlowParameter_UnityEngine_Color : FlowCanvas.Nodes.ReadFlowParameter<UnityEngine.Color> {}
	    class FlowCanvas_Nodes_ReadFlowParameter_UnityEngine_Rect : FlowCanvas.Nodes.ReadFlowParameter<UnityEngine.Rect> {}
	    class FlowCanvas_Nodes_ReadFlowParameter_UnityEngine_ContactPoint : FlowCanvas.Nodes.ReadFlowParameter<UnityEngine.ContactPoint> {}
	    class FlowCanvas_Nodes_ReadFlowParameter_UnityEngine_ContactPoint2D : FlowCanvas.Nodes.ReadFlowParameter<UnityEngine.ContactPoint2D> {}
	    class FlowCanvas_Nodes_ReadFlowParameter_UnityEngine_Collision : FlowCanvas.Nodes.ReadFlowParameter<UnityEngine.Collision> {}
	    class FlowCanvas_Nodes_ReadFlowParameter_UnityEngine_Collision2D : FlowCanvas.Nodes.ReadFlowParameter<UnityEngine.Collision2D> {}
	    class FlowCanvas_Nodes_ReadFlowParameter_UnityEngine_RaycastHit : FlowCanvas.Nodes.ReadFlowParameter<UnityEngine.RaycastHit> {}
	    class FlowCanvas_Nodes_ReadFlowParameter_UnityEngine_RaycastHit2D : FlowCanvas.Nodes.ReadFlowParameter<UnityEngine.RaycastHit2D> {}
	    /// <summary>
	    /// Space is an engine enum. It still gets its own closed type, because each distinct type
	    /// argument is a separate constructed generic type.
	    /// </summary>
	    class FlowCanvas_Nodes_ReadFlowParameter_UnityEngine_Space : FlowCanvas.Nodes.ReadFlowParameter<UnityEngine.Space> {}
	    /// <summary>
	    /// Point is named without a namespace, and the file has no using directives. The compiler
	    /// therefore looks for it in ParadoxNotion.Internal, then ParadoxNotion, then the global
	    /// namespace. If Point is moved out of all three, every line that uses it stops compiling.
	    /// </summary>
	    class FlowCanvas_Nodes_ReadFlowParameter_Point : FlowCanvas.Nodes.ReadFlowParameter<Point> {}
	    /// <summary>
	    /// OddsData.SYMBOLS is resolved the same way as Point, through the enclosing namespaces and
	    /// then the global one. It must stay reachable from here in every group that lists it:
	    /// ReadFlowParameter, PickValue, Identity, InsertListItem and GetVariable.
	    /// </summary>
	    class FlowCanvas_Nodes_ReadFlowParameter_OddsData_SYMBOLS : FlowCanvas.Nodes.ReadFlowParameter<OddsData.SYMBOLS> {}
	    /// <summary>
	    /// Double, Int64 and LayerMask come after the project types, but the order has no effect.
	    /// Declaration order of nested classes changes nothing at run time, so new arguments can go
	    /// anywhere in a group.
	    /// </summary>
	    class FlowCanvas_Nodes_ReadFlowParameter_System_Double : FlowCanvas.Nodes.ReadFlowParameter<System.Double> {}
	    class FlowCanvas_Nodes_ReadFlowParameter_System_Int64 : FlowCanvas.Nodes.ReadFlowParameter<System.Int64> {}
	    class FlowCanvas_Nodes_ReadFlowParameter_UnityEngine_LayerMask : FlowCanvas.Nodes.ReadFlowParameter<UnityEngine.LayerMask> {}

		//Generic RelayValueInput
	    class FlowCanvas_Nodes_RelayValueInput_System_Boolean : FlowCanvas.Nodes.RelayValueInput<System.Boolean> {}
	    /// <summary>
	    /// RelayValueInput covers only Boolean through Color, the first ten arguments of the longer
	    /// groups. Closed forms for Rect, the contact, collision and raycast types, Space, Point,
	    /// OddsData.SYMBOLS, Double, Int64 and LayerMask are not declared for this base. Adding an
	    /// argument to one group does not add it to any other.
	    /// </summary>
	    class FlowCanvas_Nodes_RelayValueInput_System_Single : FlowCanvas.Nodes.RelayValueInput<System.Single> {}
	    class FlowCanvas_Nodes_RelayValueInput_System_Int32 : FlowCanvas.Nodes.RelayValueInput<System.Int32> {}
	    class FlowCanvas_Nodes_RelayValueInput_UnityEngine_Vector2 : FlowCanvas.Nodes.RelayValueInput<UnityEngine.Vector2> {}
	    class FlowCanvas_Nodes_RelayValueInput_UnityEngine_Vector3 : FlowCanvas.Nodes.RelayValueInput<UnityEngine.Vector3> {}
	    class FlowCanvas_Nodes_RelayValueInput_UnityEngine_Vector4 : FlowCanvas.Nodes.RelayValueInput<UnityEngine.Vector4> {}
	    class FlowCanvas_Nodes_RelayValueInput_UnityEngine_Quaternion : FlowCanvas.Nodes.RelayValueInput<UnityEngine.Quaternion> {}
	    class FlowCanvas_Nodes_RelayValueInput_UnityEngine_Keyframe : FlowCanvas.Nodes.RelayValueInput<UnityEngine.Keyframe> {}
	    class FlowCanvas_Nodes_RelayValueInput_UnityEngine_Bounds : FlowCanvas.Nodes.RelayValueInput<UnityEngine.Bounds> {}
	    class FlowCanvas_Nodes_RelayValueInput_UnityEngine_Color : FlowCanvas.Nodes.RelayValueInput<UnityEngine.Color> {}
		
		
		//Generic PickValue
	    class FlowCanvas_Nodes_PickValue_System_Boolean : FlowCanvas.Nodes.PickValue<System.Boolean> {}
	    /// <summary>
	    /// PickValue repeats the ReadFlowParameter argument list line for line. Keeping the same
	    /// order lets the groups be compared side by side when an argument is added or removed.
	    /// </summary>
	    class FlowCanvas_Nodes_PickValue_System_Single : FlowCanvas.Nodes.PickValue<System.Single> {}
	    class FlowCanvas_Nodes_PickValue_System_Int32 : FlowCanvas.Nodes.PickValue<System.Int32> {}
	    class FlowCanvas_Nodes_PickValue_UnityEngine_Vector2 : FlowCanvas.Nodes.PickValue<UnityEngine.Vector2> {}
	    class FlowCanvas_Nodes_PickValue_UnityEngine_Vector3 : FlowCanvas.Nodes.PickValue<UnityEngine.Vector3> {}
	    class FlowCanvas_Nodes_PickValue_UnityEngine_Vector4 : FlowCanvas.Nodes.PickValue<UnityEngine.Vector4> {}
	    class FlowCanvas_Nodes_PickValue_UnityEngine_Quaternion : FlowCanvas.Nodes.PickValue<UnityEngine.Quaternion> {}
	    class FlowCanvas_Nodes_PickValue_UnityEngine_Keyframe : FlowCanvas.Nodes.PickValue<UnityEngine.Keyframe> {}
	    class FlowCanvas_Nodes_PickValue_UnityEngine_Bounds : FlowCanvas.Nodes.PickValue<UnityEngine.Bounds> {}
	    class FlowCanvas_Nodes_PickValue_UnityEngine_Color : FlowCanvas.Nodes.PickValue<UnityEngine.Color> {}
	    class FlowCanvas_Nodes_PickValue_UnityEngine_Rect : FlowCanvas.Nodes.PickValue<UnityEngine.Rect> {}
	    class FlowCanvas_Nodes_PickValue_UnityEngine_ContactPoint : FlowCanvas.Nodes.PickValue<UnityEngine.ContactPoint> {}
	    class FlowCanvas_Nodes_PickValue_UnityEngine_ContactPoint2D : FlowCanvas.Nodes.PickValue<UnityEngine.ContactPoint2D> {}
	    /// <summary>
	    /// Collision and Collision2D are engine classes rather than structs. They get a closed type
	    /// here just like the value-type arguments around them.
	    /// </summary>
	    class FlowCanvas_Nodes_PickValue_UnityEngine_Collision : FlowCanvas.Nodes.PickValue<UnityEngine.Collision> {}
	    class FlowCanvas_Nodes_PickValue_UnityEngine_Collision2D : FlowCanvas.Nodes.PickValue<UnityEngine.Collision2D> {}
	    class FlowCanvas_Nodes_PickValue_UnityEngine_RaycastHit : FlowCanvas.Nodes.PickValue<UnityEngine.RaycastHit> {}
	    class FlowCanvas_Nodes_PickValue_UnityEngine_RaycastHit2D : FlowCanvas.Nodes.PickValue<UnityEngine.RaycastHit2D> {}
	    class FlowCanvas_Nodes_PickValue_UnityEngine_Space : FlowCanvas.Nodes.PickValue<UnityEngine.Space> {}
	    class FlowCanvas_Nodes_PickValue_Point : FlowCanvas.Nodes.PickValue<Point> {}
	    class FlowCanvas_Nodes_PickValue_OddsData_SYMBOLS : FlowCanvas.Nodes.PickValue<OddsData.SYMBOLS> {}
	    class FlowCanvas_Nodes_PickValue_System_Double : FlowCanvas.Nodes.PickValue<System.Double> {}
	    class FlowCanvas_Nodes_PickValue_System_Int64 : FlowCanvas.Nodes.PickValue<System.Int64> {}
	    class FlowCanvas_Nodes_PickValue_UnityEngine_LayerMask : FlowCanvas.Nodes.PickValue<UnityEngine.LayerMask> {}

		//Generic Identity
	    class FlowCanvas_Nodes_Identity_System_Boolean : FlowCanvas.Nodes.Identity<System.Boolean> {}
	    /// <summary>
	    /// Identity uses the same 23 arguments, Boolean through LayerMask, so its closed forms
	    /// match PickValue and ReadFlowParameter one for one.
	    /// </summary>
	    class FlowCanvas_Nodes_Identity_System_Single : FlowCanvas.Nodes.Identity<System.Single> {}
	    class FlowCanvas_Nodes_Identity_System_Int32 : FlowCanvas.Nodes.Identity<System.Int32> {}
	    class FlowCanvas_Nodes_Identity_UnityEngine_Vector2 : FlowCanvas.Nodes.Identity<UnityEngine.Vector2> {}
	    class FlowCanvas_Nodes_Identity_UnityEngine_Vector3 : FlowCanvas.Nodes.Identity<UnityEngine.Vector3> {}
	    class FlowCanvas_Nodes_Identity_UnityEngine_Vector4 : FlowCanvas.Nodes.Identity<UnityEngine.Vector4> {}
	    class FlowCanvas_Nodes_Identity_UnityEngine_Quaternion : FlowCanvas.Nodes.Identity<UnityEngine.Quaternion> {}
	    class FlowCanvas_Nodes_Identity_UnityEngine_Keyframe : FlowCanvas.Nodes.Identity<UnityEngine.Keyframe> {}
	    class FlowCanvas_Nodes_Identity_UnityEngine_Bounds : FlowCanvas.Nodes.Identity<UnityEngine.Bounds> {}
	    class FlowCanvas_Nodes_Identity_UnityEngine_Color : FlowCanvas.Nodes.Identity<UnityEngine.Color> {}
	    class FlowCanvas_Nodes_Identity_UnityEngine_Rect : FlowCanvas.Nodes.Identity<UnityEngine.Rect> {}
	    class FlowCanvas_Nodes_Identity_UnityEngine_ContactPoint : FlowCanvas.Nodes.Identity<UnityEngine.ContactPoint> {}
	    class FlowCanvas_Nodes_Identity_UnityEngine_ContactPoint2D : FlowCanvas.Nodes.Identity<UnityEngine.ContactPoint2D> {}
	    class FlowCanvas_Nodes_Identity_UnityEngine_Collision : FlowCanvas.Nodes.Identity<UnityEngine.Collision> {}
	    class FlowCanvas_Nodes_Identity_UnityEngine_Collision2D : FlowCanvas.Nodes.Identity<UnityEngine.Collision2D> {}
	    class FlowCanvas_Nodes_Identity_UnityEngine_RaycastHit : FlowCanvas.Nodes.Identity<UnityEngine.RaycastHit> {}
	    class FlowCanvas_Nodes_Identity_UnityEngine_RaycastHit2D : FlowCanvas.Nodes.Identity<UnityEngine.RaycastHit2D> {}
	    class FlowCanvas_Nodes_Identity_UnityEngine_Space : FlowCanvas.Nodes.Identity<UnityEngine.Space> {}
	    class FlowCanvas_Nodes_Identity_Point : FlowCanvas.Nodes.Identity<Point> {}
	    class FlowCanvas_Nodes_Identity_OddsData_SYMBOLS : FlowCanvas.Nodes.Identity<OddsData.SYMBOLS> {}
	    class FlowCanvas_Nodes_Identity_System_Double : FlowCanvas.Nodes.Identity<System.Double> {}
	    class FlowCanvas_Nodes_Identity_System_Int64 : FlowCanvas.Nodes.Identity<System.Int64> {}
	    /// <summary>
	    /// LayerMask closes this group. It appears in every group in this class, including
	    /// GetRandomListItem, which has no other argument.
	    /// </summary>
	    class FlowCanvas_Nodes_Identity_UnityEngine_LayerMask : FlowCanvas.Nodes.Identity<UnityEngine.LayerMask> {}

		//Generic InsertListItem
	    class FlowCanvas_Nodes_InsertListItem_System_Boolean : FlowCanvas.Nodes.InsertListItem<System.Boolean> {}
	    /// <summary>
	    /// InsertListItem takes the same 23 arguments. Each line names the node closed over the
	    /// item type, for example InsertListItem&lt;Quaternion&gt;, not a list type.
	    /// </summary>
	    class FlowCanvas_Nodes_InsertListItem_System_Single : FlowCanvas.Nodes.InsertListItem<System.Single> {}
	    class FlowCanvas_Nodes_InsertListItem_System_Int32 : FlowCanvas.Nodes.InsertListItem<System.Int32> {}
	    class FlowCanvas_Nodes_InsertListItem_UnityEngine_Vector2 : FlowCanvas.Nodes.InsertListItem<UnityEngine.Vector2> {}
	    class FlowCanvas_Nodes_InsertListItem_UnityEngine_Vector3 : FlowCanvas.Nodes.InsertListItem<UnityEngine.Vector3> {}
	    class FlowCanvas_Nodes_InsertListItem_UnityEngine_Vector4 : FlowCanvas.Nodes.InsertListItem<UnityEngine.Vector4> {}
	    class FlowCanvas_Nodes_InsertListItem_UnityEngine_Quaternion : FlowCanvas.Nodes.InsertListItem<UnityEngine.Quaternion> {}
	    class FlowCanvas_Nodes_InsertListItem_UnityEngine_Keyframe : FlowCanvas.Nodes.InsertListItem<UnityEngine.Keyframe> {}
	    class FlowCanvas_Nodes_InsertListItem_UnityEngine_Bounds : FlowCanvas.Nodes.InsertListItem<UnityEngine.Bounds> {}
	    class FlowCanvas_Nodes_InsertListItem_UnityEngine_Color : FlowCanvas.Nodes.InsertListItem<UnityEngine.Color> {}
	    class FlowCanvas_Nodes_InsertListItem_UnityEngine_Rect : FlowCanvas.Nodes.InsertListItem<UnityEngine.Rect> {}
	    class FlowCanvas_Nodes_InsertListItem_UnityEngine_ContactPoint : FlowCanvas.Nodes.InsertListItem<UnityEngine.ContactPoint> {}
	    class FlowCanvas_Nodes_InsertListItem_UnityEngine_ContactPoint2D : FlowCanvas.Nodes.InsertListItem<UnityEngine.ContactPoint2D> {}
	    class FlowCanvas_Nodes_InsertListItem_UnityEngine_Collision : FlowCanvas.Nodes.InsertListItem<UnityEngine.Collision> {}
	    class FlowCanvas_Nodes_InsertListItem_UnityEngine_Collision2D : FlowCanvas.Nodes.InsertListItem<UnityEngine.Collision2D> {}
	    class FlowCanvas_Nodes_InsertListItem_UnityEngine_RaycastHit : FlowCanvas.Nodes.InsertListItem<UnityEngine.RaycastHit> {}
	    class FlowCanvas_Nodes_InsertListItem_UnityEngine_RaycastHit2D : FlowCanvas.Nodes.InsertListItem<UnityEngine.RaycastHit2D> {}
	    class FlowCanvas_Nodes_InsertListItem_UnityEngine_Space : FlowCanvas.Nodes.InsertListItem<UnityEngine.Space> {}
	    class FlowCanvas_Nodes_InsertListItem_Point : FlowCanvas.Nodes.InsertListItem<Point> {}
	    class FlowCanvas_Nodes_InsertListItem_OddsData_SYMBOLS : FlowCanvas.Nodes.InsertListItem<OddsData.SYMBOLS> {}
	    class FlowCanvas_Nodes_InsertListItem_System_Double : FlowCanvas.Nodes.InsertListItem<System.Double> {}
	    class FlowCanvas_Nodes_InsertListItem_System_Int64 : FlowCanvas.Nodes.InsertListItem<System.Int64> {}
	    class FlowCanvas_Nodes_InsertListItem_UnityEngine_LayerMask : FlowCanvas.Nodes.InsertListItem<UnityEngine.LayerMask> {}

		//Generic GetRandomListItem
	    class FlowCanvas_Nodes_GetRandomListItem_UnityEngine_LayerMask : FlowCanvas.Nodes.GetRandomListItem<UnityEngine.LayerMask> {}

		//Generic GetVariable
	    class FlowCanvas_Nodes_GetVariable_System_Boolean : FlowCanvas.Nodes.GetVariable<System.Boolean> {}
	    /// <summary>
	    /// GetVariable repeats the full 23-argument list. Just above it, GetRandomListItem is
	    /// declared only for LayerMask, so the group pattern does not extend to that base.
	    /// </summary>
	    class FlowCanvas_Nodes_GetVariable_System_Single : FlowCanvas.Nodes.GetVariable<System.Single> {}
	    class FlowCanvas_Nodes_GetVariable_System_Int32 : FlowCanvas.Nodes.GetVariable<System.Int32> {}
	    class FlowCanvas_Nodes_GetVariable_UnityEngine_Vector2 : FlowCanvas.Nodes.GetVariable<UnityEngine.Vector2> {}
	    class FlowCanvas_Nodes_GetVariable_UnityEngine_Vector3 : FlowCanvas.Nodes.GetVariable<UnityEngine.Vector3> {}
	    class FlowCanvas_Nodes_GetVariable_UnityEngine_Vector4 : FlowCanvas.Nodes.GetVariable<UnityEngine.Vector4> {}
	    class FlowCanvas_Nodes_GetVariable_UnityEngine_Quaternion : FlowCanvas.Nodes.GetVariable<UnityEngine.Quaternion> {}
	    class FlowCanvas_Nodes_GetVariable_UnityEngine_Keyframe : FlowCanvas.Nodes.GetVariable<UnityEngine.Keyframe> {}
	    class FlowCanvas_Nodes_GetVariable_UnityEngine_Bounds : FlowCanvas.Nodes.GetVariable<UnityEngine.Bounds> {}
	    class FlowCanvas_Nodes_GetVariable_UnityEngine_Color : FlowCanvas.Nodes.GetVariable<UnityEngine.Color> {}
	    class FlowCanvas_Nodes_GetVariable_UnityEngine_Rect : FlowCanvas.Nodes.GetVariable<UnityEngine.Rect> {}
	    class FlowCanvas_Nodes_GetVariable_UnityEngine_ContactPoint : FlowCanvas.Nodes.GetVariable<UnityEngine.ContactPoint> {}
	    class FlowCanvas_Nodes_GetVariable_UnityEngine_ContactPoint2D : FlowCanvas.Nodes.GetVariable<UnityEngine.ContactPoint2D> {}
	    class FlowCanvas_Nodes_GetVariable_UnityEngine_Collision : FlowCanvas.Nodes.GetVariable<UnityEngine.Collision> {}
	    class FlowCanvas_Nodes_GetVariable_UnityEngine_Collision2D : FlowCanvas.Nodes.GetVariable<UnityEngine.Collision2D> {}
	    class FlowCanvas_Nodes_GetVariable_UnityEngine_RaycastHit : FlowCanvas.Nodes.GetVariable<UnityEngine.RaycastHit> {}
	    class FlowCanvas_Nodes_GetVariable_UnityEngine_RaycastHit2D : FlowCanvas.Nodes.GetVariable<UnityEngine.RaycastHit2D> {}
	    class FlowCanvas_Nodes_GetVariable_UnityEngine_Space : FlowCanvas.Nodes.GetVariable<UnityEngine.Space> {}
	    class FlowCanvas_Nodes_GetVariable_Point : FlowCanvas.Nodes.GetVariable<Point> {}
	    class FlowCanvas_Nodes_GetVariable_OddsData_SYMBOLS : FlowCanvas.Nodes.GetVariable<OddsData.SYMBOLS> {}
	    class FlowCanvas_Nodes_GetVariable_System_Double : FlowCanvas.Nodes.GetVariable<System.Double> {}
	    class FlowCanvas_Nodes_GetVariable_System_Int64 : FlowCanvas.Nodes.GetVariable<System.Int64> {}
	    /// <summary>
	    /// To cover a new type argument, add a line with the same naming scheme to each group whose
	    /// base should get that closed form. Check that the argument meets that base's constraints,
	    /// or the build fails on that line.
	    /// </summary>
	    class FlowCanvas_Nodes_GetVariable_UnityEngine_LayerMask : FlowCanvas.Nodes.GetVariable<UnityEngine.LayerMask> {}
    }
}
