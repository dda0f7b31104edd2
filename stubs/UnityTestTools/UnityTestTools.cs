// Stand-in for Unity Test Tools' integration-test names (namespace UnityTest's TestRunner and the global IntegrationTest), not rebuilt: no test runner ever runs here, and IntegrationTest keeps the last result each test object reports.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityTest
{
	/// <summary>The scene's test runner; no scene here holds one, so its log event is never raised.</summary>
	public class TestRunner : MonoBehaviour
	{
		public event Action<string, string, LogType> onLogCallbackCalled;
	}
}

public static class IntegrationTest
{
	private static readonly Dictionary<GameObject, bool> s_Results = new Dictionary<GameObject, bool>();

	public static void Pass(GameObject test)
	{
		s_Results[test] = true;
	}

	public static void Fail(GameObject test)
	{
		s_Results[test] = false;
	}
}
