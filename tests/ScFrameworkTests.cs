using UnityEngine;
using Xunit;

public class ScFrameworkTests
{
    // No scene holds PoolManager, yet the fish and bullet pools go through it: the first use makes
    // its own object, and once that is destroyed the next use makes a fresh, empty manager.
    [Fact]
    public void PoolManagerMakesItselfOnFirstUse()
    {
        EngineLoop.Reset();
        PoolManager manager = PoolManager.instance;
        Assert.NotNull(manager);
        Assert.Same(manager, PoolManager.instance);
        Pool pool = manager.getPool("bullet");
        Assert.Same(pool, manager.getPool("bullet"));
        Assert.Same(manager.transform, pool.transform.parent);

        GameObject.Destroy(manager.gameObject);
        EngineLoop.Step(0.1f);
        PoolManager fresh = PoolManager.instance;
        Assert.NotSame(manager, fresh);
        Assert.NotSame(pool, fresh.getPool("bullet"));
    }
}
