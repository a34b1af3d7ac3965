/*
 * A pushable sphere that keeps rolling. MovePossibleInDir starts a one-cell step in a direction
 * code (1 is +x, 2 is +z, 3 is -x, 4 is -z) if CurrentMap accepts the move, and Update
 * interpolates the step over timeOfMove seconds.
 */
using UnityEngine;

public class Sphere : MonoBehaviour, IPushable 
{
	public float timeOfMove = 0.5f;
	public int movingDir = 0;
	Vector3 finalValue = Vector3.zero;
	Vector3 startValue = Vector3.zero;
	float curMoveProportion = 0.0f;
	int curLevel = 0;

	// Use this for initialization
	void Start () 
	{
		curLevel = GameMaster.CurrentLevel;
	}

	// Update is called once per frame
	void Update () 
	{
		if(GameMaster.isPause)
			return;

		if(movingDir == 0)
		{
			
			return;
		}

		curMoveProportion += Time.deltaTime / timeOfMove;
		transform.position = Vector3.Lerp(startValue, finalValue, curMoveProportion);

		if(curMoveProportion > 1.0f)
		{
			// Each finished step at once tries the next cell in the same direction, so the sphere
			// rolls until the map refuses a move.
			if(!MovePossibleInDir(movingDir))
			{
				movingDir = 0;
				curMoveProportion = 0.0f;
			}
		}
	}

	public bool MovePossibleInDir(int pDir)
	{
		startValue = transform.position;
		curMoveProportion = 0.0f;
		movingDir = pDir;
		
		if(movingDir == 1)
		{
			finalValue = transform.position + new Vector3(1,0,0);
		}
		else if(movingDir == 3)
		{
			finalValue = transform.position + new Vector3(-1,0,0);
		}
		else if(movingDir == 2)
		{
			finalValue = transform.position + new Vector3(0,0,1);
		}
		else if(movingDir == 4)
		{
			finalValue = transform.position + new Vector3(0,0,-1);
		}

		if(GameMaster.CurrentMap.MoveToPositionOnMap((int)finalValue.x, (int)finalValue.z, (int)startValue.x, (int)startValue.z))
		{
			return true;
		}

		movingDir = 0;
		return false;
	}

	/// <summary>
	/// Empty, so persona switches leave the sphere unchanged.
	/// </summary>
	public void Morph()
	{
	}
}
