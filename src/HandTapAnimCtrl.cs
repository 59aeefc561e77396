/*
 * Plays a tap hint on three sprites with DOTween. The pressed hand and a full circle appear, and
 * the circle fades toward 0.2 alpha. At 0.2 s the open hand returns and the circle fades out over
 * 0.3 s, followed by a 0.5 s pause. The sequence is built once in Awake and replayed by Show; Stop
 * pauses it and fades all three sprites out over 0.4 s.
 */
using UnityEngine;
using DG.Tweening;

public class HandTapAnimCtrl : MonoBehaviour
{
    public SpriteRenderer hand;
    public SpriteRenderer handTap;
    public SpriteRenderer circle;
    private Sequence sequence;

    /* Unity method */
    private void Awake()
    {
        float duration = 0.5f;
        sequence = DOTween.Sequence();
        // Keeping the sequence alive after it completes lets Show call Restart on it again and
        // again.
        sequence.SetAutoKill(false);
        
        // Tap down
        sequence.AppendCallback(
            delegate
            {
                handTap.DOFade(1f, 0);
                hand.DOFade(0f, 0f);
                circle.DOFade(1f, 0f);
            }
        );
        sequence.Append(circle.DOFade(0.2f, duration));
        // The nested sequence runs alongside the circle fade. Its interval is duration - 0.3 = 0.2
        // s, so its 0.3 s fade-out ends at the same 0.5 s mark.
        sequence.Join(DOTween.Sequence()
            .AppendInterval(duration - 0.3f)
            .AppendCallback(
                delegate
                {
                    handTap.DOFade(0, 0f);
                    hand.DOFade(1f, 0);
                    circle.DOFade(0f, 0.3f);
                }
            ));
        sequence.AppendInterval(duration);
    }

    /* Method */
    public void Show()
    {
        // Resets all three alphas to the resting pose before replaying, because Stop may have left
        // them mid-fade.
        handTap.DOFade(0f, 0);
        circle.DOFade(0f, 0);
        hand.DOFade(1f, 0);
        sequence.Restart();
    }

    public void Stop()
    {
        sequence.Pause();
        handTap.DOFade(0f, 0.4f);
        circle.DOFade(0f, 0.4f);
        hand.DOFade(0f, 0.4f);
    }
}
