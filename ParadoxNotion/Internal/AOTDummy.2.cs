using UnityEngine;
using UnityEngine.Events;
using Vectrosity;
using FlowCanvas.Nodes;
using ParadoxNotion.Internal;

namespace ParadoxNotion.Internal {
	
	///Dummy class which simulates all the neccecary bindings for IL2CPP AOT platforms.
	///This class is not used in anyway (because it can't), but it is to be compiled instead.
	internal partial class AOTDummy {

		//FlowCanvas_Nodes_Cache_UnityEngine_Vector3
		private class FlowCanvas_Nodes_Cache_UnityEngine_Vector3 : Cache<UnityEngine.Vector3> {}

		//FlowCanvas_Nodes_Cache_UnityEngine_Vector4
		private class FlowCanvas_Nodes_Cache_UnityEngine_Vector4 : Cache<UnityEngine.Vector4> {}

		//FlowCanvas_Nodes_Cache_UnityEngine_Quaternion
		private class FlowCanvas_Nodes_Cache_UnityEngine_Quaternion : Cache<UnityEngine.Quaternion> {}

		//FlowCanvas_Nodes_Cache_UnityEngine_Keyframe
		private class FlowCanvas_Nodes_Cache_UnityEngine_Keyframe : Cache<UnityEngine.Keyframe> {}

		//FlowCanvas_Nodes_Cache_UnityEngine_Bounds
		private class FlowCanvas_Nodes_Cache_UnityEngine_Bounds : Cache<UnityEngine.Bounds> {}

		//FlowCanvas_Nodes_Cache_UnityEngine_Color
		private class FlowCanvas_Nodes_Cache_UnityEngine_Color : Cache<UnityEngine.Color> {}

		//FlowCanvas_Nodes_Cache_UnityEngine_Rect
		private class FlowCanvas_Nodes_Cache_UnityEngine_Rect : Cache<UnityEngine.Rect> {}

		//FlowCanvas_Nodes_Cache_UnityEngine_ContactPoint
		private class FlowCanvas_Nodes_Cache_UnityEngine_ContactPoint : Cache<UnityEngine.ContactPoint> {}

		//FlowCanvas_Nodes_Cache_UnityEngine_ContactPoint2D
		private class FlowCanvas_Nodes_Cache_UnityEngine_ContactPoint2D : Cache<UnityEngine.ContactPoint2D> {}

		//FlowCanvas_Nodes_Cache_UnityEngine_Collision
		private class FlowCanvas_Nodes_Cache_UnityEngine_Collision : Cache<UnityEngine.Collision> {}

		//FlowCanvas_Nodes_Cache_UnityEngine_Collision2D
		private class FlowCanvas_Nodes_Cache_UnityEngine_Collision2D : Cache<UnityEngine.Collision2D> {}

		//FlowCanvas_Nodes_Cache_UnityEngine_RaycastHit
		private class FlowCanvas_Nodes_Cache_UnityEngine_RaycastHit : Cache<UnityEngine.RaycastHit> {}

		//FlowCanvas_Nodes_Cache_UnityEngine_RaycastHit2D
		private class FlowCanvas_Nodes_Cache_UnityEngine_RaycastHit2D : Cache<UnityEngine.RaycastHit2D> {}

		//FlowCanvas_Nodes_Cache_UnityEngine_Space
		private class FlowCanvas_Nodes_Cache_UnityEngine_Space : Cache<UnityEngine.Space> {}

		//FlowCanvas_Nodes_Cache_Point
		private class FlowCanvas_Nodes_Cache_Point : Cache<Point> {}

		//FlowCanvas_Nodes_Cache_OddsData_SYMBOLS
		private class FlowCanvas_Nodes_Cache_OddsData_SYMBOLS : Cache<OddsData.SYMBOLS> {}

		//FlowCanvas_Nodes_Cache_System_Double
		private class FlowCanvas_Nodes_Cache_System_Double : Cache<System.Double> {}

