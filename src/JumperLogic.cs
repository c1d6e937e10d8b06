/*
 * Holds a jump direction, set to Idle by the level builder when it places a jumper.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Jumper")]
public class JumperLogic : MonoBehaviour {

	public HeroMoveDirection JumpDir;

	GameObject _gameObj;

	void Start () //Main
	{
		_gameObj = gameObject;
    }

	void Update () //Update основной функции, зацикленный
	{
	}
}
