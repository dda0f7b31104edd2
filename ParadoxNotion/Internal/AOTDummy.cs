/*
 * Makes ahead-of-time compiled builds contain every generic instantiation that FlowCanvas and
 * NodeCanvas need for a fixed set of 23 value and Unity types. It does this by naming each closed
 * generic type or method in ordinary compiled code. The methods build null locals and make calls
 * whose arguments are casts of the object field, so what matters is that the calls are compiled,
 * not what they return. The nested empty classes derive from closed generic bases, which has the
 * same effect for whole types and their members. Nothing here holds state beyond the one field,
 * and no call order is required.
 */
using UnityEngine;
namespace ParadoxNotion.Internal
{
	partial class AOTDummy
	{
		// Type forcing for iOS/Android AOT.
		object o;
		// FlowCanvas.ValueHandlers
		void FlowCanvas_ValueHandler_Delegate(){
			// Declaring a local of each closed delegate type is enough to name that instantiation
			// in compiled code. The null values are never read, so the compiler may warn that they
			// are assigned but unused. That warning is expected and harmless here.
			FlowCanvas.ValueHandler<bool> x0 = null;
			FlowCanvas.ValueHandler<float> x1 = null;
			FlowCanvas.ValueHandler<int> x2 = null;
			FlowCanvas.ValueHandler<Vector2> x3 = null;
			FlowCanvas.ValueHandler<Vector3> x4 = null;
			FlowCanvas.ValueHandler<Vector4> x5 = null;
			FlowCanvas.ValueHandler<Quaternion> x6 = null;
			FlowCanvas.ValueHandler<Keyframe> x7 = null;
			FlowCanvas.ValueHandler<Bounds> x8 = null;
			FlowCanvas.ValueHandler<Color> x9 = null;
			FlowCanvas.ValueHandler<Rect> x10 = null;
			FlowCanvas.ValueHandler<ContactPoint> x11 = null;
			FlowCanvas.ValueHandler<ContactPoint2D> x12 = null;
			FlowCanvas.ValueHandler<Collision> x13 = null;
			FlowCanvas.ValueHandler<Collision2D> x14 = null;
			FlowCanvas.ValueHandler<RaycastHit> x15 = null;
			FlowCanvas.ValueHandler<RaycastHit2D> x16 = null;
			FlowCanvas.ValueHandler<Space> x17 = null;
			FlowCanvas.ValueHandler<Point> x18 = null;
			FlowCanvas.ValueHandler<OddsData.SYMBOLS> x19 = null;
			// The same 23 types appear in the same order in every list in this class. A type added
			// to one list but not to the others gets no instantiation forced for the members those
			// other lists cover.
			FlowCanvas.ValueHandler<double> x20 = null;
			FlowCanvas.ValueHandler<long> x21 = null;
			FlowCanvas.ValueHandler<LayerMask> x22 = null;
		}
		// FlowCanvas.FlowNode.ValueInputs,ValueOutputs
		void FlowCanvas_FlowNode_AddValueInput_1(){
			// The receiver is null and only its static type counts, because each line exists to
			// name a closed generic method. If these bodies were ever run, calls through this null
			// receiver could throw before any real work happened.
			FlowCanvas.FlowNode x0 = null;
			// Casting the object field to string gives both arguments the exact parameter types,
			// so overload resolution binds to the two-string form of AddValueInput for each T. If
			// the field is null, the cast to string just yields null, and no conversion is
			// attempted.
			x0.AddValueInput<bool>((string) o, (string) o);
			x0.AddValueInput<float>((string) o, (string) o);
			x0.AddValueInput<int>((string) o, (string) o);
			x0.AddValueInput<Vector2>((string) o, (string) o);
			x0.AddValueInput<Vector3>((string) o, (string) o);
			x0.AddValueInput<Vector4>((string) o, (string) o);
			x0.AddValueInput<Quaternion>((string) o, (string) o);
			x0.AddValueInput<Keyframe>((string) o, (string) o);
			x0.AddValueInput<Bounds>((string) o, (string) o);
			x0.AddValueInput<Color>((string) o, (string) o);
			x0.AddValueInput<Rect>((string) o, (string) o);
			x0.AddValueInput<ContactPoint>((string) o, (string) o);
			x0.AddValueInput<ContactPoint2D>((string) o, (string) o);
			x0.AddValueInput<Collision>((string) o, (string) o);
			x0.AddValueInput<Collision2D>((string) o, (string) o);
			x0.AddValueInput<RaycastHit>((string) o, (string) o);
			x0.AddValueInput<RaycastHit2D>((string) o, (string) o);
			x0.AddValueInput<Space>((string) o, (string) o);
			x0.AddValueInput<Point>((string) o, (string) o);
			x0.AddValueInput<OddsData.SYMBOLS>((string) o, (string) o);
			x0.AddValueInput<double>((string) o, (string) o);
			x0.AddValueInput<long>((string) o, (string) o);
			x0.AddValueInput<LayerMask>((string) o, (string) o);
		}

