/*
 * Drives one coin pack button, holding its pack id and showing its coin amount, price, sale
 * indicator and coin image. Awake caches the amount and price text components through
 * ITextComponent lookups, so the text setters must run after Awake. The price can be shown as a
 * plain decimal or with the cents raised in a sup tag. updatePremiumAmountAnimation fades the
 * amount out and back in, swapping the text while it is hidden.
 */
using System.Collections;

using MelriRia;
using UnityEngine;

public class OneClickCoinPackButton : MonoBehaviour {

    public GameObject totalCoinsAmountTextObj;
    public GameObject DollarsTextObject;

    public SpriteRenderer coinSprite;
    public string coinPackID { get; private set; }

    private ITextComponent totalCoinsAmountText;
    private ITextComponent dollarsText;

    public SpriteRenderer saleDisplayIndicator;

    /// <summary>
    /// Chooses how SetDollars renders the price. A value outside the enum leaves the text
    /// unchanged.
    /// </summary>
    public DollarsFormatting dollarsFormatting;

    void Awake() {
        totalCoinsAmountText = getTextComponent(totalCoinsAmountTextObj);

        dollarsText = getTextComponent(DollarsTextObject);
    }

    public void setSaleDisplaySprite(Sprite sprite) {
        if (saleDisplayIndicator != null) {
            saleDisplayIndicator.sprite = sprite;
        }
    }

    public void setCoinPackID(string coinPackID) {
        this.coinPackID = coinPackID;
    }

    public void setDisplay(string totalCoinsAmountText) {
        // A formatted amount of exactly "0" is shown as an empty string rather than a zero.
        this.totalCoinsAmountText.text = returnEmptyIfZeroString(totalCoinsAmountText);
    }

    public void SetDollars(double dollars) {
        if (dollarsText != null) {
            switch (dollarsFormatting) {
                case DollarsFormatting.DecimalPoint:
                    dollarsText.text = "$" + dollars;
                    break;
                case DollarsFormatting.RaisedDecimals:
                    // The number's string form is split on '.'. For example, 4.99 becomes
                    // "$4<sup>99</sup>", and a whole 5 becomes "$5" with an empty sup pair.
                    string[] priceSplit = dollars.ToString().Split('.');
                    string dollarsStr = string.Empty;
                    string centsStr = string.Empty;


                    if(0 < priceSplit.Length) {
                        dollarsStr = priceSplit[0];
                    }


                    if(1 < priceSplit.Length) {
                        centsStr = priceSplit[1];
                    }
                    dollarsText.text = "$" + dollarsStr + "<sup>" + centsStr + "</sup>";
                    break;
                default:
                    break;
            }

            
        }
    }

    public void setImage(Texture2D coinTexture) {
        if (coinTexture != null) {
            coinSprite.sprite = UnityEngine.Sprite.Create(coinTexture, new UnityEngine.Rect(0, 0, coinTexture.width, coinTexture.height), new Vector2(0.5f, 0.5f), 1);
        }
    }


    private ITextComponent getTextComponent(GameObject textObject) {
        // Looks the component up by interface type, since GetComponent<T> is not used here.
        return ((ITextComponent)(textObject.GetComponent(typeof(ITextComponent))));
    }

    public IEnumerator updatePremiumAmountAnimation(string newAmount) {
        var chain = new GoTweenChain();
        chain.append(totalCoinsAmountTextObj.GetComponent<TMPro.TextMeshPro>().Fade(0.25f, 0));

        // The second tween swaps in the new amount when it begins, so the change happens while the
        // text is fully faded out. Each fade takes 0.25 seconds.
        var tween = totalCoinsAmountTextObj.GetComponent<TMPro.TextMeshPro>().Fade(0.25f, 1);

        tween.setOnBeginHandler(
        delegate (AbstractGoTween t) {
            totalCoinsAmountText.text = newAmount;
        }
           );
        chain.append(tween);
        chain.play();

        // The coroutine finishes only when the whole fade-out and fade-in chain has completed.
        yield return StartCoroutine(chain.waitForCompletion());
    }

    private string returnEmptyIfZeroString(string str) {
        if (str.Equals("0")) {
            return string.Empty;
        }
        return str;
    }

    public enum DollarsFormatting {
        DecimalPoint,
        RaisedDecimals
    }
}
