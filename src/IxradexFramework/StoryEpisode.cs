using UnityEngine;

/// <summary>
/// One episode of a story screen; a subclass sets its texts, then calls this.
/// </summary>
public class StoryEpisode : MonoBehaviour
{
    protected StoryController _controller;
    protected int _storyNum;

    public virtual void InitStory(StoryController controller, int storyNum)
    {
        _controller = controller;
        _storyNum = storyNum;
        gameObject.SetActive(true);
    }
}
