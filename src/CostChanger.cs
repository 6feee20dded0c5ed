/*
 * Reports store prices for debugging. ChangeProductCost starts a coroutine that waits two unscaled
 * seconds. Then, if the purchaser's store controller exists, it appends the localized price
 * strings of three product IDs to the developer debug text. IapCost groups one price label with
 * four per-platform figures that are set in the inspector.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

[System.Serializable]
public class IapCost {
    public Text txt_cost;
    public float kr_android_cost;
    public float kr_ios_cost;
    public float us_android_cost;
    public float us_ios_cost;
}

public class CostChanger : MonoBehaviour {

    public IapCost[] iap_cost;

    public static CostChanger instace;

    private string current_cost;

    private void Awake() {
        instace = this;
    }

    // Start is called before the first frame update
    void Start() {
    }

    public void ChangeProductCost() {
        StartCoroutine(CorChangeProductCost());
    }

    /// <summary>
    /// WaitForSecondsRealtime ignores Time.timeScale, so the delay still runs while the game is
    /// paused. A null store controller skips the lookups with no message.
    /// </summary>
    IEnumerator CorChangeProductCost() {
        yield return new WaitForSecondsRealtime(2);

        if(GameManager.instance.purchaser.m_StoreController != null) {
            GameManager.instance.dev_mgr.txt_debug.text += "\n루비220: " + GameManager.instance.purchaser.m_StoreController.products.WithID("ruby_220").metadata.localizedPriceString;
            GameManager.instance.dev_mgr.txt_debug.text += "\n영웅의유산: " + GameManager.instance.purchaser.m_StoreController.products.WithID("hero_legacy").metadata.localizedPriceString;
            GameManager.instance.dev_mgr.txt_debug.text += "\n월간패키지5: " + GameManager.instance.purchaser.m_StoreController.products.WithID("monthly_pack_1812_5").metadata.localizedPriceString;
        }
    }
}
