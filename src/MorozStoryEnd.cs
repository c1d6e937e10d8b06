/*
 * Story episode that fills its single text field with the closing message. Russian is used for
 * Russian and English for any other language, and the base StoryEpisode initialisation then runs.
 */
using UnityEngine;
using UnityEngine.UI;
using IxradexFramework;

public class MorozStoryEnd : StoryEpisode
{
    public Text Story1Text1;

    public override void InitStory(StoryController controller, int storyNum)
    {
        if (RenlatiaLife.Language == GameLanguages.Russian)
        {
            Story1Text1.text = (@"Урааа! Все подарки собраны. Ты очень здорово помог Дедушке Морозу. Все дети счастливы. Да и взрослые тоже ;)");
        }
        else
        {
            Story1Text1.text = (@"Hooray! All gifts collected. You helped Santa very well. All children are happy. And adults are happy too ;)");
        }

        base.InitStory(controller, storyNum);
    }
}
