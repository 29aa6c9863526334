/*
 * Lane positions and alive-or-dead state shared by character and traffic scripts.
 */
using UnityEngine;

namespace Enumerations{
	public enum CharacterState
	{
		Moving,
		Dead
	}

	public enum Area
	{
		Left,
		Mid,
		Right
	}
}
