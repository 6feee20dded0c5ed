using UnityEngine.Events;

/// <summary>
/// What the Escape key does for one open window; EscapeKeyHandler keeps them as a stack.
/// </summary>
public class OnEsc : UnityEvent
{
}
