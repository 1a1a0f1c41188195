/*
 * Keeps the part-time job list shown by the job view and relays the server's job operations to it.
 * List and refresh replies are sorted, cached in currentPartTimeMsgS2C and pushed as
 * MEDI_PARTTIMEVIEW_GETLISTMSG. Start, reset and reward replies patch that cache instead of
 * refetching it. The Send methods that act on one job store its id in operateID, and the matching
 * reply handler uses that id to find the entry to change, so those handlers need a list to have
 * been cached first. Cat-list and fit-select replies are stored or forwarded without touching the
 * job list.
 */
using Platform.Net;
using System;
using System.Collections.Generic;

public class PartTimeProxy : PureMVC.Patterns.Proxy
{
	/// <summary>
	/// Replaced by each cat-list reply; no notification is sent when it changes.
	/// </summary>
	public List<CatMessage> catMessageDataList;

	public PartTimeMsgS2C currentPartTimeMsgS2C;

	/// <summary>
	/// Id of the job from the last GetCatList, start, reset or reward request, with 0 meaning none.
	/// Only RefreshPartListDataState clears it, and only after it finds that job.
	/// </summary>
	public int operateID;

	public PartTimeProxy(string NAME) : base(NAME)
	{
		GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_GEPARTTIMELIST, new GameMgr.MsgHandlerFun(this.OnGetPartTimeListResponse));
		GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_GETPARTTIMECATLIST, new GameMgr.MsgHandlerFun(this.GetCatMessageHandle));
		GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_PARTTIMEFITSELECT, new GameMgr.MsgHandlerFun(this.GetFitMessageResponse));
		GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_PARTTIMEUSERSELECT, new GameMgr.MsgHandlerFun(this.GetUserSelectResponse));
		GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_PARTTIMESTART, new GameMgr.MsgHandlerFun(this.GetStartResponse));
		GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_PARTTIMERESET, new GameMgr.MsgHandlerFun(this.GetResetResponse));
		GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_PARTTIMEGETREWARD, new GameMgr.MsgHandlerFun(this.GetRewardResponse));
		GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_PARTTIMEREFRESHLIST, new GameMgr.MsgHandlerFun(this.RefreshListResponse));
	}

	private void RefreshListResponse(byte[] bytes)
	{
		PartTimeMsgS2C partTimeMsgS2C = NetMgr.Instance.DeSerializes<PartTimeMsgS2C>(bytes);
		// Refresh treats code 1 as success; a failed refresh leaves the cached list untouched.
		if (partTimeMsgS2C.code == 1)
		{
			this.currentPartTimeMsgS2C = this.SortData(partTimeMsgS2C);
			ApplicationFacade.Instance.SendNotification("MEDI_PARTTIMEVIEW_GETLISTMSG", this.currentPartTimeMsgS2C);
		}
		else
		{
			TipView tipView = UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView;
			tipView.TipStr = "刷新失败";
		}
	}

	/// <summary>
	/// The reward reply is forwarded first, then on success the rewarded job is dropped from the
	/// cached list; operateID is left unchanged.
	/// </summary>
	private void GetRewardResponse(byte[] bytes)
	{
		PartTimeOperateResultS2C partTimeOperateResultS2C = NetMgr.Instance.DeSerializes<PartTimeOperateResultS2C>(bytes);
		ApplicationFacade.Instance.SendNotification("MEDI_PARTTIMEVIEW_GETREWARD", partTimeOperateResultS2C);
		if (partTimeOperateResultS2C.code != 1)
		{
			return;
		}
		List<PartTimeData> list = new List<PartTimeData>();
		// Rebuilds the array without the job whose ptjobid equals operateID, keeping the order of
		// the rest, so no re-sort follows.
		for (int i = 0; i < this.currentPartTimeMsgS2C.data.Length; i++)
		{
			if (this.currentPartTimeMsgS2C.data[i].ptjobid != this.operateID)
			{
				list.Add(this.currentPartTimeMsgS2C.data[i]);
			}
		}
		this.currentPartTimeMsgS2C.data = list.ToArray();
		ApplicationFacade.Instance.SendNotification("MEDI_PARTTIMEVIEW_GETLISTMSG", this.currentPartTimeMsgS2C);
	}

	private void GetResetResponse(byte[] bytes)
	{
		PartTimeOperateResultS2C partTimeOperateResultS2C = NetMgr.Instance.DeSerializes<PartTimeOperateResultS2C>(bytes);
		TipView tipView = UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView;
		tipView.TipStr = ((partTimeOperateResultS2C.code != 1) ? "撤销失败" : "撤销成功");
		// The server's copy of the job replaces the cached one first, so the state write below
		// overrides whatever state it carried.
		if (partTimeOperateResultS2C.data != null)
		{
			this.RefreshPartListDataByID(partTimeOperateResultS2C.data);
		}
		// A failed reset still shows its tip but leaves the cache and the view as they were.
		this.RefreshPartListDataState(partTimeOperateResultS2C.code, (int)PartTimeActiveState.NotStart);
	}

	private void GetUserSelectResponse(byte[] bytes)
	{
		PartTimeOperateResultS2C partTimeOperateResultS2C = NetMgr.Instance.DeSerializes<PartTimeOperateResultS2C>(bytes);
	}

	private void GetStartResponse(byte[] bytes)
	{
		PartTimeOperateResultS2C partTimeOperateResultS2C = NetMgr.Instance.DeSerializes<PartTimeOperateResultS2C>(bytes);
		TipView tipView = UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView;
		tipView.TipStr = ((partTimeOperateResultS2C.code != 1) ? "不满足打工要求，无法进行打工" : "派遣成功");
		// On success the dispatched job moves to the Doing state and so drops into the last group
		// after re-sorting.
		this.RefreshPartListDataState(partTimeOperateResultS2C.code, (int)PartTimeActiveState.Doing);
	}

	private void OnGetPartTimeListResponse(byte[] bytes)
	{
		// Unlike the refresh reply, the code is not checked here; any reply replaces the cache.
		this.currentPartTimeMsgS2C = this.SortData(NetMgr.Instance.DeSerializes<PartTimeMsgS2C>(bytes));
		ApplicationFacade.Instance.SendNotification("MEDI_PARTTIMEVIEW_GETLISTMSG", this.currentPartTimeMsgS2C);
	}

	/// <summary>
	/// Orders jobs by state group: state 2 first, then states 0 and 3, then state 1. Within a group
	/// jobs keep ascending ptjobid.
	/// </summary>
	private PartTimeMsgS2C SortData(PartTimeMsgS2C data)
	{
		// Copies the jobs into a list so they can be sorted, then writes the sorted array back
		// into the same message object, which is also returned.
		List<PartTimeData> list = new List<PartTimeData>();
		for (int i = 0; i < data.data.Length; i++)
		{
			list.Add(data.data[i]);
		}
		list.Sort((PartTimeData a, PartTimeData b) => a.ptjobid.CompareTo(b.ptjobid));
		list.Sort(delegate(PartTimeData a, PartTimeData b)
		{
			// Ranks are Complete 12, NotStart or Failed 11, Doing 10, and 0 for any other state,
			// which puts unknown states last. For example, ids 5 Doing, 2 Complete, 3 NotStart and
			// 1 Failed sort to 2, 1, 3, 5.
			int rankA = 0;
			int rankB = 0;
			if (a.state == (int)PartTimeActiveState.NotStart || a.state == (int)PartTimeActiveState.Failed)
			{
				rankA = 11;
			}
			else if (a.state == (int)PartTimeActiveState.Doing)
			{
				rankA = 10;
			}
			else if (a.state == (int)PartTimeActiveState.Complete)
			{
				rankA = 12;
			}
			if (b.state == (int)PartTimeActiveState.NotStart || b.state == (int)PartTimeActiveState.Failed)
			{
				rankB = 11;
			}
			else if (b.state == (int)PartTimeActiveState.Doing)
			{
				rankB = 10;
			}
			else if (b.state == (int)PartTimeActiveState.Complete)
			{
				rankB = 12;
			}
			// A higher rank comes first; equal ranks keep ascending ptjobid, as List.Sort is not stable.
			return (rankA <= rankB) ? ((rankA != rankB) ? 1 : a.ptjobid.CompareTo(b.ptjobid)) : -1;
		});
		data.data = list.ToArray();
		return data;
	}

	private void GetCatMessageHandle(byte[] bytes)
	{
		PartTimeCatLisS2C partTimeCatLisS2C = NetMgr.Instance.DeSerializes<PartTimeCatLisS2C>(bytes);
		this.catMessageDataList = partTimeCatLisS2C.data;
	}

	public void GetFitMessageResponse(byte[] bytes)
	{
		PartTimeFitSelectS2C partTimeFitSelectS2C = NetMgr.Instance.DeSerializes<PartTimeFitSelectS2C>(bytes);
		// A missing or empty match list shows a tip, but the reply is still forwarded so the view
		// can react.
		if (partTimeFitSelectS2C.data == null || partTimeFitSelectS2C.data.Length == 0)
		{
			TipView tipView = UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView;
			tipView.TipStr = "没有符合打工要求的猫咪";
		}
		ApplicationFacade.Instance.SendNotification("MEDI_PARTTIMEVIEW_FITSELECT", partTimeFitSelectS2C);
	}

	public void GetCatList(int id)
	{
		// ptjobid is sent as a decimal string.
		PartTimeCatListC2S data = new PartTimeCatListC2S
		{
			userid = GlobalData.UserName,
			ptjobid = id.ToString()
		};
		// Stored even though the cat-list reply does not read it; a later start, reset or reward
		// request overwrites it.
		this.operateID = id;
		// The enum member's GetHashCode value is passed as the message number; every Send method
		// here does the same, with 0 and false as the other arguments.
		NetMgr.Instance.SendBuff<PartTimeCatListC2S>(MsgNoC2S.C2S_GETPARTTIMECATLIST.GetHashCode(), data, 0, false);
	}

	public void SendFitSelect(int id)
	{
		PartTimeCatListC2S data = new PartTimeCatListC2S
		{
			userid = GlobalData.UserName,
			ptjobid = id.ToString()
		};
		// Unlike the other single-job requests, fit-select leaves operateID unchanged.
		NetMgr.Instance.SendBuff<PartTimeCatListC2S>(MsgNoC2S.C2S_PARTTIMEFITSELECT.GetHashCode(), data, 0, false);
	}

	public void SendStartPartTime(int id)
	{
		PartTimeCatListC2S data = new PartTimeCatListC2S
		{
			userid = GlobalData.UserName,
			ptjobid = id.ToString()
		};
		this.operateID = id;
		NetMgr.Instance.SendBuff<PartTimeCatListC2S>(MsgNoC2S.C2S_PARTTIMESTART.GetHashCode(), data, 0, false);
	}

	public void SendResetPartTime(int id)
	{
		PartTimeCatListC2S data = new PartTimeCatListC2S
		{
			userid = GlobalData.UserName,
			ptjobid = id.ToString()
		};
		this.operateID = id;
		NetMgr.Instance.SendBuff<PartTimeCatListC2S>(MsgNoC2S.C2S_PARTTIMERESET.GetHashCode(), data, 0, false);
	}

	public void SendRefreshPartTime()
	{
		// A refresh names no job, so ptjobid is left unset.
		PartTimeCatListC2S data = new PartTimeCatListC2S
		{
			userid = GlobalData.UserName
		};
		NetMgr.Instance.SendBuff<PartTimeCatListC2S>(MsgNoC2S.C2S_PARTTIMEREFRESHLIST.GetHashCode(), data, 0, false);
	}

	/// <summary>
	/// operateID is not set here, and catList is sent as given.
	/// </summary>
	public void SendUserSelect(int id, int[] catList)
	{
		PartTimeUserSelectListC2S data = new PartTimeUserSelectListC2S
		{
			userid = GlobalData.UserName,
			ptjobid = id.ToString(),
			catListids = catList
		};
		NetMgr.Instance.SendBuff<PartTimeUserSelectListC2S>(MsgNoC2S.C2S_PARTTIMEUSERSELECT.GetHashCode(), data, 0, false);
	}

	public void SendGetReward(int id)
	{
		PartTimeCatListC2S data = new PartTimeCatListC2S
		{
			userid = GlobalData.UserName,
			ptjobid = id.ToString()
		};
		this.operateID = id;
		NetMgr.Instance.SendBuff<PartTimeCatListC2S>(MsgNoC2S.C2S_PARTTIMEGETREWARD.GetHashCode(), data, 0, false);
	}

	public void SendGetList()
	{
		PersonMsgC2S data = new PersonMsgC2S
		{
			userid = GlobalData.UserName
		};
		NetMgr.Instance.SendBuff<PersonMsgC2S>(MsgNoC2S.C2S_GETPARTTIMELIST.GetHashCode(), data, 0, false);
	}

	/// <summary>
	/// Requests the player's summary. This proxy registers no handler for that reply, while
	/// PersonMessageProxy registers S2C_PERSONMSG.
	/// </summary>
	public void SendGetPersonMsg()
	{
		PersonMsgC2S data = new PersonMsgC2S
		{
			userid = GlobalData.UserName
		};
		NetMgr.Instance.SendBuff<PersonMsgC2S>(MsgNoC2S.C2S_PERSONMSG.GetHashCode(), data, 0, false);
	}

	/// <summary>
	/// Replaces the first cached entry with the same ptjobid; if none matches, the server's entry
	/// is dropped and the cache is left unchanged.
	/// </summary>
	private void RefreshPartListDataByID(PartTimeData _data)
	{
		for (int i = 0; i < this.currentPartTimeMsgS2C.data.Length; i++)
		{
			if (this.currentPartTimeMsgS2C.data[i].ptjobid == _data.ptjobid)
			{
				this.currentPartTimeMsgS2C.data[i] = _data;
				break;
			}
		}
	}

	/// <summary>
	/// Does nothing unless code is 1 and an id is pending. It sets the pending job's state and
	/// clears operateID. Even without a match it still re-sorts and re-sends the list, and in that
	/// case operateID stays set.
	/// </summary>
	private void RefreshPartListDataState(int code, int state)
	{
		if (code == 1 && this.operateID != 0)
		{
			for (int i = 0; i < this.currentPartTimeMsgS2C.data.Length; i++)
			{
				if (this.currentPartTimeMsgS2C.data[i].ptjobid == this.operateID)
				{
					this.currentPartTimeMsgS2C.data[i].state = state;
					this.operateID = 0;
					break;
				}
			}
			this.currentPartTimeMsgS2C = this.SortData(this.currentPartTimeMsgS2C);
			ApplicationFacade.Instance.SendNotification("MEDI_PARTTIMEVIEW_GETLISTMSG", this.currentPartTimeMsgS2C);
		}
	}
}
