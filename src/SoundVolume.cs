/*
 * Holds global music and effect volumes, each with its own on/off switch, stored through Help
 * player-pref helpers. The public volume getters return 0 while a switch is off. Every setter that
 * changes a value raises VolumeAction with the resulting effective volume before saving, so
 * subscribed Sound components update at once. The static constructor restores the on/off flags on
 * first use of the class.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class SoundVolume
{
    static string musicKey = "musicVolume";
    static string effectKey = "effectVolume";

    static string musicOnKey = "musicIsOn";
    static string effectOnKey = "effectIsOn";

    static float musicVolume = 1f;
    static bool musicIsOn = true;


    static float effectVolume = 1f;

    static bool effectIsOn = true;

    public static event Action<SoundType, float> VolumeAction;

    public static float MusicVolume
    {
        get { return musicIsOn ? musicVolume : 0f; }
        private set
        {
            // An unchanged value returns early, so neither the event nor a save happens.
            if (musicVolume == value) return;

            musicVolume = value;
            
            // The event carries the getter's effective value, which stays 0 while music is
            // switched off even though the stored level changes.
            if (VolumeAction != null)
                VolumeAction(SoundType.Music, MusicVolume);

            Help.SavePlayerPref(value, musicKey);
        }
    }

    public static bool MusicIsOn
    {
        get { return musicIsOn; }
        set
        {
            if (musicIsOn == value) return;

            musicIsOn = value;

            if (VolumeAction != null)
                VolumeAction(SoundType.Music, MusicVolume);

            Help.SavePlayerPref(value, musicOnKey);
        }
    }

    public static float EffectVolume
    {
        get { return effectIsOn ? effectVolume : 0f; }
        private set
        {
            if (effectVolume == value) return;
            effectVolume = value;
            if (VolumeAction != null)
                VolumeAction(SoundType.Effects, EffectVolume);

            Help.SavePlayerPref(value, effectKey);
        }
    }

    public static bool EffectIsOn
    {
        get { return effectIsOn; }
        set
        {
            if (effectIsOn == value) return;

            effectIsOn = value;

            if (VolumeAction != null)
                VolumeAction(SoundType.Effects, EffectVolume);

            Help.SavePlayerPref(value, effectOnKey);
        }
    }

    public static float Get(SoundType type)
    {
        switch (type)
        {
            case SoundType.Effects:
                return EffectVolume;
            case SoundType.Music:
                return MusicVolume;
        }
        // UI sounds have no volume setting of their own and play at full volume.
        return 1f;
    }

    static SoundVolume()
    {
        LoadAll();
    }

    static void LoadAll()
    {
        // The flags are applied through the setters. A loaded false differs from the default true,
        // so it raises VolumeAction and saves again; a loaded true changes nothing.
        bool isOnBuffer = true;

        Help.LoadPlayerPref(ref isOnBuffer, musicOnKey);
        MusicIsOn = isOnBuffer;

        Help.LoadPlayerPref(ref isOnBuffer, effectOnKey);
        EffectIsOn = isOnBuffer;
    }

}
