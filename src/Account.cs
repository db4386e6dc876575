/*
 * Serializable player record: a UID, five ability scores, lock and bonus values, patch bytes,
 * lesson lines, finished stories, per-lesson progress and two volume settings. The three
 * collection properties create an empty collection whenever the backing field is null. Callers can
 * therefore read or add through them without a null check, while the public fields stay open to
 * serialization.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Serialization;

[System.Serializable]
public class Account
{
    public string UID;
    public enum AbilityType
    {
        Memory,//记忆能力
        Logical,//逻辑能力
        Comprehensive,//综合应用能力
        Creativity,//创造力
        Reactivity,//反应力
    }
    [System.Serializable]
    public class Ability
    {
        public AbilityType type;
        public int value;
        /// <summary>
        /// Adds the other ability's value to this one without comparing types, so callers must pair
        /// matching abilities.
        /// </summary>
        public void Add(Ability ability)
        {
            value += ability.value;
        }
    }
    //战力值
    public Ability Memory = new Ability();
    public Ability Logical = new Ability();
    public Ability Comprehensive = new Ability();
    public Ability Creativity = new Ability();
    public Ability Reactivity = new Ability();
    public int LockTime;
    public bool LockActive;
    public int Bonus;
    public float PatchVersion;
    public byte[] PatchDll;
    public byte[] PatchPdb;
    [SerializeField]
    public List<LessonLine.UserLessonLine> userLessonLines = new List<LessonLine.UserLessonLine>();
    [SerializeField]
    public List<string> storyOver = new List<string>();//剧情是否播放完

    [SerializeField]
    public Dictionary<string, int> lessonSchedule = new Dictionary<string, int>();//关卡进度

    /// <summary>
    /// Both volumes default to 1.
    /// </summary>
    public float Volume_BGM = 1;
    public float Volume_Effect = 1;

    public List<LessonLine.UserLessonLine> UserLessonLines
    {
        get
        {
            if (userLessonLines == null)
                userLessonLines = new List<LessonLine.UserLessonLine>();
            return userLessonLines;
        }
    }

    public List<string> StoryOver
    {
        get
        {
            if (storyOver == null)
                storyOver = new List<string>();
            return storyOver;
        }
    }

    public Dictionary<string, int> LessonSchedule
    {
        get
        {
            if (lessonSchedule == null)
                lessonSchedule = new Dictionary<string, int>();
            return lessonSchedule;
        }
    }
}
