using UnityEngine;

/// <summary>
/// The two places of the middle Lisa in the room: where she stands in the memory state and where she
/// stands otherwise. RoomController moves her between them.
/// </summary>
public class MiddleLisaBase : MonoBehaviour
{
    public Transform MemoryPos;
    public Transform NormalPos;
}
