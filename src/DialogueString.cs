/*
 * Names of the dialogue prefabs. DialogueManager finds its dialog copies by these strings, so each
 * must equal the name of a prefab in its dialogue list.
 */
using UnityEngine;

public class DialogueString {
    public const string warningBuyDlg = "DialogueWarningBuy";
    public const string buyDlg = "DialogueBuy";
    public const string quitDlg = "DialogueQuit";
    public const string gameOverDlg = "DialogueGameOver";
    public const string itemDetailDlg = "DialogueItemDetail";
    public const string settingDlg = "DialogueSetting";
    public const string treasureDlg = "DialogueTreasure";
    public const string warningTreasureDlg = "DialogueWarningTreasure";
    public const string pauseGame = "DialoguePause";
    public const string continuePlay = "DialogueContinuePlay";
    public const string luckyChestGame = "DialogueLuckyChest";
}
