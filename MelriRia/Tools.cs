/*
 * Static helpers for number, price and memory-size text, tk2d button text and enabled look,
 * coroutine waits, full-screen video, coin-shooting animations, weighted random picks, layers and
 * recursive fades. convertToThreeDigitWithDecimal passes numbers whose digit count is a multiple
 * of three to convetToThreeDigitWithEnding, which formats through getNumericFormatString.
 * ShootCoinsAt and ShootPremiumCoinsAt pack the timing into a ShootingCoinsData, and a spawn loop
 * then calls shootCoin once per coin. enableButton, disableButton and showAsDisabled all change
 * sprites through replaceSprite.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using System.Text;

namespace MelriRia
{
	public static class Tools
	{
		/// <summary>
		/// Timing and endpoints for one coin burst; speed holds each coin's flight time in seconds,
		/// not a rate.
		/// </summary>
		class ShootingCoinsData
		{
			public int numberOfCoins { get; set; }
			public float delayBetweenCoins { get; set; }
			public float duration { get; set; }
			public Vector3 shootFrom { get; set; }
			public Vector3 shootTo { get; set; }
			public float speed { get; set; }
		}

		/// <summary>
		/// Indexed by how many times convertToMemoryStringFormat divided by 1024.
		/// </summary>
		private static readonly string[] memorySizeSuffixes = new string[] 
		{
			"bytes",
			"KB",
			"MB",
			"GB",
			"TB",
			"PB",
			"EB",
			"ZB",
			"YB"
		};

	
		/// <summary>
		/// Every overload uses "N0", which gives group separators, no decimals and the current
		/// culture, so 1234567 becomes "1,234,567" in an English culture.
		/// </summary>
		public static String getNumericFormatString(this long value)
		{
			return value.ToString("N0");
		}
	
		public static String getNumericFormatString(int value)
		{
			return value.ToString("N0");
		}

		public static String getNumericFormatString(float value)
		{
			return value.ToString("N0");
		}

		public static string getPriceString(double price)
		{
			// The invariant culture fixes '.' as the decimal mark, so the split always yields two
			// parts: for 1234.5, "1,234.50" gives "$1,234<sup>50</sup>".
			string[] split = price.ToString ("N2", CultureInfo.InvariantCulture).Split (new char[]{ '.' });
			var returnvalue = string.Format ("$" + split[0] + "<sup>" + split[1] + "</sup>");
			return returnvalue;
		}

		public static string convertToMemoryStringFormat(long value)
		{
			var magnitude = 0;
			// Integer division truncates, so for 1536 the loop runs once and leaves 1, which gives
			// "1 KB". A negative value never enters the loop and stays in bytes.
			while (value / 1024 >= 1)
			{
				value = value / 1024;
				magnitude++;
			}
			return string.Format("{0} {1}", value, memorySizeSuffixes[magnitude]);
		}

		/// <summary>
		/// The suffix is chosen from the decimal digit count, in groups of three: 45678 has 5
		/// digits, so it gets "K" and a divisor of 10^3.
		/// </summary>
		public static string convetToThreeDigitWithEnding(long value)
		{
			var digits = value.ToString().Length;
			string ending = string.Empty;
			var magnitude = 0;

			if (digits > 3 && digits <= 6)
			{
				ending = "K";
				magnitude = 3;
			}
			else if (digits > 6 && digits <= 9)
			{
				ending = "M";
				magnitude = 6;
			}
			else if (digits > 9 && digits <= 12)
			{
				ending = "B";
				magnitude = 9;
			}
			else if (digits > 12)
			{
				ending = "T";
				magnitude = 12;
			}

			// Integer division drops the remainder, so 45678 / 1000 gives 45 and the result is
			// "45K", not rounded up.
			var modifiedValue = value / (long)Mathf.Pow(10, magnitude);
			return Tools.getNumericFormatString(modifiedValue) + ending;
		}

		/// <summary>
		/// Values under 1000 print as plain numbers. Larger ones print with a K, M or B suffix and
		/// at most three significant digits, trimming trailing zeros.
		/// </summary>
		public static string convertToThreeDigitWithDecimal(float value)
		{
			// values smaller than 1000 are shown without a comma
			if (value < 1000)
			{
				// A fraction within 0.01 of a whole number counts as whole and is cut to an int,
				// so 5.004 gives "5", while 3.5 gives "3.50".
				if (value %1 == 0 || value %1 < 0.01f || 1 - (value %1) < 0.01f)
				{
					var smallValue = (int)value;
					return  smallValue.ToString();
				}
				return value.ToString("0.00");
			}
			// The digit count of the integer part decides the decimals. 4, 7 or 10 digits get two
			// decimals (1234 → "1.23K"), 5, 8 or 11 digits get one (12300 → "12.3K"), and 6, 9 or
			// 12 digits have three digits already and get none.
			var digits = ((long)value).ToString().Length;
			string ending = string.Empty;
			var decimalPointCount = 0;

			if (digits > 3)
			{
				if (digits % 3 == 1)
				{
					decimalPointCount = 2;
				}
				else if (digits % 3 == 2)
				{
					decimalPointCount = 1;
				}
				else
				{
					// For example, 123456 returns "123K" through integer division.
					return convetToThreeDigitWithEnding((long)value);
				}
			}

			var decimalFormatterString = "0.";
			for(int i = 0; i < decimalPointCount; i++)
			{
				decimalFormatterString += "0";
			}

			if (value >= 1000 && value < 1000000)
			{
				ending = "K";
				value = value / 1000f;
			}
			else if (value >= 1000000 && value < 1000000000)
			{
				ending = "M";
				value = value / 1000000f;
			}
			else if (value >= 1000000000)
			{
				ending = "B";
				value = value / 1000000000f;
			}

			var valueString = value.ToString(decimalFormatterString);
			// Trims trailing zeros. With two decimals, "1.50" becomes "1.5", and "1.00" becomes
			// "1.0" and then "1" once the ".0" pair is removed. With one decimal, "12.0" loses
			// ".0" and becomes "12".
			if (decimalPointCount == 2 && valueString[valueString.Length - 1] == '0')
			{
				valueString = valueString.Remove(valueString.Length - 1, 1);
				if (valueString[valueString.Length - 1] == '0')
				{
					valueString = valueString.Remove(valueString.Length - 2, 2);
				}
			}
			else if (decimalPointCount == 1 && valueString[valueString.Length - 1] == '0')
			{
				valueString = valueString.Remove(valueString.Length - 2, 2);
			}



			return valueString + ending;
		}

		/// <summary>
		/// Prefers a LocalisedText component among the button's children. Only if none exists does
		/// it write straight to a tk2dTextMesh. A null button does nothing.
		/// </summary>
		public static void changeText(tk2dUIItem button, string newEnglishText)
		{
			if (button == null)
			{
				return;
			}
			var text = button.GetComponentInChildren<LocalisedText> ();
			if (text != null) 
			{
				text.SetText(newEnglishText);
			}
			else
            {
				var textMesh = button.GetComponentInChildren<tk2dTextMesh>();
				if (textMesh != null)
				{
					textMesh.text = newEnglishText;
				}
            }
		}
		
		public static void openUrl(string url)
		{
			// The log line is written even for a null or empty url, but only a non-empty one is
			// opened.
			Debug.Log("Opened url: " + url);
			if(!String.IsNullOrEmpty(url))
				Application.OpenURL(url);
		}

		/// <summary>
		/// This has to be driven by StartCoroutine. It waits the given seconds, then until the end
		/// of that frame, before running the action.
		/// </summary>
		public static IEnumerator waitRoutine(float wait, Action then)
		{
			yield return new WaitForSeconds(wait);
			yield return new WaitForEndOfFrame();
			then();
		}

		public static void waitRoutineFromNonMonoBehavior(float wait, Action then)
		{
			SNCoroutineRunner.runActionAfterWait(wait, then);
		}
		
		/// <summary>
		/// Drops every child label to half alpha. The sprite is swapped only when a name is given,
		/// so passing null leaves the sprite as it is.
		/// </summary>
		public static void showAsDisabled(tk2dUIItem targetButton, string disabledSpriteName)
		{
			if (targetButton == null)
			{
				return;
			}
			var labels = targetButton.GetComponentsInChildren<tk2dTextMesh>();
			if (disabledSpriteName != null)
			{
				replaceSprite (targetButton, disabledSpriteName);
			}
			foreach (var label in labels)
			{
				var tempColor = label.color;
				tempColor.a = 0.5f;
				label.color = tempColor;
			}
		}

		/// <summary>
		/// Turning the tk2dUIItem component off is what blocks input; showAsDisabled only changes
		/// the look.
		/// </summary>
		public static void disableButton(tk2dUIItem targetButton, string disabledSpriteName)
		{
			if (targetButton == null)
			{
				return;
			}
			targetButton.enabled = false;
			showAsDisabled (targetButton, disabledSpriteName);
		}

		public static bool IS_IPad()
		{
			return false;
		}

		public static string getPlatformName()
		{
			var platform = Application.platform.ToString ();
			platform = "Android";
			return platform;
		}

		/// <summary>
		/// Reverses disableButton: it re-enables the component, swaps in the given sprite and sets
		/// every child label back to full alpha.
		/// </summary>
		public static void enableButton(tk2dUIItem targetButton, string enabledSpriteName)
		{
			if (targetButton == null)
			{
				return;
			}
			targetButton.enabled = true;
			var labels = targetButton.GetComponentsInChildren<tk2dTextMesh>();
			replaceSprite (targetButton, enabledSpriteName);
			foreach (var label in labels)
			{
				var tempColor = label.color;
				tempColor.a = 1f;
				label.color = tempColor;
			}
		}

		public static void replaceSprite(tk2dUIItem target, string spriteName)
		{
			if (target == null)
			{
				return;
			}
			// GetComponentInChildren also searches the target itself. Unity's bool conversion
			// skips the change when no tk2dSprite is found.
			var sprite = target.GetComponentInChildren<tk2dSprite>();
			if (sprite)
			{
				sprite.spriteId = sprite.GetSpriteIdByName(spriteName);
			}
		}

		public static void PlayVideo(string requestTag, string videoName)
		{
			// Plays the movie on a black background, scaled to fit while keeping its aspect ratio,
			// and any input cancels it.
			Handheld.PlayFullScreenMovie(ResourceManager.GetVideoFilePath(requestTag, videoName), Color.black,
				FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
		}

		public static IEnumerator PlayVideoRoutine(string requestTag, string videoName)
		{
			PlayVideo(requestTag, videoName);
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
		}

		/// <summary>
		/// Ten percent of duration is each coin's flight time, and the other ninety percent is
		/// spread evenly as launch delays. For duration 2 and 10 coins, each coin flies 0.2 s and
		/// coins launch 0.18 s apart, from 0.18 s to 1.8 s, so the last one lands at 2.0 s. With
		/// zero coins, the float division gives infinity, but no coin is spawned.
		/// </summary>
		public static void ShootCoinsAt(Vector3 from, Vector3 to, float duration, int numberOfCoins, MonoBehaviour target)
		{
			float speedIntervalPercentage = 0.1f; 
			float speedTime = speedIntervalPercentage * duration;
			float intervalDuration = duration - speedTime;
			float delay = intervalDuration / numberOfCoins;
			ShootingCoinsData data = new ShootingCoinsData();
			data.delayBetweenCoins = delay;
			data.duration = intervalDuration;
			data.numberOfCoins = numberOfCoins;
			data.shootFrom = from;
			data.shootTo = to;
			data.speed = speedTime;
			shootCoinsAtBalance(data);
		}

		/// <summary>
		/// Uses the same timing split as ShootCoinsAt; only the prefab loaded in the spawn loop
		/// differs.
		/// </summary>
		public static void ShootPremiumCoinsAt(Vector3 from, Vector3 to, float duration, int numberOfCoins, MonoBehaviour target)
		{
			float speedIntervalPercentage = 0.1f; 
			float speedTime = speedIntervalPercentage * duration;
			float intervalDuration = duration - speedTime;
			float delay = intervalDuration / numberOfCoins;
			ShootingCoinsData data = new ShootingCoinsData();
			data.delayBetweenCoins = delay;
			data.duration = intervalDuration;
			data.numberOfCoins = numberOfCoins;
			data.shootFrom = from;
			data.shootTo = to;
			data.speed = speedTime;
			shootPremiumCoinsAtBalance(data);
		}

		private static void shootPremiumCoinsAtBalance(ShootingCoinsData data)
		{
			float lastCoinDelay = 0f;
			GameObject premiumCoinPrefab = ResourceManager.sharedManager.LoadPrefab("PremiumCoinToShootPrefab");
			for (int i = 0; i < data.numberOfCoins; i++)
			{
				var coin = GameObject.Instantiate(premiumCoinPrefab) as GameObject;
				// The += runs before the call, so coin i waits (i + 1) × delayBetweenCoins and
				// even the first coin waits one interval.
				shootCoin(data.shootFrom, data.shootTo, data.speed, lastCoinDelay += data.delayBetweenCoins, coin);
			}
		}

		private static void shootCoinsAtBalance(ShootingCoinsData data)
		{

			float lastCoinDelay = 0f;
			GameObject coinPrefab = ResourceManager.sharedManager.LoadPrefab("CoinToShootPrefab");
			for (int i = 0; i < data.numberOfCoins; i++)
			{
				var coin = GameObject.Instantiate(coinPrefab) as GameObject;
				shootCoin(data.shootFrom, data.shootTo, data.speed, lastCoinDelay += data.delayBetweenCoins, coin);
			}
		}

		/// <summary>
		/// The coin starts hidden at from and stays hidden through its delay. It then tweens to to
		/// over speed seconds with SineOut. Once it lands, it plays the hit sound and is destroyed.
		/// </summary>
		private static void shootCoin(Vector3 from, Vector3 to, float speed, float delay, GameObject coinObject)
		{
			coinObject.SetActive(false);
			coinObject.transform.position = from;
			var tween1Config = new GoTweenConfig();
			var positionProperty = new PositionTweenProperty (to, false, false);
			tween1Config.addTweenProperty(positionProperty);
			tween1Config.setEaseType(GoEaseType.SineOut);
			var tween = new GoTween (
				coinObject.transform,
				speed,
				tween1Config);
			// Activation is tied to the tween's start rather than the chain's start, so a coin
			// does not appear while it waits out its delay.
			tween.setOnBeginHandler((tweenObj) =>
            {
				coinObject.SetActive(true);
			});

			var timeLine = new GoTweenChain ();
			timeLine.appendDelay(delay);
			timeLine.append(tween);
			timeLine.setOnCompleteHandler (tweenObj => {
				SoundManager.sharedManager().playEffect("Sounds/coin_hit_balance_tune");
				GameObject.DestroyImmediate (coinObject.gameObject);
			});
			timeLine.play();

		}

		/// <summary>
		/// Returns an index with probability proportional to its weight, or -1 when the weights sum
		/// to zero, including an empty array.
		/// </summary>
		public static int getRandomIndexFromWeightsArray(int[] weightsArray)
		{
			int totalWeights = 0;
			var i = 0;
			for (; i < weightsArray.Length; i++)
			{
				totalWeights += weightsArray[i];
			}

			if (totalWeights == 0)
			{
				return -1;
			}

			// The int Range excludes its maximum, so this draws 1 to total. For [2, 0, 3], draws
			// 1–2 pick index 0 and draws 3–5 pass the zero weight and pick index 2; a zero weight
			// can never be chosen.
			var randomValue = UnityEngine.Random.Range(1, totalWeights + 1);

			for (i = 0; i < weightsArray.Length; i++)
			{
				randomValue -= weightsArray[i];
				if (randomValue <= 0)
				{
					return i;
				}
			}
			return -1;
		}
	
		public static T getRandomProperty<T>(List<T> weighted_properties) where T : IWeightedProperty
		{
			return getRandomCollectionProperty(weighted_properties);
		}

		/// <summary>
		/// Makes two passes over the same enumerator, which Reset rewinds each time: the first pass
		/// sums the weights and the second walks the running total to the drawn value.
		/// </summary>
		private static T getRandomCollectionProperty<T>(ICollection<T> weighted_properties) where T : IWeightedProperty
		{
			using (IEnumerator<T> enumerator = weighted_properties.GetEnumerator())
			{
				int totalWeight = 0;
				
				enumerator.Reset();
				while (enumerator.MoveNext())
					totalWeight += enumerator.Current.Weight;
					
				// This draws 0 to total − 1. For weights [1, 3], a 0 picks the first item and 1–3
				// pick the second. When the total is 0, Range returns 0, no item matches, and the
				// fallback below returns the first item.
				int randomWeight = UnityEngine.Random.Range(0, totalWeight);
				
				int currentWeight = 0;
				
				enumerator.Reset();
				while (enumerator.MoveNext())
				{
					currentWeight += enumerator.Current.Weight;
					if (randomWeight < currentWeight)
						return enumerator.Current;
				}
				
				// We should never get here
				enumerator.Reset();
				
				// Sanity check
				if (enumerator.MoveNext())
					return enumerator.Current;
					
				// The collection is empty
				Debug.LogWarning("Error!  The getRandomProperty function was trying its best to pick a random property, but the collection doesn't contain any properties!  Instead, we'll log it as a warning and return whatever T's default value is.");
				return default(T);
			}
		}
	
		public static T getRandomProperty<T>(T[] weighted_properties) where T : IWeightedProperty
		{
			return getRandomCollectionProperty(weighted_properties);
		}

		/// <summary>
		/// Joins the pairs as "key=value" with ';' only between them, in the dictionary's own
		/// enumeration order; for example, "a=1;b=2". An empty dictionary gives "".
		/// </summary>
		public static string dictionaryToString(Dictionary<string, string> dictionary)
		{
			StringBuilder sb = new StringBuilder();
			bool firstDic = true;
			foreach (KeyValuePair<string, string> paramater in dictionary)
			{
				if (firstDic) 
				{
					firstDic = false;
				}
				else
				{
					sb.Append(";");
				}
				sb.AppendFormat("{0}={1}", paramater.Key, paramater.Value);
			}
			return sb.ToString ();
		}

		/// <summary>
		/// Sets the layer depth-first on the object and every descendant. A null root does nothing.
		/// </summary>
		public static void SetLayerRecursively(GameObject objectToChange, int newLayer)
		{       
			if( null == objectToChange )
			{ 
				return;
			}
			objectToChange.layer = newLayer;
			
			foreach( Transform child in objectToChange.transform )
			{
				if( null == child ) 
				{
					continue;
				}
				SetLayerRecursively( child.gameObject, newLayer );
			}
		}

		public static void fadeOutRecursively(this Transform transformToFade, float fadeTime, float targetAlpha, Action onComplete = null )
		{
			var listOfChildren = getChildrenOfTransRecursive(transformToFade);
			
			foreach (
				Transform child in listOfChildren)
            {
				if (child.GetComponent<tk2dSprite>() != null)
				{
					// Kills any running tweens on tk2dSprite and SpriteRenderer first, so an
					// earlier fade on the same target does not fight the new one. The TextMeshPro
					// and sliced-sprite fades are added without this step.
					Go.killAllTweensWithTarget(child.GetComponent<tk2dSprite>());
					Go.addTween(GoKitExtensions.Fade(child.GetComponent<tk2dSprite>(), fadeTime, targetAlpha));
                }

				if (child.GetComponent<SpriteRenderer>() != null)
				{
					Go.killAllTweensWithTarget(child.GetComponent<SpriteRenderer>());
					Go.addTween(GoKitExtensions.Fade(child.GetComponent<SpriteRenderer>(), fadeTime, targetAlpha));
				}

				if (child.GetComponent<TMPro.TextMeshPro>() != null)
				{
					Go.addTween(GoKitExtensions.Fade(child.GetComponent<TMPro.TextMeshPro>(), fadeTime, targetAlpha));
				}

				if (child.GetComponent<tk2dSlicedSprite>() != null)
				{
					Go.addTween(GoKitExtensions.Fade((tk2dBaseSprite)child.GetComponent<tk2dSlicedSprite>(), fadeTime, targetAlpha));
				}
			}

			if (onComplete != null)
			{
				// A throwaway object with a tween of no properties serves as a fadeTime-long
				// timer. Its completion handler destroys the object and then calls onComplete.
				GameObject completionObject = new GameObject();
				Go.addTween(new GoTween(completionObject.transform , fadeTime, new GoTweenConfig(), (t) =>
				{
					GameObject.Destroy(completionObject);
					onComplete();
				}));
			}
		}

		private static List<Transform> getChildrenOfTransRecursive(Transform transformToRecurse)
		{
			var listOfAllChildren = new List<Transform>();
			listOfAllChildren.AddRange(transformToRecurse.GetComponentsInChildren<Transform>());

			var newListForTrans = new List<Transform>();
			foreach (Transform child in transformToRecurse)
			{
				newListForTrans.AddRange(getChildrenOfTransRecursive(child));
			}

			listOfAllChildren.AddRange(newListForTrans);

			return listOfAllChildren;
		}
	}
}
