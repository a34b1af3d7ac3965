/*
 * Moves a player character one grid cell at a time and swaps it for a persona-specific prefab on
 * Morph. While idle (movingDir 0), it acts only when input is unlocked and its tag matches the
 * active persona. It then picks a direction, checking x before z, and asks CurrentMap whether the
 * step is allowed; on success it stores the direction and turns to face it. While moving, it
 * interpolates toward the target over timeOfMove seconds, swings two leg children, and goes idle
 * again at the end.
 */
using UnityEngine;

public class CharacterMove : MonoBehaviour 
{
	public float timeOfMove = 0.5f;
	/// <summary>
	/// Direction codes: 0 is idle, 1 is +x, 2 is +z, 3 is -x and 4 is -z.
	/// </summary>
	public int movingDir = 0;

	Vector3 moveInputDirection = Vector3.zero;
	Vector3 finalValue = Vector3.zero;
	Vector3 startValue = Vector3.zero;
	float curMoveProportion = 0.0f;

	// Use this for initialization
	void Start () 
	{
	
	}

	// Update is called once per frame
	void Update () 
	{
		if(GameMaster.isPause)
			return;

		moveInputDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));

		if(movingDir == 0)
		{
			if(GameMaster.GetInputLocked())
			{
				return;
			}

			if(!correctCharacter())
			{
				return;
			}

			// MovePossibleInDir reads startValue and finalValue, so both must be set first; if the
			// step is refused, movingDir stays 0 and both values are overwritten on the next
			// frame.
			startValue = transform.position;
			curMoveProportion = 0.0f;

			if(moveInputDirection.x > 0)
			{
				finalValue = transform.position + new Vector3(1,0,0);
				if(MovePossibleInDir(1))
				{
					movingDir = 1;
					transform.rotation = Quaternion.Euler(0,180,0);
				}
			}
			else if(moveInputDirection.x < 0)
			{
				finalValue = transform.position + new Vector3(-1,0,0);
				if(MovePossibleInDir(3))
				{
					movingDir = 3;
					transform.rotation = Quaternion.Euler(0,0,0);
				}
			}
			else if(moveInputDirection.z > 0)
			{
				finalValue = transform.position + new Vector3(0,0,1);
				if(MovePossibleInDir(2))
				{
					movingDir = 2;
					transform.rotation = Quaternion.Euler(0,90,0);
				}
			}
			else if(moveInputDirection.z < 0)
			{
				finalValue = transform.position + new Vector3(0,0,-1);
				if(MovePossibleInDir(4))
				{
					movingDir = 4;
					transform.rotation = Quaternion.Euler(0,270,0);
				}
			}
		}
		else
		{
			// With timeOfMove 0.5 and a 0.02 s frame, the proportion grows by 0.04 each frame, so
			// a step takes about 25 frames.
			curMoveProportion += Time.deltaTime / timeOfMove;

			// One full sine period per step, so each leg swings forward and back once.
			float legSwing = Mathf.Sin(6.28f * curMoveProportion);
			 
			// Leg children sit at indices 1 and 2 for persona 1 and at 3 and 4 otherwise; the
			// prefab child order must match.
			int firstLegIndex = GameMaster.ActivePlayer == 1 ? 1 : 3;
			if(movingDir == 1 || movingDir == 3)
			{
				// Maps the sine from -1..1 to 0..1; at proportion 0.25 it is 1, so the second leg
				// sits fully at the 105 degree pose.
				legSwing = (legSwing / 2.0f + 0.5f);
				transform.GetChild(firstLegIndex + 1).gameObject.transform.rotation = Quaternion.Slerp(Quaternion.Euler(75,90,0), Quaternion.Euler(105,90,0), legSwing);
				transform.GetChild(firstLegIndex + 0).gameObject.transform.rotation = Quaternion.Slerp(Quaternion.Euler(105,90,0), Quaternion.Euler(75,90,0), legSwing);
			}
			else if(movingDir == 2 || movingDir == 4)
			{
				legSwing = (-legSwing / 2.0f + 0.5f);
				transform.GetChild(firstLegIndex + 1).gameObject.transform.rotation = Quaternion.Slerp(Quaternion.Euler(105,0,0), Quaternion.Euler(75,0,0), legSwing);
				transform.GetChild(firstLegIndex + 0).gameObject.transform.rotation = Quaternion.Slerp(Quaternion.Euler(75,0,0), Quaternion.Euler(105,0,0), legSwing);
			}

			// Vector3.Lerp clamps its factor to 1, so the overshoot past 1 on the last frame
			// leaves the character exactly on finalValue.
			transform.position = Vector3.Lerp(startValue, finalValue, curMoveProportion);


			if(curMoveProportion > 1.0f)
			{
				movingDir = 0;
				curMoveProportion = 0.0f;
			}
		}
	
	}

	bool MovePossibleInDir(int pDir)
	{
		// The TryPush result is ignored; only MoveToPositionOnMap, called after it, decides
		// whether the step is taken.
		GameMaster.CurrentMap.TryPush((int)finalValue.x, (int)finalValue.z, pDir);

		return GameMaster.CurrentMap.MoveToPositionOnMap((int)finalValue.x, (int)finalValue.z, 
		                                          	     (int)startValue.x, (int)startValue.z);
	}

	/// <summary>
	/// Persona 0, which every load sets, matches no tag, so no character moves during the intro.
	/// </summary>
	bool correctCharacter()
	{
		if(GameMaster.ActivePlayer == 1 && tag == "Player1")
			return true;
		if(GameMaster.ActivePlayer == 2 && tag == "Player2")
			return true;
		return false;
	}

	/// <summary>
	/// Each of four persona and tag pairs picks a prefab; under persona 0 nothing spawns and the
	/// character stays.
	/// </summary>
	public void Morph()
	{
		GameObject newChar = null;
		if(GameMaster.ActivePlayer == 1 && tag == "Player1") //spawn human
		{
			newChar = (GameObject)GameObject.Instantiate(Resources.Load("Char1"), new Vector3(transform.position.x, 0.0f, transform.position.z), Quaternion.identity);
		}
		else if(GameMaster.ActivePlayer == 1 && tag  == "Player2")
		{
			newChar = (GameObject)GameObject.Instantiate(Resources.Load("Closet"), new Vector3(transform.position.x, 0.0f, transform.position.z), Quaternion.identity);
		}
		else if(GameMaster.ActivePlayer == 2 && tag == "Player1")
		{
			newChar = (GameObject)GameObject.Instantiate(Resources.Load("Hanger"), new Vector3(transform.position.x, 0.0f, transform.position.z), Quaternion.identity);
		}
		else if(GameMaster.ActivePlayer == 2 && tag  == "Player2")
		{
			newChar = (GameObject)GameObject.Instantiate(Resources.Load("Char2"), new Vector3(transform.position.x, 0.0f, transform.position.z), Quaternion.identity);
		}

		if(newChar != null)
		{
			newChar.transform.parent = GameMaster.CurrentMap.transform;
			// Characters pass true as the last argument, where beds, doors and spikes pass false.
			GameMaster.CurrentMap.SetObjectOnMap(newChar, 
			                                     (int)transform.position.x, 
			                                     (int)transform.position.z, true);

			Destroy(gameObject);
		}
	}
}
