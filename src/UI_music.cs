using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Chooses the background track from the active scene or stage world, and fades AudioSources in and
/// out. Each colour array needs at least two clips: index 0 before the boss stage, index 1 once
/// that world's now value is 7.
/// </summary>
public class UI_music : MonoBehaviour
{
    private GameManager GM;
    private UIManager UI_M;
    public AudioSource root_audio;

    public AudioClip BGM_title;

    //exarea
    public AudioClip[] BGM_Stronghold_Clips;
    public AudioClip[] BGM_Red_Clips;
    public AudioClip[] BGM_Orange_Clips;
    public AudioClip[] BGM_Yellow_Clips;
    public AudioClip[] BGM_Green_Clips;
    public AudioClip[] BGM_Blue_Clips;
    public AudioClip[] BGM_Indigo_Clips;
    public AudioClip[] BGM_Violet_Clips;

    public AudioClip[] BGM_Ending_Clips;

    public void Start()
    {
        GM = GameManager.instance;
        UI_M = UIManager.UI_instance;

        // This replaces any AudioSource assigned in the Inspector, so this object must carry its
        // own AudioSource.
        root_audio = GetComponent<AudioSource>();

        // Runs once when this object starts; later track changes happen only when Music_Update is
        // called again.
        Music_Update();
    }

    /// <summary>
    /// Fades run as coroutines on this component, so they stop if this object is disabled or
    /// destroyed. Nothing cancels an earlier fade, so two fades on one source both write its volume
    /// every frame.
    /// </summary>
    public void GSuse_AudioToClos(AudioSource audio_minus)
    {        
        StartCoroutine(AudioToClos(audio_minus));
    }

    public void GSuse_AudioToShow(AudioSource audio_plus)
    {
        StartCoroutine(AudioToShow(audio_plus));
    }

    IEnumerator AudioToShow(AudioSource audio_plus)
    {
        // Rises one step per frame over 128 frames and ends at 127/255 (about 0.5), not at full
        // volume.
        for (int i = 0; i < 128; i++)
        {
            audio_plus.volume = i / 255f;

            // Playback starts on the first frame at volume 0 so the clip begins silent. Play
            // restarts the clip from the start if it was already playing.
            if (i == 0)
            {
                audio_plus.GetComponent<AudioSource>().Play();
            }

            yield return null;
        }
    }

    IEnumerator AudioToClos(AudioSource audio_minus)
    {
        // Starts from the current volume, so it also works on a source louder or quieter than the
        // fade-in target. Example: 0.498 rounds to 127, then 122, 117 … 7, 2, about 26 frames.
        // If the volume is already near 0 the loop never runs and Stop is not called.
        for (int i = Mathf.RoundToInt(audio_minus.volume * 255f); i > 0; i -= 5)
        {
            audio_minus.volume = i / 255f;

            // At 5 or less the source stops and i is zeroed, so the decrement after this frame
            // ends the loop.
            if (i <= 5)
            {
                i = 0;
                audio_minus.GetComponent<AudioSource>().Stop();
            }

            yield return null;
        }
    }

    IEnumerator title_Movie()
    {
        //오프닝 영상이 끝날때 까지 BGM 재생 진행 X
        yield return new WaitWhile(() => UIManager.UI_instance.Copyright.gameObject.activeSelf == true);

        root_audio.clip = BGM_title;
        // Not looped, so isPlaying turns false at the end of the clip and the wait below can
        // finish.
        root_audio.loop = false;

        StartCoroutine(AudioToShow(root_audio));

        //음악 재생이 끝날때 까지 기다리고
        yield return new WaitForSecondsRealtime(0.5f);
        // Holds until the clip ends. The realtime delay above ignores Time.timeScale.
        yield return new WaitWhile(() => root_audio.isPlaying == true);

        //노래가 끝나면 타이틀이 켜져있는가?
        if (UIManager.UI_instance.Game_Status == UIManager.G_Status.GameTitle)
        {
            UIManager.UI_instance.Copyright.gameObject.SetActive(true);

            Music_Update();
        }
    }

    /// <summary>
    /// Holds the boss-stage clip back until Camera_Tab_AB turns false, then fades it in.
    /// </summary>
    IEnumerator Stage_MovieEnd_PlayBGM(AudioClip BGM_clip)
    {
        //무비 AB가 끝나거나 최초 진입시 항상 재생이 가능하도록 체크
        //체크하는 시점이 무비 AB가 끝나기 직전인점은 감안할것
        yield return new WaitWhile(() => UI_M.Camera_Tab_AB == true);

        root_audio.clip = BGM_clip;
        root_audio.loop = true;
        StartCoroutine(AudioToShow(root_audio));
    }

