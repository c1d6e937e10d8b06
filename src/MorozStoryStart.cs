/*
 * Story episode that writes the opening story into its text field. Russian is used for Russian and
 * English for any other language, and base InitStory runs afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using IxradexFramework;

public class MorozStoryStart : StoryEpisode
{
    public Text Story1Text1;

    public override void InitStory(StoryController controller, int storyNum)
    {
        if (RenlatiaLife.Language == GameLanguages.Russian)
        {
            // The verbatim string keeps its embedded newlines, so the blank lines appear as
            // paragraph gaps in the text field.
            Story1Text1.text = (@"Канун Нового года, уже скоро полночь и начнется праздник во всем мире. Но вот незадача - Дед Мороз потерял все подарки в городе.

Помогите дедушке как можно скорее найти все подарки.

Времени не так много, поторопитесь!
Спасите Новый Год!");
        }
        else
        {
            Story1Text1.text = (@"New Year's Eve, it will soon be midnight and the holiday will begin all over the world. But bad luck - Santa lost all the gifts in the city.

Help grandpa find all the presents as soon as possible.

There is not much time, hurry up!
Save the New Year!");
        }

        base.InitStory(controller, storyNum);
    }
}