		/// <summary>
		/// Forces the output-side counterpart of the inputs above, using one call per type with the
		/// same receiver trick and the same argument trick.
		/// </summary>
		void FlowCanvas_FlowNode_AddValueOutput_2(){
			FlowCanvas.FlowNode x0 = null;
			// The middle argument is cast to the handler delegate closed over the same T. That
			// makes the call bind to the AddValueOutput overload that takes a getter delegate, and
			// it also names that delegate instantiation a second time. The two names must stay
			// matched: pairing a handler of one type with a different T would not compile.
			x0.AddValueOutput<bool>((string) o, (FlowCanvas.ValueHandler<bool>) o, (string) o);
			x0.AddValueOutput<float>((string) o, (FlowCanvas.ValueHandler<float>) o, (string) o);
			x0.AddValueOutput<int>((string) o, (FlowCanvas.ValueHandler<int>) o, (string) o);
			x0.AddValueOutput<Vector2>((string) o, (FlowCanvas.ValueHandler<Vector2>) o, (string) o);
			x0.AddValueOutput<Vector3>((string) o, (FlowCanvas.ValueHandler<Vector3>) o, (string) o);
			x0.AddValueOutput<Vector4>((string) o, (FlowCanvas.ValueHandler<Vector4>) o, (string) o);
			x0.AddValueOutput<Quaternion>((string) o, (FlowCanvas.ValueHandler<Quaternion>) o, (string) o);
			x0.AddValueOutput<Keyframe>((string) o, (FlowCanvas.ValueHandler<Keyframe>) o, (string) o);
			x0.AddValueOutput<Bounds>((string) o, (FlowCanvas.ValueHandler<Bounds>) o, (string) o);
			x0.AddValueOutput<Color>((string) o, (FlowCanvas.ValueHandler<Color>) o, (string) o);
			x0.AddValueOutput<Rect>((string) o, (FlowCanvas.ValueHandler<Rect>) o, (string) o);
			x0.AddValueOutput<ContactPoint>((string) o, (FlowCanvas.ValueHandler<ContactPoint>) o, (string) o);
			x0.AddValueOutput<ContactPoint2D>((string) o, (FlowCanvas.ValueHandler<ContactPoint2D>) o, (string) o);
			x0.AddValueOutput<Collision>((string) o, (FlowCanvas.ValueHandler<Collision>) o, (string) o);
			x0.AddValueOutput<Collision2D>((string) o, (FlowCanvas.ValueHandler<Collision2D>) o, (string) o);
			x0.AddValueOutput<RaycastHit>((string) o, (FlowCanvas.ValueHandler<RaycastHit>) o, (string) o);
			x0.AddValueOutput<RaycastHit2D>((string) o, (FlowCanvas.ValueHandler<RaycastHit2D>) o, (string) o);
			x0.AddValueOutput<Space>((string) o, (FlowCanvas.ValueHandler<Space>) o, (string) o);
			x0.AddValueOutput<Point>((string) o, (FlowCanvas.ValueHandler<Point>) o, (string) o);
			x0.AddValueOutput<OddsData.SYMBOLS>((string) o, (FlowCanvas.ValueHandler<OddsData.SYMBOLS>) o, (string) o);
			x0.AddValueOutput<double>((string) o, (FlowCanvas.ValueHandler<double>) o, (string) o);
			x0.AddValueOutput<long>((string) o, (FlowCanvas.ValueHandler<long>) o, (string) o);
			x0.AddValueOutput<LayerMask>((string) o, (FlowCanvas.ValueHandler<LayerMask>) o, (string) o);
		}
		// NodeCanvas.IBlackboard
		void NodeCanvas_Framework_IBlackboard_GetVariable_1(){
			// Forces the typed variable lookup on the blackboard interface for each type. The call
			// goes through the interface type, so the instantiation named is the one resolved on
			// IBlackboard.
			NodeCanvas.Framework.IBlackboard x0 = null;
			// The returned variable is discarded, because only the compiled call is needed. The
			// string cast selects the overload that takes just a name.
			x0.GetVariable<bool>((string) o);
			x0.GetVariable<float>((string) o);
			x0.GetVariable<int>((string) o);
			x0.GetVariable<Vector2>((string) o);
			x0.GetVariable<Vector3>((string) o);
			x0.GetVariable<Vector4>((string) o);
			x0.GetVariable<Quaternion>((string) o);
			x0.GetVariable<Keyframe>((string) o);
			x0.GetVariable<Bounds>((string) o);
			x0.GetVariable<Color>((string) o);
			x0.GetVariable<Rect>((string) o);
			x0.GetVariable<ContactPoint>((string) o);
			x0.GetVariable<ContactPoint2D>((string) o);
			x0.GetVariable<Collision>((string) o);
			x0.GetVariable<Collision2D>((string) o);
			x0.GetVariable<RaycastHit>((string) o);
			x0.GetVariable<RaycastHit2D>((string) o);
			x0.GetVariable<Space>((string) o);
			x0.GetVariable<Point>((string) o);
			x0.GetVariable<OddsData.SYMBOLS>((string) o);
			x0.GetVariable<double>((string) o);
			x0.GetVariable<long>((string) o);
			x0.GetVariable<LayerMask>((string) o);
		}

