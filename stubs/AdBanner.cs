// Stand-in for the banner components of nend and Zucks (their banner classes derive from it): nothing is shown; it keeps whether it is.
using UnityEngine;

public class AdBanner : MonoBehaviour
{
    public bool shown;

    public void Show()
    {
        Debug.Log(gameObject.name + " Show");
        shown = true;
    }

    public void Hide()
    {
        Debug.Log(gameObject.name + " Hide");
        shown = false;
    }
}
