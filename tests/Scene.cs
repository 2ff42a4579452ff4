using System;
using UnityStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test starts from an empty scene with the player loop at rest.</summary>
    public abstract class SceneTest : IDisposable
    {
        protected SceneTest()
        {
            PlayerLoop.Reset();
        }

        public virtual void Dispose()
        {
            PlayerLoop.Reset();
        }
    }
}
