// Stand-in for the Android side of the game (com.unity3d.player.UnityPlayer and its billing activity):
// answers InitProducts with its price list, every purchase with OnFailed (unpaid) and Restore with OnRestoreFailed,
// delivered to the IAPController object on the next frame as UnitySendMessage does.
using System.Collections.Generic;
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer : MonoBehaviour
    {
        // Only tests may set this: purchases then answer OnPurchased.
        public static bool paid;

        const string receiver = "IAPController(Clone)";
        const string products = "coin_level1,$0.99;coin_level2,$1.99;coin_level3,$2.99;coin_level4,$4.99;" +
            "cube_level1,$0.99;cube_level2,$2.99;cube_level3,$4.99;cube_level4,$9.99;vip,$1.99;vampire_tank_shell,$1.99;" +
            "space_tank,$2.99;package1,$0.99;package2,$1.99;package3,$4.99;reviveOnce,$0.99;Currency,USD";

        static UnityPlayer activity;
        List<string[]> messages = new List<string[]>();

        public static UnityPlayer currentActivity
        {
            get
            {
                if (activity == null)
                {
                    GameObject go = new GameObject("UnityPlayer");
                    DontDestroyOnLoad(go);
                    activity = go.AddComponent<UnityPlayer>();
                }
                return activity;
            }
        }

        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            currentActivity.messages.Add(new[] { objectName, methodName, message });
        }

        void Update()
        {
            string[][] now = messages.ToArray();
            messages.Clear();
            foreach (string[] m in now)
            {
                GameObject go = GameObject.Find(m[0]);
                if (go != null) go.SendMessage(m[1], m[2]);
                else Debug.Log("UnitySendMessage: no object " + m[0]);
            }
        }

        public void InitProducts() { UnitySendMessage(receiver, "OnGetProducts", products); }

        public void PurchaseByPIDIndex(int index) { UnitySendMessage(receiver, paid ? "OnPurchased" : "OnFailed", ((ProductID)index).ToString()); }

        public void Restore() { UnitySendMessage(receiver, "OnRestoreFailed", "no purchases to restore"); }
    }
}
