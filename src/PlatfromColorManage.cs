/*
 * Swaps this object's mesh material by index from a configured array; Awake stores the instance in
 * a static field so others can call it.
 */
using UnityEngine;
using DG.Tweening;
public class PlatfromColorManage : MonoBehaviour
{
    public static PlatfromColorManage mInstance;
    public Material[] PlatfromColorMaterial;
    private void Awake()
    {
        mInstance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    public void ChangePlatfromColorMaterial(int index)
    {
        GetComponent<MeshRenderer>().material = PlatfromColorMaterial[index];
    }
    void Update()
    {
        
    }
}
