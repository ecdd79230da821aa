/*
 * Serializable entry in a spawner's list of darkness meter actions.
 */
using System;

namespace CharacterData.Spawner
{
	[Serializable]
	public class DarknessMeterAction
	{
	}
}
