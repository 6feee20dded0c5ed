/*
 * Pooled floating damage number. Each enable increments dmg_txt_count on the pool manager, pushes
 * the popup with random force and disposes it after one second. Each disable decrements the
 * counter, restores the start position, hides the critical marker and resets the text to white, so
 * a reused instance starts clean.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Eff_DmgPop : PoolableObject {
    [HideInInspector]
    public Transform tm;
    [HideInInspector]
    public Rigidbody2D rb2D;
    public Text txt_dmg;
    public GameObject img_critical;
    public Shake shake;
    private Vector3 position_origin;
    RectTransform rect;
    Vector3 pos_origin;
    float force;


    public override void Create(ObjectPool<PoolableObject> pool)
    {
        base.Create(pool);
    }

    public override void Dispose()
    {
        base.Dispose();
    }

    public override void _OnEnableContents()
    {
        base._OnEnableContents();
        GameManager.instance.obj_pool_mgr.dmg_txt_count++;
    }

    public override void _OnDisableContents()
    {
        base._OnDisableContents();
        GameManager.instance.obj_pool_mgr.dmg_txt_count--;
    }

    private void Awake()
    {
        // The position captured once here is what every disable restores.
        rect = GetComponent<RectTransform>();
        pos_origin = rect.localPosition;
    }


    void OnEnable()
    {
        _OnEnableContents();
        // Uses the 3D Rigidbody on this object, not the rb2D field, so one must be attached.
        Rigidbody rb2D = GetComponent<Rigidbody>();
        rb2D.isKinematic = true;
        rb2D.isKinematic = false;
        // Integer Random.Range excludes its maximum: upward force is 300 to 349 and sideways −70
        // to 69, both converted to float.
        float random_y = Random.Range(300, 350);
        float random_x = Random.Range(-70, 70);
        rb2D.AddForce(transform.up * random_y);
        rb2D.AddForce(transform.right * random_x);
        StartCoroutine("SetOff");
    }
    void OnDisable()
    {
        _OnDisableContents();
        rect.localPosition = pos_origin;
        img_critical.SetActive(false);
        txt_dmg.color = Color.white;
    }

    public void Fire(Vector3 spawnPoint)
    {
    }

    IEnumerator SetOff()
    {
        yield return new WaitForSeconds(1f);
        Dispose();
    }

    IEnumerator GoldOff()
    {
        yield return new WaitForSeconds(0.5f);
        Dispose();
    }
}
