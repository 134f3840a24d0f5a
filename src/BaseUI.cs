using UnityEngine;

/// <summary>
/// Run by a popup's button or on closing a UI.
/// </summary>
public delegate void PopupDelegate();

/// <summary>
/// Base of the game's UIs; onDelegate runs the close delegate that the opener handed in.
/// </summary>
public class BaseUI : MonoBehaviour
{
    public PopupDelegate closeDelegate;

    public virtual void onStart()
    {
    }

    public virtual void onExit()
    {
    }

    public void onDelegate()
    {
        this.closeDelegate?.Invoke();
    }
}
