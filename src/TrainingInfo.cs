/*
 * Maps a pack and level id pair to the training sprites for that level, as set up in the
 * inspector. The first instance to run Awake serves the static Get.
 */
using UnityEngine;

public class TrainingInfo : MonoBehaviour
{

    [SerializeField]
    info[] Info;

    [System.Serializable]
    class info
    {
        [SerializeField]
        private int packId;
        [SerializeField]
        private int levelId;
        [SerializeField]
        private Sprite[] sprites=new Sprite[0];

        public int PackId
        {
            get
            {
                return packId;
            }
        }

        public int LevelId
        {
            get
            {
                return levelId; 
            }
        }

        public Sprite[] Sprites
        {
            get
            {
                return sprites;
            }
        }
    }


    private static TrainingInfo i;

    void Awake()
    {
        // Later instances leave the first one registered.
        if (i == null)
            i = this;
    }

    /// <summary>
    /// Returns the sprites of the first entry matching both ids, or an empty array when no instance
    /// is registered or no entry matches.
    /// </summary>
    public static Sprite[] Get(int packId, int levelId)
    {
        if (i == null)
            return new Sprite[0];

        foreach (var a in i.Info)
        {
            if (a.PackId == packId && a.LevelId == levelId)
            {
                return a.Sprites;
            }
        }
        return new Sprite[0];
    }
}
