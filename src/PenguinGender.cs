/*
 * One gender option: its button passes the stored gender value to the user info, and SetActive
 * marks the current choice with a red check colour and shows its avatar.
 */
using UnityEngine;
using UnityEngine.UI;

public class PenguinGender : MonoBehaviour
{
    public int gender;
    public Button btnChange;
    public Image checking;
    public GameObject avatar;

    private void Start()
    {
        btnChange.onClick.AddListener(() =>
        {
            Bag.Instance.userInfo.UpdateGend(gender);
            SoundManager.Instance.SoundGenderSelect();
        });
    }

    public void SetActive(bool active)
    {
        checking.color = active ? Color.red : Color.white;
        avatar.SetActive(active);
    }
}
