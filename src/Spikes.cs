/*
 * Rebuilds a spike tile as the prefab that fits its kind, the persona and its on/off state
 * whenever Activate, Deactivate or Morph arrives. Good spikes show "Grass" under persona 1, and
 * bad ones show "DziuraBrak" under persona 2, whatever their state. Otherwise an activated tile
 * shows "Spikes" or "Dziura" and a deactivated one shows the empty variant. Persona 0 always gets
 * the empty variant.
 */
using UnityEngine;

public class Spikes : MonoBehaviour 
{
	public bool IsSpikeBad = false;
	/// <summary>
	/// Starts true, so a tile shows "Spikes" or "Dziura" unless a button has sent Deactivate.
	/// </summary>
	bool activated = true;
	/// <summary>
	/// Stays -1 until Start runs, so a freshly spawned copy still reacts to messages before its
	/// Start; after that, Morph only works within the level it started in.
	/// </summary>
	int curLevel = -1;
	// Use this for initialization
	void Start () 
	{
		curLevel = GameMaster.CurrentLevel;
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	public void Activate()
	{
		activated = true;
		Morph();
	}
	
	public void Deactivate()
	{
		activated = false;
		Morph();
	}

	public void Morph()
	{
		if(curLevel == GameMaster.CurrentLevel || curLevel < 0)
		{
			GameObject newSpike = null;
			// For example, a good tile that was deactivated under persona 2 becomes "SpikesEmpty",
			// and after Activate it becomes "Spikes".
			if(!IsSpikeBad) //good spikes
			{
				if(GameMaster.ActivePlayer == 0)
					newSpike = (GameObject)GameObject.Instantiate(Resources.Load("SpikesEmpty"), 
				      				                              new Vector3(transform.position.x, 0.0f, transform.position.z), 
				      				                              Quaternion.identity);
				else if(GameMaster.ActivePlayer == 1)
					newSpike = (GameObject)GameObject.Instantiate(Resources.Load("Grass"), 
				                                              new Vector3(transform.position.x, 0.0f, transform.position.z), 
				                                              Quaternion.identity);
				else if(!activated)
					newSpike = (GameObject)GameObject.Instantiate(Resources.Load("SpikesEmpty"), 
				                                              new Vector3(transform.position.x, 0.0f, transform.position.z), 
				                                              Quaternion.identity);
				else
					newSpike = (GameObject)GameObject.Instantiate(Resources.Load("Spikes"), 
				                                              new Vector3(transform.position.x, 0.0f, transform.position.z), 
				                                              Quaternion.identity);
			}
			else
			{
				if(GameMaster.ActivePlayer == 0)
					newSpike = (GameObject)GameObject.Instantiate(Resources.Load("SpikesEmpty2"), 
					                                              new Vector3(transform.position.x, 0.0f, transform.position.z), 
					                                              Quaternion.identity);
				else if(GameMaster.ActivePlayer == 2)
					newSpike = (GameObject)GameObject.Instantiate(Resources.Load("DziuraBrak"), 
				                                              new Vector3(transform.position.x, 0.0f, transform.position.z), 
				                                              Quaternion.identity);
				else if(!activated)
					newSpike = (GameObject)GameObject.Instantiate(Resources.Load("SpikesEmpty2"), 
					                                              new Vector3(transform.position.x, 0.0f, transform.position.z), 
					                                              Quaternion.identity);
				else
					newSpike = (GameObject)GameObject.Instantiate(Resources.Load("Dziura"), 
				                                              new Vector3(transform.position.x, 0.0f, transform.position.z), 
				                                              Quaternion.identity);
			}

			if(newSpike != null)
			{
				// Copies the state into the new tile so it survives the swap; each of these
				// prefabs must carry a Spikes component.
				newSpike.GetComponent<Spikes>().activated = activated;
				newSpike.transform.parent = GameMaster.CurrentMap.transform;
				GameMaster.CurrentMap.SetObjectOnMap(newSpike, 
				                                     (int)transform.position.x, 
				                                     (int)transform.position.z, false);

				Destroy(gameObject);
			}
		}
	}
}