		/// <summary>
		/// Forces the typed value read, the companion to GetVariable above, for each of the 23
		/// types. Each call names the method closed over one type and discards what it returns.
		/// </summary>
		void NodeCanvas_Framework_IBlackboard_GetValue_2(){
			NodeCanvas.Framework.IBlackboard x0 = null;
			// Only a name argument is passed, so this names the single-string overload of
			// GetValue; any other overload would need its own line.
			x0.GetValue<bool>((string) o);
			x0.GetValue<float>((string) o);
			x0.GetValue<int>((string) o);
			x0.GetValue<Vector2>((string) o);
			x0.GetValue<Vector3>((string) o);
			x0.GetValue<Vector4>((string) o);
			x0.GetValue<Quaternion>((string) o);
			x0.GetValue<Keyframe>((string) o);
			x0.GetValue<Bounds>((string) o);
			x0.GetValue<Color>((string) o);
			x0.GetValue<Rect>((string) o);
			x0.GetValue<ContactPoint>((string) o);
			x0.GetValue<ContactPoint2D>((string) o);
			x0.GetValue<Collision>((string) o);
			x0.GetValue<Collision2D>((string) o);
			x0.GetValue<RaycastHit>((string) o);
			x0.GetValue<RaycastHit2D>((string) o);
			x0.GetValue<Space>((string) o);
			x0.GetValue<Point>((string) o);
			x0.GetValue<OddsData.SYMBOLS>((string) o);
			x0.GetValue<double>((string) o);
			x0.GetValue<long>((string) o);
			x0.GetValue<LayerMask>((string) o);
		}

		void CustomSpoof(){
		}

