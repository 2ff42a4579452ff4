/*
 * Shows short toast tips from a pool of tip objects. Open shows the message at once if the window
 * is already open; otherwise it stores the message for OnActive to show on opening. Each tip plays
 * its animation and stays in runningTips for one second before returning to the tips pool. The
 * window closes once no tip is running.
 */
using Eel.NGUI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Eel.NGUI {
    public class TinyTip : SingletonWindow<TinyTip> {
        private List<GameObject> tips = new List<GameObject>();//可用物体
        private List<GameObject> runningTips = new List<GameObject>();//进行动画物体

        private string message;
        private GameObject tipTemplate;
        private int defaultUIPanelDeapth;
        private int curUIPanelDeapth;

        protected override void OnStart() {
            tipTemplate = Find("Tip");
            // The template itself serves as the first pooled tip, and its panel depth is the base
            // that later tips stack above.
            tips.Add(tipTemplate);
            tipTemplate.SetActive(false);
            defaultUIPanelDeapth = tipTemplate.GetComponent<UIPanel>().depth;
        }

        protected override void OnActive(bool active) {
            if (active) {
                curUIPanelDeapth = defaultUIPanelDeapth;
                ShowTip(message);
            }
        }

        /// <summary>
        /// 展示提示
        /// </summary>
        /// <param name="msg"></param>
        private void ShowTip(string msg) {
            GameObject tip = null;

            if (tips.Count > 0) {
                tip = tips[0];
                tips.RemoveAt(0);
            } else {
                tip = GameObject.Instantiate(tipTemplate, Vector3.zero, Quaternion.identity, Wnd.transform);
            }

            runningTips.Add(tip);

            Animator ani = tip.GetComponent<Animator>();
            // Restarts the current animator state from time zero, so a reused tip replays its
            // animation from the start.
            ani.Play(ani.GetCurrentAnimatorStateInfo(0).fullPathHash, 0, 0);

            tip.SetActive(true);

            var uiPanel = tip.GetComponent<UIPanel>();
            // Each tip draws one above the last: with a base depth of 10, the first tip gets 11
            // and the next gets 12, until OnActive resets the counter.
            uiPanel.depth = curUIPanelDeapth + 1;
            curUIPanelDeapth++;

            tip.transform.Find("lab_text").GetComponent<TextPicture_UILabel>().text = msg;

            StartCoroutine(ShowTip(tip));
        }

        private IEnumerator ShowTip(GameObject tip) {
            yield return new WaitForSeconds(1f);
            for (int i = 0; i < runningTips.Count; i++) {
                if (runningTips[i] == tip) {
                    runningTips.RemoveAt(i);
                    break;
                }
            }

            tips.Add(tip);
            tip.SetActive(false);

            // Closes only after the last running tip finishes, so overlapping tips keep the window
            // open.
            if (runningTips.Count <= 0) {
                Close();
            }
        }

        protected override void OnUpdate() {
        }

        /// <summary>
        /// Hides every running tip and returns it to the pool before the base close.
        /// </summary>
        public override void Close() {
            for (int i = 0; i < runningTips.Count; i++) {
                runningTips[i].SetActive(false);
                tips.Add(runningTips[i]);
            }

            runningTips.Clear();

            base.Close();
        }


        /// <summary>
        /// 打开窗口并展示提示
        /// </summary>
        /// <param name="message"></param>
        public void Open(string message) {
            // Turns the two characters backslash and n into a real line break, whether the tip
            // shows at once or on opening.
            message = message.Replace("\\n", "\n");

            if (IsOpened) {
                ShowTip(message);
                return;
            }

            this.message = message;

            Open();
        }



    }
}
