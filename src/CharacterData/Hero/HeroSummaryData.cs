/*
 * Hero summary that adds a default name and an editor label in the form "Name (Identifier)", built
 * from the shared summary fields.
 */
using UnityEngine;

namespace CharacterData.Hero
{
	public class HeroSummaryData : Unit.SummaryData, IHeroSummaryData
	{
		[SerializeField]
		private string _defaultName;


		public string DefaultName
		{
			get { return _defaultName; }
		}

		public string EditorName
		{
			get { return string.Format("{0} ({1})", Name, Identifier); }
		}
	}
}
