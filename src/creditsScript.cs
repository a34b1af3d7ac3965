/*
 * Shows the credits. On Start it plays the music and fills the first three textElements with a
 * heading, a subheading and a story, sized 40, 36 and 30, all in newFont; releasing Escape loads
 * the "map" scene. textElements needs at least three entries.
 */
using UnityEngine;

public class creditsScript : MonoBehaviour {

	public AudioSource audioSource;

	// Use this for initialization
	void Start () {
		audioSource.Play ();
		textElements[0].guiText.text = "Global Game Jam 2014";
		
		textElements[1].guiText.text = "LAST YEAR";
		
		textElements[2].guiText.text = "He collected all his parts in \"Thirst for Life\".\n But was that true?\nAfter one very long year he awoke in mental institution.\n He must escape and discover the truth. ";
		
		textElements[0].guiText.fontSize = 40;
		textElements[1].guiText.fontSize= 36;
		textElements[2].guiText.fontSize = 30;
		foreach (GUIText el in textElements)
		{
			el.guiText.font = newFont;
		}
		
	}

	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Application.LoadLevel("map");
		}
	}


	public Font newFont;
	public GUIText[] textElements;
}
