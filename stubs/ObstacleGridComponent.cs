// Small replacement for the path-finding package's ObstacleGridComponent (an outside package that
// no registry serves). Hawk's Talons only holds it as a field.
using UnityEngine;

public class ObstacleGridComponent : MonoBehaviour
{
}
