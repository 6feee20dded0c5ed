/*
 * Pooled slash effect. Each instance adds one to the pool manager's slash_count while enabled and
 * removes it on disable, so the counter equals live slashes. It turns to a random z angle each
 * time and disposes itself 0.7 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Eff_Slash : PoolableObject {
    [HideInInspector]
    public Transform tm;
    [HideInInspector]
    public Rigidbody2D rb2D;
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
        GameManager.instance.obj_pool_mgr.slash_count++;
    }

    public override void _OnDisableContents()
    {
        base._OnDisableContents();
        GameManager.instance.obj_pool_mgr.slash_count--;
    }

    private void Awake()
    {
    }


    void OnEnable()
    {
        _OnEnableContents();
        float random_z = Random.Range(0, 350);
        // Random.Range(0, 350) with ints gives 0 to 349 degrees.
        transform.eulerAngles = new Vector3(0, 0, random_z);
        StartCoroutine("SetOff");
    }
    void OnDisable()
    {
        _OnDisableContents();
    }

    public void Fire(Vector3 spawnPoint)
    {
    }

    IEnumerator SetOff()
    {
        yield return new WaitForSeconds(0.7f);
        Dispose();
    }

    IEnumerator GoldOff()
    {
        yield return new WaitForSeconds(0.5f);
        Dispose();
    }
}