		// FlowCanvas.BinderConnections
		class FlowCanvas_BinderConnection_System_Boolean : FlowCanvas.BinderConnection<bool> {}
		/// <summary>
		/// Each empty nested class derives from a closed BinderConnection base, which makes the
		/// compiler emit that closed type. These classes are private to this class and are never
		/// created in the code shown, so they exist only to name their base types. An empty derived
		/// class compiles only while its base has an accessible parameterless constructor, is not
		/// sealed, and leaves no abstract member unimplemented. Changing any of these in a base
		/// type would break every line in its list.
		/// </summary>
		class FlowCanvas_BinderConnection_System_Single : FlowCanvas.BinderConnection<float> {}
		class FlowCanvas_BinderConnection_System_Int32 : FlowCanvas.BinderConnection<int> {}
		class FlowCanvas_BinderConnection_UnityEngine_Vector2 : FlowCanvas.BinderConnection<Vector2> {}
		class FlowCanvas_BinderConnection_UnityEngine_Vector3 : FlowCanvas.BinderConnection<Vector3> {}
		class FlowCanvas_BinderConnection_UnityEngine_Vector4 : FlowCanvas.BinderConnection<Vector4> {}
		class FlowCanvas_BinderConnection_UnityEngine_Quaternion : FlowCanvas.BinderConnection<Quaternion> {}
		class FlowCanvas_BinderConnection_UnityEngine_Keyframe : FlowCanvas.BinderConnection<Keyframe> {}
		class FlowCanvas_BinderConnection_UnityEngine_Bounds : FlowCanvas.BinderConnection<Bounds> {}
		class FlowCanvas_BinderConnection_UnityEngine_Color : FlowCanvas.BinderConnection<Color> {}
		class FlowCanvas_BinderConnection_UnityEngine_Rect : FlowCanvas.BinderConnection<Rect> {}
		class FlowCanvas_BinderConnection_UnityEngine_ContactPoint : FlowCanvas.BinderConnection<ContactPoint> {}
		class FlowCanvas_BinderConnection_UnityEngine_ContactPoint2D : FlowCanvas.BinderConnection<ContactPoint2D> {}
		class FlowCanvas_BinderConnection_UnityEngine_Collision : FlowCanvas.BinderConnection<Collision> {}
		class FlowCanvas_BinderConnection_UnityEngine_Collision2D : FlowCanvas.BinderConnection<Collision2D> {}
		class FlowCanvas_BinderConnection_UnityEngine_RaycastHit : FlowCanvas.BinderConnection<RaycastHit> {}
		class FlowCanvas_BinderConnection_UnityEngine_RaycastHit2D : FlowCanvas.BinderConnection<RaycastHit2D> {}
		class FlowCanvas_BinderConnection_UnityEngine_Space : FlowCanvas.BinderConnection<Space> {}
		class FlowCanvas_BinderConnection_Point : FlowCanvas.BinderConnection<Point> {}
		class FlowCanvas_BinderConnection_OddsData_SYMBOLS : FlowCanvas.BinderConnection<OddsData.SYMBOLS> {}
		class FlowCanvas_BinderConnection_System_Double : FlowCanvas.BinderConnection<double> {}
		class FlowCanvas_BinderConnection_System_Int64 : FlowCanvas.BinderConnection<long> {}
		class FlowCanvas_BinderConnection_UnityEngine_LayerMask : FlowCanvas.BinderConnection<LayerMask> {}

		/// <summary>
		/// Does the same for the typed input port, one subclass per type in the shared list. The
		/// same rules on constructors, sealing and abstract members apply to the base type.
		/// </summary>
		class FlowCanvas_ValueInput_System_Boolean : FlowCanvas.ValueInput<bool> {}
		class FlowCanvas_ValueInput_System_Single : FlowCanvas.ValueInput<float> {}
		class FlowCanvas_ValueInput_System_Int32 : FlowCanvas.ValueInput<int> {}
		class FlowCanvas_ValueInput_UnityEngine_Vector2 : FlowCanvas.ValueInput<Vector2> {}
		class FlowCanvas_ValueInput_UnityEngine_Vector3 : FlowCanvas.ValueInput<Vector3> {}
		class FlowCanvas_ValueInput_UnityEngine_Vector4 : FlowCanvas.ValueInput<Vector4> {}
		class FlowCanvas_ValueInput_UnityEngine_Quaternion : FlowCanvas.ValueInput<Quaternion> {}
		class FlowCanvas_ValueInput_UnityEngine_Keyframe : FlowCanvas.ValueInput<Keyframe> {}
		class FlowCanvas_ValueInput_UnityEngine_Bounds : FlowCanvas.ValueInput<Bounds> {}
		class FlowCanvas_ValueInput_UnityEngine_Color : FlowCanvas.ValueInput<Color> {}
		class FlowCanvas_ValueInput_UnityEngine_Rect : FlowCanvas.ValueInput<Rect> {}
		class FlowCanvas_ValueInput_UnityEngine_ContactPoint : FlowCanvas.ValueInput<ContactPoint> {}
		class FlowCanvas_ValueInput_UnityEngine_ContactPoint2D : FlowCanvas.ValueInput<ContactPoint2D> {}
		class FlowCanvas_ValueInput_UnityEngine_Collision : FlowCanvas.ValueInput<Collision> {}
		class FlowCanvas_ValueInput_UnityEngine_Collision2D : FlowCanvas.ValueInput<Collision2D> {}
		class FlowCanvas_ValueInput_UnityEngine_RaycastHit : FlowCanvas.ValueInput<RaycastHit> {}
		class FlowCanvas_ValueInput_UnityEngine_RaycastHit2D : FlowCanvas.ValueInput<RaycastHit2D> {}
		class FlowCanvas_ValueInput_UnityEngine_Space : FlowCanvas.ValueInput<Space> {}
		class FlowCanvas_ValueInput_Point : FlowCanvas.ValueInput<Point> {}
		class FlowCanvas_ValueInput_OddsData_SYMBOLS : FlowCanvas.ValueInput<OddsData.SYMBOLS> {}
		class FlowCanvas_ValueInput_System_Double : FlowCanvas.ValueInput<double> {}
		class FlowCanvas_ValueInput_System_Int64 : FlowCanvas.ValueInput<long> {}
		class FlowCanvas_ValueInput_UnityEngine_LayerMask : FlowCanvas.ValueInput<LayerMask> {}

