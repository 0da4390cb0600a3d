using UnityEngine;

public class BilBoardTextureChanger : MonoBehaviour {
	public Texture[] images;
	// Use this for initialization
	void Start () {
		// Sets the second material, so the renderer needs at least two; Random.Range with ints
		// excludes the upper bound, so any image can be picked.
		gameObject.renderer.materials [1].SetTexture ("_MainTex", images [Random.Range (0, images.Length)]);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
