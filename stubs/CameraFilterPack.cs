// Stand-in for Camera Filter Pack: the VHS image effect, switched by enabled; nothing is drawn.
using UnityEngine;

public class CameraFilterPack_TV_VHS : MonoBehaviour
{
}
