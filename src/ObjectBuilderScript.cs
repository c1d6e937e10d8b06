/*
 * Builds a level by instantiating prefabs at a grid cursor. Position moves in steps of two and is
 * mirrored to the MarkerPointer, and each placement method drops a piece at that cell under one of
 * the Placer parent objects. Most track pieces add a sprite plus a stop point whose four flags
 * list the allowed exits. Door placement creates two stop points beside the door with every flag
 * false and links them to its DoorLogic.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectBuilderScript : MonoBehaviour {

	[Space]
	public GameObject PlacerLobs;
	public GameObject PlacerSpriteLobs;
	public GameObject PlacerStops;
	public GameObject PlacerDoors;
	public GameObject PlacerButtons;
	public GameObject PlacerObstacles;

	[Space]
	public MarkerPointer Marker;
	public Vector2 Position = new Vector2(0f, 0f);
	float _markerTop = -26f;
	float _markerBottom = 20f;

	[Space]
	public GUIStyle BtnStyle;
	public GUIStyle BtnLobStyle;
	public GUIStyle EditorTitleStyle;

	public Texture2D[] BtnLobsTextures;
	public Texture2D[] BtnTrapsTextures;
	public Texture2D[] BtnInterTextures;

	[Space]
	public GameObject SpriteLobDirectPref;
	public GameObject SpriteLobTurnPref;
	public GameObject SpriteLobCrossPref;
	public GameObject SpriteLobStopPref;
	public GameObject SpriteLobFourPref;
	public GameObject SpriteLobNonePref;

	[Space]
	public GameObject StopPref;
	public GameObject LobDirectPref;
	public GameObject LobTurnPref;
	public GameObject LobCrossPref;
	public GameObject LobStopPref;
	public GameObject LobFourPref;
	public GameObject LobNonePref;

	public GameObject JumperPref;
	public GameObject ThornsPref;

	public GameObject BtnDoorPref;
	public GameObject BtnJumperPref;
	public GameObject DoorPref;

	/// <summary>
	/// Static counters shared by every builder instance and never reset here. _jumpPointNum numbers
	/// jumpers, thorns, buttons and doors alike, so from a fresh start a jumper then a door are
	/// named Jumper_0 and Door_1.
	/// </summary>
	static int _jumpPointNum;
	static int _stopPointNum = 0;

	/// <summary>
	/// Up subtracts 2 from Position.x and Down adds 2, while Right and Left change Position.y.
	/// Placed objects use Position.x as local X and Position.y as local Z, so from (0,0) Up then
	/// Right gives local (-2, h, 2).
	/// </summary>
	public void ChangePositionUp () {
		Position = new Vector2(Position.x-2, Position.y);
		Marker.SetPosition(Position);
	}

	public void ChangePositionRight () {
		Position = new Vector2(Position.x, Position.y+2);
		Marker.SetPosition(Position);
	}

	public void ChangePositionDown () {
		Position = new Vector2(Position.x+2, Position.y);
		Marker.SetPosition(Position);
	}

	public void ChangePositionLeft () {
		Position = new Vector2(Position.x, Position.y-2);
		Marker.SetPosition(Position);
	}

	/// <summary>
	/// Instantiates at the origin with the given rotation, then reparents under PlacerSpriteLobs
	/// keeping that world rotation, then sets the local position to the cursor cell at height 0.
	/// </summary>
	void PlaceLobSprite (GameObject pref, Quaternion rotation) {
		GameObject LobPos = GameObject.Instantiate(pref, Vector3.zero, rotation);
		LobPos.transform.SetParent(PlacerSpriteLobs.transform);
		LobPos.transform.localPosition = new Vector3(Position.x, 0, Position.y);
	}

	/// <summary>
	/// Creates a stop point at localPos under PlacerStops, named from _stopPointNum before it is
	/// incremented, and sets its CanMove flags in up, right, down, left order; the StopLogic is
	/// returned so a caller can link it further.
	/// </summary>
	StopLogic PlaceStop (Vector3 localPos, bool up, bool right, bool down, bool left) {
		GameObject StopPointObj = GameObject.Instantiate(StopPref, Vector3.zero, Quaternion.identity);
		StopPointObj.name = "StopPoint_" + (_stopPointNum++);
		StopPointObj.transform.SetParent(PlacerStops.transform);
		StopPointObj.transform.localPosition = localPos;

		StopLogic NewStopRef = StopPointObj.GetComponent<StopLogic>();
		NewStopRef.CanMoveUp = up;
		NewStopRef.CanMoveRight = right;
		NewStopRef.CanMoveDown = down;
		NewStopRef.CanMoveLeft = left;
		return NewStopRef;
	}

	/// <summary>
	/// Places the stop under the cursor at the fixed stop height of -1.44.
	/// </summary>
	StopLogic PlaceStopHere (bool up, bool right, bool down, bool left) {
		return PlaceStop(new Vector3(Position.x, -1.44f, Position.y), up, right, down, left);
	}

	/// <summary>
	/// Straight pieces place only a sprite and no stop point; the horizontal one turns the vertical
	/// sprite 90 degrees about Y.
	/// </summary>
	public void LobDirectHorizontal () {
		PlaceLobSprite(SpriteLobDirectPref, Quaternion.Euler(-90.0f, 90.0f, 0.0f));
	}

	public void LobDirectVertical () {
		PlaceLobSprite(SpriteLobDirectPref, Quaternion.AngleAxis(-90.0f, new Vector3(1.0f, 0.0f, 0.0f)));
	}

	public void LobFour () {
		PlaceLobSprite(SpriteLobFourPref, Quaternion.AngleAxis(-90.0f, new Vector3(1.0f, 0.0f, 0.0f)));
		PlaceStopHere(true, true, true, true);
	}

	public void LobNone () {
		PlaceLobSprite(SpriteLobNonePref, Quaternion.AngleAxis(-90.0f, new Vector3(1.0f, 0.0f, 0.0f)));
	}

	/// <summary>
	/// Turn pieces reuse one sprite rotated about Y, and their stop allows exactly the two sides in
	/// the method name.
	/// </summary>
	public void LobRightDown () {
		PlaceLobSprite(SpriteLobTurnPref, Quaternion.Euler(-90.0f, 180.0f, 0.0f));
		PlaceStopHere(false, true, true, false);
	}

	public void LobUpRight () {
		PlaceLobSprite(SpriteLobTurnPref, Quaternion.Euler(-90.0f, 90.0f, 0.0f));
		PlaceStopHere(true, true, false, false);
	}

	public void LobUpLeft () {
		PlaceLobSprite(SpriteLobTurnPref, Quaternion.AngleAxis(-90.0f, new Vector3(1.0f, 0.0f, 0.0f)));
		PlaceStopHere(true, false, false, true);
	}

	public void LobLeftDown () {
		PlaceLobSprite(SpriteLobTurnPref, Quaternion.Euler(-90.0f, -90.0f, 0.0f));
		PlaceStopHere(false, false, true, true);
	}

	/// <summary>
	/// Cross pieces allow three exits and close only the side opposite the named one, e.g.
	/// LobCrossUp blocks down.
	/// </summary>
	public void LobCrossUp () {
		PlaceLobSprite(SpriteLobCrossPref, Quaternion.Euler(-90.0f, 90.0f, 0.0f));
		PlaceStopHere(true, true, false, true);
	}

	public void LobCrossRight () {
		PlaceLobSprite(SpriteLobCrossPref, Quaternion.Euler(-90.0f, 180.0f, 0.0f));
		PlaceStopHere(true, true, true, false);
	}

	public void LobCrossDown () {
		PlaceLobSprite(SpriteLobCrossPref, Quaternion.Euler(-90.0f, -90.0f, 0.0f));
		PlaceStopHere(false, true, true, true);
	}

	public void LobCrossLeft () {
		PlaceLobSprite(SpriteLobCrossPref, Quaternion.Euler(-90.0f, 0.0f, 0.0f));
		PlaceStopHere(true, false, true, true);
	}

	/// <summary>
	/// Stop pieces allow a single exit on the side opposite the name, e.g. LobStopUp allows only
	/// down.
	/// </summary>
	public void LobStopUp () {
		PlaceLobSprite(SpriteLobStopPref, Quaternion.Euler(-90.0f, -90.0f, 0.0f));
		PlaceStopHere(false, false, true, false);
	}

	public void LobStopRight () {
		PlaceLobSprite(SpriteLobStopPref, Quaternion.Euler(-90.0f, 0.0f, 0.0f));
		PlaceStopHere(false, false, false, true);
	}

	public void LobStopDown () {
		PlaceLobSprite(SpriteLobStopPref, Quaternion.Euler(-90.0f, 90.0f, 0.0f));
		PlaceStopHere(true, false, false, false);
	}

	public void LobStopLeft () {
		PlaceLobSprite(SpriteLobStopPref, Quaternion.Euler(-90.0f, 180.0f, 0.0f));
		PlaceStopHere(false, true, false, false);
	}

	/// <summary>
	/// Jumpers go under PlacerButtons at height -0.469 and start with JumpDir set to Idle.
	/// </summary>
	public void PlaceJumper () {
		GameObject NewJumperObj = GameObject.Instantiate(JumperPref, Vector3.zero, Quaternion.identity);
		NewJumperObj.name = "Jumper_" + (_jumpPointNum++);
		NewJumperObj.transform.SetParent(PlacerButtons.transform);
		NewJumperObj.transform.localPosition = new Vector3(Position.x, -0.469f, Position.y);

		JumperLogic NewJumperRef = NewJumperObj.GetComponent<JumperLogic>();
		NewJumperRef.JumpDir = HeroMoveDirection.Idle;
	}

	public void PlaceThorns () {
		GameObject NewThornsObj = GameObject.Instantiate(ThornsPref, Vector3.zero, Quaternion.identity);
		NewThornsObj.name = "Thorns_" + (_jumpPointNum++);
		NewThornsObj.transform.SetParent(PlacerObstacles.transform);
		NewThornsObj.transform.localPosition = new Vector3(Position.x, 0, Position.y);
	}

	public void PlaceDoorButton () {
		GameObject NewButtonObj = GameObject.Instantiate(BtnDoorPref, Vector3.zero, Quaternion.identity);
		NewButtonObj.name = "BtnDoor_" + (_jumpPointNum++);
		NewButtonObj.transform.SetParent(PlacerButtons.transform);
		NewButtonObj.transform.localPosition = new Vector3(Position.x, 0, Position.y);
	}

	public void PlaceJumperButton () {
		GameObject NewButtonObj = GameObject.Instantiate(BtnJumperPref, Vector3.zero, Quaternion.identity);
		NewButtonObj.name = "BtnJumper_" + (_jumpPointNum++);
		NewButtonObj.transform.SetParent(PlacerButtons.transform);
		NewButtonObj.transform.localPosition = new Vector3(Position.x, 0, Position.y);
	}

	/// <summary>
	/// Places the door at height 0.24 under PlacerDoors and returns its DoorLogic so the caller can
	/// link checkpoints.
	/// </summary>
	DoorLogic PlaceDoor (Quaternion rotation) {
		GameObject NewDoorObj = GameObject.Instantiate(DoorPref, Vector3.zero, rotation);
		NewDoorObj.name = "Door_" + (_jumpPointNum++);
		NewDoorObj.transform.SetParent(PlacerDoors.transform);
		NewDoorObj.transform.localPosition = new Vector3(Position.x, 0.24f, Position.y);
		return NewDoorObj.GetComponent<DoorLogic>();
	}

	/// <summary>
	/// Puts two stop points with every flag false two units either side along X, linking the one at
	/// x+2 with opening direction Up and the one at x-2 with Down; from cursor (4,6) they land at
	/// local (6,-1.44,6) and (2,-1.44,6).
	/// </summary>
	public void PlaceDoorVert () {
		StopLogic ref1 = PlaceStop(new Vector3(Position.x+2, -1.44f, Position.y), false, false, false, false);
		StopLogic ref2 = PlaceStop(new Vector3(Position.x-2, -1.44f, Position.y), false, false, false, false);

		DoorLogic ref3 = PlaceDoor(Quaternion.identity);
		ref3.CheckpointRef1 = ref1;
		ref3.Checkpoint1DirOpen = LevelCheckpointDirection.Up;
		ref3.CheckpointRef2 = ref2;
		ref3.Checkpoint2DirOpen = LevelCheckpointDirection.Down;
	}

	/// <summary>
	/// Works like PlaceDoorVert but along Z, with the door turned 90 degrees about Y and stops at
	/// y+2 (Left) and y-2 (Right).
	/// </summary>
	public void PlaceDoorHor () {
		StopLogic ref1 = PlaceStop(new Vector3(Position.x, -1.44f, Position.y+2), false, false, false, false);
		StopLogic ref2 = PlaceStop(new Vector3(Position.x, -1.44f, Position.y-2), false, false, false, false);

		DoorLogic ref3 = PlaceDoor(Quaternion.Euler(0.0f, 90.0f, 0.0f));
		ref3.CheckpointRef1 = ref1;
		ref3.Checkpoint1DirOpen = LevelCheckpointDirection.Left;
		ref3.CheckpointRef2 = ref2;
		ref3.Checkpoint2DirOpen = LevelCheckpointDirection.Right;
	}
}
