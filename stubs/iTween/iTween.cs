// Stand-in for the iTween animation library: MoveBy moves an object by an amount over a time,
// a frame at a time. Not iTween's code.
using UnityEngine;

public static class iTween
{
    public static void MoveBy(GameObject target, Vector3 amount, float time)
    {
        iTweenMove move = target.AddComponent<iTweenMove>();
        move.Amount = amount;
        move.Duration = time;
    }
}

public class iTweenMove : MonoBehaviour
{
    public Vector3 Amount;
    public float Duration;
    private float _elapsed;

    private void Update()
    {
        float step = Mathf.Min(Time.deltaTime, Duration - _elapsed);
        _elapsed += step;
        transform.localPosition = transform.localPosition + Amount * (Duration > 0f ? step / Duration : 1f);
        if (_elapsed >= Duration)
        {
            Destroy(this);
        }
    }
}
