/*
 * Plays audio from Resources on one lasting object made on first use. Awake gives it two
 * AudioSources, one for looping music and one for one-shot effects, so an effect plays over the
 * music without cutting it. Each call loads its clip by path.
 */
using UnityEngine;

/// <summary>
/// Plays the Resources clips: sound effects once, main music looping.
/// </summary>
public class audioManager : MonoBehaviour
{
    private static audioManager Instance;
    AudioSource musicSource;
    AudioSource effectSource;

    public static audioManager GetInstance()
    {
        if (Instance == null)
        {
            GameObject g = new GameObject("audioManager");
            Instance = g.AddComponent(typeof(audioManager)) as audioManager;
        }
        return Instance;
    }

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        musicSource = gameObject.AddComponent<AudioSource>();
        effectSource = gameObject.AddComponent<AudioSource>();
    }

    public void PlaySoundEffect(string path)
    {
        AudioClip clip = Resources.Load(path) as AudioClip;
        effectSource.PlayOneShot(clip);
    }

    public void PlayMainMuisc(string path)
    {
        // A new call replaces the clip and restarts it, even when the same path is given again.
        musicSource.clip = Resources.Load(path) as AudioClip;
        musicSource.loop = true;
        musicSource.Play();
    }
}
