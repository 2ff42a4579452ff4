/*
 * SingletonWindow subclass whose OnStart, OnActive, OnUpdate and OnDestroy overrides are all
 * empty.
 */
using Eel.NGUI;
using UnityEngine;

namespace Eel.NGUI {
    public class TestWindow : SingletonWindow<TestWindow> {

        protected override void OnStart() {

        }

        protected override void OnActive(bool active) {
        }

        protected override void OnUpdate() {
        }

        protected override void OnDestroy() {
        }
    }
}
