/*
 * Adds nothing, so it behaves exactly like BallAnimation under its own component type.
 */
using UnityEngine;

public class BallAnimationMenu : BallAnimation 
{		
}
