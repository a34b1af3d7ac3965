using UnityEngine;
using System.Collections.Generic;

public class FloorButton : MonoBehaviour 
{
	bool lastState = false;
	List<GameObject> targets;

	// Use this for initialization
	void Start () 
	{
		// These targets are fetched again on every press and release, so objects replaced by
		// morphing are still reached.
		targets = GameMaster.CurrentMap.GetMyConnectedObjects((int)transform.position.x,
		                                                      (int)transform.position.z);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Acts only on state changes: pressing sends Deactivate and releasing sends Activate, once
		// each. The button is pressed while a moving object stands on it (CheckPosition false).
		if(!GameMaster.CurrentMap.CheckPosition((int)transform.position.x, (int)transform.position.z) && !lastState)
		{
			targets = GameMaster.CurrentMap.GetMyConnectedObjects((int)transform.position.x,
																  (int)transform.position.z);

			foreach(GameObject target in targets)
			{
				// Entries may be destroyed objects, such as doors or spikes swapped out by a
				// morph.
				if(target != null)
				{
					target.SendMessage("Deactivate", SendMessageOptions.DontRequireReceiver);
				}
			}

			lastState = true;
		}
		else if(GameMaster.CurrentMap.CheckPosition((int)transform.position.x, (int)transform.position.z) && lastState)
		{
			targets = GameMaster.CurrentMap.GetMyConnectedObjects((int)transform.position.x,
																  (int)transform.position.z);

			foreach(GameObject target in targets)
			{
				if(target != null)
				{
					target.SendMessage("Activate", SendMessageOptions.DontRequireReceiver);
				}
			}
			 
			lastState = false;
		}
	}

	/// <summary>
	/// Flipping the state on morph makes the next Update resend to the freshly spawned targets.
	/// </summary>
	public void Morph()
	{
		lastState = !lastState;
	}
}
