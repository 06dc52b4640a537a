/*
 * An empty component with no members; the host adds one to each truck.
 */
using UnityEngine;

public class Rotation : MonoBehaviour
{
}
