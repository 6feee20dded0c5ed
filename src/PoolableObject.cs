/*
 * Base for pooled objects: Create records the owning pool and deactivates the object, Dispose
 * pushes it back, and two empty hooks let subclasses react.
 */
using UnityEngine;

public class PoolableObject : MonoBehaviour {
	protected ObjectPool<PoolableObject> pPool;

	public virtual void Create( ObjectPool<PoolableObject> pool ) {
		this.pPool = pool;
		this.gameObject.SetActive( false );
	}

	public virtual void Dispose() {
		pPool.PushObject( this );
	}

	public virtual void _OnEnableContents() {

	}

	public virtual void _OnDisableContents() {

	}
}
