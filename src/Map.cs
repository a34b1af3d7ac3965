/*
 * Builds a tile-based level in Unity from two hand-written layouts per level: a static layer of
 * floor, walls, doors, spikes and buttons, and a moving layer of characters, boxes, spheres and
 * teddies. Load destroys the previous level's children, spawns a prefab from Resources for each
 * cell at world position (x, 0, z), and records it in one of two GameObject grids. It then shows
 * the level name, which Update hides once a countdown expires. Other scripts use TryPush,
 * MoveToPositionOnMap, CheckPosition and SetObjectOnMap to query and update those grids, with
 * GameMaster.ActivePlayer and object tags deciding what is allowed. GetMyConnectedObjects looks up
 * static tiles linked to a tile, and ChangeTheme recolours the scene for the active player; both
 * grids are null until Load has run once.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every object spawned by Load is parented under this object's transform, and that is how the next
/// Load finds the old level and removes it.
/// </summary>
public class Map : MonoBehaviour {
	/// <summary>
	/// Label that Load fills with the level name and Update clears when the timer runs out.
	/// </summary>
	public GUIText mapName;
	public GUITexture mapNameBg;
	/// <summary>
	/// How long, in seconds, the level name stays visible after each Load.
	/// </summary>
	public float mapNameTime = 2f;
	/// <summary>
	/// Seconds left before the name is hidden. It starts at 2 rather than 0, so Update also clears
	/// the label and hides its background about two seconds after the scene starts, even if Load
	/// has not been called.
	/// </summary>
	public float mapNameTimer = 2f;
	
	/// <summary>
	/// Static layer, indexed [level][x][z]: 4 levels of 10 rows by 10 cells. The first index
	/// becomes world x and the second becomes world z, so row 0 is x = 0. Each level has one eDoor_
	/// in row 0 and a solid eWalli row at x = 9. Every value here must have a case in Load's first
	/// switch, or no tile is spawned and that currentMap cell stays null.
	/// </summary>
	private MapElement[][][] startMap = new MapElement[4][][]{
		new MapElement[][]{
			new MapElement[]{MapElement.eWalRL, MapElement.eWallR, MapElement.eWallR, MapElement.eWallR, MapElement.eWallR, MapElement.eDoor_, MapElement.eWallR, MapElement.eWallR, MapElement.eWallR, MapElement.eWalli},
			new MapElement[]{MapElement.eWallL, MapElement.eDWall, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eButto, MapElement.eEmpty, MapElement.eEmpty, MapElement.eWalli},
			new MapElement[]{MapElement.eWindo, MapElement.eBedUp, MapElement.eBedDo, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eWalli},
			new MapElement[]{MapElement.eWallL, MapElement.eWalli, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eWalli},
			new MapElement[]{MapElement.eWallL, MapElement.eDWall, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eWalli},
			new MapElement[]{MapElement.eWindo, MapElement.eBedUp, MapElement.eBedDo, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eWalli},
			new MapElement[]{MapElement.eWallL, MapElement.eWalli, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eWalli},
			new MapElement[]{MapElement.eWallL, MapElement.eDWall, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eWalli},
			new MapElement[]{MapElement.eWindo, MapElement.eBedUp, MapElement.eBedDo, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eWalli},
			new MapElement[]{MapElement.eWalli, MapElement.eWalli, MapElement.eWalli, MapElement.eWalli, MapElement.eWalli, MapElement.eWalli, MapElement.eWalli, MapElement.eWalli, MapElement.eWalli, MapElement.eWalli},
		},
		new MapElement[][]{
			new MapElement[]{MapElement.eWalRL, MapElement.eWallR, MapElement.eWallR, MapElement.eWallR, MapElement.eWallR, MapElement.eWallR, MapElement.eDoor_, MapElement.eWallR, MapElement.eWallR, MapElement.eWalli},
			new MapElement[]{MapElement.eWallL, MapElement.eDWall, MapElement.eEmpty, MapElement.eSpike, MapElement.eButto, MapElement.eSpike, MapElement.eEmpty, MapElement.eSpike, MapElement.eEmpty, MapElement.eWalli},
			new MapElement[]{MapElement.eWindo, MapElement.eBedUp, MapElement.eBedDo, MapElement.eSpike, MapElement.eSpike, MapElement.eSpike, MapElement.eEmpty, MapElement.eSpike, MapElement.eSpike, MapElement.eWalli},
			new MapElement[]{MapElement.eWallL, MapElement.eWalli, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eWalli},
			new MapElement[]{MapElement.eWallL, MapElement.eDWall, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eWalli},
			new MapElement[]{MapElement.eWindo, MapElement.eBedUp, MapElement.eBedDo, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eWalli},
			new MapElement[]{MapElement.eWallL, MapElement.eWalli, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eWalli},
			new MapElement[]{MapElement.eWallL, MapElement.eDWall, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eSpike, MapElement.eSpike, MapElement.eWalli},
			new MapElement[]{MapElement.eWindo, MapElement.eBedUp, MapElement.eBedDo, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eSpike, MapElement.eButto, MapElement.eWalli},
			new MapElement[]{MapElement.eWalli, MapElement.eWalli, MapElement.eWalli, MapElement.eWalli, MapElement.eWalli, MapElement.eWalli, MapElement.eWalli, MapElement.eWalli, MapElement.eWalli, MapElement.eWalli},
		},
		new MapElement[][]{
			new MapElement[]{MapElement.eWalRL, MapElement.eWallR, MapElement.eWallR, MapElement.eWallR, MapElement.eWallR, MapElement.eDoor_, MapElement.eWallR, MapElement.eWallR, MapElement.eWallR, MapElement.eWalli},
			new MapElement[]{MapElement.eWallL, MapElement.eDWall, MapElement.eEmpty, MapElement.eButto, MapElement.eEmpty, MapElement.eSpik2, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eWalli},
			new MapElement[]{MapElement.eWindo, MapElement.eBedUp, MapElement.eBedDo, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eWalli},
			new MapElement[]{MapElement.eWallL, MapElement.eWalli, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eWalli},
			new MapElement[]{MapElement.eWallL, MapElement.eDWall, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eWalli},
			new MapElement[]{MapElement.eWindo, MapElement.eBedUp, MapElement.eBedDo, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eWalli},
			new MapElement[]{MapElement.eWallL, MapElement.eWalli, MapElement.eEmpty, MapElement.eButto, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eWalli},
			new MapElement[]{MapElement.eWallL, MapElement.eDWall, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eWalli},
			new MapElement[]{MapElement.eWindo, MapElement.eBedUp, MapElement.eBedDo, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eWalli},
			new MapElement[]{MapElement.eWalli, MapElement.eWalli, MapElement.eWalli, MapElement.eWalli, MapElement.eWalli, MapElement.eWalli, MapElement.eWalli, MapElement.eWalli, MapElement.eWalli, MapElement.eWalli},
		
		},
		new MapElement[][]{
			new MapElement[]{MapElement.eWalRL, MapElement.eWallR, MapElement.eWallR, MapElement.eDoor_, MapElement.eWallR, MapElement.eWallR, MapElement.eWallR, MapElement.eWallR, MapElement.eWallR, MapElement.eWalli},
			new MapElement[]{MapElement.eWallL, MapElement.eEmpty, MapElement.eSpik2, MapElement.eSpike, MapElement.eSpike, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eButto, MapElement.eWalli},
			new MapElement[]{MapElement.eWindo, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eWalli},
			new MapElement[]{MapElement.eWallL, MapElement.eSpik2, MapElement.eButto, MapElement.eSpike, MapElement.eSpike, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eWalli},
			new MapElement[]{MapElement.eWallL, MapElement.eSpik2, MapElement.eSpik2, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eButto, MapElement.eWalli},
			new MapElement[]{MapElement.eWindo, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eSpike, MapElement.eSpik2, MapElement.eWalli},
			new MapElement[]{MapElement.eWallL, MapElement.eEmpty, MapElement.eSpike, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eWalli},
			new MapElement[]{MapElement.eWallL, MapElement.eEmpty, MapElement.eSpike, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eWalli},
			new MapElement[]{MapElement.eWindo, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eWalli},
			new MapElement[]{MapElement.eWalli, MapElement.eWalli, MapElement.eWalli, MapElement.eWalli, MapElement.eWalli, MapElement.eWalli, MapElement.eWalli, MapElement.eWalli, MapElement.eWalli, MapElement.eWalli},
		},
	};
	
	/// <summary>
	/// Moving layer with the same [level][x][z] shape as startMap. eEmpty has no case in Load's
	/// second switch, so those cells stay null, and null is what CheckPosition and
	/// MoveToPositionOnMap treat as free. Every level places one eChar1 and one eChar2.
	/// </summary>
	private MapElement[][][] moving = new MapElement[4][][]{
		new MapElement[][]{
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eChar2, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eTeddy, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eChar1, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
		},
		new MapElement[][]{
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eChar2, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eBox__, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eChar1, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
		},
		new MapElement[][]{
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eChar2, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eSph1_, MapElement.eEmpty, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eChar1, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
		},
		new MapElement[][]{
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eTeddy, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eTeddy, MapElement.eEmpty, MapElement.eTeddy, MapElement.eTeddy, MapElement.eEmpty, MapElement.eEmpty, MapElement.eTeddy, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eTeddy, MapElement.eEmpty, MapElement.eTeddy, MapElement.eTeddy, MapElement.eTeddy, MapElement.eTeddy, MapElement.eEmpty, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eTeddy, MapElement.eBox__, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eBox__, MapElement.eBox__, MapElement.eTeddy, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eSph1_, MapElement.eBox__, MapElement.eSph1_, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eTeddy, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eChar1, MapElement.eSph1_, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eChar2, MapElement.eEmpty},
			new MapElement[]{MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty, MapElement.eEmpty},
		},
	};
	
	/// <summary>
	/// Links a tile to static tiles elsewhere on the same level. The key is the level number, x and
	/// z written one after another, and each Vector2 holds an (x, z) cell, with z kept in the y
	/// field. For example, "188" is level 1, cell (8, 8), which is an eButto in startMap; its list
	/// names three eSpike cells at (1,7), (2,7) and (2,8). The key has no separators, so it is only
	/// unambiguous while level, x and z are each a single digit, as in these 10 by 10 layouts.
	/// </summary>
	private Dictionary<string, List<Vector2>> connectedObjects = new Dictionary<string, List<Vector2>>(){
		{"188", new List<Vector2>(){
				new Vector2(1, 7),
				new Vector2(2, 7),
				new Vector2(2, 8)
			}
		},
		
		{"114", new List<Vector2>(){
				new Vector2(7, 7),
				new Vector2(7, 8),
				new Vector2(8, 7),
				new Vector2(0, 6)
			}
		},
		
		{"016", new List<Vector2>(){
				new Vector2(0, 5)
			}
		},

		{"332", new List<Vector2>(){
				new Vector2(1, 3),
				new Vector2(1, 4)
			}
		},

		{"348", new List<Vector2>(){
				new Vector2(3, 3),
				new Vector2(3, 4)
			}
		},

		{"318", new List<Vector2>(){
				new Vector2(0, 3)
			}
		},

		{"213", new List<Vector2>(){
				new Vector2(1, 5)
			}
		},

		{"263", new List<Vector2>(){
				new Vector2(0, 5)
			}
		},
	};
	
	// Names shown when a level is loaded
	private string[] mapNames = {"Door are behind me", "Round 2", "Chapter 3", "4"};
	/// <summary>
	/// Static-layer objects for the loaded level, indexed [x, z]. A cell is null only if its layout
	/// value had no case in Load.
	/// </summary>
	private GameObject[,] currentMap;
	/// <summary>
	/// Moving-layer objects for the loaded level, indexed [x, z]. A null cell means the cell is
	/// unoccupied.
	/// </summary>
	private GameObject[,] currentMovingMap;

	// Use this for initialization
	void Start () {
		
	}
	
	// Instantiating every element of the map
	public void Load(int level) {
		// Deleting previously created map
		List<GameObject> toDelete = new List<GameObject>();
		
		// Children are collected first and destroyed afterwards. Unity's Destroy only takes effect
		// at the end of the frame, so the old objects still exist for the rest of this frame, but
		// they are already gone from both grids, which are replaced below.
		int cur = transform.childCount;
		while (cur > 0) {
			// Children are read from the last index down to 0, so every child is added exactly
			// once.
			toDelete.Add(transform.GetChild(cur-1).gameObject);
			cur--;
		}
		
		foreach (GameObject child in toDelete) {
			Destroy(child);
		}
		
		// Creating map
		int dx = startMap[level].GetLength(0);
		// The width comes from row 0 alone, so every row of the level must be as long as the first
		// row, or the [x, z] writes below fall outside the grid.
		int dz = startMap[level][0].GetLength(0);
		
		// Both grids are rebuilt from scratch. Any objects that another script placed with
		// SetObjectOnMap are dropped along with the old tiles.
		currentMap = new GameObject[dx, dz];
		currentMovingMap = new GameObject[dx, dz];
		
		// The same (x, z) indexes into moving[level], so the moving layout for a level must be at
		// least as large as its static layout.
		for (int x = 0; x < startMap[level].GetLength(0); x++) 	{
			for (int z = 0; z < startMap[level][x].Length; z++) {
				GameObject tmp;
				// Non moving objects map
				switch (startMap[level][x][z]) {
				// Each case spawns a prefab that Resources.Load finds by name, places it one world
				// unit per cell, parents it to this map, and stores it in the static grid. eWall_
				// and eGrass do not appear in any layout above.
				case MapElement.eWall_:
					tmp = (GameObject)Instantiate(Resources.Load("Wall"), new Vector3(x, 0, z), Quaternion.identity);
					tmp.transform.parent = transform;
					currentMap[x, z] = tmp;
					break;
				case MapElement.eWalli:
					tmp = (GameObject)Instantiate(Resources.Load("Walli"), new Vector3(x, 0, z), Quaternion.identity);
					tmp.transform.parent = transform;
					currentMap[x, z] = tmp;
					break;
				// Empty cells still get a floor object, so the static cell is non-null.
				// MoveToPositionOnMap then reads that object's tag to decide whether the cell can
				// be entered.
				case MapElement.eEmpty:
					tmp = (GameObject)Instantiate(Resources.Load("Empty"), new Vector3(x, 0, z), Quaternion.identity);
					tmp.transform.parent = transform;
					currentMap[x, z] = tmp;
					break;
				case MapElement.eWindo:
					tmp = (GameObject)Instantiate(Resources.Load("Window"), new Vector3(x, 0, z), Quaternion.identity);
					tmp.transform.parent = transform;
					currentMap[x, z] = tmp;
					break;
				case MapElement.eBedUp:
					tmp = (GameObject)Instantiate(Resources.Load("BedUp"), new Vector3(x, 0, z), Quaternion.identity);
					tmp.transform.parent = transform;
					currentMap[x, z] = tmp;
					break;
				case MapElement.eBedDo:
					tmp = (GameObject)Instantiate(Resources.Load("Walli"), new Vector3(x, 0, z), Quaternion.identity);
					tmp.transform.parent = transform;
					currentMap[x, z] = tmp;
					break;
				case MapElement.eGrass:
					tmp = (GameObject)Instantiate(Resources.Load("Grass"), new Vector3(x, 0, z), Quaternion.identity);
					tmp.transform.parent = transform;
					currentMap[x, z] = tmp;
					break;
				case MapElement.eWallL:
					tmp = (GameObject)Instantiate(Resources.Load("WallL"), new Vector3(x, 0, z), Quaternion.identity);
					tmp.transform.parent = transform;
					currentMap[x, z] = tmp;
					break;
				case MapElement.eWallR:
					tmp = (GameObject)Instantiate(Resources.Load("WallR"), new Vector3(x, 0, z), Quaternion.identity);
					tmp.transform.parent = transform;
					currentMap[x, z] = tmp;
					break;
				case MapElement.eDWall:
					tmp = (GameObject)Instantiate(Resources.Load("DoubleWall"), new Vector3(x, 0, z), Quaternion.identity);
					tmp.transform.parent = transform;
					currentMap[x, z] = tmp;
					break;
				case MapElement.eWalRL:
					tmp = (GameObject)Instantiate(Resources.Load("WallRL"), new Vector3(x, 0, z), Quaternion.identity);
					tmp.transform.parent = transform;
					currentMap[x, z] = tmp;
					break;
				// Spike cells, together with the hole tiles from eSpik2, are the targets listed
				// for buttons in connectedObjects.
				case MapElement.eSpike:
					tmp = (GameObject)Instantiate(Resources.Load("Spikes"), new Vector3(x, 0, z), Quaternion.identity);
					tmp.transform.parent = transform;
					currentMap[x, z] = tmp;
					break;
				case MapElement.eSpik2:
					tmp = (GameObject)Instantiate(Resources.Load("Dziura"), new Vector3(x, 0, z), Quaternion.identity);
					tmp.transform.parent = transform;
					currentMap[x, z] = tmp;
					break;
				case MapElement.eButto:
					tmp = (GameObject)Instantiate(Resources.Load("ButtonFloor"), new Vector3(x, 0, z), Quaternion.identity);
					tmp.transform.parent = transform;
					currentMap[x, z] = tmp;
					break;
				// TryPush detects the door through the spawned object's "Door" tag, so that tag
				// has to be set on the "Door" prefab.
				case MapElement.eDoor_:
					tmp = (GameObject)Instantiate(Resources.Load("Door"), new Vector3(x, 0, z), Quaternion.identity);
					tmp.transform.parent = transform;
					currentMap[x, z] = tmp;
					break;
				}
				// Moving objects map
				switch (moving[level][x][z]) {
				// Moving-layer cases follow the same pattern but write to currentMovingMap. A cell
				// holds at most one mover, so a character blocks other movers exactly as a box
				// does.
				case MapElement.eBox__:
					tmp = (GameObject)Instantiate(Resources.Load("Box"), new Vector3(x, 0, z), Quaternion.identity);
					tmp.transform.parent = transform;
					currentMovingMap[x, z] = tmp;
					break;
				case MapElement.eBox2_:
					tmp = (GameObject)Instantiate(Resources.Load("Box2"), new Vector3(x, 0, z), Quaternion.identity);
					tmp.transform.parent = transform;
					currentMovingMap[x, z] = tmp;
					break;
				case MapElement.eSph1_:
					tmp = (GameObject)Instantiate(Resources.Load("Sphere"), new Vector3(x, 0, z), Quaternion.identity);
					tmp.transform.parent = transform;
					currentMovingMap[x, z] = tmp;
					break;
				case MapElement.eSph2_:
					tmp = (GameObject)Instantiate(Resources.Load("Sphere2"), new Vector3(x, 0, z), Quaternion.identity);
					tmp.transform.parent = transform;
					currentMovingMap[x, z] = tmp;
					break;
				// The playable characters are stored in the moving grid like any other mover.
				// Moving them therefore goes through MoveToPositionOnMap as well.
				case MapElement.eChar1:
					tmp = (GameObject)Instantiate(Resources.Load("Char1"), new Vector3(x, 0, z), Quaternion.identity);
					tmp.transform.parent = transform;
					currentMovingMap[x, z] = tmp;
					break;
				case MapElement.eChar2:
					tmp = (GameObject)Instantiate(Resources.Load("Char2"), new Vector3(x, 0, z), Quaternion.identity);
					tmp.transform.parent = transform;
					currentMovingMap[x, z] = tmp;
					break;
				case MapElement.eTeddy:
					tmp = (GameObject)Instantiate(Resources.Load("Teddy"), new Vector3(x, 0, z), Quaternion.identity);
					tmp.transform.parent = transform;
					currentMovingMap[x, z] = tmp;
					break;
				case MapElement.eClose:
					tmp = (GameObject)Instantiate(Resources.Load("Closet"), new Vector3(x, 0, z), Quaternion.identity);
					tmp.transform.parent = transform;
					currentMovingMap[x, z] = tmp;
					break;
				case MapElement.ePole_:
					tmp = (GameObject)Instantiate(Resources.Load("Pole"), new Vector3(x, 0, z), Quaternion.identity);
					tmp.transform.parent = transform;
					currentMovingMap[x, z] = tmp;
					break;
				case MapElement.eHange:
					tmp = (GameObject)Instantiate(Resources.Load("Hanger"), new Vector3(x, 0, z), Quaternion.identity);
					tmp.transform.parent = transform;
					currentMovingMap[x, z] = tmp;
					break;
				case MapElement.eSack_:
					tmp = (GameObject)Instantiate(Resources.Load("Sack"), new Vector3(x, 0, z), Quaternion.identity);
					tmp.transform.parent = transform;
					currentMovingMap[x, z] = tmp;
					break;
				}
			}
		}
	
		// Resetting the timer restarts the countdown in Update, so the new name stays up for
		// mapNameTime seconds. mapNames has 4 entries, one for each level, so level must be
		// between 0 and 3, as it already must be for startMap and moving.
		mapNameTimer = mapNameTime;
		mapName.guiText.text = mapNames[level];
		mapName.guiText.fontSize = 40;
		mapNameBg.active = true;
	}
	
	/// <summary>
	/// Counts the name timer down by the frame time. With mapNameTime at 2 and frames of about
	/// 0.0167 s, the name is cleared after roughly 120 frames. The timer is clamped to 0, so the
	/// clearing branch runs only once per Load.
	/// </summary>
	void Update () {
		if (mapNameTimer > 0) {
			mapNameTimer -= Time.deltaTime;
			if (mapNameTimer <= 0) {
				mapNameTimer = 0;
				mapName.guiText.text = "";
				mapNameBg.active = false;
			}
		}
	}
	
	// Trigers a recive push methods in child objects
	public void TryPush(int x, int z, int dir) {
		// Pushing into a door cell ends the level, but only while player 1 is active. In every
		// other case, including player 2 at a door, the code falls through to the moving-object
		// check.
		if (currentMap[x, z] != null && currentMap[x, z].tag == "Door" && GameMaster.ActivePlayer == 1) {
			GameMaster.NextLevel();
		} else {
			if (currentMovingMap[x, z] != null) {
                // Only the MonoBehaviour that GetComponent returns is tested against IPushable. A
                // pushable script on the same object is missed if a different MonoBehaviour is
                // returned first.
                MonoBehaviour tmp = currentMovingMap[x, z].GetComponent<MonoBehaviour>();
                if (tmp is IPushable) {
					// The mover's tag decides who may push it: "Possible1" only for player 1 and
					// "Possible2" only for player 2. Any other tag or player does nothing, and dir
					// is passed on unchanged.
					if (currentMovingMap[x, z].tag == "Possible1" && GameMaster.ActivePlayer == 1) {
						((IPushable)tmp).MovePossibleInDir(dir);
					} else if (currentMovingMap[x, z].tag == "Possible2" && GameMaster.ActivePlayer == 2) {
						((IPushable)tmp).MovePossibleInDir(dir);
					}
				}
			}
		}
	}
	
	// Moves element on Moving Map one tile away from xStart/zStart to x/z
	public bool MoveToPositionOnMap(int x, int z, int xStart, int zStart) {
		// Moves the mover at (xStart, zStart) into the grid cell (x, z) by swapping the two cells.
		// Only the grid changes; the GameObject's transform is left to the caller. Indices are not
		// checked, so a cell outside the grid throws IndexOutOfRangeException.
		GameObject temp = null;
		
		// An occupied target always blocks, whatever the static tile is.
		if (currentMovingMap[x, z] != null) {
			return false;
		} else if (currentMap[x, z] != null) {
			// When the target has a static tile, its tag decides: "Possible1" for player 1,
			// "Possible2" for player 2, "Possible" for either player, and any other tag refuses
			// the move. For example, player 2 stepping from (8,5) to (7,5), where the floor is
			// tagged "Possible", puts the mover at (7,5), leaves null at (8,5) and returns true.
			if (currentMap[x, z].tag == "Possible1" && GameMaster.ActivePlayer == 1) {
				// The target is known to be null here, so the swap leaves the start cell empty.
				temp = currentMovingMap[x, z];
				currentMovingMap[x, z] = currentMovingMap[xStart, zStart];
				currentMovingMap[xStart, zStart] = temp;
				return true;
			} else if (currentMap[x, z].tag == "Possible2" && GameMaster.ActivePlayer == 2) {
				temp = currentMovingMap[x, z];
				currentMovingMap[x, z] = currentMovingMap[xStart, zStart];
				currentMovingMap[xStart, zStart] = temp;
				return true;
			} else if (currentMap[x, z].tag == "Possible") {
				temp = currentMovingMap[x, z];
				currentMovingMap[x, z] = currentMovingMap[xStart, zStart];
				currentMovingMap[xStart, zStart] = temp;
				return true;
			} else {
				return false;
			}
		} else {
			// A cell with no static object is treated as open floor and the move always succeeds.
			temp = currentMovingMap[x, z];
			currentMovingMap[x, z] = currentMovingMap[xStart, zStart];
			currentMovingMap[xStart, zStart] = temp;
			return true;
		}
	}
	
	// Checks map position and return true if there is no collision
	public bool CheckPosition(int x, int z) {
		// Looks only at the moving layer, so walls and other static tiles never count as a
		// collision here. For example, a cell whose only object is a static wall tile still
		// returns true. Out-of-range coordinates throw.
		if (currentMovingMap[x, z] == null) return true;
		else return false;
	}
	
	// Gets connected objects on loaded map
	public List<GameObject> GetMyConnectedObjects(int x, int z) {
		// Returns the static objects that connectedObjects links to this tile on the current
		// level. The lookup reads currentMap when it is called, so if SetObjectOnMap has replaced
		// a cell, the replacement is what comes back.
		List<GameObject> toReturn = new List<GameObject>();
		
		// An int followed by + on strings concatenates the digits. With CurrentLevel 1, x 8 and z
		// 8, the key is "188". A tile that has no entry makes the Dictionary indexer throw
		// KeyNotFoundException.
		foreach (Vector2 curTile in connectedObjects[GameMaster.CurrentLevel.ToString() + x + z]) {
			// The float components are cast back to int grid indices, with y used as z.
			toReturn.Add(currentMap[(int)curTile.x, (int)curTile.y]);
		}
		
		return toReturn;
	}
	
	/// <summary>
	/// Puts an object into one grid cell without destroying whatever the cell held before. moving
	/// picks the layer: the static layer by default, the moving layer when true.
	/// </summary>
	public void SetObjectOnMap(GameObject obj, int x, int z, bool moving = false) {
		if (moving) currentMovingMap[x, z] = obj;
		else currentMap[x, z] = obj;
	}
	
	// Changes theme of loaded map on player swap
	public void ChangeTheme() {
		// These defaults stay in effect if ActivePlayer is neither 1 nor 2. color1 is used for
		// movers and color3 for the scene light.
		Color color1 = new Color(1, 1, 1);
		Color color2 = new Color(0.7f, 0.7f, 0.7f);
		Color color3 = new Color(1, 1, 1);
		
		if (GameMaster.ActivePlayer == 1) {
			color1 = new Color(0.8627451f, 0.15686275f, 0.78431374f);
			color2 = new Color(0.19607843f, 0.003921569f, 0.003921569f);
			color3 = new Color(0.88235295f, 0.14901961f, 0.77254903f);
		}
		if (GameMaster.ActivePlayer == 2) {
			color1 = new Color(0.39215687f, 0.39215687f, 0.39215687f);
			color2 = new Color(0.19607843f, 0.19607843f, 0.19607843f);
			color3 = new Color(0.1f, 0.1f, 0.1f);
		}
		
		// A GameObject tagged "Light" that has a Light component must exist in the scene, or this
		// line throws.
		GameObject.FindGameObjectWithTag("Light").light.color = color3;
		
		// A foreach over a 2D array visits every [x, z] cell. Empty cells are skipped.
		foreach (var tile in currentMap) {
			if (tile != null) {
				// DontRequireReceiver lets tiles that have no ChangeTexture method ignore the
				// message without raising an error.
				tile.SendMessage("ChangeTexture", SendMessageOptions.DontRequireReceiver);
				// Sets the shader of each child of the map object
				for (int curChild = tile.transform.childCount; curChild > 0; curChild--) {
					if (tile.transform.GetChild(curChild-1).gameObject.renderer != null) {
						tile.transform.GetChild(curChild-1).gameObject.renderer.material.shader = Shader.Find ("Specular");
					}
				}
			}
		}
		// Movers get the same shader and are also tinted with color1. Going through
		// renderer.material works on each renderer's own material instance, so a shared material
		// asset is left unchanged.
		foreach (var movingObject in currentMovingMap) {
			if (movingObject != null) {
				// Colors each child of the moving map object
				for (int curChild = movingObject.transform.childCount; curChild > 0; curChild--) {
					if (movingObject.transform.GetChild(curChild-1).gameObject.renderer != null) {
						movingObject.transform.GetChild(curChild-1).gameObject.renderer.material.color = color1;
						movingObject.transform.GetChild(curChild-1).gameObject.renderer.material.shader = Shader.Find ("Specular");
					}
				}
			}
		}
	}
}
