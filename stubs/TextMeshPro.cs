// Stand-in for TextMeshPro (TMPro): a UI text that holds its text and colour and cross-fades the
// colour over time. Nothing is drawn. Not TextMeshPro's code; see README.md.
using System.Collections;
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;

        // Reaches the colour after duration seconds; the alpha stays unless useAlpha.
        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            StartCoroutine(Fade(color, targetColor, duration, useAlpha));
        }

        IEnumerator Fade(Color from, Color to, float duration, bool useAlpha)
        {
            for (float t = 0; t < duration; t += Time.deltaTime)
            {
                float k = t / duration;
                color = new Color(from.r + (to.r - from.r) * k, from.g + (to.g - from.g) * k, from.b + (to.b - from.b) * k, useAlpha ? from.a + (to.a - from.a) * k : from.a);
                yield return new WaitForEndOfFrame();
            }
            color = new Color(to.r, to.g, to.b, useAlpha ? to.a : from.a);
        }
    }
}
