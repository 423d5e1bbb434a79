using UnityEngine;

public class MaterialTextureOffset : MonoBehaviour {

    private Renderer rend;
    public float scrollSpeed = 0.2f;

    // Use this for initialization
    void Start () {
        rend = GetComponent<Renderer>();
    }
	
	// Update is called once per frame
	void Update () {
        float offset = Time.time * scrollSpeed;
        // Editing sharedMaterial shifts the texture on every renderer that uses this material.
        rend.sharedMaterial.SetTextureOffset("_MainTex", new Vector2(offset, 0));
    }
}
