/*
 * Sets or animates the alpha of every Graphic under an object, or animates the object's local
 * scale. Both animations use one coroutine that hands a 0-to-1 progress to a setter on each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Fades and scales of UI objects, run as coroutines of the calling menu.
/// </summary>
public static class ActionUtil
{
    private const float ScaleDuration = 0.2f;

    /* Method */
    public static void SetUIOpacity(GameObject obj, float alpha)
    {
        foreach (Graphic graphic in obj.GetComponentsInChildren<Graphic>())
        {
            Color color = graphic.color;
            color.a = alpha;
            graphic.color = color;
        }
    }

    public static void FadeUI(MonoBehaviour runner, GameObject obj, float duration, float alpha)
    {
        Graphic[] graphics = obj.GetComponentsInChildren<Graphic>();
        // The start alphas are taken at the call, so each graphic fades from its own alpha to the
        // same target.
        float[] from = System.Array.ConvertAll(graphics, g => g.color.a);
        runner.StartCoroutine(CoroutineAnimate(duration, t =>
        {
            for (int i = 0; i < graphics.Length; i++)
            {
                Color color = graphics[i].color;
                color.a = Mathf.Lerp(from[i], alpha, t);
                graphics[i].color = color;
            }
        }));
    }

    public static void ScaleUI(MonoBehaviour runner, GameObject obj, Vector3 scale)
    {
        Vector3 from = obj.transform.localScale;
        runner.StartCoroutine(CoroutineAnimate(ScaleDuration, t => obj.transform.localScale = Vector3.Lerp(from, scale, t)));
    }

    private static IEnumerator CoroutineAnimate(float duration, System.Action<float> apply)
    {
        // apply gets the part of the duration gone, from 0 to 1.
        for (float time = 0f; time < duration; time += Time.deltaTime)
        {
            apply(time / duration);
            yield return null;
        }
        // The last call lands exactly on the end value, whatever the frame times added up to.
        apply(1f);
    }
}
