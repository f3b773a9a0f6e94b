/*
 * Fills one achievement card with the localized name, the description, a locked or unlocked
 * background color, a fill bar and a percentage. The reward button appears only when the
 * achievement is unlocked, its reward is unclaimed and its gold is above zero. A click pays the
 * gold through AchievementsManager and hides the button. It may move the achievement to its next
 * level, then asks the parent ProfileWindow to set itself up again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AchievementPanel : MonoBehaviour, IPointerClickHandler
{
    public Text nameField;
    public Text descriptionField;

    public Image progressImage;

    public Text progressText;

    public Color lockedColor;
    public Color unlockedColor;

    public Achievement achievement;

    public Button rewardButton;

    public void Setup(Achievement ach)
    {
        if (nameField != null) {
            nameField.text = XLocalization.Get(ach.name); }

        if (descriptionField != null)  {
            descriptionField.text = ach.Description; }

        GetComponent<Image>().color = ach.Unlocked ? unlockedColor : lockedColor;

        achievement = ach;

        if (rewardButton != null)
        {
            if (!ach.rewardReceived && ach.Unlocked && ach.RewardedGold > 0)
            {
                rewardButton.gameObject.SetActive(true);
                rewardButton.GetComponentInChildren<Text>().text = "+" + ach.RewardedGold;
                // The listeners of earlier Setup calls are cleared, so one click pays once.
                rewardButton.onClick.RemoveAllListeners();
                rewardButton.onClick.AddListener( () =>
                {
                    ach.rewardReceived = true;
                    AchievementsManager.AddGold(ach.RewardedGold);
                    rewardButton.gameObject.SetActive(false);
                    // currentLevel is read before NextLevel. A levelled achievement clears the
                    // flag so that the next level can pay again. MANUAL advances while the level
                    // is below the list count, with or without repeated.
                    if ((ach.repeated && ach.calculatingMethod == Achievement.CalculatingMethod.FUNCTION)
                        || (ach.calculatingMethod == Achievement.CalculatingMethod.MANUAL && ach.currentLevel < ach.achLevels.Count)) {
                        ach.rewardReceived = false;
                        ach.NextLevel(); }
                    GetComponentInParent<ProfileWindow>().Setup();
                });
            }
            else
            {
                rewardButton.gameObject.SetActive(false);
            }
        }

        if (progressImage != null)
        {
            progressImage.fillAmount = (float)ach.CurrentProgress/ach.MaxProgress;
        }

        if (progressText)
        {
            float percent = (float)ach.CurrentProgress / ach.MaxProgress * 100;
            // Progress above the target is capped: 7 of 3 gives 233, shown as 100 %.
            progressText.text = string.Format("{0} %", (int)Mathf.Clamp(percent, 0, 100));
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
    }
}
