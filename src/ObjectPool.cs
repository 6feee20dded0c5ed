using System;
using System.Collections.Generic;

/// <summary>
/// Keeps inactive objects made by a factory and hands them out again: PopObject activates one,
/// PushObject deactivates it and keeps it for the next pop.
/// </summary>
public class ObjectPool<T> where T : PoolableObject
{
    int count;
    Func<T> factory;
    Stack<T> pool = new Stack<T>();

    public ObjectPool()
    {
    }

    public ObjectPool(int count, Func<T> factory)
    {
        this.count = count;
        this.factory = factory;
    }

    /// <summary>
    /// Makes the starting objects; each one deactivates itself in Create and is kept here.
    /// </summary>
    public void Allocate()
    {
        for (int i = 0; i < count; i++)
        {
            pool.Push(factory());
        }
    }

    /// <summary>
    /// An empty pool makes a new object rather than failing.
    /// </summary>
    public T PopObject()
    {
        T obj = pool.Count > 0 ? pool.Pop() : factory();
        obj.gameObject.SetActive(true);
        return obj;
    }

    public void PushObject(T obj)
    {
        obj.gameObject.SetActive(false);
        pool.Push(obj);
    }

    /// <summary>
    /// Destroys the objects kept in the pool.
    /// </summary>
    public void Dispose()
    {
        while (pool.Count > 0)
        {
            T obj = pool.Pop();
            if (obj != null)
            {
                UnityEngine.Object.Destroy(obj.gameObject);
            }
        }
    }
}
