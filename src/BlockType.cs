/*
 * Names five block type numbers; other numbers have no member here.
 */
using System;

[Serializable]
public enum BlockType
{
	FallingBlock = 18,
	SideMoveBlock = 20,
	Messageblock = 24,
	BallMoveBlock = 27,
	MaceSaw = 37
}