		//FlowCanvas_Nodes_Cache_System_Int64
		private class FlowCanvas_Nodes_Cache_System_Int64 : Cache<System.Int64> {}

		//FlowCanvas_Nodes_Cache_UnityEngine_LayerMask
		private class FlowCanvas_Nodes_Cache_UnityEngine_LayerMask : Cache<UnityEngine.LayerMask> {}

		//FlowCanvas_Nodes_CastTo_System_Boolean
		private class FlowCanvas_Nodes_CastTo_System_Boolean : CastTo<System.Boolean> {}

		//FlowCanvas_Nodes_CastTo_System_Single
		private class FlowCanvas_Nodes_CastTo_System_Single : CastTo<System.Single> {}

		//FlowCanvas_Nodes_CastTo_System_Int32
		private class FlowCanvas_Nodes_CastTo_System_Int32 : CastTo<System.Int32> {}

		//FlowCanvas_Nodes_CastTo_UnityEngine_Vector2
		private class FlowCanvas_Nodes_CastTo_UnityEngine_Vector2 : CastTo<UnityEngine.Vector2> {}

		//FlowCanvas_Nodes_CastTo_UnityEngine_Vector3
		private class FlowCanvas_Nodes_CastTo_UnityEngine_Vector3 : CastTo<UnityEngine.Vector3> {}

		//FlowCanvas_Nodes_CastTo_UnityEngine_Vector4
		private class FlowCanvas_Nodes_CastTo_UnityEngine_Vector4 : CastTo<UnityEngine.Vector4> {}

		//FlowCanvas_Nodes_CastTo_UnityEngine_Quaternion
		private class FlowCanvas_Nodes_CastTo_UnityEngine_Quaternion : CastTo<UnityEngine.Quaternion> {}

		//FlowCanvas_Nodes_CastTo_UnityEngine_Keyframe
		private class FlowCanvas_Nodes_CastTo_UnityEngine_Keyframe : CastTo<UnityEngine.Keyframe> {}

		//FlowCanvas_Nodes_CastTo_UnityEngine_Bounds
		private class FlowCanvas_Nodes_CastTo_UnityEngine_Bounds : CastTo<UnityEngine.Bounds> {}

		//FlowCanvas_Nodes_CastTo_UnityEngine_Color
		private class FlowCanvas_Nodes_CastTo_UnityEngine_Color : CastTo<UnityEngine.Color> {}

		//FlowCanvas_Nodes_CastTo_UnityEngine_Rect
		private class FlowCanvas_Nodes_CastTo_UnityEngine_Rect : CastTo<UnityEngine.Rect> {}

		//FlowCanvas_Nodes_CastTo_UnityEngine_ContactPoint
		private class FlowCanvas_Nodes_CastTo_UnityEngine_ContactPoint : CastTo<UnityEngine.ContactPoint> {}

		//FlowCanvas_Nodes_CastTo_UnityEngine_ContactPoint2D
		private class FlowCanvas_Nodes_CastTo_UnityEngine_ContactPoint2D : CastTo<UnityEngine.ContactPoint2D> {}

		//FlowCanvas_Nodes_CastTo_UnityEngine_Collision
		private class FlowCanvas_Nodes_CastTo_UnityEngine_Collision : CastTo<UnityEngine.Collision> {}

		//FlowCanvas_Nodes_CastTo_UnityEngine_Collision2D
		private class FlowCanvas_Nodes_CastTo_UnityEngine_Collision2D : CastTo<UnityEngine.Collision2D> {}

		//FlowCanvas_Nodes_CastTo_UnityEngine_RaycastHit
		private class FlowCanvas_Nodes_CastTo_UnityEngine_RaycastHit : CastTo<UnityEngine.RaycastHit> {}

		//FlowCanvas_Nodes_CastTo_UnityEngine_RaycastHit2D
		private class FlowCanvas_Nodes_CastTo_UnityEngine_RaycastHit2D : CastTo<UnityEngine.RaycastHit2D> {}

