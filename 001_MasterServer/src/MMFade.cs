using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public static class MMFade {
    public static IEnumerator FadeImage(Image target, float duration, Color color)
    {
        // Call this coroutine to fade in/out. Set the duration to 0 to have no fading,
        // and simply set the image color directly.
        if (target == null)
            yield break;

        float alpha = target.color.a;
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / duration)
        {
            if (target == null)
                yield break;

            Color newColor = new Color(color.r, color.g, color.b, Mathf.SmoothStep(alpha, color.a, t));
            target.color = newColor;

            yield return null;
        }

        target.color = color;
    }

    public static IEnumerator FadeText(Text target, float duration, Color color)
    {
        // Call this coroutine to fade in/out. Set the duration to 0 to have no fading,
        // and simply set the text color directly.
        if (target == null)
            yield break;

        float alpha = target.color.a;
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / duration)
        {
            if (target == null)
                yield break;

            Color newColor = new Color(color.r, color.g, color.b, Mathf.SmoothStep(alpha, color.a, t));
            target.color = newColor;

            yield return null;
        }

        target.color = color;
    }

    public static IEnumerator FadeSprite(SpriteRenderer target, float duration, Color color)
    {
        // Call this coroutine to fade in/out. Set the duration to 0 to have no fading,
        // and simply set the sprite color directly.
        if (target == null)
            yield break;

        float alpha = target.material.color.a;
        float t = 0;
        while (t < 1.0f)
        {
            if (target == null)
                yield break;

            Color newColor = new Color(color.r, color.g, color.b, Mathf.SmoothStep(alpha, color.a, t));
            target.material.color = newColor;

            t += Time.deltaTime / duration;
            yield return null;
        }

        Color finalColor = new Color(color.r, color.g, color.b, Mathf.SmoothStep(alpha, color.a, t));
        target.material.color = finalColor;
    }

    public static IEnumerator FadeCanvasGroup(
        CanvasGroup target,
        float duration,
        float targetAlpha)
    {
        // Call this coroutine to fade in/out. Set the duration to 0 to have no fading,
        // and simply set the alpha directly.
        if (target == null)
            yield break;

        float currentAlpha = target.alpha;
        float t = 0.0f;
        while (t < 1.0f)
        {
            if (target == null)
                yield break;

            float newAlpha = Mathf.SmoothStep(currentAlpha, targetAlpha, t);
            target.alpha = newAlpha;

            t += Time.deltaTime / duration;
            yield return null;
        }

        target.alpha = targetAlpha;
    }
}
