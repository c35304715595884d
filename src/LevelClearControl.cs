/*
 * Plays the level-end sounds and shows the level name. Start adds one AudioSource holding the star
 * clip. Each play method plays only while GameControl.isMusicOn is true. The win and lose methods
 * add a new AudioSource on every call.
 */
using UnityEngine;

/// <summary>
/// 通关提示和音效
/// </summary>
public class LevelClearControl : MonoBehaviour
{
    public AudioClip starSound; //星星音效
    public AudioClip winSound;  //通关音效
    public AudioClip loseSound; //失败音效
    public AudioClip win3StarSound; //3星通关音效

    private AudioSource audioSource;

    public int state; //通关星数

    public UILabel levelNameLabel;

    // Use this for initialization
    void Start()
    {
        //设置星星音效
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.clip = starSound;

        //设置关卡名
        if (levelNameLabel != null)
        {
            // Uses the part after the first underscore: "level_12" gives "第12关". A scene name with
            // no underscore throws IndexOutOfRangeException here.
            levelNameLabel.text = "第" + Application.loadedLevelName.Split('_')[1] + "关";
        }
    }


    /**
     *星星音效
     */
    void playStarSound()
    {
        if (GameControl.isMusicOn)
        {
            audioSource.Play();
        }

    }

    /**
    *胜利星音效
    */
    public void playWinSound()
    {
        // Each call adds another AudioSource to the object, and none of them is removed.
        AudioSource auSour = gameObject.AddComponent<AudioSource>();

        auSour.clip = winSound;
        if (GameControl.isMusicOn)
        {
            auSour.Play();
        }


    }

    public void playThreeStarWinSound()
    {
        AudioSource auSour = gameObject.AddComponent<AudioSource>();

        auSour.clip = win3StarSound;
        if (GameControl.isMusicOn)
        {
            auSour.Play();
        }


    }



    /**
     *失败音效
     */
    public void playLoseSound()
    {
        AudioSource auSour = gameObject.AddComponent<AudioSource>();

        auSour.clip = loseSound;
        if (GameControl.isMusicOn)
        {
            auSour.Play();
        }
    }




    // Update is called once per frame
    void Update()
    {

    }
}
