/*
 * Holds shared tuning values and scene-object names as static fields that other files read by
 * name, such as the level loader's object name and the tooltip depth.
 */
using UnityEngine;

public class Const {

	private static string SPLITTER = ".";

	/// <summary>
	/// Static initializers run in textual order and SPLITTER is declared first, so VERSION reads
	/// "0.0.".
	/// </summary>
	public static string VERSION = "0.0" + SPLITTER;

	public static string PLAYER_NAME = "ball";

	public static float DISTANCE_DRAG_PLAYER = 280;

	public static float WATER_SLOW_DOWN = 7;

	public static float BALL_ANGULAR_DRAG_WATER = 0.2f;

	public static float BALL_ANGULAR_DRAG_DEFAULT = 0.05f;

	public static float BALL_DRAG_WATER = 1.05f;

	public static float BALL_DRAG_DEFAULT = 0.15f;

	public static float FORCE_KICK_BALL = 30;

	public static float RIGIDBODY_DRAG = 0.15f;

	public static string SEQUENCE_ACTION_OBJECT = "_sequence_action_";
	
	public static string STATE_DEFAULT_CLASS = "DefaultState";

	public static string STATE_WOOD_CLASS = "WoodState";

	public static string STATE_WOOD_NAME = "wood";

	public static string STATE_METAL_NAME = "metal";

	public static string STATE_DEFAULT_NAME = "default";

	public static float WIDTH_GRAPHIC = 1024;

	public static float HEIGHT_GRAPHIC = 768;

	public static string BONUS_NAME = "bonus";

	public static string NAME_BONUS_CONTAINER = "bonus-zone";

	/// <summary>
	/// LevelLoader.Instance names its new object with this, and FadeIn finds the object by the same
	/// name to parent the fade square.
	/// </summary>
	public static string GAMEOBJECT_LEVEL_LOADER = "_level_loader_";

	/// <summary>
	/// LevelLoader.DestroyListBonus destroys this object before each scene load, and
	/// PlayerPreference.CollectSwitcher reports its children's positions.
	/// </summary>
	public static string GAMEOBJECT_INDESTRUCTIBLE_OBJECT_LIST = "_indestructible_object_list_";

	public static float Z_BONUS_DRAGGING = -15.5f;

	public static float Z_BONUS_REST = -0.3f;
	
	public static float Z_TOOL_TIP = -11;

	public static float RED_ARROW_FADE_TIME = 0.3f;

}
