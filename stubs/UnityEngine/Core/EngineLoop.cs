// Stand-in for the Unity player's internal loop (engine not rebuilt): the registry of live objects, the script
// lifecycle (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy), coroutines,
// Invoke timers and end-of-frame destruction. The player and the tests drive it frame by frame with Step/Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static partial class EngineLoop
	{
		internal enum Messages { Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationQuit, Count }

		sealed class InvokeCall
		{
			internal MonoBehaviour m_Owner;
			internal string m_MethodName;
			internal double m_At;
			internal float m_RepeatRate;
			internal bool m_Done;
		}

		// Every live Object by instance id, so iteration follows creation order.
		internal static readonly SortedDictionary<int, Object> s_Objects = new SortedDictionary<int, Object>();
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, double>> s_PendingDestroys = new List<KeyValuePair<Object, double>>();
		internal static bool s_QuitRequested;

		static readonly List<MonoBehaviour> s_StartQueue = new List<MonoBehaviour>();
		static readonly List<InvokeCall> s_Invokes = new List<InvokeCall>();
		static List<AsyncOperation> s_PendingOperations = new List<AsyncOperation>();
		static readonly Dictionary<Type, MethodInfo[]> s_MessageCache = new Dictionary<Type, MethodInfo[]>();
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> s_MethodCache = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		static bool s_InStep;
		static bool s_QuitSent;

		const double TimeEpsilon = 1e-5;

		public static bool QuitRequested { get { return s_QuitRequested; } }

		// One frame, in the engine's order (see the file header); then the clocks advance.
		public static void Step(float deltaTime = 1f / 60f)
		{
			// The frame's length comes from the caller, 1/60 s by default, and not from a real
			// clock as in the Unity player.
			if (s_InStep) return;
			s_InStep = true;
			try
			{
				Time.s_DeltaTime = deltaTime * Time.timeScale;

				List<AsyncOperation> operations = s_PendingOperations;
				s_PendingOperations = new List<AsyncOperation>();
				foreach (AsyncOperation op in operations) op.SetDone();

				RunStarts();

				// FixedUpdate runs exactly once per Step here, whereas Unity runs it zero or more
				// times a frame to keep pace with Time.fixedDeltaTime.
				CallOnAll(Messages.FixedUpdate);
				ResumeCoroutines(Coroutine.Wait.FixedUpdate);

				CallOnAll(Messages.Update);
				ResumeCoroutines(Coroutine.Wait.None);
				RunInvokes();

				CallOnAll(Messages.LateUpdate);
				ResumeCoroutines(Coroutine.Wait.EndOfFrame);

				ProcessDestroys();
				s_Behaviours.RemoveAll(b => b.m_Destroyed);
				s_Coroutines.RemoveAll(c => c.m_Finished);
			}
			finally
			{
				s_InStep = false;
			}
			Time.s_Time += (double)deltaTime * Time.timeScale;
			Time.s_FrameCount++;
		}

		public static void Run(int frames, float deltaTime = 1f / 60f)
		{
			for (int i = 0; i < frames && !s_QuitRequested; i++) Step(deltaTime);
		}

		/// <summary>
		/// OnApplicationQuit is sent only by this call; Application.Quit here just sets the flag,
		/// whereas Unity sends the message to scripts when the player quits.
		/// </summary>
		public static void Quit()
		{
			s_QuitRequested = true;
			if (s_QuitSent) return;
			s_QuitSent = true;
			foreach (MonoBehaviour script in s_Behaviours.ToArray())
			{
				if (!script.m_Destroyed) CallMessage(script, Messages.OnApplicationQuit);
			}
		}

		// Test isolation: every object is gone (no callbacks), clocks, timers and caches start afresh.
		public static void Reset()
		{
			foreach (Object o in s_Objects.Values) o.m_Destroyed = true;
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_StartQueue.Clear();
			foreach (Coroutine c in s_Coroutines) c.m_Finished = true;
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_PendingDestroys.Clear();
			s_PendingOperations.Clear();
			Time.ResetClock();
			PlayerPrefs.ClearCache();
			Resources.Registered.Clear();
			Application.OpenedURLs.Clear();
			s_QuitRequested = false;
			s_QuitSent = false;
		}

		// Frame number a yield belongs to: one made between frames counts for the frame before the next Step.
		internal static int CurrentFrameForYield { get { return s_InStep ? Time.s_FrameCount : Time.s_FrameCount - 1; } }

		internal static T CompleteNextFrame<T>(T operation) where T : AsyncOperation
		{
			s_PendingOperations.Add(operation);
			return operation;
		}

		// ---- scripts' messages ----

		static MethodInfo[] MessagesOf(Type type)
		{
			MethodInfo[] methods;
			if (s_MessageCache.TryGetValue(type, out methods)) return methods;
			methods = new MethodInfo[(int)Messages.Count];
			for (int i = 0; i < methods.Length; i++)
			{
				string name = ((Messages)i).ToString();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					MethodInfo found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
					if (found != null)
					{
						methods[i] = found;
						break;
					}
				}
			}
			s_MessageCache[type] = methods;
			return methods;
		}

		internal static void CallMessage(MonoBehaviour script, Messages message)
		{
			MethodInfo method = MessagesOf(script.GetType())[(int)message];
			if (method == null) return;
			object result = SafeInvoke(script, method, null);
			IEnumerator routine = result as IEnumerator;
			// Any message that returns an IEnumerator starts a coroutine here, including Update,
			// LateUpdate and FixedUpdate, which Unity refuses to run as coroutines.
			if (routine != null && !script.m_Destroyed) StartCoroutine(script, routine, null);
		}

		static object SafeInvoke(object target, MethodInfo method, object[] args)
		{
			try
			{
				return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return null;
			}
		}

		// A method of the script (any visibility, inherited ones too) taking no or one argument.
		internal static MethodInfo FindMethod(Type type, string methodName)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, methodName);
			MethodInfo method;
			if (s_MethodCache.TryGetValue(key, out method)) return method;
			for (Type t = type; t != null && method == null && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == methodName && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters)
					{
						method = m;
						if (m.GetParameters().Length == 0) break;
					}
				}
			}
			s_MethodCache[key] = method;
			return method;
		}

		internal static bool InvokeByName(MonoBehaviour script, string methodName, object value)
		{
			MethodInfo method = FindMethod(script.GetType(), methodName);
			if (method == null) return false;
			object[] args = method.GetParameters().Length == 1 ? new[] { value } : null;
			SafeInvoke(script, method, args);
			return true;
		}

		// ---- lifecycle ----

		internal static Component CreateComponentInstance(Type type)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.ContainsGenericParameters)
				throw new ArgumentException("AddComponent asking for invalid type " + (type == null ? "null" : type.FullName));
			try
			{
				return (Component)Activator.CreateInstance(type, true);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException ?? e;
			}
		}

		// Awake (once), then OnEnable when enabled; Start waits for the next frame.
		internal static void Awaken(MonoBehaviour script)
		{
			if (script.m_Awoken || script.m_Destroyed) return;
			script.m_Awoken = true;
			CallMessage(script, Messages.Awake);
			if (script.m_Destroyed || !script.m_Enabled || !script.m_GameObject.activeInHierarchy) return;
			Enable(script);
		}

		internal static void Enable(MonoBehaviour script)
		{
			CallMessage(script, Messages.OnEnable);
			if (!script.m_Started && !script.m_StartQueued && !script.m_Destroyed)
			{
				script.m_StartQueued = true;
				s_StartQueue.Add(script);
			}
		}

		// The GameObject became active in the hierarchy: wake or enable its scripts and those of its children.
		internal static void Activate(GameObject go)
		{
			if (go.m_Destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour script = c as MonoBehaviour;
				if ((object)script == null || script.m_Destroyed) continue;
				if (!go.activeInHierarchy) return;
				if (!script.m_Awoken) Awaken(script);
				else if (script.m_Enabled) Enable(script);
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
			{
				if (child.m_GameObject.m_ActiveSelf) Activate(child.m_GameObject);
			}
		}

		// The GameObject left the active hierarchy: OnDisable, and its coroutines stop.
		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour script = c as MonoBehaviour;
				if ((object)script == null || script.m_Destroyed) continue;
				if (script.m_Awoken && script.m_Enabled) CallMessage(script, Messages.OnDisable);
				StopCoroutinesOf(script);
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
			{
				if (child.m_GameObject.m_ActiveSelf) Deactivate(child.m_GameObject);
			}
		}

		static void RunStarts()
		{
			for (int i = 0; i < s_StartQueue.Count; i++)
			{
				MonoBehaviour script = s_StartQueue[i];
				script.m_StartQueued = false;
				if (script.m_Destroyed || script.m_Started || !script.m_Enabled || !script.m_GameObject.activeInHierarchy) continue;
				script.m_Started = true;
				CallMessage(script, Messages.Start);
			}
			s_StartQueue.Clear();
		}

		static void CallOnAll(Messages message)
		{
			foreach (MonoBehaviour script in s_Behaviours.ToArray())
			{
				if (script.m_Destroyed || !script.m_Started || !script.m_Enabled) continue;
				if (MessagesOf(script.GetType())[(int)message] == null) continue;
				if (!script.m_GameObject.activeInHierarchy) continue;
				CallMessage(script, message);
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
			{
				Debug.LogError("Coroutine couldn't be started: the routine is null.");
				return null;
			}
			if (owner.m_Destroyed || (object)owner.m_GameObject == null || !owner.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine(owner, routine, methodName, null);
			s_Coroutines.Add(coroutine);
			coroutine.Advance();
			return coroutine;
		}

		internal static void StopCoroutinesOf(MonoBehaviour owner)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (!c.m_Finished && ReferenceEquals(c.m_Owner, owner)) c.Stop();
			}
		}

		// phase None: the pass after Update (null, WaitForSeconds, AsyncOperation, custom waits).
		static void ResumeCoroutines(Coroutine.Wait phase)
		{
			int frame = Time.s_FrameCount;
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Finished) continue;
				if (c.m_Owner.m_Destroyed)
				{
					c.Stop();
					continue;
				}
				bool resume;
				switch (c.m_Wait)
				{
					case Coroutine.Wait.FixedUpdate: resume = phase == Coroutine.Wait.FixedUpdate; break;
					case Coroutine.Wait.EndOfFrame: resume = phase == Coroutine.Wait.EndOfFrame; break;
					case Coroutine.Wait.NextFrame: resume = phase == Coroutine.Wait.None && frame > c.m_YieldFrame; break;
					case Coroutine.Wait.Seconds: resume = phase == Coroutine.Wait.None && frame > c.m_YieldFrame && Time.s_Time + TimeEpsilon >= c.m_Until; break;
					case Coroutine.Wait.Operation: resume = phase == Coroutine.Wait.None && c.m_Operation.isDone; break;
					case Coroutine.Wait.Custom:
						if (phase != Coroutine.Wait.None || frame <= c.m_YieldFrame)
						{
							resume = false;
							break;
						}
						try { resume = !c.m_Custom.keepWaiting; }
						catch (Exception e)
						{
							Debug.LogException(e);
							c.Finish(true);
							continue;
						}
						break;
					default: resume = false; break;
				}
				if (!resume) continue;
				c.m_Wait = Coroutine.Wait.None;
				c.Advance();
			}
		}

		// ---- Invoke / InvokeRepeating ----

		internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float repeatRate)
		{
			InvokeCall call = new InvokeCall();
			call.m_Owner = owner;
			call.m_MethodName = methodName;
			call.m_At = Time.s_Time + Math.Max(0f, time);
			call.m_RepeatRate = repeatRate;
			s_Invokes.Add(call);
		}

		static void RunInvokes()
		{
			foreach (InvokeCall call in s_Invokes.ToArray())
			{
				if (call.m_Done) continue;
				if (call.m_Owner.m_Destroyed)
				{
					call.m_Done = true;
					continue;
				}
				if (Time.s_Time + TimeEpsilon < call.m_At) continue;
				if (call.m_RepeatRate > 0f) call.m_At += call.m_RepeatRate;
				else call.m_Done = true;
				if (!InvokeByName(call.m_Owner, call.m_MethodName, null))
				{
					Debug.LogError("Trying to Invoke method: " + call.m_Owner.GetType().Name + "." + call.m_MethodName + " couldn't be called.");
					call.m_Done = true;
				}
			}
			s_Invokes.RemoveAll(c => c.m_Done);
		}

		// ---- destruction ----

		static void ProcessDestroys()
		{
			for (int round = 0; round < 16 && s_PendingDestroys.Count > 0; round++)
			{
				List<Object> due = new List<Object>();
				for (int i = 0; i < s_PendingDestroys.Count; i++)
				{
					if (Time.s_Time + TimeEpsilon >= s_PendingDestroys[i].Value)
					{
						due.Add(s_PendingDestroys[i].Key);
						s_PendingDestroys.RemoveAt(i);
						i--;
					}
				}
				if (due.Count == 0) break;
				foreach (Object o in due) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			GameObject go = obj as GameObject;
			if ((object)go != null)
			{
				DestroyGameObject(go);
				return;
			}
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			Component component = obj as Component;
			if ((object)component != null)
			{
				DestroyComponent(component);
				return;
			}
			Forget(obj);
		}

		static void DestroyGameObject(GameObject go)
		{
			if (go.m_Destroying) return;
			List<GameObject> tree = new List<GameObject>();
			CollectTree(go, tree);
			foreach (GameObject g in tree) g.m_Destroying = true;
			if (go.activeInHierarchy) Deactivate(go);
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					MonoBehaviour script = c as MonoBehaviour;
					if ((object)script != null && !script.m_Destroyed && script.m_Awoken) CallMessage(script, Messages.OnDestroy);
				}
			}
			if ((object)go.m_Transform.m_Parent != null) go.m_Transform.SetParentInternal(null);
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.m_Components)
				{
					MonoBehaviour script = c as MonoBehaviour;
					if ((object)script != null) StopCoroutinesOf(script);
					Forget(c);
				}
				Forget(g);
			}
		}

		static void CollectTree(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.m_Transform.m_Children) CollectTree(child.m_GameObject, tree);
		}

		/// <summary>
		/// RequireComponent is not checked here, whereas Unity refuses with an error to remove a
		/// component that another component on the same GameObject requires.
		/// </summary>
		static void DestroyComponent(Component component)
		{
			MonoBehaviour script = component as MonoBehaviour;
			GameObject go = component.m_GameObject;
			if ((object)script != null)
			{
				if (script.m_Awoken && script.m_Enabled && (object)go != null && go.activeInHierarchy) CallMessage(script, Messages.OnDisable);
				if (script.m_Awoken && !script.m_Destroyed) CallMessage(script, Messages.OnDestroy);
				StopCoroutinesOf(script);
			}
			if ((object)go != null) go.m_Components.Remove(component);
			Forget(component);
		}

		static void Forget(Object obj)
		{
			obj.m_Destroyed = true;
			s_Objects.Remove(obj.m_InstanceID);
		}
	}
}
