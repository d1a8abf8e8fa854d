/*
 * Music and effect player that keeps the first instance in a static field for one-shot sounds. It
 * listens for current-id changes and for wins, switching the music between the menu and level
 * clips. prev remembers the last requested clip, so a repeated menu request does not restart the
 * track.
 */
using UnityEngine;

public class UISounds : MonoBehaviour
{
    [SerializeField] AudioClip buttonClickSound;
    [SerializeField] AudioClip menuSound;
    [SerializeField] AudioClip levelSound;
    [SerializeField] AudioSource effectSource;
    [SerializeField] AudioSource musicSource;
    
    AudioClip prev;
    static UISounds i;
    
    void Awake()
    {
        // Only the first instance becomes i. Later instances still subscribe to events and play
        // music through their own sources.
        if(i == null)
            i = this;

        GameController.ActionUpdateCurrId += HandleUpdateCurrId;
        PlayerController.WinAction += HandleWin;
        HandleUpdateCurrId(null, null);
    }

    void HandleWin()
    {
        if (prev == levelSound)
            PlayMusic(menuSound);
    }

    void OnDestroy()
    {
        if (i == this)
            i = null;
        
        GameController.ActionUpdateCurrId -= HandleUpdateCurrId;
        PlayerController.WinAction -= HandleWin;
    }

    void HandleUpdateCurrId(int? packId, int? levelId)
    {
        var clip = levelId.HasValue ? levelSound : menuSound;
        // The level clip always restarts because canOverride is true, while the menu clip is
        // skipped if it is already current. A new level restarts the level track, but returning to
        // menus keeps the music going.
        PlayMusic(clip, clip != menuSound);
    }

    void PlayMusic(AudioClip clip, bool canOverride = false)
    {
        // prev is updated even when musicSource is missing, so later duplicate requests are still
        // filtered.
        if (clip == prev && !canOverride)
            return;
        prev = clip;
        
        if (musicSource != null)
            musicSource.clip = clip;

        if (musicSource != null)
            musicSource.Stop();
        if (musicSource != null && clip != null)
            musicSource.Play();
    }
    
    public void Click()
    {
        // The clip comes from this component, but it plays through the static instance's effect
        // source.
        if(i != null && i.effectSource != null && buttonClickSound != null)
            i.effectSource.PlayOneShot(buttonClickSound);
    }
    
    public static void Play(AudioClip clip)
    {
        if(i != null && i.effectSource != null && clip != null)
            i.effectSource.PlayOneShot(clip);
    }
}
