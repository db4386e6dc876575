/*
 * A component with no members of its own, usable only as a marker.
 */
using UnityEngine;

public class Area : MonoBehaviour
{
}
