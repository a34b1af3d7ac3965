/*
 * When ChangeTexture is called, it retextures each child that has a renderer and a name starting
 * with "TUTAJ": GoodTex under persona 1, a random BadTex entry under persona 2, and no change
 * under persona 0.
 */
using UnityEngine;

public class Wall : MonoBehaviour
{
	public Texture[] BadTex;
	public Texture GoodTex;
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}
	
	public void ChangeTexture()
	{
		for(int i = transform.childCount; i > 0 ; i--)
		{
			if(transform.GetChild (i-1).gameObject.renderer != null && 
			   transform.GetChild (i-1).gameObject.name.StartsWith("TUTAJ"))
			{
				if(GameMaster.ActivePlayer == 1)
				{
					transform.GetChild (i-1).gameObject.renderer.material.mainTexture = GoodTex;
				}
				else if(GameMaster.ActivePlayer == 2)
				{
					transform.GetChild (i-1).gameObject.renderer.material.mainTexture = BadTex[Random.Range(0,BadTex.Length)];
				}
			}
		}
	}
}
