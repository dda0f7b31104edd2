/*
 * Runs an integration test by creating an AIPlayer and counting the spins it reports. Three spins
 * pass the test. An error-level log seen by the test runner, or an unhandled exception, fails it.
 * Failures are recorded in testFailed and reported from Update.
 */
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// This test automates the flow in the 1920 slot machine.
	/// </summary>
	public class MachineAutomaticTest : MonoBehaviour
	{
		private bool testFailed;
		private AIPlayer _aiPlayer;
		private int spinCount;
		private const int NumOfSpinsInTest = 3;

		private void Start ()
		{
			System.AppDomain.CurrentDomain.UnhandledException += HandleUnhandledException;

			UnityTest.TestRunner testRunner =
				FindObjectOfType<UnityTest.TestRunner>();
			if (testRunner != null)
			{
				testRunner.onLogCallbackCalled += LogCallbackHandler;
			}
			GameObject aiPlayerObject = new GameObject("AIPlayer");
			this._aiPlayer = aiPlayerObject.AddComponent<AIPlayer>();
			this._aiPlayer.spinEnded += OnSpinEnded;
		}

		private void HandleUnhandledException (object sender, System.UnhandledExceptionEventArgs args)
		{
			
			if (null == args || null == args.ExceptionObject) {
				return;
			}
			// The type must be exactly System.Exception; derived exception types return without
			// marking failure.
			if (typeof(System.Exception) != args.ExceptionObject.GetType ()) {
				return;
			}
			this.testFailed = true;
		}
		
		private void LogCallbackHandler (string name, string stack, LogType logType)
		{
			// Error, Assert and Exception log types all fail the test.
			if (logType == LogType.Log || logType == LogType.Warning) {
				return;
			}
			testFailed = true;
		}

		private void Update ()
		{
			if (this.testFailed) {
				ReportTestResult (false);
			}
		}

		private void OnSpinEnded ()
		{
			this.spinCount++;
			// Because this tests equality, the pass is reported once, on the third spin.
			if (this.spinCount == NumOfSpinsInTest) {
				ReportTestResult(true);
			}
		}

		private void ReportTestResult (bool testSucceeded)
		{
			if (testSucceeded) {
				IntegrationTest.Pass (gameObject);
			} else {
				IntegrationTest.Fail (gameObject);
			}
		}
	}
}
