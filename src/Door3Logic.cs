/*
 * Open-only door: OpenDoor sets IsOpen once, fires the Open or JustOpen trigger, plays a sound
 * through the level controller only in the animated case, and grants access on up to two linked
 * StopLogic checkpoints. Only the public setter can make IsOpen false again.
 */
using UnityEngine;

public class Door3Logic : MonoBehaviour {

	public bool IsOpen { get; set; }
	public StopLogic CheckpointRef1;
	public LevelCheckpointDirection Checkpoint1DirOpen;
	private bool Checkpoint1StateOpen = true;
	public StopLogic CheckpointRef2;
	public LevelCheckpointDirection Checkpoint2DirOpen;
	private bool Checkpoint2StateOpen = true;
	public Animator Anim;

	// Central controller link
	private LevelContoller _controller;

	/// <summary>
	/// Looks up the tagged LevelController; OpenDoor with sound relies on this lookup having run.
	/// </summary>
	void Start () {
		// Attach link to LevelController
		if (_controller == null) {
			GameObject controllerObject = GameObject.FindGameObjectWithTag ("LevelController");
			_controller = controllerObject.GetComponent<LevelContoller> ();
		}
	}

	/// <summary>
	/// Maps each direction to its opposite, with Left returned for any other value.
	/// </summary>
	LevelCheckpointDirection GetInvertDirection(LevelCheckpointDirection dir) {
		if (dir == LevelCheckpointDirection.Right) {
			return LevelCheckpointDirection.Left;
		}
		if (dir == LevelCheckpointDirection.Left) {
			return LevelCheckpointDirection.Right;
		}
		if (dir == LevelCheckpointDirection.Up) {
			return LevelCheckpointDirection.Down;
		}
		if (dir == LevelCheckpointDirection.Down) {
			return LevelCheckpointDirection.Up;
		}
		return LevelCheckpointDirection.Left;
	}

	public void OpenDoor(bool withAnimationAndSound) {
		if (IsOpen) {
			return; // already open
		}
		IsOpen = true;
		if (withAnimationAndSound) {
			Anim.SetTrigger ("Open");
		} else {
			Anim.SetTrigger ("JustOpen");
		}
		if (withAnimationAndSound) {
			_controller.SoundDoor3Open1 ();
		}

		// Each assigned checkpoint receives its stored state, true by default, for its configured
		// direction; an unassigned reference is skipped.
		if (CheckpointRef1 != null) {
			CheckpointRef1.ChangeDirectionAccess (Checkpoint1DirOpen, Checkpoint1StateOpen);
		}
		if (CheckpointRef2 != null) {
			CheckpointRef2.ChangeDirectionAccess (Checkpoint2DirOpen, Checkpoint2StateOpen);
		}
	}
}
