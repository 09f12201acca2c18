/*
 * Connects three UI sliders to AudioMixer parameters. Start copies saved volumes from GameManager
 * into the sliders when save data exists. Each Set method passes its value to the mixer and, only
 * while UIManager is in the Option state, stores it back in GameManager.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class AudioOutput : MonoBehaviour
{
    GameManager GM;
    UIManager UI_M;

    public AudioMixer audioMixer;
    public Slider Slider_Sound, Slider_BGM, Slider_SE;
    public GameObject Slider_Sounda, Slider_BGMa, Slider_SEa;

    private void Awake()
    {
        // Cached here, so both managers' instances need to exist before this Awake runs; Start
        // uses GM without a null check.
        GM = GameManager.instance;
        UI_M = UIManager.UI_instance;
    }
    void Start()
    {
        if (GM.SaveDataArimasu)
        {
            Slider_Sound.value = GM.Game_Sound_volume;
            Slider_BGM.value = GM.Game_BGM_volume;
            Slider_SE.value = GM.Game_SE_volume;
        }
    }


    public void SetMasterVolume(float volume)
    {
        audioMixer.SetFloat("MasterVolume", volume);
        if (UI_M && UIManager.UI_instance.Game_Status == UIManager.G_Status.Option && GM)
        {
            GM.Game_Sound_volume = volume;

        }
    }
    public void SetMusicVolume(float volume)
    {
        audioMixer.SetFloat("MusicVolume", volume);
        if (UI_M && UIManager.UI_instance.Game_Status == UIManager.G_Status.Option && GM)
        {
            GM.Game_BGM_volume = volume;
        }
    }

    public void SetSoundEffectVolume(float volume)
    {
        //Option階段呼叫
        audioMixer.SetFloat("SoundEffectVolume", volume);
        if (UI_M && UIManager.UI_instance.Game_Status == UIManager.G_Status.Option)
        {
            // While in Option, every change plays a check sound on source 0 so the new effects
            // level can be heard.
            AudioManager.Singleton.PlayAudio("se_Button_6", 0);//sound_check
            if (GM)
            {
                GM.Game_SE_volume = volume;
            }
        }
    }
}
