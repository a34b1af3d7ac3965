using UnityEngine;

/// <summary>
/// Slides one tile per push, interpolating over timeOfMove seconds; movingDir stays nonzero until
/// the slide ends, so it marks a move in progress.
/// </summary>
public class Box : MonoBehaviour, IPushable {
    public float timeOfMove = 0.5f;
    public int movingDir = 0;

    private Vector3 finalValue = Vector3.zero;
    private Vector3 startValue = Vector3.zero;
    private float curMoveProportion = 0f;
    private int curLevel = 0;

    void Start () {
        //Current level of this box
        curLevel = GameMaster.CurrentLevel;
    }
	
	void Update () {

        //If the game is paused
        if (GameMaster.isPause)
            return;
        
        //If we have no movement
        if (movingDir == 0)
            return;

        //Configure the movement speed
        curMoveProportion += Time.deltaTime / timeOfMove;

        //Change the actual position
        transform.position = Vector3.Lerp(startValue, finalValue, curMoveProportion);
	
        //If we reached the end position
        if (curMoveProportion > 1.0f)
        {
            // Lerp clamps past 1, so the last frame lands exactly on finalValue before stopping.
            movingDir = 0;
            curMoveProportion = 0f;
        }
    }

    //The movement request
    public bool MovePossibleInDir(int pDir)
    {
        // The request state is overwritten even mid-slide, so a new push restarts interpolation
        // from the current position.
        startValue = transform.position;
        curMoveProportion = 0f;
        movingDir = pDir;
        
        // Directions: 1 is +x, 3 is -x, 2 is +z, 4 is -z; any other value leaves finalValue from
        // the last move.
        if (movingDir == 1)
        {
            finalValue = transform.position + new Vector3(1f, 0f, 0f);
        }
        else
            if (movingDir == 3)
            {
                finalValue = transform.position + new Vector3(-1f, 0f, 0f);
            }
            else
                if (movingDir == 2)
                {
                    finalValue = transform.position + new Vector3(0f, 0f, 1f);
                }
                else
                    if (movingDir == 4)
                    {
                        finalValue = transform.position + new Vector3(0f, 0f, -1f);
                    }

        //Map movement
        if (GameMaster.CurrentMap.MoveToPositionOnMap((int)finalValue.x, (int)finalValue.z, (int)startValue.x, (int)startValue.z))
            return true;

        //If we are not allow to move
        movingDir = 0;
        // Refused moves reset movingDir so Update does nothing and the box stays put.
        return false;
    }

    //Check if object morph, for example, box(default object for sphere) should make copy from sphere and delete default object
    public void Morph()
    {
        //Do not allow to check morphing for other levels 
        if (curLevel != GameMaster.CurrentLevel)
            return;

        // Active player 1 and 2 each map the two tags to different prefabs; other players or tags
        // leave newObj null and the box unchanged.
        GameObject newObj = null;

        //Drop from the first sphere    
        if ((GameMaster.ActivePlayer == 1) && (tag == "Possible1"))
            newObj = Instantiate(Resources.Load("Rabbit"), new Vector3(transform.position.x, 0f, transform.position.z), Quaternion.identity)                 as GameObject;
        else if ((GameMaster.ActivePlayer == 1) && (tag == "Possible2"))
            newObj = Instantiate(Resources.Load("Teddy"), new Vector3(transform.position.x, 0f, transform.position.z), Quaternion.identity)                  as GameObject;

        //Drop from the second sphere
        if ((GameMaster.ActivePlayer == 2) && (tag == "Possible2"))
            newObj = Instantiate(Resources.Load("Sack"), new Vector3(transform.position.x, 0f, transform.position.z), Quaternion.identity)                   as GameObject;
        else if ((GameMaster.ActivePlayer == 2) && (tag == "Possible1"))
            newObj = Instantiate(Resources.Load("Box"), new Vector3(transform.position.x, 0f, transform.position.z), Quaternion.identity)                    as GameObject;

        // Only after a replacement exists is the map slot reassigned and this box destroyed.
        if (newObj != null)
        {
            newObj.transform.parent = GameMaster.CurrentMap.transform;

            //Add processed box to the scene hierachy system.
            GameMaster.CurrentMap.SetObjectOnMap(newObj, (int)transform.position.x, (int)transform.position.z, true);             
        
            //Delete current box
            Destroy(this.gameObject);
        }
    }
}