		/// <summary>
		/// Does the same for the typed output port, mirroring the input list above type for type.
		/// The same base type rules apply here.
		/// </summary>
		class FlowCanvas_ValueOutput_System_Boolean : FlowCanvas.ValueOutput<bool> {}
		class FlowCanvas_ValueOutput_System_Single : FlowCanvas.ValueOutput<float> {}
		class FlowCanvas_ValueOutput_System_Int32 : FlowCanvas.ValueOutput<int> {}
		class FlowCanvas_ValueOutput_UnityEngine_Vector2 : FlowCanvas.ValueOutput<Vector2> {}
		class FlowCanvas_ValueOutput_UnityEngine_Vector3 : FlowCanvas.ValueOutput<Vector3> {}
		class FlowCanvas_ValueOutput_UnityEngine_Vector4 : FlowCanvas.ValueOutput<Vector4> {}
		class FlowCanvas_ValueOutput_UnityEngine_Quaternion : FlowCanvas.ValueOutput<Quaternion> {}
		class FlowCanvas_ValueOutput_UnityEngine_Keyframe : FlowCanvas.ValueOutput<Keyframe> {}
		class FlowCanvas_ValueOutput_UnityEngine_Bounds : FlowCanvas.ValueOutput<Bounds> {}
		class FlowCanvas_ValueOutput_UnityEngine_Color : FlowCanvas.ValueOutput<Color> {}
		class FlowCanvas_ValueOutput_UnityEngine_Rect : FlowCanvas.ValueOutput<Rect> {}
		class FlowCanvas_ValueOutput_UnityEngine_ContactPoint : FlowCanvas.ValueOutput<ContactPoint> {}
		class FlowCanvas_ValueOutput_UnityEngine_ContactPoint2D : FlowCanvas.ValueOutput<ContactPoint2D> {}
		class FlowCanvas_ValueOutput_UnityEngine_Collision : FlowCanvas.ValueOutput<Collision> {}
		class FlowCanvas_ValueOutput_UnityEngine_Collision2D : FlowCanvas.ValueOutput<Collision2D> {}
		class FlowCanvas_ValueOutput_UnityEngine_RaycastHit : FlowCanvas.ValueOutput<RaycastHit> {}
		class FlowCanvas_ValueOutput_UnityEngine_RaycastHit2D : FlowCanvas.ValueOutput<RaycastHit2D> {}
		class FlowCanvas_ValueOutput_UnityEngine_Space : FlowCanvas.ValueOutput<Space> {}
		class FlowCanvas_ValueOutput_Point : FlowCanvas.ValueOutput<Point> {}
		class FlowCanvas_ValueOutput_OddsData_SYMBOLS : FlowCanvas.ValueOutput<OddsData.SYMBOLS> {}
		class FlowCanvas_ValueOutput_System_Double : FlowCanvas.ValueOutput<double> {}
		class FlowCanvas_ValueOutput_System_Int64 : FlowCanvas.ValueOutput<long> {}
		class FlowCanvas_ValueOutput_UnityEngine_LayerMask : FlowCanvas.ValueOutput<LayerMask> {}

