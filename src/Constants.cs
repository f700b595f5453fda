/*
 * Shared tuning values: snake part and tail spacing constants plus a global speed that any script
 * can change at runtime.
 */
using UnityEngine;

public static class Constants
{
	public const float SNAKE_PART_DISTANCE = 0.95f;
	public const float SNAKE_TAIL_DISTANCE = 0.535f;
	public static float SPEED = 14f;
}
