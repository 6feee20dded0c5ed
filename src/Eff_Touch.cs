/*
 * Pooled touch effect that returns itself to its pool half a second of scaled time after each
 * enable; every override only forwards to PoolableObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Eff_Touch : PoolableObject {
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
    }

    public override void _OnDisableContents()
    {
        base._OnDisableContents();
    }

    private void Awake()
    {
    }


    void OnEnable()
    {
        _OnEnableContents();
        // Each enable starts a fresh countdown; deactivating the object earlier makes Unity stop
        // the coroutine.
        StartCoroutine(SetOff());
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
        yield return new WaitForSeconds(0.5f);
        Dispose();
    }
}
