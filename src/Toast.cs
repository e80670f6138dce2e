/*
 * Shows one message at a time and hides it after the given number of seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Toast : MonoBehaviour
{
    public Text message;

    public static Toast instance;
    private int shownCount;

    void Awake()
    {
        instance = this;
    }

    public void ShowMessage(string text, float seconds)
    {
        message.text = text;
        message.gameObject.SetActive(true);
        // The count marks the latest call. If A is shown for 2 s and B for 2 s one second later,
        // the text hides at 3 s, because A's timer sees a newer count.
        int shown = ++shownCount;
        Timer.Schedule(this, seconds, delegate
        {
            if (shown == shownCount)
            {
                message.gameObject.SetActive(false);
            }
        });
    }
}
