/*
 * Fetches the featured machine list and per-machine claimed countdowns from the server, then
 * counts the countdowns down in a coroutine. getFeaturedMachineFromServer replaces the stored
 * state only when every field parses. It then starts machineTimedUnlockCountRoutine on
 * AppEnvironment.instance if none is running. Once per second the routine decrements each
 * countdown, removes entries that fall below zero, and raises onMachineTimeUpdate and, after a
 * removal, onMachineTimeOut. unlockedClaimedMachines is a cached copy of the countdown keys that
 * is rebuilt lazily whenever a fetch or an expiry sets the dirty flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

namespace MelriRia
{
	public class FeaturedMachineManager
	{
		public event Action onMachineTimeUpdate;
		public event Action onMachineTimeOut;
		public Action onGetFeaturedMachinesSuccess;
		public Action onFailure;
		public string[] unlockedMachines { get; private set; }

		private bool m_UnlockedClaimedMachinesDirty;
		private string[] m_UnlockedClaimedMachines = new string[0];
		public string[] unlockedClaimedMachines {
			get {
				// The array is rebuilt only after a change, so callers share one array instance
				// between changes.
				if(m_UnlockedClaimedMachinesDirty) {
					m_UnlockedClaimedMachines = new string[m_UnlockedMachineTimeData.Keys.Count];
					m_UnlockedMachineTimeData.Keys.CopyTo(m_UnlockedClaimedMachines, 0);
					m_UnlockedClaimedMachinesDirty = false;
				}
				return m_UnlockedClaimedMachines;
			}
		}

		public const string SAVE_STRING_PREFIX = "featured_";
		private Dictionary<string, int> m_UnlockedMachineTimeData = new Dictionary<string, int>();

		/// <summary>
		/// Non-null while the countdown coroutine runs; it guards against starting a second copy.
		/// </summary>
		private Coroutine m_ActiveCountDownRoutine;

		public FeaturedMachineManager()
		{
			unlockedMachines = new string[0];
		}

		/// <summary>
		/// Returns the remaining one-second ticks, or -1 when the machine has no countdown. A value
		/// of 0 is still valid, because entries are removed only once they drop below zero.
		/// </summary>
		public int getTimeLeftForMachineUnlock(string stage)
		{
			if(m_UnlockedMachineTimeData.ContainsKey(stage)) {
				return m_UnlockedMachineTimeData[stage];
			}
			return -1;
		}

		public void getFeaturedMachineFromServer(IPlayer player)
		{
			ServerRequest request = Reporter.getStandardServerRequest(player);
			request.sendRequest("getfeaturedmachine.php", delegate(ServerResponse www) {
				// When the response text is null, neither the success callback nor onFailure runs.
				if(www.text != null) {
					JSONObject json = new JSONObject(www.text, false);
					bool wasSuccess = true;
					string[] machinesStr;
					// Each getter call comes before "&& wasSuccess", so every field is still read
					// after an earlier failure, and any failure leaves the flag false.
					wasSuccess = json.GetStringArraySafe(out machinesStr, "machines") && wasSuccess;
					JSONObject claimedArray;
					wasSuccess = json.GetFieldSafe(out claimedArray, "claimed_machines") && wasSuccess;
					var claimedMachines = new Dictionary<string, int>();
					// With duplicate keys the first value is kept; a key whose integer fails to
					// parse is still added, but the failed flag discards the whole result.
					if(claimedArray != null && claimedArray.Count > 0) {
						foreach(var key in claimedArray.keys) {
							int time;
							wasSuccess = claimedArray.GetIntegerSafe(out time, key) && wasSuccess;
							if(!claimedMachines.ContainsKey(key)) {
								claimedMachines.Add(key, time);
							}
						}
					}
					// On failure the previous machine list and countdowns stay untouched.
					if(wasSuccess) {
						unlockedMachines = machinesStr;
						m_UnlockedMachineTimeData = claimedMachines;
						m_UnlockedClaimedMachinesDirty = true;

						// A routine that is already running reads the field on each tick, so it
						// picks up the replaced dictionary without a restart.
						if(m_ActiveCountDownRoutine == null && m_UnlockedMachineTimeData.Count > 0) {
							// start the time countdown routine if it isn't already running somewhere.
							m_ActiveCountDownRoutine = AppEnvironment.instance.StartCoroutine(machineTimedUnlockCountRoutine());
						}

						if(onGetFeaturedMachinesSuccess != null) {
							onGetFeaturedMachinesSuccess();
						}

					} else if(onFailure != null) {
						onFailure();
					}
				}
			}, delegate(ServerResponse www) {
				if(onFailure != null) {
					onFailure();
				}
			}
			);
		}

		private IEnumerator machineTimedUnlockCountRoutine()
		{
			while(true) {
				yield return new WaitForSeconds(1f);
				if(m_UnlockedMachineTimeData.Keys.Count > 0) {
					// The keys are copied first because removing entries while enumerating Keys
					// would throw.
					var machineUnlockKeys = new string[m_UnlockedMachineTimeData.Keys.Count];
					m_UnlockedMachineTimeData.Keys.CopyTo(machineUnlockKeys, 0);

					var keyHasNewExpired = false;

					foreach(var key in machineUnlockKeys) {
						m_UnlockedMachineTimeData[key]--;

						// A countdown of 2 reads 1, then 0, and is removed on the third tick.
						if(m_UnlockedMachineTimeData[key] < 0) {
							m_UnlockedMachineTimeData.Remove(key);
							m_UnlockedClaimedMachinesDirty = true;

							keyHasNewExpired = true;
						}
					}

					// send the one second pass
					if(onMachineTimeUpdate != null) {
						onMachineTimeUpdate();
					}

					// and if a machine time has expired
					if(keyHasNewExpired && onMachineTimeOut != null) {
						onMachineTimeOut();
					}
				} else {
					// Clearing the handle lets the next successful fetch start the routine again.
					m_ActiveCountDownRoutine = null;
					yield break;
				}
			}
		}
	}
}
