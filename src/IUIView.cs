/// <summary>
/// 界面接口
/// </summary>
public interface IUIView
{
    /// <summary>
    /// No member has a default body, so every implementer must define all eight.
    /// </summary>
    void OnInit();
    void OnShow();
    void OnHide();
    void OnDestroy();
    void LoadUI();
    void OnRemove();
    void Update();
    void FixedUpdate();
}
