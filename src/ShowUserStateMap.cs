/*
 * When enabled, hides all level nodes and turns each of the five ability scores into a level from
 * 1 to 5, based on its share of the total. It queues the matching node of each ability for the
 * tween and starts the action list. When the player ends, EndShow draws the polygon with those
 * levels as vertex distances. It then picks the message and audio of the highest level. Levels
 * stores the results in this order: logical, creativity, comprehensive, memory, reactivity.
 */
using System.Collections.Generic;
using Calravio.Zone;
using UnityEngine;

public class ShowUserStateMap : MonoBehaviour
{
    /// <summary>
    /// Each list is indexed by level minus one, so it needs at least five nodes.
    /// </summary>
    public List<UITweener> logicalNodes = new List<UITweener>();
    public List<UITweener> creativtyNodes = new List<UITweener>();
    public List<UITweener> comprehensiveNodes = new List<UITweener>();
    public List<UITweener> memoryNodes = new List<UITweener>();
    public List<UITweener> reactivtyNodes = new List<UITweener>();
    public ActionPlayer Player;
    public ActionList list = new ActionList();
    private List<int> Levels = new List<int>();
    public DrawZone dz;
    public PlayNGUITween tween;
    public UILabel Label;
    public PlayEffectSound sound;
    public AudioClip Logical;
    public AudioClip Creativity;
    public AudioClip Comprehensive;
    public AudioClip Memory;
    public AudioClip Reactivity;

    public void Start()
    {
    }
    public void OnEnable()
    {
        foreach (var uiTweener in logicalNodes)
        {
            uiTweener.gameObject.SetActive(false);
        }

        foreach (var uiTweener in creativtyNodes)
        {
            uiTweener.gameObject.SetActive(false);
        }

        foreach (var uiTweener in comprehensiveNodes)
        {
            uiTweener.gameObject.SetActive(false);
        }

        foreach (var uiTweener in memoryNodes)
        {
            uiTweener.gameObject.SetActive(false);
        }

        foreach (var uiTweener in reactivtyNodes)
        {
            uiTweener.gameObject.SetActive(false);
        }

        var allValue = UserAccount.Instance.account.Logical.value + UserAccount.Instance.account.Comprehensive.value +
                       UserAccount.Instance.account.Creativity.value + UserAccount.Instance.account.Reactivity.value + UserAccount.Instance.account.Memory.value;

        // Clearing the tween list and Levels first keeps repeated enables from piling up entries.
        tween.Tweeners.Clear();

        Levels.Clear();
        var raito = (float) UserAccount.Instance.account.Logical.value/allValue;
        // Each 4% share adds one level, clamped to the range 1 to 5. A share of 0.10 gives 2,
        // anything below 0.08 gives 1, and 0.20 or more gives 5.
        var level = Mathf.Clamp((int) (raito/0.04f), 1, 5);
        Levels.Add(level);
        tween.Tweeners.Add(logicalNodes[level - 1]);

        raito = (float)UserAccount.Instance.account.Creativity.value / allValue;
        level = Mathf.Clamp((int)(raito / 0.04f),1,5);
        Levels.Add(level);
        tween.Tweeners.Add(creativtyNodes[level - 1]);

        raito = (float)UserAccount.Instance.account.Comprehensive.value / allValue;
        level = Mathf.Clamp((int)(raito / 0.04f),1,5);
        Levels.Add(level);
        tween.Tweeners.Add(comprehensiveNodes[level - 1]);
        raito = (float)UserAccount.Instance.account.Memory.value / allValue;
        level = Mathf.Clamp((int)(raito / 0.04f),1,5);
        Levels.Add(level);
        tween.Tweeners.Add(memoryNodes[level - 1]);
        raito = (float)UserAccount.Instance.account.Reactivity.value / allValue;
        level = Mathf.Clamp((int)(raito / 0.04f), 1,5);
        Levels.Add(level);
        tween.Tweeners.Add(reactivtyNodes[level - 1]);

        // Removing the handler before adding it keeps EndShow registered once across repeated
        // enables.
        Player.onEnd -= EndShow;
        Player.onEnd += EndShow;
        Player.SetCurrent(list);
        Player.Restart();

        DebugConsole.Log(new object[]{"[Levels]",Levels.Count});
    }
    private void EndShow()
    {
        dz.gameObject.SetActive(true);
        int max = 0;
        for (int i = 0; i < Levels.Count; i++)
        {
            // Polygon vertex i takes the level of ability i, in the same order as Levels.
            dz.regularPolygonData.ploys[i].distance = Levels[i];
            // The strict comparison keeps the earliest ability on a tie. Because levels are at
            // least 1, index 0 always sets the first message and clip.
            if (max < Levels[i])
            {
                max = Levels[i];
                switch (i)
                {
                    case 0:
                        Label.text = "善思考爱动脑，小神童说的就是他咯！";
                        sound.clip = Logical;
                        break;
                    case 1:
                        Label.text = "小主人有创造天赋呦，培养他当个小艺术家吧。";
                        sound.clip = Creativity;
                        break;
                    case 2:
                        Label.text = "一个善解人意的小家伙，眨眨眼他就明白你在想什么。";
                        sound.clip = Comprehensive;
                        break;
                    case 3:
                        Label.text = "小主人博闻强记，当个小学霸毫无压力呀";
                        sound.clip = Memory;
                        break;
                    case 4:
                        Label.text = "反应敏捷，手眼协调能力强。猴子也要拜他为王！";
                        sound.clip = Reactivity;
                        break;
                }
            }
        }

        sound.PlayWithoutEnd();
        dz.Show();
    }
    public void OnDisable()
    {
        // Hides the polygon, so the next enable keeps it hidden until EndShow runs.
        dz.gameObject.SetActive(false);
    }
}