		//FlowCanvas_Nodes_CastTo_UnityEngine_Space
		private class FlowCanvas_Nodes_CastTo_UnityEngine_Space : CastTo<UnityEngine.Space> {}

		//FlowCanvas_Nodes_CastTo_Point
		private class FlowCanvas_Nodes_CastTo_Point : CastTo<Point> {}

		//FlowCanvas_Nodes_CastTo_OddsData_SYMBOLS
		private class FlowCanvas_Nodes_CastTo_OddsData_SYMBOLS : CastTo<OddsData.SYMBOLS> {}

		//FlowCanvas_Nodes_CastTo_System_Double
		private class FlowCanvas_Nodes_CastTo_System_Double : CastTo<System.Double> {}

		//FlowCanvas_Nodes_CastTo_System_Int64
		private class FlowCanvas_Nodes_CastTo_System_Int64 : CastTo<System.Int64> {}

		//FlowCanvas_Nodes_CastTo_UnityEngine_LayerMask
		private class FlowCanvas_Nodes_CastTo_UnityEngine_LayerMask : CastTo<UnityEngine.LayerMask> {}

		//FlowCanvas_Nodes_CodeEvent_System_Boolean
		private class FlowCanvas_Nodes_CodeEvent_System_Boolean : CodeEvent<System.Boolean> {}

		//FlowCanvas_Nodes_CodeEvent_System_Single
		private class FlowCanvas_Nodes_CodeEvent_System_Single : CodeEvent<System.Single> {}

		//FlowCanvas_Nodes_CodeEvent_System_Int32
		private class FlowCanvas_Nodes_CodeEvent_System_Int32 : CodeEvent<System.Int32> {}

		//FlowCanvas_Nodes_CodeEvent_UnityEngine_Vector2
		private class FlowCanvas_Nodes_CodeEvent_UnityEngine_Vector2 : CodeEvent<UnityEngine.Vector2> {}

		//FlowCanvas_Nodes_CodeEvent_UnityEngine_Vector3
		private class FlowCanvas_Nodes_CodeEvent_UnityEngine_Vector3 : CodeEvent<UnityEngine.Vector3> {}

		//FlowCanvas_Nodes_CodeEvent_UnityEngine_Vector4
		private class FlowCanvas_Nodes_CodeEvent_UnityEngine_Vector4 : CodeEvent<UnityEngine.Vector4> {}

		//FlowCanvas_Nodes_CodeEvent_UnityEngine_Quaternion
		private class FlowCanvas_Nodes_CodeEvent_UnityEngine_Quaternion : CodeEvent<UnityEngine.Quaternion> {}

		//FlowCanvas_Nodes_CodeEvent_UnityEngine_Keyframe
		private class FlowCanvas_Nodes_CodeEvent_UnityEngine_Keyframe : CodeEvent<UnityEngine.Keyframe> {}

		//FlowCanvas_Nodes_CodeEvent_UnityEngine_Bounds
		private class FlowCanvas_Nodes_CodeEvent_UnityEngine_Bounds : CodeEvent<UnityEngine.Bounds> {}

		//FlowCanvas_Nodes_CodeEvent_UnityEngine_Color
		private class FlowCanvas_Nodes_CodeEvent_UnityEngine_Color : CodeEvent<UnityEngine.Color> {}

		//FlowCanvas_Nodes_CodeEvent_UnityEngine_Rect
		private class FlowCanvas_Nodes_CodeEvent_UnityEngine_Rect : CodeEvent<UnityEngine.Rect> {}

		//FlowCanvas_Nodes_CodeEvent_UnityEngine_ContactPoint
		private class FlowCanvas_Nodes_CodeEvent_UnityEngine_ContactPoint : CodeEvent<UnityEngine.ContactPoint> {}

		//FlowCanvas_Nodes_CodeEvent_UnityEngine_ContactPoint2D
		private class FlowCanvas_Nodes_CodeEvent_UnityEngine_ContactPoint2D : CodeEvent<UnityEngine.ContactPoint2D> {}

