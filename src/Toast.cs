/*
 * Shows a message on a canvas group that starts hidden and hides it after a delay; current points
 * to the last instance that woke.
 */
using UnityEngine;
using UnityEngine.UI;

public class Toast : MonoBehaviour {
    public static Toast current;

    private Text toast_Text;
    private CanvasGroup _canvasGroup;

    // Use this for initialization
    void Awake()
    {
        current = this;
        _canvasGroup = GetComponent<CanvasGroup>();
        toast_Text = GetComponentInChildren<Text>();
        _canvasGroup.alpha = 0;
    }
    public void Show(string message, float hideDelay = 1.5f)
    {
        toast_Text.text = message;
        _canvasGroup.alpha = 1;
        // Cancelling the pending hide gives a new message its full delay even while an older one
        // is shown.
        CancelInvoke();
        Invoke("Hide", hideDelay);
    }
    void Hide()
    {
        _canvasGroup.alpha = 0;
    }
}
