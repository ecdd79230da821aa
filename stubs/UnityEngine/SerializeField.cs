// Stand-in for Unity's UnityEngine (engine host): marks a private field that Unity serializes.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
