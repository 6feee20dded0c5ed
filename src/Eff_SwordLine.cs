/*
 * Pooled sword-line effect. Awake records the sprite's starting color and adds the instance once
 * to GameManager's eff_sword_line_0 list, so pooled reuse does not add it again. Each enable
 * disposes it after a fixed 0.5 seconds; off_time is not read. Each disable sets its scale to
 * current_size, a public field this class never writes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Eff_SwordLine : PoolableObject {
    public float off_time;

    [HideInInspector]
    public Transform tm;
    [HideInInspector]
    public Rigidbody2D rb2D;

    public Vector3 size_origin;
    public Vector3 current_size;

    float force;
    public SpriteRenderer spriterenderer;

    public Color color_origin;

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
        color_origin = spriterenderer.color;
        GameManager.instance.eff_sword_line_0.Add(this);
    }

    void OnEnable()
    {
        _OnEnableContents();

        StartCoroutine(SetOff());
    }
    void OnDisable()
    {
        _OnDisableContents();

        transform.localScale = current_size;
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
