using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A button that invokes onClick when it is tapped.
/// </summary>
public class ZoomButtonCtrl : MonoBehaviour
{
    /* fields */
    public UnityEvent onClick = new UnityEvent();

    /* Method */
    public void OnPointerClick()
    {
        onClick.Invoke();
    }
}