		//FlowCanvas_Nodes_CodeEvent_UnityEngine_Collision
		private class FlowCanvas_Nodes_CodeEvent_UnityEngine_Collision : CodeEvent<UnityEngine.Collision> {}

		//FlowCanvas_Nodes_CodeEvent_UnityEngine_Collision2D
		private class FlowCanvas_Nodes_CodeEvent_UnityEngine_Collision2D : CodeEvent<UnityEngine.Collision2D> {}

		//FlowCanvas_Nodes_CodeEvent_UnityEngine_RaycastHit
		private class FlowCanvas_Nodes_CodeEvent_UnityEngine_RaycastHit : CodeEvent<UnityEngine.RaycastHit> {}

		//FlowCanvas_Nodes_CodeEvent_UnityEngine_RaycastHit2D
		private class FlowCanvas_Nodes_CodeEvent_UnityEngine_RaycastHit2D : CodeEvent<UnityEngine.RaycastHit2D> {}

		//FlowCanvas_Nodes_CodeEvent_UnityEngine_Space
		private class FlowCanvas_Nodes_CodeEvent_UnityEngine_Space : CodeEvent<UnityEngine.Space> {}

		//FlowCanvas_Nodes_CodeEvent_Point
		private class FlowCanvas_Nodes_CodeEvent_Point : CodeEvent<Point> {}

		//FlowCanvas_Nodes_CodeEvent_OddsData_SYMBOLS
		private class FlowCanvas_Nodes_CodeEvent_OddsData_SYMBOLS : CodeEvent<OddsData.SYMBOLS> {}

		//FlowCanvas_Nodes_CodeEvent_System_Double
		private class FlowCanvas_Nodes_CodeEvent_System_Double : CodeEvent<System.Double> {}

		//FlowCanvas_Nodes_CodeEvent_System_Int64
		private class FlowCanvas_Nodes_CodeEvent_System_Int64 : CodeEvent<System.Int64> {}

		//FlowCanvas_Nodes_CodeEvent_UnityEngine_LayerMask
		private class FlowCanvas_Nodes_CodeEvent_UnityEngine_LayerMask : CodeEvent<UnityEngine.LayerMask> {}

		//FlowCanvas_Nodes_CreateCollection_System_Boolean
		private class FlowCanvas_Nodes_CreateCollection_System_Boolean : CreateCollection<System.Boolean> {}

		//FlowCanvas_Nodes_CreateCollection_System_Single
		private class FlowCanvas_Nodes_CreateCollection_System_Single : CreateCollection<System.Single> {}

		//FlowCanvas_Nodes_CreateCollection_System_Int32
		private class FlowCanvas_Nodes_CreateCollection_System_Int32 : CreateCollection<System.Int32> {}

		//FlowCanvas_Nodes_CreateCollection_UnityEngine_Vector2
		private class FlowCanvas_Nodes_CreateCollection_UnityEngine_Vector2 : CreateCollection<UnityEngine.Vector2> {}

		//FlowCanvas_Nodes_CreateCollection_UnityEngine_Vector3
		private class FlowCanvas_Nodes_CreateCollection_UnityEngine_Vector3 : CreateCollection<UnityEngine.Vector3> {}

		//FlowCanvas_Nodes_CreateCollection_UnityEngine_Vector4
		private class FlowCanvas_Nodes_CreateCollection_UnityEngine_Vector4 : CreateCollection<UnityEngine.Vector4> {}

		//FlowCanvas_Nodes_CreateCollection_UnityEngine_Quaternion
		private class FlowCanvas_Nodes_CreateCollection_UnityEngine_Quaternion : CreateCollection<UnityEngine.Quaternion> {}

		//FlowCanvas_Nodes_CreateCollection_UnityEngine_Keyframe
		private class FlowCanvas_Nodes_CreateCollection_UnityEngine_Keyframe : CreateCollection<UnityEngine.Keyframe> {}

