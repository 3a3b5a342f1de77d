/*
 * Requests a fixed URL from OnGUI and prints either the error text or the response body.
 */
using UnityEngine;
using System.Collections;

public class Test : MonoBehaviour {

    string url = "http://www.shop.example/index.php?id=1100001&cid=1200001";

    private void OnGUI()
    {
        StartCoroutine(OnGet());
    }

    IEnumerator OnGet()
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            print("php请求错误: 代码为" + www.error);
        }
        else
        {
            print("php请求成功" + www.text);
        }
    }
}
