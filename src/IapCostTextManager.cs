/*
 * Fills price labels with the store's localized prices. Each Text is keyed by a product ID. Once
 * the purchaser's store controller exists, each label gets that product's localizedPriceString.
 * Keys and Values are serialized parallel arrays that are rebuilt into the dictionary at Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class IapCostTextManager : MonoBehaviour
{
    public Dictionary<string, Text> CostTextDict = new Dictionary<string, Text>();
    public string[] Keys;
    public Text[] Values;

    /// <summary>
    /// Keys come from the object names, so those names must be product IDs. Two objects with the
    /// same name make Dictionary.Add throw.
    /// </summary>
    public void SetCostTextTargets(GameObject[] objs)
    {
        CostTextDict.Clear();
        this.Keys = new string[objs.Length];
        this.Values = new Text[objs.Length];
        for (int n = 0; n < objs.Length; n++)
        {
            var obj = objs[n];
            var key = obj.name;
            var value = obj.GetComponent<Text>();
            CostTextDict.Add(key, value);

            this.Keys[n] = key;
            this.Values[n] = value;
        }
    }

    void Start()
    {
        SetDict();
        StartCoroutine(Cor_CostNameAssign());
    }

    private void SetDict()
    {
        CostTextDict.Clear();

        // Keys and Values are parallel, so Values needs at least as many entries as Keys.
        for (int n = 0; n < Keys.Length; n++)
        {
            CostTextDict.Add(Keys[n], Values[n]);
        }
    }

    IEnumerator Cor_CostNameAssign()
    {
        // WaitUntil checks every frame until the store controller is set, and labels keep their
        // current text until then. A null price string also leaves the label unchanged.
        yield return new WaitUntil(() => GameManager.instance.purchaser.m_StoreController != null);

        foreach (var product in CostTextDict)
        {
            var productName = product.Key;

            var productMetaDataString = GameManager.instance.purchaser.m_StoreController.products.WithID(productName).metadata.localizedPriceString;           
            if (productMetaDataString != null)
                product.Value.text = productMetaDataString;                                    
        }
    }
}
