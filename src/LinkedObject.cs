using UnityEngine;

/// <summary>
/// Создание мостика, растояния между одним обьектом и другим
/// </summary>
[RequireComponent(typeof(MeshFilter))]
public class LinkedObject : MonoBehaviour
{
    /// <summary>
    /// The object to follow
    /// </summary>
    [SerializeField]
    GameObject ObjectToLink;

    /// <summary>
    /// How fast this object will follow the above object
    /// </summary>
    [SerializeField]
    float Speed;

    void Start()
    {

    }

    /// <summary>
    /// Each physics step closes the fraction Speed of the remaining gap. Speed 1 snaps onto the
    /// target, and 0.1 closes 10% per step.
    /// </summary>
    void FixedUpdate()
    {
        if (ObjectToLink != null)
        {
            //  Получаем первую точку и последнюю 
            Vector3 delta = ObjectToLink.transform.position - transform.position;
            float velocity = delta.magnitude * Speed;
            //  Выставляем позицию каждое обновление
            transform.position = transform.position + delta.normalized * velocity;
            //  Вращаем Z LookAt до последней точки каждое обновление

            transform.rotation = Quaternion.AngleAxis(-Mathf.Rad2Deg * Mathf.Atan2(delta.x, delta.y), Vector3.forward);

            //  Масштаб по Y стянутой области

            transform.localScale = new Vector3(0.5f, delta.magnitude * 1.1f, 1f);
        }
    }
}
