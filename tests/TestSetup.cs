using UnityEngine;
using Xunit;

// The engine is static: tests run one at a time, each on a reset engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest
{
    protected EngineTest()
    {
        Engine.Reset();
    }
}
