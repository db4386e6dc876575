/*
 * A ViewBox subclass that adds nothing, giving camera view boxes a component type of their own.
 */
using UnityEngine;

public class ViewBoxCamera : ViewBox
{
    
}
