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
            // A fight an earlier test entered keeps its named state machines after its scene went.
            ((System.Collections.IDictionary)typeof(FsmManager).GetField("m_fsms", System.Reflection.BindingFlags.NonPublic
                | System.Reflection.BindingFlags.Instance).GetValue(FsmManager.Instance)).Clear();
        }

        public virtual void Dispose()
        {
            PlayerLoop.Reset();
        }
    }
}