		//FlowCanvas_Nodes_CreateCollection_UnityEngine_Bounds
		private class FlowCanvas_Nodes_CreateCollection_UnityEngine_Bounds : CreateCollection<UnityEngine.Bounds> {}

		//FlowCanvas_Nodes_CreateCollection_UnityEngine_Color
		private class FlowCanvas_Nodes_CreateCollection_UnityEngine_Color : CreateCollection<UnityEngine.Color> {}

		//FlowCanvas_Nodes_CreateCollection_UnityEngine_Rect
		private class FlowCanvas_Nodes_CreateCollection_UnityEngine_Rect : CreateCollection<UnityEngine.Rect> {}

		//FlowCanvas_Nodes_CreateCollection_UnityEngine_ContactPoint
		private class FlowCanvas_Nodes_CreateCollection_UnityEngine_ContactPoint : CreateCollection<UnityEngine.ContactPoint> {}

		//FlowCanvas_Nodes_CreateCollection_UnityEngine_ContactPoint2D
		private class FlowCanvas_Nodes_CreateCollection_UnityEngine_ContactPoint2D : CreateCollection<UnityEngine.ContactPoint2D> {}

		//FlowCanvas_Nodes_CreateCollection_UnityEngine_Collision
		private class FlowCanvas_Nodes_CreateCollection_UnityEngine_Collision : CreateCollection<UnityEngine.Collision> {}

		//FlowCanvas_Nodes_CreateCollection_UnityEngine_Collision2D
		private class FlowCanvas_Nodes_CreateCollection_UnityEngine_Collision2D : CreateCollection<UnityEngine.Collision2D> {}

		//FlowCanvas_Nodes_CreateCollection_UnityEngine_RaycastHit
		private class FlowCanvas_Nodes_CreateCollection_UnityEngine_RaycastHit : CreateCollection<UnityEngine.RaycastHit> {}

		//FlowCanvas_Nodes_CreateCollection_UnityEngine_RaycastHit2D
		private class FlowCanvas_Nodes_CreateCollection_UnityEngine_RaycastHit2D : CreateCollection<UnityEngine.RaycastHit2D> {}

		//FlowCanvas_Nodes_CreateCollection_UnityEngine_Space
		private class FlowCanvas_Nodes_CreateCollection_UnityEngine_Space : CreateCollection<UnityEngine.Space> {}

		//FlowCanvas_Nodes_CreateCollection_Point
		private class FlowCanvas_Nodes_CreateCollection_Point : CreateCollection<Point> {}

		//FlowCanvas_Nodes_CreateCollection_OddsData_SYMBOLS
		private class FlowCanvas_Nodes_CreateCollection_OddsData_SYMBOLS : CreateCollection<OddsData.SYMBOLS> {}

		//FlowCanvas_Nodes_CreateCollection_System_Double
		private class FlowCanvas_Nodes_CreateCollection_System_Double : CreateCollection<System.Double> {}

		//FlowCanvas_Nodes_CreateCollection_System_Int64
		private class FlowCanvas_Nodes_CreateCollection_System_Int64 : CreateCollection<System.Int64> {}

		//FlowCanvas_Nodes_CreateCollection_UnityEngine_LayerMask
		private class FlowCanvas_Nodes_CreateCollection_UnityEngine_LayerMask : CreateCollection<UnityEngine.LayerMask> {}

		//FlowCanvas_Nodes_CustomEvent_System_Boolean
		private class FlowCanvas_Nodes_CustomEvent_System_Boolean : CustomEvent<System.Boolean> {}

		//FlowCanvas_Nodes_CustomEvent_System_Single
		private class FlowCanvas_Nodes_CustomEvent_System_Single : CustomEvent<System.Single> {}

		//FlowCanvas_Nodes_CustomEvent_System_Int32
		private class FlowCanvas_Nodes_CustomEvent_System_Int32 : CustomEvent<System.Int32> {}

