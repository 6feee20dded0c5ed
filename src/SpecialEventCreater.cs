/*
 * Exposes the SpecialEventManager on the parent, looked up on each access.
 */
using UnityEngine;

public class SpecialEventCreater : MonoBehaviour
{
  public SpecialEventManager eventManager 
  {
    get { return transform.parent.GetComponent<SpecialEventManager>(); }
  }
}
