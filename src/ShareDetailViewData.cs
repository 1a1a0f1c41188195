/*
 * Notification body: shareType picks the target; the callback runs after sharing.
 */
using System;

public class ShareDetailViewData
{
    public Action actionCallBack;
    public int shareType;
}