		//FlowCanvas_Nodes_CustomEvent_UnityEngine_Vector2
		private class FlowCanvas_Nodes_CustomEvent_UnityEngine_Vector2 : CustomEvent<UnityEngine.Vector2> {}

		//FlowCanvas_Nodes_CustomEvent_UnityEngine_Vector3
		private class FlowCanvas_Nodes_CustomEvent_UnityEngine_Vector3 : CustomEvent<UnityEngine.Vector3> {}

		//FlowCanvas_Nodes_CustomEvent_UnityEngine_Vector4
		private class FlowCanvas_Nodes_CustomEvent_UnityEngine_Vector4 : CustomEvent<UnityEngine.Vector4> {}

		//FlowCanvas_Nodes_CustomEvent_UnityEngine_Quaternion
		private class FlowCanvas_Nodes_CustomEvent_UnityEngine_Quaternion : CustomEvent<UnityEngine.Quaternion> {}

		//FlowCanvas_Nodes_CustomEvent_UnityEngine_Keyframe
		private class FlowCanvas_Nodes_CustomEvent_UnityEngine_Keyframe : CustomEvent<UnityEngine.Keyframe> {}

		//FlowCanvas_Nodes_CustomEvent_UnityEngine_Bounds
		private class FlowCanvas_Nodes_CustomEvent_UnityEngine_Bounds : CustomEvent<UnityEngine.Bounds> {}

		//FlowCanvas_Nodes_CustomEvent_UnityEngine_Color
		private class FlowCanvas_Nodes_CustomEvent_UnityEngine_Color : CustomEvent<UnityEngine.Color> {}

		//FlowCanvas_Nodes_CustomEvent_UnityEngine_Rect
		private class FlowCanvas_Nodes_CustomEvent_UnityEngine_Rect : CustomEvent<UnityEngine.Rect> {}

		//FlowCanvas_Nodes_CustomEvent_UnityEngine_ContactPoint
		private class FlowCanvas_Nodes_CustomEvent_UnityEngine_ContactPoint : CustomEvent<UnityEngine.ContactPoint> {}

		//FlowCanvas_Nodes_CustomEvent_UnityEngine_ContactPoint2D
		private class FlowCanvas_Nodes_CustomEvent_UnityEngine_ContactPoint2D : CustomEvent<UnityEngine.ContactPoint2D> {}

		//FlowCanvas_Nodes_CustomEvent_UnityEngine_Collision
		private class FlowCanvas_Nodes_CustomEvent_UnityEngine_Collision : CustomEvent<UnityEngine.Collision> {}

		//FlowCanvas_Nodes_CustomEvent_UnityEngine_Collision2D
		private class FlowCanvas_Nodes_CustomEvent_UnityEngine_Collision2D : CustomEvent<UnityEngine.Collision2D> {}

		//FlowCanvas_Nodes_CustomEvent_UnityEngine_RaycastHit
		private class FlowCanvas_Nodes_CustomEvent_UnityEngine_RaycastHit : CustomEvent<UnityEngine.RaycastHit> {}

		//FlowCanvas_Nodes_CustomEvent_UnityEngine_RaycastHit2D
		private class FlowCanvas_Nodes_CustomEvent_UnityEngine_RaycastHit2D : CustomEvent<UnityEngine.RaycastHit2D> {}

		//FlowCanvas_Nodes_CustomEvent_UnityEngine_Space
		private class FlowCanvas_Nodes_CustomEvent_UnityEngine_Space : CustomEvent<UnityEngine.Space> {}

		//FlowCanvas_Nodes_CustomEvent_Point
		private class FlowCanvas_Nodes_CustomEvent_Point : CustomEvent<Point> {}

		//FlowCanvas_Nodes_CustomEvent_OddsData_SYMBOLS
		private class FlowCanvas_Nodes_CustomEvent_OddsData_SYMBOLS : CustomEvent<OddsData.SYMBOLS> {}

