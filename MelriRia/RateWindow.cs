/*
 * Runs a rate-the-app prompt. Each button reports the player's choice as a RATE_US_INTERACTION
 * analytics event with a decision value, sends the matching message to UniRate, then closes the
 * sibling Screen. Start must run before any click, because it looks up the Screen and wires the
 * handlers. RateWindowWithTwoCloseButtons reuses that Start and sends an extra close button down
 * the same decline path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	[RequireComponent(typeof(Screen))]
	public class RateWindow : MonoBehaviour, IRateUsWindow
	{
		private Screen screen;
		
		public tk2dUIItem	closeBtn;
		public tk2dUIItem	rateBtn;
		public tk2dUIItem 	remindBtn;

		public Action onContactUs { get; set; }
		
		void OnDestroy()
		{
			closeBtn = null;
			rateBtn = null;
			remindBtn = null;
			
			screen = null;
		}
		
		protected void Start()
		{
			screen = GetComponent<Screen>();

			closeBtn.OnClick += onClose;
			rateBtn.OnUp += onRate;

			// The remind button is optional; without it the prompt offers only rate and decline.
			if(remindBtn != null)
			{
				remindBtn.OnClick += onRemind;
			}
		}
		
		private void onRate()
		{	
			Dictionary <string, string> analyticsParameters = new Dictionary <string, string>();
			analyticsParameters.Add ("decision","rate");
			AnalyticsManager.sharedManager ().reportEventWithStandardParameters ("RATE_US_INTERACTION", analyticsParameters);
			// SendMessage calls the method with this exact name on the UniRate object, so the
			// string must match that method's name.
			UniRate.Instance.SendMessage("UniRateUserWantToRate");
			
			screen.Close();
		}
		
		private void onRemind()
		{
			Dictionary <string, string> analyticsParameters = new Dictionary <string, string>();
			analyticsParameters.Add ("decision","later");
			AnalyticsManager.sharedManager ().reportEventWithStandardParameters ("RATE_US_INTERACTION", analyticsParameters);
			UniRate.Instance.SendMessage("UniRateUserWantRemind");
			
			screen.Close();
		}
		
		protected void onClose()
		{
			Dictionary <string, string> analyticsParameters = new Dictionary <string, string>();
			analyticsParameters.Add ("decision","decline");
			AnalyticsManager.sharedManager ().reportEventWithStandardParameters ("RATE_US_INTERACTION", analyticsParameters);
			UniRate.Instance.SendMessage("UniRateUserDeclinedPrompt");
			
			screen.Close();
		}

		public void init(IPlayer player, string resourceRequestTag)
		{
		}
	}
	
	public class RateWindowWithTwoCloseButtons : RateWindow
	{
		public tk2dUIItem	secondCloseBtn;
		
		
		void Start()
		{
			// The base Start finds the Screen and wires the inherited buttons; this class's own
			// Start hides it, so it has to be called explicitly.
			base.Start();
			
			secondCloseBtn.OnClick += onClose;
		}
	}
}
