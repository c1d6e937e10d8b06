/*
 * Moves its object to a 2D point on local X–Z at height -2.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MarkerPointer : MonoBehaviour
{
    public void SetPosition(Vector2 pos)
    {
        transform.localPosition = new Vector3(pos.x, -2, pos.y);
    }
}
