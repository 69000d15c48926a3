// Stand-in for the minimap plug-in's MapCanvasController: only the player it follows; no drawing.
using UnityEngine;

public class MapCanvasController : MonoBehaviour
{
    public Transform playerTransform;
}
