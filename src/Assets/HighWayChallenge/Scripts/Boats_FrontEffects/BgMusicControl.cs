/*
 * Plays one background track and eases its volume every frame. Start plays it at half volume and
 * mutes it when the global music setting is off, then caches the game-run controller. Update pulls
 * the volume toward fadeOutValue during the get-ready phase or after a win or loss, and toward
 * fadeInValue otherwise. The instance that woke most recently is exposed through a static
 * accessor.
 */
using UnityEngine;

public class BgMusicControl : MonoBehaviour
{
    public AudioSource bgMusic;

    public GameRunCtrl gameRunCtrl;

    public float fadeOutValue = 0.5f;
    public float fadeInValue = 1.0f;
    public float fadeSpeed = 20;

    /// <summary>
    /// Overwritten by each Awake, so with two instances the accessor returns whichever woke last.
    /// </summary>
    static BgMusicControl _instance = null;
    public static BgMusicControl GetInstance()
    {
        return _instance;
    }

    public void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        PlayBgMusic(0.5f, !Main.GetSingle().isMusicOn);

        gameRunCtrl = GameRunCtrl.GetSingle();
    }

    // Update is called once per frame
    void Update()
    {
        // Without a game-run controller, the volume always heads toward fadeInValue.
        if (gameRunCtrl != null && (gameRunCtrl.getReady.inGetReady || gameRunCtrl.isLose || gameRunCtrl.iswin))
        {
            // The Lerp factor is fadeSpeed times unscaled frame time, so fading continues under a
            // zero time scale. With 20 and a 0.016 s frame, the volume moves 0.32 of the remaining
            // gap each frame. Factors above 1 clamp to 1, which jumps straight to the target.
            bgMusic.volume = Mathf.Lerp(bgMusic.volume, fadeOutValue, fadeSpeed * Time.unscaledDeltaTime);
        }
        else
        {
            bgMusic.volume = Mathf.Lerp(bgMusic.volume, fadeInValue, fadeSpeed * Time.unscaledDeltaTime);
        }
    }

    public void PlayBgMusic(float targetVolume, bool muteFlag = false)
    {
        bgMusic.volume = targetVolume;
        bgMusic.mute = muteFlag;
        // Only starts playback when stopped, so a call during play just resets volume and mute
        // without restarting the clip.
        if (!bgMusic.isPlaying)
        {
            bgMusic.Play();
        }
    }

    public void StopBgMusic()
    {
        if (bgMusic.isPlaying)
        {
            bgMusic.Stop();
        }
    }
}
