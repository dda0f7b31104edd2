/*
 * Turns a TextMeshPro label a solid single color to mark a disabled bet, and reverts it
 * afterwards. The original gradient is read once in Awake, and the outline is reverted to white.
 */
using UnityEngine;
using TMPro;

namespace MelriRia
{
    public class RedGradTMPLabelFontChanger : MonoBehaviour, ILabelFontChanger
    {
        VertexGradient originalGrad;
        public Color color = Color.red;
        Color originalOutlineColor = Color.white;

        void Awake()
        {
            originalGrad = GetComponent<TextMeshPro>().colorGradient;
        }

        public void ChangeColorToDisabledBet()
        {
            // All four corners get the same color, so the gradient renders as one flat color.
            VertexGradient colorGrad = new VertexGradient();
            colorGrad.topLeft = color;
            colorGrad.topRight = color;
            colorGrad.bottomLeft = color;
            colorGrad.bottomRight = color;

            GetComponent<TextMeshPro>().colorGradient = colorGrad;
            GetComponent<TextMeshPro>().outlineColor = color;
        }

        public void RevertColorToEnabledBet()
        {
            GetComponent<TextMeshPro>().colorGradient = originalGrad;
            GetComponent<TextMeshPro>().outlineColor = originalOutlineColor;
        }
    }
}
