/*
 * An asset type with no fields, so its instances hold no data.
 */
using UnityEngine;

namespace SolroRel.Story
{
	public class ActorData : ScriptableObject
	{
	}
}
