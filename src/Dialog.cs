/*
 * Base for dialogs; ShowDialog does nothing unless a subclass overrides it, as ShopDialog does.
 */
using UnityEngine;

public class Dialog : MonoBehaviour
{
    public virtual void ShowDialog()
    {
    }
}
