/*
 * Fills one daily sign-in slot: a background sprite chosen by state, a reward icon chosen by the
 * last digit of the reward id, a signed tick and a formatted amount. InitComponent looks up the
 * child parts whenever isInit is false.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Platform.Net;

public class SignViewItemData : MonoBehaviour
{
    public List<Sprite> signBgList = new List<Sprite>();
    public List<Sprite> rewardIconList = new List<Sprite>();
    private Image imageSignBackground;
    private Image imageRewardIcon;
    private Transform transSignedIcon;
    private Text textRewardNum;
    bool isInit=false;

    public void InitItem( SignViewItemState _state,string rewardID,float getNum)
    {
        if (!isInit)
        {
            InitComponent();
        }

        // The enum value is used as the list index, so signBgList must hold sprites in
        // SignViewItemState order.
        imageSignBackground.sprite = signBgList[(int)_state];
        int index = 0;
        if (rewardID != "")
        {
            // Example: id "20002" gives digit 2 and index 1; an empty id keeps index 0.
            index = int.Parse(rewardID.Substring(rewardID.Length - 1, 1)) - 1;
        }
        imageRewardIcon.sprite = rewardIconList[index];
        transSignedIcon.gameObject.SetActive(_state == SignViewItemState.Signed);
        textRewardNum.text = Utils.Tools.UnitConversion(getNum);
    }

    private void InitComponent()
    {
        textRewardNum = gameObject.transform.Find("Text").GetComponent<Text>();
        imageSignBackground = gameObject.transform.Find("signBg").GetComponent<Image>();
        imageRewardIcon = gameObject.transform.Find("reward").GetComponent<Image>();
        transSignedIcon = gameObject.transform.Find("signed");
    }
}