		// FlowCanvas.Nodes
		class FlowCanvas_Nodes_AddListItem_System_Boolean : FlowCanvas.Nodes.AddListItem<bool> {}
		/// <summary>
		/// Names the closed list-append node type for each of the 23 types, using the same
		/// subclassing approach as the port lists. The base node type must accept an empty derived
		/// class in the same way.
		/// </summary>
		class FlowCanvas_Nodes_AddListItem_System_Single : FlowCanvas.Nodes.AddListItem<float> {}
		class FlowCanvas_Nodes_AddListItem_System_Int32 : FlowCanvas.Nodes.AddListItem<int> {}
		class FlowCanvas_Nodes_AddListItem_UnityEngine_Vector2 : FlowCanvas.Nodes.AddListItem<Vector2> {}
		class FlowCanvas_Nodes_AddListItem_UnityEngine_Vector3 : FlowCanvas.Nodes.AddListItem<Vector3> {}
		class FlowCanvas_Nodes_AddListItem_UnityEngine_Vector4 : FlowCanvas.Nodes.AddListItem<Vector4> {}
		class FlowCanvas_Nodes_AddListItem_UnityEngine_Quaternion : FlowCanvas.Nodes.AddListItem<Quaternion> {}
		class FlowCanvas_Nodes_AddListItem_UnityEngine_Keyframe : FlowCanvas.Nodes.AddListItem<Keyframe> {}
		class FlowCanvas_Nodes_AddListItem_UnityEngine_Bounds : FlowCanvas.Nodes.AddListItem<Bounds> {}
		class FlowCanvas_Nodes_AddListItem_UnityEngine_Color : FlowCanvas.Nodes.AddListItem<Color> {}
		class FlowCanvas_Nodes_AddListItem_UnityEngine_Rect : FlowCanvas.Nodes.AddListItem<Rect> {}
		class FlowCanvas_Nodes_AddListItem_UnityEngine_ContactPoint : FlowCanvas.Nodes.AddListItem<ContactPoint> {}
		class FlowCanvas_Nodes_AddListItem_UnityEngine_ContactPoint2D : FlowCanvas.Nodes.AddListItem<ContactPoint2D> {}
		class FlowCanvas_Nodes_AddListItem_UnityEngine_Collision : FlowCanvas.Nodes.AddListItem<Collision> {}
		class FlowCanvas_Nodes_AddListItem_UnityEngine_Collision2D : FlowCanvas.Nodes.AddListItem<Collision2D> {}
		class FlowCanvas_Nodes_AddListItem_UnityEngine_RaycastHit : FlowCanvas.Nodes.AddListItem<RaycastHit> {}
		class FlowCanvas_Nodes_AddListItem_UnityEngine_RaycastHit2D : FlowCanvas.Nodes.AddListItem<RaycastHit2D> {}
		class FlowCanvas_Nodes_AddListItem_UnityEngine_Space : FlowCanvas.Nodes.AddListItem<Space> {}
		class FlowCanvas_Nodes_AddListItem_Point : FlowCanvas.Nodes.AddListItem<Point> {}
		class FlowCanvas_Nodes_AddListItem_OddsData_SYMBOLS : FlowCanvas.Nodes.AddListItem<OddsData.SYMBOLS> {}
		class FlowCanvas_Nodes_AddListItem_System_Double : FlowCanvas.Nodes.AddListItem<double> {}
		class FlowCanvas_Nodes_AddListItem_System_Int64 : FlowCanvas.Nodes.AddListItem<long> {}
		class FlowCanvas_Nodes_AddListItem_UnityEngine_LayerMask : FlowCanvas.Nodes.AddListItem<LayerMask> {}

		/// <summary>
		/// Names the closed cache node type for the types listed below, again by empty subclassing.
		/// Each line names one instantiation, so any type missing from this list has no cache
		/// instantiation forced here.
		/// </summary>
		class FlowCanvas_Nodes_Cache_System_Boolean : FlowCanvas.Nodes.Cache<bool> {}
		class FlowCanvas_Nodes_Cache_System_Single : FlowCanvas.Nodes.Cache<float> {}
		class FlowCanvas_Nodes_Cache_System_Int32 : FlowCanvas.Nodes.Cache<int> {}
		class FlowCanvas_Nodes_Cache_UnityEngine_Vector2 : FlowCanvas.Nodes.Cache<Vector2> {}
	}
}
