/// <summary>
/// Lists map cell kinds; eWall_ is 0 and each later name counts up by one, so eEmpty is 2.
/// </summary>
public enum MapElement { 
eWall_=0, eWalli, eEmpty,
eBox__,eBox2_,eSph1_,eSph2_,
eChar1,eChar2,ePole_,eWindo,
eBedUp,eBedDo,eSpike,eSpik2,
eGras2,eButto,eBall_,eTeddy,
eClose,eDoor_,eGrass,eSack_,
eHange,eWallL,eWallR,eDWall,
eWalRL }; 
