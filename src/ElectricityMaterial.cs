using UnityEngine;


public class ElectricityMaterial : MonoBehaviour
{
    MeshRenderer mr;
    float y;
    // Start is called before the first frame update
    void Start()
    {
        mr = GetComponent<MeshRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Half a tile per second.
        y += Time.deltaTime * 0.5f;
        // Shared material, so all its users scroll together.
        mr.sharedMaterial.SetTextureOffset("_DecalTex", new Vector2(0, y));
    }
}
