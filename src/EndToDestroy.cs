/*
 * Destroys its GameObject as soon as this component is disabled.
 */
using UnityEngine;

public class EndToDestroy : MonoBehaviour
{
    void OnDisable()
    {
        Destroy(gameObject);
    }
}
