// Stand-in for Easy Movie Texture's MediaPlayerCtrl (global namespace). The game only holds a
// reference to it (its movies play through MovieTexture), so it has no members.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
}
