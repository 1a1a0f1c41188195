/*
 * Fills one row of the friend list. Awake caches the row's child widgets by path. SetItemView
 * writes the name, level, earnings and avatar, then turns the logout timestamp into a label. A
 * stamp of "0" means online and hides the mask. Any other value shows the mask and sorts the
 * seconds since logout into minutes, hours, days, 30-day months or a year and more.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 好友item 
/// </summary>
public class FriendItem : MonoBehaviour
{
    private RawImage headImage;
    private Text nameText;
    private Text levelText;
    private Text getResText;
    private Text lastTimeText;
    private GameObject maskObj;

    private void Awake()
    {
       // These lookups must have run before SetItemView is called, since the cached fields are
       // only filled here.
       headImage =  transform.Find("HeadIcon/Image").GetComponent<RawImage>();
       nameText =  transform.Find("NameText").GetComponent<Text>();
       levelText =  transform.Find("LevelText").GetComponent<Text>();
       getResText =  transform.Find("GetResText").GetComponent<Text>();
       lastTimeText =  transform.Find("LastTimeText").GetComponent<Text>();
       maskObj = transform.Find("mask").gameObject;
    }

    public void SetItemView(Platform.Net.FriendMsg msg)
    {
        nameText.text = msg.nickname;
        levelText.text = string.Format("等级{0}",msg.level);
        getResText.text = $"提供收益：<Color=#ff5f27>{msg.settlement}</Color>元";
        //获取头像
        UIManager.Instance.SetRawImageHeadIcon(headImage, msg.userid, msg.icon);
        lastTimeText.text = GetFriendLastLoginGame(msg.lastlogouttime);
    }

    /// <summary>
    /// 好友最后上线时间
    /// </summary>
    /// <param name="stampTime"></param>
    private string GetFriendLastLoginGame(string stampTime)
    {
        if (stampTime != "0")
        {
            maskObj.SetActive(true);
            var now = TimeHandle.Instance.GetTimeStamp();
            
            Debug.LogError(now);
            double deltaTime = now - double.Parse(stampTime);
            Debug.LogError(deltaTime);
            /// 1小时之内
            if (deltaTime < 60*60)
            {
                // The multipliers are about 1/60, 1/3600, 1/86400 and 1/2592000. For example, 1800
                // s gives 1800*0.0167=30.06, shown as "30分钟前", while under roughly 60 s the result
                // falls below 1 and reads as just online. A stamp later than now gives a negative
                // delta that also lands here as just online.
                double time = deltaTime * 0.0167f;
                if (time < 1)
                {
                    return "<Color=#e9e9e9>刚刚在线</Color>";
                }

                return "<Color=#e9e9e9>" + time.ToString("0")  + "分钟前" + "</Color>";
            }
            //一小时之后
            else if (deltaTime < 24*60*60)
            {
                double time = deltaTime * 0.000278f;
                return "<Color=#e9e9e9>" + time.ToString("0") + "小时前" + "</Color>";
            }
            else if (deltaTime < 30 * 24 * 60 * 60)
            {
                // Example: 259200 s is 3 days and gives about 3.0, shown as "3天前". From 360 days
                // on, the label is the fixed over-a-year text.
                double time =  deltaTime * 1.1574E-05f;
                return "<Color=#e9e9e9>" + time.ToString("0") + "天前" + "</Color>";
            }
            else if (deltaTime < 12 * 30 * 24 * 60 * 60f)
            {
                double time = deltaTime * 3.858E-07f;
                return "<Color=#e9e9e9>" + time.ToString("0") + "月前" + "</Color>";
            }
            else
            {
                return "<Color=#e9e9e9>一年前</Color>";
            }
            
        }
        else
        {
            maskObj.SetActive(false);
            return "<Color=#00e250>在线</Color>";
        }
    }
}