		//FlowCanvas_Nodes_CustomEvent_System_Double
		private class FlowCanvas_Nodes_CustomEvent_System_Double : CustomEvent<System.Double> {}

		//FlowCanvas_Nodes_CustomEvent_System_Int64
		private class FlowCanvas_Nodes_CustomEvent_System_Int64 : CustomEvent<System.Int64> {}

		//FlowCanvas_Nodes_CustomEvent_UnityEngine_LayerMask
		private class FlowCanvas_Nodes_CustomEvent_UnityEngine_LayerMask : CustomEvent<UnityEngine.LayerMask> {}

		//FlowCanvas_Nodes_ForEach_System_Boolean
		private class FlowCanvas_Nodes_ForEach_System_Boolean : ForEach<System.Boolean> {}

		//FlowCanvas_Nodes_ForEach_System_Single
		private class FlowCanvas_Nodes_ForEach_System_Single : ForEach<System.Single> {}

		//FlowCanvas_Nodes_ForEach_System_Int32
		private class FlowCanvas_Nodes_ForEach_System_Int32 : ForEach<System.Int32> {}

		//FlowCanvas_Nodes_ForEach_UnityEngine_Vector2
		private class FlowCanvas_Nodes_ForEach_UnityEngine_Vector2 : ForEach<UnityEngine.Vector2> {}

		//FlowCanvas_Nodes_ForEach_UnityEngine_Vector3
		private class FlowCanvas_Nodes_ForEach_UnityEngine_Vector3 : ForEach<UnityEngine.Vector3> {}

		//FlowCanvas_Nodes_ForEach_UnityEngine_Vector4
		private class FlowCanvas_Nodes_ForEach_UnityEngine_Vector4 : ForEach<UnityEngine.Vector4> {}

		//FlowCanvas_Nodes_ForEach_UnityEngine_Quaternion
		private class FlowCanvas_Nodes_ForEach_UnityEngine_Quaternion : ForEach<UnityEngine.Quaternion> {}

		//FlowCanvas_Nodes_ForEach_UnityEngine_Keyframe
		private class FlowCanvas_Nodes_ForEach_UnityEngine_Keyframe : ForEach<UnityEngine.Keyframe> {}

		//FlowCanvas_Nodes_ForEach_UnityEngine_Bounds
		private class FlowCanvas_Nodes_ForEach_UnityEngine_Bounds : ForEach<UnityEngine.Bounds> {}

		//FlowCanvas_Nodes_ForEach_UnityEngine_Color
		private class FlowCanvas_Nodes_ForEach_UnityEngine_Color : ForEach<UnityEngine.Color> {}

		//FlowCanvas_Nodes_ForEach_UnityEngine_Rect
		private class FlowCanvas_Nodes_ForEach_UnityEngine_Rect : ForEach<UnityEngine.Rect> {}

		//FlowCanvas_Nodes_ForEach_UnityEngine_ContactPoint
		private class FlowCanvas_Nodes_ForEach_UnityEngine_ContactPoint : ForEach<UnityEngine.ContactPoint> {}

		//FlowCanvas_Nodes_ForEach_UnityEngine_ContactPoint2D
		private class FlowCanvas_Nodes_ForEach_UnityEngine_ContactPoint2D : ForEach<UnityEngine.ContactPoint2D> {}

		//FlowCanvas_Nodes_ForEach_UnityEngine_Collision
		private class FlowCanvas_Nodes_ForEach_UnityEngine_Collision : ForEach<UnityEngine.Collision> {}

		//FlowCanvas_Nodes_ForEach_UnityEngine_Collision2D
		private class FlowCanvas_Nodes_ForEach_UnityEngine_Collision2D : ForEach<UnityEngine.Collision2D> {}

		//FlowCanvas_Nodes_ForEach_UnityEngine_RaycastHit
		private class FlowCanvas_Nodes_ForEach_UnityEngine_RaycastHit : ForEach<UnityEngine.RaycastHit> {}
	}
}
