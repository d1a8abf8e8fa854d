using UnityEngine;

/// <summary>
/// Сохраняет данный контроллер для всех уровней Unity, уничтожая все такие же объекты на уровнях
/// </summary>
public class DontDestroyOnLoad : MonoBehaviour
{
	/// <summary>
	/// Дочерний объект, включаемый с задержкой
	/// </summary>
	[SerializeField] private GameObject obj;

	[SerializeField] private float  time;

	static DontDestroyOnLoad i;

	/// <summary>
	/// Keeps the first instance across scene loads. Later copies are destroyed at once, before
	/// their children are enabled.
	/// </summary>
	void Awake()
    {
        if (i == null)
        {
			i = this;
            DontDestroyOnLoad(this.gameObject);

            //Включим все дочерние объекты, кроме obj
            foreach (Transform h in this.gameObject.transform)
            {
                if (h.gameObject != obj)
                    h.gameObject.SetActive(true);
            }
            // obj is switched on only after time seconds, while the other children are enabled
            // immediately.
            Invoke("EnableObj", time);
        }
        else if (i != this)
        {
            DestroyImmediate(this.gameObject);
        }
    }

	/// <summary>
	/// obj may be left unassigned in the Editor, so it is checked before use.
	/// </summary>
	void EnableObj()
	{
		if (obj != null)
		{
			obj.SetActive(true);
		}
	}
}