    /// <summary>
    /// Scene names are tested first, so the ready space and stronghold scenes get their track
    /// whatever WhatWorld holds. If no scene or world matches, the current clip stays as it is.
    /// </summary>
    public void Music_Update()
    {
        //타이틀
        if (SceneManager.GetActiveScene().name == "01_game_title")
        {
            StartCoroutine(title_Movie());
        }       
        //튜토리얼 스테이지
        //튜토리얼의 경우 게임 도구 습득시 BGM을 재생시킵니다.
        else if (SceneManager.GetActiveScene().name == "03_ready_space")
        {
            //카드팩을 구매합시다!!
            if (GameManager.instance.Skip_D_CardAdd == false)
            {
                // Until Skip_D_CardAdd is set this scene stays silent: a clip is loaded but the
                // source is stopped.
                root_audio.clip = BGM_Red_Clips[0];
                root_audio.Stop();
            }
            else
            {
                root_audio.clip = BGM_Stronghold_Clips[1];
                root_audio.loop = true;
                StartCoroutine(AudioToShow(root_audio));
            }
        }
        //상아탑 진입로는 따로적지 않아도 되겠죠??
        else if (SceneManager.GetActiveScene().name == "04_Stronghold_01")
        {
            root_audio.clip = BGM_Stronghold_Clips[0];
            root_audio.loop = true;
            StartCoroutine(AudioToShow(root_audio));
        }
        //전탑
        //각 상아탑마다 BGM_clip 파일 갯수를 7개로 해두었기 때문에 조금 불규칙한 코딩 스타일로 이렇게해두었습니다
        else if (UI_M.WhatWorld == UIManager.StageWorld.Red)
        {
            //now가 7이 아닌경우
            if (GameManager.instance.Red_now != 7)
            {
                //노래 a를 틀면 됩니다
                root_audio.clip = BGM_Red_Clips[0];
                // The same pattern repeats for every world below: clip 0 before now reaches 7,
                // clip 1 at 7, deferred while Camera_Tab_AB is true. At 7, a world array with
                // fewer than two clips throws IndexOutOfRangeException.
                root_audio.loop = true;

                //음성을 서서서서히 재생시킴
                StartCoroutine(AudioToShow(root_audio));
            }
            //now가 7이 되었을 경우
            else
            {
                //만약 카메라가 돌아가고 있다면
                if (UI_M.Camera_Tab_AB == false)
                {
                    //B의 음성을 서서히 재생
                    root_audio.clip = BGM_Red_Clips[1];
                    root_audio.loop = true;

                    //음성을 서서서서히 재생시킴
                    StartCoroutine(AudioToShow(root_audio));
                }
                //카메라가 형님있는 한곳을 바라보고 있음
                else
                {
                    //대충 함수에 넣어서 카메라 쇽 끝나면 다음 bgm 틀면 됨
                    StartCoroutine(Stage_MovieEnd_PlayBGM(BGM_Red_Clips[1]));
                }
            }
        }
        else if (UI_M.WhatWorld == UIManager.StageWorld.Orange)
        {
            //now가 7이 아닌경우
            if (GameManager.instance.Orange_now != 7)
            {
                //노래 a를 틀면 됩니다
                root_audio.clip = BGM_Orange_Clips[0];
                root_audio.loop = true;

                //음성을 서서서서히 재생시킴
                StartCoroutine(AudioToShow(root_audio));
            }
            //now가 7이 되었을 경우
            else
            {
                //만약 카메라가 돌아가고 있다면
                if (UI_M.Camera_Tab_AB == false)
                {
                    //B의 음성을 서서히 재생
                    root_audio.clip = BGM_Orange_Clips[1];
                    root_audio.loop = true;

                    //음성을 서서서서히 재생시킴
                    StartCoroutine(AudioToShow(root_audio));
                }
                //카메라가 형님있는 한곳을 바라보고 있음
                else
                {
                    //대충 함수에 넣어서 카메라 쇽 끝나면 다음 bgm 틀면 됨
                    StartCoroutine(Stage_MovieEnd_PlayBGM(BGM_Orange_Clips[1]));
                }
            }
        }
        else if (UI_M.WhatWorld == UIManager.StageWorld.Yellow)
        {
            //now가 7이 아닌경우
            if (GameManager.instance.Yellow_now != 7)
            {
                //노래 a를 틀면 됩니다
                root_audio.clip = BGM_Yellow_Clips[0];
                root_audio.loop = true;

                //음성을 서서서서히 재생시킴
                StartCoroutine(AudioToShow(root_audio));
            }
            //now가 7이 되었을 경우
            else
            {
                //만약 카메라가 돌아가고 있다면
                if (UI_M.Camera_Tab_AB == false)
                {
                    //B의 음성을 서서히 재생
                    root_audio.clip = BGM_Yellow_Clips[1];
                    root_audio.loop = true;

                    //음성을 서서서서히 재생시킴
                    StartCoroutine(AudioToShow(root_audio));
                }
                //카메라가 형님있는 한곳을 바라보고 있음
                else
                {
                    //대충 함수에 넣어서 카메라 쇽 끝나면 다음 bgm 틀면 됨
                    StartCoroutine(Stage_MovieEnd_PlayBGM(BGM_Yellow_Clips[1]));
                }
            }
        }
        else if (UI_M.WhatWorld == UIManager.StageWorld.Green)
        {
            //now가 7이 아닌경우
            if (GameManager.instance.Green_now != 7)
            {
                //노래 a를 틀면 됩니다
                root_audio.clip = BGM_Green_Clips[0];
                root_audio.loop = true;

                //음성을 서서서서히 재생시킴
                StartCoroutine(AudioToShow(root_audio));
            }
            //now가 7이 되었을 경우
            else
            {
                //만약 카메라가 돌아가고 있다면
                if (UI_M.Camera_Tab_AB == false)
                {
                    //B의 음성을 서서히 재생
                    root_audio.clip = BGM_Green_Clips[1];
                    root_audio.loop = true;

                    //음성을 서서서서히 재생시킴
                    StartCoroutine(AudioToShow(root_audio));
                }
                //카메라가 형님있는 한곳을 바라보고 있음
                else
                {
                    //대충 함수에 넣어서 카메라 쇽 끝나면 다음 bgm 틀면 됨
                    StartCoroutine(Stage_MovieEnd_PlayBGM(BGM_Green_Clips[1]));
                }
            }
        }
        else if (UI_M.WhatWorld == UIManager.StageWorld.Blue)
        {
            //now가 7이 아닌경우
            if (GameManager.instance.Blue_now != 7)
            {
                //노래 a를 틀면 됩니다
                root_audio.clip = BGM_Blue_Clips[0];
                root_audio.loop = true;

                //음성을 서서서서히 재생시킴
                StartCoroutine(AudioToShow(root_audio));
            }
            //now가 7이 되었을 경우
            else
            {
                //만약 카메라가 돌아가고 있다면
                if (UI_M.Camera_Tab_AB == false)
                {
                    //B의 음성을 서서히 재생
                    root_audio.clip = BGM_Blue_Clips[1];
                    root_audio.loop = true;

                    //음성을 서서서서히 재생시킴
                    StartCoroutine(AudioToShow(root_audio));
                }
                //카메라가 형님있는 한곳을 바라보고 있음
                else
                {
                    //대충 함수에 넣어서 카메라 쇽 끝나면 다음 bgm 틀면 됨
                    StartCoroutine(Stage_MovieEnd_PlayBGM(BGM_Blue_Clips[1]));
                }
            }
        }
        else if (UI_M.WhatWorld == UIManager.StageWorld.Indigo)
        {
            //now가 7이 아닌경우
            if (GameManager.instance.Indigo_now != 7)
            {
                //노래 a를 틀면 됩니다
                root_audio.clip = BGM_Indigo_Clips[0];
                root_audio.loop = true;

                //음성을 서서서서히 재생시킴
                StartCoroutine(AudioToShow(root_audio));
            }
            //now가 7이 되었을 경우
            else
            {
                //만약 카메라가 돌아가고 있다면
                if (UI_M.Camera_Tab_AB == false)
                {
                    //B의 음성을 서서히 재생
                    root_audio.clip = BGM_Indigo_Clips[1];
                    root_audio.loop = true;

                    //음성을 서서서서히 재생시킴
                    StartCoroutine(AudioToShow(root_audio));
                }
                //카메라가 형님있는 한곳을 바라보고 있음
                else
                {
                    //대충 함수에 넣어서 카메라 쇽 끝나면 다음 bgm 틀면 됨
                    StartCoroutine(Stage_MovieEnd_PlayBGM(BGM_Indigo_Clips[1]));
                }
            }
        }
        else if (UI_M.WhatWorld == UIManager.StageWorld.Violet)
        {
            //now가 7이 아닌경우
            if (GameManager.instance.Violet_now != 7)
            {
                //노래 a를 틀면 됩니다
                root_audio.clip = BGM_Violet_Clips[0];
                root_audio.loop = true;

                //음성을 서서서서히 재생시킴
                StartCoroutine(AudioToShow(root_audio));
            }
            //now가 7이 되었을 경우
            else
            {
                //만약 카메라가 돌아가고 있다면
                if (UI_M.Camera_Tab_AB == false)
                {
                    //B의 음성을 서서히 재생
                    root_audio.clip = BGM_Violet_Clips[1];
                    root_audio.loop = true;

                    //음성을 서서서서히 재생시킴
                    StartCoroutine(AudioToShow(root_audio));
                }
                //카메라가 형님있는 한곳을 바라보고 있음
                else
                {
                    //대충 함수에 넣어서 카메라 쇽 끝나면 다음 bgm 틀면 됨
                    StartCoroutine(Stage_MovieEnd_PlayBGM(BGM_Violet_Clips[1]));
                }
            }                        
        }
    }
}
