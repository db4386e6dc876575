/*
 * A three-choice word quiz. Question picks three words from NameList with a random stride and
 * marks one as correct. It sets their sprites, backgrounds and clips, then loads the correct
 * word's prefab into the world. Select checks the chosen index. A correct answer plays that
 * option's correct actions, adds a bonus point, saves and asks the next question when the actions
 * end. A wrong answer replays its error actions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WordTest : MonoBehaviour
{
    [Serializable]
    public class TestOption
    {
        public UISprite Word;
        public UISprite WordBack;
        public GameObject gou;
        public ActionList CorrectActions;
        public ActionList ErrorActions;
        public PlayEffectSound EffectSound;
    }

    /// <summary>
    /// At least three options are needed. NameList, Namelength and Clips are parallel lists indexed
    /// by word.
    /// </summary>
    public List<TestOption> Options = new List<TestOption>();
    public int CorrectIndex = -1;
    public int SelectIndex = -1;
    public ActionPlayer Player;
    public List<String> NameList = new List<string>();
    public List<int> Namelength = new List<int>();
    public List<AudioClip> Clips = new List<AudioClip>(); 
    public UILabel Bonus;
    public GameObject instance;
    public PlayEffectSound EffectSound;
    public OpenCloseUI Pannel;
    public void Start()
    {
        Question();
    }

    public void Question()
    {
        Bonus.text = UserAccount.Instance.account.Bonus.ToString();
        SelectIndex = -1;
        // The integer Random.Range excludes its maximum, so the correct option is 0, 1 or 2.
        CorrectIndex = UnityEngine.Random.Range(0, 3);
        var OffsetIndex = UnityEngine.Random.Range(1, NameList.Count);
        // Half the list would bring the third option back to the first one's word.
        if (OffsetIndex * 2 == NameList.Count)
        {
            OffsetIndex = 1;
        }
        // The first index is a random index plus the stride, modulo the count. With 5 words, a
        // random 2 and a stride of 2, the options get words 4, 1 and 3.
        int index = (UnityEngine.Random.Range(0, NameList.Count)+OffsetIndex) % NameList.Count;
        for (int i = 0; i < 3; i++)
        {
        
            Options[i].Word.spriteName = NameList[index];
           
            Options[i].gou.SetActive(false);
            // The background sprite name is built from the word's length entry.
            Options[i].WordBack.spriteName = "tzg" + Namelength[index];
            Options[i].EffectSound.clip = Clips[index];
            if (i == CorrectIndex)
            {
                EffectSound.clip = Clips[index];
            }
            index = (index + OffsetIndex)%NameList.Count;
        }
        // Loads the prefab named after the correct option's word, which now holds its sprite name.
        Load(Options[CorrectIndex].Word.spriteName);
    }
    public void OnEnable()
    {
        if (instance)
        {
            instance.SetActive(true);
        }
    }
    /// <summary>
    /// Hides the loaded prefab along with the quiz, and OnEnable shows it again.
    /// </summary>
    public void OnDisable()
    {
        if (instance)
        {
                instance.SetActive(false);
        }
    }
    public void Load(string Name)
    {
        // The previous prefab is destroyed first, so only one word model exists. If no prefab is
        // found, instance still refers to the destroyed object.
        if (instance != null)
            Destroy(instance);
        var prefab = Resources.Load<GameObject>("WordTest/"+Name);
        if (prefab)
        {
            instance =Instantiate(prefab);
            var t = instance.transform.localPosition;
            // Setting the parent keeps the world position, so the prefab's local position is saved
            // and reapplied to place it relative to WPos.
            instance.transform.parent = World.Instance.WPos;
            instance.transform.localPosition = t;
        }
    }

    public void Select1()
    {
        Select(0);
    }
    public void Select2()
    {
        Select(1);
    }
    public void Select3()
    {
        Select(2);
    }
    public void Select(int index)
    {
        SelectIndex = index;
        if (Check())
        {
            // The bonus and the next question happen only when the player accepts the
            // correct-action list.
            if (Player.SetCurrent(Options[SelectIndex].CorrectActions))
            {
                UserAccount.Instance.account.Bonus++;
                UserAccount.Instance.Save();
                // Assigning instead of adding replaces any earlier end handler, so only Question
                // runs after this answer.
                Player.onEnd = Question;
                Player.Restart();
                // At every 20th point (20, 40 and so on) a message appears, and its callback
                // closes the panel.
                if (UserAccount.Instance.account.Bonus % 20 == 0)
                {
                    GlobleMessage.Instance.ShowMessage("答对20个题目了，休息一下吧",Pannel.Close);
                }
            }
        }
        else if(Player.SetCurrent(Options[SelectIndex].ErrorActions))
        {
            Player.Restart(true);
        }
    }

    bool Check()
    {
        return SelectIndex == CorrectIndex;
    }
}
