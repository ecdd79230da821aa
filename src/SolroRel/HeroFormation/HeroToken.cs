using System;
using UnityEngine;

namespace SolroRel.HeroFormation
{
	/// <summary>
	/// A square where a hero may start the encounter.
	/// </summary>
	[Serializable]
	public class HeroToken
	{
		[SerializeField]
		private GridPoint _gridPos;


		public GridPoint GridPos
		{
			get { return _gridPos; }
		}
	}
}
