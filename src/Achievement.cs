/*
 * Describes one achievement whose settings are serialized fields, while its progress, current
 * level and reward flag are stored in PlayerPrefs under keys built from id. When repeated is set,
 * the target and rewards come from the current level, either as an entry of achLevels (MANUAL) or
 * from MathUtils.QuadFunc (FUNCTION); otherwise the fixed maxProgress and reward fields are used.
 * Unlocked compares the stored progress with that target, and NextLevel moves to the next target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class Achievement
{
    public enum CalculatingMethod
    {
        [XmlEnum("MANUAL")]
        MANUAL,
        [XmlEnum("FUNCTION")]
        FUNCTION
    }
    
    public string id = "id";
    public string name = "name";
    public string description = "description";
    public string Description { get { return FormattedDescription(description); } }

    [XmlIgnore] public int CurrentProgress
    {
        // The key depends only on id, so achievements sharing an id share their progress.
        get { return PlayerPrefs.GetInt("AchProgress_" + id, 0); }
        private set { PlayerPrefs.SetInt("AchProgress_" + id, value); }
    }

    public int maxProgress = 1;
    public int rewardedXP = 0;
    public int rewardedGold = 0;
    public bool repeated = false;
    [XmlIgnore] public bool rewardReceived
    {
        get { return PlayerPrefs.GetInt("AchReward_" + id, 0) != 0; }
        set { PlayerPrefs.SetInt("AchReward_" + id, value ? 1 : 0); }
    }

    /// <summary>
    /// Example: repeated and MANUAL with two levels; at level 1 this is achLevels[1].progress, and
    /// at level 2 it is 0, so Unlocked is then true for any progress of zero or more.
    /// </summary>
    [XmlIgnore] public int MaxProgress { get { return repeated ? nextProgress : maxProgress; } }
    public int RewardedXP { get { return repeated ? nextXP : rewardedXP; } }
    public int RewardedGold { get { return repeated ? nextGold : rewardedGold; } }

    public bool Unlocked { get { return CurrentProgress >= MaxProgress; } }

    public CalculatingMethod calculatingMethod = CalculatingMethod.MANUAL;
    public List<AchievementLevel> achLevels = new List<AchievementLevel>(1);

    public int progressAMod = 1;
    public int progressBMod = 0;
    public int progressCMod = 0;
    public int progressZMod = 0;
    public int progressPow = 2;

    public int goldAMod = 1;
    public int goldBMod = 0;
    public int goldCMod = 0;
    public int goldZMod = 0;
    public int goldPow = 2;

    public int xpAMod = 1;
    public int xpBMod = 0;
    public int xpCMod = 0;
    public int xpZMod = 0;
    public int xpPow = 2;

    [XmlIgnore] public int currentLevel {
        get { return PlayerPrefs.GetInt("AchLevel_" + id, 0);  }
        private set { PlayerPrefs.SetInt("AchLevel_" + id, value); }
    }

    [XmlIgnore] public int nextProgress
    {
        get
        {
            // FUNCTION passes currentLevel + 1, so level 0 is evaluated as step 1.
            return calculatingMethod == CalculatingMethod.MANUAL
                ? (currentLevel < achLevels.Count ? achLevels[currentLevel].progress : 0)
                : MathUtils.QuadFunc(progressAMod, progressBMod, progressCMod, currentLevel + 1, progressZMod, progressPow);
        }
    }
    [XmlIgnore] public int nextGold
    {
        get
        {
            return calculatingMethod == CalculatingMethod.MANUAL
                ? (currentLevel < achLevels.Count ? achLevels[currentLevel].gold : 0)
                : MathUtils.QuadFunc(goldAMod, goldBMod, goldCMod, currentLevel + 1, goldZMod, goldPow);
        }
    }
    [XmlIgnore] public int nextXP
    {
        get
        {
            return calculatingMethod == CalculatingMethod.MANUAL
                ? (currentLevel < achLevels.Count ? achLevels[currentLevel].xp : 0)
                : MathUtils.QuadFunc(xpAMod, xpBMod, xpCMod, currentLevel + 1, xpZMod, xpPow);
        }
    }

    private string FormattedDescription(string text)
    {
        string result = XLocalization.Get(text);

        // The placeholder takes MaxProgress, so the text follows the current level's target.
        if (result.Contains("*progress"))
        {
            result = result.Replace("*progress", MaxProgress.ToString());
        }

        return result;
    }

    public void AddProgress(int count)
    {
        // Progress is never reset, not even by NextLevel, so it accumulates across levels.
        CurrentProgress += count;
    }

    public void NextLevel()
    {
        ++currentLevel;
    }
}

/// <summary>
/// Holds the target and rewards of one level of a MANUAL achievement.
/// </summary>
public class AchievementLevel
{
    public int progress = 0;
    public int gold = 0;
    public int xp = 0;
}
