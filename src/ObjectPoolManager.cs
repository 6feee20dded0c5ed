/*
 * Keeps a single scene-wide manager that owns one effect pool per prefab field. Awake enforces the
 * single instance, and Start replaces each placeholder pool with a sized pool. Each pool's factory
 * instantiates the prefab, passes the new object its pool through Create, and then Allocate is
 * called on the pool. GetInstance returns null before Awake runs and after the registered manager
 * is destroyed.
 */
using UnityEngine;

public class ObjectPoolManager : MonoBehaviour
{
    private static ObjectPoolManager singleton;
    public static ObjectPoolManager GetInstance() { return singleton; }

    public Eff_Slash slash_prefab;
    public Eff_Touch touch_prefab;
    public Eff_DmgPop dmgpop_prefab;
    public Eff_Dead dead_prefab;
    public Eff_SwordLine swordline_prefab;
    public Eff_SwordLine1 swordline1_prefab;
    public Eff_SwordLine2 swordline2_prefab;
    public Eff_SwordLine3 swordline3_prefab;
    public GameObject damage_pop_folder;

    /// <summary>
    /// Placeholders keep the fields non-null before Start runs; references taken earlier keep
    /// pointing at these objects, not at the pools Start assigns.
    /// </summary>
    public ObjectPool<PoolableObject> slash_pool = new ObjectPool<PoolableObject>();
    public ObjectPool<PoolableObject> touch_pool = new ObjectPool<PoolableObject>();
    public ObjectPool<PoolableObject> dmgpop_pool = new ObjectPool<PoolableObject>();
    public ObjectPool<PoolableObject> dead_pool = new ObjectPool<PoolableObject>();
    public ObjectPool<PoolableObject> swordline_pool = new ObjectPool<PoolableObject>();
    public ObjectPool<PoolableObject> swordline1_pool = new ObjectPool<PoolableObject>();
    public ObjectPool<PoolableObject> swordline2_pool = new ObjectPool<PoolableObject>();
    public ObjectPool<PoolableObject> swordline3_pool = new ObjectPool<PoolableObject>();

    /// <summary>
    /// The maximums of 40 and 70 equal the slash and damage pop-up pool sizes used in Start but are
    /// separate numbers, so changing one leaves the other as it is.
    /// </summary>
    public int slash_count = 0;
    public int slash_count_max = 40;

    public int dmg_txt_count = 0;
    public int dmg_txt_count_max = 70;

    private void Awake()
    {
        // A second manager destroys its whole GameObject and returns before touching singleton, so
        // the first instance stays registered.
        if (singleton != null && singleton != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            singleton = this;
        }
    }

    private void Start()
    {
        // The lambda reads the slash_pool field when it runs, not when it is written. The
        // assignment finishes before Allocate is called, so every object the factory builds is
        // handed this new pool rather than the placeholder.
        slash_pool = new ObjectPool<PoolableObject>(40, () =>
        {
            Eff_Slash obj = Instantiate(slash_prefab);
            obj.Create(slash_pool);
            return obj;
        });
        slash_pool.Allocate();

        touch_pool = new ObjectPool<PoolableObject>(30, () =>
        {
            Eff_Touch obj = Instantiate(touch_prefab);
            obj.Create(touch_pool);
            return obj;
        });
        touch_pool.Allocate();

        dmgpop_pool = new ObjectPool<PoolableObject>(70, () =>
        {
            // Parented under damage_pop_folder, which must be assigned, because its transform is
            // read for every object this factory creates.
            Eff_DmgPop obj = Instantiate(dmgpop_prefab, damage_pop_folder.transform);
            obj.Create(dmgpop_pool);
            return obj;
        });
        dmgpop_pool.Allocate();

        dead_pool = new ObjectPool<PoolableObject>(10, () =>
        {
            Eff_Dead obj = Instantiate(dead_prefab);
            obj.Create(dead_pool);
            return obj;
        });
        dead_pool.Allocate();

        swordline_pool = new ObjectPool<PoolableObject>(30, () =>
        {
            Eff_SwordLine obj = Instantiate(swordline_prefab);
            obj.Create(swordline_pool);
            return obj;
        });
        swordline_pool.Allocate();

        swordline1_pool = new ObjectPool<PoolableObject>(30, () =>
        {
            Eff_SwordLine1 obj = Instantiate(swordline1_prefab);
            obj.Create(swordline1_pool);
            return obj;
        });
        swordline1_pool.Allocate();

        swordline2_pool = new ObjectPool<PoolableObject>(30, () =>
        {
            Eff_SwordLine2 obj = Instantiate(swordline2_prefab);
            obj.Create(swordline2_pool);
            return obj;
        });
        swordline2_pool.Allocate();

        swordline3_pool = new ObjectPool<PoolableObject>(30, () =>
        {
            Eff_SwordLine3 obj = Instantiate(swordline3_prefab);
            obj.Create(swordline3_pool);
            return obj;
        });
        swordline3_pool.Allocate();
    }

    private void OnDestroy()
    {
        slash_pool.Dispose();
        // Only the registered instance clears the reference, so a destroyed duplicate leaves the
        // live manager reachable.
        if (singleton == this)
        {
            singleton = null;
        }
    }
}
