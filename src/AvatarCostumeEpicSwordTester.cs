/*
 * Builds an avatar over target on Start; when disabled, applies coustumStr and refits it to
 * target, so Start must run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvatarCostumeEpicSwordTester : MonoBehaviour
{
    public RectTransform target;
    private Avatar ava;

    public string coustumStr = "0/0/0/2/25";
    // Start is called before the first frame update
    void Start()
    {
        ava = new Avatar(target);
    }


    void OnDisable()
    {
        ava.ChangeCostume(coustumStr);
        ava.FitRectransform(target);
    }

    private void Update()
    {
    }
}
