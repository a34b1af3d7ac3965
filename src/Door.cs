/*
 * Swaps a door for the closed "Door" prefab on Activate or for the "DoorOpen" prefab on
 * Deactivate, the messages that floor buttons send to their connected objects, and hands the copy
 * to SetObjectOnMap at the same cell. Door has no Morph, so a persona switch leaves it as it is.
 */
using UnityEngine;

public class Door : MonoBehaviour 
{
	bool activated = true;
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}

	public void Activate()
	{
		activated = true;
		ChangeDoor();
	}

	public void Deactivate()
	{
		activated = false;
		ChangeDoor();
	}
	
	void ChangeDoor()
	{
		GameObject newDoor;
		if(!activated)
			newDoor = (GameObject)GameObject.Instantiate(Resources.Load("DoorOpen"),
			                                             new Vector3(transform.position.x, 0.0f, transform.position.z), 
			                                             Quaternion.identity);
		else
			newDoor = (GameObject)GameObject.Instantiate(Resources.Load("Door"), 
			                                             new Vector3(transform.position.x, 0.0f, transform.position.z), 
			                                             Quaternion.identity);
		
		if(newDoor != null)
		{
			newDoor.transform.parent = GameMaster.CurrentMap.transform;
			GameMaster.CurrentMap.SetObjectOnMap(newDoor, (int)transform.position.x, (int)transform.position.z, false);
			Destroy(gameObject);
		}
	}
}
