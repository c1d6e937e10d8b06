/*
 * Slides a door's GameObject 1.2 units down to close or up to open with iTween over 0.1 seconds,
 * tracking the state in _isOpened; the level builder links its two checkpoints.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Door")]
public class DoorLogic : MonoBehaviour {

	public LevelCheckpoint CheckpointRef1;
	public LevelCheckpoint CheckpointRef2;
	public LevelCheckpointDirection Checkpoint1DirOpen;
	public LevelCheckpointDirection Checkpoint2DirOpen;

	GameObject _gameObj;
	bool _isOpened;

	void Start () //Main
	{
		_gameObj = gameObject;
		// Doors start open, so the first close request lowers them.
		_isOpened = true;
	}

	void Update () //Update основной функции, зацикленный
	{
	}

	public void CheckOpenness(LevelCheckpointDirection dir, bool opened)
	{
		if (_isOpened == opened)
		{

		}
		else
		{
			// Moves only when checkpoint 1, or else checkpoint 2, faces its configured opening
			// direction; otherwise the request is ignored and the state stays.
			if (CheckpointRef1.DirOpen == Checkpoint1DirOpen)
			{
				if (_isOpened && !opened)
				{
					iTween.MoveBy(_gameObj, new Vector3(0f, -1.2f, 0f), 0.1f);
					_isOpened = false;
				}
				else if (!_isOpened && opened)
				{
					iTween.MoveBy(_gameObj, new Vector3(0f, 1.2f, 0f), 0.1f);
					_isOpened = true;
				}
			}
			else if (CheckpointRef2.DirOpen == Checkpoint2DirOpen)
			{
				if (_isOpened && !opened)
				{
					iTween.MoveBy(_gameObj, new Vector3(0f, -1.2f, 0f), 0.1f);
					_isOpened = false;
				}
				else if (!_isOpened && opened)
				{
					iTween.MoveBy(_gameObj, new Vector3(0f, 1.2f, 0f), 0.1f);
					_isOpened = true;
				}
			}
		}
	}
}
