/*
 * Holds Unity references for a task panel: its nodes, name and count texts, hide button and image.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class StartTaskUI
    {
        public GameObject selfNode;
        public GameObject rootNode;
        public GameObject closeNode;
        public Text taskName;
        public Text taskNum;

        public Button hideBtn;
        public Image hd;
    }
}
