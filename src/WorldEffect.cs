/*
 * A singleton that re-enables the effect object indexed by EWorldEffectType, either at an offset
 * from the player or at a local UI position, and scales this whole object by the given size.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldEffect : MonoBehaviour {

    public GameObject[] effect;

    public static WorldEffect instace;

    public List<Animator> uiAnimators = new List<Animator>();

    void Awake()
    {
        instace = this;
    }

    public void ActiveWorldEffect(EWorldEffectType type, Vector3 position, float size)
    {
        // Turning the object off and then on makes the enable take effect even when it was already
        // active.
        effect[(int)type].SetActive(false);
        effect[(int)type].SetActive(true);
        transform.localScale = new Vector3(size, size);

        Vector3 pos = Player.instace.transform.position;
        effect[(int)type].transform.position = new Vector3(pos.x + position.x, pos.y + position.y);
    }

    public void ActiveUiEffect(EWorldEffectType type, Vector3 position, float size = 1f)
    {
        effect[(int)type].SetActive(false);
        effect[(int)type].SetActive(true);
        effect[(int)type].transform.localPosition = position;

        transform.localScale = new Vector3(size, size);
    }
}
