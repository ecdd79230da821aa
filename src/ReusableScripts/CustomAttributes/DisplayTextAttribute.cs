using System;

namespace ReusableScripts.CustomAttributes
{
	/// <summary>
	/// The readable label of an enum value.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class DisplayTextAttribute
		: Attribute
	{
		public DisplayTextAttribute(string text)
		{
			Text = text;
		}


		public string Text
		{
			get;
			private set;
		}
	}
}
