/*
 * Base for two-state switches that show one of two named sprites on a PackedSprite on the same
 * object. Subclasses change State and then call SetStateImage to refresh the sprite.
 */
namespace Sytatro
{
using UnityEngine;

public class Toggle : XBehaviour 
{
    [SerializeField] protected string OnSprite = string.Empty;
    [SerializeField] protected string OffSprite = string.Empty;

    public enum States{On, Off};

    [SerializeField] protected States State= States.Off;

    /// <summary>
    /// Shows the serialized starting state before any subclass Start runs.
    /// </summary>
    void Awake() {SetStateImage();}

    protected void SetStateImage()
    {
            // Fetched on every call. With no PackedSprite the state still changes, but the image
            // does not.
            Sytatro.Render.PackedSprite sprite=GetComponent<Sytatro.Render.PackedSprite>();
            if(sprite != null)
            {
                switch(State)
                {   
                    case (States.On): 
                        sprite.SpriteName = OnSprite;
                        break;
                    case (States.Off): 
                        sprite.SpriteName = OffSprite;
                        break;
                }
            }
    }
    
    // получение состояния от родственного объекта
    public void SetStateByRelativeObject(States state){State=state; SetStateImage();}
}
}
