/*
 * Two-state door: OpenDoor and CloseDoor flip IsOpen, fire an Animator trigger, play a sound
 * through the level controller only in the animated case, and change access on up to two linked
 * StopLogic checkpoints. A call is ignored when the door is already in the requested state, so
 * triggers and sounds fire once per actual change.
 */
using UnityEngine;

public class Door2Logic : MonoBehaviour {

	public bool IsOpen { get; set; }
	public StopLogic CheckpointRef1;
	public LevelCheckpointDirection Checkpoint1DirOpen;
	/// <summary>
	/// Access value sent to the first checkpoint when opening; closing sends its negation.
	/// </summary>
	private bool Checkpoint1StateOpen = true;
	public StopLogic CheckpointRef2;
	public LevelCheckpointDirection Checkpoint2DirOpen;
	private bool Checkpoint2StateOpen = true;
	public Animator Anim;

	// Central controller link
	private LevelContoller _controller;

	/// <summary>
	/// Requires an object tagged LevelController that has a LevelContoller component, and must run
	/// before any sound-playing call.
	/// </summary>
	void Start () {
		// Attach link to LevelController
		if (_controller == null) {
			GameObject controllerObject = GameObject.FindGameObjectWithTag ("LevelController");
			_controller = controllerObject.GetComponent<LevelContoller> ();
		}
	}

	/// <summary>
	/// Returns the opposite direction, e.g. Up gives Down; any other value falls back to Left.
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
		// JustOpen is fired instead when no animation is wanted, and in that case no sound plays
		// either.
		if (withAnimationAndSound) {
			Anim.SetTrigger ("Open");
		} else {
			Anim.SetTrigger ("JustOpen");
		}
		if (withAnimationAndSound) {
			_controller.SoundDoor2Open1 ();
		}

		if (CheckpointRef1 != null) {
			CheckpointRef1.ChangeDirectionAccess (Checkpoint1DirOpen, Checkpoint1StateOpen);
		}
		if (CheckpointRef2 != null) {
			CheckpointRef2.ChangeDirectionAccess (Checkpoint2DirOpen, Checkpoint2StateOpen);
		}
	}

	public void CloseDoor(bool withAnimationAndSound) {
		if (!IsOpen) {
			return; // already closed
		}
		IsOpen = false;
		if (withAnimationAndSound) {
			Anim.SetTrigger ("Close");
		} else {
			Anim.SetTrigger ("JustClose");
		}
		if (withAnimationAndSound) {
			_controller.SoundDoor2Close1 ();
		}

		if (CheckpointRef1 != null) {
			// only reset original value
			CheckpointRef1.ChangeDirectionAccess (Checkpoint1DirOpen, !Checkpoint1StateOpen);
		}
		if (CheckpointRef2 != null) {
			// only reset original value
			CheckpointRef2.ChangeDirectionAccess (Checkpoint2DirOpen, !Checkpoint2StateOpen);
		}
	}

}
