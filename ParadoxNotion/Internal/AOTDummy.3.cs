/*
 * Declares one empty nested class for each pairing of a FlowCanvas.Nodes generic node with a
 * concrete type argument, so that each closed generic type, such as ForEach<double> or
 * GetListItem<UnityEngine.Vector3>, is named in compiled code. None of the nested classes adds
 * members, so all behavior comes from the base generic it derives from. None of them is created or
 * called here, so they share no state and need no call order. The lines are grouped by base
 * generic, and within each group the type arguments follow one fixed order, which makes the groups
 * easy to compare line by line.
 */
using FlowCanvas.Nodes;
using ParadoxNotion;
using ParadoxNotion.Design;
using UnityEngine;

namespace ParadoxNotion.Internal
{
	// ══════════════════════════════════════════════════════════════════════
	// THE EXSISTANCE OF THIS CLASS IS TO SATIFY AOT (Ahedn of Time) COMPLIER
	// REQUIREMETS FOR IL2CPP and NetCore.
	// ══════════════════════════════════════════════════════════════════════

	partial class AOTDummy {

		/// <summary>
		/// ForEach is closed here over the last seven arguments of the shared order, RaycastHit2D
		/// through LayerMask. Each class name is the base's namespace and name followed by the
		/// argument's full type name, with dots turned into underscores. For example,
		/// ForEach&lt;double&gt; becomes FlowCanvas_Nodes_ForEach_System_Double, which uses the CLR
		/// name System.Double and not the C# keyword double.
		/// </summary>
		class FlowCanvas_Nodes_ForEach_UnityEngine_RaycastHit2D : ForEach<UnityEngine.RaycastHit2D> { }
		class FlowCanvas_Nodes_ForEach_UnityEngine_Space : ForEach<UnityEngine.Space> { }
		/// <summary>
		/// A nested class with no access modifier is private to AOTDummy, so nothing outside
		/// AOTDummy can name these classes. They are still compiled, and compiling each one
		/// requires its closed base type, ForEach&lt;Point&gt; in this case, to exist in the build.
		/// </summary>
		class FlowCanvas_Nodes_ForEach_Point : ForEach<Point> { }
		/// <summary>
		/// Point and OddsData.SYMBOLS carry no System or UnityEngine prefix, so their class names
		/// use the type as written. The dot inside OddsData.SYMBOLS becomes an underscore, as with
		/// every other qualified name.
		/// </summary>
		class FlowCanvas_Nodes_ForEach_OddsData_SYMBOLS : ForEach<OddsData.SYMBOLS> { }
		class FlowCanvas_Nodes_ForEach_System_Double : ForEach<double> { }
		class FlowCanvas_Nodes_ForEach_System_Int64 : ForEach<long> { }
		class FlowCanvas_Nodes_ForEach_UnityEngine_LayerMask : ForEach<UnityEngine.LayerMask> { }
		/// <summary>
		/// The GetFirstListItem, GetLastListItem, GetListItem and GetOtherVariable groups each run
		/// through the same 23 arguments in the same order. That order is bool, float, int,
		/// Vector2, Vector3, Vector4, Quaternion, Keyframe, Bounds, Color, Rect, ContactPoint,
		/// ContactPoint2D, Collision, Collision2D, RaycastHit, RaycastHit2D, Space, Point,
		/// OddsData.SYMBOLS, double, long, LayerMask.
		/// </summary>
		class FlowCanvas_Nodes_GetFirstListItem_System_Boolean : GetFirstListItem<bool> { }
		class FlowCanvas_Nodes_GetFirstListItem_System_Single : GetFirstListItem<float> { }
		class FlowCanvas_Nodes_GetFirstListItem_System_Int32 : GetFirstListItem<int> { }
		class FlowCanvas_Nodes_GetFirstListItem_UnityEngine_Vector2 : GetFirstListItem<UnityEngine.Vector2> { }
		class FlowCanvas_Nodes_GetFirstListItem_UnityEngine_Vector3 : GetFirstListItem<UnityEngine.Vector3> { }
		class FlowCanvas_Nodes_GetFirstListItem_UnityEngine_Vector4 : GetFirstListItem<UnityEngine.Vector4> { }
		class FlowCanvas_Nodes_GetFirstListItem_UnityEngine_Quaternion : GetFirstListItem<UnityEngine.Quaternion> { }
		class FlowCanvas_Nodes_GetFirstListItem_UnityEngine_Keyframe : GetFirstListItem<UnityEngine.Keyframe> { }
		class FlowCanvas_Nodes_GetFirstListItem_UnityEngine_Bounds : GetFirstListItem<UnityEngine.Bounds> { }
		class FlowCanvas_Nodes_GetFirstListItem_UnityEngine_Color : GetFirstListItem<UnityEngine.Color> { }
		class FlowCanvas_Nodes_GetFirstListItem_UnityEngine_Rect : GetFirstListItem<UnityEngine.Rect> { }
		class FlowCanvas_Nodes_GetFirstListItem_UnityEngine_ContactPoint : GetFirstListItem<UnityEngine.ContactPoint> { }
		class FlowCanvas_Nodes_GetFirstListItem_UnityEngine_ContactPoint2D : GetFirstListItem<UnityEngine.ContactPoint2D> { }
		/// <summary>
		/// Collision and Collision2D are classes in UnityEngine. Every other UnityEngine and System
		/// argument in the shared order is a struct, an enum or a primitive type.
		/// </summary>
		class FlowCanvas_Nodes_GetFirstListItem_UnityEngine_Collision : GetFirstListItem<UnityEngine.Collision> { }
		class FlowCanvas_Nodes_GetFirstListItem_UnityEngine_Collision2D : GetFirstListItem<UnityEngine.Collision2D> { }
		class FlowCanvas_Nodes_GetFirstListItem_UnityEngine_RaycastHit : GetFirstListItem<UnityEngine.RaycastHit> { }
		class FlowCanvas_Nodes_GetFirstListItem_UnityEngine_RaycastHit2D : GetFirstListItem<UnityEngine.RaycastHit2D> { }
		class FlowCanvas_Nodes_GetFirstListItem_UnityEngine_Space : GetFirstListItem<UnityEngine.Space> { }
		class FlowCanvas_Nodes_GetFirstListItem_Point : GetFirstListItem<Point> { }
		class FlowCanvas_Nodes_GetFirstListItem_OddsData_SYMBOLS : GetFirstListItem<OddsData.SYMBOLS> { }
		class FlowCanvas_Nodes_GetFirstListItem_System_Double : GetFirstListItem<double> { }
		class FlowCanvas_Nodes_GetFirstListItem_System_Int64 : GetFirstListItem<long> { }
		class FlowCanvas_Nodes_GetFirstListItem_UnityEngine_LayerMask : GetFirstListItem<UnityEngine.LayerMask> { }
		/// <summary>
		/// The GetLastListItem group repeats the GetFirstListItem order exactly. A type added to
		/// the shared order therefore belongs at the same position in each group, and reading the
		/// groups side by side shows whether each base covers it.
		/// </summary>
		class FlowCanvas_Nodes_GetLastListItem_System_Boolean : GetLastListItem<bool> { }
		class FlowCanvas_Nodes_GetLastListItem_System_Single : GetLastListItem<float> { }
		class FlowCanvas_Nodes_GetLastListItem_System_Int32 : GetLastListItem<int> { }
		class FlowCanvas_Nodes_GetLastListItem_UnityEngine_Vector2 : GetLastListItem<UnityEngine.Vector2> { }
		class FlowCanvas_Nodes_GetLastListItem_UnityEngine_Vector3 : GetLastListItem<UnityEngine.Vector3> { }
		class FlowCanvas_Nodes_GetLastListItem_UnityEngine_Vector4 : GetLastListItem<UnityEngine.Vector4> { }
		class FlowCanvas_Nodes_GetLastListItem_UnityEngine_Quaternion : GetLastListItem<UnityEngine.Quaternion> { }
		class FlowCanvas_Nodes_GetLastListItem_UnityEngine_Keyframe : GetLastListItem<UnityEngine.Keyframe> { }
		class FlowCanvas_Nodes_GetLastListItem_UnityEngine_Bounds : GetLastListItem<UnityEngine.Bounds> { }
		class FlowCanvas_Nodes_GetLastListItem_UnityEngine_Color : GetLastListItem<UnityEngine.Color> { }
		class FlowCanvas_Nodes_GetLastListItem_UnityEngine_Rect : GetLastListItem<UnityEngine.Rect> { }
		class FlowCanvas_Nodes_GetLastListItem_UnityEngine_ContactPoint : GetLastListItem<UnityEngine.ContactPoint> { }
		class FlowCanvas_Nodes_GetLastListItem_UnityEngine_ContactPoint2D : GetLastListItem<UnityEngine.ContactPoint2D> { }
		class FlowCanvas_Nodes_GetLastListItem_UnityEngine_Collision : GetLastListItem<UnityEngine.Collision> { }
		class FlowCanvas_Nodes_GetLastListItem_UnityEngine_Collision2D : GetLastListItem<UnityEngine.Collision2D> { }
		class FlowCanvas_Nodes_GetLastListItem_UnityEngine_RaycastHit : GetLastListItem<UnityEngine.RaycastHit> { }
		class FlowCanvas_Nodes_GetLastListItem_UnityEngine_RaycastHit2D : GetLastListItem<UnityEngine.RaycastHit2D> { }
		class FlowCanvas_Nodes_GetLastListItem_UnityEngine_Space : GetLastListItem<UnityEngine.Space> { }
		class FlowCanvas_Nodes_GetLastListItem_Point : GetLastListItem<Point> { }
		class FlowCanvas_Nodes_GetLastListItem_OddsData_SYMBOLS : GetLastListItem<OddsData.SYMBOLS> { }
		class FlowCanvas_Nodes_GetLastListItem_System_Double : GetLastListItem<double> { }
		class FlowCanvas_Nodes_GetLastListItem_System_Int64 : GetLastListItem<long> { }
		class FlowCanvas_Nodes_GetLastListItem_UnityEngine_LayerMask : GetLastListItem<UnityEngine.LayerMask> { }
		/// <summary>
		/// The derived name for GetListItem&lt;UnityEngine.Vector3&gt; traces as FlowCanvas_Nodes +
		/// GetListItem + UnityEngine_Vector3, giving
		/// FlowCanvas_Nodes_GetListItem_UnityEngine_Vector3. AOTDummy is partial, so every nested
		/// name must be unique across all of its declarations. Reusing a name is a compile error,
		/// not a duplicate that the compiler ignores.
		/// </summary>
		class FlowCanvas_Nodes_GetListItem_System_Boolean : GetListItem<bool> { }
		class FlowCanvas_Nodes_GetListItem_System_Single : GetListItem<float> { }
		class FlowCanvas_Nodes_GetListItem_System_Int32 : GetListItem<int> { }
		class FlowCanvas_Nodes_GetListItem_UnityEngine_Vector2 : GetListItem<UnityEngine.Vector2> { }
		class FlowCanvas_Nodes_GetListItem_UnityEngine_Vector3 : GetListItem<UnityEngine.Vector3> { }
		class FlowCanvas_Nodes_GetListItem_UnityEngine_Vector4 : GetListItem<UnityEngine.Vector4> { }
		class FlowCanvas_Nodes_GetListItem_UnityEngine_Quaternion : GetListItem<UnityEngine.Quaternion> { }
		class FlowCanvas_Nodes_GetListItem_UnityEngine_Keyframe : GetListItem<UnityEngine.Keyframe> { }
		class FlowCanvas_Nodes_GetListItem_UnityEngine_Bounds : GetListItem<UnityEngine.Bounds> { }
		class FlowCanvas_Nodes_GetListItem_UnityEngine_Color : GetListItem<UnityEngine.Color> { }
		class FlowCanvas_Nodes_GetListItem_UnityEngine_Rect : GetListItem<UnityEngine.Rect> { }
		class FlowCanvas_Nodes_GetListItem_UnityEngine_ContactPoint : GetListItem<UnityEngine.ContactPoint> { }
		class FlowCanvas_Nodes_GetListItem_UnityEngine_ContactPoint2D : GetListItem<UnityEngine.ContactPoint2D> { }
		class FlowCanvas_Nodes_GetListItem_UnityEngine_Collision : GetListItem<UnityEngine.Collision> { }
		class FlowCanvas_Nodes_GetListItem_UnityEngine_Collision2D : GetListItem<UnityEngine.Collision2D> { }
		class FlowCanvas_Nodes_GetListItem_UnityEngine_RaycastHit : GetListItem<UnityEngine.RaycastHit> { }
		class FlowCanvas_Nodes_GetListItem_UnityEngine_RaycastHit2D : GetListItem<UnityEngine.RaycastHit2D> { }
		class FlowCanvas_Nodes_GetListItem_UnityEngine_Space : GetListItem<UnityEngine.Space> { }
		class FlowCanvas_Nodes_GetListItem_Point : GetListItem<Point> { }
		class FlowCanvas_Nodes_GetListItem_OddsData_SYMBOLS : GetListItem<OddsData.SYMBOLS> { }
		class FlowCanvas_Nodes_GetListItem_System_Double : GetListItem<double> { }
		class FlowCanvas_Nodes_GetListItem_System_Int64 : GetListItem<long> { }
		class FlowCanvas_Nodes_GetListItem_UnityEngine_LayerMask : GetListItem<UnityEngine.LayerMask> { }
		/// <summary>
		/// The GetOtherVariable group has the same shape as the list groups: an empty body and one
		/// line per argument. Whether each line compiles depends only on the base generic's own
		/// requirements on its type argument, because the derived class adds nothing.
		/// </summary>
		class FlowCanvas_Nodes_GetOtherVariable_System_Boolean : GetOtherVariable<bool> { }
		class FlowCanvas_Nodes_GetOtherVariable_System_Single : GetOtherVariable<float> { }
		class FlowCanvas_Nodes_GetOtherVariable_System_Int32 : GetOtherVariable<int> { }
		class FlowCanvas_Nodes_GetOtherVariable_UnityEngine_Vector2 : GetOtherVariable<UnityEngine.Vector2> { }
		class FlowCanvas_Nodes_GetOtherVariable_UnityEngine_Vector3 : GetOtherVariable<UnityEngine.Vector3> { }
		class FlowCanvas_Nodes_GetOtherVariable_UnityEngine_Vector4 : GetOtherVariable<UnityEngine.Vector4> { }
		class FlowCanvas_Nodes_GetOtherVariable_UnityEngine_Quaternion : GetOtherVariable<UnityEngine.Quaternion> { }
		class FlowCanvas_Nodes_GetOtherVariable_UnityEngine_Keyframe : GetOtherVariable<UnityEngine.Keyframe> { }
		class FlowCanvas_Nodes_GetOtherVariable_UnityEngine_Bounds : GetOtherVariable<UnityEngine.Bounds> { }
		class FlowCanvas_Nodes_GetOtherVariable_UnityEngine_Color : GetOtherVariable<UnityEngine.Color> { }
		class FlowCanvas_Nodes_GetOtherVariable_UnityEngine_Rect : GetOtherVariable<UnityEngine.Rect> { }
		class FlowCanvas_Nodes_GetOtherVariable_UnityEngine_ContactPoint : GetOtherVariable<UnityEngine.ContactPoint> { }
		class FlowCanvas_Nodes_GetOtherVariable_UnityEngine_ContactPoint2D : GetOtherVariable<UnityEngine.ContactPoint2D> { }
		class FlowCanvas_Nodes_GetOtherVariable_UnityEngine_Collision : GetOtherVariable<UnityEngine.Collision> { }
		class FlowCanvas_Nodes_GetOtherVariable_UnityEngine_Collision2D : GetOtherVariable<UnityEngine.Collision2D> { }
		class FlowCanvas_Nodes_GetOtherVariable_UnityEngine_RaycastHit : GetOtherVariable<UnityEngine.RaycastHit> { }
		class FlowCanvas_Nodes_GetOtherVariable_UnityEngine_RaycastHit2D : GetOtherVariable<UnityEngine.RaycastHit2D> { }
		class FlowCanvas_Nodes_GetOtherVariable_UnityEngine_Space : GetOtherVariable<UnityEngine.Space> { }
		class FlowCanvas_Nodes_GetOtherVariable_Point : GetOtherVariable<Point> { }
		class FlowCanvas_Nodes_GetOtherVariable_OddsData_SYMBOLS : GetOtherVariable<OddsData.SYMBOLS> { }
		class FlowCanvas_Nodes_GetOtherVariable_System_Double : GetOtherVariable<double> { }
		class FlowCanvas_Nodes_GetOtherVariable_System_Int64 : GetOtherVariable<long> { }
		class FlowCanvas_Nodes_GetOtherVariable_UnityEngine_LayerMask : GetOtherVariable<UnityEngine.LayerMask> { }
		/// <summary>
		/// The GetRandomListItem group runs from bool through long in the shared order. The pattern
		/// is the same as in the groups above: an empty class closing the base over one argument.
		/// </summary>
		class FlowCanvas_Nodes_GetRandomListItem_System_Boolean : GetRandomListItem<bool> { }
		class FlowCanvas_Nodes_GetRandomListItem_System_Single : GetRandomListItem<float> { }
		class FlowCanvas_Nodes_GetRandomListItem_System_Int32 : GetRandomListItem<int> { }
		class FlowCanvas_Nodes_GetRandomListItem_UnityEngine_Vector2 : GetRandomListItem<UnityEngine.Vector2> { }
		class FlowCanvas_Nodes_GetRandomListItem_UnityEngine_Vector3 : GetRandomListItem<UnityEngine.Vector3> { }
		class FlowCanvas_Nodes_GetRandomListItem_UnityEngine_Vector4 : GetRandomListItem<UnityEngine.Vector4> { }
		class FlowCanvas_Nodes_GetRandomListItem_UnityEngine_Quaternion : GetRandomListItem<UnityEngine.Quaternion> { }
		class FlowCanvas_Nodes_GetRandomListItem_UnityEngine_Keyframe : GetRandomListItem<UnityEngine.Keyframe> { }
		class FlowCanvas_Nodes_GetRandomListItem_UnityEngine_Bounds : GetRandomListItem<UnityEngine.Bounds> { }
		class FlowCanvas_Nodes_GetRandomListItem_UnityEngine_Color : GetRandomListItem<UnityEngine.Color> { }
		class FlowCanvas_Nodes_GetRandomListItem_UnityEngine_Rect : GetRandomListItem<UnityEngine.Rect> { }
		class FlowCanvas_Nodes_GetRandomListItem_UnityEngine_ContactPoint : GetRandomListItem<UnityEngine.ContactPoint> { }
		class FlowCanvas_Nodes_GetRandomListItem_UnityEngine_ContactPoint2D : GetRandomListItem<UnityEngine.ContactPoint2D> { }
		class FlowCanvas_Nodes_GetRandomListItem_UnityEngine_Collision : GetRandomListItem<UnityEngine.Collision> { }
		class FlowCanvas_Nodes_GetRandomListItem_UnityEngine_Collision2D : GetRandomListItem<UnityEngine.Collision2D> { }
		class FlowCanvas_Nodes_GetRandomListItem_UnityEngine_RaycastHit : GetRandomListItem<UnityEngine.RaycastHit> { }
		class FlowCanvas_Nodes_GetRandomListItem_UnityEngine_RaycastHit2D : GetRandomListItem<UnityEngine.RaycastHit2D> { }
		class FlowCanvas_Nodes_GetRandomListItem_UnityEngine_Space : GetRandomListItem<UnityEngine.Space> { }
		class FlowCanvas_Nodes_GetRandomListItem_Point : GetRandomListItem<Point> { }
		class FlowCanvas_Nodes_GetRandomListItem_OddsData_SYMBOLS : GetRandomListItem<OddsData.SYMBOLS> { }
		class FlowCanvas_Nodes_GetRandomListItem_System_Double : GetRandomListItem<double> { }
		/// <summary>
		/// The name uses the CLR name System_Int64 even though the base is written with the C#
		/// keyword long. The same rule maps bool, float, int and double to System_Boolean,
		/// System_Single, System_Int32 and System_Double in the names above.
		/// </summary>
		class FlowCanvas_Nodes_GetRandomListItem_System_Int64 : GetRandomListItem<long> { }
	}
}
