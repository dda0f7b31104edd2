/*
 * A MonoBehaviour that holds a balance value and shows it, number-formatted, in a text component.
 * Decreases are applied at once, while increases are tweened through the "balance" property with
 * GoKit, so the text counts up to the target.
 */
using UnityEngine;

namespace MelriRia.GUI
{
	public class GUIBalanceComponent : MonoBehaviour
	{
		private long displayedBalance;

		public tk2dTextMesh balanceLabel;
		private ITextComponent balanceTextComponent;

		/// <summary>
		/// Gets or sets the balance text and visually updates it if possble.
		/// </summary>
		/// <value>The text label.</value>
		public long balance {
			get {
				return displayedBalance;
			}
			// Without a text component the value is only stored; the tween writes through this
			// setter on every step.
			set {
				displayedBalance = value;
				if (balanceTextComponent != null)
				{
					balanceTextComponent.text = Tools.getNumericFormatString(value);
				}
			}
		}

		public GUIBalanceComponent ()
		{
		}

		/// <summary>
		/// Creates a child GameObject under parent and attaches the text component through the
		/// ITextComponent overload of Construct.
		/// </summary>
		public static GUIBalanceComponent Create (ITextComponent balanceLabel, GameObject parent)
		{
			var balanceObject = new GameObject ("GUIBalanceComponent");
			balanceObject.transform.parent = parent.transform;
			var component = balanceObject.AddComponent<GUIBalanceComponent> ();
			component.Construct (balanceLabel);
			return component;
		}

		private void Construct(tk2dTextMesh balanceLabel)
		{
			this.balanceTextComponent = balanceLabel;
		}

		private void Construct(ITextComponent balanceTextComponent)
		{
			this.balanceTextComponent = balanceTextComponent;
		}

		/// <summary>
		/// Sets the balance immediately.
		/// </summary>
		public void setImmediate(long balance)
		{
			this.balance = balance;
		}
		
		/// <summary>
		/// The change is added to the currently displayed value, not to the target of a running
		/// tween: if the display reads 300 while rising toward 500, adding 100 sets a new target of
		/// 400.
		/// </summary>
		public void addToDisplayedBalance(long change,float time=1.0f){
			setBalance(this.displayedBalance + change,time);
		}

		public void setBalance(long balance,float riseAnimationDuration)
		{
			// Killing earlier tweens first keeps an older tween from continuing to drive the value
			// after the new target is set.
			Go.killAllTweensWithTarget(this);
			// An equal or lower balance is applied instantly.
			if (balance <= this.displayedBalance)
			{
				this.balance = balance;
			}
			else
			{
				GoTweenConfig config = new GoTweenConfig();
				LongTweenProperty longBalanceProperty = new LongTweenProperty("balance", balance, false);
				config.addTweenProperty(longBalanceProperty);
				config.setEaseType(GoEaseType.QuadOut);
				// For example, from a display of 100, setBalance(500, 1f) eases from 100 to 500
				// over one second with QuadOut, and the completion handler writes exactly 500.
				GoTween balanceRaiseTween = new GoTween(this, riseAnimationDuration, config, delegate(AbstractGoTween tween)
				{
					this.balance = balance;
				});
				
				Go.addTween(balanceRaiseTween);
			}
		}
	}
}
