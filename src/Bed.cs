/*
 * Turns a bed into the prefab that matches the active persona whenever Morph is sent, which
 * GameMaster.ReloadLevel does for every child of the map: persona 1 gets "Unicorn", persona 2 gets
 * "Coffin", and any other value gets "BedUp". The replacement is put under CurrentMap at floor
 * height and handed to SetObjectOnMap with the bed's cell, and then the bed is destroyed.
 */
using UnityEngine;

public class Bed : MonoBehaviour 
{
	int curLevel = 0;
	// Use this for initialization
	void Start () 
	{
		curLevel = GameMaster.CurrentLevel;
	}

	// Update is called once per frame
	void Update () 
	{

	}

	public void Morph()
	{
		// Morph does nothing once the level has changed since Start recorded it.
		if(curLevel == GameMaster.CurrentLevel)
		{
			GameObject newObject = null;
			if(GameMaster.ActivePlayer == 1)
				newObject = (GameObject)GameObject.Instantiate(Resources.Load("Unicorn"), 
				                                               new Vector3(transform.position.x, 0.0f, transform.position.z), 
				                                               Quaternion.identity);
			else if(GameMaster.ActivePlayer == 2)
				newObject = (GameObject)GameObject.Instantiate(Resources.Load("Coffin"), 
				                                               new Vector3(transform.position.x, 0.0f, transform.position.z), 
				                                               Quaternion.identity);
			else
				newObject = (GameObject)GameObject.Instantiate(Resources.Load("BedUp"), 
				                                               new Vector3(transform.position.x, 0.0f, transform.position.z), 
				                                               Quaternion.identity);

			if(newObject != null)
			{
				newObject.transform.parent = GameMaster.CurrentMap.transform;
				GameMaster.CurrentMap.SetObjectOnMap(newObject, 
				                                     (int)transform.position.x, 
				                                     (int)transform.position.z, false);
				
				Destroy(gameObject);
			}
		}
	}
}
