using UnityEngine;

/// <summary>
/// The cover over a screen while it sets up or leaves: shown at once, or faded in and out over
/// FadeTime seconds.
/// </summary>
public class LoadingImgUI : MonoBehaviour
{
    public CanvasGroup Group;
    public float FadeTime = 0.3f;

    private float _fade = 1f;
    private bool _hiding;

    public void JustShow()
    {
        _hiding = false;
        _fade = 1f;
        Group.alpha = 1f;
        gameObject.SetActive(true);
    }

    public void AnimShow()
    {
        _hiding = false;
        gameObject.SetActive(true);
    }

    public void AnimHide()
    {
        _hiding = true;
    }

    private void Update()
    {
        _fade += (_hiding ? -Time.deltaTime : Time.deltaTime) / FadeTime;
        _fade = Mathf.Clamp01(_fade);
        Group.alpha = _fade;
        if (_hiding && _fade <= 0f)
        {
            _hiding = false;
            gameObject.SetActive(false);
        }
    }
}
