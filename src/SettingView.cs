/*
 * Settings panel for music and effect volume. Both sliders start from the global volume values,
 * each change goes to GlobalData and the audio system at once, and the two values are written to
 * PlayerPrefs only when the back button closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingView : UIView
{
    private Button backButton;
    private Slider musicSlider;
    private Slider voiceSlider;

    /// <summary>
    /// The getter always returns SCENE_HALL. A value passed to the setter goes to the base property
    /// but is never read back here.
    /// </summary>
    public override ESceneID UISceneID { get => ESceneID.SCENE_HALL; set => base.UISceneID = value; }

    public override void OnInit()
    {
        this.viewRoot = LaunchUIView("Prefab/UI/Hall/SettingView", null);

        this.backButton = this.viewRoot.transform.Find("BackButton").GetComponent<Button>();
        this.musicSlider= this.viewRoot.transform.Find("background/musicSlider").GetComponent<Slider>();
        this.voiceSlider = this.viewRoot.transform.Find("background/voiceSlider").GetComponent<Slider>();

        this.musicSlider.value = GlobalData.BGMVolume;
        this.voiceSlider.value = GlobalData.AudioVolume;

        this.musicSlider.onValueChanged.AddListener((float value) =>
        {
            GlobalData.BGMVolume = value;
            AudioSystem.Instance.SetBgmAudioVolume(GlobalData.BGMVolume);
        });

        this.voiceSlider.onValueChanged.AddListener((float value) =>
        {
            GlobalData.AudioVolume = value;
            AudioSystem.Instance.SetEffectAudioVolume(GlobalData.AudioVolume);
        });

        // Closing through this button is the only place the volumes are persisted.
        this.ButtonAddListening(this.backButton, () =>
        {
            PlayerPrefs.SetFloat(PrefsKey.SOUNDSET, GlobalData.AudioVolume);
            PlayerPrefs.SetFloat(PrefsKey.MUSICSET, GlobalData.BGMVolume);
            UIManager.Instance.HideUI(UIViewID.SETTING_VIEW);
        });
    }

    public override void LoadUI()
    {
        this.viewRootCache = Resources.Load<GameObject>("Prefab/UI/Hall/SettingView");
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

}
