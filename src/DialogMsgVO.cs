using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine.Events;


/// <summary>
/// Filled by the caller for a general dialog. showAgainKey is only read when showDontShowAgain is
/// true, and null callbacks fall back to closing the dialog.
/// </summary>
public class DialogMsgVO
{
    /// <summary>
    /// 弹窗类型
    /// </summary>
    public DialogType dialogType;

    /// <summary>
    /// 标题内容
    /// </summary>
    public string title;
    /// <summary>
    /// 弹窗内容
    /// </summary>
    public string content;

    /// <summary>
    /// 设置该弹窗是否显示 不再显示选项
    /// </summary>
    public bool showDontShowAgain;

    /// <summary>
    /// 如果显示 不再显示选项条目后 该弹窗对应的缓存key值
    /// </summary>
    public DontShowAgain showAgainKey;

    /// <summary>
    /// 确定按钮回调(不传默认为:关闭弹窗)
    /// </summary>
    public UnityAction confirmCallBack;

    /// <summary>
    /// 取消按钮回调(不传默认为:关闭弹窗)
    /// </summary>
    public UnityAction cancelCallBack;

    /// <summary>
    /// 确定按钮文本
    /// </summary>
    public string confirmBtnStr;

    /// <summary>
    /// 取消按钮文本
    /// </summary>
    public string cancelBtnStr;

}
