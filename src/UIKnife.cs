using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scales a knife image according to its horizontal world position. The scale is 0.5 + 4^(-|x|): x
/// = 0 gives 1.5, x = ±1 gives 0.75, and x = ±2 gives about 0.56.
/// </summary>
public class UIKnife : MonoBehaviour
{
    public Image KnifeImg;

    int ID;

    void Awake()
    {
        ID = transform.GetSiblingIndex();
        KnifeImg.SetNativeSize();
    }

    // Update is called once per frame
    void Update()
    {
        float ScaleNum = Mathf.Pow(4, transform.position.x * ((transform.position.x < 0) ? 1 : -1));
        KnifeImg.transform.localScale = Vector3.one * (0.5f + ScaleNum);
    }
}
